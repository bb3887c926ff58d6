/*
 * Defines form fields that render themselves as HTML strings. AComponent holds the shared layout
 * and state properties, decides visibility and editability from STATUS_CODE, and builds the common
 * input tag in Input. Each subclass overrides Html to choose its element and extra attributes,
 * Shown to format the displayed value, or Post to read the submitted value. Text never holds null,
 * because its setter turns null into an empty string.
 */
using System;
using System.Globalization;
using System.Web;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 表單欄位: STATUS_CODE "" 隨時可編輯, "ADDNEW,UPDATE" 只在這些狀態可編輯, "HIDDEN" 不顯示
    /// </summary>
    public abstract class AComponent
    {
        private string _Name = "";
        private string _Text = "";
        private string _Caption = "";
        private int _Length = 0;
        private int _Height = 0;
        private int _Decimal_Point = 0;
        private string _STATUS_CODE = "";
        private bool _Compulsory = false;
        private int _COLSPAN = 1;
        private int _ROWSPAN = 1;
        private int _Index = 0;
        private bool _NEW_LINE = false;
        private bool _NEW_CELL = true;
        private bool _LINE_REVEAL = false;
        private string _OnBlurEvents = "";

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string Text
        {
            get { return _Text; }
            // Null becomes "", so Post(null) for a field that was not sent back leaves an empty
            // value instead of null.
            set { _Text = value ?? ""; }
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        public int Decimal_Point
        {
            get { return _Decimal_Point; }
            set { _Decimal_Point = value; }
        }

        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        public bool Compulsory
        {
            get { return _Compulsory; }
            set { _Compulsory = value; }
        }

        public int COLSPAN
        {
            get { return _COLSPAN; }
            set { _COLSPAN = value; }
        }

        public int ROWSPAN
        {
            get { return _ROWSPAN; }
            set { _ROWSPAN = value; }
        }

        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public bool NEW_LINE
        {
            get { return _NEW_LINE; }
            set { _NEW_LINE = value; }
        }

        public bool NEW_CELL
        {
            get { return _NEW_CELL; }
            set { _NEW_CELL = value; }
        }

        public bool LINE_REVEAL
        {
            get { return _LINE_REVEAL; }
            set { _LINE_REVEAL = value; }
        }

        public string OnBlurEvents
        {
            get { return _OnBlurEvents; }
            set { _OnBlurEvents = value; }
        }

        public bool IsHidden
        {
            get { return _STATUS_CODE == "HIDDEN"; }
        }

        /// <summary>
        /// 在檢視狀態 cViewStatus 下是否可編輯
        /// </summary>
        public bool IsEditable(string cViewStatus)
        {
            // STATUS_CODE is a comma-separated list, matched exactly and not trimmed. For example,
            // "ADDNEW,UPDATE" is editable in ADDNEW and UPDATE but not in VIEW, while "ADDNEW,
            // UPDATE" does not match UPDATE because of the space.
            return _STATUS_CODE == "" || Array.IndexOf(_STATUS_CODE.Split(','), cViewStatus) >= 0;
        }

        /// <summary>
        /// 送回的值 (沒有送回時為 null)
        /// </summary>
        public virtual void Post(string cValue)
        {
            // The base class stores the posted value as it is. WebCheckBox overrides this because
            // an unchecked box sends nothing.
            this.Text = cValue;
        }

        protected string Input(string cType, bool bEditable, string cExtra)
        {
            // The value comes from Shown, so subclasses can reformat it, and it is
            // attribute-encoded. With Length 10 the tag gets maxlength 10 and size 12; size never
            // exceeds 40. onblur is written only for editable fields, and cExtra is appended as
            // given, so callers pass complete attributes that start with a space.
            return "<input type=\"" + cType + "\" name=\"" + _Name + "\" id=\"" + _Name + "\" class=\"xf\" value=\"" + HttpUtility.HtmlAttributeEncode(this.Shown()) + "\""
                + (_Length > 0 ? " maxlength=\"" + _Length + "\" size=\"" + Math.Min(_Length + 2, 40) + "\"" : "")
                + (bEditable ? "" : " readonly=\"readonly\"") + (_Compulsory ? " required=\"required\"" : "")
                + (_OnBlurEvents != "" && bEditable ? " onblur=\"" + HttpUtility.HtmlAttributeEncode(_OnBlurEvents) + "\"" : "") + cExtra + " />";
        }

        protected virtual string Shown()
        {
            return _Text;
        }

        public virtual string Html(bool bEditable)
        {
            return this.Input("text", bEditable, "");
        }

        /// <summary>
        /// 不顯示, 只送回值
        /// </summary>
        public string HiddenHtml()
        {
            // Passes false, so no onblur handler is attached, while the value from Shown is still
            // submitted with the form.
            return this.Input("hidden", false, "");
        }
    }

    public class WebTextBox : AComponent
    {
        private WebBrowser _Browser;
        private string _UGET_CODE = "";

        public WebBrowser Browser
        {
            get { return _Browser; }
            set { _Browser = value; }
        }

        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
        }

        public override string Html(bool bEditable)
        {
            // The list attribute points at a datalist named lst_ plus the field name. It is added
            // only when a Browser is set and the field is editable, and this class does not write
            // that datalist itself.
            return this.Input("text", bEditable, _Browser != null && bEditable ? " list=\"lst_" + this.Name + "\"" : "");
        }
    }

    public class WebDigitBox : AComponent
    {
        public override string Html(bool bEditable)
        {
            // The pattern allows only an optional minus sign followed by digits, so a value with a
            // decimal point fails browser validation.
            return this.Input("text", bEditable, " inputmode=\"numeric\" pattern=\"-?[0-9]*\"");
        }
    }

    public class WebFloatBox : AComponent
    {
        protected override string Shown()
        {
            decimal dValue;
            // Text that does not parse as a number under the invariant culture is shown unchanged.
            // For example, "1,234.5" with Decimal_Point 2 shows "1234.50", and "3.14159" with 0
            // shows "3".
            if (!Decimal.TryParse(this.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue)) { return this.Text; }
            return dValue.ToString("F" + this.Decimal_Point, CultureInfo.InvariantCulture);
        }

        public override string Html(bool bEditable)
        {
            return this.Input("text", bEditable, " inputmode=\"decimal\"");
        }
    }

    public class WebDateBox : AComponent
    {
        private string _Title = "";

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public override string Html(bool bEditable)
        {
            // Title is used as both the tooltip and the placeholder, and is encoded the same way
            // for each.
            return this.Input("text", bEditable, " title=\"" + HttpUtility.HtmlAttributeEncode(_Title) + "\" placeholder=\"" + HttpUtility.HtmlAttributeEncode(_Title) + "\"");
        }
    }

    public class WebMemoBox : AComponent
    {
        public override string Html(bool bEditable)
        {
            // Shows at least two rows even when Height is 0 or 1. The text sits between the tags,
            // HTML-encoded, not in a value attribute.
            return "<textarea name=\"" + this.Name + "\" id=\"" + this.Name + "\" class=\"xf\" rows=\"" + Math.Max(this.Height, 2) + "\" cols=\"60\""
                + (this.Length > 0 ? " maxlength=\"" + this.Length + "\"" : "") + (bEditable ? "" : " readonly=\"readonly\"") + ">"
                + HttpUtility.HtmlEncode(this.Text) + "</textarea>";
        }
    }

    public class WebCheckBox : AComponent
    {
        public override void Post(string cValue)
        {
            // Browsers send a checkbox only when it is checked, so any posted value, even an empty
            // one, means Y, and null means unchecked.
            this.Text = cValue == null ? "" : "Y";
        }

        public override string Html(bool bEditable)
        {
            // A read-only box is blocked with onclick returning false, because checkboxes ignore
            // readonly.
            return "<input type=\"checkbox\" name=\"" + this.Name + "\" id=\"" + this.Name + "\" class=\"xf\" value=\"Y\""
                + (this.Text == "Y" ? " checked=\"checked\"" : "") + (bEditable ? "" : " onclick=\"return false;\"") + " />";
        }
    }

    public class WebHideBox : AComponent
    {
        public override string Html(bool bEditable)
        {
            // Renders as a hidden input whether or not bEditable is set.
            return this.HiddenHtml();
        }
    }

    /// <summary>
    /// 唯讀文字
    /// </summary>
    public class WebCaption : AComponent
    {
        public override string Html(bool bEditable)
        {
            // A span has no name, so its text is never posted back with the form.
            return "<span id=\"" + this.Name + "\" class=\"xc\">" + HttpUtility.HtmlEncode(this.Text) + "</span>";
        }
    }
}
