/*
 * Shows a saved query's rows as a paged HTML table. OnInit reads the login block and the posted
 * page number, and the Add methods queue filters. Process checks the ACCESS right, builds the SQL
 * through ZZSQLStatement and ZZQLite, fills the Wxf grid with each row plus a PK_DATA key built
 * from its primary-key columns, then clamps the page. Html renders the current page, so Process
 * must run first, because Html reads the Wxf and the clamped PAGE set there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 表格: 儲存的查詢 (USQL_CODE) 的資料, 分頁顯示, 標示目前資料列, 點選一列送出 RETRIEVE:PICKUP
    /// </summary>
    public class WebCellsPanel
    {
        private string _ZZMUKI_EDITION = "";
        private string _Name = "";
        private string _UID_CODE = "";
        private string _USQL_CODE = "";
        private string _STATUS_CODE = "";
        private bool _IsRender = false;
        private string _DbName = "";
        private int _PageSize = 15;
        private bool _WxfLook_Up = false;
        private VContexts _VIEW_STATUS = new VContexts();
        private StreamContext _Trans;
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private string _ZZEventArgs = "";
        private string _Pointer_Value = "";
        private string _ZZLiveBlock = "";
        private List<string[]> _SimpleWheres = new List<string[]>();
        private List<string[]> _XWheres = new List<string[]>();
        private Wxf _Wxf = new Wxf();

        public string ZZMUKI_EDITION
        {
            get { return _ZZMUKI_EDITION; }
            set { _ZZMUKI_EDITION = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public string USQL_CODE
        {
            get { return _USQL_CODE; }
            set { _USQL_CODE = value; }
        }

        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        public bool IsRender
        {
            get { return _IsRender; }
            set { _IsRender = value; }
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public bool WxfLook_Up
        {
            get { return _WxfLook_Up; }
            set { _WxfLook_Up = value; }
        }

        public VContexts VIEW_STATUS
        {
            get { return _VIEW_STATUS; }
            set { _VIEW_STATUS = value; }
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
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

        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }

        public string Pointer_Value
        {
            get { return _Pointer_Value; }
            set { _Pointer_Value = value; }
        }

        public Wxf Wxf
        {
            get { return _Wxf; }
        }

        /// <summary>
        /// 送回的頁次與登入區塊
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            // Process uses the login block to look up the user's entry; a missing value is kept as
            // "".
            _ZZLiveBlock = objHttpContext.Request["ZZLiveBlock"] ?? "";
            string cPage = objHttpContext.Request[_Name + "_PAGE"];
            // The page field is named after the panel, so several panels on one form keep separate
            // pages. If it is not posted, PAGE keeps whatever VIEW_STATUS already held.
            if (cPage != null) { _VIEW_STATUS["PAGE"] = cPage; }
        }

        public void AddSimpleWhereClause(string cTableName, string cColumnName, string cValue)
        {
            // Filters are only queued here, because the ZZQLite they go into is created inside
            // Process.
            _SimpleWheres.Add(new string[] { cTableName, cColumnName, cValue });
        }

        public void AddXWhereClause(string cMode, string cColumns, string cValue)
        {
            _XWheres.Add(new string[] { cMode, cColumns, cValue });
        }

        /// <summary>
        /// 讀取資料 (頁次在 1 與最後一頁之間); 沒有畫面的 ACCESS 權限時不列資料
        /// </summary>
        public void Process()
        {
            ZZDocsPermission objDocsPermission = new ZZDocsPermission();
            objDocsPermission.Trans = _Trans;
            // The right is read before the query but only stops rows from being added. A user
            // without ACCESS still gets the column headers and an empty table.
            bool bAccess = objDocsPermission.AccessRight(_UID_CODE, XLiveManagement.getInstance()[_ZZLiveBlock].getValue("LOGON_ID"), "ACCESS");
            ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
            oZZSQLStatement.Trans = _Trans;
            oZZSQLStatement.UID_CODE = _UID_CODE;
            oZZSQLStatement.ZZLiveBlock = _ZZLiveBlock;
            oZZSQLStatement.Process(_USQL_CODE);
            ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
            // The queued filters are added after ZZSQLStatement.Process has set up the saved
            // query, and Make runs after both lists, so every filter reaches the WHERE clause.
            foreach (string[] aWhere in _SimpleWheres) { oZZQLite.AddSimpleWhereClause(aWhere[0], aWhere[1], aWhere[2]); }
            foreach (string[] aWhere in _XWheres) { oZZQLite.AddXWhereClause(aWhere[0], aWhere[1], aWhere[2]); }
            oZZQLite.Make();

            QueryRows oQueryRows = new QueryRows(_Trans);
            oQueryRows.CommandText = oZZQLite.SQLStatement;
            oQueryRows.Open();
            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = _Trans;
            // A new Wxf replaces the old one, so a reference taken before Process no longer
            // reflects the table. Columns are declared in select-list order, which the loop below
            // relies on.
            _Wxf = new Wxf();
            _Wxf.XDeclareStart();
            foreach (AttributeMapping am in oZZQLite.AttributeMappings) { _Wxf.XDeclare(am); }
            _Wxf.XDeclareFinal();
            while (bAccess && !oQueryRows.EOF)
            {
                _Wxf.AddNew();
                string cPK_DATA = "";
                for (int ii = 0; ii < _Wxf.Columns.Count; ii++)
                {
                    AttributeMapping am = _Wxf.Columns[ii];
                    // Reading by index ii ties each declared column to the ii-th result column, so
                    // the select list and the result must line up.
                    _Wxf[am.Name] = oQueryRows[ii];
                    // One ZZCOLUMN is reused for every row, so each table's primary keys are
                    // looked up only once.
                    oZZCOLUMN.getDefault(am.TableName, am.ColumnName);
                    // Each key part encodes "COLUMN=value" through ZZGeneral.Base64Encoder, and
                    // the parts are joined with '|'. For example, key columns A and B give
                    // enc("A=1")|enc("B=X"). A row with no key columns gets an empty PK_DATA.
                    if (oZZCOLUMN.PK_COLUMN_BIT) { cPK_DATA += (cPK_DATA != "" ? "|" : "") + ZZGeneral.Base64Encoder(am.ColumnName + "=" + oQueryRows[ii]); }
                }
                _Wxf.PK_DATA = cPK_DATA;
                _Wxf.Update();
                oQueryRows.MoveNext();
            }
            oQueryRows.Close();

            // PAGE is clamped to the range 1 to Pages. For example, 31 rows at 15 per page make 3
            // pages, so a posted 5 becomes 3 and 0 becomes 1.
            _VIEW_STATUS["PAGE"] = Math.Max(1, Math.Min(_VIEW_STATUS.getInteger("PAGE"), this.Pages)).ToString();
        }

        private int Pages
        {
            // This is ceiling division with a minimum of one page, so an empty table shows page 1
            // of 1. PageSize must be positive because it is the divisor.
            get { return Math.Max(1, (_Wxf.Rows.Count + _PageSize - 1) / _PageSize); }
        }

        public string Html(ZZCaptions objCaptions)
        {
            // Renders nothing unless IsRender is set, even after Process has run.
            if (!_IsRender) { return ""; }
            int iPage = _VIEW_STATUS.getInteger("PAGE");
            int iPages = this.Pages;
            // Rows are clickable, and the pager shows its arrows, only when look-up is on and
            // STATUS_CODE is empty or lists the current view status. This is the same rule as
            // AComponent.IsEditable.
            bool bPick = _WxfLook_Up && (_STATUS_CODE == "" || Array.IndexOf(_STATUS_CODE.Split(','), _VIEW_STATUS_CODE) >= 0);
            StringBuilder sb = new StringBuilder("<div class=\"wxf\"><input type=\"hidden\" name=\"" + _Name + "_PAGE\" value=\"" + iPage + "\" /><table id=\"" + _Name + "\"><tr>");
            foreach (AttributeMapping am in _Wxf.Columns)
            {
                // Captions are looked up by "lbl_" plus the column name, so same-named columns
                // from different tables share a caption.
                sb.Append("<th>" + HttpUtility.HtmlEncode(objCaptions.Caption(_UID_CODE, "lbl_" + am.ColumnName)) + "</th>");
            }
            sb.Append("</tr>");
            // Shows rows from (iPage-1)*PageSize up to iPage*PageSize or the row count, whichever
            // is smaller. For example, page 3 of 31 rows at 15 per page shows only index 30.
            for (int ii = (iPage - 1) * _PageSize; ii < Math.Min(iPage * _PageSize, _Wxf.Rows.Count); ii++)
            {
                Dictionary<string, object> objRow = _Wxf.Rows[ii];
                string cPK_DATA = (string)objRow["PK_DATA"];
                // The row whose PK_DATA equals Pointer_Value is marked as current. A click calls
                // Post with RETRIEVE:PICKUP and the row's PK_DATA; used as ZZEventArgs, that value
                // leads BaseAction.Process to call OnRetrieve("PICKUP").
                sb.Append("<tr" + (cPK_DATA == _Pointer_Value ? " class=\"pointer\"" : "") + (bPick ? " onclick=\"Post('RETRIEVE:PICKUP','VIEW','" + cPK_DATA + "',false)\"" : "") + ">");
                foreach (AttributeMapping am in _Wxf.Columns)
                {
                    // Values are formatted with the invariant culture and HTML-encoded, so numbers
                    // and dates do not change with the server's locale.
                    sb.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(objRow[am.Name], System.Globalization.CultureInfo.InvariantCulture)) + "</td>");
                }
                sb.Append("</tr>");
            }
            sb.Append("</table><div class=\"pager\">");
            // The previous and next links appear only when bPick holds and such a page exists. The
            // hidden _PAGE field carries the page back to OnInit on the next request.
            if (bPick && iPage > 1) { sb.Append("<a href=\"javascript:Page('" + _Name + "'," + (iPage - 1) + ")\">&lt;</a> "); }
            sb.Append(iPage + " / " + iPages);
            if (bPick && iPage < iPages) { sb.Append(" <a href=\"javascript:Page('" + _Name + "'," + (iPage + 1) + ")\">&gt;</a>"); }
            return sb.Append("</div></div>").ToString();
        }
    }
}
