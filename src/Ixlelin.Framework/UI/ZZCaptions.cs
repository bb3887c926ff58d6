/*
 * Resolves label captions from the ZZCAPTION table, loaded in full by LoadCaption over its own
 * connection to DbName, which is closed even when the read fails. A lookup tries the
 * screen-specific entry, then the shared entry with empty UID_CODE, then returns the label id
 * itself.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 標籤文字 (ZZCAPTION): 畫面自己的優先, 其次為共用 (UID_CODE 空白), 都沒有時為標籤代碼
    /// </summary>
    public class ZZCaptions
    {
        private string _DbName = "";
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();

        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public void LoadCaption()
        {
            StreamContext objTrans = new StreamContext(_DbName);
            try
            {
                _Captions.Clear();
                foreach (Dictionary<string, object> objRow in objTrans.Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
                {
                    // A null or DBNull UID_CODE turns into empty text, so that row lands under the
                    // shared key.
                    _Captions[objRow["UID_CODE"] + "|" + objRow["LABEL_ID"]] = Convert.ToString(objRow["CAPTION"]);
                }
            }
            finally
            {
                objTrans.Close();
            }
        }

        public string Caption(string cUID_CODE, string cLabelId)
        {
            string cCaption;
            if (_Captions.TryGetValue(cUID_CODE + "|" + cLabelId, out cCaption)) { return cCaption; }
            return this.Caption(cLabelId);
        }

        public string Caption(string cLabelId)
        {
            string cCaption;
            // Example: with no entries, Caption("ORD", "lbl_X") returns "lbl_X".
            return _Captions.TryGetValue("|" + cLabelId, out cCaption) ? cCaption : cLabelId;
        }
    }
}
