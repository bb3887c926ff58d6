/*
 * Maps WH_CODE and LOC_CODE to table WHLOCTM. StreamContext reads which of them form the key from
 * the table's schema, not from this class.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity {
    /// <summary>
    /// WHLOCTM (庫別儲位)
    /// </summary>
    public class WHLOCTMEntity : EntityObject {

        private string _WH_CODE = "";

        [AttributeMapping(TableName = "WHLOCTM", ColumnName = "WH_CODE")]
        public string WH_CODE {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }

        private string _LOC_CODE = "";

        [AttributeMapping(TableName = "WHLOCTM", ColumnName = "LOC_CODE")]
        public string LOC_CODE {
            get { return _LOC_CODE; }
            set { _LOC_CODE = value; }
        }
    }
}
