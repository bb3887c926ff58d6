/*
 * Holds the mapping data that StreamContext reads through reflection for each property. TableName
 * names the table, and ColumnName names the column used for reads, writes and key matching.
 */
using System;

namespace Dot.StreamObject
{
    /// <summary>
    /// 欄位對應: 資料表、欄位, 以及查詢結果中的欄位名稱
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        private string _TableName = "";
        private string _ColumnName = "";
        private string _Name = "";

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        public string Name
        {
            // An empty Name falls back to ColumnName, so Name only differs from it when set
            // explicitly.
            get { return _Name == "" ? _ColumnName : _Name; }
            set { _Name = value; }
        }
    }
}
