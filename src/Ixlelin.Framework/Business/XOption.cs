/*
 * Holds the screen code and the transaction used for a screen's options; both are plain get/set
 * properties with no checks, and UID_CODE starts as an empty string.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 畫面的選項 (本畫面只設定畫面代碼與交易)
    /// </summary>
    public class XOption
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
    }
}
