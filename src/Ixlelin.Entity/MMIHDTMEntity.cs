/*
 * Maps the MMIHDTM columns to properties for StreamContext, which takes the key columns from the
 * table schema at run time.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity {
    /// <summary>
    /// MMIHDTM (其他進貨單頭)
    /// </summary>
    public class MMIHDTMEntity : EntityObject {

        private string _MMI_NO = "";

        [AttributeMapping(TableName = "MMIHDTM", ColumnName = "MMI_NO")]
        public string MMI_NO {
            get { return _MMI_NO; }
            set { _MMI_NO = value; }
        }

        private string _COMP_CODE = "";

        [AttributeMapping(TableName = "MMIHDTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }

        private string _TRANS_CODE = "";

        [AttributeMapping(TableName = "MMIHDTM", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE {
            get { return _TRANS_CODE; }
            set { _TRANS_CODE = value; }
        }

        /// <summary>
        /// Unlike MMIDTLMEntity.MMI_DT, this is a DateTime: an unset value is MinValue and is
        /// written as "", and stored text is parsed back with the invariant culture.
        /// </summary>
        private DateTime _TRANS_DATE;

        [AttributeMapping(TableName = "MMIHDTM", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE {
            get { return _TRANS_DATE; }
            set { _TRANS_DATE = value; }
        }

        private string _WH_CODE = "";

        [AttributeMapping(TableName = "MMIHDTM", ColumnName = "WH_CODE")]
        public string WH_CODE {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }
    }
}
