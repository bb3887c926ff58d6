/*
 * Renders the UID02813BUI screen for a query string inside an ASP.NET application domain built
 * over the test output folder, and helps tests read fields from the HTML. Page builds the query
 * string and forwards it across the domain boundary to Run. Run drives OnInit, Process and Render
 * against a SimpleWorkerRequest and returns the written HTML. The host is created on the first
 * call and reused by every later one.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Ixlelin.UserPanel;

namespace Ixlelin.MOM.Tests
{
    /// <summary>
    /// Runs UID02813BUI as ASP.NET does (OnInit, Process, Render) on a request made here, inside an ASP.NET
    /// application domain whose folder is the tests' output (web.config, App_Data, bin).
    /// </summary>
    public class PageHost : MarshalByRefObject
    {
        private static PageHost _Host;

        public string Run(string cQuery)
        {
            StringWriter objOutput = new StringWriter();
            HttpContext objHttpContext = new HttpContext(new SimpleWorkerRequest("UID02813B.aspx", cQuery, objOutput));
            // Set so that code reached through HttpContext.Current during the page cycle sees this
            // request.
            HttpContext.Current = objHttpContext;
            UID02813BUI objAction = new UID02813BUI();
            objAction.OnInit(objHttpContext);
            objAction.Process();
            HtmlTextWriter objTextWriter = new HtmlTextWriter(objOutput);
            objAction.Render(objTextWriter);
            objTextWriter.Flush();
            return objOutput.ToString();
        }

        /// <summary>
        /// The page for these request values ("name=value" pairs), for the demo session unless one is given
        /// </summary>
        public static string Page(params string[] aValues)
        {
            if (_Host == null)
            {
                string cDir = AppDomain.CurrentDomain.BaseDirectory;
                Directory.CreateDirectory(Path.Combine(cDir, "bin"));
                // The hosted domain loads assemblies from bin, so every test DLL is copied there,
                // overwriting older copies, before the host is made.
                foreach (string cFile in Directory.GetFiles(cDir, "*.dll")) { File.Copy(cFile, Path.Combine(cDir, "bin", Path.GetFileName(cFile)), true); }
                _Host = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", cDir);
            }
            // The demo session block is put first unless some value already names ZZLiveBlock. The
            // result then looks like "ZZLiveBlock=DEMO-LIVE-BLOCK&IsPostBack=1", or starts with
            // "&" when the caller gave the block.
            string cQuery = Array.Exists(aValues, v => v.StartsWith("ZZLiveBlock=")) ? "" : "ZZLiveBlock=DEMO-LIVE-BLOCK";
            foreach (string cValue in aValues)
            {
                int iAt = cValue.IndexOf('=');
                // Each value must contain '='; only the part after the first '=' is URL-encoded.
                cQuery += "&" + cValue.Substring(0, iAt) + "=" + HttpUtility.UrlEncode(cValue.Substring(iAt + 1));
            }
            return _Host.Run(cQuery);
        }

        public static string Field(string cHtml, string cName)
        {
            Match m = Regex.Match(cHtml, "name=\"" + cName + "\"[^>]*?value=\"([^\"]*)\"");
            // Returns the HTML-decoded value attribute of the first element with this name. If no
            // such element exists, it returns the raw text of a textarea with that name, or ""
            // when neither matches.
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : Regex.Match(cHtml, "name=\"" + cName + "\"[^>]*>([^<]*)</textarea>").Groups[1].Value;
        }

        public static bool Editable(string cHtml, string cName)
        {
            // A field counts as editable unless "readonly" appears after its name inside the same
            // tag.
            return !Regex.IsMatch(cHtml, "name=\"" + cName + "\"[^>]*readonly");
        }
    }
}
