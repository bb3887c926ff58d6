/*
 * Builds and drives one data-entry page with a paged grid for the UID02813B screen, moving one
 * UID02813BE record between the entity and a set of web controls. OnInit goes first. It reads the
 * request status into _STATUS_DATA, opens the StreamContext that every helper shares, and builds
 * the fixed controls. It then adds the database-defined custom fields and, when the logon has
 * access, the security and audit captions, before registering form, lookup and grid with the
 * Window. setValue copies control text into the entity and getValue copies it back. Render builds
 * the toolbars, pushes view status and stage outward, filters and processes the grid, and writes
 * the page.
 */
using System;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;

using System.IO;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
/// <summary>
/// Holds all page state in instance fields, so one instance serves one request: OnInit fills the
/// fields, setValue and getValue move data through them, and Render reads them to produce output.
/// </summary>
public class UID02813BV
{
    /// <summary>
    /// Tag passed to ZZTrace so trace lines from this page can be told apart.
    /// </summary>
    private const string ZFILE_NAME = "UID02813BV";
    /// <summary>
    /// Edition value handed to the grid panel through ZZMUKI_EDITION in OnInit.
    /// </summary>
    private const string IXLELIN_EDITION = "MIN";

    /// <summary>
    /// The record shared by setValue, getValue and Render; Render reads its DATA_STATUS_CODE for
    /// the toolbars and its PK_DATA for the grid pointer, and callers can swap it through the
    /// Entity property.
    /// </summary>
    private UID02813BE _UID02813BEntity = new UID02813BE();

    private String _ATVT_CODE = "";
    private XForm oXForm;

    /// <summary>
    /// Screen key used for captions, panels, permissions, custom fields and dependencies; OnInit
    /// assigns the same value again before anything reads it.
    /// </summary>
    private String UID_CODE = "UID02813B";
    private String _DbName = "";
    /// <summary>
    /// Created in OnInit from DbName and handed to every helper that touches the database; it is
    /// null until OnInit runs, so Render depends on OnInit having been called.
    /// </summary>
    private StreamContext Trans;


    /// <summary>
    /// Replaced in OnInit by the panels built by dbTab, so this initial instance only matters if
    /// getValue or the ZZPanels property is used before OnInit.
    /// </summary>
    private WebPanels objWebPanels = new WebPanels();
    private XEventArgs objXEventArgs = new XEventArgs();
    private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
    /// <summary>
    /// Keyed string status of the window, loaded from the HttpContext in OnInit; setValue checks
    /// its "IsPostBack" entry and Render writes the view status and stage back before handing it to
    /// the window.
    /// </summary>
    private XStatus _STATUS_DATA = new XStatus();
    /// <summary>
    /// Quick-search box whose Text, together with _WebOption.Text, decides in Render whether the
    /// grid gets a search filter.
    /// </summary>
    private WebLookup _WebLookup = new WebLookup();
    /// <summary>
    /// Column chooser for the quick search; OnInit fills its entries and Render reads the chosen
    /// entry from Text.
    /// </summary>
    private WebOption _WebOption = new WebOption();
    private Window oWindow = new Window();
    private WebBTNS objWebBTNS = new WebBTNS();

    private String _DATA_STATUS_CODE = "NONE";

    private String _LOGON_LANG = "";
    private String _ZZLiveBlock = "";
    private String _ZZEventOpts = "";
    private String _ZZVIEW_STATUS_CODE = "";
    private String _ZZVIEW_STAGEU_CODE = "";
    private String _ZZEventStatus = "";
    private String _ZZEventStage = "";
    private String _ZZEventArgs = "";
    private String _ZZLOGON_ID = "";
    /// <summary>
    /// Callers can add errors here before Render, which hands this same list to the window.
    /// </summary>
    public List<LogisticException> Exceptions = new List<LogisticException>();

    private XConvert _Convert = new XConvert();
    private ZZCaptions _Captions = new ZZCaptions();
    /// <summary>
    /// Paged grid of rows; it is configured and initialised in OnInit, then filtered and processed
    /// in Render.
    /// </summary>
    private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
    
    #region Controls
    /// <summary>
    /// These captions reach the form only through AuthObject inside the access check in OnInit, yet
    /// getValue fills their text either way.
    /// </summary>
    private WebCaption objMMIDTLM_USECURITY_CODE1 = new WebCaption();
    private WebCaption objMMIDTLM_USECURITY_CODE2 = new WebCaption();
    private WebCaption objMMIDTLM_USECURITY_CODE3 = new WebCaption();
    private WebCaption objMMIDTLM_USECURITY_CODE4 = new WebCaption();
    private WebCaption objMMIDTLM_USECURITY_CODE5 = new WebCaption();
    private WebCaption objMMIDTLM_USECURITY_CODE6 = new WebCaption();
    private WebCaption objMMIDTLM_UZADD_DATE = new WebCaption();
    private WebCaption objMMIDTLM_UZADD_USER = new WebCaption();
    private WebCaption objMMIDTLM_UZCHG_DATE = new WebCaption();
    private WebCaption objMMIDTLM_UZCHG_USER = new WebCaption();
    private WebCaption objMMIDTLM_USECURITY_RIGHT = new WebCaption();
    private WebCaption objMMIDTLM_USTAGE_CODE = new WebCaption();
    /// <summary>
    /// Hidden box added in OnInit with Index 102002.
    /// </summary>
    private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
    /// <summary>
    /// Caption that always shows the fixed screen code; OnInit adds it outside the access check.
    /// </summary>
    private WebCaption objMMIDTLM_XUID_CODE = new WebCaption();
    /// <summary>
    /// Custom-field components built in OnInit, each kept here as well as added to the form.
    /// </summary>
    List<AComponent> _ZZCDFElect = new List<AComponent>();

    /// <summary>
    /// Text boxes that have a matching WebBrowser field get it attached as their Browser in OnInit.
    /// </summary>
    private WebTextBox objMMIDTLM_MMI_NO = new WebTextBox();
    private WebBrowser objMMIDTLM_MMI_NOBrw = new WebBrowser();
    private WebTextBox objMMIDTLM_MMI_DT = new WebTextBox();
    private WebTextBox objVARIABLE_COMP_CODE = new WebTextBox();
    private WebDigitBox objMMIDTLM_SERIAL_NO = new WebDigitBox();
    private WebTextBox objVARIABLE_TRANS_CODE = new WebTextBox();
    private WebTextBox objVARIABLE_WH_CODE = new WebTextBox();
    private WebDateBox objVARIABLE_TRANS_DATE = new WebDateBox();
    private WebTextBox objMMIDTLM_ITEM_NO = new WebTextBox();
    private WebBrowser objMMIDTLM_ITEM_NOBrw = new WebBrowser();
    private WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
    private WebTextBox objMMIDTLM_UOM_CODE = new WebTextBox();
    private WebBrowser objMMIDTLM_UOM_CODEBrw = new WebBrowser();
    private WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
    private WebTextBox objMMIDTLM_TRANS_UDFX1 = new WebTextBox();
    private WebBrowser objMMIDTLM_TRANS_UDFX1Brw = new WebBrowser();
    private WebTextBox objMMIDTLM_TRANS_UDFX3 = new WebTextBox();
    private WebBrowser objMMIDTLM_TRANS_UDFX3Brw = new WebBrowser();
    private WebTextBox objMMIDTLM_TRANS_UDFX4 = new WebTextBox();
    private WebBrowser objMMIDTLM_TRANS_UDFX4Brw = new WebBrowser();
    private WebFloatBox objMMIDTLM_TRANS_QTY = new WebFloatBox();
    private WebMemoBox objMMIDTLM_TRANS_RMK = new WebMemoBox();
    #endregion

    /// <summary>
    /// Does nothing; all setup waits for OnInit because it needs the HttpContext.
    /// </summary>
    public UID02813BV()
    {
    }

    /// <summary>
    /// Reads each input control and converts its text through _Convert into the entity's typed
    /// properties: SERIAL_NO as int, TRANS_DATE as DateTime, TRANS_QTY as decimal, and the rest as
    /// strings.
    /// </summary>
    public void setValue()
    {
        _UID02813BEntity.MMI_NO = _Convert.ToString(objMMIDTLM_MMI_NO.Text);
        _UID02813BEntity.MMI_DT = _Convert.ToString(objMMIDTLM_MMI_DT.Text);
        // On a first load, where the status has no IsPostBack value, a non-empty request value
        // named lnk_MMIDTLM_MMI_DT replaces the MMI_DT just read from the text box. On a postback
        // the text box value stands.
        if (_STATUS_DATA["IsPostBack"] == "")
        {
            if (ZZGeneral.XRequest("lnk_MMIDTLM_MMI_DT") != "")
            {
                _UID02813BEntity.MMI_DT = ZZGeneral.XRequest("lnk_MMIDTLM_MMI_DT");
            }
        }
        _UID02813BEntity.COMP_CODE = _Convert.ToString(objVARIABLE_COMP_CODE.Text);
        _UID02813BEntity.SERIAL_NO = _Convert.ToInt(objMMIDTLM_SERIAL_NO.Text);
        _UID02813BEntity.TRANS_CODE = _Convert.ToString(objVARIABLE_TRANS_CODE.Text);
        _UID02813BEntity.WH_CODE = _Convert.ToString(objVARIABLE_WH_CODE.Text);
        _UID02813BEntity.TRANS_DATE = _Convert.ToDateTime(objVARIABLE_TRANS_DATE.Text);
        _UID02813BEntity.ITEM_NO = _Convert.ToString(objMMIDTLM_ITEM_NO.Text);
        _UID02813BEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
        _UID02813BEntity.UOM_CODE = _Convert.ToString(objMMIDTLM_UOM_CODE.Text);
        _UID02813BEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
        _UID02813BEntity.TRANS_UDFX1 = _Convert.ToString(objMMIDTLM_TRANS_UDFX1.Text);
        _UID02813BEntity.TRANS_UDFX3 = _Convert.ToString(objMMIDTLM_TRANS_UDFX3.Text);
        _UID02813BEntity.TRANS_UDFX4 = _Convert.ToString(objMMIDTLM_TRANS_UDFX4.Text);
        _UID02813BEntity.TRANS_QTY = _Convert.ToDecimal(objMMIDTLM_TRANS_QTY.Text);
        _UID02813BEntity.TRANS_RMK = _Convert.ToString(objMMIDTLM_TRANS_RMK.Text);
    }
    /// <summary>
    /// Reverse of setValue: formats each entity property into its control through _Convert. The
    /// security and audit captions are assigned directly, apart from USECURITY_RIGHT, which goes
    /// through ToString.
    /// </summary>
    public void getValue()
    {
        // Also records MMI_DT in the shared panels under the pair ("UID02813B", "XMMI_DT"), next
        // to the control value.
        objWebPanels["UID02813B", "XMMI_DT"] = _Convert.ToString(_UID02813BEntity.MMI_DT);
        objMMIDTLM_MMI_NO.Text = _Convert.ToString(_UID02813BEntity.MMI_NO);
        objMMIDTLM_MMI_DT.Text = _Convert.ToString(_UID02813BEntity.MMI_DT);
        objVARIABLE_COMP_CODE.Text = _Convert.ToString(_UID02813BEntity.COMP_CODE);
        objMMIDTLM_SERIAL_NO.Text = _Convert.ToString(_UID02813BEntity.SERIAL_NO);
        objVARIABLE_TRANS_CODE.Text = _Convert.ToString(_UID02813BEntity.TRANS_CODE);
        objVARIABLE_WH_CODE.Text = _Convert.ToString(_UID02813BEntity.WH_CODE);
        objVARIABLE_TRANS_DATE.Text = _Convert.ToString(_UID02813BEntity.TRANS_DATE);
        objMMIDTLM_ITEM_NO.Text = _Convert.ToString(_UID02813BEntity.ITEM_NO);
        objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID02813BEntity.ITEM_NAME01);
        objMMIDTLM_UOM_CODE.Text = _Convert.ToString(_UID02813BEntity.UOM_CODE);
        objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID02813BEntity.ITEM_NAME02);
        objMMIDTLM_TRANS_UDFX1.Text = _Convert.ToString(_UID02813BEntity.TRANS_UDFX1);
        objMMIDTLM_TRANS_UDFX3.Text = _Convert.ToString(_UID02813BEntity.TRANS_UDFX3);
        objMMIDTLM_TRANS_UDFX4.Text = _Convert.ToString(_UID02813BEntity.TRANS_UDFX4);
        objMMIDTLM_TRANS_QTY.Text = _Convert.ToString(_UID02813BEntity.TRANS_QTY);
        objMMIDTLM_TRANS_RMK.Text = _Convert.ToString(_UID02813BEntity.TRANS_RMK);
        objMMIDTLM_USECURITY_CODE1.Text = _UID02813BEntity.USECURITY_CODE1;
        objMMIDTLM_USECURITY_CODE2.Text = _UID02813BEntity.USECURITY_CODE2;
        objMMIDTLM_USECURITY_CODE3.Text = _UID02813BEntity.USECURITY_CODE3;
        objMMIDTLM_USECURITY_CODE4.Text = _UID02813BEntity.USECURITY_CODE4;
        objMMIDTLM_USECURITY_CODE5.Text = _UID02813BEntity.USECURITY_CODE5;
        objMMIDTLM_USECURITY_CODE6.Text = _UID02813BEntity.USECURITY_CODE6;
        objMMIDTLM_USECURITY_RIGHT.Text = _UID02813BEntity.USECURITY_RIGHT.ToString();
        objMMIDTLM_UZADD_DATE.Text = _UID02813BEntity.UZADD_DATE;
        objMMIDTLM_UZADD_USER.Text = _UID02813BEntity.UZADD_USER;
        objMMIDTLM_UZCHG_DATE.Text = _UID02813BEntity.UZCHG_DATE;
        objMMIDTLM_UZCHG_USER.Text = _UID02813BEntity.UZCHG_USER;
    }

    
    /// <summary>
    /// Builds the page in a fixed order. Status and live-block values are read first, then the
    /// StreamContext is created, then every helper gets it. Captions are loaded before any Caption
    /// lookup, and controls are added to the form before the form goes into the window.
    /// oWindow.OnInit comes last, after panels, lookup, form and grid are registered.
    /// </summary>
    public void OnInit(HttpContext objHttpContext)
    {
        UID_CODE = "UID02813B";
        // Overwrites any DbName set through the property; every object created below is given this
        // value.
        DbName = ZZGeneral.DbName();
        _STATUS_DATA.OnInit(objHttpContext);
        // Publishes the screen and query codes into the shared status before other values are read
        // from it.
        _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
        _STATUS_DATA["ZZUSQL_CODE"] = "QID02813B";

        // Copies the event and view values from the status into the properties, where Render and
        // the grid later read them.
        ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
        ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
        LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
        ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
        ZZEventStage = _STATUS_DATA["ZZEventStage"];
        ZZEventArgs = _STATUS_DATA["ZZEventArgs"];

        ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
        ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

        // Must come before the helpers below, since each one is given this StreamContext.
        Trans = new StreamContext(DbName);

        ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
        // Looks up the logon id in the live-block store under ZZLiveBlock. The language falls back
        // to the same store only when the status held no LOGON_LANG.
        XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
        objXLiveManagement.DbName = DbName;
        ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");

        if (LOGON_LANG == "") { LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG"); }

        // The converter used by setValue and getValue is given the live block and StreamContext
        // here, so those methods run after OnInit.
        _Convert.ZZLiveBlock = ZZLiveBlock;
        _Convert.Trans = Trans;

        // Replaces the field's initial ZZCaptions with one bound to DbName before loading.
        _Captions = new ZZCaptions();
        _Captions.DbName = DbName;
        _DocsPermission.Trans = Trans;

        // Builds the panel set for this screen and discards the instance created by the field
        // initializer.
        dbTab objdbTab = new dbTab();

        objdbTab.UID_CODE = UID_CODE;
        objdbTab.Trans = Trans;
        objdbTab.Create();
        objWebPanels = objdbTab.Panels;

        oWindow.AddPanels(objWebPanels);
        oWindow.Trans = Trans;
        oWindow.ZZLiveBlock = ZZLiveBlock;
        oWindow.LOGON_LANG = LOGON_LANG;

        // Used here only to read the ZZLOOKUP_ANY_COLUMN setting, passing "YES" as the second
        // argument.
        ZZSetting _ZZSetting = new ZZSetting();
        _ZZSetting.Trans = Trans;
        
        
        // Loaded before the first Caption call below; the option and control captions all depend
        // on it.
        _Captions.LoadCaption();

        _WebOption.Name = "Txt_Quick_Field";
        _WebOption.STATUS_CODE = "VIEW";
        _WebOption.VIEW_STATUS_CODE = "VIEW";
        // When the setting is true, the any-column entry is added first and the option's
        // STATUS_CODE and VIEW_STAGEU_CODE switch from VIEW to HIDDEN.
        bool _IsAny = _ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
        if (_IsAny) { 
            _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
            _WebOption.STATUS_CODE = "HIDDEN";
            _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
        }

        // One entry per searchable column; the keys are the same eight columns Render joins into
        // _OPT_COL for an any-column search.
        _WebOption.Add("MMIDTLM.MMI_NO", _Captions.Caption(UID_CODE, "lbl_MMI_NO"));
        _WebOption.Add("MMIDTLM.MMI_DT", _Captions.Caption(UID_CODE, "lbl_MMI_DT"));
        _WebOption.Add("MMIDTLM.ITEM_NO", _Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
        _WebOption.Add("MMIDTLM.UOM_CODE", _Captions.Caption(UID_CODE, "lbl_UOM_CODE"));
        _WebOption.Add("MMIDTLM.TRANS_UDFX1", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX1"));
        _WebOption.Add("MMIDTLM.TRANS_UDFX3", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX3"));
        _WebOption.Add("MMIDTLM.TRANS_UDFX4", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX4"));
        _WebOption.Add("MMIDTLM.TRANS_RMK", _Captions.Caption(UID_CODE, "lbl_TRANS_RMK"));

        // The lookup carries the option list with it, and the window receives both through
        // AddLookUp.
        _WebLookup.UGET_CODE = "QDD02813B";
        _WebLookup.Trans = Trans;
        _WebLookup.DbName = DbName;
        _WebLookup.XWebOption = _WebOption;
        oWindow.AddLookUp(_WebLookup);


        // Both helpers are bound to the screen code and StreamContext. The XDepend result is
        // processed and added to the form near the end of OnInit.
        XOption objXOption = new XOption();
        XDepend objXDepend = new XDepend();
        objXOption.UID_CODE = UID_CODE;
        objXOption.Trans = Trans;

        objXDepend.UID_CODE = UID_CODE;
        objXDepend.Trans = Trans;

        // Custom-field definitions for this screen, read by Process further down.
        ZZCDF objZZCDF = new ZZCDF();
        objZZCDF.UID_CODE = UID_CODE;
        objZZCDF.Trans = Trans;


        // The form collects the controls. The fixed fields take Index values from 102000 to 120000
        // in steps of 1000, custom fields take theirs from ORDINAL, and the hidden directory box
        // takes 102002.
        oXForm = new XForm();
        oXForm.UID_CODE = UID_CODE;
        oXForm.DbName = DbName;
        
        // Every fixed control is set up the same way: name, length, decimal places, STATUS_CODE,
        // compulsory flag, caption, span, Index and line placement, then AddObject.
        objMMIDTLM_MMI_NO.Name = "Txt_MMIDTLM_MMI_NO";
        objMMIDTLM_MMI_NO.OnBlurEvents = "";
        objMMIDTLM_MMI_NO.Length = 12;
        objMMIDTLM_MMI_NO.Height = 0;
        objMMIDTLM_MMI_NO.Decimal_Point = 0;
        objMMIDTLM_MMI_NO.STATUS_CODE = "";
        objMMIDTLM_MMI_NO.Compulsory = false;
        objMMIDTLM_MMI_NO.Caption = _Captions.Caption(UID_CODE, "lbl_MMI_NO");
        objMMIDTLM_MMI_NO.COLSPAN = 1;
        objMMIDTLM_MMI_NO.ROWSPAN = 1;
        objMMIDTLM_MMI_NO.Index = 102000;
        objMMIDTLM_MMI_NO.NEW_LINE = true;
        objMMIDTLM_MMI_NO.NEW_CELL = true;
        objMMIDTLM_MMI_NO.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_MMI_NO);
        // Attaches the lookup browser. Its UGET_CODE and ACTIVE_FIELD are set after the text box
        // has been added to the form.
        objMMIDTLM_MMI_NO.Browser = objMMIDTLM_MMI_NOBrw;
        objMMIDTLM_MMI_NOBrw.UGET_CODE = "UGET0149A";
        objMMIDTLM_MMI_NOBrw.Data_Viewer = "";
        objMMIDTLM_MMI_NOBrw.ACTIVE_FIELD = "MMIHDTM.MMI_NO";
        objMMIDTLM_MMI_NO.OnBlurEvents = "RefreshData('UGET0149A','XREF','Txt_MMIDTLM_MMI_NO');";
        objMMIDTLM_MMI_NO.OnBlurEvents = "RefreshData('UGET0149A','VIEW','Txt_MMIDTLM_MMI_NO');";
        objMMIDTLM_MMI_NO.UGET_CODE = "UGET0149A";

        // NEW_LINE false keeps this field on the same line as MMI_NO; STATUS_CODE "HIDDEN" keeps
        // it off screen while it still carries the date that setValue reads.
        objMMIDTLM_MMI_DT.Name = "Txt_MMIDTLM_MMI_DT";
        objMMIDTLM_MMI_DT.OnBlurEvents = "";
        objMMIDTLM_MMI_DT.Length = 16;
        objMMIDTLM_MMI_DT.Height = 0;
        objMMIDTLM_MMI_DT.Decimal_Point = 0;
        objMMIDTLM_MMI_DT.STATUS_CODE = "HIDDEN";
        objMMIDTLM_MMI_DT.Compulsory = false;
        objMMIDTLM_MMI_DT.Caption = _Captions.Caption(UID_CODE, "lbl_MMI_DT");
        objMMIDTLM_MMI_DT.COLSPAN = 1;
        objMMIDTLM_MMI_DT.ROWSPAN = 1;
        objMMIDTLM_MMI_DT.Index = 103000;
        objMMIDTLM_MMI_DT.NEW_LINE = false;
        objMMIDTLM_MMI_DT.NEW_CELL = true;
        objMMIDTLM_MMI_DT.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_MMI_DT);

        objVARIABLE_COMP_CODE.Name = "Txt_VARIABLE_COMP_CODE";
        objVARIABLE_COMP_CODE.OnBlurEvents = "";
        objVARIABLE_COMP_CODE.Length = 8;
        objVARIABLE_COMP_CODE.Height = 0;
        objVARIABLE_COMP_CODE.Decimal_Point = 0;
        objVARIABLE_COMP_CODE.STATUS_CODE = "";
        objVARIABLE_COMP_CODE.Compulsory = false;
        objVARIABLE_COMP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_COMP_CODE");
        objVARIABLE_COMP_CODE.COLSPAN = 1;
        objVARIABLE_COMP_CODE.ROWSPAN = 1;
        objVARIABLE_COMP_CODE.Index = 104000;
        objVARIABLE_COMP_CODE.NEW_LINE = false;
        objVARIABLE_COMP_CODE.NEW_CELL = true;
        objVARIABLE_COMP_CODE.LINE_REVEAL = false;
        oXForm.AddObject(objVARIABLE_COMP_CODE);

        objMMIDTLM_SERIAL_NO.Name = "Txt_MMIDTLM_SERIAL_NO";
        objMMIDTLM_SERIAL_NO.OnBlurEvents = "";
        objMMIDTLM_SERIAL_NO.Length = 5;
        objMMIDTLM_SERIAL_NO.Height = 0;
        objMMIDTLM_SERIAL_NO.Decimal_Point = 0;
        objMMIDTLM_SERIAL_NO.STATUS_CODE = "";
        objMMIDTLM_SERIAL_NO.Compulsory = false;
        objMMIDTLM_SERIAL_NO.Caption = _Captions.Caption(UID_CODE, "lbl_SERIAL_NO");
        objMMIDTLM_SERIAL_NO.COLSPAN = 1;
        objMMIDTLM_SERIAL_NO.ROWSPAN = 1;
        objMMIDTLM_SERIAL_NO.Index = 105000;
        objMMIDTLM_SERIAL_NO.NEW_LINE = false;
        objMMIDTLM_SERIAL_NO.NEW_CELL = true;
        objMMIDTLM_SERIAL_NO.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_SERIAL_NO);

        objVARIABLE_TRANS_CODE.Name = "Txt_VARIABLE_TRANS_CODE";
        objVARIABLE_TRANS_CODE.OnBlurEvents = "";
        objVARIABLE_TRANS_CODE.Length = 10;
        objVARIABLE_TRANS_CODE.Height = 0;
        objVARIABLE_TRANS_CODE.Decimal_Point = 0;
        objVARIABLE_TRANS_CODE.STATUS_CODE = "";
        objVARIABLE_TRANS_CODE.Compulsory = false;
        objVARIABLE_TRANS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_CODE");
        objVARIABLE_TRANS_CODE.COLSPAN = 1;
        objVARIABLE_TRANS_CODE.ROWSPAN = 1;
        objVARIABLE_TRANS_CODE.Index = 106000;
        // NEW_LINE true starts a new line, shared by TRANS_CODE, WH_CODE and TRANS_DATE, which all
        // leave NEW_LINE false after it.
        objVARIABLE_TRANS_CODE.NEW_LINE = true;
        objVARIABLE_TRANS_CODE.NEW_CELL = true;
        objVARIABLE_TRANS_CODE.LINE_REVEAL = false;
        oXForm.AddObject(objVARIABLE_TRANS_CODE);

        objVARIABLE_WH_CODE.Name = "Txt_VARIABLE_WH_CODE";
        objVARIABLE_WH_CODE.OnBlurEvents = "";
        objVARIABLE_WH_CODE.Length = 10;
        objVARIABLE_WH_CODE.Height = 0;
        objVARIABLE_WH_CODE.Decimal_Point = 0;
        objVARIABLE_WH_CODE.STATUS_CODE = "";
        objVARIABLE_WH_CODE.Compulsory = false;
        objVARIABLE_WH_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_WH_CODE");
        objVARIABLE_WH_CODE.COLSPAN = 1;
        objVARIABLE_WH_CODE.ROWSPAN = 1;
        objVARIABLE_WH_CODE.Index = 107000;
        objVARIABLE_WH_CODE.NEW_LINE = false;
        objVARIABLE_WH_CODE.NEW_CELL = true;
        objVARIABLE_WH_CODE.LINE_REVEAL = false;
        oXForm.AddObject(objVARIABLE_WH_CODE);

        objVARIABLE_TRANS_DATE.Name = "Txt_VARIABLE_TRANS_DATE";
        objVARIABLE_TRANS_DATE.OnBlurEvents = "";
        objVARIABLE_TRANS_DATE.Length = 10;
        objVARIABLE_TRANS_DATE.Height = 0;
        objVARIABLE_TRANS_DATE.Decimal_Point = 0;
        objVARIABLE_TRANS_DATE.STATUS_CODE = "";
        objVARIABLE_TRANS_DATE.Compulsory = false;
        objVARIABLE_TRANS_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_DATE");
        objVARIABLE_TRANS_DATE.COLSPAN = 1;
        objVARIABLE_TRANS_DATE.ROWSPAN = 1;
        objVARIABLE_TRANS_DATE.Index = 108000;
        objVARIABLE_TRANS_DATE.NEW_LINE = false;
        objVARIABLE_TRANS_DATE.NEW_CELL = true;
        objVARIABLE_TRANS_DATE.LINE_REVEAL = false;
        // This caption is looked up by label alone, without the screen code used elsewhere.
        objVARIABLE_TRANS_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
        oXForm.AddObject(objVARIABLE_TRANS_DATE);

        objMMIDTLM_ITEM_NO.Name = "Txt_MMIDTLM_ITEM_NO";
        objMMIDTLM_ITEM_NO.OnBlurEvents = "";
        objMMIDTLM_ITEM_NO.Length = 18;
        objMMIDTLM_ITEM_NO.Height = 0;
        objMMIDTLM_ITEM_NO.Decimal_Point = 0;
        // STATUS_CODE holds a comma-separated list of states, here ADDNEW and UPDATE, and the
        // field is marked compulsory.
        objMMIDTLM_ITEM_NO.STATUS_CODE = "ADDNEW,UPDATE";
        objMMIDTLM_ITEM_NO.Compulsory = true;
        objMMIDTLM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
        objMMIDTLM_ITEM_NO.COLSPAN = 1;
        objMMIDTLM_ITEM_NO.ROWSPAN = 1;
        objMMIDTLM_ITEM_NO.Index = 112000;
        objMMIDTLM_ITEM_NO.NEW_LINE = true;
        objMMIDTLM_ITEM_NO.NEW_CELL = true;
        objMMIDTLM_ITEM_NO.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_ITEM_NO);
        objMMIDTLM_ITEM_NO.Browser = objMMIDTLM_ITEM_NOBrw;
        objMMIDTLM_ITEM_NOBrw.UGET_CODE = "UGET0034A";
        objMMIDTLM_ITEM_NOBrw.Data_Viewer = "";
        objMMIDTLM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
        objMMIDTLM_ITEM_NO.OnBlurEvents = "RefreshData('UGET0034A','XREF','Txt_MMIDTLM_ITEM_NO');";
        objMMIDTLM_ITEM_NO.OnBlurEvents = "RefreshData('UGET0031A','VIEW','Txt_MMIDTLM_ITEM_NO');";
        objMMIDTLM_ITEM_NO.UGET_CODE = "UGET0034A";

        objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
        objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
        objVARIABLE_ITEM_NAME01.Length = 40;
        objVARIABLE_ITEM_NAME01.Height = 0;
        objVARIABLE_ITEM_NAME01.Decimal_Point = 0;
        objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
        objVARIABLE_ITEM_NAME01.Compulsory = false;
        objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME01");
        // COLSPAN 4 lets the name span four cells beside the single-cell item number.
        objVARIABLE_ITEM_NAME01.COLSPAN = 4;
        objVARIABLE_ITEM_NAME01.ROWSPAN = 1;
        objVARIABLE_ITEM_NAME01.Index = 113000;
        objVARIABLE_ITEM_NAME01.NEW_LINE = false;
        objVARIABLE_ITEM_NAME01.NEW_CELL = true;
        objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
        oXForm.AddObject(objVARIABLE_ITEM_NAME01);

        // Unit code uses a browser whose UGET_CODE is "UOM_CODE" and refreshes through RefreshData
        // with XREF on blur.
        objMMIDTLM_UOM_CODE.Name = "Txt_MMIDTLM_UOM_CODE";
        objMMIDTLM_UOM_CODE.OnBlurEvents = "";
        objMMIDTLM_UOM_CODE.Length = 6;
        objMMIDTLM_UOM_CODE.Height = 0;
        objMMIDTLM_UOM_CODE.Decimal_Point = 0;
        objMMIDTLM_UOM_CODE.STATUS_CODE = "ADDNEW,UPDATE";
        objMMIDTLM_UOM_CODE.Compulsory = true;
        objMMIDTLM_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_CODE");
        objMMIDTLM_UOM_CODE.COLSPAN = 1;
        objMMIDTLM_UOM_CODE.ROWSPAN = 1;
        objMMIDTLM_UOM_CODE.Index = 114000;
        objMMIDTLM_UOM_CODE.NEW_LINE = true;
        objMMIDTLM_UOM_CODE.NEW_CELL = true;
        objMMIDTLM_UOM_CODE.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_UOM_CODE);
        objMMIDTLM_UOM_CODE.Browser = objMMIDTLM_UOM_CODEBrw;
        objMMIDTLM_UOM_CODEBrw.UGET_CODE = "UOM_CODE";
        objMMIDTLM_UOM_CODEBrw.Data_Viewer = "";
        objMMIDTLM_UOM_CODEBrw.ACTIVE_FIELD = "UOMTBLM.UOM_CODE";
        objMMIDTLM_UOM_CODE.OnBlurEvents = "RefreshData('UOM_CODE','XREF','Txt_MMIDTLM_UOM_CODE');";
        objMMIDTLM_UOM_CODE.UGET_CODE = "UOM_CODE";

        objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
        objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
        objVARIABLE_ITEM_NAME02.Length = 40;
        objVARIABLE_ITEM_NAME02.Height = 0;
        objVARIABLE_ITEM_NAME02.Decimal_Point = 0;
        objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
        objVARIABLE_ITEM_NAME02.Compulsory = false;
        objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME02");
        objVARIABLE_ITEM_NAME02.COLSPAN = 4;
        objVARIABLE_ITEM_NAME02.ROWSPAN = 1;
        objVARIABLE_ITEM_NAME02.Index = 115000;
        objVARIABLE_ITEM_NAME02.NEW_LINE = false;
        objVARIABLE_ITEM_NAME02.NEW_CELL = true;
        objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
        oXForm.AddObject(objVARIABLE_ITEM_NAME02);

        // The three UDFX fields share one line (UDFX1 starts it) and each has its own browser and
        // an XREF refresh on blur.
        objMMIDTLM_TRANS_UDFX1.Name = "Txt_MMIDTLM_TRANS_UDFX1";
        objMMIDTLM_TRANS_UDFX1.OnBlurEvents = "";
        objMMIDTLM_TRANS_UDFX1.Length = 12;
        objMMIDTLM_TRANS_UDFX1.Height = 0;
        objMMIDTLM_TRANS_UDFX1.Decimal_Point = 0;
        objMMIDTLM_TRANS_UDFX1.STATUS_CODE = "ADDNEW,UPDATE";
        objMMIDTLM_TRANS_UDFX1.Compulsory = false;
        objMMIDTLM_TRANS_UDFX1.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX1");
        objMMIDTLM_TRANS_UDFX1.COLSPAN = 1;
        objMMIDTLM_TRANS_UDFX1.ROWSPAN = 1;
        objMMIDTLM_TRANS_UDFX1.Index = 116000;
        objMMIDTLM_TRANS_UDFX1.NEW_LINE = true;
        objMMIDTLM_TRANS_UDFX1.NEW_CELL = true;
        objMMIDTLM_TRANS_UDFX1.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_TRANS_UDFX1);
        objMMIDTLM_TRANS_UDFX1.Browser = objMMIDTLM_TRANS_UDFX1Brw;
        objMMIDTLM_TRANS_UDFX1Brw.UGET_CODE = "UGET0033A";
        objMMIDTLM_TRANS_UDFX1Brw.Data_Viewer = "";
        objMMIDTLM_TRANS_UDFX1Brw.ACTIVE_FIELD = "WHLOCTM.LOC_CODE";
        objMMIDTLM_TRANS_UDFX1.OnBlurEvents = "RefreshData('UGET0033A','XREF','Txt_MMIDTLM_TRANS_UDFX1');";
        objMMIDTLM_TRANS_UDFX1.UGET_CODE = "UGET0033A";

        objMMIDTLM_TRANS_UDFX3.Name = "Txt_MMIDTLM_TRANS_UDFX3";
        objMMIDTLM_TRANS_UDFX3.OnBlurEvents = "";
        objMMIDTLM_TRANS_UDFX3.Length = 12;
        objMMIDTLM_TRANS_UDFX3.Height = 0;
        objMMIDTLM_TRANS_UDFX3.Decimal_Point = 0;
        objMMIDTLM_TRANS_UDFX3.STATUS_CODE = "ADDNEW,UPDATE";
        objMMIDTLM_TRANS_UDFX3.Compulsory = false;
        objMMIDTLM_TRANS_UDFX3.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX3");
        objMMIDTLM_TRANS_UDFX3.COLSPAN = 1;
        objMMIDTLM_TRANS_UDFX3.ROWSPAN = 1;
        objMMIDTLM_TRANS_UDFX3.Index = 117000;
        objMMIDTLM_TRANS_UDFX3.NEW_LINE = false;
        objMMIDTLM_TRANS_UDFX3.NEW_CELL = true;
        objMMIDTLM_TRANS_UDFX3.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_TRANS_UDFX3);
        objMMIDTLM_TRANS_UDFX3.Browser = objMMIDTLM_TRANS_UDFX3Brw;
        objMMIDTLM_TRANS_UDFX3Brw.UGET_CODE = "COLOR_CODE";
        objMMIDTLM_TRANS_UDFX3Brw.Data_Viewer = "";
        objMMIDTLM_TRANS_UDFX3Brw.ACTIVE_FIELD = "COLORTM.COLOR_CODE";
        objMMIDTLM_TRANS_UDFX3.OnBlurEvents = "RefreshData('COLOR_CODE','XREF','Txt_MMIDTLM_TRANS_UDFX3');";
        objMMIDTLM_TRANS_UDFX3.UGET_CODE = "COLOR_CODE";

        objMMIDTLM_TRANS_UDFX4.Name = "Txt_MMIDTLM_TRANS_UDFX4";
        objMMIDTLM_TRANS_UDFX4.OnBlurEvents = "";
        objMMIDTLM_TRANS_UDFX4.Length = 12;
        objMMIDTLM_TRANS_UDFX4.Height = 0;
        objMMIDTLM_TRANS_UDFX4.Decimal_Point = 0;
        objMMIDTLM_TRANS_UDFX4.STATUS_CODE = "ADDNEW,UPDATE";
        objMMIDTLM_TRANS_UDFX4.Compulsory = false;
        objMMIDTLM_TRANS_UDFX4.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX4");
        objMMIDTLM_TRANS_UDFX4.COLSPAN = 1;
        objMMIDTLM_TRANS_UDFX4.ROWSPAN = 1;
        objMMIDTLM_TRANS_UDFX4.Index = 118000;
        objMMIDTLM_TRANS_UDFX4.NEW_LINE = false;
        objMMIDTLM_TRANS_UDFX4.NEW_CELL = true;
        objMMIDTLM_TRANS_UDFX4.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_TRANS_UDFX4);
        objMMIDTLM_TRANS_UDFX4.Browser = objMMIDTLM_TRANS_UDFX4Brw;
        objMMIDTLM_TRANS_UDFX4Brw.UGET_CODE = "SIZE_CODE";
        objMMIDTLM_TRANS_UDFX4Brw.Data_Viewer = "";
        objMMIDTLM_TRANS_UDFX4Brw.ACTIVE_FIELD = "SIZECDM.SIZE_CODE";
        objMMIDTLM_TRANS_UDFX4.OnBlurEvents = "RefreshData('SIZE_CODE','XREF','Txt_MMIDTLM_TRANS_UDFX4');";
        objMMIDTLM_TRANS_UDFX4.UGET_CODE = "SIZE_CODE";

        // Float box with Decimal_Point 2 and Length 18; it is compulsory in the ADDNEW and UPDATE
        // states, and setValue reads it back as decimal.
        objMMIDTLM_TRANS_QTY.Name = "Txt_MMIDTLM_TRANS_QTY";
        objMMIDTLM_TRANS_QTY.OnBlurEvents = "";
        objMMIDTLM_TRANS_QTY.Length = 18;
        objMMIDTLM_TRANS_QTY.Height = 0;
        objMMIDTLM_TRANS_QTY.Decimal_Point = 2;
        objMMIDTLM_TRANS_QTY.STATUS_CODE = "ADDNEW,UPDATE";
        objMMIDTLM_TRANS_QTY.Compulsory = true;
        objMMIDTLM_TRANS_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_QTY");
        objMMIDTLM_TRANS_QTY.COLSPAN = 1;
        objMMIDTLM_TRANS_QTY.ROWSPAN = 1;
        objMMIDTLM_TRANS_QTY.Index = 119000;
        objMMIDTLM_TRANS_QTY.NEW_LINE = true;
        objMMIDTLM_TRANS_QTY.NEW_CELL = true;
        objMMIDTLM_TRANS_QTY.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_TRANS_QTY);

        // Memo box of length 80 spanning four cells on its own line.
        objMMIDTLM_TRANS_RMK.Name = "Txt_MMIDTLM_TRANS_RMK";
        objMMIDTLM_TRANS_RMK.OnBlurEvents = "";
        objMMIDTLM_TRANS_RMK.Length = 80;
        objMMIDTLM_TRANS_RMK.Height = 0;
        objMMIDTLM_TRANS_RMK.Decimal_Point = 0;
        objMMIDTLM_TRANS_RMK.STATUS_CODE = "ADDNEW,UPDATE";
        objMMIDTLM_TRANS_RMK.Compulsory = false;
        objMMIDTLM_TRANS_RMK.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_RMK");
        objMMIDTLM_TRANS_RMK.COLSPAN = 4;
        objMMIDTLM_TRANS_RMK.ROWSPAN = 1;
        objMMIDTLM_TRANS_RMK.Index = 120000;
        objMMIDTLM_TRANS_RMK.NEW_LINE = true;
        objMMIDTLM_TRANS_RMK.NEW_CELL = true;
        objMMIDTLM_TRANS_RMK.LINE_REVEAL = false;
        oXForm.AddObject(objMMIDTLM_TRANS_RMK);

        // Process fills ZZCDFS, and each row becomes one component chosen by CDF_TP_CODE: "D"
        // gives a date box, "L" a check box, "N" a float box, and any other value a text box. For
        // example, a row with CDF_CODE "X1" and type "N" becomes a WebFloatBox named "Txt_CDF_X1".
        objZZCDF.Process();
        foreach (VContexts _CDF in objZZCDF.ZZCDFS)
        {
            AComponent objComponent; 
            if (_CDF.getValue("CDF_TP_CODE") == "D") {
                objComponent = new WebDateBox(); 
            }else if (_CDF.getValue("CDF_TP_CODE") == "L") {
                objComponent = new WebCheckBox(); 
            }else if (_CDF.getValue("CDF_TP_CODE") == "N") {
                objComponent = new WebFloatBox(); 
            }else {
                objComponent = new WebTextBox();
            }
            objComponent.Name = "Txt_CDF_" + _CDF.getValue("CDF_CODE");
            objComponent.Length = _CDF.getInteger("CDF_LENGTH");
            objComponent.Height = 1;
            objComponent.Decimal_Point = _CDF.getInteger("DECIMAL_POINT");
            objComponent.STATUS_CODE = _CDF.getValue("STATUS_CODE");
            // Compulsory is the inverse of COLUMN_NULLABLE, so a non-nullable column must be
            // filled.
            objComponent.Compulsory = !_CDF.getBoolean("COLUMN_NULLABLE");
            // A non-empty LABEL_ID is resolved through the captions for this screen; otherwise the
            // stored CDF_NAME01 is shown as is.
            if (_CDF.getValue("LABEL_ID") != "") { objComponent.Caption = _Captions.Caption(UID_CODE, _CDF.getValue("LABEL_ID"));
            }else{ objComponent.Caption = _CDF.getValue("CDF_NAME01");
            }	
            objComponent.COLSPAN = 1;
            objComponent.ROWSPAN = 1;
            // ORDINAL places each custom field among the fixed controls, whose Index values run
            // from 102000 to 120000.
            objComponent.Index = _CDF.getInteger("ORDINAL");
            objComponent.NEW_LINE = true;
            objComponent.NEW_CELL = true;
            objComponent.LINE_REVEAL = false;
            _ZZCDFElect.Add(objComponent);
            oXForm.AddObject(objComponent);
        }

        // The security and audit captions go onto the form only when the logon passes the
        // SECURITY_CODE access check. NEW_LINE true on every second caption pairs them: codes 1-2,
        // 3-4 and 5-6, right with stage, added date with user, and changed date with user.
        if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
        {
            
            objMMIDTLM_USECURITY_CODE1.NEW_LINE = true;
            objMMIDTLM_USECURITY_CODE1.Name = "Txt_MMIDTLM_USECURITY_CODE1";
            objMMIDTLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
            oXForm.AuthObject(objMMIDTLM_USECURITY_CODE1);

            objMMIDTLM_USECURITY_CODE2.Name = "Txt_MMIDTLM_USECURITY_CODE2";
            objMMIDTLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
            oXForm.AuthObject(objMMIDTLM_USECURITY_CODE2);

            objMMIDTLM_USECURITY_CODE3.NEW_LINE = true;
            objMMIDTLM_USECURITY_CODE3.Name = "Txt_MMIDTLM_USECURITY_CODE3";
            objMMIDTLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
            oXForm.AuthObject(objMMIDTLM_USECURITY_CODE3);

            objMMIDTLM_USECURITY_CODE4.Name = "Txt_MMIDTLM_USECURITY_CODE4";
            objMMIDTLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
            oXForm.AuthObject(objMMIDTLM_USECURITY_CODE4);

            objMMIDTLM_USECURITY_CODE5.NEW_LINE = true;
            objMMIDTLM_USECURITY_CODE5.Name = "Txt_MMIDTLM_USECURITY_CODE5";
            objMMIDTLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
            oXForm.AuthObject(objMMIDTLM_USECURITY_CODE5);

            objMMIDTLM_USECURITY_CODE6.Name = "Txt_MMIDTLM_USECURITY_CODE6";
            objMMIDTLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
            oXForm.AuthObject(objMMIDTLM_USECURITY_CODE6);

            objMMIDTLM_USECURITY_RIGHT.NEW_LINE = true;
            objMMIDTLM_USECURITY_RIGHT.Name = "Txt_MMIDTLM_USECURITY_RIGHT";
            objMMIDTLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
            oXForm.AuthObject(objMMIDTLM_USECURITY_RIGHT);

            objMMIDTLM_USTAGE_CODE.NEW_LINE = false;
            objMMIDTLM_USTAGE_CODE.Name = "Txt_MMIDTLM_USTAGE_CODE";
            objMMIDTLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
            oXForm.AuthObject(objMMIDTLM_USTAGE_CODE);

            objMMIDTLM_UZADD_DATE.NEW_LINE = true;
            objMMIDTLM_UZADD_DATE.Name = "Txt_MMIDTLM_UZADD_DATE";
            objMMIDTLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
            oXForm.AuthObject(objMMIDTLM_UZADD_DATE);

            objMMIDTLM_UZADD_USER.Name = "Txt_MMIDTLM_UZADD_USER";
            objMMIDTLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
            oXForm.AuthObject(objMMIDTLM_UZADD_USER);

            objMMIDTLM_UZCHG_DATE.NEW_LINE = true;
            objMMIDTLM_UZCHG_DATE.Name = "Txt_MMIDTLM_UZCHG_DATE";
            objMMIDTLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
            oXForm.AuthObject(objMMIDTLM_UZCHG_DATE);

            objMMIDTLM_UZCHG_USER.Name = "Txt_MMIDTLM_UZCHG_USER";
            objMMIDTLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
            oXForm.AuthObject(objMMIDTLM_UZCHG_USER);

        }
        
        // Index 102002 falls between MMI_NO (102000) and MMI_DT (103000), and STATUS_CODE "HIDDEN"
        // keeps the box off screen.
        objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
        objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
        objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
        objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
        objDATA_VFS_UXDIR_CODE.Index = 102002;
        objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
        oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
        objMMIDTLM_XUID_CODE.NEW_LINE = true;
        objMMIDTLM_XUID_CODE.Name = "Txt_MMIDTLM_XUID_CODE";
        objMMIDTLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
        objMMIDTLM_XUID_CODE.Text = "UID02813B";
        oXForm.AuthObject(objMMIDTLM_XUID_CODE);
        // Dependencies are processed and attached before the form is handed to the window.
        objXDepend.Process();
        oXForm.AddXDepend(objXDepend.Depends);
        oWindow.AddWebForm(oXForm);

        // Grid with PageSize 15 in VIEW status, running query QID02813B; its own OnInit runs
        // before WxfLook_Up is set.
        _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
        _WebCellsPanel.Name = "Wxf";
        _WebCellsPanel.UID_CODE = UID_CODE;
        _WebCellsPanel.USQL_CODE = "QID02813B";
        _WebCellsPanel.STATUS_CODE = "VIEW";
        _WebCellsPanel.IsRender = true;
        _WebCellsPanel.DbName = DbName;
        _WebCellsPanel.PageSize = 15;
        _WebCellsPanel.OnInit(objHttpContext);
        _WebCellsPanel.WxfLook_Up = true;
        if (_WebCellsPanel.USQL_CODE != "")
        {
            oWindow.AddWxfPanel(_WebCellsPanel);
        }
        
        // Window initialisation runs last so that the form, lookup and grid are all present when
        // it starts.
        oWindow.DbName = DbName;
        oWindow.OnInit(objHttpContext);
    }
    
    /// <summary>
    /// Assembles the toolbars, pushes the current view status and stage into the status, window and
    /// grid, applies the filters, processes the grid and renders the window. It relies on Trans,
    /// the panels and the window prepared by OnInit.
    /// </summary>
    public void Render(HtmlTextWriter objTextWriter)
    {
        // Publishes the grid's view status and the current stage into the panels under the screen
        // key before rendering.
        objWebPanels.setValue("UID02813B", "view_status", _WebCellsPanel.VIEW_STATUS);
        objWebPanels["UID02813B", "stage"] = ZZVIEW_STAGEU_CODE;

        // The BASIC button set is built from the entity's DATA_STATUS_CODE, and its XWebBTNS
        // becomes the toolbar added to the window below.
        dbToolbar _BTNS = new dbToolbar();
        _BTNS.BTNS_CODE =  "BASIC;";
        _BTNS.UID_CODE = UID_CODE;
        _BTNS.Trans = Trans;
        _BTNS.DATA_STATUS_CODE = _UID02813BEntity.DATA_STATUS_CODE;
        _BTNS.Process();
        objWebBTNS = _BTNS.XWebBTNS;
        
        ZZBTNS _FUNS_BTNS = new ZZBTNS();
        _FUNS_BTNS.BTNS_CODE =  "UID02813B_FUNS;Basic_VFS";
        _FUNS_BTNS.UID_CODE = UID_CODE;
        _FUNS_BTNS.BTN_CLASS_CODE = "FUNS";
        _FUNS_BTNS.Trans = Trans;
        _FUNS_BTNS.DATA_STATUS_CODE = _UID02813BEntity.DATA_STATUS_CODE;
        _FUNS_BTNS.Process();
        if (_FUNS_BTNS.BTNS != null)
        {
        }
        
        // Unlike the FUNS set, the PRINT button set is also given the current view stage.
        ZZBTNS _PRINT_BTNS = new ZZBTNS();
        _PRINT_BTNS.BTNS_CODE =  "ADVANCE;UID02813B";
        _PRINT_BTNS.UID_CODE = UID_CODE;
        _PRINT_BTNS.BTN_CLASS_CODE = "PRINT";
        _PRINT_BTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
        _PRINT_BTNS.Trans = Trans;
        _PRINT_BTNS.DATA_STATUS_CODE = _UID02813BEntity.DATA_STATUS_CODE;
        _PRINT_BTNS.Process();
        if (_PRINT_BTNS.BTNS != null)
        {
        }
        oWindow.AddToolBar(objWebBTNS);
        // The stage caption gets its text here at render time, not in getValue.
        objMMIDTLM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
        
        // Writes the current view status and stage back into the status object that is handed to
        // the window at the end of Render.
        _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
        _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
        
        oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
        oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
        _WebCellsPanel.Trans = Trans;
        _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
        _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
        _WebCellsPanel.ZZEventArgs = ZZEventArgs;
        // The grid receives the entity's key data as its pointer value.
        _WebCellsPanel.Pointer_Value = _UID02813BEntity.PK_DATA;
        if (_WebCellsPanel.USQL_CODE != "")
        {
            // Rows are limited to those whose MMI_NO matches the value stored in the panels under
            // ("UID02813A", "XMMI_NO").
            _WebCellsPanel.AddSimpleWhereClause("MMIDTLM", "MMI_NO", objWebPanels["UID02813A", "XMMI_NO"]);
            // The search filter is added only when both the chosen option and the search text are
            // non-empty.
            if (_WebOption.Text != "" && _WebLookup.Text != "")
            {
                // Built as ";MMIDTLM.MMI_NO;MMIDTLM.MMI_DT;...;MMIDTLM.TRANS_RMK", with a leading
                // semicolon and the same eight columns as the option list in OnInit.
                String _OPT_COL = "";
                _OPT_COL += ";MMIDTLM.MMI_NO";
                _OPT_COL += ";MMIDTLM.MMI_DT";
                _OPT_COL += ";MMIDTLM.ITEM_NO";
                _OPT_COL += ";MMIDTLM.UOM_CODE";
                _OPT_COL += ";MMIDTLM.TRANS_UDFX1";
                _OPT_COL += ";MMIDTLM.TRANS_UDFX3";
                _OPT_COL += ";MMIDTLM.TRANS_UDFX4";
                _OPT_COL += ";MMIDTLM.TRANS_RMK";
                ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
                // An option text that already holds a semicolon is passed on as a column list; the
                // exact "ZZLOOKUP_ANY_COLUMN" entry expands to _OPT_COL; anything else is a single
                // column. For example, option "MMIDTLM.ITEM_NO" with search "A1" calls
                // AddXWhereClause("", "MMIDTLM.ITEM_NO", "A1").
                if (_WebOption.Text.IndexOf(";") >= 0)
                {
                    _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                }
                else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                {
                    _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _OPT_COL, _WebLookup.Text);
                }
                else
                {
                    _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                }
            }
        }
        // Runs after every where clause has been added, so the filters above apply to this pass.
        _WebCellsPanel.Process();
        

        // The window gets its status, screen code, empty template, StreamContext and error list
        // just before it writes the page.
        oWindow.WindowsStatus = _STATUS_DATA;
        oWindow.UID_CODE = "UID02813B";
        oWindow.Template = "";
        oWindow.Trans = Trans;
        oWindow.Exceptions = Exceptions;
        oWindow.Render(objTextWriter);
    }
    
    

    #region PublicProperty
    /// <summary>
    /// Replacing the entity changes what setValue fills, what getValue shows, and the status and
    /// key that Render reads.
    /// </summary>
    public UID02813BE Entity
    {
        get { return _UID02813BEntity; }
        set { _UID02813BEntity = value; }
    }

    /// <summary>
    /// Passes straight through to the lookup's text, which Render uses as the search value.
    /// </summary>
    public String ZZLookup
    {
        get { return _WebLookup.Text; }
        set { _WebLookup.Text = value; }
    }
    /// <summary>
    /// Passes straight through to the option's text, which picks the search column or column list
    /// in Render.
    /// </summary>
    public String ZZWebOption
    {
        get { return _WebOption.Text; }
        set { _WebOption.Text = value; }
    }

    /// <summary>
    /// A value set before OnInit is overwritten there by the panels dbTab builds.
    /// </summary>
    public WebPanels ZZPanels
    {
        get { return objWebPanels; }
        set { objWebPanels = value; }
    }

    /// <summary>
    /// Read-only access to the grid so callers can inspect it after OnInit or Render.
    /// </summary>
    public WebCellsPanel ZZWebCellsPanel
    {
        get { return _WebCellsPanel; }
    }

    /// <summary>
    /// OnInit overwrites this with ZZGeneral.DbName(), so a value assigned earlier does not survive
    /// it.
    /// </summary>
    public String DbName
    {
        get { return _DbName; }
        set { _DbName = value; }
    }


    /// <summary>
    /// Filled from the status in OnInit; it keys the live-block lookup and is passed to the
    /// converter and the window.
    /// </summary>
    public String ZZLiveBlock
    {
        get { return _ZZLiveBlock; }
        set { _ZZLiveBlock = value; }
    }

    /// <summary>
    /// Filled from the live block in OnInit; the security access check uses it.
    /// </summary>
    public String ZZLOGON_ID
    {
        get { return _ZZLOGON_ID; }
        set { _ZZLOGON_ID = value; }
    }

    public String ZZEventOpts
    {
        get { return _ZZEventOpts; }
        set { _ZZEventOpts = value; }
    }
    /// <summary>
    /// Read from the status in OnInit and changeable before Render, which pushes it to the window,
    /// the grid and the status.
    /// </summary>
    public String ZZVIEW_STATUS_CODE
    {
        get { return _ZZVIEW_STATUS_CODE; }
        set { _ZZVIEW_STATUS_CODE = value; }
    }
    /// <summary>
    /// Read from the status in OnInit. Render sends it to the panels, the stage caption, the print
    /// buttons, the window, the grid and the status.
    /// </summary>
    public String ZZVIEW_STAGEU_CODE
    {
        get { return _ZZVIEW_STAGEU_CODE; }
        set { _ZZVIEW_STAGEU_CODE = value; }
    }
    public String ZZEventStatus
    {
        get { return _ZZEventStatus; }
        set { _ZZEventStatus = value; }
    }
    public String ZZEventStage
    {
        get { return _ZZEventStage; }
        set { _ZZEventStage = value; }
    }
    /// <summary>
    /// Read from the status in OnInit and handed to the grid in Render.
    /// </summary>
    public String ZZEventArgs
    {
        get { return _ZZEventArgs; }
        set { _ZZEventArgs = value; }
    }
    /// <summary>
    /// Taken from the status or, when that is empty, from the live block in OnInit, then passed to
    /// the window.
    /// </summary>
    public String LOGON_LANG
    {
        get { return _LOGON_LANG; }
        set { _LOGON_LANG = value; }
    }
    public String ATVT_CODE
    {
        get { return _ATVT_CODE; }
        set { _ATVT_CODE = value; }
    }
    /// <summary>
    /// Starts as "NONE" and is held apart from the entity's DATA_STATUS_CODE, which is the value
    /// the toolbars in Render read.
    /// </summary>
    public String DATA_STATUS_CODE
    {
        get { return _DATA_STATUS_CODE; }
        set { _DATA_STATUS_CODE = value; }
    }
    #endregion
}
}
