/*
 * Loads a stored query by its code from ZZUSQL into a ZZQLite built from the row's select list,
 * FROM clause and order clause. It then narrows that query with data permissions. For each
 * distinct table named in the FROM clause, it passes the query to ZZDataPermission.AccessCondition
 * under the logon found for ZZLiveBlock. Trans and ZZLiveBlock must be set before Process is
 * called, and oZZQLite is only filled by Process.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 讀取儲存的查詢 (ZZUSQL) 為 oZZQLite, 依登入區塊使用者的資料權限 (ZZDATAPERM) 限制 FROM 子句各資料表的資料
    /// </summary>
    public class ZZSQLStatement
    {
        private StreamContext _Trans;
        private string _UID_CODE = "";
        private string _ZZLiveBlock = "";
        private int _Restrict = 0;
        private ZZQLite _oZZQLite;

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        public int Restrict
        {
            get { return _Restrict; }
            set { _Restrict = value; }
        }

        public ZZQLite oZZQLite
        {
            get { return _oZZQLite; }
        }

        public void Process(string cUSQL_CODE)
        {
            List<Dictionary<string, object>> aRows = _Trans.Rows("SELECT * FROM ZZUSQL WHERE USQL_CODE = @p0", cUSQL_CODE);
            // An unknown code raises LogisticException with the code as both the name and the
            // reference, and "DataNotFd" as the message code.
            if (aRows.Count == 0) { throw new LogisticException(cUSQL_CODE, "DataNotFd", cUSQL_CODE); }
            string cFromClause = Convert.ToString(aRows[0]["FROM_CLAUSE"]);
            _oZZQLite = new ZZQLite(Convert.ToString(aRows[0]["SELECT_LIST"]), cFromClause, Convert.ToString(aRows[0]["ORDER_CLAUSE"]));

            ZZDataPermission objDataPermission = new ZZDataPermission();
            objDataPermission.Trans = _Trans;
            objDataPermission.ZZLOGON_ID = XLiveManagement.getInstance()[_ZZLiveBlock].getValue("LOGON_ID");
            List<string> aTables = new List<string>();
            // The pattern captures the first word at the start of the clause, after each comma and
            // after each JOIN. So "MMIDTLM A JOIN MMIHDTM B ON ..." yields MMIDTLM and MMIHDTM,
            // while aliases and ON columns are not captured.
            foreach (Match m in Regex.Matches(cFromClause, @"(?:^|,|\bJOIN)\s*(\w+)", RegexOptions.IgnoreCase))
            {
                string cTableName = m.Groups[1].Value;
                // Repeats are skipped so AccessCondition runs once per table name; the comparison
                // is case-sensitive, so "mmidtlm" and "MMIDTLM" count as two names.
                if (aTables.Contains(cTableName)) { continue; }
                aTables.Add(cTableName);
                objDataPermission.TABLE_NAME = cTableName;
                objDataPermission.AccessCondition(_oZZQLite);
            }
        }
    }
}
