/*
 * Renders the field selector shown beside the quick-search box, either as a drop-down of the added
 * value/caption pairs or as one hidden input. The selected value is Text, or the first added
 * option's value when Text is empty; Window sets Text from the value posted under Name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 快速查詢的欄位選擇 (STATUS_CODE 或 VIEW_STAGEU_CODE 為 HIDDEN 時不顯示, 值為第一個選項)
    /// </summary>
    public class WebOption
    {
        private string _Name = "";
        private string _STATUS_CODE = "";
        private string _VIEW_STATUS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private string _Text = "";
        /// <summary>
        /// Options keep insertion order, which is the display order; duplicate values are allowed,
        /// and every matching one is marked selected.
        /// </summary>
        private List<KeyValuePair<string, string>> _Options = new List<KeyValuePair<string, string>>();

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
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

        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? ""; }
        }

        public void Add(string cValue, string cCaption)
        {
            _Options.Add(new KeyValuePair<string, string>(cValue, cCaption));
        }

        public string Html()
        {
            // Example: options A and B with empty Text select A; Text "B" selects B; with no
            // options the result is Text, possibly empty. A Text that matches no option leaves
            // nothing marked selected.
            string cSelected = _Text != "" || _Options.Count == 0 ? _Text : _Options[0].Key;
            // Either code equal to HIDDEN hides the choice; VIEW_STATUS_CODE plays no part here.
            if (_STATUS_CODE == "HIDDEN" || _VIEW_STAGEU_CODE == "HIDDEN")
            {
                return "<input type=\"hidden\" name=\"" + _Name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(cSelected) + "\" />";
            }
            StringBuilder sb = new StringBuilder("<select name=\"" + _Name + "\">");
            foreach (KeyValuePair<string, string> kv in _Options)
            {
                sb.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(kv.Key) + "\"" + (kv.Key == cSelected ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(kv.Value) + "</option>");
            }
            return sb.Append("</select>").ToString();
        }
    }
}
