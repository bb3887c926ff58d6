/*
 * Builds a WebPanels whose Tabs are the ZZTAB rows sharing a tab group with UID_CODE, ordered by
 * ORDINAL; each Create call replaces Panels, and a UID_CODE in no group yields no tabs.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 單據的頁籤 (ZZTAB): 與 UID_CODE 同一組的畫面
    /// </summary>
    public class dbTab
    {
        private string _UID_CODE = "";
        private StreamContext _Trans;
        private WebPanels _Panels = new WebPanels();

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

        public WebPanels Panels
        {
            get { return _Panels; }
        }

        public void Create()
        {
            _Panels = new WebPanels();
            // If UID_CODE belongs to several groups their rows interleave, since ordering uses
            // ORDINAL alone.
            _Panels.Tabs.AddRange(VContexts.Rows(_Trans, "SELECT * FROM ZZTAB WHERE TAB_GROUP IN (SELECT TAB_GROUP FROM ZZTAB WHERE UID_CODE = @p0) ORDER BY ORDINAL", _UID_CODE));
        }
    }
}
