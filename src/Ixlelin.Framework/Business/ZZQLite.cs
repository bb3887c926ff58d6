/*
 * Builds a SELECT statement from a saved query's select list, FROM clause and ORDER BY clause,
 * plus filters added at run time. The Add methods append conditions to a shared list, and Make
 * joins them with AND into SQLStatement. Make must therefore run after every filter is added;
 * until then SQLStatement is empty.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 儲存的查詢 (ZZUSQL) 加上條件後組成 SQL 指令
    /// </summary>
    public class ZZQLite
    {
        private string _SELECT_LIST = "";
        private string _FROM_CLAUSE = "";
        private string _ORDER_CLAUSE = "";
        private List<string> _Wheres = new List<string>();
        private string _SQLStatement = "";

        public ZZQLite(string cSelectList, string cFromClause, string cOrderClause)
        {
            _SELECT_LIST = cSelectList;
            _FROM_CLAUSE = cFromClause;
            _ORDER_CLAUSE = cOrderClause;
        }

        public string SQLStatement
        {
            get { return _SQLStatement; }
        }

        /// <summary>
        /// 查詢的欄位 (依 SELECT 順序): TABLE.COLUMN
        /// </summary>
        public List<AttributeMapping> AttributeMappings
        {
            get
            {
                // Items are split on every comma, and each item on '.'; the first part is the
                // table and the last is the column. For example, 'A.CODE' gives table A and column
                // CODE, and a bare 'CODE' gives an empty table name.
                List<AttributeMapping> aMappings = new List<AttributeMapping>();
                foreach (string cItem in _SELECT_LIST.Split(','))
                {
                    string[] aNames = cItem.Trim().Split('.');
                    AttributeMapping am = new AttributeMapping();
                    am.TableName = aNames.Length > 1 ? aNames[0] : "";
                    am.ColumnName = aNames[aNames.Length - 1];
                    aMappings.Add(am);
                }
                return aMappings;
            }
        }

        private static string Literal(string cValue)
        {
            // Doubles every single quote inside the value, so it's becomes 'it''s'.
            return "'" + cValue.Replace("'", "''") + "'";
        }

        private static string Like(string cColumn, string cValue)
        {
            // The value first passes through Condition.LikePattern, and ESCAPE '\\' makes
            // backslash the escape character in that pattern.
            return Condition.Column(cColumn) + " LIKE " + Literal(Condition.LikePattern(cValue)) + " ESCAPE '\\'";
        }

        /// <summary>
        /// 欄位內含 cValue; ZZLOOKUP_ANY_COLUMN 時為 ';' 分隔的任一欄位 (欄位或值空白時不加)
        /// </summary>
        public void AddXWhereClause(string cMode, string cColumns, string cValue)
        {
            if (String.IsNullOrEmpty(cColumns) || String.IsNullOrEmpty(cValue)) { return; }
            List<string> aOrs = new List<string>();
            // Only ZZLOOKUP_ANY_COLUMN splits on ';'; any other mode treats cColumns as one
            // column. For example, 'NAME;CODE' with 'ab' yields (NAME LIKE … OR CODE LIKE …), and
            // blank entries are skipped.
            string[] aColumns = cMode == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns };
            foreach (string cColumn in aColumns)
            {
                if (cColumn.Trim() != "") { aOrs.Add(Like(cColumn, cValue)); }
            }
            // The parentheses keep the ORs separate from the ANDs that Make places between
            // clauses. If every column was blank, no clause is added.
            if (aOrs.Count > 0) { _Wheres.Add("(" + String.Join(" OR ", aOrs.ToArray()) + ")"); }
        }

        /// <summary>
        /// 欄位等於 cValue (值空白時不加)
        /// </summary>
        public void AddSimpleWhereClause(string cTableName, string cColumn, string cValue)
        {
            if (String.IsNullOrEmpty(cValue)) { return; }
            _Wheres.Add(Condition.Column(cTableName + "." + cColumn) + " = " + Literal(cValue));
        }

        public void Make()
        {
            _SQLStatement = "SELECT " + _SELECT_LIST + " FROM " + _FROM_CLAUSE;
            if (_Wheres.Count > 0) { _SQLStatement += " WHERE " + String.Join(" AND ", _Wheres.ToArray()); }
            // ORDER BY is added only when a clause was given. Each call to Make rebuilds the
            // statement from the start.
            if (_ORDER_CLAUSE != "") { _SQLStatement += " ORDER BY " + _ORDER_CLAUSE; }
        }
    }
}
