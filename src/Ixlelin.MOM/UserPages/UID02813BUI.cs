/*
 * Drives the UID02813B page by connecting a view object, which reads the HTTP request and renders
 * HTML, to a model object, which does the data work. OnInit must run first because it copies
 * DbName, logon ID and status from the view. Process then opens a writeable StreamContext, shares
 * it with the model and runs the base processing inside a try block that rolls back and records
 * any exception. Each action handler sends the view's entity to the model and gets back an entity
 * with an Exceptions list. Only when that list is empty does the handler commit (except OnUserDef)
 * and put the result into the view. The exceptions are always copied to the view.
 */
using System;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework;
using Ixlelin.UserPanel;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel {
    public class UID02813BUI : BaseAction {

        /// <summary>
        /// Tag passed to every ZZTrace call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02813BC";
        private const string IXLELIN_EDITION = "MIN";

        #region " Objects "

        /// <summary>
        /// One instance per page object; OnRetrieve and OnUserDef write into it before handing it
        /// to the model, so values from one call stay until overwritten.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02813BM _UID02813BM = new UID02813BM();

        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        /// <summary>
        /// OnInit replaces this with the view's panel, so ACTIVETAB's VIEW_STATUS write reaches the
        /// view only after OnInit.
        /// </summary>
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();

        private ZZCaptions _Captions = new ZZCaptions();

        #endregion

        private UID02813BV _UID02813BV = new UID02813BV();

        public UID02813BUI() {
        }

        /// <summary>
        /// cDefined_Code picks how the lookup arguments or key are prepared. Any other code, such
        /// as "NEXT" from OnDelete, skips straight to the shared retrieve.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code) {

            _XEventArgs.UDEF_CODE = cDefined_Code;

            UID02813BE oEntity = _UID02813BV.Entity;

            #region " IXLELIN_EDITION='MIN' "
            // Three cases keyed on ZZWebOption: a named column, the ZZLOOKUP_ANY_COLUMN marker, or
            // empty.
            if (cDefined_Code == "LOOKUP") {
                if (_UID02813BV.ZZWebOption != "") {
                    // The single column is passed through as given, and both the lookup text and
                    // the column are saved in ZZPanels so ACTIVETAB can restore them.
                    if (_UID02813BV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN") {
                        //--Single Column
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02813BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02813BV.ZZWebOption;
                        _UID02813BV.ZZPanels["UID02813B", "lookup"] = _UID02813BV.ZZLookup;
                        _UID02813BV.ZZPanels["UID02813B", "column"] = _UID02813BV.ZZWebOption;
                    }
                    else {
                        //--All Column
                        string cColumn_Name = "";

                        // Builds a list with a leading separator, e.g. the first two steps give
                        // ";MMIDTLM.MMI_NO;MMIDTLM.MMI_DT". The panel stores the marker, not this
                        // list, so a restored lookup rebuilds it.
                        cColumn_Name += ";" + "MMIDTLM.MMI_NO";
                        cColumn_Name += ";" + "MMIDTLM.MMI_DT";
                        cColumn_Name += ";" + "MMIDTLM.ITEM_NO";
                        cColumn_Name += ";" + "MMIDTLM.UOM_CODE";
                        cColumn_Name += ";" + "MMIDTLM.TRANS_UDFX1";
                        cColumn_Name += ";" + "MMIDTLM.TRANS_UDFX3";
                        cColumn_Name += ";" + "MMIDTLM.TRANS_UDFX4";
                        cColumn_Name += ";" + "MMIDTLM.TRANS_RMK";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02813BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumn_Name;
                        _UID02813BV.ZZPanels["UID02813B", "lookup"] = _UID02813BV.ZZLookup;
                        _UID02813BV.ZZPanels["UID02813B", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else {
                    //--No Option
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02813BV.ZZLookup;
                    // With no option the search column defaults to MMI_DT, and the empty option is
                    // what gets saved to the panel.
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "MMI_DT";
                    _UID02813BV.ZZPanels["UID02813B", "lookup"] = _UID02813BV.ZZLookup;
                    _UID02813BV.ZZPanels["UID02813B", "column"] = _UID02813BV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP") {
                //--Restore PK

                Framework.Util.Spliter oSpliter = new Framework.Util.Spliter(_UID02813BV.ZZEventOpts);
                // ZZEventOpts is read as '|'-separated pairs split on '=', Base64-decoded,
                // matching the PK_DATA format; only MMI_DT is taken from it.
                oSpliter.Separator = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();
                oEntity.MMI_DT = oSpliter["MMI_DT"];
            }
            else if (cDefined_Code == "ACTIVETAB") {
                // Restores the lookup text, column and stage saved under this screen's panel when
                // its tab is activated again.
                _UID02813BV.ZZLookup = _UID02813BV.ZZPanels["UID02813B", "lookup"];
                _UID02813BV.ZZWebOption = _UID02813BV.ZZPanels["UID02813B", "column"];
                _UID02813BV.ZZEventStage = _UID02813BV.ZZPanels["UID02813B", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02813BV.ZZPanels.getVContexts("UID02813B", "view_status");

                oEntity.MMI_NO = _UID02813BV.ZZPanels["UID02813A", "XMMI_NO"];

            }

            // Runs for every code, so each retrieve carries the MMI_NO stored under panel
            // UID02813A.
            oEntity.MMI_NO = _UID02813BV.ZZPanels["UID02813A", "XMMI_NO"];
            #endregion

            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // The model receives both the prepared event arguments and the entity, and returns the
            // entity whose status and exceptions decide what follows.
            UID02813BE oUID02813B = _UID02813BM.Retrieves(_XEventArgs, oEntity);

            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02813B.DATA_STATUS_CODE);
            foreach (Dot.StreamObject.LogisticException oLgsException in oUID02813B.Exceptions) {
                Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLgsException.Name + " - " + oLgsException.Logistic + " - " + oLgsException.Refx);
            }
            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02813B.Exceptions.Count);
            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, oUID02813B.MMI_DT);

            if (cDefined_Code == "LOOKUP") {
                // The view's entity and status codes change only for a "Verified" result;
                // otherwise the view keeps its previous entity.
                if (oUID02813B.DATA_STATUS_CODE == "Verified") {
                    _UID02813BV.Entity = oUID02813B;
                    _UID02813BV.ZZVIEW_STATUS_CODE = _UID02813BV.ZZEventStatus;
                    _UID02813BV.ZZVIEW_STAGEU_CODE = _UID02813BV.ZZEventStage;
                }
            }
            else {
                if (oUID02813B.DATA_STATUS_CODE == "Verified") {
                    _UID02813BV.Entity = oUID02813B;
                    _UID02813BV.ZZVIEW_STATUS_CODE = _UID02813BV.ZZEventStatus;
                    _UID02813BV.ZZVIEW_STAGEU_CODE = _UID02813BV.ZZEventStage;
                }
            }
            // Exceptions are copied even on failure so the view can show them.
            _UID02813BV.Exceptions = oUID02813B.Exceptions;
        }

        public override void OnDefault() {
            // Commit happens before the view is updated, and only when the model reported no
            // exceptions.
            UID02813BE oUID02813B = _UID02813BM.Default(_UID02813BV.Entity);

            if (oUID02813B.Exceptions.Count == 0) {
                Trans.Commit();
                _UID02813BV.Entity = oUID02813B;
                _UID02813BV.ZZVIEW_STATUS_CODE = _UID02813BV.ZZEventStatus;
                _UID02813BV.ZZVIEW_STAGEU_CODE = _UID02813BV.ZZEventStage;
            }

            _UID02813BV.Exceptions = oUID02813B.Exceptions;
        }
        public override void OnUpdate() {
            // Same commit rule as OnDefault; the traces list each exception's name, text and
            // reference before the check.
            UID02813BE oUID02813B = _UID02813BM.Update(_UID02813BV.Entity);

            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02813B.DATA_STATUS_CODE);
            foreach (Dot.StreamObject.LogisticException oLgsException in oUID02813B.Exceptions) {
                Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLgsException.Name + " - " + oLgsException.Logistic + " - " + oLgsException.Refx);
            }
            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02813B.Exceptions.Count);
            if (oUID02813B.Exceptions.Count == 0) {
                Trans.Commit();
                _UID02813BV.Entity = oUID02813B;
                _UID02813BV.ZZVIEW_STATUS_CODE = _UID02813BV.ZZEventStatus;
                _UID02813BV.ZZVIEW_STAGEU_CODE = _UID02813BV.ZZEventStage;

            }

            _UID02813BV.Exceptions = oUID02813B.Exceptions;
        }
        public override void OnAddNew() {
            // Same pattern: commit and update the view only on an empty exception list.
            UID02813BE oUID02813B = _UID02813BM.AddNew(_UID02813BV.Entity);

            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02813B.DATA_STATUS_CODE);
            foreach (Dot.StreamObject.LogisticException oLgsException in oUID02813B.Exceptions) {
                Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLgsException.Name + " - " + oLgsException.Logistic + " - " + oLgsException.Refx);
            }
            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02813B.Exceptions.Count);


            if (oUID02813B.Exceptions.Count == 0) {
                Trans.Commit();
                _UID02813BV.Entity = oUID02813B;
                _UID02813BV.ZZVIEW_STATUS_CODE = _UID02813BV.ZZEventStatus;
                _UID02813BV.ZZVIEW_STAGEU_CODE = _UID02813BV.ZZEventStage;
            }

            _UID02813BV.Exceptions = oUID02813B.Exceptions;
        }
        public override void OnDelete() {
            UID02813BE oUID02813B = _UID02813BM.Delete(_UID02813BV.Entity);

            if (oUID02813B.Exceptions.Count == 0) {
                Trans.Commit();
                // After a committed delete, the view is refilled by retrieving with code "NEXT".
                // That retrieve sets the view's exceptions, which the delete's list then replaces.
                OnRetrieve("NEXT");
                _UID02813BV.ZZVIEW_STATUS_CODE = _UID02813BV.ZZEventStatus;
                _UID02813BV.ZZVIEW_STAGEU_CODE = _UID02813BV.ZZEventStage;
            }

            _UID02813BV.Exceptions = oUID02813B.Exceptions;
        }

        public override void OnUserDef(string cAction_Code, string cDefined_Code) {
            // Marks the event with the action, the code, the view's current status and this screen
            // as sender. The handler itself issues no commit.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02813BV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02813B";
            UID02813BE oUID02813B = _UID02813BM.UserDefine(_XEventArgs, _UID02813BV.Entity);
            if (oUID02813B.Exceptions.Count == 0) {
                _UID02813BV.Entity = oUID02813B;
                _UID02813BV.ZZVIEW_STATUS_CODE = _UID02813BV.ZZEventStatus;
                _UID02813BV.ZZVIEW_STAGEU_CODE = _UID02813BV.ZZEventStage;
                Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02813BV.Exceptions = oUID02813B.Exceptions;
        }

        #region " Process "

        /// <summary>
        /// DbName comes from OnInit, so this must run after it. The model must get Trans and
        /// ZZLiveBlock before Initialize and base.Process.
        /// </summary>
        public override void Process() {
            try {
                Trans = new Dot.StreamObject.StreamContext(DbName);
                Trans.Writeable = true;
                _UID02813BM.Trans = Trans;
                _UID02813BM.ZZLiveBlock = _UID02813BV.ZZLiveBlock;
                _UID02813BM.Initialize();
                base.Process();
                Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (Dot.StreamObject.LogisticException ex) {
                // A LogisticException is kept as thrown; other exceptions are wrapped with sender
                // "UID02813B" and their message.
                _UID02813BV.Exceptions.Add(ex);
                Dot.StreamObject.ZZTrace.Error(ZFILE_NAME, ex);
                try {
                    // Rollback has its own try so a failed rollback is only traced and the
                    // original error stays in the view.
                    Trans.RollBack();
                }
                catch (Exception ex2) {
                    Dot.StreamObject.ZZTrace.Error(ZFILE_NAME, ex2);
                }
            }
            catch (Exception ex1) {
                _UID02813BV.Exceptions.Add(new Dot.StreamObject.LogisticException("UID02813B", ex1.Message, ""));
                Dot.StreamObject.ZZTrace.Error(ZFILE_NAME, ex1);
                try {
                    Trans.RollBack();
                }
                catch (Exception ex2) {
                    Dot.StreamObject.ZZTrace.Error(ZFILE_NAME, ex2);
                }
            }
            finally {
                // Runs on success and failure, so the context is closed after every request.
                Trans.Close();
                Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        #endregion


        public override void OnInit(HttpContext objHttpContext) {
            // Must run first: the lines after it read values the view fills from the HttpContext,
            // and setValue comes last.
            _UID02813BV.OnInit(objHttpContext);
            oWebWxfPanel = _UID02813BV.ZZWebCellsPanel;
            DbName = _UID02813BV.DbName;
            ZZEventArgs = _UID02813BV.ZZEventArgs;
            ZZVIEW_STATUS_CODE = _UID02813BV.ZZVIEW_STATUS_CODE;
            _UID02813BM.ZZLOGON_ID = _UID02813BV.ZZLOGON_ID;
            _UID02813BV.setValue();
        }

        public override void Render(HtmlTextWriter objTextWriter) {
            // Values are pulled from the view's state before it writes its HTML.
            _UID02813BV.getValue();
            _UID02813BV.Render(objTextWriter);
        }


    }

}
