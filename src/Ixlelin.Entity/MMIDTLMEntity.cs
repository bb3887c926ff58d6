/*
 * Maps each property to the column of the same name in MMIDTLM for StreamContext's read, save and
 * delete methods. Key columns are found from the table schema at run time, not from these
 * attributes. String fields start as "", and a NULL or empty column reads back as "".
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity {
    /// <summary>
    /// MMIDTLM (其他進貨明細)
    /// </summary>
    public class MMIDTLMEntity : EntityObject {

        private string _MMI_NO = "";

        /// <summary>
        /// Every attribute in this class names MMIDTLM, and StreamContext takes the table name from
        /// the first mapped property it finds.
        /// </summary>
        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "MMI_NO")]
        public string MMI_NO {
            get { return _MMI_NO; }
            set { _MMI_NO = value; }
        }

        /// <summary>
        /// This is a string, so its value is stored and read back as text with no date parsing.
        /// </summary>
        private string _MMI_DT = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "MMI_DT")]
        public string MMI_DT {
            get { return _MMI_DT; }
            set { _MMI_DT = value; }
        }

        /// <summary>
        /// An empty column reads as 0; other values convert to int through Convert.ChangeType.
        /// </summary>
        private int _SERIAL_NO = 0;

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "SERIAL_NO")]
        public int SERIAL_NO {
            get { return _SERIAL_NO; }
            set { _SERIAL_NO = value; }
        }

        private string _ITEM_NO = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO {
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }

        private string _UOM_CODE = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }

        /// <summary>
        /// Only TRANS_UDFX1, 3 and 4 are mapped. A table column with no property is left out of
        /// INSERT and UPDATE, so it keeps its default or existing value.
        /// </summary>
        private string _TRANS_UDFX1 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_UDFX1")]
        public string TRANS_UDFX1 {
            get { return _TRANS_UDFX1; }
            set { _TRANS_UDFX1 = value; }
        }

        private string _TRANS_UDFX3 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_UDFX3")]
        public string TRANS_UDFX3 {
            get { return _TRANS_UDFX3; }
            set { _TRANS_UDFX3 = value; }
        }

        private string _TRANS_UDFX4 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_UDFX4")]
        public string TRANS_UDFX4 {
            get { return _TRANS_UDFX4; }
            set { _TRANS_UDFX4 = value; }
        }

        /// <summary>
        /// ToDb binds this as a double; it converts back to decimal on read, and an empty column
        /// gives 0.
        /// </summary>
        private decimal _TRANS_QTY = 0;

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_QTY")]
        public decimal TRANS_QTY {
            get { return _TRANS_QTY; }
            set { _TRANS_QTY = value; }
        }

        private string _TRANS_RMK = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_RMK")]
        public string TRANS_RMK {
            get { return _TRANS_RMK; }
            set { _TRANS_RMK = value; }
        }

        /// <summary>
        /// Left unset, this is DateTime.MinValue, which ToDb stores as an empty string and FromDb
        /// reads back as MinValue.
        /// </summary>
        private DateTime _ZADD_DATE;

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE {
            get { return _ZADD_DATE; }
            set { _ZADD_DATE = value; }
        }

        private string _ZADD_USER = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZADD_USER")]
        public string ZADD_USER {
            get { return _ZADD_USER; }
            set { _ZADD_USER = value; }
        }

        /// <summary>
        /// Follows the same rule as ZADD_DATE: an unset value is MinValue and is stored as "".
        /// </summary>
        private DateTime _ZCHG_DATE;

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE {
            get { return _ZCHG_DATE; }
            set { _ZCHG_DATE = value; }
        }

        private string _ZCHG_USER = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER {
            get { return _ZCHG_USER; }
            set { _ZCHG_USER = value; }
        }

        /// <summary>
        /// ZSECURITY_CODE1 through 6 are six separate string columns, each saved and read on its
        /// own.
        /// </summary>
        private string _ZSECURITY_CODE1 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 {
            get { return _ZSECURITY_CODE1; }
            set { _ZSECURITY_CODE1 = value; }
        }

        private string _ZSECURITY_CODE2 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 {
            get { return _ZSECURITY_CODE2; }
            set { _ZSECURITY_CODE2 = value; }
        }

        private string _ZSECURITY_CODE3 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 {
            get { return _ZSECURITY_CODE3; }
            set { _ZSECURITY_CODE3 = value; }
        }

        private string _ZSECURITY_CODE4 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 {
            get { return _ZSECURITY_CODE4; }
            set { _ZSECURITY_CODE4 = value; }
        }

        private string _ZSECURITY_CODE5 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 {
            get { return _ZSECURITY_CODE5; }
            set { _ZSECURITY_CODE5 = value; }
        }

        private string _ZSECURITY_CODE6 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 {
            get { return _ZSECURITY_CODE6; }
            set { _ZSECURITY_CODE6 = value; }
        }

        /// <summary>
        /// Reads as 0 when the column is NULL or empty.
        /// </summary>
        private int _ZSECURITY_RIGHT = 0;

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT {
            get { return _ZSECURITY_RIGHT; }
            set { _ZSECURITY_RIGHT = value; }
        }
    }
}
