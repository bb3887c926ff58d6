/*
 * Turns a screen class into an ASP.NET HTTP handler. ProcessRequest sets an HTML UTF-8 response,
 * then calls OnInit, Process and Render in that order, so the event methods see state set in
 * OnInit and Render sees their results. Process splits ZZEventArgs on ':' and calls the matching
 * virtual On method; each of these does nothing unless a subclass overrides it.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 畫面動作: ASP.NET 對每次要求呼叫 OnInit, Process, Render.
    /// ZZEventArgs: "RETRIEVE:代碼" (空白亦同), "DEFAULT", "SAVE" (依檢視狀態新增或修改), "DELETE", "USERDEF:動作:代碼"
    /// </summary>
    public abstract class BaseAction : IHttpHandler
    {
        private StreamContext _Trans;
        private string _DbName = "";
        private string _ZZEventArgs = "";
        private string _ZZVIEW_STATUS_CODE = "";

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

        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            // Null becomes "", which Process treats as RETRIEVE with an empty code.
            set { _ZZEventArgs = value ?? ""; }
        }

        public string ZZVIEW_STATUS_CODE
        {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value ?? ""; }
        }

        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }
        public virtual void OnInit(HttpContext objHttpContext) { }
        public virtual void Render(HtmlTextWriter objTextWriter) { }

        /// <summary>
        /// 呼叫 ZZEventArgs 指定的事件
        /// </summary>
        public virtual void Process()
        {
            // Appending "::" guarantees at least three parts, so aArgs[1] and aArgs[2] always
            // exist. For example, "USERDEF:PRINT" becomes USERDEF, PRINT and "", and "RETRIEVE"
            // gives the code "". A code containing a colon is split further, and only the first
            // two pieces after the event name reach the handlers.
            string[] aArgs = (_ZZEventArgs + "::").Split(':');
            // An event name that matches no case calls nothing, and the page is still rendered.
            switch (aArgs[0])
            {
                case "":
                case "RETRIEVE":
                    this.OnRetrieve(aArgs[1]);
                    break;
                case "DEFAULT":
                    this.OnDefault();
                    break;
                case "SAVE":
                    // Any view status other than UPDATE, including an empty one, saves as a new
                    // record.
                    if (_ZZVIEW_STATUS_CODE == "UPDATE") { this.OnUpdate(); } else { this.OnAddNew(); }
                    break;
                case "DELETE":
                    this.OnDelete();
                    break;
                case "USERDEF":
                    this.OnUserDef(aArgs[1], aArgs[2]);
                    break;
            }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            objHttpContext.Response.ContentType = "text/html";
            objHttpContext.Response.Charset = "utf-8";
            this.OnInit(objHttpContext);
            this.Process();
            HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            this.Render(objTextWriter);
            objTextWriter.Flush();
        }

        public bool IsReusable
        {
            // Returning false makes ASP.NET use a new handler instance for each request, so
            // per-request fields such as ZZEventArgs are never shared.
            get { return false; }
        }
    }
}
