using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 登入中的使用者 (ZZLIVE): 登入區塊 -> LOGON_ID, LOGON_LANG.
    /// Stand-in: the sign-in service is not rebuilt here; a stored session row (table ZZLIVE) stands in for it.
    /// </summary>
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();
        private string _DbName = "";

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        /// <summary>
        /// 登入區塊的資料, 未登入時為空
        /// </summary>
        public VContexts this[string cZZLiveBlock]
        {
            get
            {
                StreamContext objTrans = new StreamContext(_DbName);
                try
                {
                    List<Dictionary<string, object>> aRows = objTrans.Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cZZLiveBlock);
                    return aRows.Count > 0 ? new VContexts(aRows[0]) : new VContexts();
                }
                finally
                {
                    objTrans.Close();
                }
            }
        }
    }
}
