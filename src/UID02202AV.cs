/*
 * Builds, fills and renders one maintenance screen for rows of custom field definitions
 * (ZNCDFTBM), along with extra input controls generated from definition rows that ZZCDF returns.
 * OnInit must run first: it loads request status, creates the shared StreamContext, builds the
 * panels, form controls, quick lookup and grid, and registers them on the window. setValue copies
 * control text, or link query values on a first load, into the entity. getValue copies the entity
 * back into the controls and the panel keys. Render builds the toolbar, writes the view status and
 * stage back into the status store, and renders the window.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI; 
using Ixlelin.Framework;
using Ixlelin.Framework.Util; 
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// TOPIC : UID02202A 客制欄位建構檔 - 畫面層
    /// </summary>
    public class UID02202AV
    {
        /// <summary>
        /// Used as the source tag passed to ZZTrace.Debug in OnInit.
        /// </summary>
        private const string ZFILE_NAME = "UID02202AV";
        /// <summary>
        /// Assigned to the grid panel's ZZMUKI_EDITION in OnInit.
        /// </summary>
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// Created in OnInit from DbName and handed to nearly every helper: the converter,
        /// permission check, panel builder, window, settings, lookup, options, dependencies, custom
        /// fields, grid and toolbars. It stays null until OnInit runs.
        /// </summary>
        private StreamContext Trans;
        /// <summary>
        /// This first instance is replaced in OnInit by the panels that dbTab creates. getValue and
        /// Render write keys into whichever instance is current at the time.
        /// </summary>
        private WebPanels objWebPanels = new WebPanels(); //宣告介面元件變數
        private XEventArgs objXEventArgs = new XEventArgs(); //元件執行狀態
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Request status store. OnInit initializes it from the HttpContext and reads event and
        /// view values from it, setValue reads "IsPostBack" from it, and Render writes the view
        /// codes back and gives it to the window.
        /// </summary>
        private XStatus _STATUS_DATA = new XStatus();
        /// <summary>
        /// Quick lookup bound in OnInit to query QDD02202A and to objWebOption.
        /// </summary>
        private WebLookup objWebLookup = new WebLookup();
        /// <summary>
        /// List of columns offered to the quick lookup, filled in OnInit.
        /// </summary>
        private WebOption objWebOption = new WebOption();
        private Window oWindow = new Window(); //宣告平台視窗   
        /// <summary>
        /// Created in OnInit and stays null before that. Every input control and caption of the
        /// screen is attached to it.
        /// </summary>
        private XForm oXForm;     //配置XFORM   
        private WebBTNS  objWebBTNS = new WebBTNS();
        /// <summary>
        /// Grid of records bound to query QID02202A, 15 rows per page, set up at the end of OnInit.
        /// </summary>
        private WebCellsPanel _WebCellsPanel = new WebCellsPanel();    //宣告網格介面元件
        private string _ATVT_CODE = "";   //系統功能代碼
        private string UID_CODE = "UID02202A";
        private string _DbName = "";
        /// <summary>
        /// Defaults to "NONE" and is passed to the basic toolbar in Render unless a caller sets
        /// DATA_STATUS first.
        /// </summary>
        private string _DATA_STATUS = "NONE";
        private string _LOGON_LANG = "";
        private string _ZZLiveBlock = "";
        private string _ZZEventOpts = "";
        private string _ZZVIEW_STATUS_CODE = "";
        private string _ZZVIEW_STAGEU_CODE = "";
        private string _ZZEventStatus = "";
        private string _ZZEventStage = "";
        private string _ZZEventArgs = "";
        private string _ZZLOGON_ID = "";
        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();
        
        /// <summary>
        /// Security and audit captions. They get a name and caption and join the form only when the
        /// SECURITY_CODE access check in OnInit passes, but getValue fills their text either way.
        /// </summary>
        private WebCaption objZNCDFTBM_USECURITY_CODE1 = new WebCaption();
        private WebCaption objZNCDFTBM_USECURITY_CODE2 = new WebCaption();
        private WebCaption objZNCDFTBM_USECURITY_CODE3 = new WebCaption();
        private WebCaption objZNCDFTBM_USECURITY_CODE4 = new WebCaption();
        private WebCaption objZNCDFTBM_USECURITY_CODE5 = new WebCaption();
        private WebCaption objZNCDFTBM_USECURITY_CODE6 = new WebCaption();
        private WebCaption objZNCDFTBM_UZADD_DATE = new WebCaption();
        private WebCaption objZNCDFTBM_UZADD_USER = new WebCaption();
        private WebCaption objZNCDFTBM_UZCHG_DATE = new WebCaption();
        private WebCaption objZNCDFTBM_UZCHG_USER = new WebCaption();
        private WebCaption objZNCDFTBM_USECURITY_RIGHT = new WebCaption();
        private WebCaption objZNCDFTBM_USTAGE_CODE = new WebCaption();
        
        /// <summary>
        /// The Text of each input control is mapped to the matching entity property by setValue and
        /// getValue. Their client names "Txt_ZNCDFTBM_..." are set in OnInit.
        /// </summary>
        private WebTextBox objZNCDFTBM_UID_CODE = new WebTextBox(); //系統程式代碼
        private WebBrowser objZNCDFTBM_UID_CODEBrw = new WebBrowser(); //系統程式代碼 - UID_CODE
        private WebTextBox objZNCDFTBM_CDF_CLASS_CODE = new WebTextBox(); //分類代碼
        private WebDigitBox objZNCDFTBM_ORDINAL = new WebDigitBox(); //排列順序
        private WebTextBox objZNCDFTBM_CDF_CODE = new WebTextBox(); //欄位名稱
        private WebTextBox objZNCDFTBM_CDF_NAME01 = new WebTextBox(); //欄位敘述
        private WebOption objZNCDFTBM_CDF_TP_CODE = new WebOption(); //欄位型態
        private WebTextBox objZNCDFTBM_CDF_DEFAULT = new WebTextBox(); //欄位預設值
        private WebDigitBox objZNCDFTBM_CDF_LENGTH = new WebDigitBox(); //欄位長度
        private WebDigitBox objZNCDFTBM_DECIMAL_POINT = new WebDigitBox(); //小數位數
        private WebTextBox objZNCDFTBM_LABEL_ID = new WebTextBox(); //欄位內代欄位或標籤識別碼
        private WebBrowser objZNCDFTBM_LABEL_IDBrw = new WebBrowser(); //欄位內代欄位或標籤識別碼 - LABEL_ID
        private WebTextBox objZNCDFTBM_STAGEU_STATUS = new WebTextBox(); //新增狀態代碼
        private WebCheckBox objZNCDFTBM_CDF_USAGE = new WebCheckBox(); //內部專用
        private WebCheckBox objZNCDFTBM_COLUMN_NULLABLE = new WebCheckBox(); //是否為必填
        /// <summary>
        /// Hidden box added with Index 102002, which lies between UID_CODE's 102000 and
        /// CDF_CLASS_CODE's 103000.
        /// </summary>
        private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
        /// <summary>
        /// Caption that OnInit gives the fixed text "UID02202A". Unlike the security captions, it
        /// is added outside the permission check.
        /// </summary>
        private WebCaption objZNCDFTBM_XUID_CODE = new WebCaption();

        /// <summary>
        /// Receives one control per custom field definition in OnInit, in the order ZZCDF returns
        /// the rows.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();
        /// <summary>
        /// Public list that Render gives to the window. Entries a caller adds before Render go
        /// along with it.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        
        /// <summary>
        /// 設定值
        /// </summary>
        public void setValue()
        {
            // Each field's text is converted with _Convert and stored on the entity. The three key
            // fields can be overridden on a first load by query values named lnk_ZNCDFTBM_*.
            // Example: a first load with lnk_ZNCDFTBM_CDF_CODE=ABC and an empty textbox gives the
            // entity CDF_CODE "ABC". On a postback the textbox text is kept.
            _UID02202AEntity.UID_CODE = _Convert.ToString(this.objZNCDFTBM_UID_CODE.Text);
            // The override applies only when the status store's IsPostBack value is the empty
            // string. An empty query value also leaves the control text in place.
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ZNCDFTBM_UID_CODE") != "")
                {
                    _UID02202AEntity.UID_CODE = ZZGeneral.XRequest("lnk_ZNCDFTBM_UID_CODE");
                }
            }
            _UID02202AEntity.CDF_CLASS_CODE = _Convert.ToString(this.objZNCDFTBM_CDF_CLASS_CODE.Text);
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ZNCDFTBM_CDF_CLASS_CODE") != "")
                {
                    _UID02202AEntity.CDF_CLASS_CODE = ZZGeneral.XRequest("lnk_ZNCDFTBM_CDF_CLASS_CODE");
                }
            }
            // ORDINAL, CDF_LENGTH and DECIMAL_POINT are parsed to integers by _Convert.ToInt.
            _UID02202AEntity.ORDINAL = _Convert.ToInt(this.objZNCDFTBM_ORDINAL.Text);
            _UID02202AEntity.CDF_CODE = _Convert.ToString(this.objZNCDFTBM_CDF_CODE.Text);
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ZNCDFTBM_CDF_CODE") != "")
                {
                    _UID02202AEntity.CDF_CODE = ZZGeneral.XRequest("lnk_ZNCDFTBM_CDF_CODE");
                }
            }
            _UID02202AEntity.CDF_NAME01 = _Convert.ToString(this.objZNCDFTBM_CDF_NAME01.Text);
            _UID02202AEntity.CDF_TP_CODE = _Convert.ToString(this.objZNCDFTBM_CDF_TP_CODE.Text);
            _UID02202AEntity.CDF_DEFAULT = _Convert.ToString(this.objZNCDFTBM_CDF_DEFAULT.Text);
            _UID02202AEntity.CDF_LENGTH = _Convert.ToInt(this.objZNCDFTBM_CDF_LENGTH.Text);
            _UID02202AEntity.DECIMAL_POINT = _Convert.ToInt(this.objZNCDFTBM_DECIMAL_POINT.Text);
            _UID02202AEntity.LABEL_ID = _Convert.ToString(this.objZNCDFTBM_LABEL_ID.Text);
            _UID02202AEntity.STAGEU_STATUS = _Convert.ToString(this.objZNCDFTBM_STAGEU_STATUS.Text);
            // The check boxes' Text goes through ToBoolean here and back through ToString in
            // getValue. A round trip keeps the value only if these two conversions match.
            _UID02202AEntity.CDF_USAGE = _Convert.ToBoolean(this.objZNCDFTBM_CDF_USAGE.Text);
            _UID02202AEntity.COLUMN_NULLABLE = _Convert.ToBoolean(this.objZNCDFTBM_COLUMN_NULLABLE.Text);
            // Unlike the blocks above, this runs on every request and writes the query value into
            // the UID_CODE textbox itself. It runs after the entity was filled, so on a postback
            // the entity keeps the textbox text from earlier in this call, while the control shows
            // the linked code.
            if (ZZGeneral.XRequest("lnk_ZNCDFTBM_UID_CODE") != "")
            {
                this.objZNCDFTBM_UID_CODE.Text = ZZGeneral.XRequest("lnk_ZNCDFTBM_UID_CODE");
            }
        }
        
        /// <summary>
        /// 讀入值
        /// </summary>
        public void getValue()
        {
            /*-遞迴值*/
            objWebPanels["UID02202A", "XUID_CODE"] = _Convert.ToString(_UID02202AEntity.UID_CODE);
            // Together with the XUID_CODE line above, these store the record's three key values in
            // the UID02202A panel. They are kept apart from the visible controls.
            objWebPanels["UID02202A", "XCDF_CLASS_CODE"] = _Convert.ToString(_UID02202AEntity.CDF_CLASS_CODE);
            objWebPanels["UID02202A", "XCDF_CODE"] = _Convert.ToString(_UID02202AEntity.CDF_CODE);

            // Reverse of setValue: entity values are turned into control text through
            // _Convert.ToString, including the integer and boolean fields.
            this.objZNCDFTBM_UID_CODE.Text = _Convert.ToString(_UID02202AEntity.UID_CODE);
            this.objZNCDFTBM_CDF_CLASS_CODE.Text = _Convert.ToString(_UID02202AEntity.CDF_CLASS_CODE);
            this.objZNCDFTBM_ORDINAL.Text = _Convert.ToString(_UID02202AEntity.ORDINAL);
            this.objZNCDFTBM_CDF_CODE.Text = _Convert.ToString(_UID02202AEntity.CDF_CODE);
            this.objZNCDFTBM_CDF_NAME01.Text = _Convert.ToString(_UID02202AEntity.CDF_NAME01);
            this.objZNCDFTBM_CDF_TP_CODE.Text = _Convert.ToString(_UID02202AEntity.CDF_TP_CODE);
            this.objZNCDFTBM_CDF_DEFAULT.Text = _Convert.ToString(_UID02202AEntity.CDF_DEFAULT);
            this.objZNCDFTBM_CDF_LENGTH.Text = _Convert.ToString(_UID02202AEntity.CDF_LENGTH);
            this.objZNCDFTBM_DECIMAL_POINT.Text = _Convert.ToString(_UID02202AEntity.DECIMAL_POINT);
            this.objZNCDFTBM_LABEL_ID.Text = _Convert.ToString(_UID02202AEntity.LABEL_ID);
            this.objZNCDFTBM_STAGEU_STATUS.Text = _Convert.ToString(_UID02202AEntity.STAGEU_STATUS);
            this.objZNCDFTBM_CDF_USAGE.Text = _Convert.ToString(_UID02202AEntity.CDF_USAGE);
            this.objZNCDFTBM_COLUMN_NULLABLE.Text = _Convert.ToString(_UID02202AEntity.COLUMN_NULLABLE);
            // Security and audit values are assigned directly without _Convert. USECURITY_RIGHT is
            // the only one turned into text with its own ToString().
            this.objZNCDFTBM_USECURITY_CODE1.Text = _UID02202AEntity.USECURITY_CODE1;
            this.objZNCDFTBM_USECURITY_CODE2.Text = _UID02202AEntity.USECURITY_CODE2;
            this.objZNCDFTBM_USECURITY_CODE3.Text = _UID02202AEntity.USECURITY_CODE3;
            this.objZNCDFTBM_USECURITY_CODE4.Text = _UID02202AEntity.USECURITY_CODE4;
            this.objZNCDFTBM_USECURITY_CODE5.Text = _UID02202AEntity.USECURITY_CODE5;
            this.objZNCDFTBM_USECURITY_CODE6.Text = _UID02202AEntity.USECURITY_CODE6;
            this.objZNCDFTBM_USECURITY_RIGHT.Text = _UID02202AEntity.USECURITY_RIGHT.ToString();
            this.objZNCDFTBM_UZADD_DATE.Text = _UID02202AEntity.UZADD_DATE;
            this.objZNCDFTBM_UZADD_USER.Text = _UID02202AEntity.UZADD_USER;
            this.objZNCDFTBM_UZCHG_DATE.Text = _UID02202AEntity.UZCHG_DATE;
            this.objZNCDFTBM_UZCHG_USER.Text = _UID02202AEntity.UZCHG_USER;
        }  
        
        /// <summary>
        /// OnInit 發生的時候
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            // Order matters here. DbName is set before anything that uses it: the StreamContext,
            // live management and captions. The status store is initialized from the context
            // before any of its keys are read.
            UID_CODE = "UID02202A";
            DbName = ZZGeneral.DbName();
            _STATUS_DATA.OnInit(objHttpContext);
            // Stores the screen code and the grid query code in the status store, so later parts
            // of the request can read them.
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID02202A";
            // Copies the event and view values out of the status store into properties. Render
            // later writes the two view codes back.
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            // One StreamContext per page instance, shared by every helper set up below.
            Trans = new StreamContext(DbName);
            ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
            XLiveManagement _XLiveManagement = XLiveManagement.getInstance();
            _XLiveManagement.DbName = DbName;
            // The logon id is resolved from the live block. The SECURITY_CODE permission check
            // further down depends on it.
            ZZLOGON_ID = _XLiveManagement.ZZLOGON_ID(ZZLiveBlock);
            // A language already present in the status store wins. The session's language is used
            // only when that value is empty.
            if (LOGON_LANG == "")
            {
                LOGON_LANG = _XLiveManagement.LOGON_LANG(ZZLiveBlock);
            }
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            // A fresh caption set is created for this database. LoadCaption runs before the first
            // Caption call below.
            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;
            ZZCDF.Clear(); //清空自訂共用元件
            _DocsPermission.Trans = Trans;
            // Builds the panel set for UID_CODE and replaces objWebPanels with it. The window then
            // receives that same set.
            dbTab _dbTab = new dbTab();
            _dbTab.UID_CODE = UID_CODE;
            _dbTab.Trans = Trans;
            _dbTab.Create();
            objWebPanels = _dbTab.Panels;
            oWindow.AddPanels(objWebPanels);//加入 畫面 中,---非常重要
            oWindow.Trans = Trans;
            oWindow.ZZLiveBlock = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;
            // Used only to read ZZLOOKUP_ANY_COLUMN, with "YES" as the default.
            ZZSetting _ZZSetting = new ZZSetting();
            _ZZSetting.Trans = Trans;
            _Captions.LoadCaption();
            // The option list starts with STATUS_CODE and VIEW_STATUS_CODE set to "VIEW".
            objWebOption.Name = "Txt_Quick_Field";
            objWebOption.STATUS_CODE = "VIEW";
            objWebOption.VIEW_STATUS_CODE = "VIEW";
            bool _ZZLOOKUP_ANY_COLUMN = _ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
            // When the setting is true, an "any column" entry is added first, and STATUS_CODE and
            // VIEW_STAGEU_CODE become "HIDDEN". Otherwise STATUS_CODE stays "VIEW".
            if (_ZZLOOKUP_ANY_COLUMN)
            {
                objWebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                objWebOption.STATUS_CODE = "HIDDEN";
                objWebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }
            // Each entry pairs a "ZNCDFTBM.<column>" value with its caption. ORDINAL, the length,
            // the decimals and the two check boxes are not offered.
            objWebOption.Add("ZNCDFTBM.UID_CODE", _Captions.Caption(UID_CODE, "lbl_UID_CODE"));
            objWebOption.Add("ZNCDFTBM.CDF_CLASS_CODE", _Captions.Caption(UID_CODE, "lbl_CDF_CLASS_CODE"));
            objWebOption.Add("ZNCDFTBM.CDF_CODE", _Captions.Caption(UID_CODE, "lbl_CDF_CODE"));
            objWebOption.Add("ZNCDFTBM.CDF_NAME01", _Captions.Caption(UID_CODE, "lbl_CDF_NAME01"));
            objWebOption.Add("ZNCDFTBM.CDF_TP_CODE", _Captions.Caption(UID_CODE, "lbl_CDF_TP_CODE"));
            objWebOption.Add("ZNCDFTBM.CDF_DEFAULT", _Captions.Caption(UID_CODE, "lbl_CDF_DEFAULT"));
            objWebOption.Add("ZNCDFTBM.LABEL_ID", _Captions.Caption(UID_CODE, "lbl_LABEL_ID"));
            objWebOption.Add("ZNCDFTBM.STAGEU_STATUS", _Captions.Caption(UID_CODE, "lbl_STAGEU_STATUS"));
            // The lookup uses query QDD02202A and the option list built above, and is registered
            // with the window.
            objWebLookup.UGET_CODE = "QDD02202A";
            objWebLookup.Trans = Trans;
            objWebLookup.DbName = DbName;
            objWebLookup.XWebOption = objWebOption;
            oWindow.AddLookUp(objWebLookup);
            //載入元件              
            XOption _XOption = new XOption();
            // These helpers are created now and processed later: XOption when the type option list
            // is loaded, ZZCDF before the custom-field loop, and XDepend after every control
            // exists.
            _XOption.UID_CODE = UID_CODE;
            _XOption.Trans = Trans;
            XDepend _XDepend = new XDepend();
            _XDepend.UID_CODE = UID_CODE;
            _XDepend.Trans = Trans;
            ZZCDF _ZZCDF = new ZZCDF();
            _ZZCDF.UID_CODE = UID_CODE;
            _ZZCDF.Trans = Trans;
            //建立XFORM  0
            oXForm = new XForm();
            // Each control below follows the same pattern: client Name, Length, a comma-separated
            // STATUS_CODE string, Compulsory, Caption, span, Index, line and cell flags, then
            // AddObject. Index values step by 1000 from 102000.
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;
            this.objZNCDFTBM_UID_CODE.Name = "Txt_ZNCDFTBM_UID_CODE";//代碼
            this.objZNCDFTBM_UID_CODE.OnBlurEvents = "";
            this.objZNCDFTBM_UID_CODE.Length = 10;    /*系統程式代碼*/
            this.objZNCDFTBM_UID_CODE.Height = 0;
            this.objZNCDFTBM_UID_CODE.Decimal_Point = 0;
            this.objZNCDFTBM_UID_CODE.STATUS_CODE = "";
            this.objZNCDFTBM_UID_CODE.Compulsory = true;
            this.objZNCDFTBM_UID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UID_CODE");
            this.objZNCDFTBM_UID_CODE.COLSPAN = 4;
            this.objZNCDFTBM_UID_CODE.ROWSPAN = 1;
            this.objZNCDFTBM_UID_CODE.Index = 102000;
            this.objZNCDFTBM_UID_CODE.NEW_LINE = true;
            this.objZNCDFTBM_UID_CODE.NEW_CELL = true;
            this.objZNCDFTBM_UID_CODE.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_UID_CODE);
            // The browser is attached after the textbox joins the form. Its UGET_CODE matches the
            // textbox's UGET_CODE "UID_CODE", and its active field is ZUPRGHDM.UID_CODE.
            this.objZNCDFTBM_UID_CODE.Browser = objZNCDFTBM_UID_CODEBrw;
            this.objZNCDFTBM_UID_CODEBrw.UGET_CODE = "UID_CODE";
            this.objZNCDFTBM_UID_CODEBrw.Data_Viewer = "";
            this.objZNCDFTBM_UID_CODEBrw.ACTIVE_FIELD = "ZUPRGHDM.UID_CODE";
            this.objZNCDFTBM_UID_CODE.OnBlurEvents = "RefreshData('UID_CODE','XREF','Txt_ZNCDFTBM_UID_CODE');";
            this.objZNCDFTBM_UID_CODE.OnBlurEvents = "RefreshData('UID_CODE','VIEW','Txt_ZNCDFTBM_UID_CODE');";
            this.objZNCDFTBM_UID_CODE.UGET_CODE = "UID_CODE";
            this.objZNCDFTBM_CDF_CLASS_CODE.Name = "Txt_ZNCDFTBM_CDF_CLASS_CODE";//代碼
            this.objZNCDFTBM_CDF_CLASS_CODE.OnBlurEvents = "";
            this.objZNCDFTBM_CDF_CLASS_CODE.Length = 12;    /*分類代碼*/
            this.objZNCDFTBM_CDF_CLASS_CODE.Height = 0;
            this.objZNCDFTBM_CDF_CLASS_CODE.Decimal_Point = 0;
            // CDF_CLASS_CODE, CDF_CODE and CDF_TP_CODE carry "ADDNEW" alone, while most other
            // inputs carry "ADDNEW,UPDATE". UID_CODE has an empty STATUS_CODE.
            this.objZNCDFTBM_CDF_CLASS_CODE.STATUS_CODE = "ADDNEW";
            this.objZNCDFTBM_CDF_CLASS_CODE.Compulsory = false;
            this.objZNCDFTBM_CDF_CLASS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CDF_CLASS_CODE");
            this.objZNCDFTBM_CDF_CLASS_CODE.COLSPAN = 1;
            this.objZNCDFTBM_CDF_CLASS_CODE.ROWSPAN = 1;
            this.objZNCDFTBM_CDF_CLASS_CODE.Index = 103000;
            this.objZNCDFTBM_CDF_CLASS_CODE.NEW_LINE = true;
            this.objZNCDFTBM_CDF_CLASS_CODE.NEW_CELL = true;
            this.objZNCDFTBM_CDF_CLASS_CODE.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_CDF_CLASS_CODE);
            this.objZNCDFTBM_ORDINAL.Name = "Txt_ZNCDFTBM_ORDINAL";
            this.objZNCDFTBM_ORDINAL.OnBlurEvents = "";
            this.objZNCDFTBM_ORDINAL.Length = 10;    /*排列順序*/
            this.objZNCDFTBM_ORDINAL.Height = 0;
            this.objZNCDFTBM_ORDINAL.Decimal_Point = 0;
            this.objZNCDFTBM_ORDINAL.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_ORDINAL.Compulsory = false;
            this.objZNCDFTBM_ORDINAL.Caption = _Captions.Caption(UID_CODE, "lbl_ORDINAL");
            this.objZNCDFTBM_ORDINAL.COLSPAN = 1;
            this.objZNCDFTBM_ORDINAL.ROWSPAN = 1;
            this.objZNCDFTBM_ORDINAL.Index = 104000;
            this.objZNCDFTBM_ORDINAL.NEW_LINE = false;
            this.objZNCDFTBM_ORDINAL.NEW_CELL = true;
            this.objZNCDFTBM_ORDINAL.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_ORDINAL);
            this.objZNCDFTBM_CDF_CODE.Name = "Txt_ZNCDFTBM_CDF_CODE";
            this.objZNCDFTBM_CDF_CODE.OnBlurEvents = "";
            this.objZNCDFTBM_CDF_CODE.Length = 15;    /*欄位名稱*/
            this.objZNCDFTBM_CDF_CODE.Height = 0;
            this.objZNCDFTBM_CDF_CODE.Decimal_Point = 0;
            this.objZNCDFTBM_CDF_CODE.STATUS_CODE = "ADDNEW";
            this.objZNCDFTBM_CDF_CODE.Compulsory = true;
            this.objZNCDFTBM_CDF_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CDF_CODE");
            this.objZNCDFTBM_CDF_CODE.COLSPAN = 1;
            this.objZNCDFTBM_CDF_CODE.ROWSPAN = 1;
            this.objZNCDFTBM_CDF_CODE.Index = 105000;
            this.objZNCDFTBM_CDF_CODE.NEW_LINE = true;
            this.objZNCDFTBM_CDF_CODE.NEW_CELL = true;
            this.objZNCDFTBM_CDF_CODE.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_CDF_CODE);
            this.objZNCDFTBM_CDF_NAME01.Name = "Txt_ZNCDFTBM_CDF_NAME01";
            this.objZNCDFTBM_CDF_NAME01.OnBlurEvents = "";
            this.objZNCDFTBM_CDF_NAME01.Length = 40;    /*欄位敘述*/
            this.objZNCDFTBM_CDF_NAME01.Height = 0;
            this.objZNCDFTBM_CDF_NAME01.Decimal_Point = 0;
            this.objZNCDFTBM_CDF_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_CDF_NAME01.Compulsory = true;
            this.objZNCDFTBM_CDF_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_CDF_NAME01");
            this.objZNCDFTBM_CDF_NAME01.COLSPAN = 1;
            this.objZNCDFTBM_CDF_NAME01.ROWSPAN = 1;
            this.objZNCDFTBM_CDF_NAME01.Index = 106000;
            this.objZNCDFTBM_CDF_NAME01.NEW_LINE = false;
            this.objZNCDFTBM_CDF_NAME01.NEW_CELL = true;
            this.objZNCDFTBM_CDF_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_CDF_NAME01);
            this.objZNCDFTBM_CDF_TP_CODE.Name = "Txt_ZNCDFTBM_CDF_TP_CODE";
            this.objZNCDFTBM_CDF_TP_CODE.OnBlurEvents = "";
            this.objZNCDFTBM_CDF_TP_CODE.Length = 10;    /*欄位型態*/
            this.objZNCDFTBM_CDF_TP_CODE.Height = 0;
            this.objZNCDFTBM_CDF_TP_CODE.Decimal_Point = 0;
            this.objZNCDFTBM_CDF_TP_CODE.STATUS_CODE = "ADDNEW";
            this.objZNCDFTBM_CDF_TP_CODE.Compulsory = true;
            this.objZNCDFTBM_CDF_TP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CDF_TP_CODE");
            this.objZNCDFTBM_CDF_TP_CODE.COLSPAN = 1;
            this.objZNCDFTBM_CDF_TP_CODE.ROWSPAN = 1;
            this.objZNCDFTBM_CDF_TP_CODE.Index = 107000;
            this.objZNCDFTBM_CDF_TP_CODE.NEW_LINE = true;
            this.objZNCDFTBM_CDF_TP_CODE.NEW_CELL = true;
            this.objZNCDFTBM_CDF_TP_CODE.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_CDF_TP_CODE);
            // Loads option list OPT_CDF_DATA_TYPE through XOption and sets it on the type control
            // after that control joined the form.
            _XOption.OPT_CODE = "OPT_CDF_DATA_TYPE";
            _XOption.Process();
            this.objZNCDFTBM_CDF_TP_CODE.Option = _XOption.Option;
            this.objZNCDFTBM_CDF_DEFAULT.Name = "Txt_ZNCDFTBM_CDF_DEFAULT";
            this.objZNCDFTBM_CDF_DEFAULT.OnBlurEvents = "";
            this.objZNCDFTBM_CDF_DEFAULT.Length = 40;    /*欄位預設值*/
            this.objZNCDFTBM_CDF_DEFAULT.Height = 0;
            this.objZNCDFTBM_CDF_DEFAULT.Decimal_Point = 0;
            this.objZNCDFTBM_CDF_DEFAULT.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_CDF_DEFAULT.Compulsory = false;
            this.objZNCDFTBM_CDF_DEFAULT.Caption = _Captions.Caption(UID_CODE, "lbl_CDF_DEFAULT");
            this.objZNCDFTBM_CDF_DEFAULT.COLSPAN = 1;
            this.objZNCDFTBM_CDF_DEFAULT.ROWSPAN = 1;
            this.objZNCDFTBM_CDF_DEFAULT.Index = 108000;   
            this.objZNCDFTBM_CDF_DEFAULT.NEW_LINE = false;
            this.objZNCDFTBM_CDF_DEFAULT.NEW_CELL = true;
            this.objZNCDFTBM_CDF_DEFAULT.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_CDF_DEFAULT);
            this.objZNCDFTBM_CDF_LENGTH.Name = "Txt_ZNCDFTBM_CDF_LENGTH";
            this.objZNCDFTBM_CDF_LENGTH.OnBlurEvents = "";
            this.objZNCDFTBM_CDF_LENGTH.Length = 10;    /*欄位長度*/
            this.objZNCDFTBM_CDF_LENGTH.Height = 0;
            this.objZNCDFTBM_CDF_LENGTH.Decimal_Point = 0;
            this.objZNCDFTBM_CDF_LENGTH.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_CDF_LENGTH.Compulsory = false;
            this.objZNCDFTBM_CDF_LENGTH.Caption = _Captions.Caption(UID_CODE, "lbl_CDF_LENGTH");
            this.objZNCDFTBM_CDF_LENGTH.COLSPAN = 1;
            this.objZNCDFTBM_CDF_LENGTH.ROWSPAN = 1;
            this.objZNCDFTBM_CDF_LENGTH.Index = 109000;
            this.objZNCDFTBM_CDF_LENGTH.NEW_LINE = true;
            this.objZNCDFTBM_CDF_LENGTH.NEW_CELL = true;
            this.objZNCDFTBM_CDF_LENGTH.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_CDF_LENGTH);
            this.objZNCDFTBM_DECIMAL_POINT.Name = "Txt_ZNCDFTBM_DECIMAL_POINT";
            this.objZNCDFTBM_DECIMAL_POINT.OnBlurEvents = "";
            this.objZNCDFTBM_DECIMAL_POINT.Length = 10;    /*小數位數*/
            this.objZNCDFTBM_DECIMAL_POINT.Height = 0;
            this.objZNCDFTBM_DECIMAL_POINT.Decimal_Point = 0;
            this.objZNCDFTBM_DECIMAL_POINT.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_DECIMAL_POINT.Compulsory = false;
            this.objZNCDFTBM_DECIMAL_POINT.Caption = _Captions.Caption(UID_CODE, "lbl_DECIMAL_POINT");
            this.objZNCDFTBM_DECIMAL_POINT.COLSPAN = 1;
            this.objZNCDFTBM_DECIMAL_POINT.ROWSPAN = 1;
            this.objZNCDFTBM_DECIMAL_POINT.Index = 110000;
            this.objZNCDFTBM_DECIMAL_POINT.NEW_LINE = false;
            this.objZNCDFTBM_DECIMAL_POINT.NEW_CELL = true;
            this.objZNCDFTBM_DECIMAL_POINT.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_DECIMAL_POINT);
            this.objZNCDFTBM_LABEL_ID.Name = "Txt_ZNCDFTBM_LABEL_ID";
            this.objZNCDFTBM_LABEL_ID.OnBlurEvents = "";
            this.objZNCDFTBM_LABEL_ID.Length = 30;    /*欄位內代欄位或標籤識別碼*/
            this.objZNCDFTBM_LABEL_ID.Height = 0;
            this.objZNCDFTBM_LABEL_ID.Decimal_Point = 0;
            this.objZNCDFTBM_LABEL_ID.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_LABEL_ID.Compulsory = false;
            this.objZNCDFTBM_LABEL_ID.Caption = _Captions.Caption(UID_CODE, "lbl_LABEL_ID");
            this.objZNCDFTBM_LABEL_ID.COLSPAN = 4;
            this.objZNCDFTBM_LABEL_ID.ROWSPAN = 1;
            this.objZNCDFTBM_LABEL_ID.Index = 111000;
            this.objZNCDFTBM_LABEL_ID.NEW_LINE = true;
            this.objZNCDFTBM_LABEL_ID.NEW_CELL = true;
            this.objZNCDFTBM_LABEL_ID.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_LABEL_ID);
            // Binds the label browser to ZULABELM.LABEL_ID. Leaving the field calls RefreshData
            // with 'XREF' for Txt_ZNCDFTBM_LABEL_ID.
            this.objZNCDFTBM_LABEL_ID.Browser = objZNCDFTBM_LABEL_IDBrw;
            this.objZNCDFTBM_LABEL_IDBrw.UGET_CODE = "LABEL_ID";
            this.objZNCDFTBM_LABEL_IDBrw.Data_Viewer = "";
            this.objZNCDFTBM_LABEL_IDBrw.ACTIVE_FIELD = "ZULABELM.LABEL_ID";
            this.objZNCDFTBM_LABEL_ID.OnBlurEvents = "RefreshData('LABEL_ID','XREF','Txt_ZNCDFTBM_LABEL_ID');";
            this.objZNCDFTBM_LABEL_ID.UGET_CODE = "LABEL_ID";
            this.objZNCDFTBM_STAGEU_STATUS.Name = "Txt_ZNCDFTBM_STAGEU_STATUS";
            this.objZNCDFTBM_STAGEU_STATUS.OnBlurEvents = "";
            this.objZNCDFTBM_STAGEU_STATUS.Length = 15;    /*新增狀態代碼*/
            this.objZNCDFTBM_STAGEU_STATUS.Height = 0;
            this.objZNCDFTBM_STAGEU_STATUS.Decimal_Point = 0;
            this.objZNCDFTBM_STAGEU_STATUS.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_STAGEU_STATUS.Compulsory = false;
            this.objZNCDFTBM_STAGEU_STATUS.Caption = _Captions.Caption(UID_CODE, "lbl_STAGEU_STATUS");
            this.objZNCDFTBM_STAGEU_STATUS.COLSPAN = 1;
            this.objZNCDFTBM_STAGEU_STATUS.ROWSPAN = 1;
            this.objZNCDFTBM_STAGEU_STATUS.Index = 112000;
            this.objZNCDFTBM_STAGEU_STATUS.NEW_LINE = true;
            this.objZNCDFTBM_STAGEU_STATUS.NEW_CELL = true;
            this.objZNCDFTBM_STAGEU_STATUS.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_STAGEU_STATUS);
            this.objZNCDFTBM_CDF_USAGE.Name = "Txt_ZNCDFTBM_CDF_USAGE";
            this.objZNCDFTBM_CDF_USAGE.OnBlurEvents = "";
            // Check boxes are given Length 0.
            this.objZNCDFTBM_CDF_USAGE.Length = 0;    /*內部專用*/
            this.objZNCDFTBM_CDF_USAGE.Height = 0;
            this.objZNCDFTBM_CDF_USAGE.Decimal_Point = 0;
            this.objZNCDFTBM_CDF_USAGE.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_CDF_USAGE.Compulsory = false;
            this.objZNCDFTBM_CDF_USAGE.Caption = _Captions.Caption(UID_CODE, "lbl_CDF_USAGE");
            this.objZNCDFTBM_CDF_USAGE.COLSPAN = 1;
            this.objZNCDFTBM_CDF_USAGE.ROWSPAN = 1;
            this.objZNCDFTBM_CDF_USAGE.Index = 116000;
            this.objZNCDFTBM_CDF_USAGE.NEW_LINE = true;
            this.objZNCDFTBM_CDF_USAGE.NEW_CELL = true;
            this.objZNCDFTBM_CDF_USAGE.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_CDF_USAGE);
            this.objZNCDFTBM_COLUMN_NULLABLE.Name = "Txt_ZNCDFTBM_COLUMN_NULLABLE";
            this.objZNCDFTBM_COLUMN_NULLABLE.OnBlurEvents = "";
            this.objZNCDFTBM_COLUMN_NULLABLE.Length = 0;    /*是否為必填*/
            this.objZNCDFTBM_COLUMN_NULLABLE.Height = 0;
            this.objZNCDFTBM_COLUMN_NULLABLE.Decimal_Point = 0;
            this.objZNCDFTBM_COLUMN_NULLABLE.STATUS_CODE = "ADDNEW,UPDATE";
            this.objZNCDFTBM_COLUMN_NULLABLE.Compulsory = false;
            this.objZNCDFTBM_COLUMN_NULLABLE.Caption = _Captions.Caption(UID_CODE, "lbl_COLUMN_NULLABLE");
            this.objZNCDFTBM_COLUMN_NULLABLE.COLSPAN = 1;
            this.objZNCDFTBM_COLUMN_NULLABLE.ROWSPAN = 1;
            this.objZNCDFTBM_COLUMN_NULLABLE.Index = 117000;
            this.objZNCDFTBM_COLUMN_NULLABLE.NEW_LINE = false;
            this.objZNCDFTBM_COLUMN_NULLABLE.NEW_CELL = true;
            this.objZNCDFTBM_COLUMN_NULLABLE.LINE_REVEAL = false;
            oXForm.AddObject(this.objZNCDFTBM_COLUMN_NULLABLE);
            // Loads the custom field definitions for UID_CODE. Each returned row becomes one extra
            // control on this form.
            _ZZCDF.Process();
            foreach (VContexts _VContext in _ZZCDF.ZZCDFS)
            {
                AComponent _ZZCDFs;
                // The control type is chosen by CDF_TP_CODE: "D" gives a date box, "L" a check
                // box, "N" a float box, and any other value, including empty, a text box. Example:
                // a row with type "N", CDF_CODE "AMT" and DECIMAL_POINT 2 gives a WebFloatBox
                // named Txt_CDF_AMT with Decimal_Point 2.
                if (_VContext.getValue("CDF_TP_CODE") == "D")
                {
                    //日期
                    _ZZCDFs = new WebDateBox();
                }
                else if (_VContext.getValue("CDF_TP_CODE") == "L")
                {
                    //勾選
                    _ZZCDFs = new WebCheckBox();
                }
                else if (_VContext.getValue("CDF_TP_CODE") == "N")
                {
                    //浮動
                    _ZZCDFs = new WebFloatBox();
                }
                else
                {
                    //一般
                    _ZZCDFs = new WebTextBox();
                }
                // The name is CDF_CODE with the prefix "Txt_CDF_". Two rows with the same CDF_CODE
                // therefore produce two controls with the same name.
                _ZZCDFs.Name = "Txt_CDF_" + _VContext.getValue("CDF_CODE");
                _ZZCDFs.Length = _VContext.getInteger("CDF_LENGTH");
                _ZZCDFs.Height = 1;
                _ZZCDFs.Decimal_Point = _VContext.getInteger("DECIMAL_POINT");

                _ZZCDFs.STATUS_CODE = _VContext.getValue("STATUS_CODE");
                // Compulsory is the inverse of COLUMN_NULLABLE: a nullable column gives an
                // optional control.
                _ZZCDFs.Compulsory = !_VContext.getBoolean("COLUMN_NULLABLE");
                // A non-empty LABEL_ID is used as a caption key under this screen's UID_CODE.
                // Otherwise the row's CDF_NAME01 text is shown as it is.
                if (_VContext.getValue("LABEL_ID")!="")
                {
                    _ZZCDFs.Caption = _Captions.Caption(UID_CODE, _VContext.getValue("LABEL_ID"));
                }
                else
                {
	                _ZZCDFs.Caption = _VContext.getValue("CDF_NAME01");
                }
                _ZZCDFs.COLSPAN = 1;
                _ZZCDFs.ROWSPAN = 1;
                // The row's ORDINAL is used directly as Index, with no offset.
                _ZZCDFs.Index = _VContext.getInteger("ORDINAL");
                _ZZCDFs.NEW_LINE = true;
                _ZZCDFs.NEW_CELL = true;
                _ZZCDFs.LINE_REVEAL = false;
                // Each generated control goes both into _ZZCDFElect and into the form.
                _ZZCDFElect.Add(_ZZCDFs);
                oXForm.AddObject(_ZZCDFs);
            }
            //權限檢查
            if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
            { 
                // Runs only when AccessRight for SECURITY_CODE is true for this logon id. NEW_LINE
                // is set true on the first caption of each pair (codes 1/2, 3/4, 5/6, right/stage,
                // add date/user, change date/user), and the captions join the form through
                // AuthObject instead of AddObject.
                this.objZNCDFTBM_USECURITY_CODE1.NEW_LINE = true;
                this.objZNCDFTBM_USECURITY_CODE1.Name = "Txt_ZNCDFTBM_USECURITY_CODE1";
                this.objZNCDFTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                oXForm.AuthObject(this.objZNCDFTBM_USECURITY_CODE1);  
                this.objZNCDFTBM_USECURITY_CODE2.Name = "Txt_ZNCDFTBM_USECURITY_CODE2";
                this.objZNCDFTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                oXForm.AuthObject(this.objZNCDFTBM_USECURITY_CODE2);  
                this.objZNCDFTBM_USECURITY_CODE3.NEW_LINE = true;
                this.objZNCDFTBM_USECURITY_CODE3.Name = "Txt_ZNCDFTBM_USECURITY_CODE3";
                this.objZNCDFTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                oXForm.AuthObject(this.objZNCDFTBM_USECURITY_CODE3);  
                this.objZNCDFTBM_USECURITY_CODE4.Name = "Txt_ZNCDFTBM_USECURITY_CODE4";
                this.objZNCDFTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                oXForm.AuthObject(this.objZNCDFTBM_USECURITY_CODE4);  
                this.objZNCDFTBM_USECURITY_CODE5.NEW_LINE = true;
                this.objZNCDFTBM_USECURITY_CODE5.Name = "Txt_ZNCDFTBM_USECURITY_CODE5";
                this.objZNCDFTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                oXForm.AuthObject(this.objZNCDFTBM_USECURITY_CODE5);  
                this.objZNCDFTBM_USECURITY_CODE6.Name = "Txt_ZNCDFTBM_USECURITY_CODE6";
                this.objZNCDFTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                oXForm.AuthObject(this.objZNCDFTBM_USECURITY_CODE6);  
                this.objZNCDFTBM_USECURITY_RIGHT.NEW_LINE = true;
                this.objZNCDFTBM_USECURITY_RIGHT.Name = "Txt_ZNCDFTBM_USECURITY_RIGHT";
                this.objZNCDFTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                oXForm.AuthObject(this.objZNCDFTBM_USECURITY_RIGHT);  
                // USTAGE_CODE is the one caption with NEW_LINE set explicitly false. Render fills
                // its text from ZZVIEW_STAGEU_CODE.
                this.objZNCDFTBM_USTAGE_CODE.NEW_LINE = false;
                this.objZNCDFTBM_USTAGE_CODE.Name = "Txt_ZNCDFTBM_USTAGE_CODE";
                this.objZNCDFTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                oXForm.AuthObject(this.objZNCDFTBM_USTAGE_CODE);  
                this.objZNCDFTBM_UZADD_DATE.NEW_LINE = true;
                this.objZNCDFTBM_UZADD_DATE.Name = "Txt_ZNCDFTBM_UZADD_DATE";
                this.objZNCDFTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                oXForm.AuthObject(this.objZNCDFTBM_UZADD_DATE);  
                this.objZNCDFTBM_UZADD_USER.Name = "Txt_ZNCDFTBM_UZADD_USER";
                this.objZNCDFTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                oXForm.AuthObject(this.objZNCDFTBM_UZADD_USER);  
                this.objZNCDFTBM_UZCHG_DATE.NEW_LINE = true;
                this.objZNCDFTBM_UZCHG_DATE.Name = "Txt_ZNCDFTBM_UZCHG_DATE";
                this.objZNCDFTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                oXForm.AuthObject(this.objZNCDFTBM_UZCHG_DATE);  
                this.objZNCDFTBM_UZCHG_USER.Name = "Txt_ZNCDFTBM_UZCHG_USER";
                this.objZNCDFTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                oXForm.AuthObject(this.objZNCDFTBM_UZCHG_USER);  
            }
            // Added whatever the permission result, with STATUS_CODE "HIDDEN".
            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
            objDATA_VFS_UXDIR_CODE.Index = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
            // Added through AuthObject outside the permission block, so it is on the form for
            // every user.
            this.objZNCDFTBM_XUID_CODE.NEW_LINE = true;
            this.objZNCDFTBM_XUID_CODE.Name = "Txt_ZNCDFTBM_XUID_CODE";
            this.objZNCDFTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            this.objZNCDFTBM_XUID_CODE.Text = "UID02202A";
            oXForm.AuthObject(this.objZNCDFTBM_XUID_CODE);
            _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            // Dependencies are processed after all controls, including generated ones, are on the
            // form, then handed to it.
            _XDepend.Process();
            oXForm.AddXDepend(_XDepend.Depends);

            // The form is added to the window before the grid panel.
            oWindow.AddWebForm(oXForm);
            // The grid gets its settings and OnInit before WxfLook_Up is set. It is added to the
            // window when USQL_CODE is non-empty, which holds with the "QID02202A" set here unless
            // the grid's OnInit changes it.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            _WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID02202A";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.PageSize = 15;
            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
            if (_WebCellsPanel.USQL_CODE != "")
            {
                oWindow.AddWxfPanel(_WebCellsPanel);
            }

            // The window's own OnInit runs last, after the panels, lookup, form and grid have all
            // been added.
            oWindow.DbName = DbName;
            oWindow.OnInit(objHttpContext);
        }
        
        /// <summary>
        /// 回傳介面描述表格
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter)
        {
            // Writes the grid's VIEW_STATUS and the current stage into the UID02202A panel. This
            // relies on OnInit having set up the grid.
            objWebPanels.setValue("UID02202A", "view_status", this._WebCellsPanel.VIEW_STATUS);
            objWebPanels["UID02202A", "stage"] = ZZVIEW_STAGEU_CODE;
            //動態設定按鈕
            dbToolbar _BasicButton = new dbToolbar();
            // Builds the basic buttons from DATA_STATUS. The resulting button set replaces
            // objWebBTNS and is added to the window below.
            _BasicButton.BTNS_CODE = "BASIC;";
            _BasicButton.UID_CODE = UID_CODE;
            _BasicButton.Trans = Trans;
            _BasicButton.DATA_STATUS = DATA_STATUS;
            _BasicButton.Process();
            objWebBTNS = _BasicButton.XWebBTNS;

            ZZBTNS _XFUN_VFS = new ZZBTNS();
            _XFUN_VFS.BTNS_CODE = "UID02202A_FUNS;Basic_VFS";
            _XFUN_VFS.UID_CODE = UID_CODE;
            _XFUN_VFS.BTN_CLASS_CODE = "FUNS";
            _XFUN_VFS.Trans = Trans;
            _XFUN_VFS.Process();
            if (_XFUN_VFS.BTNS != null)
            {
            }

            ZZBTNS _XPRINT_CMD = new ZZBTNS();
            _XPRINT_CMD.BTNS_CODE = "ADVANCE;UID02202A";
            _XPRINT_CMD.UID_CODE = UID_CODE;
            _XPRINT_CMD.BTN_CLASS_CODE = "PRINT";
            _XPRINT_CMD.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE; //不開放列印報表關卡
            _XPRINT_CMD.Trans = Trans;
            _XPRINT_CMD.Process();
            if (_XPRINT_CMD.BTNS!=null)
            {
            }
            // The window receives the basic toolbar built above.
            oWindow.AddToolBar(objWebBTNS);
            //設定欄位或按鈕狀態
            this.objZNCDFTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
            // Writes the view codes read in OnInit back into the status store. The window and the
            // grid get the same values so that all three agree.
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            // Hands the window the status store, screen code, an empty template, Trans and
            // Exceptions. The window renders as the last step.
            oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = "UID02202A";
            oWindow.Template = "";
            oWindow.Trans = Trans;
            oWindow.Exceptions = Exceptions;
            oWindow.Render(objTextWriter);
        }
        
        //===============================================================================
        // GET / SET
        //===============================================================================
        private UID02202AE _UID02202AEntity = new UID02202AE();

        /// <summary>
        /// setValue and getValue both work on the current entity. Replacing it between those calls
        /// makes getValue read the new object.
        /// </summary>
        public UID02202AE Entity
        {
            get { return _UID02202AEntity; }
            set { _UID02202AEntity = value; }
        }
        /// <summary>
        /// A value set before OnInit is replaced there by the panels that dbTab creates.
        /// </summary>
        public WebPanels ZZPanels
        {
            get { return objWebPanels; }
            set { objWebPanels = value; }
        }
        /// <summary>
        /// OnInit overwrites this with ZZGeneral.DbName() before building anything.
        /// </summary>
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        /// <summary>
        /// Set in OnInit from the status store and used to resolve the logon id and language.
        /// </summary>
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        /// <summary>
        /// Set in OnInit and used for the SECURITY_CODE permission check.
        /// </summary>
        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }
        public string ZZEventOpts
        {
            get { return _ZZEventOpts; }
            set { _ZZEventOpts = value; }
        }
        /// <summary>
        /// Read from the status store in OnInit and written back in Render, so a caller can change
        /// it between those two calls.
        /// </summary>
        public string ZZVIEW_STATUS_CODE
        {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }
        /// <summary>
        /// Read in OnInit, then in Render put on the stage caption, the panel, the status store,
        /// the window and the grid.
        /// </summary>
        public string ZZVIEW_STAGEU_CODE
        {
            get { return _ZZVIEW_STAGEU_CODE; }
            set { _ZZVIEW_STAGEU_CODE = value; }
        }
        public string ZZEventStatus
        {
            get { return _ZZEventStatus; }
            set { _ZZEventStatus = value; }
        }
        public string ZZEventStage
        {
            get { return _ZZEventStage; }
            set { _ZZEventStage = value; }
        }
        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }
        /// <summary>
        /// Value from the status store, or the session language if that value is empty. It is
        /// passed to the window in OnInit.
        /// </summary>
        public string LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        /// <summary>
        /// Passed to the basic toolbar builder in Render.
        /// </summary>
        public string DATA_STATUS
        {
            get { return _DATA_STATUS; }
            set { _DATA_STATUS = value; }
        }
    }
}
