/*
 * Carries a business-rule failure as three strings (the field it concerns, a message code and a
 * reference value), which are also joined with single spaces into the exception message.
 */
using System;

namespace Dot.StreamObject
{
    /// <summary>
    /// 邏輯錯誤: 欄位(Name)、訊息代碼(Logistic)與參考值(Refx)
    /// </summary>
    public class LogisticException : Exception
    {
        private string _Name = "";
        private string _Logistic = "";
        private string _Refx = "";

        /// <summary>
        /// With ("ITEM_NO", "DataMiss", "") the message reads "ITEM_NO DataMiss " and ends with a
        /// trailing space.
        /// </summary>
        public LogisticException(string cName, string cLogistic, string cRefx)
            : base(cName + " " + cLogistic + " " + cRefx)
        {
            _Name = cName;
            _Logistic = cLogistic;
            _Refx = cRefx;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string Logistic
        {
            get { return _Logistic; }
        }

        public string Refx
        {
            get { return _Refx; }
        }
    }
}
