/*
 * Runs CommandText once when Open is called, buffering up to Top rows in memory, then exposes them
 * as a cursor. The indexer reads a column of the current row by position, MoveNext advances, and
 * EOF ends the loop.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
    /// <summary>
    /// 以 SQL 指令讀取資料列, 逐列瀏覽
    /// </summary>
    public class QueryRows
    {
        private StreamContext _Trans;
        private string _CommandText = "";
        private int _Top = 0;
        private List<object[]> _Rows = new List<object[]>();
        private int _Index = 0;

        public QueryRows(StreamContext objTrans)
        {
            _Trans = objTrans;
        }

        public string CommandText
        {
            get { return _CommandText; }
            set { _CommandText = value; }
        }

        /// <summary>
        /// 最多筆數, 0 = 不限
        /// </summary>
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        public void Open()
        {
            string[] aNames;
            // The command runs with no parameter values, and the column names it returns are not
            // kept.
            _Rows = _Trans.Read(_CommandText, new object[0], _Top, out aNames);
            _Index = 0;
        }

        public bool EOF
        {
            get { return _Index >= _Rows.Count; }
        }

        public object this[int iIndex]
        {
            // Reading before Open or past the last row throws from the list indexer, so check EOF
            // first.
            get { return _Rows[_Index][iIndex]; }
        }

        public void MoveNext()
        {
            _Index++;
        }

        public void Close()
        {
            // Dropping the buffered rows makes EOF true until Open runs again.
            _Rows = new List<object[]>();
            _Index = 0;
        }
    }
}
