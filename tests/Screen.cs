using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UID02202A.Tests
{
    /// <summary>
    /// Runs the screen as the host does, on a database made fresh from the three SQL files.
    /// </summary>
    public static class Screen
    {
        public const string USER = "LB0001";

        /// <summary>
        /// The database file that App.config names.
        /// </summary>
        private static string DbPath
        {
            get { return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, ZZGeneral.DbName()); }
        }

        private static string Root([CallerFilePath] string cFile = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(cFile));
        }

        /// <summary>
        /// A fresh database where USER1 has the session USER and the given rights of UID02202A.
        /// </summary>
        public static void Fresh(params string[] oRights)
        {
            File.Delete(DbPath);
            Sql(string.Join("\n", new[] { "db/schema.sql", "stubs/schema.sql", "db/UID02202A.sql" }.Select(cFile => File.ReadAllText(Path.Combine(Root(), cFile)))));
            Sql("INSERT INTO ZZLIVEBLK VALUES ('" + USER + "', 'USER1', 'zh-TW')");
            foreach (string cRight in oRights.Length > 0 ? oRights : new[] { "ACCESS", "ADDNEW", "UPDATE", "DELETE", "SECURITY_CODE" })
            {
                Sql("INSERT INTO ZZDOCSPERM VALUES ('UID02202A', 'USER1', '" + cRight + "')");
            }
        }

        /// <summary>
        /// Runs SQL on the test database and gives the first column of the first row, "" for none.
        /// </summary>
        public static string Sql(string cSql)
        {
            using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + DbPath))
            {
                oConnection.Open();
                SqliteCommand oCommand = oConnection.CreateCommand();
                oCommand.CommandText = cSql;
                return System.Convert.ToString(oCommand.ExecuteScalar());
            }
        }

        /// <summary>
        /// ZNCDFTBM rows, each "UID_CODE/CDF_CLASS_CODE/CDF_CODE/CDF_NAME01/ZSECURITY_CODE1" (CDF_NAME01 is N and ZSECURITY_CODE1 empty when left out).
        /// </summary>
        public static void Rows(params string[] oRows)
        {
            foreach (string cRow in oRows)
            {
                string[] oRow = (cRow + "//").Split('/');
                Sql("INSERT INTO ZNCDFTBM (UID_CODE, CDF_CLASS_CODE, CDF_CODE, CDF_NAME01, CDF_TP_CODE, ZSECURITY_CODE1) VALUES ('"
                    + string.Join("', '", oRow[0], oRow[1], oRow[2], oRow[3] == "" ? "N" : oRow[3].Replace("'", "''"), "C", oRow[4]) + "')");
            }
        }

        /// <summary>
        /// The page for a request of the session with the given "name=value" fields.
        /// </summary>
        public static string Page(string cLiveBlock, params string[] oFields)
        {
            string cQuery = string.Join("&", new[] { "ZZLiveBlock=" + cLiveBlock }.Concat(oFields)
                .Select(cField => cField.Split(new[] { '=' }, 2))
                .Select(oField => oField[0] + "=" + HttpUtility.UrlEncode(oField[1])));
            StringWriter oWriter = new StringWriter();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/UID02202A.aspx", cQuery), new HttpResponse(oWriter));
            ((IHttpHandler)new UID02202AUI()).ProcessRequest(HttpContext.Current);
            return oWriter.ToString();
        }

        /// <summary>
        /// A posted event of USER with the fields of a record.
        /// </summary>
        public static string Post(string cEvent, params string[] oFields)
        {
            return Page(USER, new[] { "IsPostBack=YES", "ZZEventArgs=" + cEvent }.Concat(oFields).ToArray());
        }

        /// <summary>
        /// The fields of a record, and any more fields.
        /// </summary>
        public static string[] Record(string cUid, string cClass, string cCode, string cName, string cType, params string[] oMore)
        {
            return new[] { "Txt_ZNCDFTBM_UID_CODE=" + cUid, "Txt_ZNCDFTBM_CDF_CLASS_CODE=" + cClass, "Txt_ZNCDFTBM_CDF_CODE=" + cCode,
                "Txt_ZNCDFTBM_CDF_NAME01=" + cName, "Txt_ZNCDFTBM_CDF_TP_CODE=" + cType }.Concat(oMore).ToArray();
        }

        /// <summary>
        /// The value an input shows on the page.
        /// </summary>
        public static string Value(string cPage, string cName)
        {
            int i = cPage.IndexOf("name=\"" + cName + "\" value=\"");
            Assert.True(i >= 0, cName + " is not on the page");
            i += cName.Length + 15;
            return HttpUtility.HtmlDecode(cPage.Substring(i, cPage.IndexOf('"', i) - i));
        }
    }
}
