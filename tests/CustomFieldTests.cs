/*
 * Checks how custom field definitions for UID02202A in ZNCDFTBM become extra inputs on the user's
 * page, whether they are added by an ADDNEW post or inserted straight into the table through
 * Field.
 */
using Xunit;

namespace UID02202A.Tests
{
    public class CustomFieldTests
    {
        /// <summary>
        /// Inserts one definition with an empty class code and a length of 8. The arguments are
        /// joined into the SQL as they are, and iNullable 0 is what adds " *" to the caption.
        /// </summary>
        private static void Field(string cCode, string cName, string cType, int iOrdinal, int iNullable, string cLabel, string cStatus)
        {
            Screen.Sql("INSERT INTO ZNCDFTBM (UID_CODE, CDF_CLASS_CODE, CDF_CODE, CDF_NAME01, CDF_TP_CODE, ORDINAL, CDF_LENGTH, COLUMN_NULLABLE, LABEL_ID, STAGEU_STATUS) VALUES ('UID02202A', '', '"
                + cCode + "', '" + cName + "', '" + cType + "', " + iOrdinal + ", 8, " + iNullable + ", '" + cLabel + "', '" + cStatus + "')");
        }

        [Fact]
        public void ADefinitionAddedThroughTheScreenAppearsOnTheNextPage()
        {
            Screen.Fresh();
            // No COLUMN_NULLABLE is posted, so the caption gets " *". The test expects ordinal
            // 105500 to put the input after the CDF_CODE input and before the CDF_NAME01 input.
            Screen.Post("ADDNEW", Screen.Record("UID02202A", "", "AMT", "金額", "N", "Txt_ZNCDFTBM_ORDINAL=105500", "Txt_ZNCDFTBM_CDF_LENGTH=12"));
            string cPage = Screen.Page(Screen.USER);
            int iField = cPage.IndexOf("<th>金額 *</th><td colspan=\"1\"><input type=\"number\" name=\"Txt_CDF_AMT\" value=\"\" size=\"12\" step=\"any\">");
            Assert.True(iField > cPage.IndexOf("name=\"Txt_ZNCDFTBM_CDF_CODE\""));
            Assert.True(iField < cPage.IndexOf("name=\"Txt_ZNCDFTBM_CDF_NAME01\""));
        }

        [Fact]
        public void EachTypeHasItsInputAndTheLabelGivesTheCaption()
        {
            Screen.Fresh();
            Field("DT", "Date", "D", 1, 1, "", "");
            Field("CK", "Check", "L", 2, 1, "lbl_ORDINAL", "");
            Field("TX", "Text", "X", 3, 0, "", "");
            Field("HD", "Hidden", "C", 4, 1, "", "HIDDEN");
            // Type D gives a date input, L a checkbox and X a text input. A LABEL_ID makes the
            // caption the label's text instead of the name. The HIDDEN status gives a bare hidden
            // input with no caption cell, placed before the record's own inputs.
            string cPage = Screen.Page(Screen.USER);
            Assert.Contains("<th>Date</th><td colspan=\"1\"><input type=\"date\" name=\"Txt_CDF_DT\" value=\"\" size=\"8\">", cPage);
            Assert.Contains("<th>排列順序</th><td colspan=\"1\"><input type=\"checkbox\" name=\"Txt_CDF_CK\" value=\"True\">", cPage);
            Assert.Contains("<th>Text *</th><td colspan=\"1\"><input type=\"text\" name=\"Txt_CDF_TX\" value=\"\" size=\"8\">", cPage);
            Assert.Contains("<input type=\"hidden\" name=\"Txt_CDF_HD\" value=\"\" size=\"8\">", cPage);
            Assert.DoesNotContain("<th>Hidden", cPage);
            Assert.True(cPage.IndexOf("Txt_CDF_HD") < cPage.IndexOf("Txt_ZNCDFTBM_UID_CODE"));
        }
    }
}
