/*
 * Lists the pick-list values for a field. ACTIVE_FIELD, in TABLE.COLUMN form, names the table and
 * the column, and Values returns that column's distinct values from the whole table, sorted, as
 * strings.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// 欄位的挑選清單: ACTIVE_FIELD (TABLE.COLUMN) 的值
    /// </summary>
    public class WebBrowser
    {
        private string _UGET_CODE = "";
        private string _Data_Viewer = "";
        private string _ACTIVE_FIELD = "";

        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
        }

        public string Data_Viewer
        {
            get { return _Data_Viewer; }
            set { _Data_Viewer = value; }
        }

        public string ACTIVE_FIELD
        {
            get { return _ACTIVE_FIELD; }
            set { _ACTIVE_FIELD = value; }
        }

        public List<string> Values(StreamContext objTrans)
        {
            // Without a dot, the same name is used as both table and column. With several dots,
            // the first part is the table and the last part is the column.
            string[] aNames = _ACTIVE_FIELD.Split('.');
            string cColumn = Condition.Column(aNames[aNames.Length - 1]);
            List<string> aValues = new List<string>();
            foreach (Dictionary<string, object> objRow in objTrans.Rows("SELECT DISTINCT " + cColumn + " AS VALUE FROM " + Condition.Column(aNames[0]) + " ORDER BY " + cColumn))
            {
                // Convert.ToString turns a null or DBNull value into an empty string.
                aValues.Add(Convert.ToString(objRow["VALUE"]));
            }
            return aValues;
        }
    }
}
