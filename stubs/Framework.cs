// A stand-in of the Ixlelin framework written for this project: its business, utility and data classes.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Dot.StreamObject;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Base of a screen's model.
    /// </summary>
    public class BLogic
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }
    }

    /// <summary>
    /// What an event hands to the model.
    /// </summary>
    public class XEventArgs
    {
        public XEventArgs()
        {
            Data = new VContexts();
            UDEF_CODE = Events = STATUS_CODE = Sender = "";
        }
        public int Top { get; set; }
        public VContexts Data { get; set; }
        public string UDEF_CODE { get; set; }
        public string Events { get; set; }
        public string STATUS_CODE { get; set; }
        public string Sender { get; set; }
    }
}

namespace Ixlelin.Framework.Util
{
    public static class ZZGeneral
    {
        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }

        /// <summary>
        /// The current request's value under that name, "" when absent.
        /// </summary>
        public static string XRequest(string cName)
        {
            return HttpContext.Current.Request[cName] ?? "";
        }

        public static string DbName()
        {
            // Outside a web host, System.Web's configuration can't read the program's own .config file.
            return HostingEnvironment.IsHosted ? ConfigurationManager.AppSettings["DbName"]
                : ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["DbName"].Value;
        }
    }

    public class XConvert
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public string ToString(object oValue)
        {
            return Convert.ToString(oValue, CultureInfo.InvariantCulture) ?? "";
        }

        public int ToInt(string cText)
        {
            int iValue;
            return int.TryParse(cText, out iValue) ? iValue : 0;
        }

        public bool ToBoolean(string cText)
        {
            return new[] { "TRUE", "YES", "Y", "1", "ON" }.Contains((cText ?? "").Trim().ToUpperInvariant());
        }

        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Splits "name=value" pairs, each Base64-encoded on its own when DecodeBase64 is set.
    /// </summary>
    public class Spliter
    {
        private string _Text;
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string cText)
        {
            _Text = cText ?? "";
        }

        public char Separator { get; set; }
        public char Separatorb { get; set; }
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            _Values.Clear();
            foreach (string cPart in _Text.Split(Separator))
            {
                string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
                int i = cPair.IndexOf(Separatorb);
                if (i > 0)
                {
                    _Values[cPair.Substring(0, i)] = cPair.Substring(i + 1);
                }
            }
        }

        public string this[string cName]
        {
            get
            {
                string cValue;
                return _Values.TryGetValue(cName, out cValue) ? cValue : "";
            }
        }
    }
}

namespace Ixlelin.Framework
{
    /// <summary>
    /// Named string values; a missing name reads as "".
    /// </summary>
    public class VContexts : Dictionary<string, string>
    {
        public new string this[string cKey]
        {
            get { return getValue(cKey); }
            set { base[cKey] = value; }
        }

        public string getValue(string cKey)
        {
            string cValue;
            return TryGetValue(cKey, out cValue) ? cValue : "";
        }

        public int getInteger(string cKey)
        {
            return new XConvert().ToInt(getValue(cKey));
        }

        public bool getBoolean(string cKey)
        {
            return new XConvert().ToBoolean(getValue(cKey));
        }

        public void setValue(string cKey, string cValue)
        {
            this[cKey] = cValue;
        }
    }

    /// <summary>
    /// Reads rows as VContexts keyed by column name.
    /// </summary>
    internal static class XQuery
    {
        internal static List<VContexts> Rows(StreamContext oTrans, XStatement oStatement)
        {
            string[] oNames;
            List<object[]> oRows = oTrans.Read(oStatement, 0, out oNames);
            return oRows.Select(oRow =>
            {
                VContexts oContexts = new VContexts();
                for (int i = 0; i < oNames.Length; i++)
                {
                    oContexts[oNames[i]] = new XConvert().ToString(oRow[i]);
                }
                return oContexts;
            }).ToList();
        }

        internal static List<VContexts> Rows(StreamContext oTrans, string cSql, params object[] oValues)
        {
            XStatement oStatement = new XStatement();
            oStatement.Text = cSql;
            oStatement.Values.AddRange(oValues);
            return Rows(oTrans, oStatement);
        }

        /// <summary>
        /// The same on a context of its own, closed again.
        /// </summary>
        internal static List<VContexts> Rows(string cDbName, string cSql, params object[] oValues)
        {
            StreamContext oTrans = new StreamContext(cDbName);
            try
            {
                return Rows(oTrans, cSql, oValues);
            }
            finally
            {
                oTrans.Close();
            }
        }
    }

    /// <summary>
    /// ZZSETTING values; YES, Y, TRUE and 1 are true.
    /// </summary>
    public class ZZSetting
    {
        public string ZZLOGON_ID { get; set; }
        public StreamContext Trans { get; set; }

        public bool getBoolean(string cCode, string cFallback)
        {
            List<VContexts> oRows = XQuery.Rows(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cCode);
            return new XConvert().ToBoolean(oRows.Count > 0 ? oRows[0]["SETTING_VALUE"] : cFallback);
        }
    }

    /// <summary>
    /// ZZDEFAULT values of a program's columns, given to empty, 0 or false values.
    /// </summary>
    public class ZZDefault
    {
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }

        /// <summary>
        /// The default of the column, null when there is none.
        /// </summary>
        private string Lookup(string cColumn)
        {
            List<VContexts> oRows = XQuery.Rows(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn);
            return oRows.Count > 0 ? oRows[0]["DEFAULT_VALUE"] : null;
        }

        public string getDefault(string cColumn, string cValue)
        {
            return string.IsNullOrEmpty(cValue) ? Lookup(cColumn) ?? cValue : cValue;
        }

        public int getDefault(string cColumn, int iValue)
        {
            string cDefault = iValue == 0 ? Lookup(cColumn) : null;
            return cDefault == null ? iValue : new XConvert().ToInt(cDefault);
        }

        public bool getDefault(string cColumn, bool bValue)
        {
            string cDefault = bValue ? null : Lookup(cColumn);
            return cDefault == null ? bValue : new XConvert().ToBoolean(cDefault);
        }
    }

    /// <summary>
    /// Document rights: the ZZDOCSPERM rows of a program and user.
    /// </summary>
    public class ZZDocsPermission
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public bool AccessRight(string cUid, string cLogonId, string cRight)
        {
            return XQuery.Rows(Trans, "SELECT RIGHT_CODE FROM ZZDOCSPERM WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUid, cLogonId, cRight).Count > 0;
        }
    }

    /// <summary>
    /// Row-level data permission: the ZZDATAPERM row of a user and table.
    /// </summary>
    public class ZZDataPermission
    {
        public ZZDataPermission()
        {
            ACCESS_AUTH = new VContexts();
        }
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string TABLE_NAME { get; set; }
        public string ZZLOGON_ID { get; set; }
        public VContexts ACCESS_AUTH { get; set; }

        public void DataAccessRight()
        {
            List<VContexts> oRows = XQuery.Rows(Trans, "SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT FROM ZZDATAPERM WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME);
            ACCESS_AUTH = oRows.Count > 0 ? oRows[0] : new VContexts();
        }

        /// <summary>
        /// Limits the condition to the rows whose ZSECURITY_CODEn are the user's codes for TABLE_NAME.
        /// </summary>
        public void AccessCondition(Condition oCondition)
        {
            DataAccessRight();
            for (int i = 1; i <= 6; i++)
            {
                if (ACCESS_AUTH["SECURITY_CODE" + i] != "")
                {
                    oCondition.Equals("ZSECURITY_CODE" + i, ACCESS_AUTH["SECURITY_CODE" + i]);
                }
            }
        }

        public void UpdateCondition(Condition oCondition)
        {
            AccessCondition(oCondition);
        }

        public void DeleteCondition(Condition oCondition)
        {
            AccessCondition(oCondition);
        }
    }

    /// <summary>
    /// Column metadata: PK_COLUMN_BIT tells whether the column is part of its table's primary key.
    /// </summary>
    public class ZZCOLUMN
    {
        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT { get; set; }

        public void getDefault(string cTable, string cColumn)
        {
            PK_COLUMN_BIT = Trans.Columns(cTable, true).Contains(cColumn);
        }
    }

    public class ZZHDKeyLib
    {
        public StreamContext Trans { get; set; }
    }

    /// <summary>
    /// Builds oZZQLite from the ZZUSQL rows of a query code.
    /// </summary>
    public class ZZSQLStatement
    {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; set; }

        public void Process(string cUsqlCode)
        {
            oZZQLite = new ZZQLite();
            oZZQLite.Restrict = Restrict;
            foreach (VContexts oRow in XQuery.Rows(Trans, "SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUsqlCode))
            {
                AttributeMapping oMapping = new AttributeMapping();
                oMapping.TableName = oRow["TABLE_NAME"];
                oMapping.ColumnName = oMapping.Name = oRow["COLUMN_NAME"];
                oZZQLite.AttributeMappings.Add(oMapping);
            }
        }
    }

    /// <summary>
    /// A stored query: its columns, the lookups added to it, and the SQL that Make builds.
    /// </summary>
    public class ZZQLite
    {
        private XStatement _Statement = new XStatement();
        private string _Where = "";
        internal int Restrict;

        public ZZQLite()
        {
            AttributeMappings = new List<AttributeMapping>();
        }
        public List<AttributeMapping> AttributeMappings { get; set; }
        public XStatement SQLStatement { get; set; }

        private static string Qualified(AttributeMapping oMapping)
        {
            return oMapping.TableName + "." + oMapping.ColumnName;
        }

        /// <summary>
        /// column LIKE '%value%' for one of the query's columns (TABLE.COLUMN or COLUMN), or for
        /// any of them with ZZLOOKUP_ANY_COLUMN; nothing for an empty or unknown column or an empty value.
        /// </summary>
        public void AddXWhereClause(string cConnector, string cColumn, string cValue)
        {
            List<AttributeMapping> oMatches = AttributeMappings.Where(oMapping => cColumn == "ZZLOOKUP_ANY_COLUMN"
                || cColumn == oMapping.ColumnName || cColumn == Qualified(oMapping)).ToList();
            if (oMatches.Count == 0 || string.IsNullOrEmpty(cValue))
            {
                return;
            }
            string cParameter = _Statement.Bind("%" + cValue + "%");
            _Where += (cConnector == "OR" ? " OR (" : " AND (") + string.Join(" OR ", oMatches.Select(oMapping => Qualified(oMapping) + " LIKE " + cParameter)) + ")";
        }

        public void Make()
        {
            _Statement.Text = "SELECT " + string.Join(", ", AttributeMappings.Select(Qualified)) + " FROM " + AttributeMappings[0].TableName +
                " WHERE 1=1" + _Where + " ORDER BY " + Qualified(AttributeMappings[0]) + (Restrict > 0 ? " LIMIT " + Restrict : "");
            SQLStatement = _Statement;
        }
    }

    /// <summary>
    /// The sign-in stand-in: a live block is a ZZLIVEBLK row naming its user and language.
    /// </summary>
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public string DbName { get; set; }

        private string Live(string cLiveBlock, string cColumn)
        {
            List<VContexts> oRows = XQuery.Rows(DbName, "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLK WHERE ZZLIVE_BLOCK = @p0", cLiveBlock);
            return oRows.Count > 0 ? oRows[0][cColumn] : "";
        }

        public string ZZLOGON_ID(string cLiveBlock)
        {
            return Live(cLiveBlock, "LOGON_ID");
        }

        public string LOGON_LANG(string cLiveBlock)
        {
            return Live(cLiveBlock, "LOGON_LANG");
        }
    }

    /// <summary>
    /// The status values of the request.
    /// </summary>
    public class XStatus : VContexts
    {
        public void OnInit(HttpContext objHttpContext)
        {
            foreach (string cKey in new[] { "ZZLiveBlock", "LOGON_LANG", "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" })
            {
                this[cKey] = objHttpContext.Request[cKey] ?? "";
            }
        }
    }

    /// <summary>
    /// Panel values: strings by panel and key, which go round as ZZPanels.panel.key inputs, and VContexts.
    /// </summary>
    public class WebPanels
    {
        private Dictionary<string, VContexts> _Contexts = new Dictionary<string, VContexts>();
        internal Dictionary<string, VContexts> Values = new Dictionary<string, VContexts>();

        public string this[string cPanel, string cKey]
        {
            get { return Values.ContainsKey(cPanel) ? Values[cPanel][cKey] : ""; }
            set
            {
                if (!Values.ContainsKey(cPanel))
                {
                    Values[cPanel] = new VContexts();
                }
                Values[cPanel][cKey] = value;
            }
        }

        public void setValue(string cPanel, string cKey, VContexts oContexts)
        {
            _Contexts[cPanel + "." + cKey] = oContexts;
        }

        public VContexts getVContexts(string cPanel, string cKey)
        {
            VContexts oContexts;
            return _Contexts.TryGetValue(cPanel + "." + cKey, out oContexts) ? oContexts : new VContexts();
        }
    }

    /// <summary>
    /// Rebuilds the panels from the request's ZZPanels.panel.key values.
    /// </summary>
    public class dbTab
    {
        public dbTab()
        {
            Panels = new WebPanels();
        }
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; set; }

        public void Create()
        {
            HttpRequest oRequest = HttpContext.Current.Request;
            foreach (string cName in oRequest.QueryString.AllKeys.Concat(oRequest.Form.AllKeys))
            {
                string[] oParts = (cName ?? "").Split(new[] { '.' }, 3);
                if (oParts.Length == 3 && oParts[0] == "ZZPanels")
                {
                    Panels[oParts[1], oParts[2]] = oRequest[cName];
                }
            }
        }
    }

    /// <summary>
    /// Captions: LABEL_NAME01 of ZULABELM, else the label id itself.
    /// </summary>
    public class ZZCaptions
    {
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();
        public string DbName { get; set; }

        public void LoadCaption()
        {
            foreach (VContexts oRow in XQuery.Rows(DbName, "SELECT LABEL_ID, LABEL_NAME01 FROM ZULABELM"))
            {
                _Captions[oRow["LABEL_ID"]] = oRow["LABEL_NAME01"];
            }
        }

        public string Caption(string cUid, string cLabelId)
        {
            string cCaption;
            return _Captions.TryGetValue(cLabelId, out cCaption) && cCaption != "" ? cCaption : cLabelId;
        }
    }

    /// <summary>
    /// The (key, name) pairs of a ZZOPTION list, in ORDINAL order.
    /// </summary>
    public class XOption
    {
        public XOption()
        {
            Option = new List<KeyValuePair<string, string>>();
        }
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string OPT_CODE { get; set; }
        public List<KeyValuePair<string, string>> Option { get; set; }

        public void Process()
        {
            Option = XQuery.Rows(Trans, "SELECT OPT_KEY, OPT_NAME01 FROM ZZOPTION WHERE OPT_CODE = @p0 ORDER BY ORDINAL", OPT_CODE)
                .Select(oRow => new KeyValuePair<string, string>(oRow["OPT_KEY"], oRow["OPT_NAME01"])).ToList();
        }
    }

    /// <summary>
    /// The ZZDEPEND rows of a program.
    /// </summary>
    public class XDepend
    {
        public XDepend()
        {
            Depends = new List<VContexts>();
        }
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> Depends { get; set; }

        public void Process()
        {
            Depends = XQuery.Rows(Trans, "SELECT COLUMN_NAME, DEPEND_COLUMN FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
        }
    }

    /// <summary>
    /// The custom field definitions (ZNCDFTBM) of a program, in ORDINAL order, each also kept in a shared store.
    /// </summary>
    public class ZZCDF
    {
        private static List<VContexts> _Store = new List<VContexts>();

        public ZZCDF()
        {
            ZZCDFS = new List<VContexts>();
        }
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; set; }

        public static void Clear()
        {
            _Store.Clear();
        }

        public void Process()
        {
            ZZCDFS = XQuery.Rows(Trans, "SELECT CDF_CODE, CDF_NAME01, CDF_TP_CODE, CDF_LENGTH, DECIMAL_POINT, LABEL_ID, COLUMN_NULLABLE, ORDINAL, STAGEU_STATUS AS STATUS_CODE FROM ZNCDFTBM WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
            _Store.AddRange(ZZCDFS);
        }
    }

    /// <summary>
    /// The buttons of the ZZBTNS rows whose BTNS_CODE is one of the ';'-separated codes and whose class
    /// is BTN_CLASS_CODE, in ORDINAL order, captioned from ZULABELM; BTNS is null when there are none.
    /// </summary>
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string BTN_CLASS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebBTNS BTNS { get; set; }

        public void Process()
        {
            XStatement oStatement = new XStatement();
            string cClass = oStatement.Bind(BTN_CLASS_CODE);
            string cCodes = string.Join(", ", BTNS_CODE.Split(';').Select(cCode => oStatement.Bind(cCode)).ToList());
            oStatement.Text = "SELECT B.BTN_EVENT, COALESCE(L.LABEL_NAME01, B.LABEL_ID) AS CAPTION FROM ZZBTNS B LEFT JOIN ZULABELM L ON L.LABEL_ID = B.LABEL_ID" +
                " WHERE B.BTN_CLASS_CODE = " + cClass + " AND B.BTNS_CODE IN (" + cCodes + ") ORDER BY B.ORDINAL";
            List<VContexts> oRows = XQuery.Rows(Trans, oStatement);
            BTNS = null;
            if (oRows.Count > 0)
            {
                BTNS = new WebBTNS();
                BTNS.Buttons = oRows.Select(oRow => new KeyValuePair<string, string>(oRow["BTN_EVENT"], oRow["CAPTION"])).ToList();
            }
        }
    }

    /// <summary>
    /// The toolbar: the buttons of the class BASIC.
    /// </summary>
    public class dbToolbar : ZZBTNS
    {
        public dbToolbar()
        {
            BTN_CLASS_CODE = "BASIC";
        }
        public string DATA_STATUS { get; set; }
        public WebBTNS XWebBTNS
        {
            get { return BTNS; }
        }
    }
}
