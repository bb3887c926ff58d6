/*
 * Keeps one row of named string values under case-insensitive keys, filled empty, from a row
 * dictionary, or one per row by Rows from a StreamContext query. The typed getters all read
 * through getValue, so a missing key acts like "": 0 as an integer, false as a boolean.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// 一筆具名的值 (沒有的鍵讀為 "")
    /// </summary>
    public class VContexts
    {
        /// <summary>
        /// Case-insensitive, so in the row constructor a later key that differs only in case
        /// overwrites the earlier one.
        /// </summary>
        private Dictionary<string, string> _Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public VContexts()
        {
        }

        public VContexts(Dictionary<string, object> objRow)
        {
            foreach (KeyValuePair<string, object> kv in objRow)
            {
                // Invariant culture keeps 1.5m as "1.5" on any server, and a null value becomes
                // "".
                _Values[kv.Key] = Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 查詢結果, 每列一個 VContexts
        /// </summary>
        public static List<VContexts> Rows(StreamContext objTrans, string cSql, params object[] aValues)
        {
            return objTrans.Rows(cSql, aValues).ConvertAll(delegate(Dictionary<string, object> objRow) { return new VContexts(objRow); });
        }

        public string this[string cKey]
        {
            get { return this.getValue(cKey); }
            // The setter stores null as "".
            set { _Values[cKey] = value ?? ""; }
        }

        public int Count
        {
            get { return _Values.Count; }
        }

        public Dictionary<string, string>.KeyCollection Keys
        {
            get { return _Values.Keys; }
        }

        public string getValue(string cKey)
        {
            return _Values.ContainsKey(cKey) ? _Values[cKey] : "";
        }

        public int getInteger(string cKey)
        {
            int iValue;
            // Text like "abc", or a missing key, gives 0.
            return Int32.TryParse(this.getValue(cKey), out iValue) ? iValue : 0;
        }

        /// <summary>
        /// YES / Y / TRUE / 1 為 true
        /// </summary>
        public bool getBoolean(string cKey)
        {
            string cValue = this.getValue(cKey).ToUpperInvariant();
            return cValue == "YES" || cValue == "Y" || cValue == "TRUE" || cValue == "1";
        }
    }
}
