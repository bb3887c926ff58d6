/*
 * Lays out a form's components as HTML: hidden components first as bare inputs, then visible ones
 * in a table ordered by Index, then an optional second table of audit captions, datalists for
 * editable text boxes with a Browser, and XDepend calls that blank a dependent field when its
 * source changes. Window posts request values into Objects in OnInit and calls Html during Render
 * with the current view status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 表單: 欄位依 Index 排列, NEW_LINE 換列; 稽核/安全欄位 (AuthObject) 另列於後
    /// </summary>
    public class XForm
    {
        private string _UID_CODE = "";
        private string _DbName = "";
        private List<AComponent> _Objects = new List<AComponent>();
        private List<AComponent> _AuthObjects = new List<AComponent>();
        /// <summary>
        /// Each entry names FIELD_NAME and the DEPEND_FIELD blanked when it changes.
        /// </summary>
        private List<VContexts> _Depends = new List<VContexts>();

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public List<AComponent> Objects
        {
            get { return _Objects; }
        }

        public void AddObject(AComponent objComponent)
        {
            _Objects.Add(objComponent);
        }

        public void AuthObject(WebCaption objCaption)
        {
            _AuthObjects.Add(objCaption);
        }

        public void AddXDepend(List<VContexts> aDepends)
        {
            _Depends.AddRange(aDepends);
        }

        private static void Table(StringBuilder sb, IEnumerable<AComponent> aComponents, string cClass, string cViewStatus)
        {
            sb.Append("<table class=\"" + cClass + "\"><tr>");
            bool bFirst = true;
            foreach (AComponent objComponent in aComponents)
            {
                // NEW_LINE opens a new row except on the first component, so a leading NEW_LINE
                // never leaves an empty row.
                if (objComponent.NEW_LINE && !bFirst) { sb.Append("</tr><tr>"); }
                bFirst = false;
                sb.Append("<th><label for=\"" + objComponent.Name + "\">" + HttpUtility.HtmlEncode(objComponent.Caption) + "</label>"
                    + (objComponent.Compulsory ? "<span class=\"req\">*</span>" : "") + "</th>");
                // Each component takes a caption cell and a value cell; COLSPAN below 1 counts as
                // 1, so COLSPAN 3 gives colspan 5, the room of three caption/value pairs.
                sb.Append("<td colspan=\"" + (Math.Max(objComponent.COLSPAN, 1) * 2 - 1) + "\">" + objComponent.Html(objComponent.IsEditable(cViewStatus)) + "</td>");
            }
            sb.Append("</tr></table>");
        }

        public string Html(string cViewStatus, StreamContext objTrans)
        {
            StringBuilder sb = new StringBuilder();
            // OrderBy is stable, so components with equal Index keep their add order.
            List<AComponent> aShown = _Objects.Where(o => !o.IsHidden).OrderBy(o => o.Index).ToList();
            foreach (AComponent objComponent in _Objects.Where(o => o.IsHidden))
            {
                sb.Append(objComponent.HiddenHtml());
            }
            Table(sb, aShown, "xform", cViewStatus);
            // Audit captions keep AuthObject order and are not sorted by Index.
            if (_AuthObjects.Count > 0) { Table(sb, _AuthObjects, "xauth", cViewStatus); }

            foreach (AComponent objComponent in aShown)
            {
                WebTextBox objTextBox = objComponent as WebTextBox;
                // Datalists go only to shown, editable text boxes with a Browser; their values are
                // queried through objTrans on every render.
                if (objTextBox == null || objTextBox.Browser == null || !objComponent.IsEditable(cViewStatus)) { continue; }
                sb.Append("<datalist id=\"lst_" + objComponent.Name + "\">");
                foreach (string cValue in objTextBox.Browser.Values(objTrans))
                {
                    sb.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(cValue) + "\"></option>");
                }
                sb.Append("</datalist>");
            }
            foreach (VContexts objDepend in _Depends)
            {
                sb.Append("<script>XDepend('" + HttpUtility.JavaScriptStringEncode(objDepend.getValue("FIELD_NAME")) + "','"
                    + HttpUtility.JavaScriptStringEncode(objDepend.getValue("DEPEND_FIELD")) + "');</script>");
            }
            return sb.ToString();
        }
    }
}
