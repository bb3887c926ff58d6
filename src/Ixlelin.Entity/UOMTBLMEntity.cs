/*
 * Maps a single string property to column UOM_CODE of table UOMTBLM, so that StreamContext can
 * read and write it.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity {
    /// <summary>
    /// UOMTBLM (單位)
    /// </summary>
    public class UOMTBLMEntity : EntityObject {

        private string _UOM_CODE = "";

        [AttributeMapping(TableName = "UOMTBLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }
    }
}
