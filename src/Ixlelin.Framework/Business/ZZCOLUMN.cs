/*
 * Answers whether a column is part of a table's primary key. getDefault reads the table's key list
 * once through Trans, caches it by table name, and sets PK_COLUMN_BIT for the given column.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 欄位資訊: 是否為資料表的主鍵 (由資料庫的結構讀取)
    /// </summary>
    public class ZZCOLUMN
    {
        private StreamContext _Trans;
        private bool _PK_COLUMN_BIT = false;
        private Dictionary<string, List<string>> _Keys = new Dictionary<string, List<string>>();

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public bool PK_COLUMN_BIT
        {
            get { return _PK_COLUMN_BIT; }
        }

        public void getDefault(string cTableName, string cColumnName)
        {
            // The cache lasts as long as this instance, so reusing one object across many rows
            // queries each table's keys only once.
            if (!_Keys.ContainsKey(cTableName)) { _Keys[cTableName] = _Trans.PrimaryKeys(cTableName); }
            _PK_COLUMN_BIT = _Keys[cTableName].Contains(cColumnName);
        }
    }
}
