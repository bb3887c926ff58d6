/*
 * Loads a screen's custom-field rows. Set UID_CODE and Trans, then call Process, which fills
 * ZZCDFS with the ZZCDF rows for that screen code in ORDINAL order.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 畫面的自訂欄位 (ZZCDF)
    /// </summary>
    public class ZZCDF
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        private List<VContexts> _ZZCDFS = new List<VContexts>();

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

        public List<VContexts> ZZCDFS
        {
            get { return _ZZCDFS; }
        }

        public void Process()
        {
            // Assigns a new list rather than filling the old one, so a list taken from ZZCDFS
            // before this call keeps its old contents; ZZCDFS is an empty list until Process runs.
            _ZZCDFS = VContexts.Rows(_Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", _UID_CODE);
        }
    }
}
