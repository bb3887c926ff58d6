/*
 * Business logic behind the form coded UID02813B, which reads and writes MMIDTLM rows and fills
 * each entity's display fields from the MMIHDTM row with the same MMI_NO and from the PARTBLM row
 * with the same ITEM_NO. The caller sets Trans, ZZLiveBlock and ZZLOGON_ID, then calls Initialize,
 * because the helper objects get those values only there. After that, Default fills fields, Verify
 * checks them against lookup tables, and AddNew, Update and Delete write through Trans. Search
 * builds a result grid from the QID02813B query, and Retrieves moves through rows ordered by
 * MMI_DT. Errors are not thrown: they go into the entity's Exceptions list, and every method hands
 * back the same entity it received. Every lookup reuses the same retrieve, condition and result
 * fields and reassigns _DataPermission.TABLE_NAME, so those values hold whatever the most recent
 * lookup on this instance left behind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Data.SqlClient;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;


namespace Ixlelin.UserPanel
{
    public partial class UID02813BM : BLogic
    {
        /// <summary>
        /// Tag passed to every ZZTrace.Debug call in this class, so trace lines from this class can
        /// be filtered together.
        /// </summary>
        private const string ZFILE_NAME = "UID02813BM";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Scratch fields shared by every lookup in this class. Each lookup creates a new retrieve,
        /// takes a new condition from it and replaces the result list, so none of these three keeps
        /// meaning from one lookup to the next.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;
        /// <summary>
        /// Holds the UID code. getDefault in Default reads from it, and Search and Retrieves use
        /// its UID_CODE for their ACCESS checks.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        /// <summary>
        /// Row-level permission helper. Its TABLE_NAME is reassigned before each AccessCondition
        /// call, and the value stays set afterwards, so any later call that does not reassign it
        /// filters with the table name set last.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Operation-level permission helper, asked once per public operation with the verb ACCESS,
        /// ADDNEW, UPDATE or DELETE before any data is touched.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Supplies the ZZOrderByAsc flag that Retrieves uses to set sort and comparison direction.
        /// </summary>
        private ZZSetting _Setting = new ZZSetting();
        /// <summary>
        /// Formats the audit timestamps ZADD_DATE and ZCHG_DATE into the string fields UZADD_DATE
        /// and UZCHG_DATE of the returned entity.
        /// </summary>
        private XConvert _Convert = new XConvert();

        public UID02813BM()
        {
            // Search and Retrieves check rights with this UID_CODE value, while AddNew, Update,
            // Delete and Search's ZZSQLStatement write the literal "UID02813B". The values are the
            // same, so both places have to change together.
            objDefault.UID_CODE = "UID02813B";  //--此UID為【領料調撥】
        }

        /// <summary>
        /// Copies the logon id, transaction and ZZLiveBlock into each helper so they all work on
        /// this instance's transaction. These values reach the helpers only here, so call this
        /// before any other method.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = this.ZZLiveBlock;
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;

            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = this.Trans;
            _DataPermission.TABLE_NAME = "MMIDTLM";
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            // Loads the access rights for MMIDTLM once at start-up. AddNew reloads them before it
            // reads ACCESS_AUTH, because lookups in between change TABLE_NAME.
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DocsPermission.Trans = this.Trans;

            _Setting.ZZLOGON_ID = this.ZZLOGON_ID;
            _Setting.Trans = this.Trans;
        }

        #region >>> Verify 欄位檢查 <<<

        /// <summary>
        /// 欄位檢查(包含頭尾檔)
        /// </summary>
        public UID02813BE Verify(UID02813BE _Entity)
        {
            // Trim is called on MMI_DT with no null check, so callers must pass at least an empty
            // string. A null MMI_DT would throw a NullReferenceException here.
            _Entity.MMI_DT = _Entity.MMI_DT.Trim();
            // Verify does not stop at the first problem. Every check runs and appends its own
            // error, so one call can report a missing UOM_CODE and an unknown ITEM_NO at the same
            // time, and callers must test Exceptions.Count afterwards.
            if (Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
            }

            if (Util.IsNullOrEmpty(_Entity.UOM_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataMiss", ""));
            }

            if (Util.IsNullOrEmpty(_Entity.TRANS_QTY))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_QTY", "DataMiss", ""));
            }

            //--#25890(10)程式中「其他進貨」(MMIDTLM)為一次過帳單，一張一號
            if (!Util.IsNullOrEmpty(_Entity.MMI_NO))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(MMIHDTMEntity));
                // Top = 1 means only the first matching row is read. If several rows shared a key,
                // only that first row decides the outcome.
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("MMI_NO", _Entity.MMI_NO);
                // TABLE_NAME is set before AccessCondition so the permission filter added to the
                // condition applies to MMIHDTM, not to whatever table was used before.
                _DataPermission.TABLE_NAME = "MMIHDTM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);

                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("MMI_NO", "DataNotFd", _Entity.MMI_NO));
                }
                else
                {
                    MMIHDTMEntity objEntity = (MMIHDTMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        // On success, the value as stored in MMIHDTM replaces the caller's MMI_NO,
                        // and COMP_CODE is taken from that row. Any COMP_CODE the caller sent is
                        // overwritten.
                        _Entity.MMI_NO = objEntity.MMI_NO;
                        _Entity.COMP_CODE = objEntity.COMP_CODE;//費用中心
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("MMI_NO", "DataNotFd", _Entity.MMI_NO));
                    }
                }
            }

            #region >>> 料號 <<<

            // The item number must exist in PARTBLM under the current permission filter. The
            // stored ITEM_NO is written back, so the saved row carries the form held in the table.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);  //--資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);

                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                }
                else
                {
                    PARTBLMEntity objEntity = (PARTBLMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.ITEM_NO = objEntity.ITEM_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
                }
            }

            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);  //--資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                }
                else
                {
                    PARTBLMEntity objEntity = (PARTBLMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.ITEM_NO = objEntity.ITEM_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
                }
            }

            #endregion

            #region >>> 庫存單位 <<<

            // The unit code is checked against UOMTBLM. Verify does not compare it with the item's
            // own unit; Default is the only method shown that copies UOM_CODE from PARTBLM.
            if (!Util.IsNullOrEmpty(_Entity.UOM_CODE))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(UOMTBLMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
                _DataPermission.TABLE_NAME = "UOMTBLM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);

                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", _Entity.UOM_CODE));
                }
                else
                {
                    UOMTBLMEntity objEntity = (UOMTBLMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.UOM_CODE = objEntity.UOM_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", _Entity.UOM_CODE));
                    }
                }
            }

            #endregion

            #region >>> 儲位/庫別 <<<

            // TRANS_UDFX1 is looked up as LOC_CODE together with the entity's current WH_CODE, so
            // a location matches only inside that warehouse. For example, "A01" with WH_CODE "W1"
            // matches only a WHLOCTM row where both values are equal. On success both codes are
            // replaced with the stored ones.
            if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX1))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(WHLOCTMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("LOC_CODE", _Entity.TRANS_UDFX1);
                this.objCondition.Equals("WH_CODE", _Entity.WH_CODE);
                _DataPermission.TABLE_NAME = "WHLOCTM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);

                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX1", "DataNotFd", _Entity.TRANS_UDFX1));
                }
                else
                {
                    WHLOCTMEntity objEntity = (WHLOCTMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.TRANS_UDFX1 = objEntity.LOC_CODE;
                        _Entity.WH_CODE = objEntity.WH_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX1", "DataNotFd", _Entity.TRANS_UDFX1));
                    }
                }
            }

            #endregion

            #region >>> 顏色編碼 <<<

            // TRANS_UDFX3 is checked as a COLOR_CODE in COLORTM. When it is empty, the check is
            // skipped and no error is added.
            if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX3))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(COLORTMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("COLOR_CODE", _Entity.TRANS_UDFX3);
                _DataPermission.TABLE_NAME = "COLORTM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);

                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX3", "DataNotFd", _Entity.TRANS_UDFX3));
                }
                else
                {
                    COLORTMEntity objEntity = (COLORTMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.TRANS_UDFX3 = objEntity.COLOR_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX3", "DataNotFd", _Entity.TRANS_UDFX3));
                    }
                }
            }

            #endregion

            #region >>> 尺寸編碼 <<<

            // TRANS_UDFX4 is checked as a SIZE_CODE in SIZECDM. When it is empty, the check is
            // skipped, as with color.
            if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX4))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(SIZECDMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("SIZE_CODE", _Entity.TRANS_UDFX4);
                _DataPermission.TABLE_NAME = "SIZECDM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);

                if (this.objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX4", "DataNotFd", _Entity.TRANS_UDFX4));
                }
                else
                {
                    SIZECDMEntity objEntity = (SIZECDMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.TRANS_UDFX4 = objEntity.SIZE_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX4", "DataNotFd", _Entity.TRANS_UDFX4));
                    }
                }
            }

            #endregion

            // Returns the same instance it was given, now normalised and carrying any errors.
            // Callers that reassign the result, as AddNew and Update do, see the same object
            // either way.
            return _Entity;
        }

        /// <summary>
        /// 欄位檢查(包含頭尾檔)(多筆)
        /// </summary>
        public List<UID02813BE> Verify(List<UID02813BE> _Entitys)
        {
            // Each entity is verified on its own, and the loop never stops early, so every entity
            // gets its own errors. The new list holds the same objects in the same order, and an
            // empty input gives an empty list.
            List<UID02813BE> _EntityContainer = new List<UID02813BE>();
            foreach (UID02813BE _Entity in _Entitys)
            {
                _EntityContainer.Add(this.Verify(_Entity));
            }

            return _EntityContainer;
        }

        #endregion

        #region >>> Default 預設值 <<<

        /// <summary>
        /// 預設值
        /// </summary>
        public UID02813BE Default(UID02813BE _Entity)
        {
            // Each field is replaced by whatever objDefault.getDefault returns for that field name
            // and the field's current value. The MMIHDTM and PARTBLM blocks below run afterwards
            // and can overwrite several of these results.
            _Entity.MMI_DT = objDefault.getDefault("MMI_DT", _Entity.MMI_DT);
            _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
            _Entity.SERIAL_NO = objDefault.getDefault("SERIAL_NO", _Entity.SERIAL_NO);
            _Entity.TRANS_CODE = objDefault.getDefault("TRANS_CODE", _Entity.TRANS_CODE);
            _Entity.WH_CODE = objDefault.getDefault("WH_CODE", _Entity.WH_CODE);
            _Entity.TRANS_DATE = objDefault.getDefault("TRANS_DATE", _Entity.TRANS_DATE);
            _Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);
            _Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);
            _Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);
            _Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);
            _Entity.TRANS_UDFX1 = objDefault.getDefault("TRANS_UDFX1", _Entity.TRANS_UDFX1);
            _Entity.TRANS_UDFX3 = objDefault.getDefault("TRANS_UDFX3", _Entity.TRANS_UDFX3);
            _Entity.TRANS_UDFX4 = objDefault.getDefault("TRANS_UDFX4", _Entity.TRANS_UDFX4);
            _Entity.TRANS_QTY = objDefault.getDefault("TRANS_QTY", _Entity.TRANS_QTY);
            _Entity.TRANS_RMK = objDefault.getDefault("TRANS_RMK", _Entity.TRANS_RMK);

            #region >>> MMIHDTM <<<

            ZZTrace.Debug(ZFILE_NAME, "_Entity.MMI_NO=" + _Entity.MMI_NO);
            // With an MMI_NO, COMP_CODE, TRANS_CODE, TRANS_DATE and WH_CODE are taken from the
            // matching MMIHDTM row and replace the defaults set above. Unlike Verify, a missing or
            // unverified row leaves the fields as they are and adds no error.
            if (!Util.IsNullOrEmpty(_Entity.MMI_NO))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(MMIHDTMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("MMI_NO", _Entity.MMI_NO);
                _DataPermission.TABLE_NAME = "MMIHDTM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "MMIHDTM" + this.objEntityContainer.Count);

                if (this.objEntityContainer.Count > 0)
                {
                    MMIHDTMEntity objEntity = (MMIHDTMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.MMI_NO = objEntity.MMI_NO;
                        _Entity.COMP_CODE = objEntity.COMP_CODE;//費用中心
                        _Entity.TRANS_CODE = objEntity.TRANS_CODE;  //異動類別
                        _Entity.TRANS_DATE = objEntity.TRANS_DATE;  //異動日期
                        _Entity.WH_CODE = objEntity.WH_CODE;    //庫別

                    }
                    else
                    {
                        //--未抓到資料
                    }
                }
                else
                {
                    //--沒撈到資料,但也沒報錯
                }
            }

            #endregion

            #region >>> 料號 <<<

            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            // With an ITEM_NO, names and UOM_CODE are copied from PARTBLM. This is the only lookup
            // shown that also sets UOM_CODE; the PARTBLM blocks in Retrieves, AddNew and Update
            // copy the names only.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + this.objEntityContainer.Count);

                if (this.objEntityContainer.Count > 0)
                {
                    PARTBLMEntity objEntity = (PARTBLMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.ITEM_NO = objEntity.ITEM_NO;  //料號
                        _Entity.ITEM_NAME01 = objEntity.ITEM_NAME01; //品名
                        _Entity.ITEM_NAME02 = objEntity.ITEM_NAME02; //品名02
                        _Entity.UOM_CODE = objEntity.UOM_CODE;//單位
                    }
                    else
                    {
                        //--未抓到資料
                    }
                }
                else
                {
                    //--沒撈到資料,但也沒報錯
                }
            }

            #endregion

            return _Entity;
        }

        /// <summary>
        /// 預設值(多筆)
        /// </summary>
        public List<UID02813BE> Default(List<UID02813BE> _Entitys)
        {
            // Same pattern as the list Verify: one Default call per entity, results kept in input
            // order, and an empty list when given an empty list.
            List<UID02813BE> _EntityContainer = new List<UID02813BE>();
            foreach (UID02813BE _Entity in _Entitys)
            {
                _EntityContainer.Add(this.Default(_Entity));
            }

            return _EntityContainer;
        }

        #endregion

        #region >>> Search 搜尋 <<<

        /// <summary>
        /// 搜尋
        /// </summary>
        public UID02813BE Search(XEventArgs objEventArgs, UID02813BE _Entity)
        {
            // Without ACCESS right, Search returns at once with a NotAccessRight error, and no
            // query is built.
            if (!_DocsPermission.AccessRight(objDefault.UID_CODE, ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException(objDefault.UID_CODE, "NotAccessRight", ""));
                return _Entity;
            }

            ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
            oZZSQLStatement.Trans = this.Trans;
            oZZSQLStatement.UID_CODE = "UID02813B";
            oZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
            // Restrict is set one higher than the Top given to QueryRows below. For example, a Top
            // of 20 gives Restrict 21 and QueryRows.Top 20.
            oZZSQLStatement.Restrict = objEventArgs.Top + 1;
            oZZSQLStatement.Process("QID02813B");
            ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
            // Each filter comes as a pair of request values, T1 with V1, T2 with V2 and T3 with
            // V3. Per the inline notes they filter item number, document type and transaction
            // date.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);//料號
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);//其他進貨單別
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);//異動日期
            // Make must run after all AddXWhereClause calls, because the SQLStatement read next is
            // what it produces.
            oZZQLite.Make();

            QueryRows oQueryRows = new QueryRows(this.Trans);
            oQueryRows.CommandText = oZZQLite.SQLStatement;
            oQueryRows.Top = objEventArgs.Top;
            oQueryRows.Open();

            // Grid columns are declared in AttributeMappings order. The row loop below walks the
            // same order, so declaration and data stay aligned.
            Wxf _Wxf = new Wxf();
            _Wxf.XDeclareStart();
            foreach (AttributeMapping am in oZZQLite.AttributeMappings)
            {
                _Wxf.XDeclare(am);
            }
            _Wxf.XDeclareFinal();

            ZZCOLUMN _ZZCOLUMN = new ZZCOLUMN();
            _ZZCOLUMN.Trans = this.Trans;

            while (!oQueryRows.EOF)
            {
                string PK_DATA = "";
                _Wxf.AddNew();
                int Idx = 0;
                // Idx ties each mapping to a column position in the query row. The loop therefore
                // relies on the statement selecting its columns in AttributeMappings order.
                foreach (AttributeMapping am in oZZQLite.AttributeMappings)
                {
                    Object _value = oQueryRows[Idx];

                    _Wxf[am.Name] = _value;  //--將DataRow塞進Wxf
                    _ZZCOLUMN.getDefault(am.TableName, am.ColumnName);
                    // Each column that ZZCOLUMN marks as a primary key adds
                    // ZZGeneral.Base64Encoder of "COLUMN=value" to PK_DATA, with "|" between
                    // entries. For example, key columns MMI_NO and MMI_DT give
                    // "enc(MMI_NO=x)|enc(MMI_DT=y)", and a row with no key columns gives an empty
                    // string.
                    if (_ZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (PK_DATA != "") { PK_DATA += "|"; }
                        PK_DATA += ZZGeneral.Base64Encoder(am.ColumnName + "=" + _value);
                    }

                    Idx++;
                }
                _Wxf.PK_DATA = PK_DATA;
                // Update stores the row built since AddNew. MoveNext then advances the reader, and
                // the loop ends at EOF.
                _Wxf.Update();
                oQueryRows.MoveNext();
            }
            oQueryRows.Close();

            // The finished grid travels back on the entity. None of the entity's other fields are
            // changed by Search.
            _Entity.Wxf = _Wxf;

            return _Entity;
        }

        #endregion

        #region >>> Retrieves 讀取多筆 <<<

        /// <summary>
        /// 查詢多筆 WHERE IN ()
        /// </summary>
        public UID02813BE Retrieves(XEventArgs objEventArgs, UID02813BE _Entity)
        {
            // Same ACCESS check as Search. Without the right, Retrieves returns at once and leaves
            // the entity's fields untouched.
            if (!_DocsPermission.AccessRight(objDefault.UID_CODE, ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02813B", "NotAccessRight", ""));
                return _Entity;
            }

            List<UID02813BE> _EntityContainer = new List<UID02813BE>();

            this.objRetrieveEntity = new CriteriaRetrieve(typeof(MMIDTLMEntity));
            // The number of rows requested comes from the event. Only the first row returned is
            // used further down.
            this.objRetrieveEntity.Top = objEventArgs.Top;
            this.objCondition = this.objRetrieveEntity.NewCondition();

            // The setting defaults to "YES", giving ascending order. Turning it off flips both the
            // sort order and the comparison operators in every case below, so navigation stays
            // consistent either way.
            bool ZZOrderByAsc = this._Setting.getBoolean("ZZOrderByAsc", "YES");

            // UDEF_CODE chooses how to pick the row. For example, in ascending mode with keys 1, 2
            // and 3 and current MMI_DT 2, NEXT filters to keys above 2 in ascending order and
            // takes 3, PREV filters to keys below 2 in descending order and takes 1, FIRST takes 1
            // and LAST takes 3.
            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    this.objRetrieveEntity.OrderBy("MMI_DT", ZZOrderByAsc);
                    break;
                case "LAST":
                    this.objRetrieveEntity.OrderBy("MMI_DT", !ZZOrderByAsc);
                    break;
                case "NEXT":
                    // NEXT uses P_DATA as its starting point when it is not empty, and otherwise
                    // uses the entity's current MMI_DT.
                    if (_Entity.P_DATA == "")
                    {
                        if (ZZOrderByAsc)
                        {
                            this.objCondition.GreaterThan("MMI_DT", _Entity.MMI_DT);
                        }
                        else
                        {
                            this.objCondition.LessThan("MMI_DT", _Entity.MMI_DT);
                        }
                    }
                    else
                    {
                        if (ZZOrderByAsc)
                        {
                            this.objCondition.GreaterThan("MMI_DT", _Entity.P_DATA);
                        }
                        else
                        {
                            this.objCondition.LessThan("MMI_DT", _Entity.P_DATA);
                        }
                    }
                    this.objRetrieveEntity.OrderBy("MMI_DT", ZZOrderByAsc);
                    break;
                case "PREV":
                    if (ZZOrderByAsc)
                    {
                        this.objCondition.LessThan("MMI_DT", _Entity.MMI_DT);
                    }
                    else
                    {
                        this.objCondition.GreaterThan("MMI_DT", _Entity.MMI_DT);
                    }
                    this.objRetrieveEntity.OrderBy("MMI_DT", !ZZOrderByAsc);
                    break;
                case "CANCEL":
                    this.objRetrieveEntity.OrderBy("MMI_DT", ZZOrderByAsc);
                    break;
                // LOOKUP reads a ';'-separated list of column names and one search value, and
                // builds one Expression condition per name. When the event carries more than one
                // data entry, each expression is built on a sub-condition from
                // objCondition.NewCondition(); otherwise it goes straight onto objCondition.
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                    string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
                    // A trailing ';' is appended before splitting. For example, "A;B" becomes
                    // "A;B;", which splits into "A", "B" and "", and the loop visits all three
                    // entries.
                    LOOKUP_COLUMN_NAME += ";";
                    String[] aFieldNames = LOOKUP_COLUMN_NAME.Split(';');
                    for (int ii = 0; ii < aFieldNames.Length; ii++)
                    {
                        string FieldName = aFieldNames[ii];
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition objSubCondition = objCondition.NewCondition();
                            objSubCondition.Expression(FieldName, LOOKUP_DATA);
                        }
                        else
                        {
                            objCondition.Expression(FieldName, LOOKUP_DATA);
                        }
                    }
                    this.objRetrieveEntity.OrderBy("MMI_DT", ZZOrderByAsc);
                    break;
                // ACTIVETAB and unrecognised codes act the same way here. A non-empty MMI_DT gives
                // an exact-match filter, and an empty one leaves the query unfiltered apart from
                // permissions and MMI_NO.
                case "ACTIVETAB":
                    if (_Entity.MMI_DT != "")
                    {
                        this.objCondition.Equals("MMI_DT", _Entity.MMI_DT);
                    }
                    this.objRetrieveEntity.OrderBy("MMI_DT", ZZOrderByAsc);
                    break;
                default:
                    if (_Entity.MMI_DT != "")
                    {
                        this.objCondition.Equals("MMI_DT", _Entity.MMI_DT);
                    }
                    this.objRetrieveEntity.OrderBy("MMI_DT", ZZOrderByAsc);
                    break;
            }

            // TABLE_NAME is not set in this method, so the filter uses the value assigned last on
            // this instance. That is MMIDTLM right after Initialize, or a lookup table name if
            // another method ran first.
            this._DataPermission.AccessCondition(objCondition);//--#25880資料的存取權限
            //--#48723(30) 增加明细表QID02813B MMI_NO的检查
            if (!Util.IsNullOrEmpty(_Entity.MMI_NO))
            {
                objCondition.Equals("MMI_NO", _Entity.MMI_NO);
            }

            List<MMIDTLMEntity> _MMIDTLMEntityContainer = this.Trans.RetrieveEntitys<MMIDTLMEntity>(this.objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + _MMIDTLMEntityContainer.Count);


            // With no rows, each mode ends differently. NEXT reports DataEOF, PREV reports
            // DataBOF, FIRST and LAST report DataBlank, and LOOKUP returns quietly; the cases
            // below cover the rest.
            if (_MMIDTLMEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataEOF", "DataEOF"));
                return _Entity;
            }

            if (_MMIDTLMEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataBOF", "DataBOF"));
                return _Entity;
            }

            if (_MMIDTLMEntityContainer.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataBlank", "DataBlank"));
                return _Entity;
            }

            if (_MMIDTLMEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
                return _Entity;
            }

            // ACTIVETAB with no rows changes nothing and sets no status. CANCEL with no rows still
            // marks the entity Verified, and any other code with no rows returns the entity
            // unchanged.
            if (_MMIDTLMEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {

            }
            else if (_MMIDTLMEntityContainer.Count == 0)
            {
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Only the first row is used. Because the sort direction matches the mode, this is
                // the nearest row in the requested direction.
                MMIDTLMEntity _MMIDTLMEntity = _MMIDTLMEntityContainer[0];

                ZZTrace.IXLELIN_DEBUG_LOG = true;
               
                // Every editable field and the audit and security values are copied from the
                // stored row, replacing what the caller sent.
                _Entity.MMI_NO = _MMIDTLMEntity.MMI_NO;    //其他進貨單號
                _Entity.MMI_DT = _MMIDTLMEntity.MMI_DT; //其他進貨項次
                _Entity.SERIAL_NO = _MMIDTLMEntity.SERIAL_NO;
                _Entity.ITEM_NO = _MMIDTLMEntity.ITEM_NO;   //料號
                _Entity.UOM_CODE = _MMIDTLMEntity.UOM_CODE; //單位
                _Entity.TRANS_UDFX1 = _MMIDTLMEntity.TRANS_UDFX1;   //儲位/庫別
                _Entity.TRANS_UDFX3 = _MMIDTLMEntity.TRANS_UDFX3;   //顏色編碼
                _Entity.TRANS_UDFX4 = _MMIDTLMEntity.TRANS_UDFX4;   //尺寸編碼
                _Entity.TRANS_QTY = _MMIDTLMEntity.TRANS_QTY;   //轉入數量
                _Entity.TRANS_RMK = _MMIDTLMEntity.TRANS_RMK;   //備註
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(_MMIDTLMEntity.ZADD_DATE);
                _Entity.UZADD_USER = _MMIDTLMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(_MMIDTLMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = _MMIDTLMEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = _MMIDTLMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = _MMIDTLMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = _MMIDTLMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = _MMIDTLMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = _MMIDTLMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = _MMIDTLMEntity.ZSECURITY_CODE6;

                #region >>> MMIHDTM <<<

                ZZTrace.Debug(ZFILE_NAME, "_Entity.MMI_NO=" + _Entity.MMI_NO);
                // The MMIHDTM fields are refreshed from the MMI_NO just read from the row. A
                // missing or unverified MMIHDTM row leaves those fields as they are and adds no
                // error.
                if (!Util.IsNullOrEmpty(_Entity.MMI_NO))
                {
                    this.objRetrieveEntity = new CriteriaRetrieve(typeof(MMIHDTMEntity));
                    this.objRetrieveEntity.Top = 1;
                    this.objCondition = this.objRetrieveEntity.NewCondition();
                    this.objCondition.Equals("MMI_NO", _Entity.MMI_NO);
                    _DataPermission.TABLE_NAME = "MMIHDTM";
                    _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                    this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "MMIHDTM" + this.objEntityContainer.Count);

                    if (this.objEntityContainer.Count > 0)
                    {
                        MMIHDTMEntity objEntity = (MMIHDTMEntity)this.objEntityContainer[0];
                        if (objEntity.Verified)
                        {
                            _Entity.MMI_NO = objEntity.MMI_NO;
                            _Entity.COMP_CODE = objEntity.COMP_CODE;//費用中心
                            _Entity.TRANS_CODE = objEntity.TRANS_CODE;  //異動類別
                            _Entity.TRANS_DATE = objEntity.TRANS_DATE;  //異動日期
                            _Entity.WH_CODE = objEntity.WH_CODE;    //庫別

                        }
                        else
                        {
                            //--未抓到資料
                        }
                    }
                    else
                    {
                        //--沒撈到資料,但也沒報錯
                    }
                }

                #endregion

                #region >>> 料號 <<<

                ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                // Only the item names are refreshed here. UOM_CODE keeps the value stored on the
                // MMIDTLM row.
                if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
                {
                    this.objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                    this.objRetrieveEntity.Top = 1;
                    this.objCondition = this.objRetrieveEntity.NewCondition();
                    this.objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                    _DataPermission.TABLE_NAME = "PARTBLM";
                    _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                    this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + this.objEntityContainer.Count);

                    if (this.objEntityContainer.Count > 0)
                    {
                        PARTBLMEntity objEntity = (PARTBLMEntity)this.objEntityContainer[0];
                        if (objEntity.Verified)
                        {
                            _Entity.ITEM_NO = objEntity.ITEM_NO;  //料號
                            _Entity.ITEM_NAME01 = objEntity.ITEM_NAME01; //品名
                            _Entity.ITEM_NAME02 = objEntity.ITEM_NAME02; //品名02
                        }
                        else
                        {
                            //--未抓到資料
                        }
                    }
                    else
                    {
                        //--沒撈到資料,但也沒報錯
                    }
                }

                #endregion
                // Verified status is set only on this path, where a row was found, and on the
                // empty-result CANCEL path above.
                _Entity.DATA_STATUS_CODE = "Verified";
            }

            return _Entity;
        }

        #endregion

        #region >>> AddNew 新增 <<<

        /// <summary>
        /// 新增
        /// </summary>
        public UID02813BE AddNew(UID02813BE _Entity)
        {
            // Without ADDNEW right, AddNew returns before any validation or key generation.
            if (!_DocsPermission.AccessRight("UID02813B", ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02813B", "NotAddnewRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "ADDNEW";
            // Validation errors stop the insert here, before a serial is taken from ZZHDKeyLib, so
            // a rejected entity does not reach getSerial.
            _Entity = this.Verify(_Entity);
            if (_Entity.Exceptions.Count > 0) { return _Entity; }

            MMIDTLMEntity oMMIDTLMEntity = new MMIDTLMEntity();

            // The key helper is linked to the entity's MMI_NO and asked for the next MMIDTLM
            // serial. DT_NO becomes the new MMI_DT and LAST_NO the new SERIAL_NO, so any MMI_DT or
            // SERIAL_NO the caller sent is replaced.
            ZZHDKeyLib zHDKeyLib = new ZZHDKeyLib();
            zHDKeyLib.Trans = this.Trans;
            zHDKeyLib.LNK_COLUMN("MMI_NO", _Entity.MMI_NO);     //主表:其他進貨單號                
            zHDKeyLib.LNK_COLUMN_VALUE = _Entity.MMI_NO;
            zHDKeyLib.PREFIX_CODE = "UID02813B";
            zHDKeyLib.getSerial("MMIDTLM");

            int ID_COUNT = zHDKeyLib.LAST_NO;

            _Entity.MMI_DT = zHDKeyLib.DT_NO;
            oMMIDTLMEntity.MMI_DT = _Entity.MMI_DT;
            // The generated key is looked up first. If a row with that MMI_DT is already Verified,
            // AddNew reports DataExist and saves nothing.
            this.Trans.RetrieveEntity(oMMIDTLMEntity);

            if (oMMIDTLMEntity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataExist", _Entity.MMI_DT));
                return _Entity;
            }
            else
            {
                oMMIDTLMEntity.ZADD_DATE = System.DateTime.Now;
                oMMIDTLMEntity.ZADD_USER = ZZLOGON_ID;
                // TABLE_NAME is reset to MMIDTLM and the rights reloaded, because Verify left it
                // on a lookup table. The security codes written onto the new row come from this
                // reload.
                this._DataPermission.TABLE_NAME = "MMIDTLM";
                this._DataPermission.DataAccessRight();
                oMMIDTLMEntity.ZSECURITY_CODE1 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
                oMMIDTLMEntity.ZSECURITY_CODE2 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
                oMMIDTLMEntity.ZSECURITY_CODE3 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
                oMMIDTLMEntity.ZSECURITY_CODE4 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
                oMMIDTLMEntity.ZSECURITY_CODE5 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
                oMMIDTLMEntity.ZSECURITY_CODE6 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
                oMMIDTLMEntity.ZSECURITY_RIGHT = this._DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
                // The audit and security values set on the new row are echoed into the returned
                // entity so the form can show them without reading the row again.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(oMMIDTLMEntity.ZADD_DATE);
                _Entity.UZADD_USER = oMMIDTLMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(oMMIDTLMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = oMMIDTLMEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = oMMIDTLMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = oMMIDTLMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = oMMIDTLMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = oMMIDTLMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = oMMIDTLMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = oMMIDTLMEntity.ZSECURITY_CODE6;

                // Caller fields are copied after the audit fields. SERIAL_NO is copied here and
                // then replaced with the generated number just below.
                oMMIDTLMEntity.MMI_NO = _Entity.MMI_NO;
                oMMIDTLMEntity.MMI_DT = _Entity.MMI_DT;
                oMMIDTLMEntity.SERIAL_NO = _Entity.SERIAL_NO;
                oMMIDTLMEntity.ITEM_NO = _Entity.ITEM_NO;
                oMMIDTLMEntity.UOM_CODE = _Entity.UOM_CODE;
                oMMIDTLMEntity.TRANS_UDFX1 = _Entity.TRANS_UDFX1;
                oMMIDTLMEntity.TRANS_UDFX3 = _Entity.TRANS_UDFX3;
                oMMIDTLMEntity.TRANS_UDFX4 = _Entity.TRANS_UDFX4;
                oMMIDTLMEntity.TRANS_QTY = _Entity.TRANS_QTY;
                oMMIDTLMEntity.TRANS_RMK = _Entity.TRANS_RMK;

                //取得自動編號並塞進原有欄位
                oMMIDTLMEntity.SERIAL_NO = ID_COUNT;
                _Entity.SERIAL_NO = ID_COUNT;

                // The row is written before the MMIHDTM and PARTBLM refreshes below. Those
                // refreshes change only the returned entity, not the stored row.
                this.Trans.SaveChanges(oMMIDTLMEntity);
            }

            #region >>> MMIHDTM <<<

            ZZTrace.Debug(ZFILE_NAME, "_Entity.MMI_NO=" + _Entity.MMI_NO);
            // After the save, the MMIHDTM fields on the entity are refreshed, as in Default. A
            // missing or unverified MMIHDTM row adds no error at this point.
            if (!Util.IsNullOrEmpty(_Entity.MMI_NO))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(MMIHDTMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("MMI_NO", _Entity.MMI_NO);
                _DataPermission.TABLE_NAME = "MMIHDTM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "MMIHDTM" + this.objEntityContainer.Count);

                if (this.objEntityContainer.Count > 0)
                {
                    MMIHDTMEntity objEntity = (MMIHDTMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.MMI_NO = objEntity.MMI_NO;
                        _Entity.COMP_CODE = objEntity.COMP_CODE;//費用中心
                        _Entity.TRANS_CODE = objEntity.TRANS_CODE;  //異動類別
                        _Entity.TRANS_DATE = objEntity.TRANS_DATE;  //異動日期
                        _Entity.WH_CODE = objEntity.WH_CODE;    //庫別
                    }
                    else
                    {
                        //--未抓到資料
                    }
                }
                else
                {
                    //--沒撈到資料,但也沒報錯
                }
            }

            #endregion

            #region >>> 料號 <<<

            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            // Item names are refreshed for display only, using the ITEM_NO that Verify already
            // normalised.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                this.objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                this.objRetrieveEntity.Top = 1;
                this.objCondition = this.objRetrieveEntity.NewCondition();
                this.objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + this.objEntityContainer.Count);

                if (this.objEntityContainer.Count > 0)
                {
                    PARTBLMEntity objEntity = (PARTBLMEntity)this.objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.ITEM_NO = objEntity.ITEM_NO;  //料號
                        _Entity.ITEM_NAME01 = objEntity.ITEM_NAME01; //品名
                        _Entity.ITEM_NAME02 = objEntity.ITEM_NAME02; //品名02
                    }
                    else
                    {
                        //--未抓到資料
                    }
                }
                else
                {
                    //--沒撈到資料,但也沒報錯
                }
            }

            #endregion

            // Verified is set on every path that reaches here, which is only after the row was
            // saved. The DataExist path returns earlier.
            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }

        #endregion

        #region >>> Update 修改 <<<

        /// <summary>
        /// 修改
        /// </summary>
        public UID02813BE Update(UID02813BE _Entity)
        {
            // Without UPDATE right, Update returns before any validation.
            if (!_DocsPermission.AccessRight("UID02813B", ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02813B", "NotUpdateRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "UPDATE";
            // An empty MMI_DT adds an error, but Verify still runs, so the caller gets every
            // problem in one reply. Any error then stops the update.
            if (_Entity.MMI_DT == "") _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataMiss", ""));
            _Entity = this.Verify(_Entity);
            if (_Entity.Exceptions.Count > 0) { return _Entity; }

            // The existing row is found by MMI_DT alone, filtered by UpdateCondition, so a row
            // outside the user's update rights is not found. Both a null result and an unverified
            // row report DataNotFd.
            this.objRetrieveEntity = new CriteriaRetrieve(typeof(MMIDTLMEntity));
            this.objCondition = this.objRetrieveEntity.NewCondition();
            this.objCondition.Equals("MMI_DT", _Entity.MMI_DT);

            _DataPermission.UpdateCondition(this.objCondition);//設定limit only可存取
            EntityObject oEntity = this.Trans.RetrieveEntity(this.objRetrieveEntity);
            if (oEntity != null)
            {
                MMIDTLMEntity oMMIDTLMEntity = (MMIDTLMEntity)oEntity;
                if (oMMIDTLMEntity.Verified)
                {
                    // Only the change stamp is updated. ZADD_DATE, ZADD_USER and the security
                    // codes keep their stored values and are echoed back further down.
                    oMMIDTLMEntity.ZCHG_DATE = System.DateTime.Now;
                    oMMIDTLMEntity.ZCHG_USER = ZZLOGON_ID;

                    // Every editable field, SERIAL_NO included, is taken as sent by the caller. No
                    // new serial is generated on update.
                    oMMIDTLMEntity.MMI_NO = _Entity.MMI_NO;
                    oMMIDTLMEntity.MMI_DT = _Entity.MMI_DT;
                    oMMIDTLMEntity.SERIAL_NO = _Entity.SERIAL_NO;
                    oMMIDTLMEntity.ITEM_NO = _Entity.ITEM_NO;
                    oMMIDTLMEntity.UOM_CODE = _Entity.UOM_CODE;
                    oMMIDTLMEntity.TRANS_UDFX1 = _Entity.TRANS_UDFX1;
                    oMMIDTLMEntity.TRANS_UDFX3 = _Entity.TRANS_UDFX3;
                    oMMIDTLMEntity.TRANS_UDFX4 = _Entity.TRANS_UDFX4;
                    oMMIDTLMEntity.TRANS_QTY = _Entity.TRANS_QTY;
                    oMMIDTLMEntity.TRANS_RMK = _Entity.TRANS_RMK;

                    // The row is saved before the display refreshes, so a failed MMIHDTM or
                    // PARTBLM lookup afterwards does not undo the update.
                    this.Trans.SaveChanges(oMMIDTLMEntity);

                    #region >>> MMIHDTM <<<

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.MMI_NO=" + _Entity.MMI_NO);
                    if (!Util.IsNullOrEmpty(_Entity.MMI_NO))
                    {
                        this.objRetrieveEntity = new CriteriaRetrieve(typeof(MMIHDTMEntity));
                        this.objRetrieveEntity.Top = 1;
                        this.objCondition = this.objRetrieveEntity.NewCondition();
                        this.objCondition.Equals("MMI_NO", _Entity.MMI_NO);
                        _DataPermission.TABLE_NAME = "MMIHDTM";
                        _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                        this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "MMIHDTM" + this.objEntityContainer.Count);

                        if (this.objEntityContainer.Count > 0)
                        {
                            MMIHDTMEntity objEntity = (MMIHDTMEntity)this.objEntityContainer[0];
                            if (objEntity.Verified)
                            {
                                _Entity.MMI_NO = objEntity.MMI_NO;
                                _Entity.COMP_CODE = objEntity.COMP_CODE;//費用中心
                                _Entity.TRANS_CODE = objEntity.TRANS_CODE;  //異動類別
                                _Entity.TRANS_DATE = objEntity.TRANS_DATE;  //異動日期
                                _Entity.WH_CODE = objEntity.WH_CODE;    //庫別


                            }
                            else
                            {
                                //--未抓到資料
                            }
                        }
                        else
                        {
                            //--沒撈到資料,但也沒報錯
                        }
                    }

                    #endregion

                    #region >>> 料號 <<<

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
                    {
                        this.objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                        this.objRetrieveEntity.Top = 1;
                        this.objCondition = this.objRetrieveEntity.NewCondition();
                        this.objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                        _DataPermission.TABLE_NAME = "PARTBLM";
                        _DataPermission.AccessCondition(objCondition);  //--#25880資料的存取權限

                        this.objEntityContainer = this.Trans.RetrieveEntitys(this.objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + this.objEntityContainer.Count);

                        if (this.objEntityContainer.Count > 0)
                        {
                            PARTBLMEntity objEntity = (PARTBLMEntity)this.objEntityContainer[0];
                            if (objEntity.Verified)
                            {
                                _Entity.ITEM_NO = objEntity.ITEM_NO;  //料號
                                _Entity.ITEM_NAME01 = objEntity.ITEM_NAME01; //品名
                                _Entity.ITEM_NAME02 = objEntity.ITEM_NAME02; //品名02
                            }
                            else
                            {
                                //--未抓到資料
                            }
                        }
                        else
                        {
                            //--沒撈到資料,但也沒報錯
                        }
                    }

                    #endregion

                    // Audit and security values come from the stored row, which shows the new
                    // change stamp together with the original add stamp.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(oMMIDTLMEntity.ZADD_DATE);
                    _Entity.UZADD_USER = oMMIDTLMEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(oMMIDTLMEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = oMMIDTLMEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = oMMIDTLMEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = oMMIDTLMEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = oMMIDTLMEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = oMMIDTLMEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = oMMIDTLMEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = oMMIDTLMEntity.ZSECURITY_CODE6;
                    // Verified is set only when the row was found, verified and saved.
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataNotFd", ""));
            }
            return _Entity;
        }

        #endregion

        #region >>> Delete 删除 <<<

        /// <summary>
        /// 删除
        /// </summary>
        public UID02813BE Delete(UID02813BE _Entity)
        {
            // Without DELETE right, Delete returns at once.
            if (!_DocsPermission.AccessRight("UID02813B", ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02813B", "NotDeleteRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "DELETE";
            // Delete needs MMI_DT and runs no Verify, so the other fields on the entity are not
            // checked and are not used to pick the row.
            if (_Entity.MMI_DT == "")
            {
                _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataMiss", ""));
                return _Entity;
            }

            this.objRetrieveEntity = new CriteriaRetrieve(typeof(MMIDTLMEntity));
            this.objCondition = this.objRetrieveEntity.NewCondition();
            this.objCondition.Equals("MMI_DT", _Entity.MMI_DT);

            // DeleteCondition adds the user's delete limits, so a row outside them is reported as
            // DataNotFd, the same as a row that does not exist.
            _DataPermission.DeleteCondition(this.objCondition);//設定limit only可存取
            EntityObject oEntity = this.Trans.RetrieveEntity(this.objRetrieveEntity);
            if (oEntity != null)
            {
                if (oEntity.Verified)
                {
                    // The row is removed with no check against MMIHDTM. On success the entity
                    // comes back without errors and with its DATA_STATUS_CODE left as it was.
                    this.Trans.DeleteEntity(oEntity);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("MMI_DT", "DataNotFd", ""));
            }


            return _Entity;
        }

        #endregion

        #region >>> UserDefine 自定义功能 <<<

        /// <summary>
        /// 自定义功能
        /// </summary>
        public UID02813BE UserDefine(XEventArgs objEventArgs, UID02813BE _Entity)
        {

            // The custom-action entry point takes no action and returns the entity unchanged,
            // whatever the event.
            return _Entity;
        }

        #endregion

    }
}
