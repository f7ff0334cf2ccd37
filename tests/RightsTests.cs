/*
 * Checks that each event needs its own right in ZZDOCSPERM, and that ZZDATAPERM rows limit which
 * rows of a table USER1 sees. They also limit the rows that writes and reference checks can reach.
 */
using Xunit;

namespace UID02202A.Tests
{
    public class RightsTests
    {
        [Fact]
        public void EachRightIsNeededForItsEvent()
        {
            // With UPDATE but no ACCESS right, a retrieve is refused and shows no record and no
            // grid. An unknown live block is refused the same way.
            Screen.Fresh("UPDATE");
            Screen.Rows("UID02202A/A/X");
            string cPage = Screen.Post("RETRIEVE;FIRST");
            Assert.Contains("<p class=\"exception\">UID02202A NotAccessRight </p>", cPage);
            Assert.Equal("", Screen.Value(cPage, "Txt_ZNCDFTBM_CDF_CODE"));
            Assert.DoesNotContain("RETRIEVE;PICKUP", cPage);
            Assert.Contains("<p class=\"exception\">UID02202A NotAccessRight </p>", Screen.Page("UNKNOWN", "ZZEventArgs=RETRIEVE;FIRST"));

            // With ACCESS only, adding, updating and deleting are each refused with their own
            // right's message, and the row stays X N.
            Screen.Fresh("ACCESS");
            Screen.Rows("UID02202A/A/X");
            Assert.Contains("<p class=\"exception\">UID02202A NotAddnewRight </p>", Screen.Post("ADDNEW", Screen.Record("UID02202A", "A", "Y", "N", "C")));
            Assert.Contains("<p class=\"exception\">UID02202A NotUpdateRight </p>", Screen.Post("UPDATE", Screen.Record("UID02202A", "A", "X", "New", "C")));
            Assert.Contains("<p class=\"exception\">UID02202A NotDeleteRight </p>", Screen.Post("DELETE", Screen.Record("UID02202A", "A", "X", "N", "C")));
            Assert.Equal("X N", Screen.Sql("SELECT group_concat(CDF_CODE || ' ' || CDF_NAME01) FROM ZNCDFTBM"));
        }

        [Fact]
        public void ADataPermissionLimitsTheRowsOfItsTable()
        {
            Screen.Fresh();
            // USER1 may see only ZNCDFTBM rows with security code A, and the permission carries
            // the right 30.
            Screen.Sql("INSERT INTO ZZDATAPERM (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('USER1', 'ZNCDFTBM', 'A', 30)");
            Screen.Sql("INSERT INTO ZUPRGHDM (UID_CODE) VALUES ('P1'), ('P2')");
            // P2's row has code B, so LAST stops at P1, and updating or deleting P2 reports
            // DataNotFd.
            Screen.Rows("P1/A/X/N/A", "P2/A/Y/N/B");
            Assert.Equal("P1", Screen.Value(Screen.Post("RETRIEVE;LAST"), "Txt_ZNCDFTBM_UID_CODE"));
            Assert.Contains("<p class=\"exception\">UID_CODE DataNotFd </p>", Screen.Post("UPDATE", Screen.Record("P2", "A", "Y", "New", "C")));
            Assert.Contains("<p class=\"exception\">UID_CODE DataNotFd </p>", Screen.Post("DELETE", Screen.Record("P2", "A", "Y", "N", "C")));
            Screen.Post("UPDATE", Screen.Record("P1", "A", "X", "New", "C"));
            Screen.Post("ADDNEW", Screen.Record("P2", "A", "Z", "N", "C"));
            // The expected string says three things. The update leaves P1 with code A and right 0.
            // The hidden P2 row is untouched, with no right. The new row takes code A and right 30
            // from the permission.
            Assert.Equal("P1 New A0,P2 N B,P2 N A30", Screen.Sql("SELECT group_concat(UID_CODE || ' ' || CDF_NAME01 || ' ' || ZSECURITY_CODE1 || IFNULL(ZSECURITY_RIGHT, '')) FROM ZNCDFTBM"));

            // Program and label rows are now limited to code Q, and only program P1 has it.
            Screen.Sql("INSERT INTO ZZDATAPERM (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('USER1', 'ZUPRGHDM', 'Q'), ('USER1', 'ZULABELM', 'Q')");
            Screen.Sql("UPDATE ZUPRGHDM SET ZSECURITY_CODE1 = 'Q' WHERE UID_CODE = 'P1'");
            // A reference check finds only rows the user may see. So program P2, and the label
            // lbl_ORDINAL, are reported as DataNotFd.
            Assert.Contains("<p class=\"exception\">UID_CODE DataNotFd P2</p>", Screen.Post("ADDNEW", Screen.Record("P2", "A", "W", "N", "C")));
            Assert.Contains("<p class=\"exception\">LABEL_ID DataNotFd lbl_ORDINAL</p>", Screen.Post("ADDNEW", Screen.Record("P1", "A", "W", "N", "C", "Txt_ZNCDFTBM_LABEL_ID=lbl_ORDINAL")));
        }
    }
}
