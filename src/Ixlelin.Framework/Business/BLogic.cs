/*
 * Carries three settable values for derived classes: the StreamContext to run SQL in, ZZLiveBlock
 * and ZZLOGON_ID. None of them is loaded or checked here.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 商業邏輯的基底: 交易、登入區塊與登入者
    /// </summary>
    public class BLogic
    {
        private StreamContext _Trans;
        private string _ZZLiveBlock = "";
        private string _ZZLOGON_ID = "";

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
    }
}
