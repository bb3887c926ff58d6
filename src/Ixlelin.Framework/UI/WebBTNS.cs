using System;
using System.Collections.Generic;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 一組按鈕 (每個按鈕: BTN_CODE, LABEL_ID, EVENT_ARGS, EVENT_STATUS, VIEW_STATUS_CODE, CLEAR_FORM)
    /// </summary>
    public class WebBTNS
    {
        private List<VContexts> _Buttons = new List<VContexts>();

        public List<VContexts> Buttons
        {
            get { return _Buttons; }
        }
    }
}
