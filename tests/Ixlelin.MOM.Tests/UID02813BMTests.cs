/*
 * Tests the UID02813BM business logic directly against a database that the constructor rebuilds
 * before each test. Each test gets a logic object from TestDb.Logic for one logon and calls one
 * job: AddNew, Update, Delete, Verify, Default, Retrieves, Search or UserDefine. It then checks
 * the returned entity's fields and its exceptions, written as "Name:Logistic" codes. Some tests
 * also read rows back through TestDb on a separate connection, which is why they call Trans.Commit
 * before reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.MOM.Tests
{
    public class UID02813BMTests
    {
        public UID02813BMTests()
        {
            TestDb.Fresh();
        }

        /// <summary>
        /// Turns each collected exception into "Name:Logistic", e.g. "ITEM_NO:DataMiss", so one
        /// assert checks both the codes and their order.
        /// </summary>
        private static string[] Codes(UID02813BE objEntity)
        {
            return objEntity.Exceptions.Select(e => e.Name + ":" + e.Logistic).ToArray();
        }

        /// <summary>
        /// Drives Retrieves with a browse code (FIRST, LAST, NEXT, PREV, CANCEL, or "" to load the
        /// given key) from a starting line key and an optional header number. The connection is
        /// closed before returning, so each call stands on its own.
        /// </summary>
        private static UID02813BE Retrieve(string cCode, string cMMI_DT, string cMMI_NO)
        {
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = cCode;
            UID02813BE objEntity = new UID02813BE();
            objEntity.MMI_DT = cMMI_DT;
            objEntity.MMI_NO = cMMI_NO;
            UID02813BM objLogic = TestDb.Logic("DEMO");
            objEntity = objLogic.Retrieves(objArgs, objEntity);
            objLogic.Trans.Close();
            return objEntity;
        }

        [Fact]
        public void AddNew_SavesLinesWithNextSerialHeaderDataAndAudit()
        {
            // Two lines added for the same header in one context get consecutive serials. The line
            // key is the header number followed by the serial in four digits, so serial 2 gives
            // "MM20261200010002".
            UID02813BM objLogic = TestDb.Logic("DEMO");
            UID02813BE objFirst = objLogic.AddNew(TestDb.Line("MM2026120001", "P1001", "PCS", 3));
            UID02813BE objSecond = objLogic.AddNew(TestDb.Line("MM2026120001", "P2001", "KG", 1.5m));
            objLogic.Trans.Commit();

            Assert.Empty(objFirst.Exceptions);
            Assert.Equal("MM20261200010001", objFirst.MMI_DT);
            Assert.Equal(1, objFirst.SERIAL_NO);
            Assert.Equal("MM20261200010002", objSecond.MMI_DT);
            Assert.Equal(2, objSecond.SERIAL_NO);
            Assert.Equal("Verified", objFirst.DATA_STATUS_CODE);
            // Company, transaction code and warehouse are expected to come from the header, and
            // both names from the part.
            Assert.Equal(new[] { "C01", "OTHER", "W01", "Hex bolt M6", "Zinc plated" }, new[] { objFirst.COMP_CODE, objFirst.TRANS_CODE, objFirst.WH_CODE, objFirst.ITEM_NAME01, objFirst.ITEM_NAME02 });
            Assert.Equal(new DateTime(2026, 12, 1), objFirst.TRANS_DATE);
            Assert.Equal("DEMO", objFirst.UZADD_USER);
            Dictionary<string, object> objRow = TestDb.Rows("SELECT * FROM MMIDTLM WHERE MMI_DT = 'MM20261200010002'")[0];
            Assert.Equal("P2001", objRow["ITEM_NO"]);
            // The stored quantity is converted to decimal before comparing, since the column value
            // need not come back as a decimal.
            Assert.Equal(1.5m, Convert.ToDecimal(objRow["TRANS_QTY"]));
            Assert.Equal("DEMO", objRow["ZADD_USER"]);
            Assert.NotEqual("", objRow["ZADD_DATE"]);
        }

        [Fact]
        public void Rights_EachJobIsRefusedWithoutItsRightAndChangesNothing()
        {
            // VIEWER holds only the ACCESS right on UID02813B, so adding, updating and deleting
            // are each refused with their own code.
            TestDb.Sql("INSERT INTO ZZDOCSPERM VALUES ('UID02813B', 'VIEWER', 'ACCESS')");
            UID02813BM objLogic = TestDb.Logic("VIEWER");
            UID02813BE objLine = TestDb.Line("MM2026110001", "P1001", "PCS", 9);
            objLine.MMI_DT = "MM20261100010001";

            Assert.Equal(new[] { "UID02813B:NotAddnewRight" }, Codes(objLogic.AddNew(TestDb.Line("MM2026120001", "P1001", "PCS", 3))));
            Assert.Equal(new[] { "UID02813B:NotUpdateRight" }, Codes(objLogic.Update(objLine)));
            // Exceptions collect on the entity, so they are cleared before the same object is
            // reused for Delete; otherwise the update code would still be listed.
            objLine.Exceptions.Clear();
            Assert.Equal(new[] { "UID02813B:NotDeleteRight" }, Codes(objLogic.Delete(objLine)));
            objLogic.Trans.Commit();
            // Still three lines, and the targeted line keeps quantity 100, so none of the refused
            // jobs wrote anything.
            Assert.Equal(3, TestDb.Rows("SELECT * FROM MMIDTLM").Count);
            Assert.Equal(100m, Convert.ToDecimal(TestDb.Rows("SELECT TRANS_QTY FROM MMIDTLM WHERE MMI_DT = 'MM20261100010001'")[0]["TRANS_QTY"]));

            // NOBODY has no rights row at all, so even browsing and searching return
            // NotAccessRight.
            UID02813BE objNobody = TestDb.Logic("NOBODY").Retrieves(new XEventArgs(), new UID02813BE());
            Assert.Equal(new[] { "UID02813B:NotAccessRight" }, Codes(objNobody));
            Assert.Equal(new[] { "UID02813B:NotAccessRight" }, Codes(TestDb.Logic("NOBODY").Search(new XEventArgs(), new UID02813BE())));
        }

        [Fact]
        public void Verify_ReportsMissingCompulsoryFields()
        {
            UID02813BE objEntity = TestDb.Logic("DEMO").Verify(new UID02813BE());
            // The codes come back in the order the checks run: item, then unit, then quantity.
            Assert.Equal(new[] { "ITEM_NO:DataMiss", "UOM_CODE:DataMiss", "TRANS_QTY:DataMiss" }, Codes(objEntity));
        }

        [Fact]
        public void Verify_ReportsUnknownCodesAndLocationOutsideTheWarehouse()
        {
            UID02813BM objLogic = TestDb.Logic("DEMO");
            UID02813BE objEntity = TestDb.Line("MM2099", "NOPART", "BAG", 1);
            objEntity.TRANS_UDFX3 = "PINK";
            objEntity.TRANS_UDFX4 = "XXL";
            objEntity.TRANS_UDFX1 = "B-01";
            objEntity.WH_CODE = "W01";
            // The unknown part is reported twice under ITEM_NO, and location B-01 is refused
            // against warehouse W01 alongside the unknown color and size codes.
            Assert.Equal(new[] { "MMI_NO:DataNotFd", "ITEM_NO:DataNotFd", "ITEM_NO:DataNotFd", "UOM_CODE:DataNotFd", "TRANS_UDFX1:DataNotFd", "TRANS_UDFX3:DataNotFd", "TRANS_UDFX4:DataNotFd" }, Codes(objLogic.Verify(objEntity)));

            UID02813BE objClean = TestDb.Line("MM2026110002", "P3001", "L", 2);
            objClean.TRANS_UDFX1 = "B-02";
            objClean.WH_CODE = "W02";
            objClean.TRANS_UDFX3 = "RED";
            objClean.TRANS_UDFX4 = "M";
            // The list overload returns one checked entity per input, in order. The clean line
            // takes company C02 from its header, and the blank line gets its three missing-field
            // codes.
            List<UID02813BE> aChecked = objLogic.Verify(new List<UID02813BE> { objClean, new UID02813BE() });
            Assert.Equal(2, aChecked.Count);
            Assert.Empty(aChecked[0].Exceptions);
            Assert.Equal("C02", aChecked[0].COMP_CODE);
            Assert.Equal(3, aChecked[1].Exceptions.Count);
        }

        [Fact]
        public void Default_FillsStoredDefaultsHeaderDataAndPart()
        {
            UID02813BM objLogic = TestDb.Logic("DEMO");
            // An empty line gets the stored defaults: unit PCS and quantity 1.
            UID02813BE objEmpty = objLogic.Default(new UID02813BE());
            Assert.Equal("PCS", objEmpty.UOM_CODE);
            Assert.Equal(1m, objEmpty.TRANS_QTY);

            // A blank unit is filled from the part (KG for P2001), while the given quantity 4 is
            // kept.
            UID02813BE objEntity = objLogic.Default(TestDb.Line("MM2026110002", "P2001", "", 4));
            Assert.Equal(new[] { "C02", "RETURN", "W02", "Steel plate 2mm", "Cold rolled", "KG" }, new[] { objEntity.COMP_CODE, objEntity.TRANS_CODE, objEntity.WH_CODE, objEntity.ITEM_NAME01, objEntity.ITEM_NAME02, objEntity.UOM_CODE });
            Assert.Equal(new DateTime(2026, 11, 15), objEntity.TRANS_DATE);
            Assert.Equal(4m, objEntity.TRANS_QTY);
            Assert.Single(objLogic.Default(new List<UID02813BE> { new UID02813BE() }));
        }

        [Fact]
        public void Retrieves_BrowsesInKeyOrderAndReportsBothEnds()
        {
            // Browsing follows line-key order over the three stored lines. NEXT from the last key
            // gives DataEOF and PREV from the first gives DataBOF, in place of a line.
            Assert.Equal("MM20261100010001", Retrieve("FIRST", "", "").MMI_DT);
            UID02813BE objLast = Retrieve("LAST", "", "");
            Assert.Equal("MM20261100020001", objLast.MMI_DT);
            Assert.Equal("Returned paint", objLast.TRANS_RMK);
            Assert.Equal("Paint", objLast.ITEM_NAME01);
            Assert.Equal("C02", objLast.COMP_CODE);
            Assert.Equal("MM20261100010002", Retrieve("NEXT", "MM20261100010001", "").MMI_DT);
            Assert.Equal("MM20261100010001", Retrieve("PREV", "MM20261100010002", "").MMI_DT);
            Assert.Equal(new[] { "MMI_DT:DataEOF" }, Codes(Retrieve("NEXT", "MM20261100020001", "")));
            Assert.Equal(new[] { "MMI_DT:DataBOF" }, Codes(Retrieve("PREV", "MM20261100010001", "")));
            Assert.Equal("MM20261100010002", Retrieve("", "MM20261100010002", "").MMI_DT);
            // CANCEL goes back to the first line.
            Assert.Equal("MM20261100010001", Retrieve("CANCEL", "", "").MMI_DT);
            // With a header number given, browsing stays inside that header. Its last line is
            // ...0002, so LAST returns it and NEXT from it reports DataEOF.
            Assert.Equal(new[] { "MMI_DT:DataEOF" }, Codes(Retrieve("NEXT", "MM20261100010002", "MM2026110001")));
            Assert.Equal("MM20261100010002", Retrieve("LAST", "", "MM2026110001").MMI_DT);
        }

        [Fact]
        public void Retrieves_OrderSettingTurnsTheOrderRound()
        {
            // Setting ZZOrderByAsc to NO for DEMO reverses the order. FIRST then returns the
            // highest key, and NEXT and PREV swap directions.
            TestDb.Sql("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'DEMO', 'NO')");
            Assert.Equal("MM20261100020001", Retrieve("FIRST", "", "").MMI_DT);
            Assert.Equal("MM20261100010001", Retrieve("NEXT", "MM20261100010002", "").MMI_DT);
            Assert.Equal("MM20261100020001", Retrieve("PREV", "MM20261100010002", "").MMI_DT);
        }

        [Fact]
        public void Retrieves_WithoutLinesReportsDataBlank()
        {
            // With no lines, FIRST reports DataBlank and leaves the entity Unproven, while CANCEL
            // still returns a Verified entity.
            TestDb.Sql("DELETE FROM MMIDTLM");
            UID02813BE objEntity = Retrieve("FIRST", "", "");
            Assert.Equal(new[] { "MMI_DT:DataBlank" }, Codes(objEntity));
            Assert.Equal("Unproven", objEntity.DATA_STATUS_CODE);
            Assert.Equal("Verified", Retrieve("CANCEL", "", "").DATA_STATUS_CODE);
        }

        [Fact]
        public void Retrieves_LookupMatchesOneColumnOrAnyColumn()
        {
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = "LOOKUP";
            // LOOKUP_COLUMN_NAME names one column as "TABLE.COLUMN". "nut" matches no item number,
            // so nothing is found and the entity stays Unproven.
            objArgs.Data["LOOKUP_DATA"] = "nut";
            objArgs.Data["LOOKUP_COLUMN_NAME"] = "MMIDTLM.ITEM_NO";
            Assert.Equal("Unproven", TestDb.Logic("DEMO").Retrieves(objArgs, new UID02813BE()).DATA_STATUS_CODE);

            objArgs.Data["LOOKUP_DATA"] = "P1002";
            Assert.Equal("MM20261100010002", TestDb.Logic("DEMO").Retrieves(objArgs, new UID02813BE()).MMI_DT);

            objArgs.Data["LOOKUP_DATA"] = "paint";
            // A list starting with ';' searches each listed column; "paint" is found within the
            // remark "Returned paint".
            objArgs.Data["LOOKUP_COLUMN_NAME"] = ";MMIDTLM.MMI_NO;MMIDTLM.ITEM_NO;MMIDTLM.TRANS_RMK";
            Assert.Equal("MM20261100020001", TestDb.Logic("DEMO").Retrieves(objArgs, new UID02813BE()).MMI_DT);
        }

        [Fact]
        public void Update_ChangesTheStoredLineAndKeepsItsKey()
        {
            UID02813BM objLogic = TestDb.Logic("DEMO");
            // The line is loaded through a separate Retrieve so it carries its stored key; only
            // the quantity and one user field are then changed.
            UID02813BE objLine = Retrieve("", "MM20261100010002", "");
            objLine.TRANS_QTY = 75;
            objLine.TRANS_UDFX3 = "BLUE";
            UID02813BE objSaved = objLogic.Update(objLine);
            objLogic.Trans.Commit();

            Assert.Empty(objSaved.Exceptions);
            Assert.Equal("DEMO", objSaved.UZCHG_USER);
            Dictionary<string, object> objRow = TestDb.Rows("SELECT * FROM MMIDTLM WHERE MMI_DT = 'MM20261100010002'")[0];
            Assert.Equal(75m, Convert.ToDecimal(objRow["TRANS_QTY"]));
            Assert.Equal("BLUE", objRow["TRANS_UDFX3"]);
            // SQLite hands integers back as long, hence 2L; the serial number is unchanged by the
            // update.
            Assert.Equal(2L, objRow["SERIAL_NO"]);
            Assert.Equal(3, TestDb.Rows("SELECT * FROM MMIDTLM").Count);
        }

        [Fact]
        public void UpdateAndDelete_NeedAStoredKey()
        {
            UID02813BM objLogic = TestDb.Logic("DEMO");
            UID02813BE objNoKey = TestDb.Line("MM2026110001", "P1001", "PCS", 1);
            // Without MMI_DT neither Update nor Delete goes ahead; a key that matches no row
            // reports DataNotFd instead.
            Assert.Equal(new[] { "MMI_DT:DataMiss" }, Codes(objLogic.Update(objNoKey)));
            Assert.Equal(new[] { "MMI_DT:DataMiss" }, Codes(objLogic.Delete(TestDb.Line("", "", "", 0))));

            UID02813BE objUnknown = TestDb.Line("MM2026110001", "P1001", "PCS", 1);
            objUnknown.MMI_DT = "MM20261100019999";
            Assert.Equal(new[] { "MMI_DT:DataNotFd" }, Codes(objLogic.Update(objUnknown)));
            objUnknown.Exceptions.Clear();
            Assert.Equal(new[] { "MMI_DT:DataNotFd" }, Codes(objLogic.Delete(objUnknown)));
        }

        [Fact]
        public void Delete_RemovesTheLine()
        {
            UID02813BM objLogic = TestDb.Logic("DEMO");
            UID02813BE objLine = new UID02813BE();
            objLine.MMI_DT = "MM20261100010001";
            Assert.Empty(objLogic.Delete(objLine).Exceptions);
            objLogic.Trans.Commit();
            Assert.Empty(TestDb.Rows("SELECT * FROM MMIDTLM WHERE MMI_DT = 'MM20261100010001'"));
            Assert.Equal(2, TestDb.Rows("SELECT * FROM MMIDTLM").Count);
        }

        [Fact]
        public void Search_ReturnsMatchingLinesWithTheirKeys()
        {
            XEventArgs objArgs = new XEventArgs();
            // Search criteria come in numbered pairs: Tn names a "TABLE.COLUMN" and Vn its value.
            // Here the header number and a year-month prefix of the header's transaction date
            // narrow the result to two lines.
            objArgs.Data["T2"] = "MMIDTLM.MMI_NO";
            objArgs.Data["V2"] = "MM2026110001";
            objArgs.Data["T3"] = "MMIHDTM.TRANS_DATE";
            objArgs.Data["V3"] = "2026-11";
            Wxf objWxf = TestDb.Logic("DEMO").Search(objArgs, new UID02813BE()).Wxf;
            Assert.Equal(2, objWxf.Rows.Count);
            Assert.Equal("Hex nut M6", objWxf.Rows[1]["ITEM_NAME01"]);
            // PK_DATA holds the row key as base64-encoded name=value data, which Spliter decodes
            // back to MMI_DT.
            Spliter objSpliter = new Spliter((string)objWxf.Rows[1]["PK_DATA"]);
            objSpliter.DecodeBase64 = true;
            objSpliter.Split();
            Assert.Equal("MM20261100010002", objSpliter["MMI_DT"]);

            // Adding the item number as a third pair narrows the result to one row.
            objArgs.Data["T1"] = "MMIDTLM.ITEM_NO";
            objArgs.Data["V1"] = "P1002";
            Assert.Single(TestDb.Logic("DEMO").Search(objArgs, new UID02813BE()).Wxf.Rows);
        }

        [Fact]
        public void UserDefine_HandsTheEntityBack()
        {
            UID02813BE objEntity = TestDb.Line("MM2026110001", "P1001", "PCS", 1);
            // Assert.Same checks that the very instance passed in comes back.
            Assert.Same(objEntity, TestDb.Logic("DEMO").UserDefine(new XEventArgs(), objEntity));
        }

        [Fact]
        public void DataPermission_LimitsAUserToLinesStampedWithItsCode()
        {
            // CLERK copies all of DEMO's screen rights and gets a data permission on MMIDTLM with
            // security code NORTH and right 30.
            TestDb.Sql("INSERT INTO ZZDOCSPERM SELECT UID_CODE, 'CLERK', RIGHT_CODE FROM ZZDOCSPERM WHERE LOGON_ID = 'DEMO'");
            TestDb.Sql("INSERT INTO ZZDATAPERM (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('CLERK', 'MMIDTLM', 'NORTH', 30)");
            TestDb.Sql("INSERT INTO ZZLIVE VALUES ('CLERK-BLOCK', 'CLERK', 'en')");
            UID02813BM objLogic = TestDb.Logic("CLERK");
            UID02813BE objAdded = objLogic.AddNew(TestDb.Line("MM2026120001", "P1001", "PCS", 3));
            objLogic.Trans.Commit();
            // A new line is stamped with the user's security code and right from ZZDATAPERM.
            Assert.Equal("NORTH", objAdded.USECURITY_CODE1);
            Assert.Equal(30L, TestDb.Rows("SELECT ZSECURITY_RIGHT FROM MMIDTLM WHERE MMI_DT = 'MM20261200010001'")[0]["ZSECURITY_RIGHT"]);

            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = "FIRST";
            // CLERK browses only its own stamped line, and the older lines are invisible to its
            // Update and Delete, which report DataNotFd.
            Assert.Equal("MM20261200010001", TestDb.Logic("CLERK").Retrieves(objArgs, new UID02813BE()).MMI_DT);
            UID02813BE objOther = Retrieve("", "MM20261100010001", "");
            Assert.Equal(new[] { "MMI_DT:DataNotFd" }, Codes(TestDb.Logic("CLERK").Update(objOther)));
            objOther.Exceptions.Clear();
            Assert.Equal(new[] { "MMI_DT:DataNotFd" }, Codes(TestDb.Logic("CLERK").Delete(objOther)));

            UID02813BM objSearcher = TestDb.Logic("CLERK");
            // Search takes the user from the session block, so CLERK-BLOCK is set to make the
            // permission apply; DEMO still sees all four lines.
            objSearcher.ZZLiveBlock = "CLERK-BLOCK";
            Wxf objWxf = objSearcher.Search(new XEventArgs(), new UID02813BE()).Wxf;
            Assert.Equal(new object[] { "MM20261200010001" }, objWxf.Rows.Select(r => r["MMI_DT"]).ToArray());
            Assert.Equal(4, TestDb.Logic("DEMO").Search(new XEventArgs(), new UID02813BE()).Wxf.Rows.Count);
        }
    }
}
