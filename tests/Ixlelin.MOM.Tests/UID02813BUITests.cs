/*
 * Drives the UID02813B screen end to end through PageHost. Each call builds a request from
 * "name=value" pairs, renders the page in the hosted ASP.NET domain and returns HTML. The tests
 * then search that HTML for field values, read-only state, messages, buttons and grid rows. A
 * fresh database is made before each test. A posted action is sent as IsPostBack=1 plus three
 * values: ZZEventArgs names the event, ZZEventStatus the state to move to, and ZZVIEW_STATUS_CODE
 * the state the form was in.
 */
using System;
using System.Text.RegularExpressions;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.MOM.Tests
{
    public class UID02813BUITests
    {
        /// <summary>
        /// Marks a request as a post-back; requests without it open the screen fresh.
        /// </summary>
        private const string POSTED = "IsPostBack=1";

        public UID02813BUITests()
        {
            TestDb.Fresh();
        }

        private static string Shown(string cHtml)
        {
            // The line key field, named Txt_TABLE_COLUMN, is what the tests treat as the line
            // being shown.
            return PageHost.Field(cHtml, "Txt_MMIDTLM_MMI_DT");
        }

        private static int GridRows(string cHtml)
        {
            // Counts grid rows as each <tr ...> tag followed immediately by <td>.
            return Regex.Matches(cHtml, "<tr[^>]*><td>").Count;
        }

        private static void AddLines(int iCount)
        {
            for (int ii = 1; ii <= iCount; ii++)
            {
                // Adds lines to header MM2026120001 with keys ending in the four-digit serial; ii
                // = 17 gives MM20261200010017 with quantity 17.
                TestDb.Sql("INSERT INTO MMIDTLM (MMI_DT, MMI_NO, SERIAL_NO, ITEM_NO, UOM_CODE, TRANS_QTY) VALUES ('MM2026120001" + ii.ToString("0000") + "', 'MM2026120001', " + ii + ", 'P2001', 'KG', " + ii + ")");
            }
        }

        [Fact]
        public void Open_ShowsFormCaptionsToolbarAndGrid()
        {
            // Without a post-back the screen opens on the first line in view state: fields are
            // read-only, there is no save button, and grid rows post RETRIEVE:PICKUP.
            string cHtml = PageHost.Page();
            Assert.Equal("MM20261100010001", Shown(cHtml));
            // A compulsory field carries a "req" asterisk after its caption.
            Assert.Contains(">Item No.</label><span class=\"req\">*</span>", cHtml);
            Assert.Contains("Post('RETRIEVE:NEXT','VIEW','',false)", cHtml);
            Assert.Contains("<td>MM20261100020001</td>", cHtml);
            Assert.Contains("<tr class=\"pointer\" onclick=\"Post('RETRIEVE:PICKUP'", cHtml);
            Assert.DoesNotContain("id=\"btn_SAVE\"", cHtml);
            Assert.False(PageHost.Editable(cHtml, "Txt_MMIDTLM_ITEM_NO"));
        }

        [Fact]
        public void Browse_MovesThroughTheLinesAndSaysWhenAnEndIsPassed()
        {
            Assert.Equal("MM20261100010002", Shown(PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:NEXT", "Txt_MMIDTLM_MMI_DT=MM20261100010001")));
            Assert.Equal("MM20261100010001", Shown(PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:PREV", "Txt_MMIDTLM_MMI_DT=MM20261100010002")));
            string cLast = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:LAST");
            Assert.Equal("MM20261100020001", Shown(cLast));
            // Passing the end keeps the typed item number on the form instead of loading a line,
            // and shows the end message in words.
            string cEnd = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:NEXT", "Txt_MMIDTLM_MMI_DT=MM20261100020001", "Txt_MMIDTLM_ITEM_NO=P3001");
            Assert.Contains("Line key: no line after this one", cEnd);
            Assert.Equal("P3001", PageHost.Field(cEnd, "Txt_MMIDTLM_ITEM_NO"));
            Assert.Contains("Line key: no line before this one", PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:PREV", "Txt_MMIDTLM_MMI_DT=MM20261100010001"));
        }

        [Fact]
        public void NewAndSave_StoresTheLineOrKeepsTheTypedValuesOnAMistake()
        {
            // DEFAULT with status ADDNEW opens an editable form with the stored defaults; the
            // quantity is rendered with two decimals.
            string cNew = PageHost.Page(POSTED, "ZZEventArgs=DEFAULT", "ZZEventStatus=ADDNEW");
            Assert.Equal("ADDNEW", PageHost.Field(cNew, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("1.00", PageHost.Field(cNew, "Txt_MMIDTLM_TRANS_QTY"));
            Assert.True(PageHost.Editable(cNew, "Txt_MMIDTLM_ITEM_NO"));
            Assert.Contains("id=\"btn_SAVE\"", cNew);

            // A missing item number keeps the form in ADDNEW and keeps what was typed, such as the
            // remark.
            string cMiss = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_NO=MM2026120001",
                "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=4", "Txt_MMIDTLM_TRANS_RMK=typed");
            Assert.Contains("Item No.: must be filled in", cMiss);
            Assert.Equal("ADDNEW", PageHost.Field(cMiss, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("typed", PageHost.Field(cMiss, "Txt_MMIDTLM_TRANS_RMK"));

            string cSaved = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_NO=MM2026120001",
                "Txt_MMIDTLM_ITEM_NO=P1002", "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=4");
            // A successful save gets serial 1 of the new header, returns to VIEW and lists the
            // line in the grid.
            Assert.Equal("MM20261200010001", Shown(cSaved));
            Assert.Equal("1", PageHost.Field(cSaved, "Txt_MMIDTLM_SERIAL_NO"));
            Assert.Equal("VIEW", PageHost.Field(cSaved, "ZZVIEW_STATUS_CODE"));
            Assert.Contains("<td>MM20261200010001</td>", cSaved);
        }

        [Fact]
        public void EditAndSave_ChangesTheShownLine()
        {
            // RETRIEVE with an empty code loads the line by its key, and status UPDATE makes the
            // quantity editable.
            string cEdit = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:", "ZZEventStatus=UPDATE", "Txt_MMIDTLM_MMI_DT=MM20261100010002");
            Assert.Equal("UPDATE", PageHost.Field(cEdit, "ZZVIEW_STATUS_CODE"));
            Assert.True(PageHost.Editable(cEdit, "Txt_MMIDTLM_TRANS_QTY"));

            PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=UPDATE", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_DT=MM20261100010002",
                "Txt_MMIDTLM_MMI_NO=MM2026110001", "Txt_MMIDTLM_ITEM_NO=P1002", "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=9");
            // A lnk_ value opens the screen directly on that line without a post-back.
            string cReload = PageHost.Page("lnk_MMIDTLM_MMI_DT=MM20261100010002");
            Assert.Equal("MM20261100010002", Shown(cReload));
            Assert.Equal("9.00", PageHost.Field(cReload, "Txt_MMIDTLM_TRANS_QTY"));

            // The trigger aborts every update, so the save shows the database's message and the
            // form stays in UPDATE.
            TestDb.Sql("CREATE TRIGGER MMIDTLM_CLOSED BEFORE UPDATE ON MMIDTLM BEGIN SELECT RAISE(ABORT, 'lines are closed'); END");
            string cFailed = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=UPDATE", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_DT=MM20261100010002",
                "Txt_MMIDTLM_MMI_NO=MM2026110001", "Txt_MMIDTLM_ITEM_NO=P1002", "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=8");
            Assert.Contains("lines are closed", cFailed);
            Assert.Equal("UPDATE", PageHost.Field(cFailed, "ZZVIEW_STATUS_CODE"));
        }

        [Fact]
        public void Delete_RemovesTheShownLineAndShowsTheNext()
        {
            // After the delete, the next line by key is shown and the deleted key leaves the grid.
            string cHtml = PageHost.Page(POSTED, "ZZEventArgs=DELETE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_DT=MM20261100010001");
            Assert.Equal("MM20261100010002", Shown(cHtml));
            Assert.DoesNotContain("<td>MM20261100010001</td>", cHtml);
        }

        [Fact]
        public void Cancel_LeavesAddStateForAStoredLine()
        {
            // CANCEL from ADDNEW drops the typed item number and shows the first stored line in
            // VIEW.
            string cHtml = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=RETRIEVE:CANCEL", "ZZEventStatus=VIEW", "Txt_MMIDTLM_ITEM_NO=P9");
            Assert.Equal("VIEW", PageHost.Field(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("MM20261100010001", Shown(cHtml));
            Assert.Equal("P1001", PageHost.Field(cHtml, "Txt_MMIDTLM_ITEM_NO"));
        }

        [Fact]
        public void UserDefinedEvent_ReachesOnUserDef()
        {
            // A USERDEF event is expected to return to VIEW while keeping the typed item number.
            string cHtml = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=UPDATE", "ZZEventArgs=USERDEF:PRINT:X", "ZZEventStatus=VIEW", "Txt_MMIDTLM_ITEM_NO=P1002");
            Assert.Equal("VIEW", PageHost.Field(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("P1002", PageHost.Field(cHtml, "Txt_MMIDTLM_ITEM_NO"));
        }

        [Fact]
        public void Rights_AuditLinesAndSavingFollowTheUsersRights()
        {
            // The security caption shows only while the user holds the SECURITY_CODE right. ADDNEW
            // is removed at the same time, so saving a new line is refused.
            Assert.Contains(">Security code 1</label>", PageHost.Page());
            TestDb.Sql("DELETE FROM ZZDOCSPERM WHERE RIGHT_CODE IN ('SECURITY_CODE', 'ADDNEW')");
            Assert.DoesNotContain(">Security code 1</label>", PageHost.Page());
            string cSave = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_NO=MM2026120001",
                "Txt_MMIDTLM_ITEM_NO=P1002", "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=4");
            Assert.Contains("you have no right to add lines", cSave);
            // An unknown session block leaves no user, so the screen refuses access and the grid
            // is empty.
            string cUnknown = PageHost.Page("ZZLiveBlock=UNKNOWN");
            Assert.Contains("you have no right to open this screen", cUnknown);
            Assert.Equal(0, GridRows(cUnknown));

            // VIEWER may see only MMIDTLM lines stamped NORTH, so its grid holds one line while
            // DEMO still sees three.
            TestDb.Sql("INSERT INTO ZZLIVE VALUES ('VIEWER-BLOCK', 'VIEWER', 'en'); INSERT INTO ZZDOCSPERM VALUES ('UID02813B', 'VIEWER', 'ACCESS');"
                + "INSERT INTO ZZDATAPERM (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('VIEWER', 'MMIDTLM', 'NORTH');"
                + "UPDATE MMIDTLM SET ZSECURITY_CODE1 = 'NORTH' WHERE MMI_DT = 'MM20261100010002'");
            string cViewer = PageHost.Page("ZZLiveBlock=VIEWER-BLOCK");
            Assert.Equal(1, GridRows(cViewer));
            Assert.Contains("<td>MM20261100010002</td>", cViewer);
            Assert.Equal(3, GridRows(PageHost.Page()));
            // The limit still applies after the stored select list changes, since the tables come
            // from the FROM clause.
            TestDb.Sql("UPDATE ZZUSQL SET SELECT_LIST = 'MMI_DT, TRANS_QTY' WHERE USQL_CODE = 'QID02813B'");
            Assert.Equal(1, GridRows(PageHost.Page("ZZLiveBlock=VIEWER-BLOCK")));
        }

        [Fact]
        public void Lookup_FindsTheFirstMatchAndLimitsTheGrid()
        {
            // The any-column choice shows the first line containing "paint" and limits the grid to
            // matches; the choice is kept in a hidden field.
            string cAny = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:LOOKUP", "ZZEventStatus=VIEW", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN", "Txt_Quick_Data=paint");
            Assert.Equal("MM20261100020001", Shown(cAny));
            Assert.Equal(1, GridRows(cAny));
            Assert.Contains("<input type=\"hidden\" name=\"Txt_Quick_Field\" value=\"ZZLOOKUP_ANY_COLUMN\"", cAny);

            string cNone = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:LOOKUP", "ZZEventStatus=VIEW", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN", "Txt_Quick_Data=zzz");
            Assert.Equal("", Shown(cNone));
            Assert.Equal(0, GridRows(cNone));
            // No match clears the form and the grid without showing a message.
            Assert.DoesNotContain("class=\"messages\"", cNone);

            // With ZZLOOKUP_ANY_COLUMN set to NO, the field choice becomes a drop-down of single
            // columns.
            TestDb.Sql("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
            string cOne = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:LOOKUP", "ZZEventStatus=VIEW", "Txt_Quick_Field=MMIDTLM.ITEM_NO", "Txt_Quick_Data=P1002");
            Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"MMIDTLM.MMI_NO\">", cOne);
            Assert.Equal("MM20261100010002", Shown(cOne));
            Assert.Equal(1, GridRows(cOne));
        }

        [Fact]
        public void Grid_ShowsPagesOf15AndPicksARow()
        {
            // The 18 added lines plus 3 stored make 21, so page 1 shows 15 rows, "1 / 2" marks the
            // pages, and page 2 shows the other 6.
            AddLines(18);
            string cFirst = PageHost.Page();
            Assert.Equal(15, GridRows(cFirst));
            Assert.Contains("1 / 2", cFirst);
            string cSecond = PageHost.Page(POSTED, "Wxf_PAGE=2");
            Assert.Equal(6, GridRows(cSecond));

            // ZZEventOpts carries the picked row's key as base64 "MMI_DT=..."; the grid stays on
            // page 2 and the picked line is shown.
            string cPicked = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:PICKUP", "ZZEventStatus=VIEW", "ZZEventOpts=" + ZZGeneral.Base64Encoder("MMI_DT=MM20261200010017"), "Wxf_PAGE=2");
            Assert.Equal("MM20261200010017", Shown(cPicked));
            Assert.Contains("<tr class=\"pointer\" onclick=\"Post('RETRIEVE:PICKUP','VIEW','" + ZZGeneral.Base64Encoder("MMI_DT=MM20261200010017") + "',false)\"><td>MM2026120001</td>", cPicked);
        }

        [Fact]
        public void TabState_IsKeptForTheSessionAndRestoredOnReturn()
        {
            AddLines(18);
            // "KG" matches the 18 added lines, so page 2 of the lookup holds 3.
            PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:LOOKUP", "ZZEventStatus=VIEW", "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN", "Txt_Quick_Data=KG");
            PageHost.Page(POSTED, "Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN", "Txt_Quick_Data=KG", "Wxf_PAGE=2");
            // ACTIVETAB without a post-back restores this session's lookup text, page and grid.
            string cBack = PageHost.Page("ZZEventArgs=RETRIEVE:ACTIVETAB");
            Assert.Equal("KG", PageHost.Field(cBack, "Txt_Quick_Data"));
            Assert.Equal("2", PageHost.Field(cBack, "Wxf_PAGE"));
            Assert.Equal(3, GridRows(cBack));

            // A ZZPANEL row for the demo session naming XMMI_NO MM2026110002 limits the screen to
            // that header's one line, so NEXT from it passes the end.
            TestDb.Sql("INSERT INTO ZZPANEL VALUES ('DEMO-LIVE-BLOCK', 'UID02813A', 'XMMI_NO', 'MM2026110002')");
            string cHeader = PageHost.Page();
            Assert.Equal("MM20261100020001", Shown(cHeader));
            Assert.Equal(1, GridRows(cHeader));
            Assert.Contains("no line after this one", PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:NEXT", "Txt_MMIDTLM_MMI_DT=MM20261100020001"));

            // A lookup without a field choice is posted; the choice restored afterward is reused
            // and still finds the paint line.
            PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:LOOKUP", "ZZEventStatus=VIEW", "Txt_Quick_Data=KG");
            string cOption = PageHost.Field(PageHost.Page("ZZEventArgs=RETRIEVE:ACTIVETAB"), "Txt_Quick_Field");
            Assert.Equal("MM20261100020001", Shown(PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:LOOKUP", "ZZEventStatus=VIEW", "Txt_Quick_Field=" + cOption, "Txt_Quick_Data=paint")));
        }

        [Fact]
        public void PickListsAndRefresh_OfferValuesAndFillNamesWithoutSaving()
        {
            string cNew = PageHost.Page(POSTED, "ZZEventArgs=DEFAULT", "ZZEventStatus=ADDNEW");
            // Pick lists are datalists named lst_ plus the field name and are tied to the field
            // through its list attribute.
            Assert.Contains("<datalist id=\"lst_Txt_MMIDTLM_ITEM_NO\"><option value=\"P1001\"></option>", cNew);
            Assert.Contains("<option value=\"B-02\"></option></datalist>", cNew);
            Assert.Contains("list=\"lst_Txt_MMIDTLM_TRANS_UDFX4\"", cNew);

            // DEFAULT in ADDNEW fills header and part data into the form while keeping the typed
            // quantity, and writes no line.
            string cRefreshed = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=DEFAULT", "ZZEventStatus=ADDNEW", "Txt_MMIDTLM_MMI_NO=MM2026110002",
                "Txt_MMIDTLM_ITEM_NO=P2001", "Txt_MMIDTLM_TRANS_QTY=3");
            Assert.Equal("ADDNEW", PageHost.Field(cRefreshed, "ZZVIEW_STATUS_CODE"));
            Assert.Equal(new[] { "W02", "Steel plate 2mm", "KG", "3.00" }, new[] { PageHost.Field(cRefreshed, "Txt_VARIABLE_WH_CODE"),
                PageHost.Field(cRefreshed, "Txt_VARIABLE_ITEM_NAME01"), PageHost.Field(cRefreshed, "Txt_MMIDTLM_UOM_CODE"), PageHost.Field(cRefreshed, "Txt_MMIDTLM_TRANS_QTY") });
            Assert.Equal(3, TestDb.Rows("SELECT * FROM MMIDTLM").Count);
        }

        [Fact]
        public void CustomFieldsAndDepends_ReachTheForm()
        {
            string cPlain = PageHost.Page();
            // With no ZZCDF rows, no Txt_CDF_ field appears; dependencies render as XDepend calls,
            // here from the header number to the location.
            Assert.DoesNotContain("Txt_CDF_", cPlain);
            Assert.Contains("XDepend('Txt_MMIDTLM_MMI_NO','Txt_MMIDTLM_TRANS_UDFX1');", cPlain);

            // A ZZCDF row of type L becomes a checkbox named Txt_CDF_ plus its code, under its
            // caption.
            TestDb.Sql("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, CDF_LENGTH, CDF_NAME01, ORDINAL, STATUS_CODE) VALUES ('UID02813B', 'CHECKED', 'L', 1, 'Checked', 121000, 'ADDNEW,UPDATE')");
            Assert.Contains("<label for=\"Txt_CDF_CHECKED\">Checked</label></th><td colspan=\"1\"><input type=\"checkbox\" name=\"Txt_CDF_CHECKED\"", PageHost.Page());
        }
    }
}
