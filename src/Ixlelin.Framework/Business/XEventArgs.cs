/*
 * Bundles one screen event for the business logic: a user-defined code, event and status strings,
 * the sender, a row count and a VContexts bag of extra values. The strings start empty and Top
 * starts at zero.
 */
using System;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 事件參數: 自訂代碼、事件、狀態、來源、筆數與資料
    /// </summary>
    public class XEventArgs
    {
        private string _UDEF_CODE = "";
        private string _Events = "";
        private string _STATUS_CODE = "";
        private string _Sender = "";
        private int _Top = 0;
        /// <summary>
        /// The bag is created with the args and has no setter, so callers fill it in place, e.g.
        /// Data["LOOKUP_DATA"] = "nut", and cannot replace it.
        /// </summary>
        private VContexts _Data = new VContexts();

        public string UDEF_CODE
        {
            get { return _UDEF_CODE; }
            set { _UDEF_CODE = value; }
        }

        public string Events
        {
            get { return _Events; }
            set { _Events = value; }
        }

        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        public string Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }

        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        public VContexts Data
        {
            get { return _Data; }
        }
    }
}
