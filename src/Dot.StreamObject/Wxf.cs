/*
 * Builds an in-memory table. XDeclareStart resets the declarations and rows, XDeclare adds column
 * mappings, and XDeclareFinal publishes them as Columns. Rows are then filled one at a time with
 * AddNew, the indexer and PK_DATA, and Update appends the current row.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
    /// <summary>
    /// 表格資料: 先宣告欄位, 再逐列加入 (每列含 PK_DATA)
    /// </summary>
    public class Wxf
    {
        private List<AttributeMapping> _Declares = new List<AttributeMapping>();
        private List<AttributeMapping> _Columns = new List<AttributeMapping>();
        private List<Dictionary<string, object>> _Rows = new List<Dictionary<string, object>>();
        private Dictionary<string, object> _Row = new Dictionary<string, object>();
        private string _PK_DATA = "";

        public void XDeclareStart()
        {
            _Declares = new List<AttributeMapping>();
            _Rows = new List<Dictionary<string, object>>();
        }

        public void XDeclare(AttributeMapping am)
        {
            _Declares.Add(am);
        }

        public void XDeclareFinal()
        {
            // Columns shares the declaration list itself. The next XDeclareStart creates a new
            // list, so the published columns stay as they are.
            _Columns = _Declares;
        }

        public void AddNew()
        {
            _Row = new Dictionary<string, object>();
            _PK_DATA = "";
        }

        public object this[string cName]
        {
            // A name not yet set on the current row returns null.
            get { return _Row.ContainsKey(cName) ? _Row[cName] : null; }
            set { _Row[cName] = value; }
        }

        public string PK_DATA
        {
            get { return _PK_DATA; }
            set { _PK_DATA = value; }
        }

        /// <summary>
        /// 將目前的列加入表格
        /// </summary>
        public void Update()
        {
            // PK_DATA is copied into the row under that key, overwriting any value set through the
            // indexer with the same name.
            _Row["PK_DATA"] = _PK_DATA;
            // The dictionary itself is stored, so AddNew must run before the next row to keep rows
            // separate.
            _Rows.Add(_Row);
        }

        public List<AttributeMapping> Columns
        {
            get { return _Columns; }
        }

        public List<Dictionary<string, object>> Rows
        {
            get { return _Rows; }
        }
    }
}
