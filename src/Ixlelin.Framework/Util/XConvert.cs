/*
 * Converts between screen text and typed field values using invariant culture, and turns a failed
 * parse into 0 or DateTime.MinValue. DateTime.MinValue serves as the unset date: ToDateTime
 * returns it on bad input, and ToDateTimeString and ToString both render it as "", so an empty
 * date round-trips.
 */
using System;
using System.Globalization;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// 畫面文字與欄位型別的轉換 (未設定的日期為 "")
    /// </summary>
    public class XConvert
    {
        private string _ZZLiveBlock = "";
        private StreamContext _Trans;

        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string ToString(object oValue)
        {
            if (oValue == null) { return ""; }
            if (oValue is DateTime)
            {
                DateTime dValue = (DateTime)oValue;
                // A midnight value shows the date only, and any other time shows yyyy-MM-dd
                // HH:mm:ss. MinValue also has a zero time but is excluded here, so it goes to
                // ToDateTimeString and becomes "".
                return dValue.TimeOfDay == TimeSpan.Zero && dValue != DateTime.MinValue ? dValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : this.ToDateTimeString(dValue);
            }
            return Convert.ToString(oValue, CultureInfo.InvariantCulture);
        }

        public int ToInt(string cValue)
        {
            int iValue;
            // NumberStyles.Integer rejects thousands separators, so "1,000" gives 0.
            return Int32.TryParse(cValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue) ? iValue : 0;
        }

        public decimal ToDecimal(string cValue)
        {
            decimal dValue;
            // NumberStyles.Number accepts them, so "1,234.5" gives 1234.5.
            return Decimal.TryParse(cValue, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue) ? dValue : 0;
        }

        public DateTime ToDateTime(string cValue)
        {
            DateTime dValue;
            return DateTime.TryParse(cValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue;
        }

        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
