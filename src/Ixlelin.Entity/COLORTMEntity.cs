/*
 * Maps a single string property to column COLOR_CODE of table COLORTM, so that StreamContext can
 * read and write it.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity {
    /// <summary>
    /// COLORTM (顏色)
    /// </summary>
    public class COLORTMEntity : EntityObject {

        private string _COLOR_CODE = "";

        [AttributeMapping(TableName = "COLORTM", ColumnName = "COLOR_CODE")]
        public string COLOR_CODE {
            get { return _COLOR_CODE; }
            set { _COLOR_CODE = value; }
        }
    }
}
