/*
 * Loads toolbar buttons from the ZZBTNS table for each code in the ';'-separated BTNS_CODE, in
 * ORDINAL order within a code and in code order across codes. Set Trans, BTNS_CODE and the
 * filters, then call Process; BTNS stays null until then and is null when nothing matched.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 儲存的按鈕 (ZZBTNS): BTNS_CODE 為 ';' 分隔的按鈕組, 依 BTN_CLASS_CODE 與資料狀態篩選; 沒有按鈕時 BTNS 為 null
    /// </summary>
    public class ZZBTNS
    {
        private string _BTNS_CODE = "";
        private string _UID_CODE = "";
        private string _BTN_CLASS_CODE = "";
        private string _VIEW_STAGEU_CODE = "";
        private StreamContext _Trans;
        private string _DATA_STATUS_CODE = "";
        private WebBTNS _BTNS;

        public string BTNS_CODE
        {
            get { return _BTNS_CODE; }
            set { _BTNS_CODE = value; }
        }

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public string BTN_CLASS_CODE
        {
            get { return _BTN_CLASS_CODE; }
            set { _BTN_CLASS_CODE = value; }
        }

        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        public WebBTNS BTNS
        {
            get { return _BTNS; }
        }

        public void Process()
        {
            WebBTNS objBTNS = new WebBTNS();
            // Empty parts are skipped, so the trailing ';' in "BASIC;" adds nothing.
            foreach (string cCode in _BTNS_CODE.Split(';'))
            {
                if (cCode == "") { continue; }
                // An empty BTN_CLASS_CODE matches every class; rows with empty DATA_STATUS_CODE
                // match any data status, others only the current one. A button listed under two
                // codes is added twice.
                objBTNS.Buttons.AddRange(VContexts.Rows(_Trans, "SELECT * FROM ZZBTNS WHERE BTNS_CODE = @p0 AND (@p1 = '' OR BTN_CLASS_CODE = @p1) AND (DATA_STATUS_CODE = '' OR DATA_STATUS_CODE = @p2) ORDER BY ORDINAL", cCode, _BTN_CLASS_CODE, _DATA_STATUS_CODE));
            }
            _BTNS = objBTNS.Buttons.Count > 0 ? objBTNS : null;
        }
    }
}
