/*
 * Carries page state from one request to the next through hidden form fields named by KEYS. OnInit
 * reads every key from the request, storing missing ones as empty, and defaults the event status
 * and view status to VIEW; Window writes the values back out in Render.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 頁面的狀態值, 由一次要求帶到下一次 (表單的隱藏欄位); 第一次要求時 IsPostBack 為 "", 檢視狀態為 VIEW
    /// </summary>
    public class XStatus
    {
        public static readonly string[] KEYS = { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "ZZLiveBlock", "LOGON_LANG",
            "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE", "IsPostBack" };

        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public void OnInit(HttpContext objHttpContext)
        {
            foreach (string cKey in KEYS)
            {
                _Values[cKey] = objHttpContext.Request[cKey] ?? "";
            }
            // A first request posts nothing, so it starts in VIEW status.
            if (_Values["ZZEventStatus"] == "") { _Values["ZZEventStatus"] = "VIEW"; }
            if (_Values["ZZVIEW_STATUS_CODE"] == "") { _Values["ZZVIEW_STATUS_CODE"] = "VIEW"; }
        }

        public string this[string cKey]
        {
            get
            {
                string cValue;
                return _Values.TryGetValue(cKey, out cValue) ? cValue : "";
            }
            set { _Values[cKey] = value ?? ""; }
        }
    }
}
