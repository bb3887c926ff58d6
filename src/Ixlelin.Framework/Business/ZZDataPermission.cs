/*
 * Restricts queries to a user's security codes for one table. Load reads the first ZZDATAPERM row
 * for ZZLOGON_ID and TABLE_NAME, and LimitCondition turns each non-empty SECURITY_CODE1..6 into an
 * equality on the matching ZSECURITY_CODEn column. Both AccessCondition overloads read the codes
 * fresh on each call. UpdateCondition and DeleteCondition use ACCESS_AUTH instead, so
 * DataAccessRight must be called before them; until then ACCESS_AUTH is an empty VContexts.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 資料權限 (ZZDATAPERM): 使用者對資料表的安全碼; 有安全碼時只能存取蓋有相同安全碼的資料
    /// </summary>
    public class ZZDataPermission
    {
        private string _ZZLiveBlock = "";
        private StreamContext _Trans;
        private string _ZZLOGON_ID = "";
        private string _TABLE_NAME = "";
        private VContexts _ACCESS_AUTH = new VContexts();

        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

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

        public string TABLE_NAME
        {
            get { return _TABLE_NAME; }
            set { _TABLE_NAME = value; }
        }

        /// <summary>
        /// SECURITY_CODE1..6, SECURITY_RIGHT
        /// </summary>
        public VContexts ACCESS_AUTH
        {
            get { return _ACCESS_AUTH; }
        }

        private VContexts Load()
        {
            List<Dictionary<string, object>> aRows = _Trans.Rows("SELECT * FROM ZZDATAPERM WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", _ZZLOGON_ID, _TABLE_NAME);
            // Only the first matching row is used; when no row matches, an empty VContexts is
            // returned.
            return aRows.Count > 0 ? new VContexts(aRows[0]) : new VContexts();
        }

        public void DataAccessRight()
        {
            _ACCESS_AUTH = this.Load();
        }

        /// <summary>
        /// 每個有值的安全碼: 欄位 ZSECURITY_CODEn 等於 SECURITY_CODEn
        /// </summary>
        private static void LimitCondition(VContexts objAuth, Action<string, string> fnEquals)
        {
            // The six codes are checked independently. For example, code 1 = 'A' and code 3 = 'B'
            // add ZSECURITY_CODE1 = A and ZSECURITY_CODE3 = B, while an empty code 2 adds nothing.
            for (int ii = 1; ii <= 6; ii++)
            {
                string cCode = objAuth.getValue("SECURITY_CODE" + ii);
                if (cCode != "") { fnEquals("ZSECURITY_CODE" + ii, cCode); }
            }
        }

        private static void LimitCondition(Condition objCondition, VContexts objAuth)
        {
            LimitCondition(objAuth, (cColumn, cCode) => objCondition.Equals(cColumn, cCode));
        }

        /// <summary>
        /// 讀取: 依目前 TABLE_NAME 的安全碼
        /// </summary>
        public void AccessCondition(Condition objCondition)
        {
            LimitCondition(objCondition, this.Load());
        }

        /// <summary>
        /// 讀取儲存的查詢: 依目前 TABLE_NAME 的安全碼, 限制該資料表的欄位
        /// </summary>
        public void AccessCondition(ZZQLite oZZQLite)
        {
            // Columns are qualified with TABLE_NAME, so in a saved query that names several tables
            // the filter applies to this table's columns. ZZQLite also skips empty values on its
            // own side.
            LimitCondition(this.Load(), (cColumn, cCode) => oZZQLite.AddSimpleWhereClause(_TABLE_NAME, cColumn, cCode));
        }

        /// <summary>
        /// 修改: 依 DataAccessRight() 讀入的安全碼
        /// </summary>
        public void UpdateCondition(Condition objCondition)
        {
            // Uses the codes loaded by the last DataAccessRight call rather than reading them
            // again, so changing ZZLOGON_ID or TABLE_NAME afterwards has no effect here until
            // DataAccessRight runs again.
            LimitCondition(objCondition, _ACCESS_AUTH);
        }

        /// <summary>
        /// 刪除: 依 DataAccessRight() 讀入的安全碼
        /// </summary>
        public void DeleteCondition(Condition objCondition)
        {
            LimitCondition(objCondition, _ACCESS_AUTH);
        }
    }
}
