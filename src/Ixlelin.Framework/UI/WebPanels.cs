/*
 * Holds string values shared by the tab pages of one document, keyed by a UID_CODE plus a key and
 * stored in the ZZPANEL table per live block. Window loads them in OnInit and writes them all back
 * at the start of Render, so values set during a request carry into the next page. setValue and
 * getVContexts pack a whole VContexts into one entry as Base64 name=value parts joined by '|',
 * which Spliter unpacks.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 同一份單據各頁籤共用的值 (ZZPANEL, 依登入區塊保存), 以及頁籤 (Tabs)
    /// </summary>
    public class WebPanels
    {
        /// <summary>
        /// Keys are UID_CODE + "|" + key; Save splits at the first '|', so UID_CODE must not itself
        /// contain '|'.
        /// </summary>
        private Dictionary<string, string> _Values = new Dictionary<string, string>();
        private List<VContexts> _Tabs = new List<VContexts>();

        public List<VContexts> Tabs
        {
            get { return _Tabs; }
        }

        public string this[string cUID_CODE, string cKey]
        {
            get
            {
                string cValue;
                // Missing entries read as empty, never null.
                return _Values.TryGetValue(cUID_CODE + "|" + cKey, out cValue) ? cValue : "";
            }
            set { _Values[cUID_CODE + "|" + cKey] = value ?? ""; }
        }

        /// <summary>
        /// 一組值存為 Base64("鍵=值") 以 '|' 相連
        /// </summary>
        public void setValue(string cUID_CODE, string cKey, VContexts objValues)
        {
            List<string> aParts = new List<string>();
            foreach (string cName in objValues.Keys)
            {
                // Base64 output contains no '|', so names and values holding '|' or '=' survive
                // the split when read back.
                aParts.Add(ZZGeneral.Base64Encoder(cName + "=" + objValues[cName]));
            }
            this[cUID_CODE, cKey] = String.Join("|", aParts.ToArray());
        }

        public VContexts getVContexts(string cUID_CODE, string cKey)
        {
            Spliter oSpliter = new Spliter(this[cUID_CODE, cKey]);
            oSpliter.DecodeBase64 = true;
            oSpliter.Split();
            VContexts objValues = new VContexts();
            foreach (string cName in oSpliter.Keys) { objValues[cName] = oSpliter[cName]; }
            return objValues;
        }

        public void Load(StreamContext objTrans, string cZZLiveBlock)
        {
            foreach (Dictionary<string, object> objRow in objTrans.Rows("SELECT UID_CODE, PANEL_KEY, PANEL_VALUE FROM ZZPANEL WHERE LIVE_BLOCK = @p0", cZZLiveBlock))
            {
                this[Convert.ToString(objRow["UID_CODE"]), Convert.ToString(objRow["PANEL_KEY"])] = Convert.ToString(objRow["PANEL_VALUE"]);
            }
        }

        public void Save(StreamContext objTrans, string cZZLiveBlock)
        {
            foreach (KeyValuePair<string, string> kv in _Values)
            {
                string[] aKeys = kv.Key.Split(new char[] { '|' }, 2);
                // Every held entry is written on each save, changed or not, including those that
                // came from Load.
                objTrans.Execute("INSERT OR REPLACE INTO ZZPANEL (LIVE_BLOCK, UID_CODE, PANEL_KEY, PANEL_VALUE) VALUES (@p0, @p1, @p2, @p3)", cZZLiveBlock, aKeys[0], aKeys[1], kv.Value);
            }
        }
    }
}
