/*
 * Builds the next detail number under a header. Call LNK_COLUMN to set the link column and the
 * header value, then getSerial with the detail table. After that, LAST_NO holds the new serial and
 * DT_NO holds the header value followed by the serial padded to four digits.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// 明細編號: 單頭號碼 + 4 碼序號 (SERIAL_NO 為該單頭已有明細的最大序號 + 1)
    /// </summary>
    public class ZZHDKeyLib
    {
        private StreamContext _Trans;
        private string _LNK_COLUMN = "";
        private string _LNK_COLUMN_VALUE = "";
        private string _PREFIX_CODE = "";
        private int _LAST_NO = 0;
        private string _DT_NO = "";

        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        /// <summary>
        /// 連結單頭的欄位與值
        /// </summary>
        public void LNK_COLUMN(string cColumn, string cValue)
        {
            _LNK_COLUMN = cColumn;
            _LNK_COLUMN_VALUE = cValue;
        }

        public string LNK_COLUMN_VALUE
        {
            get { return _LNK_COLUMN_VALUE; }
            set { _LNK_COLUMN_VALUE = value; }
        }

        public string PREFIX_CODE
        {
            get { return _PREFIX_CODE; }
            set { _PREFIX_CODE = value; }
        }

        public int LAST_NO
        {
            get { return _LAST_NO; }
        }

        public string DT_NO
        {
            get { return _DT_NO; }
        }

        public void getSerial(string cTableName)
        {
            List<Dictionary<string, object>> aRows = _Trans.Rows("SELECT IFNULL(MAX(SERIAL_NO), 0) AS LAST_NO FROM " + Condition.Column(cTableName) + " WHERE " + Condition.Column(_LNK_COLUMN) + " = @p0", _LNK_COLUMN_VALUE);
            // IFNULL makes a header with no details yield 0, so the first serial is 1. For
            // example, header 'H01' with a highest serial of 7 gives LAST_NO 8 and DT_NO
            // 'H010008'.
            _LAST_NO = Convert.ToInt32(aRows[0]["LAST_NO"]) + 1;
            // The "0000" format only pads, so serials above 9999 print with more than four digits.
            _DT_NO = _LNK_COLUMN_VALUE + _LAST_NO.ToString("0000");
        }
    }
}
