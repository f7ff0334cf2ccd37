// A stand-in of the Ixlelin framework written for this project: the page, its inputs and the handler.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Plain HTML pieces; every value is HTML-encoded.
    /// </summary>
    internal static class XHtml
    {
        internal static string Encode(object oValue)
        {
            return HttpUtility.HtmlEncode(Convert.ToString(oValue));
        }

        internal static void Input(HtmlTextWriter objTextWriter, string cType, string cName, string cValue, string cMore)
        {
            objTextWriter.Write("<input type=\"" + cType + "\" name=\"" + Encode(cName) + "\" value=\"" + Encode(cValue) + "\"" + cMore + ">");
        }

        internal static void Button(HtmlTextWriter objTextWriter, string cEvent, string cCaption, string cMore)
        {
            objTextWriter.Write("<button type=\"submit\" name=\"ZZEventArgs\" value=\"" + Encode(cEvent) + "\"" + cMore + ">" + Encode(cCaption) + "</button>");
        }

        internal static void Exceptions(HtmlTextWriter objTextWriter, IEnumerable<LogisticException> oExceptions)
        {
            foreach (LogisticException oException in oExceptions)
            {
                objTextWriter.Write("<p class=\"exception\">" + Encode(oException.Name) + " " + Encode(oException.Logistic) + " " + Encode(oException.Refx) + "</p>");
            }
        }
    }

    /// <summary>
    /// An input of a form. Text is what was set, else the request's value under Name, else "".
    /// </summary>
    public class AComponent
    {
        private string _Text;

        public AComponent()
        {
            Name = Caption = STATUS_CODE = OnBlurEvents = "";
        }
        public string Name { get; set; }
        public string Text
        {
            get { return _Text ?? ZZGeneral.XRequest(Name); }
            set { _Text = value; }
        }
        public string Caption { get; set; }
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public string STATUS_CODE { get; set; }
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; }
        public int ROWSPAN { get; set; }
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }
        public string OnBlurEvents { get; set; }

        protected virtual string InputType
        {
            get { return "text"; }
        }

        protected virtual string Attributes
        {
            get { return Length > 0 ? " size=\"" + Length + "\"" : ""; }
        }

        internal virtual void Render(HtmlTextWriter objTextWriter, StreamContext oTrans)
        {
            XHtml.Input(objTextWriter, STATUS_CODE == "HIDDEN" ? "hidden" : InputType, Name, Text, Attributes);
        }
    }

    public class WebTextBox : AComponent
    {
        public WebBrowser Browser { get; set; }
        public string UGET_CODE { get; set; }

        protected override string Attributes
        {
            get { return base.Attributes + (Browser != null ? " list=\"" + XHtml.Encode(Name) + ".list\"" : ""); }
        }

        internal override void Render(HtmlTextWriter objTextWriter, StreamContext oTrans)
        {
            base.Render(objTextWriter, oTrans);
            if (Browser != null)
            {
                Browser.Render(objTextWriter, oTrans, Name);
            }
        }
    }

    public class WebDigitBox : AComponent
    {
        protected override string InputType
        {
            get { return "number"; }
        }
    }

    public class WebFloatBox : AComponent
    {
        protected override string InputType
        {
            get { return "number"; }
        }

        protected override string Attributes
        {
            get { return base.Attributes + " step=\"any\""; }
        }
    }

    public class WebDateBox : AComponent
    {
        protected override string InputType
        {
            get { return "date"; }
        }
    }

    public class WebHideBox : AComponent
    {
        protected override string InputType
        {
            get { return "hidden"; }
        }
    }

    /// <summary>
    /// Checked when its text is true; posts "True".
    /// </summary>
    public class WebCheckBox : AComponent
    {
        internal override void Render(HtmlTextWriter objTextWriter, StreamContext oTrans)
        {
            bool bChecked = new XConvert().ToBoolean(Text);
            if (STATUS_CODE == "HIDDEN")
            {
                XHtml.Input(objTextWriter, "hidden", Name, bChecked ? "True" : "", "");
                return;
            }
            XHtml.Input(objTextWriter, "checkbox", Name, "True", bChecked ? " checked" : "");
        }
    }

    /// <summary>
    /// Shows its text, no input.
    /// </summary>
    public class WebCaption : AComponent
    {
        internal override void Render(HtmlTextWriter objTextWriter, StreamContext oTrans)
        {
            objTextWriter.Write("<span id=\"" + XHtml.Encode(Name) + "\">" + XHtml.Encode(Text) + "</span>");
        }
    }

    /// <summary>
    /// A select of its options, or a hidden input; an empty Text means the first key.
    /// </summary>
    public class WebOption : AComponent
    {
        public WebOption()
        {
            Name = "Txt_Quick_Field";
            Option = new List<KeyValuePair<string, string>>();
        }
        public List<KeyValuePair<string, string>> Option { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }

        public void Add(string cKey, string cCaption)
        {
            Option.Add(new KeyValuePair<string, string>(cKey, cCaption));
        }

        internal override void Render(HtmlTextWriter objTextWriter, StreamContext oTrans)
        {
            string cValue = Text == "" && Option.Count > 0 ? Option[0].Key : Text;
            if (STATUS_CODE == "HIDDEN")
            {
                XHtml.Input(objTextWriter, "hidden", Name, cValue, "");
                return;
            }
            objTextWriter.Write("<select name=\"" + XHtml.Encode(Name) + "\">");
            foreach (KeyValuePair<string, string> oOption in Option)
            {
                objTextWriter.Write("<option value=\"" + XHtml.Encode(oOption.Key) + "\"" + (oOption.Key == cValue ? " selected" : "") + ">" + XHtml.Encode(oOption.Value) + "</option>");
            }
            objTextWriter.Write("</select>");
        }
    }

    /// <summary>
    /// The values of ACTIVE_FIELD ("TABLE.COLUMN") offered to a text box as a datalist.
    /// </summary>
    public class WebBrowser
    {
        public string UGET_CODE { get; set; }
        public string Data_Viewer { get; set; }
        public string ACTIVE_FIELD { get; set; }

        internal void Render(HtmlTextWriter objTextWriter, StreamContext oTrans, string cBoxName)
        {
            string[] oField = ACTIVE_FIELD.Split('.');
            string cColumn = StreamContext.Checked(oField[1], oTrans.Columns(oField[0], false));
            objTextWriter.Write("<datalist id=\"" + XHtml.Encode(cBoxName) + ".list\">");
            foreach (VContexts oRow in XQuery.Rows(oTrans, "SELECT DISTINCT " + cColumn + " AS VALUE FROM " + oField[0] + " ORDER BY 1"))
            {
                objTextWriter.Write("<option value=\"" + XHtml.Encode(oRow["VALUE"]) + "\">");
            }
            objTextWriter.Write("</datalist>");
        }
    }

    /// <summary>
    /// The form: caption and input of each component in Index order, a new row at NEW_LINE, then the
    /// components that need the SECURITY_CODE right.
    /// </summary>
    public class XForm
    {
        private List<AComponent> _Objects = new List<AComponent>();
        private List<AComponent> _AuthObjects = new List<AComponent>();

        public XForm()
        {
            Depends = new List<VContexts>();
        }
        public string UID_CODE { get; set; }
        public string DbName { get; set; }
        public List<VContexts> Depends { get; set; }

        public void AddObject(AComponent oComponent)
        {
            _Objects.Add(oComponent);
        }

        public void AuthObject(AComponent oComponent)
        {
            _AuthObjects.Add(oComponent);
        }

        public void AddXDepend(List<VContexts> oDepends)
        {
            Depends = oDepends;
        }

        internal void Render(HtmlTextWriter objTextWriter)
        {
            StreamContext oTrans = new StreamContext(DbName);
            try
            {
                foreach (List<AComponent> oComponents in new[] { _Objects.OrderBy(oComponent => oComponent.Index).ToList(), _AuthObjects })
                {
                    objTextWriter.Write("<table><tr>");
                    foreach (AComponent oComponent in oComponents)
                    {
                        if (oComponent.STATUS_CODE == "HIDDEN")
                        {
                            oComponent.Render(objTextWriter, oTrans);
                            continue;
                        }
                        if (oComponent.NEW_LINE)
                        {
                            objTextWriter.Write("</tr><tr>");
                        }
                        objTextWriter.Write("<th>" + XHtml.Encode(oComponent.Caption) + (oComponent.Compulsory ? " *" : "") + "</th><td colspan=\"" + Math.Max(oComponent.COLSPAN, 1) + "\">");
                        oComponent.Render(objTextWriter, oTrans);
                        objTextWriter.Write("</td>");
                    }
                    objTextWriter.Write("</tr></table>");
                }
            }
            finally
            {
                oTrans.Close();
            }
        }
    }

    /// <summary>
    /// The quick lookup: its box, its column option and a RETRIEVE;LOOKUP button.
    /// </summary>
    public class WebLookup : AComponent
    {
        public WebLookup()
        {
            Name = "Txt_Quick_Lookup";
        }
        public string UGET_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public WebOption XWebOption { get; set; }

        internal override void Render(HtmlTextWriter objTextWriter, StreamContext oTrans)
        {
            objTextWriter.Write("<p>");
            base.Render(objTextWriter, oTrans);
            if (XWebOption != null)
            {
                XWebOption.Render(objTextWriter, oTrans);
            }
            XHtml.Button(objTextWriter, "RETRIEVE;LOOKUP", "?", "");
            objTextWriter.Write("</p>");
        }
    }

    public class WebBTNS
    {
        internal List<KeyValuePair<string, string>> Buttons = new List<KeyValuePair<string, string>>();

        internal void Render(HtmlTextWriter objTextWriter)
        {
            objTextWriter.Write("<p>");
            foreach (KeyValuePair<string, string> oButton in Buttons)
            {
                XHtml.Button(objTextWriter, oButton.Key, oButton.Value, "");
            }
            objTextWriter.Write("</p>");
        }
    }

    /// <summary>
    /// The grid. Its rows come from the Search of the screen's own model, the class named UID_CODE + "M".
    /// </summary>
    public class WebCellsPanel
    {
        public WebCellsPanel()
        {
            VIEW_STATUS = new VContexts();
        }
        public string ZZMUKI_EDITION { get; set; }
        public string Name { get; set; }
        public string UID_CODE { get; set; }
        public string USQL_CODE { get; set; }
        public string STATUS_CODE { get; set; }
        public bool IsRender { get; set; }
        public int PageSize { get; set; }
        public bool WxfLook_Up { get; set; }
        public VContexts VIEW_STATUS { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public StreamContext Trans { get; set; }

        /// <summary>
        /// The grid takes nothing from the request itself: its lookup comes through the window's panels.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
        }

        internal void Render(HtmlTextWriter objTextWriter, Window oWindow)
        {
            if (!IsRender)
            {
                return;
            }
            Type oType = AppDomain.CurrentDomain.GetAssemblies().Select(oAssembly => oAssembly.GetType("Ixlelin.UserPanel." + UID_CODE + "M")).First(oFound => oFound != null);
            BLogic oLogic = (BLogic)Activator.CreateInstance(oType);
            oLogic.Trans = oWindow.Trans;
            oLogic.ZZLiveBlock = oWindow.ZZLiveBlock;
            oLogic.ZZLOGON_ID = XLiveManagement.getInstance().ZZLOGON_ID(oWindow.ZZLiveBlock);
            oType.GetMethod("Initialize").Invoke(oLogic, null);
            MethodInfo oSearch = oType.GetMethod("Search");
            XEventArgs oEventArgs = new XEventArgs();
            oEventArgs.Top = PageSize;
            if (WxfLook_Up)
            {
                oEventArgs.Data["ColumnName1"] = oWindow.Panels[UID_CODE, "column"];
                oEventArgs.Data["Value1"] = oWindow.Panels[UID_CODE, "lookup"];
            }
            object oEntity = oSearch.Invoke(oLogic, new object[] { oEventArgs, Activator.CreateInstance(oSearch.GetParameters()[1].ParameterType) });
            XHtml.Exceptions(objTextWriter, (IEnumerable<LogisticException>)oEntity.GetType().GetField("Exceptions").GetValue(oEntity));
            Wxf oWxf = (Wxf)oEntity.GetType().GetProperty("Wxf").GetValue(oEntity, null);
            objTextWriter.Write("<table id=\"" + XHtml.Encode(Name) + "\"><tr><th></th>");
            foreach (AttributeMapping oColumn in oWxf.Columns)
            {
                objTextWriter.Write("<th>" + XHtml.Encode(oColumn.Name) + "</th>");
            }
            for (int i = 0; i < oWxf.Rows.Count; i++)
            {
                objTextWriter.Write("</tr><tr><td>");
                XHtml.Button(objTextWriter, "RETRIEVE;PICKUP", ">", " onclick=\"this.form.ZZEventOpts.value='" + XHtml.Encode(oWxf.RowKeys[i]) + "'\"");
                objTextWriter.Write("</td>");
                foreach (object oValue in oWxf.Rows[i])
                {
                    objTextWriter.Write("<td>" + XHtml.Encode(oValue) + "</td>");
                }
            }
            objTextWriter.Write("</tr></table>");
        }
    }

    /// <summary>
    /// The page: one POST form with the status and panel values, the exceptions, the toolbar, the
    /// lookup, the form and the grid.
    /// </summary>
    public class Window
    {
        private WebLookup _LookUp;
        private XForm _WebForm;
        private WebCellsPanel _WxfPanel;
        private WebBTNS _ToolBar;
        private string _Action = "";
        internal WebPanels Panels = new WebPanels();

        public Window()
        {
            WindowsStatus = new VContexts();
            Exceptions = new List<LogisticException>();
        }
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public string ZZLiveBlock { get; set; }
        public string LOGON_LANG { get; set; }
        public string UID_CODE { get; set; }
        public string Template { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public VContexts WindowsStatus { get; set; }
        public List<LogisticException> Exceptions { get; set; }

        public void AddPanels(WebPanels oPanels)
        {
            Panels = oPanels;
        }

        public void AddLookUp(WebLookup oLookUp)
        {
            _LookUp = oLookUp;
        }

        public void AddWebForm(XForm oForm)
        {
            _WebForm = oForm;
        }

        public void AddWxfPanel(WebCellsPanel oPanel)
        {
            _WxfPanel = oPanel;
        }

        public void AddToolBar(WebBTNS oToolBar)
        {
            _ToolBar = oToolBar;
        }

        /// <summary>
        /// The form posts back to the path of this request.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            _Action = objHttpContext.Request.FilePath;
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + XHtml.Encode(UID_CODE) + "</title></head><body>");
            objTextWriter.Write("<form method=\"post\" action=\"" + XHtml.Encode(_Action) + "\">");
            foreach (KeyValuePair<string, string> oStatus in WindowsStatus)
            {
                if (oStatus.Key != "ZZEventArgs")
                {
                    XHtml.Input(objTextWriter, "hidden", oStatus.Key, oStatus.Key == "IsPostBack" ? "YES" : oStatus.Key == "ZZEventOpts" ? "" : oStatus.Value, "");
                }
            }
            foreach (KeyValuePair<string, VContexts> oPanel in Panels.Values)
            {
                foreach (KeyValuePair<string, string> oValue in oPanel.Value)
                {
                    XHtml.Input(objTextWriter, "hidden", "ZZPanels." + oPanel.Key + "." + oValue.Key, oValue.Value, "");
                }
            }
            XHtml.Exceptions(objTextWriter, Exceptions);
            if (_ToolBar != null)
            {
                _ToolBar.Render(objTextWriter);
            }
            if (_LookUp != null)
            {
                _LookUp.Render(objTextWriter, Trans);
            }
            if (_WebForm != null)
            {
                _WebForm.Render(objTextWriter);
            }
            if (_WxfPanel != null)
            {
                _WxfPanel.Render(objTextWriter, this);
            }
            objTextWriter.Write("</form></body></html>");
            Trans.Close();
        }
    }

    /// <summary>
    /// The request handler: OnInit, Process (the event of ZZEventArgs, "EVENT" or "EVENT;CODE"), Render.
    /// </summary>
    public class BaseAction : IHttpHandler
    {
        public BaseAction()
        {
            DbName = ZZEventArgs = ZZVIEW_STATUS_CODE = "";
        }
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public string ZZEventArgs { get; set; }
        public string ZZVIEW_STATUS_CODE { get; set; }

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            objHttpContext.Response.ContentType = "text/html";
            OnInit(objHttpContext);
            Process();
            HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            Render(objTextWriter);
            objTextWriter.Flush();
        }

        public virtual void OnInit(HttpContext objHttpContext)
        {
        }

        public virtual void Process()
        {
            string[] oArgs = ZZEventArgs.Split(new[] { ';' }, 2);
            string cCode = oArgs.Length > 1 ? oArgs[1] : "";
            switch (oArgs[0])
            {
                case "":
                    break;
                case "RETRIEVE":
                    OnRetrieve(cCode);
                    break;
                case "ADDNEW":
                    OnAddNew();
                    break;
                case "UPDATE":
                    OnUpdate();
                    break;
                case "DELETE":
                    OnDelete();
                    break;
                case "DEFAULT":
                    OnDefault();
                    break;
                default:
                    OnUserDef(oArgs[0], cCode);
                    break;
            }
        }

        public virtual void Render(HtmlTextWriter objTextWriter)
        {
        }

        public virtual void OnRetrieve(string cDefined_Code)
        {
        }

        public virtual void OnDefault()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnAddNew()
        {
        }

        public virtual void OnDelete()
        {
        }

        public virtual void OnUserDef(string cAction_Code, string cDefined_Code)
        {
        }
    }
}
