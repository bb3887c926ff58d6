/*
 * Maps a single string property to column SIZE_CODE of table SIZECDM, so that StreamContext can
 * read and write it.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity {
    /// <summary>
    /// SIZECDM (尺寸)
    /// </summary>
    public class SIZECDMEntity : EntityObject {

        private string _SIZE_CODE = "";

        [AttributeMapping(TableName = "SIZECDM", ColumnName = "SIZE_CODE")]
        public string SIZE_CODE {
            get { return _SIZE_CODE; }
            set { _SIZE_CODE = value; }
        }
    }
}
