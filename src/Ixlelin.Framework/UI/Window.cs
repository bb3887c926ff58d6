/*
 * Assembles one self-posting HTML page: hidden state fields from XStatus, the tab strip, toolbar
 * buttons filtered by view status, the quick-search strip, a message list, forms and grid panels.
 * The expected order is to add the parts, call OnInit to load shared panel values and copy posted
 * values into form components and the lookup, then call Render, which saves the panel values
 * before writing markup. Client actions go through the embedded Post script, which fills the
 * ZZEvent hidden fields and submits back to the same page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 頁面: 一個送回自己的表單, 內含狀態值、頁籤、工具列、快速查詢、欄位、訊息與表格
    /// </summary>
    public class Window
    {
        /// <summary>
        /// Post asks for confirmation only on DELETE, optionally clears class-xf fields, and copies
        /// the current stage into ZZEventStage. RefreshData ignores a field still holding its
        /// loaded value; in VIEW mode it reposts with DEFAULT, otherwise it marks the field xref
        /// when the value is not in its datalist. Page stores the page number in the grid's _PAGE
        /// field; XDepend blanks the dependent field when the source field changes.
        /// </summary>
        private const string SCRIPT = @"
function Post(args, status, opts, clear) {
  var f = document.forms[0];
  if (args == 'DELETE' && !confirm('Delete?')) return;
  if (clear) { var a = f.querySelectorAll('.xf'); for (var i = 0; i < a.length; i++) { if (a[i].type == 'checkbox') a[i].checked = false; else a[i].value = ''; } }
  f.ZZEventArgs.value = args; f.ZZEventStatus.value = status; f.ZZEventOpts.value = opts; f.ZZEventStage.value = f.ZZVIEW_STAGEU_CODE.value;
  f.submit();
}
function RefreshData(uget, mode, field) {
  var f = document.forms[0], e = f[field];
  if (e.value == e.defaultValue) return;
  if (mode == 'VIEW') { Post('DEFAULT', f.ZZVIEW_STATUS_CODE.value, '', false); return; }
  var known = !e.value || !e.list; if (e.list) for (var i = 0; i < e.list.options.length; i++) known = known || e.list.options[i].value == e.value;
  e.className = known ? 'xf' : 'xf xref';
}
function Page(grid, page) { var f = document.forms[0]; f[grid + '_PAGE'].value = page; Post('', f.ZZVIEW_STATUS_CODE.value, '', false); }
function XDepend(field, depend) { var f = document.forms[0]; f[field].addEventListener('change', function () { f[depend].value = ''; }); }
";
        /// <summary>
        /// Class names match the markup: req marks compulsory captions, xref flags values not in a
        /// datalist, xauth styles the audit table.
        /// </summary>
        private const string STYLE = "body{font-family:sans-serif;font-size:14px} .tabs a,.tabs span{padding:4px 10px;border:1px solid #999;margin-right:2px} .tabs span{background:#def}"
            + " .toolbar{margin:8px 0} .lookup{margin:8px 0} th{text-align:right;font-weight:normal;padding:2px 6px} .req{color:#c00} .xf[readonly]{background:#eee}"
            + " .xref{background:#fdd} .messages{color:#c00} .xauth{color:#555} .wxf table{border-collapse:collapse;margin-top:8px} .wxf th,.wxf td{border:1px solid #bbb;padding:2px 6px;text-align:left}"
            + " .wxf tr.pointer{background:#ffc} .wxf tr[onclick]{cursor:pointer}";

        /// <summary>
        /// Starts empty so OnInit and Render work before AddPanels; AddPanels replaces it rather
        /// than merging.
        /// </summary>
        private WebPanels _Panels = new WebPanels();
        private WebLookup _LookUp;
        private List<XForm> _WebForms = new List<XForm>();
        private List<WebCellsPanel> _WxfPanels = new List<WebCellsPanel>();
        private WebBTNS _ToolBar;
        private StreamContext _Trans;
        private string _DbName = "";
        private string _ZZLiveBlock = "";
        private string _LOGON_LANG = "";
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private XStatus _WindowsStatus = new XStatus();
        private string _UID_CODE = "";
        private string _Template = "";
        private List<LogisticException> _Exceptions = new List<LogisticException>();

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        public string LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }

        public string VIEW_STATUS_CODE
        {
            get { return _VIEW_STATUS_CODE; }
            set { _VIEW_STATUS_CODE = value; }
        }

        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }

        public XStatus WindowsStatus
        {
            get { return _WindowsStatus; }
            set { _WindowsStatus = value; }
        }

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public string Template
        {
            get { return _Template; }
            set { _Template = value; }
        }

        public List<LogisticException> Exceptions
        {
            get { return _Exceptions; }
            set { _Exceptions = value; }
        }

        public void AddPanels(WebPanels objPanels)
        {
            _Panels = objPanels;
        }

        public void AddLookUp(WebLookup objLookUp)
        {
            _LookUp = objLookUp;
        }

        public void AddWebForm(XForm objForm)
        {
            _WebForms.Add(objForm);
        }

        public void AddWxfPanel(WebCellsPanel objPanel)
        {
            _WxfPanels.Add(objPanel);
        }

        public void AddToolBar(WebBTNS objBTNS)
        {
            _ToolBar = objBTNS;
        }

        /// <summary>
        /// 讀入頁籤共用的值; 送回時以送回的值填入每個欄位、快速查詢與欄位選擇
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            // Panel values load on every request, first or posted, before the early return.
            _Panels.Load(_Trans, _ZZLiveBlock);
            HttpRequest objRequest = objHttpContext.Request;
            // A first request has no IsPostBack value, so components keep their defaults; Render
            // always writes IsPostBack as 1, so later submits take the posted path.
            if (String.IsNullOrEmpty(objRequest["IsPostBack"])) { return; }
            foreach (XForm objForm in _WebForms)
            {
                // Each component receives the request value under its own Name, which is null when
                // the form did not send that name.
                foreach (AComponent objComponent in objForm.Objects) { objComponent.Post(objRequest[objComponent.Name]); }
            }
            if (_LookUp != null)
            {
                _LookUp.Text = objRequest[WebLookup.NAME] ?? "";
                // The selector is read under its own Name, apart from the lookup text posted as
                // WebLookup.NAME.
                if (_LookUp.XWebOption != null) { _LookUp.XWebOption.Text = objRequest[_LookUp.XWebOption.Name] ?? ""; }
            }
        }

        private static string Encode(string cText)
        {
            return HttpUtility.HtmlEncode(cText);
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            // Saving comes first so values changed during this request persist, and only when a
            // live block is set.
            if (_ZZLiveBlock != "") { _Panels.Save(_Trans, _ZZLiveBlock); }
            ZZCaptions objCaptions = new ZZCaptions();
            objCaptions.DbName = _DbName;
            // Captions are reloaded from the database on every render.
            objCaptions.LoadCaption();
            string cViewStatus = _VIEW_STATUS_CODE;

            objTextWriter.Write("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\" /><title>" + Encode(objCaptions.Caption(_UID_CODE, "lbl_" + _UID_CODE)) + "</title>");
            objTextWriter.Write("<style>" + STYLE + "</style><script>" + SCRIPT + "</script></head><body>\n");
            objTextWriter.Write("<form method=\"post\" action=\"" + _UID_CODE + ".aspx\">\n");
            foreach (string cKey in XStatus.KEYS)
            {
                bool bEvent = cKey.StartsWith("ZZEvent");
                // ZZEvent fields are written blank so a plain submit carries no stale event; Post
                // fills them before submitting.
                string cValue = cKey == "IsPostBack" ? "1" : (bEvent ? "" : _WindowsStatus[cKey]);
                objTextWriter.Write("<input type=\"hidden\" name=\"" + cKey + "\" value=\"" + HttpUtility.HtmlAttributeEncode(cValue) + "\" />");
            }

            objTextWriter.Write("\n<div class=\"tabs\">");
            foreach (VContexts objTab in _Panels.Tabs)
            {
                string cCaption = Encode(objCaptions.Caption(objTab.getValue("UID_CODE"), objTab.getValue("LABEL_ID")));
                // The current page's tab is plain text; others link to their PAGE_URL with the
                // live block and a RETRIEVE:ACTIVETAB event in the query string.
                if (objTab.getValue("UID_CODE") == _UID_CODE) { objTextWriter.Write("<span>" + cCaption + "</span>"); continue; }
                string cUrl = objTab.getValue("PAGE_URL") + "?ZZLiveBlock=" + HttpUtility.UrlEncode(_ZZLiveBlock) + "&ZZEventArgs=RETRIEVE:ACTIVETAB";
                objTextWriter.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(cUrl) + "\">" + cCaption + "</a>");
            }

            objTextWriter.Write("</div>\n<div class=\"toolbar\">");
            if (_ToolBar != null)
            {
                foreach (VContexts objButton in _ToolBar.Buttons)
                {
                    // VIEW_STATUS_CODE is a comma list matched item by item: "VIEW,EDIT" shows the
                    // button in EDIT, but "VIEW, EDIT" does not, because that item is " EDIT".
                    if (Array.IndexOf(objButton.getValue("VIEW_STATUS_CODE").Split(','), cViewStatus) < 0) { continue; }
                    objTextWriter.Write("<button type=\"button\" id=\"btn_" + objButton.getValue("BTN_CODE") + "\" onclick=\"Post('" + objButton.getValue("EVENT_ARGS") + "','"
                        + objButton.getValue("EVENT_STATUS") + "',''," + (objButton.getBoolean("CLEAR_FORM") ? "true" : "false") + ")\">"
                        + Encode(objCaptions.Caption(_UID_CODE, objButton.getValue("LABEL_ID"))) + "</button> ");
                }
            }
            objTextWriter.Write("</div>\n");
            // The lookup strip appears only in VIEW status, its button captioned by btn_Lookup.
            if (_LookUp != null && cViewStatus == "VIEW") { objTextWriter.Write(_LookUp.Html(objCaptions.Caption(_UID_CODE, "btn_Lookup"))); }

            if (_Exceptions.Count > 0)
            {
                objTextWriter.Write("<ul class=\"messages\">");
                foreach (LogisticException ex in _Exceptions)
                {
                    // The reference is appended in brackets only when non-empty and different from
                    // the Logistic code, e.g. Refx "A1" with Logistic "E01" ends the line with "
                    // (A1)".
                    string cRefx = ex.Refx != "" && ex.Refx != ex.Logistic ? " (" + ex.Refx + ")" : "";
                    objTextWriter.Write("<li>" + Encode(objCaptions.Caption(_UID_CODE, "lbl_" + ex.Name) + ": " + objCaptions.Caption(ex.Logistic) + cRefx) + "</li>");
                }
                objTextWriter.Write("</ul>");
            }
            // Forms render before grid panels, each group in the order added.
            foreach (XForm objForm in _WebForms) { objTextWriter.Write(objForm.Html(cViewStatus, _Trans)); }
            foreach (WebCellsPanel objPanel in _WxfPanels) { objTextWriter.Write(objPanel.Html(objCaptions)); }
            objTextWriter.Write("\n</form></body></html>\n");
        }
    }
}
