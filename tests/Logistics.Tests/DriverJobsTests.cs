/*
 * Tests the driver jobs against the database: expense claims, salaries shared over pacts, fines,
 * commission schemes, expense items, fuel cards, amortised costs and SMS. Helpers create drivers,
 * trucks, pacts, reports and bills with names carrying a per-test tag, and each test reads its
 * rows back through the managers that wrote them. NextRequest closes the NHibernate session where
 * a page's request would end, so later reads load from the database. The SMS test checks what
 * reached the gateway through APIClient.AcceptedMessages, a static list shared by every client in
 * the process.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using ImApiDotNet;
using Logistics.BusinessFacade.Drivers;
using Logistics.BusinessFacade.InfoManage;
using Logistics.BusinessFacade.SpeechSMS;
using Logistics.BusinessFacade.TakeManage;
using Logistics.DAL;
using Logistics.Model.Drivers;
using Logistics.Model.InfoManage;
using Logistics.Model.TakeManage;
using Xunit;

namespace Logistics.Tests
{
    public class DriverJobsTests
    {
        /// <summary>
        /// Eight hex characters from a new Guid, added to names so filters match only this test's
        /// rows.
        /// </summary>
        private static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // a web page's request ends with its NHibernate session; the next request starts a new one
        private static void NextRequest()
        {
            NHHelper.Instance.CloseSession();
        }

        /// <summary>
        /// Counts the first table's rows that match a DataTable.Select filter.
        /// </summary>
        private static int Count(DataSet ds, string filter)
        {
            return ds.Tables[0].Select(filter).Length;
        }

        private static long NewDriver(string name)
        {
            // The name is also used as the person code.
            EmployeeEntity e = new EmployeeEntity { Name = name, PersonCode = name };
            new EmployeeMgr().Insert(e);
            return e.PKID;
        }

        private static long NewTruck(string truckNo)
        {
            TruckEntity t = new TruckEntity { TruckNo = truckNo, State = "正常", DataState = "正常" };
            new TruckMgr().Insert(t);
            return t.PKID;
        }

        /// <summary>
        /// The pact belongs to the company (是), goes and arrives today, and carries the given
        /// carriage. Save's return value is the pact id.
        /// </summary>
        private static long NewPact(string code, long truckId, long driverId, decimal carriage)
        {
            PactEntity p = new PactEntity
            {
                BillID = code, TruckID = truckId, DriverID = driverId, Carriage = carriage, IsBelongCom = "是",
                GoTime = DateTime.Today, ArriveTime = DateTime.Today, OperaterDate = DateTime.Now
            };
            return new PactMgr().Save(p);
        }

        // an expense report over the pacts: 40 deducted from the driver's salary, 60 not
        private static long NewReport(string pactIds)
        {
            DriverAccountEntity a = new DriverAccountEntity { Accountant = "会计", Operater = "op", JieSuanDate = DateTime.Today, OperaterDate = DateTime.Now };
            ArrayList details = new ArrayList
            {
                new DriverAccountDetailEntity { FeeProjectId = 1, Jine = 40m, MinusSalary = 1 },
                new DriverAccountDetailEntity { FeeProjectId = 1, Jine = 60m, MinusSalary = 0 }
            };
            // pactIds is a comma-separated id list. The report's Id is read after the save has set
            // it.
            new DriverAccountMgr().SaveDriverBaoZhang(a, details, new ArrayList(), pactIds);
            return a.Id;
        }

        [Fact]
        public void DriverExpenseClaim_IsSavedWithPactsLinesAndDeductions_ThenChangedAndDeleted()
        {
            string tag = Tag();
            DriverAccountMgr mgr = new DriverAccountMgr();
            long driver = NewDriver("报账司机" + tag);
            long truck = NewTruck("京A" + tag);
            long p1 = NewPact("HT1" + tag, truck, driver, 500m);
            long p2 = NewPact("HT2" + tag, truck, driver, 400m);

            DriverAccountEntity a = new DriverAccountEntity { Accountant = "会计", Operater = "op", JieSuanDate = DateTime.Today, OperaterDate = DateTime.Now, Remark = "r" + tag };
            ArrayList details = new ArrayList
            {
                new DriverAccountDetailEntity { FeeProjectId = 1, Jine = 30m, MinusSalary = 1 },
                new DriverAccountDetailEntity { FeeProjectId = 2, Jine = 70m }
            };
            // One salary row for the driver, so FindDrvierSalary has a row to find and delete
            // later.
            ArrayList salary = new ArrayList { new DriverAccountSalaryEntity { DriverPKID = driver, Rate = 0.1m, Salary = 90m } };
            // an empty and a non-numeric id among the pact ids are skipped
            mgr.SaveDriverBaoZhang(a, details, salary, p1 + ",," + p2 + ",x");

            Assert.Equal("r" + tag, mgr.FindById(a.Id).Remark);
            // Both fee lines are kept, whatever their MinusSalary.
            Assert.Equal(new[] { 30m, 70m }, mgr.FindDriverDetailFee(a.Id).Select(d => d.Jine).OrderBy(j => j).ToArray());
            Assert.Equal(new[] { p1, p2 }, mgr.FindDriverAccountPact(a.Id).Select(p => p.PactID).OrderBy(i => i).ToArray());
            Assert.Equal(2, mgr.FindDriverAccountPactVO(a.Id).Count);
            // A pact taken into a report is marked 是 in IsBaoZhang.
            Assert.Equal("是", new PactMgr().GetPact(p1).IsBaoZhang);
            Assert.Equal(0m, mgr.GetSiJiShouXianSum(p1 + "," + p2)); // no cash collected by the driver
            // The arguments include the bill prefix HT and 是 as the reported state; both of this
            // test's pacts are found.
            Assert.Equal(2, mgr.FindForBaoZhang(DateTime.Today, DateTime.Today, "", "HT", "", "是").Count(v => v.BillID.EndsWith(tag)));
            DataTable history = mgr.FindDriverAccountHistory(DateTime.Today, DateTime.Today, "HT1" + tag, "", "").Tables[0];
            Assert.Single(history.Rows);
            // A single history row covers the whole report, with its pact count and driver name.
            Assert.Equal(2, history.Rows[0]["PactCount"]);
            Assert.Equal("报账司机" + tag, history.Rows[0]["DriverName"]);
            // Searching by truck number finds the same report.
            Assert.Single(mgr.FindDriverAccountHistory(DateTime.Today, DateTime.Today, "", "", "京A" + tag).Tables[0].Rows);
            long salaryId = mgr.FindDrvierSalary(a.Id).Single().Id;

            // saved again with only the second pact: the pact list is replaced
            mgr.SaveDriverBaoZhang(a, new ArrayList(), new ArrayList(), p2.ToString());
            // Saving again keeps only p2.
            Assert.Equal(p2, mgr.FindDriverAccountPact(a.Id).Single().PactID);

            NextRequest();
            // Removes the salary row first, then the report itself.
            mgr.DeleteSalaryEntity(salaryId);
            Assert.Empty(mgr.FindDrvierSalary(a.Id));
            mgr.Delete(a.Id);
            Assert.Null(mgr.FindById(a.Id));
            // Once the report is deleted, it is missing from history as well.
            Assert.Empty(mgr.FindDriverAccountHistory(DateTime.Today, DateTime.Today, "HT2" + tag, "", "").Tables[0].Rows);
        }

        [Fact]
        public void DriverSalary_IsSavedPerReport_SharedOverItsPacts_ChangedAndVoided()
        {
            string tag = Tag();
            DriverSalaryMgr mgr = new DriverSalaryMgr();
            long driver = NewDriver("工资司机" + tag);
            long truck = NewTruck("沪B" + tag);
            long p1 = NewPact("GZ1" + tag, truck, driver, 600m);
            long p2 = NewPact("GZ2" + tag, truck, driver, 600m);
            long report = NewReport(p1 + "," + p2);

            // Before a salary is saved, the report is listed as lacking one, by report id and
            // truck number.
            Assert.Equal(1, Count(mgr.NotDriverSalaryFind(), "司机报账ID=" + report + " AND 车号='沪B" + tag + "'"));
            // Only the 40 line has MinusSalary = 1, so 40 is deducted. The 60 line is not.
            Assert.Equal(40m, mgr.GetTotalOutForDriverSalary((int)report));

            // Amounts are strings here. MainDriverSalary 300 and ViceDriverSalary 100 are the
            // figures shared over the report's pacts.
            DriverSalaryEntity s = new DriverSalaryEntity
            {
                RelationPKID = report.ToString(), BaoZhangID = (int)report, DriverPercentID = "7", ManageFee = "10",
                MainDriverRate = "0.1", MainDriverSalary = "300", ViceDriverRate = "0.05", ViceDriverSalary = "100",
                Accountant = "会计", JieSuanDate = DateTime.Today, Operater = "op", OperaterDate = DateTime.Now, Memo = "m" + tag, TotalIn = "900"
            };
            Assert.True(mgr.Save(s));
            NextRequest();
            DriverSalaryEntity saved = mgr.FindByRelationPKId(report.ToString());
            Assert.Equal("7", saved.DriverPercentID);
            Assert.Equal("正常", saved.State);
            // "900" comes back as "900.00", with two decimals.
            Assert.Equal("900.00", saved.TotalIn);
            // 300 main plus 100 vice makes 400, shared over two pacts, so each pact's
            // AvgDriverSalary is 200.
            Assert.Equal(200m, new PactMgr().GetPact(p1).AvgDriverSalary);
            // Once the salary is saved, the report leaves the list of reports without a salary.
            Assert.Equal(0, Count(mgr.NotDriverSalaryFind(), "司机报账ID=" + report));
            DataSet found = mgr.Find("沪B" + tag, "工资司机" + tag, DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd"));
            Assert.Single(found.Tables[0].Rows);

            // saving the same report again changes its row
            s.PKID = 0;
            s.MainDriverSalary = "500";
            // Even with PKID 0, the row found by report id is updated: 500 + 100 = 600 over two
            // pacts gives 300 per pact.
            Assert.True(mgr.Save(s));
            Assert.Equal(saved.PKID, mgr.FindByRelationPKId(report.ToString()).PKID);
            Assert.Equal("500.00", mgr.FindById(saved.PKID).MainDriverSalary);
            NextRequest();
            Assert.Equal(300m, new PactMgr().GetPact(p2).AvgDriverSalary);

            Assert.True(mgr.Delete(saved.PKID));
            // Delete marks the salary 作废 instead of removing it, and Find no longer returns it.
            Assert.Equal("作废", mgr.FindById(saved.PKID).State);
            Assert.Empty(mgr.Find("沪B" + tag, "", DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd")).Tables[0].Rows);
            // An id that does not exist returns false.
            Assert.False(mgr.Delete(-1));

            // a report over no pacts fails at sharing the salary: nothing of it is kept
            long empty = NewReport("");
            // A report built with an empty pact list has no pacts to share the salary over, so
            // Save returns false.
            Assert.False(mgr.Save(new DriverSalaryEntity { RelationPKID = empty.ToString(), BaoZhangID = (int)empty, MainDriverSalary = "300", JieSuanDate = DateTime.Today, OperaterDate = DateTime.Now }));
            Assert.Null(mgr.FindByRelationPKId(empty.ToString()));
        }

        [Fact]
        public void DriverFines_AreRecordedFoundByDriverChangedAndDeleted()
        {
            string tag = Tag();
            DriverPunishMgr mgr = new DriverPunishMgr();
            long driver = NewDriver("罚款司机" + tag);
            // Fine a is today and deducted from salary; b is forty days back.
            DriverPunishEntity a = new DriverPunishEntity { DriverPKID = driver, PunishDate = DateTime.Today, PunishMoney = 200m, PunishCause = "超速", MinusSalary = true, CreateDate = DateTime.Now };
            DriverPunishEntity b = new DriverPunishEntity { DriverPKID = driver, PunishDate = DateTime.Today.AddDays(-40), PunishMoney = 50m, PunishCause = "违停", CreateDate = DateTime.Now };
            mgr.Save(a);
            mgr.Save(b);

            // A range from yesterday to today finds only a, with 是 shown as its deduction flag.
            DataTable found = mgr.FindHistroy(DateTime.Today.AddDays(-1), DateTime.Today, "罚款司机" + tag).Tables[0];
            Assert.Single(found.Rows);
            Assert.Equal("是", found.Rows[0]["DP_MinusSalaryDisplay"]);
            // Sixty days back and the bare tag as driver name find both fines.
            Assert.Equal(2, mgr.FindHistroy(DateTime.Today.AddDays(-60), DateTime.Today, tag).Tables[0].Rows.Count);

            b.PunishMoney = 80m;
            mgr.Save(b);
            // Saving b again changes its amount.
            Assert.Equal(80m, mgr.GetById(b.Id).PunishMoney);
            mgr.Delete(a.Id);
            // Delete removes the fine, and GetById returns null.
            Assert.Null(mgr.GetById(a.Id));
            Assert.Single(mgr.FindHistroy(DateTime.Today.AddDays(-60), DateTime.Today, tag).Tables[0].Rows);
        }

        [Fact]
        public void CommissionSchemes_AreSavedAsAListChangedAndDeleted()
        {
            string tag = Tag();
            DriverSalaryPercentMgr mgr = new DriverSalaryPercentMgr();
            DriverSalaryPercentEntity a = new DriverSalaryPercentEntity { Name = "方案甲" + tag, MainSalaryPercent = 0.1m, ViceSalaryPercent = 0.05m };
            DriverSalaryPercentEntity b = new DriverSalaryPercentEntity { Name = "方案乙" + tag, MainSalaryPercent = 0.2m };
            // A single Save call writes every scheme in the list.
            mgr.Save(new ArrayList { a, b });

            // A * wildcard matches names ending in the tag.
            Assert.Equal(2, Count(mgr.Find(), "SP_Name LIKE '*" + tag + "'"));
            Assert.Equal(2, mgr.List().Count(x => x.Name.EndsWith(tag)));
            // the salary page lists only schemes with a truck model
            Assert.Equal(0, Count(new DriverSalaryMgr().Find(), "名称 LIKE '*" + tag + "'"));

            b = mgr.GetById(b.Id);
            b.ViceSalaryPercent = 0.08m;
            mgr.Save(new ArrayList { b });
            // Saving the reloaded b in a list updates it.
            Assert.Equal(0.08m, mgr.GetById(b.Id).ViceSalaryPercent);
            mgr.Delete(a.Id);
            // Delete removes the scheme, and GetById returns null.
            Assert.Null(mgr.GetById(a.Id));
            Assert.Equal(1, Count(mgr.Find(), "SP_Name LIKE '*" + tag + "'"));
        }

        [Fact]
        public void DriverExpenseItems_AreSavedListedChangedAndVoided()
        {
            string tag = Tag();
            DriverAccountPrjMgr mgr = new DriverAccountPrjMgr();
            DriverAccountPrjEntity a = new DriverAccountPrjEntity { Name = "过路费" + tag, DataState = true, MinusSalary = 0 };
            DriverAccountPrjEntity b = new DriverAccountPrjEntity { Name = "罚款" + tag, DataState = true, MinusSalary = 1 };
            mgr.Save(a);
            mgr.Save(b);

            Assert.Equal(2, Count(mgr.Find(), "Name LIKE '*" + tag + "'"));
            Assert.Equal(2, mgr.GetDriverFeeProjects().Count(x => x.Name.EndsWith(tag)));

            b.Memo = "改" + tag;
            mgr.Save(b);
            Assert.Equal("改" + tag, mgr.GetById(b.PKID).Memo);
            // Delete only sets DataState to false. The item still loads, but Find and
            // GetDriverFeeProjects omit it.
            mgr.Delete(a.PKID);
            Assert.False(mgr.GetById(a.PKID).DataState);
            Assert.Equal(1, Count(mgr.Find(), "Name LIKE '*" + tag + "'"));
            Assert.Single(mgr.GetDriverFeeProjects().Where(x => x.Name.EndsWith(tag)));
        }

        [Fact]
        public void FuelCards_AreInsertedChangedAndDeleted()
        {
            string tag = Tag();
            GasCardMgr mgr = new GasCardMgr();
            Assert.True(mgr.Insert(new GasCardEntity { CardNo = "卡1" + tag, Holder = "张三" }));
            Assert.True(mgr.Insert(new GasCardEntity { CardNo = "卡2" + tag, Holder = "李四", Memo = "备用" }));

            // Sorted by card number, so rows[0] is card 1.
            DataRow[] rows = mgr.Find().Tables[0].Select("加油卡编号 LIKE '*" + tag + "'", "加油卡编号");
            Assert.Equal(2, rows.Length);
            int id = Convert.ToInt32(rows[0]["PKID"]);
            // A new card starts with a current amount of 0.
            Assert.Equal(0m, mgr.FindById(id).CurrentJine);

            Assert.True(mgr.Modify(id, new GasCardEntity { CardNo = "卡1" + tag, Holder = "王五" }));
            Assert.Equal("王五", mgr.FindById(id).Holder);
            Assert.True(mgr.Delete(id));
            Assert.Null(mgr.FindById(id));
            // Once the card is deleted, Modify and Delete both return false.
            Assert.False(mgr.Modify(id, new GasCardEntity { CardNo = "x" }));
            Assert.False(mgr.Delete(id));
        }

        [Fact]
        public void AmortisedCostItems_AreInsertedChangedAndVoided()
        {
            string tag = Tag();
            DaiTanProjectMgr mgr = new DaiTanProjectMgr();
            Assert.True(mgr.Insert(new DaiTanProjectEntity { Name = "保险" + tag }));
            Assert.True(mgr.Insert(new DaiTanProjectEntity { Name = "油费" + tag, IsGasCard = "是" }));

            // Sorted by PKID, so rows[0] is the first inserted item. It was inserted without
            // IsGasCard.
            DataRow[] rows = mgr.Find().Tables[0].Select("名称 LIKE '*" + tag + "'", "PKID");
            Assert.Equal(2, rows.Length);
            int id = Convert.ToInt32(rows[0]["PKID"]);
            // An item inserted without IsGasCard reads back 否.
            Assert.Equal("否", mgr.FindById(id).IsGasCard);

            Assert.True(mgr.Modify(id, new DaiTanProjectEntity { Name = "年检" + tag, Memo = "m" }));
            Assert.Equal("年检" + tag, mgr.FindById(id).Name);
            Assert.True(mgr.Delete(id));
            // Delete marks the item 作废, and Find then lists only the other item.
            Assert.Equal("作废", mgr.FindById(id).State);
            Assert.Single(mgr.Find().Tables[0].Select("名称 LIKE '*" + tag + "'"));
        }

        [Fact]
        public void TruckAmortisedCosts_AreInsertedByMonthFoundChangedAndVoided()
        {
            string tag = Tag();
            TruckDaiTanFeeMgr mgr = new TruckDaiTanFeeMgr();
            int truck = (int)NewTruck("粤C" + tag);
            DaiTanProjectMgr projects = new DaiTanProjectMgr();
            projects.Insert(new DaiTanProjectEntity { Name = "保险" + tag });
            projects.Insert(new DaiTanProjectEntity { Name = "路桥" + tag });
            DataRow[] prj = projects.Find().Tables[0].Select("名称 LIKE '*" + tag + "'", "PKID");
            int p1 = Convert.ToInt32(prj[0]["PKID"]), p2 = Convert.ToInt32(prj[1]["PKID"]);
            // Two fees in different months, so month filtering can be checked.
            DateTime day = new DateTime(2023, 3, 15);

            Assert.True(mgr.Insert(Fee(truck, p1, "1200", day)));
            Assert.True(mgr.Insert(Fee(truck, p2, "300.5", new DateTime(2023, 11, 2))));

            // Arguments are truck number, project (0 here), and from/to dates as yyyy-MM-dd. The
            // March range returns only the March fee.
            DataTable march = mgr.Find("粤C" + tag, 0, "2023-03-01", "2023-03-31").Tables[0];
            Assert.Single(march.Rows);
            // The month is derived from JingBanDate as yyyyMM: 2023-03-15 gives 202303.
            Assert.Equal("202303", march.Rows[0]["所属月份"]);
            Assert.Equal("保险" + tag, march.Rows[0]["费用项目名称"]);
            // Filtering by p2 over the whole year finds only the November fee.
            Assert.Single(mgr.Find("粤C" + tag, p2, "2023-01-01", "2023-12-31").Tables[0].Rows);
            int id = Convert.ToInt32(march.Rows[0]["PKID"]);

            TruckDaiTanFeeEntity fee = Fee(truck, p1, "1500", new DateTime(2023, 4, 1));
            Assert.True(mgr.Modify(id, fee));
            TruckDaiTanFeeEntity read = mgr.FindById(id);
            // Modifying with an April date moves the fee to 202304.
            Assert.Equal("202304", read.Month);
            Assert.Equal(1500m, decimal.Parse(read.Jine));
            Assert.True(mgr.Delete(id));
            Assert.Equal("作废", mgr.FindById(id).State);
            // -1 matches no fee, so Delete returns false.
            Assert.False(mgr.Delete(-1));
            // Find without arguments still lists both of the truck's fees, including the voided
            // one.
            Assert.Equal(2, mgr.Find().Tables[0].Select("车辆ID=" + truck).Length);
        }

        private static TruckDaiTanFeeEntity Fee(int truck, int project, string jine, DateTime day)
        {
            return new TruckDaiTanFeeEntity
            {
                TruckID = truck, ProjectID = project, Jine = jine, JingBanRen = "经办", JingBanDate = day,
                Accountant = "会计", Operater = "op", OperaterDate = DateTime.Now
            };
        }

        [Fact]
        public void Sms_IsSentToConsignorOrConsigneeMobile_AndHistoryAndReportsAreRead()
        {
            string tag = Tag();
            // m1 is 139 plus eight random digits, and m2 has the same digits after 138, so the two
            // numbers differ only in the prefix.
            string m1 = "139" + new Random().Next(10000000, 99999999);
            string m2 = "138" + m1.Substring(3);
            // b1's consignor has mobile m1 and its consignee has only a landline number. b2's
            // consignor has m2 and its consignee has m1.
            long b1 = NewBill("SMS1" + tag, m1, "010-1234567");
            long b2 = NewBill("SMS2" + tag, m2, m1);
            MsgHistoryMgr mgr = new MsgHistoryMgr();
            string tip;

            // The id list contains an empty entry. Type 001 texts each bill's consignor, so m1 and
            // m2 get one message each.
            Assert.True(mgr.SendMsg(b1 + ",," + b2, "op" + tag, "001", out tip));
            Assert.Equal("", tip);
            Assert.Single(APIClient.AcceptedMessages.Where(x => x.Mobile == m1));
            // Both bills' goods are named 鞋+tag, because NewBill drops the first four characters
            // of the bill code.
            Assert.Single(APIClient.AcceptedMessages.Where(x => x.Mobile == m2 && x.Content.Contains("鞋" + tag)));

            // the consignee of the first bill has no mobile number: only the second bill's consignee gets one
            Assert.True(mgr.SendMsg(b1 + "," + b2, "op" + tag, "002", out tip));
            Assert.Equal(2, APIClient.AcceptedMessages.Count(x => x.Mobile == m1));
            // b1 gets no 002 history, since its consignee has no mobile number.
            Assert.Empty(mgr.Find(b1, "002").Tables[0].Rows);

            DataTable h = mgr.Find(b2, "").Tables[0];
            // b2 has one 001 row to m2 and one 002 row to m1.
            Assert.Equal(2, h.Rows.Count);
            Assert.Equal(1, h.Select("MH_Type='001' AND MH_MobilePhone='" + m2 + "' AND MH_TypeDisplay='通知发货人'").Length);
            // The arguments include bill code, type 001, today's dates and report code 0.
            // receiveRPT reports every accepted message with code 0, which is shown as 发送成功.
            DataTable r = mgr.Find("SMS1" + tag, "", "001", DateTime.Today, DateTime.Today, "0").Tables[0];
            Assert.Single(r.Rows);
            Assert.Equal("发送成功", r.Rows[0]["RPT_CodeDisplay"]);
            Assert.Equal(m1, r.Rows[0]["MH_MobilePhone"]);
        }

        private static long NewBill(string code, string consignMobile, string inceptMobile)
        {
            FreightBillEntity bill = new FreightBillEntity
            {
                BillCode = code, ConsignCustomerName = "发货" + code, ConsignCustomerTel = "021-66668888", ConsignMobile = consignMobile,
                InceptCustomerName = "收货" + code, InceptCustomerTel = "010-65126677", InceptCustomerMobile = inceptMobile,
                ConsignDate = DateTime.Today, RecordDate = DateTime.Now, PaymentMode = "001", RetakeMode = "001"
            };
            // code.Substring(4) strips the four-character SMS1 or SMS2 prefix and leaves the tag.
            ArrayList goods = new ArrayList { new FreightBillDetailEntity { GoodsName = "鞋" + code.Substring(4), PieceNum = 3 } };
            new FreightBillMgr().Save(bill, new FreightBillMsgSetEntity(), goods, "op");
            // Save is expected to set the bill's PKID.
            return bill.PKID;
        }
    }
}
