/*
 * Collects column comparisons and nested sub-conditions, then renders them as a parameterized SQL
 * predicate. Each term keeps its quoted column and operator, a suffix and its value in three
 * parallel lists that AddTerm keeps in step. ToSql numbers placeholders from the current length of
 * a shared value list, so one list passed through every condition of a query yields @p0, @p1... in
 * the order StreamContext binds them.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
    /// <summary>
    /// 查詢條件: 本身的條件以 AND 相連, 子條件(NewCondition)組成一個 OR 群組再以 AND 相連
    /// </summary>
    public class Condition
    {
        private List<string> _Terms = new List<string>();
        private List<string> _Suffixes = new List<string>();
        private List<object> _Values = new List<object>();
        private List<Condition> _SubConditions = new List<Condition>();

        public void Equals(string cColumn, object oValue)
        {
            this.AddTerm(cColumn, " = ", oValue, "");
        }

        public void GreaterThan(string cColumn, object oValue)
        {
            this.AddTerm(cColumn, " > ", oValue, "");
        }

        public void LessThan(string cColumn, object oValue)
        {
            this.AddTerm(cColumn, " < ", oValue, "");
        }

        /// <summary>
        /// 欄位內含 cText (欄位名稱空白時不加條件)
        /// </summary>
        public void Expression(string cColumn, string cText)
        {
            // An empty column skips the term. cText is not checked and must not be null, because
            // LikePattern calls Replace on it.
            if (String.IsNullOrEmpty(cColumn)) { return; }
            this.AddTerm(cColumn, " LIKE ", LikePattern(cText), " ESCAPE '\\'");
        }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            // The child is kept, so terms added to it later still appear inside this condition's
            // OR group when ToSql runs.
            _SubConditions.Add(objCondition);
            return objCondition;
        }

        private void AddTerm(string cColumn, string cOperator, object oValue, string cSuffix)
        {
            _Terms.Add(Column(cColumn) + cOperator);
            _Suffixes.Add(cSuffix);
            _Values.Add(oValue);
        }

        /// <summary>
        /// 組成 SQL 條件, 參數值依序加到 aValues (@p0, @p1...)
        /// </summary>
        public string ToSql(List<object> aValues)
        {
            List<string> aParts = new List<string>();
            for (int ii = 0; ii < _Terms.Count; ii++)
            {
                // The placeholder number is the value count before the add, so it equals the
                // value's index in the list. For example, with aValues already holding two values,
                // Equals("A", 1) renders "A" = @p2 and stores 1 at index 2.
                aParts.Add(_Terms[ii] + "@p" + aValues.Count + _Suffixes[ii]);
                aValues.Add(_Values[ii]);
            }

            List<string> aOrs = new List<string>();
            foreach (Condition objSubCondition in _SubConditions)
            {
                string cSub = objSubCondition.ToSql(aValues);
                // A sub-condition with no terms renders "" and is dropped, so an empty child adds
                // neither empty parentheses nor an empty OR branch.
                if (cSub != "") { aOrs.Add("(" + cSub + ")"); }
            }
            if (aOrs.Count > 0) { aParts.Add("(" + String.Join(" OR ", aOrs.ToArray()) + ")"); }

            return String.Join(" AND ", aParts.ToArray());
        }

        /// <summary>
        /// LIKE 的樣式: 內含 cText (以 \ 跳脫 % 與 _)
        /// </summary>
        public static string LikePattern(string cText)
        {
            // Backslash is escaped first so the backslashes added for % and _ are not doubled
            // again; 5%_x becomes %5\%\_x%.
            return "%" + cText.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
        }

        /// <summary>
        /// 欄位名稱 (可含資料表: MMIDTLM.MMI_NO) 加上引號
        /// </summary>
        public static string Column(string cColumn)
        {
            string[] aNames = cColumn.Split('.');
            for (int ii = 0; ii < aNames.Length; ii++)
            {
                // Each dotted part is trimmed and its embedded quotes are doubled, so " MMIDTLM .
                // MMI_NO" becomes "MMIDTLM"."MMI_NO".
                aNames[ii] = "\"" + aNames[ii].Trim().Replace("\"", "\"\"") + "\"";
            }
            return String.Join(".", aNames);
        }
    }
}
