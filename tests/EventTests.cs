/*
 * Posts each event through Screen and checks both the page and the ZNCDFTBM rows. The events
 * covered are adding, updating, deleting, the retrieve variants, defaults, a user-defined event
 * and a failing write. Every test starts from Screen.Fresh, which grants all rights, and seeds
 * rows with Screen.Rows or raw SQL.
 */
using Xunit;

namespace UID02202A.Tests
{
    public class EventTests
    {
        [Fact]
        public void AddNewStoresThePostedRecord()
        {
            Screen.Fresh();
            // The stored row is expected to read 金額|N|3|12|1|USER1||0. The posted "True" for
            // COLUMN_NULLABLE is stored as 1, ZADD_USER comes from the session's logon, the
            // security code is empty and the right is 0.
            string cPage = Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "AMT", "金額", "N",
                "Txt_ZNCDFTBM_ORDINAL=3", "Txt_ZNCDFTBM_CDF_LENGTH=12", "Txt_ZNCDFTBM_COLUMN_NULLABLE=True"));
            Assert.DoesNotContain("class=\"exception\"", cPage);
            Assert.Equal("AMT", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_CODE"));
            Assert.Contains("<span id=\"Txt_ZNCDFTBM_UZADD_USER\">USER1</span>", cPage);
            Assert.Equal("金額|N|3|12|1|USER1||0", Screen.Sql("SELECT CDF_NAME01 || '|' || CDF_TP_CODE || '|' || ORDINAL || '|' || CDF_LENGTH || '|' || COLUMN_NULLABLE || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT FROM ZNCDFTBM WHERE CDF_CODE = 'AMT' AND ZADD_DATE IS NOT NULL"));
        }

        [Fact]
        public void AddNewChecksStoreNothing()
        {
            Screen.Fresh();
            // Each post leaves out one required field or names an unknown program or label. Each
            // is refused with an exception naming the field. The count check then shows none of
            // them wrote a row.
            Assert.Contains("<p class=\"exception\">CDF_CODE DataMiss </p>", Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "", "N", "C")));
            Assert.Contains("<p class=\"exception\">CDF_NAME01 DataMiss </p>", Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "X", "", "C")));
            Assert.Contains("<p class=\"exception\">CDF_TP_CODE DataMiss </p>", Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "X", "N", "")));
            Assert.Contains("<p class=\"exception\">UID_CODE DataNotFd NOPROGRAM</p>", Screen.Post("ADDNEW", Screen.Record("NOPROGRAM", "A", "X", "N", "C")));
            Assert.Contains("<p class=\"exception\">LABEL_ID DataNotFd lbl_NONE</p>", Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "X", "N", "C", "Txt_ZNCDFTBM_LABEL_ID=lbl_NONE")));
            Assert.Equal("0", Screen.Sql("SELECT COUNT(*) FROM ZNCDFTBM"));
            Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "X", "N", "C"));
            // A second ADDNEW on the same key UID02202A/A/X is refused as DataExist even though
            // the name differs, so the first row keeps its name N.
            Assert.Contains("<p class=\"exception\">UID_CODE DataExist UID02202A</p>", Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "X", "Other", "C")));
            Assert.Equal("N", Screen.Sql("SELECT group_concat(CDF_NAME01) FROM ZNCDFTBM"));
        }

        [Fact]
        public void UpdateChangesTheRowOfTheKey()
        {
            Screen.Fresh();
            Screen.Rows("UID02202A/A/X");
            // The key is UID_CODE, CDF_CLASS_CODE and CDF_CODE. The other posted fields replace
            // the stored ones, and ZCHG_USER and ZCHG_DATE get set.
            string cPage = Screen.Post("UPDATE", Screen.Record("UID02202A", "A", "X", "New name", "D", "Txt_ZNCDFTBM_CDF_DEFAULT=0"));
            Assert.Contains("<span id=\"Txt_ZNCDFTBM_UZCHG_USER\">USER1</span>", cPage);
            Assert.Equal("New name|D|0|USER1", Screen.Sql("SELECT CDF_NAME01 || '|' || CDF_TP_CODE || '|' || CDF_DEFAULT || '|' || ZCHG_USER FROM ZNCDFTBM WHERE ZCHG_DATE IS NOT NULL"));
        }

        [Fact]
        public void UpdateOfAMissingOrUnknownKeyChangesNothing()
        {
            Screen.Fresh();
            Screen.Rows("UID02202A/A/X");
            // An unknown CDF_CODE gives DataNotFd with an empty value. An empty class code is
            // refused as DataMiss on UPDATE, although ADDNEW elsewhere takes an empty class.
            Assert.Contains("<p class=\"exception\">UID_CODE DataNotFd </p>", Screen.Post("UPDATE", Screen.Record("UID02202A", "A", "Y", "New", "C")));
            Assert.Contains("<p class=\"exception\">CDF_CLASS_CODE DataMiss </p>", Screen.Post("UPDATE", Screen.Record("UID02202A", "", "X", "New", "C")));
            Assert.Equal("N", Screen.Sql("SELECT group_concat(CDF_NAME01) FROM ZNCDFTBM"));
        }

        [Fact]
        public void DeleteRemovesTheRowAndShowsTheNext()
        {
            Screen.Fresh();
            Screen.Rows("UID02202A/A/X", "UID02202A/B/Y");
            // After A/X is removed, the page shows the remaining row B/Y instead of an empty
            // record.
            string cPage = Screen.Post("DELETE", Screen.Record("UID02202A", "A", "X", "N", "C"));
            Assert.Equal("B/Y", Screen.Sql("SELECT group_concat(CDF_CLASS_CODE || '/' || CDF_CODE) FROM ZNCDFTBM"));
            Assert.Equal("Y", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_CODE"));
        }

        [Fact]
        public void DeleteOfAMissingOrUnknownKeyRemovesNothing()
        {
            Screen.Fresh();
            Screen.Rows("UID02202A/A/X");
            Assert.Contains("<p class=\"exception\">CDF_CODE DataMiss </p>", Screen.Post("DELETE", Screen.Record("UID02202A", "A", "", "N", "C")));
            Assert.Contains("<p class=\"exception\">UID_CODE DataNotFd </p>", Screen.Post("DELETE", Screen.Record("UID02202A", "A", "Y", "N", "C")));
            Assert.Equal("1", Screen.Sql("SELECT COUNT(*) FROM ZNCDFTBM"));
        }

        [Fact]
        public void RetrieveFindsTheFirstLastNextOrKeyedRecord()
        {
            Screen.Fresh();
            // The rows are inserted out of key order, so FIRST returning P1 and LAST returning P3
            // shows the retrieve sorts by UID_CODE.
            Screen.Rows("P2/A/X2", "P1/A/X1", "P3/A/X3");
            Assert.Equal("P1", Screen.Value(Screen.Post("RETRIEVE;FIRST"), "Txt_ZNCDFTBM_UID_CODE"));
            Assert.Equal("P3", Screen.Value(Screen.Post("RETRIEVE;LAST"), "Txt_ZNCDFTBM_UID_CODE"));
            // With no current key, NEXT and CANCEL both land on the first row, P1. With
            // ZZPanels.UID02604A.XUID_CODE posted, NEXT and PREV step from that value: P1 to P2,
            // and P2 back to P1.
            Assert.Equal("P1", Screen.Value(Screen.Post("RETRIEVE;NEXT"), "Txt_ZNCDFTBM_UID_CODE"));
            Assert.Equal("P1", Screen.Value(Screen.Post("RETRIEVE;CANCEL"), "Txt_ZNCDFTBM_UID_CODE"));
            Assert.Equal("P2", Screen.Value(Screen.Post("RETRIEVE;NEXT", "ZZPanels.UID02604A.XUID_CODE=P1"), "Txt_ZNCDFTBM_UID_CODE"));
            Assert.Equal("P1", Screen.Value(Screen.Post("RETRIEVE;PREV", "ZZPanels.UID02604A.XUID_CODE=P2"), "Txt_ZNCDFTBM_UID_CODE"));
            Assert.Equal("P2", Screen.Value(Screen.Post("RETRIEVE", "Txt_ZNCDFTBM_CDF_CODE=X2"), "Txt_ZNCDFTBM_UID_CODE"));
            // Setting ZZOrderByAsc to NO reverses the order, so FIRST now gives P3.
            Screen.Sql("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO')");
            Assert.Equal("P3", Screen.Value(Screen.Post("RETRIEVE;FIRST"), "Txt_ZNCDFTBM_UID_CODE"));
        }

        [Fact]
        public void RetrievePastTheEndsTellsSo()
        {
            Screen.Fresh();
            // On an empty table, FIRST and LAST report DataBlank and NEXT reports DataEOF. With
            // one row and no current key, PREV reports DataBOF.
            Assert.Contains("<p class=\"exception\">UID_CODE DataBlank DataBlank</p>", Screen.Post("RETRIEVE;FIRST"));
            Assert.Contains("<p class=\"exception\">UID_CODE DataBlank DataBlank</p>", Screen.Post("RETRIEVE;LAST"));
            Assert.Contains("<p class=\"exception\">UID_CODE DataEOF DataEOF</p>", Screen.Post("RETRIEVE;NEXT"));
            Screen.Rows("P1/A/X1");
            Assert.Contains("<p class=\"exception\">UID_CODE DataBOF DataBOF</p>", Screen.Post("RETRIEVE;PREV"));
        }

        [Fact]
        public void DefaultFillsTheEmptyFields()
        {
            Screen.Fresh();
            // The defaults cover the class, code, length and nullable fields. The post leaves
            // class and length empty but gives code X.
            Screen.Sql("INSERT INTO ZZDEFAULT VALUES ('UID02202A', 'CDF_CLASS_CODE', 'GEN'), ('UID02202A', 'CDF_CODE', 'DEF'), ('UID02202A', 'CDF_LENGTH', '20'), ('UID02202A', 'COLUMN_NULLABLE', 'Y')");
            string cPage = Screen.Post("DEFAULT", Screen.Record("UID02202A", "", "X", "N", "C"));
            // Only the empty fields are filled: the class becomes GEN and the length 20, while the
            // posted X wins over DEF. The Y default for COLUMN_NULLABLE shows as a checked
            // checkbox.
            Assert.Equal("GEN", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_CLASS_CODE"));
            Assert.Equal("X", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_CODE"));
            Assert.Equal("20", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_LENGTH"));
            Assert.Contains("name=\"Txt_ZNCDFTBM_COLUMN_NULLABLE\" value=\"True\" checked", cPage);
        }

        [Fact]
        public void AUserDefinedEventShowsThePostedRecord()
        {
            Screen.Fresh();
            // PRINT;X is not one of the named events. It runs without error and shows the posted
            // fields again, including type D as the selected option.
            string cPage = Screen.Post("PRINT;X", Screen.Record("UID02202A", "A", "X", "Name", "D"));
            Assert.DoesNotContain("class=\"exception\"", cPage);
            Assert.Equal("Name", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_NAME01"));
            Assert.Contains("<option value=\"D\" selected>", cPage);
        }

        [Fact]
        public void AFailingHandlerCommitsNothing()
        {
            Screen.Fresh();
            // The trigger makes every insert into ZNCDFTBM fail.
            Screen.Sql("CREATE TRIGGER FAILS AFTER INSERT ON ZNCDFTBM BEGIN SELECT RAISE(FAIL, 'fails'); END");
            // The SQLite error surfaces as an exception under the program code, and the count of 0
            // shows the ADDNEW's insert does not remain.
            Assert.Contains("<p class=\"exception\">UID02202A SqliteException ", Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "X", "N", "C")));
            Assert.Equal("0", Screen.Sql("SELECT COUNT(*) FROM ZNCDFTBM"));
        }
    }
}
