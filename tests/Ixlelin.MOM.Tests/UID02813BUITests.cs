using System;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.MOM.Tests
{
    public class UID02813BUITests
    {
        private const string POSTED = "IsPostBack=1";

        public UID02813BUITests()
        {
            TestDb.Fresh();
        }

        private static string Shown(string cHtml)
        {
            return PageHost.Field(cHtml, "Txt_MMIDTLM_MMI_DT");
        }

        [Fact]
        public void Open_ShowsFormCaptionsToolbarAndGrid()
        {
            string cHtml = PageHost.Page();
            Assert.Equal("MM20261100010001", Shown(cHtml));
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
            string cEnd = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:NEXT", "Txt_MMIDTLM_MMI_DT=MM20261100020001", "Txt_MMIDTLM_ITEM_NO=P3001");
            Assert.Contains("Line key: no line after this one", cEnd);
            Assert.Equal("P3001", PageHost.Field(cEnd, "Txt_MMIDTLM_ITEM_NO"));
            Assert.Contains("Line key: no line before this one", PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:PREV", "Txt_MMIDTLM_MMI_DT=MM20261100010001"));
        }

        [Fact]
        public void NewAndSave_StoresTheLineOrKeepsTheTypedValuesOnAMistake()
        {
            string cNew = PageHost.Page(POSTED, "ZZEventArgs=DEFAULT", "ZZEventStatus=ADDNEW");
            Assert.Equal("ADDNEW", PageHost.Field(cNew, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("1.00", PageHost.Field(cNew, "Txt_MMIDTLM_TRANS_QTY"));
            Assert.True(PageHost.Editable(cNew, "Txt_MMIDTLM_ITEM_NO"));
            Assert.Contains("id=\"btn_SAVE\"", cNew);

            string cMiss = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_NO=MM2026120001",
                "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=4", "Txt_MMIDTLM_TRANS_RMK=typed");
            Assert.Contains("Item No.: must be filled in", cMiss);
            Assert.Equal("ADDNEW", PageHost.Field(cMiss, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("typed", PageHost.Field(cMiss, "Txt_MMIDTLM_TRANS_RMK"));

            string cSaved = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_NO=MM2026120001",
                "Txt_MMIDTLM_ITEM_NO=P1002", "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=4");
            Assert.Equal("MM20261200010001", Shown(cSaved));
            Assert.Equal("1", PageHost.Field(cSaved, "Txt_MMIDTLM_SERIAL_NO"));
            Assert.Equal("VIEW", PageHost.Field(cSaved, "ZZVIEW_STATUS_CODE"));
            Assert.Contains("<td>MM20261200010001</td>", cSaved);
        }

        [Fact]
        public void EditAndSave_ChangesTheShownLine()
        {
            string cEdit = PageHost.Page(POSTED, "ZZEventArgs=RETRIEVE:", "ZZEventStatus=UPDATE", "Txt_MMIDTLM_MMI_DT=MM20261100010002");
            Assert.Equal("UPDATE", PageHost.Field(cEdit, "ZZVIEW_STATUS_CODE"));
            Assert.True(PageHost.Editable(cEdit, "Txt_MMIDTLM_TRANS_QTY"));

            PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=UPDATE", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_DT=MM20261100010002",
                "Txt_MMIDTLM_MMI_NO=MM2026110001", "Txt_MMIDTLM_ITEM_NO=P1002", "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=9");
            string cReload = PageHost.Page("lnk_MMIDTLM_MMI_DT=MM20261100010002");
            Assert.Equal("MM20261100010002", Shown(cReload));
            Assert.Equal("9.00", PageHost.Field(cReload, "Txt_MMIDTLM_TRANS_QTY"));
        }

        [Fact]
        public void Delete_RemovesTheShownLineAndShowsTheNext()
        {
            string cHtml = PageHost.Page(POSTED, "ZZEventArgs=DELETE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_DT=MM20261100010001");
            Assert.Equal("MM20261100010002", Shown(cHtml));
            Assert.DoesNotContain("<td>MM20261100010001</td>", cHtml);
        }

        [Fact]
        public void Cancel_LeavesAddStateForAStoredLine()
        {
            string cHtml = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=RETRIEVE:CANCEL", "ZZEventStatus=VIEW", "Txt_MMIDTLM_ITEM_NO=P9");
            Assert.Equal("VIEW", PageHost.Field(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("MM20261100010001", Shown(cHtml));
            Assert.Equal("P1001", PageHost.Field(cHtml, "Txt_MMIDTLM_ITEM_NO"));
        }

        [Fact]
        public void UserDefinedEvent_ReachesOnUserDef()
        {
            string cHtml = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=UPDATE", "ZZEventArgs=USERDEF:PRINT:X", "ZZEventStatus=VIEW", "Txt_MMIDTLM_ITEM_NO=P1002");
            Assert.Equal("VIEW", PageHost.Field(cHtml, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("P1002", PageHost.Field(cHtml, "Txt_MMIDTLM_ITEM_NO"));
        }

        [Fact]
        public void Rights_AuditLinesAndSavingFollowTheUsersRights()
        {
            Assert.Contains(">Security code 1</label>", PageHost.Page());
            TestDb.Sql("DELETE FROM ZZDOCSPERM WHERE RIGHT_CODE IN ('SECURITY_CODE', 'ADDNEW')");
            Assert.DoesNotContain(">Security code 1</label>", PageHost.Page());
            string cSave = PageHost.Page(POSTED, "ZZVIEW_STATUS_CODE=ADDNEW", "ZZEventArgs=SAVE", "ZZEventStatus=VIEW", "Txt_MMIDTLM_MMI_NO=MM2026120001",
                "Txt_MMIDTLM_ITEM_NO=P1002", "Txt_MMIDTLM_UOM_CODE=PCS", "Txt_MMIDTLM_TRANS_QTY=4");
            Assert.Contains("you have no right to add lines", cSave);
            Assert.Contains("you have no right to open this screen", PageHost.Page("ZZLiveBlock=UNKNOWN"));
        }
    }
}
