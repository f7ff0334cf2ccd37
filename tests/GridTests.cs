/*
 * Covers the grid and its keys. It checks how many rows one page shows, the quick lookup and how
 * its value is kept, picking a row by its encoded key, the active tab's stage and the parent key.
 * It also calls the model's Search directly, outside the page. GridRows counts grid rows on a
 * page, PK builds the key a row carries, and Search runs the model on the test database.
 */
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02202A.Tests
{
    public class GridTests
    {
        private static int GridRows(string cPage)
        {
            // Each grid row has one RETRIEVE;PICKUP button, so the number of pieces minus one is
            // the row count. The 0 is StringSplitOptions.None.
            return cPage.Split(new[] { "value=\"RETRIEVE;PICKUP\"" }, 0).Length - 1;
        }

        private static string PK(string cUid, string cClass, string cCode)
        {
            // A row key is the Base64 of "column=value" for UID_CODE, CDF_CLASS_CODE and CDF_CODE,
            // in that order, joined by "|". For example, P10/A/X encodes UID_CODE=P10,
            // CDF_CLASS_CODE=A and CDF_CODE=X.
            return ZZGeneral.Base64Encoder("UID_CODE=" + cUid) + "|" + ZZGeneral.Base64Encoder("CDF_CLASS_CODE=" + cClass) + "|" + ZZGeneral.Base64Encoder("CDF_CODE=" + cCode);
        }

        /// <summary>
        /// The arguments come in column/value pairs numbered from 1. For example, ("CDF_CODE", "Z")
        /// sets ColumnName1=CDF_CODE and Value1=Z. The model is initialized for USER1 on its own
        /// StreamContext, and the context is closed once Search returns.
        /// </summary>
        private static UID02202AE Search(params string[] oData)
        {
            UID02202AM oModel = new UID02202AM();
            oModel.Trans = new StreamContext(ZZGeneral.DbName());
            oModel.ZZLOGON_ID = "USER1";
            oModel.Initialize();
            XEventArgs oEventArgs = new XEventArgs();
            oEventArgs.Top = 15;
            for (int i = 0; i < oData.Length; i += 2)
            {
                oEventArgs.Data["ColumnName" + (i / 2 + 1)] = oData[i];
                oEventArgs.Data["Value" + (i / 2 + 1)] = oData[i + 1];
            }
            UID02202AE oEntity = oModel.Search(oEventArgs, new UID02202AE());
            oModel.Trans.Close();
            return oEntity;
        }

        [Fact]
        public void TheGridShowsItsPageOfRowsAndOneMoreWithTheirKeys()
        {
            Screen.Fresh();
            // The 17 rows run P10 to P26.
            Screen.Rows(Enumerable.Range(10, 17).Select(i => "P" + i + "/A/X/N").ToArray());
            string cPage = Screen.Page(Screen.USER);
            // Sixteen rows appear, so P26, the last in order, is left off the page.
            Assert.Equal(16, GridRows(cPage));
            // Each row's pickup button puts the row's PK into ZZEventOpts. It is followed by the
            // UID, class, code, name and type cells.
            Assert.Contains("onclick=\"this.form.ZZEventOpts.value='" + PK("P10", "A", "X") + "'\">&gt;</button></td><td>P10</td><td>A</td><td>X</td><td>N</td><td>C</td>", cPage);
            Assert.DoesNotContain("<td>P26</td>", cPage);
        }

        [Fact]
        public void TheQuickLookupFiltersTheGridAndIsKept()
        {
            Screen.Fresh();
            // KEEP is P1's code and part of P2's name in lower case, while P3 holds neither.
            Screen.Rows("P1/A/KEEP/N", "P2/A/X/keeper", "P3/A/X/N");
            string cPage = Screen.Post("RETRIEVE;LOOKUP", "Txt_Quick_Lookup=KEEP", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN");
            // The any-column lookup therefore matches P1 and P2 without regard to case. The lookup
            // text and column are echoed into hidden panel fields, and the record shown is the
            // first match.
            Assert.Equal(2, GridRows(cPage));
            Assert.Equal("KEEP", Screen.Value(cPage, "ZZPanels.UID02202A.lookup"));
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", Screen.Value(cPage, "ZZPanels.UID02202A.column"));
            Assert.Equal("P1", Screen.Value(cPage, "Txt_ZNCDFTBM_UID_CODE"));
            // Posting those hidden fields back keeps the filter on a later retrieve.
            Assert.Equal(2, GridRows(Screen.Post("RETRIEVE;LAST", "ZZPanels.UID02202A.lookup=KEEP", "ZZPanels.UID02202A.column=ZZLOOKUP_ANY_COLUMN")));

            // With ZZLOOKUP_ANY_COLUMN set to NO, the column list starts with ZNCDFTBM.UID_CODE. A
            // lookup on the name column alone matches only "keeper".
            Screen.Sql("INSERT INTO ZZSETTING VALUES ('ZZLOOKUP_ANY_COLUMN', 'NO')");
            cPage = Screen.Post("RETRIEVE;LOOKUP", "Txt_Quick_Lookup=KEEP", "Txt_Quick_Field=ZNCDFTBM.CDF_NAME01");
            Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"ZNCDFTBM.UID_CODE\">", cPage);
            Assert.Contains("<option value=\"ZNCDFTBM.CDF_NAME01\" selected>", cPage);
            Assert.Equal(1, GridRows(cPage));
            Assert.Contains("<td>keeper</td>", cPage);
        }

        [Fact]
        public void PickupShowsTheRowOfItsKey()
        {
            Screen.Fresh();
            Screen.Rows("P1/B/Y/First", "P2/B/Y/Second");
            // The posted key picks P2's row by all three key columns, and its UID_CODE is carried
            // into the parent key field.
            string cPage = Screen.Post("RETRIEVE;PICKUP", "ZZEventOpts=" + PK("P2", "B", "Y"));
            Assert.Equal("Second", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_NAME01"));
            Assert.Equal("P2", Screen.Value(cPage, "ZZPanels.UID02202A.XUID_CODE"));
        }

        [Fact]
        public void ActiveTabRestoresTheStageAndShowsTheRecord()
        {
            Screen.Fresh();
            Screen.Rows("P1/A/X/First", "P2/B/Y/Second");
            // The posted stage comes back as ZZVIEW_STAGEU_CODE, and the record is found from the
            // posted class and code.
            string cPage = Screen.Post("RETRIEVE;ACTIVETAB", "ZZPanels.UID02202A.stage=S1", "Txt_ZNCDFTBM_CDF_CLASS_CODE=B", "Txt_ZNCDFTBM_CDF_CODE=Y");
            Assert.Equal("Second", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_NAME01"));
            Assert.Equal("S1", Screen.Value(cPage, "ZZVIEW_STAGEU_CODE"));
        }

        [Fact]
        public void TheParentKeyIsCarriedAndLimitsFirstAndLast()
        {
            Screen.Fresh();
            Screen.Rows("P1/A/X/N", "P2/A/X/N", "P3/A/X/N");
            // A parent key passed in is written back to the page. FIRST and LAST then stay on that
            // UID_CODE.
            Assert.Equal("P2", Screen.Value(Screen.Page(Screen.USER, "ZZPanels.UID02604A.XUID_CODE=P2"), "ZZPanels.UID02604A.XUID_CODE"));
            Assert.Equal("P2", Screen.Value(Screen.Post("RETRIEVE;FIRST", "ZZPanels.UID02604A.XUID_CODE=P2"), "Txt_ZNCDFTBM_UID_CODE"));
            Assert.Equal("P2", Screen.Value(Screen.Post("RETRIEVE;LAST", "ZZPanels.UID02604A.XUID_CODE=P2"), "Txt_ZNCDFTBM_UID_CODE"));
        }

        [Fact]
        public void SearchGivesTheMatchingRowsWithTheirKeys()
        {
            Screen.Fresh();
            Screen.Rows("P1/A/X/N", "P2/B/Y/N", "P3/B/Z/N");
            // A column may be given with or without the table prefix. The matching row's key
            // equals PK for that row.
            UID02202AE oEntity = Search("ZNCDFTBM.CDF_CLASS_CODE", "B", "CDF_CODE", "Z");
            Assert.Equal("P3", oEntity.Wxf.Rows.Single()[0]);
            Assert.Equal(PK("P3", "B", "Z"), oEntity.Wxf.RowKeys.Single());

            // With only the UPDATE right, Search gives a NotAccessRight exception and no rows.
            Screen.Fresh("UPDATE");
            Screen.Rows("P1/A/X/N");
            oEntity = Search();
            Assert.Equal("UID02202A NotAccessRight ", string.Join(";", oEntity.Exceptions.Select(oException => oException.Message)));
            Assert.Empty(oEntity.Wxf.Rows);
        }

        [Fact]
        public void LookupClausesKeepToTheQueryColumnsAndBindTheirValues()
        {
            Screen.Fresh();
            Screen.Rows("P1/A/X/O'Brien", "P2/A/Y/OBrien", "P3/B/Z/N");
            // Filters on a column outside the query, or on an unknown name, are ignored, so all
            // three rows return.
            Assert.Equal(3, Search("ZNCDFTBM.ZSECURITY_CODE1", "A", "NOPE", "A").Wxf.Rows.Count);
            // The any-column lookup is a substring match: "Brien" finds both names, and "Z" finds
            // only P3's code.
            Assert.Equal(new object[] { "P1", "P2" }, Search("ZZLOOKUP_ANY_COLUMN", "Brien").Wxf.Rows.Select(oRow => oRow[0]));
            Assert.Equal("P3", Search("ZZLOOKUP_ANY_COLUMN", "Z").Wxf.Rows.Single()[0]);
            // The quote in "O'B" is matched as a plain character, so only O'Brien is found.
            Assert.Equal("P1", Search("CDF_NAME01", "O'B").Wxf.Rows.Single()[0]);
        }
    }
}
