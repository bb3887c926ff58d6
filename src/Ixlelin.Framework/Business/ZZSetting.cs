/*
 * Reads YES/NO settings from ZZSETTING. Sorting LOGON_ID in descending order makes the user's own
 * row win over the shared row, whose LOGON_ID is empty.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 系統設定 (ZZSETTING): 使用者自己的設定優先, 其次為共用設定 (LOGON_ID 空白)
    /// </summary>
    public class ZZSetting
    {
        private StreamContext _Trans;
        private string _ZZLOGON_ID = "";

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }

        /// <summary>
        /// 設定值為 YES 時 true, NO 時 false, 沒有設定時依 cDefault
        /// </summary>
        public bool getBoolean(string cSettingCode, string cDefault)
        {
            string cValue = cDefault;
            List<Dictionary<string, object>> aRows = _Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0 AND LOGON_ID IN (@p1, '') ORDER BY LOGON_ID DESC", cSettingCode, _ZZLOGON_ID);
            if (aRows.Count > 0) { cValue = Convert.ToString(aRows[0]["SETTING_VALUE"]); }
            // Any value other than YES, in any letter case, is false. A missing setting is
            // therefore true only when cDefault is YES, and "Yes" or "yes" count as YES.
            return cValue.ToUpperInvariant() == "YES";
        }
    }
}
