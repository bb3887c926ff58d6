/*
 * Supplies default values for screen fields from ZZDEFAULT. Each getDefault overload reads a
 * stored value only when the current value counts as empty (an empty string, zero, or
 * DateTime.MinValue); otherwise it returns the current value unchanged. Stored looks up by
 * UID_CODE, column and logon, and prefers the user's own row over the shared row, whose LOGON_ID
 * is empty.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 畫面欄位的預設值 (ZZDEFAULT): 欄位空白時填入, 使用者自己的預設優先
    /// </summary>
    public class ZZDefault
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        private string _ZZLiveBlock = "";
        private string _ZZLOGON_ID = "";
        private XConvert _Convert = new XConvert();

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

        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }

        private string Stored(string cColumn)
        {
            // LOGON_ID DESC sorts a non-empty logon before '', so aRows[0] is the user's row when
            // one exists. For example, with rows for 'U1' and '', the 'U1' row is used.
            List<Dictionary<string, object>> aRows = _Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1 AND LOGON_ID IN (@p2, '') ORDER BY LOGON_ID DESC", _UID_CODE, cColumn, _ZZLOGON_ID);
            return aRows.Count > 0 ? Convert.ToString(aRows[0]["DEFAULT_VALUE"]) : "";
        }

        public string getDefault(string cColumn, string cCurrent)
        {
            string cStored = String.IsNullOrEmpty(cCurrent) ? this.Stored(cColumn) : "";
            // A stored value that is itself empty counts as no default, so the current value is
            // kept.
            return cStored != "" ? cStored : cCurrent;
        }

        public int getDefault(string cColumn, int iCurrent)
        {
            // A real 0 looks the same as an unset field here, so it is replaced when a stored
            // default exists.
            string cStored = iCurrent == 0 ? this.Stored(cColumn) : "";
            return cStored != "" ? _Convert.ToInt(cStored) : iCurrent;
        }

        public decimal getDefault(string cColumn, decimal dCurrent)
        {
            string cStored = dCurrent == 0 ? this.Stored(cColumn) : "";
            return cStored != "" ? _Convert.ToDecimal(cStored) : dCurrent;
        }

        public DateTime getDefault(string cColumn, DateTime dCurrent)
        {
            string cStored = dCurrent == DateTime.MinValue ? this.Stored(cColumn) : "";
            return cStored != "" ? _Convert.ToDateTime(cStored) : dCurrent;
        }
    }
}
