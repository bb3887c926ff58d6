/*
 * Describes a SELECT over an entity type's table, with conditions joined by AND, ordering in call
 * order and an optional row limit. StreamContext supplies the table name and an empty value list
 * to ToSql, then binds the collected values by position.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
    /// <summary>
    /// 讀取條件: 資料表(由 entity 類別)、筆數、條件與排序
    /// </summary>
    public class CriteriaRetrieve
    {
        private Type _EntityType;
        private int _Top = 0;
        private List<Condition> _Conditions = new List<Condition>();
        private List<string> _Orders = new List<string>();

        public CriteriaRetrieve(Type objEntityType)
        {
            _EntityType = objEntityType;
        }

        public Type EntityType
        {
            get { return _EntityType; }
        }

        /// <summary>
        /// 最多筆數, 0 = 不限
        /// </summary>
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            _Conditions.Add(objCondition);
            return objCondition;
        }

        public void OrderBy(string cColumn, bool bAsc)
        {
            // The column is quoted here, and each call appends one ORDER BY item, so earlier calls
            // sort first.
            _Orders.Add(Condition.Column(cColumn) + (bAsc ? " ASC" : " DESC"));
        }

        public string ToSql(string cTableName, List<object> aValues)
        {
            string cSql = "SELECT * FROM " + Condition.Column(cTableName);
            List<string> aWheres = new List<string>();
            foreach (Condition objCondition in _Conditions)
            {
                // All conditions share one aValues list, so each condition's placeholder numbers
                // continue after the previous condition's.
                string cWhere = objCondition.ToSql(aValues);
                if (cWhere != "") { aWheres.Add(cWhere); }
            }
            if (aWheres.Count > 0) { cSql += " WHERE " + String.Join(" AND ", aWheres.ToArray()); }
            if (_Orders.Count > 0) { cSql += " ORDER BY " + String.Join(", ", _Orders.ToArray()); }
            // Only a positive Top adds LIMIT; zero or a negative value returns every row.
            if (_Top > 0) { cSql += " LIMIT " + _Top; }
            return cSql;
        }
    }
}
