/*
 * Checks a user's screen rights in ZZDOCSPERM. AccessRight returns true when a row matches the
 * screen code, the logon and a right code such as ACCESS.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 畫面權限 (ZZDOCSPERM): 使用者在畫面上的 ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE 權限
    /// </summary>
    public class ZZDocsPermission
    {
        private StreamContext _Trans;
        private string _ZZLiveBlock = "";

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

        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRight)
        {
            // Only the existence of a row is tested, and no row means the right is absent.
            // ZZLiveBlock plays no part in this check.
            return _Trans.Rows("SELECT 1 FROM ZZDOCSPERM WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRight).Count > 0;
        }
    }
}
