using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    /// <summary>
    /// 資料庫連線與交易. Stand-in: SQLite (Mono.Data.Sqlite) stands in for the SQL Server the original ran on.
    /// Writeable 時第一次存取開始交易, 直到 Commit/RollBack/Close;
    /// 非 Writeable 時每次存取各自完成, 不持有鎖定.
    /// </summary>
    public class StreamContext
    {
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;
        private bool _Writeable = false;

        public StreamContext(string cDbName)
        {
            string cPath = cDbName;
            // A relative name resolves against the application base directory, not the current
            // working directory.
            if (!Path.IsPathRooted(cPath)) { cPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cPath); }
            // FailIfMissing makes the later open fail when the file does not exist, instead of
            // creating an empty database. Nothing is opened here.
            _Connection = new SqliteConnection("Data Source=" + cPath + ";Version=3;FailIfMissing=True;Default Timeout=30");
        }

        /// <summary>
        /// Checked only when a command is created. Turning it off does not end an open transaction,
        /// and commands keep joining it until Commit or RollBack.
        /// </summary>
        public bool Writeable
        {
            get { return _Writeable; }
            set { _Writeable = value; }
        }

        public void Commit()
        {
            // Clearing the field lets the next command begin a new transaction if Writeable is
            // still set. With no open transaction, Commit does nothing.
            if (_Transaction != null) { _Transaction.Commit(); _Transaction = null; }
        }

        public void RollBack()
        {
            if (_Transaction != null) { _Transaction.Rollback(); _Transaction = null; }
        }

        public void Close()
        {
            // Uncommitted work is rolled back here, so Commit must come before Close to keep
            // writes.
            this.RollBack();
            _Connection.Close();
        }

        #region >>> SQL <<<

        private SqliteCommand Command(string cSql, IList<object> aValues)
        {
            if (_Connection.State != ConnectionState.Open) { _Connection.Open(); }
            // The transaction begins on the first command after Writeable is set, with
            // ReadCommitted isolation requested.
            if (_Writeable && _Transaction == null) { _Transaction = _Connection.BeginTransaction(IsolationLevel.ReadCommitted); }
            SqliteCommand objCommand = _Connection.CreateCommand();
            objCommand.CommandText = cSql;
            objCommand.Transaction = _Transaction;
            for (int ii = 0; ii < aValues.Count; ii++)
            {
                // Parameters are named @p0, @p1... by list index, so every SQL builder must number
                // each placeholder by its value's position in the same list.
                objCommand.Parameters.AddWithValue("@p" + ii, ToDb(aValues[ii]));
            }
            return objCommand;
        }

        /// <summary>
        /// 查詢: 每列一個 object[] (最多 iTop 列, 0 = 不限), aNames 為欄位名稱
        /// </summary>
        public List<object[]> Read(string cSql, IList<object> aValues, int iTop, out string[] aNames)
        {
            List<object[]> aRows = new List<object[]>();
            using (SqliteCommand objCommand = this.Command(cSql, aValues))
            using (SqliteDataReader objReader = objCommand.ExecuteReader())
            {
                // Names are read before any row, so they are filled even when the query returns no
                // rows.
                aNames = new string[objReader.FieldCount];
                for (int ii = 0; ii < aNames.Length; ii++) { aNames[ii] = objReader.GetName(ii); }
                // The limit is tested before objReader.Read, so the reader never advances past the
                // last kept row; with iTop 2 and five matching rows, two rows are returned.
                while ((iTop == 0 || aRows.Count < iTop) && objReader.Read())
                {
                    object[] aRow = new object[aNames.Length];
                    for (int ii = 0; ii < aRow.Length; ii++) { aRow[ii] = objReader.GetValue(ii); }
                    aRows.Add(aRow);
                }
            }
            return aRows;
        }

        /// <summary>
        /// 查詢: 每列一個以欄位名稱為鍵的 Dictionary
        /// </summary>
        public List<Dictionary<string, object>> Rows(string cSql, params object[] aValues)
        {
            string[] aNames;
            List<Dictionary<string, object>> aRows = new List<Dictionary<string, object>>();
            foreach (object[] aRow in this.Read(cSql, aValues, 0, out aNames))
            {
                // Keys compare without regard to case. If two result columns share a name, the
                // later value replaces the earlier one.
                Dictionary<string, object> objRow = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int ii = 0; ii < aNames.Length; ii++) { objRow[aNames[ii]] = aRow[ii]; }
                aRows.Add(objRow);
            }
            return aRows;
        }

        public int Execute(string cSql, params object[] aValues)
        {
            using (SqliteCommand objCommand = this.Command(cSql, aValues))
            {
                // Returns the number of affected rows that ExecuteNonQuery reports.
                return objCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 資料表的主鍵欄位
        /// </summary>
        public List<string> PrimaryKeys(string cTableName)
        {
            SortedList<long, string> aKeys = new SortedList<long, string>();
            foreach (Dictionary<string, object> objRow in this.Rows("PRAGMA table_info(" + Condition.Column(cTableName) + ")"))
            {
                long iPk = Convert.ToInt64(objRow["pk"]);
                // SortedList orders entries by pk, so a composite key returns in key order: a
                // column with pk 2 and one with pk 1 come back as the pk-1 column, then the pk-2
                // column.
                if (iPk > 0) { aKeys.Add(iPk, Convert.ToString(objRow["name"])); }
            }
            return new List<string>(aKeys.Values);
        }

        private static object ToDb(object oValue)
        {
            if (oValue is DateTime)
            {
                DateTime dValue = (DateTime)oValue;
                // MinValue, which is the value of an unset DateTime property, is written as "",
                // and FromDb turns "" back into MinValue. Other dates use a fixed invariant text
                // format.
                return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            // Decimal values are bound as double.
            if (oValue is decimal) { return Convert.ToDouble(oValue); }
            return oValue ?? DBNull.Value;
        }

        private static object FromDb(object oValue, Type objType)
        {
            // null, DBNull and "" all count as empty.
            bool bEmpty = oValue == null || oValue is DBNull || (oValue is string && (string)oValue == "");
            if (objType == typeof(string)) { return bEmpty ? "" : Convert.ToString(oValue, CultureInfo.InvariantCulture); }
            if (objType == typeof(DateTime))
            {
                if (bEmpty) { return DateTime.MinValue; }
                return oValue is DateTime ? oValue : DateTime.Parse(Convert.ToString(oValue), CultureInfo.InvariantCulture);
            }
            // An empty value becomes the type's default instance, for example 0 for int or
            // decimal.
            if (bEmpty) { return Activator.CreateInstance(objType); }
            // Other values convert with ChangeType and the invariant culture; for example, a long
            // 5 read for an int property becomes 5.
            return Convert.ChangeType(oValue, objType, CultureInfo.InvariantCulture);
        }

        #endregion

        #region >>> Entity <<<

        private static List<KeyValuePair<PropertyInfo, AttributeMapping>> Mappings(Type objType)
        {
            List<KeyValuePair<PropertyInfo, AttributeMapping>> aMappings = new List<KeyValuePair<PropertyInfo, AttributeMapping>>();
            // Only public properties that carry AttributeMapping are mapped; all other properties
            // are ignored.
            foreach (PropertyInfo objProperty in objType.GetProperties())
            {
                AttributeMapping am = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
                if (am != null) { aMappings.Add(new KeyValuePair<PropertyInfo, AttributeMapping>(objProperty, am)); }
            }
            return aMappings;
        }

        private static string TableName(Type objType)
        {
            // The table comes from the first mapped property, so every mapped property of a type
            // is expected to name the same table.
            return Mappings(objType)[0].Value.TableName;
        }

        private static void Fill(EntityObject objEntity, Dictionary<string, object> objRow)
        {
            foreach (KeyValuePair<PropertyInfo, AttributeMapping> kv in Mappings(objEntity.GetType()))
            {
                object oValue;
                // Matching uses ColumnName, and the row dictionary ignores case. A column absent
                // from the row leaves the property at its current value.
                if (objRow.TryGetValue(kv.Value.ColumnName, out oValue))
                {
                    kv.Key.SetValue(objEntity, FromDb(oValue, kv.Key.PropertyType), null);
                }
            }
            // Setting Verified marks the entity as read, which makes SaveChanges update it rather
            // than insert it.
            objEntity.Verified = true;
        }

        /// <summary>
        /// 主鍵條件 (值取自 entity)
        /// </summary>
        private string KeyWhere(EntityObject objEntity, List<object> aValues)
        {
            // Key columns come from the database schema, not from the attributes. A mapped
            // property joins the WHERE only when its ColumnName appears in that list, and
            // List.Contains compares case-sensitively.
            List<string> aKeys = this.PrimaryKeys(TableName(objEntity.GetType()));
            List<string> aTerms = new List<string>();
            foreach (KeyValuePair<PropertyInfo, AttributeMapping> kv in Mappings(objEntity.GetType()))
            {
                if (aKeys.Contains(kv.Value.ColumnName))
                {
                    // Placeholder numbers continue from the values already in aValues, so the
                    // caller's earlier values keep their positions.
                    aTerms.Add(Condition.Column(kv.Value.ColumnName) + " = @p" + aValues.Count);
                    aValues.Add(kv.Key.GetValue(objEntity, null));
                }
            }
            return String.Join(" AND ", aTerms.ToArray());
        }

        /// <summary>
        /// 依主鍵讀取並填入 entity, 找到時 Verified = true
        /// </summary>
        public void RetrieveEntity(EntityObject objEntity)
        {
            List<object> aValues = new List<object>();
            string cSql = "SELECT * FROM " + Condition.Column(TableName(objEntity.GetType())) + " WHERE " + this.KeyWhere(objEntity, aValues);
            List<Dictionary<string, object>> aRows = this.Rows(cSql, aValues.ToArray());
            // Verified is reset before the lookup, so an entity whose key is not found stays
            // unverified, and a later SaveChanges inserts it.
            objEntity.Verified = false;
            if (aRows.Count > 0) { Fill(objEntity, aRows[0]); }
        }

        /// <summary>
        /// 第一筆符合的資料, 沒有時 null
        /// </summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve objRetrieve)
        {
            List<EntityObject> aEntitys = this.RetrieveEntitys(objRetrieve);
            // Every matching row is loaded and all but the first are discarded; set Top to 1 on
            // the criteria to fetch only one row.
            return aEntitys.Count > 0 ? aEntitys[0] : null;
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objRetrieve)
        {
            List<object> aValues = new List<object>();
            string cSql = objRetrieve.ToSql(TableName(objRetrieve.EntityType), aValues);
            List<EntityObject> aEntitys = new List<EntityObject>();
            foreach (Dictionary<string, object> objRow in this.Rows(cSql, aValues.ToArray()))
            {
                // EntityType needs a public parameterless constructor for Activator.CreateInstance
                // to succeed.
                EntityObject objEntity = (EntityObject)Activator.CreateInstance(objRetrieve.EntityType);
                Fill(objEntity, objRow);
                aEntitys.Add(objEntity);
            }
            return aEntitys;
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objRetrieve) where T : EntityObject
        {
            // Each entity is cast to T, so criteria built for a different entity type throw
            // InvalidCastException here.
            return this.RetrieveEntitys(objRetrieve).ConvertAll(delegate(EntityObject e) { return (T)e; });
        }

        /// <summary>
        /// 新增 (未讀取過的 entity) 或修改 (已讀取的 entity)
        /// </summary>
        public void SaveChanges(EntityObject objEntity)
        {
            List<object> aValues = new List<object>();
            List<string> aColumns = new List<string>();
            foreach (KeyValuePair<PropertyInfo, AttributeMapping> kv in Mappings(objEntity.GetType()))
            {
                aColumns.Add(Condition.Column(kv.Value.ColumnName));
                // Column values take @p0 through @pN-1 in property order, ahead of any key values.
                aValues.Add(kv.Key.GetValue(objEntity, null));
            }
            string cTable = Condition.Column(TableName(objEntity.GetType()));
            if (objEntity.Verified)
            {
                List<string> aSets = new List<string>();
                for (int ii = 0; ii < aColumns.Count; ii++) { aSets.Add(aColumns[ii] + " = @p" + ii); }
                // KeyWhere appends the key values after the column values. With three mapped
                // columns and one key, the SQL reads SET a = @p0, b = @p1, c = @p2 WHERE key =
                // @p3, and aValues holds four values.
                string cWhere = this.KeyWhere(objEntity, aValues);
                this.Execute("UPDATE " + cTable + " SET " + String.Join(", ", aSets.ToArray()) + " WHERE " + cWhere, aValues.ToArray());
            }
            else
            {
                List<string> aParams = new List<string>();
                for (int ii = 0; ii < aColumns.Count; ii++) { aParams.Add("@p" + ii); }
                this.Execute("INSERT INTO " + cTable + " (" + String.Join(", ", aColumns.ToArray()) + ") VALUES (" + String.Join(", ", aParams.ToArray()) + ")", aValues.ToArray());
                // After the insert the entity counts as stored, so the next SaveChanges issues an
                // UPDATE.
                objEntity.Verified = true;
            }
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            List<object> aValues = new List<object>();
            // The row to delete is chosen by the entity's current key property values.
            string cWhere = this.KeyWhere(objEntity, aValues);
            this.Execute("DELETE FROM " + Condition.Column(TableName(objEntity.GetType())) + " WHERE " + cWhere, aValues.ToArray());
        }

        #endregion
    }
}
