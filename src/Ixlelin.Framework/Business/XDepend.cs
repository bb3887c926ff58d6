/*
 * Loads the ZZDEPEND rows that match UID_CODE through Trans when Process runs, and exposes them as
 * Depends.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 畫面欄位的連動 (ZZDEPEND): 欄位 FIELD_NAME 改變時清除 DEPEND_FIELD
    /// </summary>
    public class XDepend
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        private List<VContexts> _Depends = new List<VContexts>();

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

        public List<VContexts> Depends
        {
            get { return _Depends; }
        }

        public void Process()
        {
            // Trans must be set first. Each call replaces the list rather than appending to it,
            // and Depends stays empty until Process runs.
            _Depends = VContexts.Rows(_Trans, "SELECT * FROM ZZDEPEND WHERE UID_CODE = @p0", _UID_CODE);
        }
    }
}
