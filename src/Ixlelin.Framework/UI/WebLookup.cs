/*
 * Renders the quick-search strip: an optional field selector from WebOption, a text box whose form
 * name is NAME, and a search button. Window copies the posted text and selector value into Text
 * and XWebOption.Text during OnInit, and writes Html only while the view status is VIEW.
 */
using System;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 快速查詢: 欄位選擇 (XWebOption) 與查詢文字
    /// </summary>
    public class WebLookup
    {
        public const string NAME = "Txt_Quick_Data";

        private string _UGET_CODE = "";
        private StreamContext _Trans;
        private string _DbName = "";
        private WebOption _XWebOption;
        private string _Text = "";

        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
        }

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

        public WebOption XWebOption
        {
            get { return _XWebOption; }
            set { _XWebOption = value; }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? ""; }
        }

        public string Html(string cCaption)
        {
            // The button's last Post argument is true, so the page script blanks every class-xf
            // field before submitting; the lookup box has no xf class and keeps its typed value.
            return "<div class=\"lookup\">" + (_XWebOption != null ? _XWebOption.Html() : "")
                + "<input type=\"text\" name=\"" + NAME + "\" value=\"" + HttpUtility.HtmlAttributeEncode(_Text) + "\" />"
                + "<button type=\"button\" onclick=\"Post('RETRIEVE:LOOKUP','VIEW','',true)\">" + HttpUtility.HtmlEncode(cCaption) + "</button></div>";
        }
    }
}
