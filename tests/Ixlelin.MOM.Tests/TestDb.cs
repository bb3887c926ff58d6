using System;
using System.Collections.Generic;
using System.IO;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.MOM.Tests
{
    /// <summary>
    /// A fresh database made from the shipped SQL file, where the web.config (the tests' own config) names it
    /// </summary>
    public static class TestDb
    {
        /// <summary>
        /// Contexts made by Logic are not closed by the tests that use them. They are kept here so
        /// that Fresh can close them.
        /// </summary>
        private static List<StreamContext> _Opened = new List<StreamContext>();

        /// <summary>
        /// read once: once the ASP.NET host is made, this domain's configuration no longer reads the file
        /// </summary>
        private static readonly string DB_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ZZGeneral.DbName());

        public static void Fresh()
        {
            // Closed first, so no context from an earlier test still holds the old file when it is
            // deleted.
            foreach (StreamContext objTrans in _Opened) { objTrans.Close(); }
            _Opened.Clear();
            // The folder must exist first: File.Delete throws when the directory is missing, but
            // not when only the file is missing.
            Directory.CreateDirectory(Path.GetDirectoryName(DB_PATH));
            File.Delete(DB_PATH);
            using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + DB_PATH))
            {
                objConnection.Open();
                SqliteCommand objCommand = objConnection.CreateCommand();
                // The whole shipped script runs as one command text on a new, empty file.
                objCommand.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixlelin.sql"));
                objCommand.ExecuteNonQuery();
            }
        }

        public static void Sql(string cSql)
        {
            // Opens and closes its own context. It is not added to _Opened.
            StreamContext objTrans = new StreamContext(DB_PATH);
            objTrans.Execute(cSql);
            objTrans.Close();
        }

        public static List<Dictionary<string, object>> Rows(string cSql)
        {
            StreamContext objTrans = new StreamContext(DB_PATH);
            List<Dictionary<string, object>> aRows = objTrans.Rows(cSql);
            objTrans.Close();
            return aRows;
        }

        /// <summary>
        /// UID02813BM as the action sets it up: the view's session lookup, a Writeable context, the session and the user, then Initialize()
        /// </summary>
        public static UID02813BM Logic(string cLOGON_ID)
        {
            // Points the session lookup at the test file before Initialize runs.
            XLiveManagement.getInstance().DbName = DB_PATH;
            StreamContext objTrans = new StreamContext(DB_PATH);
            objTrans.Writeable = true;
            // Left open for the caller to Commit or Close. Any context still open is closed by the
            // next Fresh.
            _Opened.Add(objTrans);
            UID02813BM objLogic = new UID02813BM();
            objLogic.Trans = objTrans;
            objLogic.ZZLiveBlock = "DEMO-LIVE-BLOCK";
            objLogic.ZZLOGON_ID = cLOGON_ID;
            objLogic.Initialize();
            return objLogic;
        }

        /// <summary>
        /// Only these four fields are set; every other field keeps its default.
        /// </summary>
        public static UID02813BE Line(string cMMI_NO, string cITEM_NO, string cUOM_CODE, decimal dQty)
        {
            UID02813BE objEntity = new UID02813BE();
            objEntity.MMI_NO = cMMI_NO;
            objEntity.ITEM_NO = cITEM_NO;
            objEntity.UOM_CODE = cUOM_CODE;
            objEntity.TRANS_QTY = dQty;
            return objEntity;
        }
    }
}
