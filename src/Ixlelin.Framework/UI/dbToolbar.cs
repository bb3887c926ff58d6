using System;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 工具列: 儲存的按鈕組 (如 "BASIC;") 中符合資料狀態的按鈕
    /// </summary>
    public class dbToolbar : ZZBTNS
    {
        public WebBTNS XWebBTNS
        {
            get { return this.BTNS ?? new WebBTNS(); }
        }
    }
}
