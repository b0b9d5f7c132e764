/*
 * Integration tests that run the freight bill managers and their neighbours (pacts, balances,
 * receipts, load/unload, bill registers and dispensing) against the real database reached through
 * NHHelper and OleDbHelper. Each test builds its own cities, bills and related rows, and marks
 * names and codes with a random tag. It then filters every query by that tag, so rows left by
 * other runs never match. Col turns result sets into sorted string arrays, so the assertions do
 * not depend on row order. Several tests close the shared NHHelper session after a write and
 * before the next save or read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Logistics.BusinessFacade.Authority;
using Logistics.BusinessFacade.BalanceManage;
using Logistics.BusinessFacade.BillManage;
using Logistics.BusinessFacade.HuiDan;
using Logistics.BusinessFacade.InfoManage;
using Logistics.BusinessFacade.TakeManage;
using Logistics.DAL;
using Logistics.Model.Authority;
using Logistics.Model.BalanceManage;
using Logistics.Model.BillManage;
using Logistics.Model.HuiDan;
using Logistics.Model.InfoManage;
using Logistics.Model.TakeManage;
using Xunit;

namespace Logistics.Tests
{
    public class FreightBillJobsTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every [Fact], so each test gets its own tag: the
        /// first 8 of the 32 hex digits of a GUID in "N" format.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly FreightBillMgr mgr = new FreightBillMgr();

        /// <summary>
        /// The tag is appended only to the name; PY is kept as given because the numbering test
        /// builds bill codes from it. Callers read c.Id afterwards, so Insert must fill in the key.
        /// </summary>
        private CityEntity City(string name, string py)
        {
            CityEntity c = new CityEntity { Name = name + tag, PY = py };
            new CityMgr().Insert(c);
            return c;
        }

        /// <summary>
        /// BillCode is tag + consignor, e.g. tag "1a2b3c4d" with "A" gives "1a2b3c4dA". That is why
        /// a tag fragment finds the bill by code, and consignor + tag finds it by customer name.
        /// Every bill has carriage 100 and payment and retake codes "001". The message set always
        /// switches on ConsignCustomer_Lr, which the message-set test reads back.
        /// </summary>
        private FreightBillEntity Bill(CityEntity from, CityEntity to, string consignor, DateTime date, params FreightBillDetailEntity[] goods)
        {
            FreightBillEntity b = new FreightBillEntity
            {
                BillCode = tag + consignor, ConsignCityID = from.Id, InceptCityID = to.Id,
                ConsignCustomerName = consignor + tag, InceptCustomerName = "收" + tag, ConsignDate = date,
                RecordDate = DateTime.Now, PaymentMode = "001", RetakeMode = "001", Carriage = 100m, HasQianDan = "是"
            };
            // Save takes the goods as an ArrayList and fills b.PKID, which every caller uses
            // afterwards.
            mgr.Save(b, new FreightBillMsgSetEntity { ConsignCustomer_Lr = 1 }, new ArrayList(goods), "op" + tag);
            return b;
        }

        /// <summary>
        /// Each goods line weighs 10. The tests expect a new line's Remainder to equal its
        /// PieceNum.
        /// </summary>
        private static FreightBillDetailEntity Goods(string name, int pieces)
        {
            return new FreightBillDetailEntity { GoodsName = name, PieceNum = pieces, Heft = 10m };
        }

        /// <summary>
        /// DBNull values become "" through ToString. The ordinal sort orders Chinese text by code
        /// point, e.g. {"鞋","布"} becomes {"布","鞋"} because U+5E03 comes before U+978B.
        /// </summary>
        private static string[] Col(DataSet ds, string col)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[col].ToString()).OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void FreightBillMgr_SavesChangesAuditsArrivesAndVoidsBills()
        {
            CityEntity from = City("发", "FA"), to = City("到", "DA");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 3), Goods("鞋", 2));
            FreightBillEntity b = Bill(from, to, "B", DateTime.Today, Goods("纸", 5));

            // With only a tag fragment as the code filter, both bills of this test match and no
            // others do.
            Assert.Equal(new[] { a.BillCode, b.BillCode }, Col(mgr.FindFreightBill(tag, "", ""), "货运单编号"));
            Assert.True(mgr.CheckExistBill(a.BillCode));
            Assert.False(mgr.CheckExistBill(a.BillCode + "x"));
            // GetFreightBill has overloads by code and by PKID; the code lookup is shown further
            // down to skip voided bills.
            Assert.Equal(a.PKID, mgr.GetFreightBill(a.BillCode).PKID);
            Assert.Equal(new[] { "布", "鞋" }, Col(mgr.FindFreightBillDetails(a.PKID), "货物名称"));
            Assert.Equal(new[] { "布", "鞋" }, Col(mgr.FindFreightBillDetails(a.BillCode), "货物名称"));
            List<FreightBillDetailEntity> goods = mgr.GetFreightBillDetails(a.PKID);
            // No goods have been loaded yet, so the remainders still equal the pieces, 3 and 2.
            Assert.Equal(new[] { 3, 2 }, goods.Select(g => g.Remainder));

            // The VO joins the city names and shows payment code "001" as "现付".
            FreightBillVO vo = mgr.GetFreightBillEntity(a.PKID, 0);
            Assert.Equal(from.Name, vo.ConsignCityName);
            Assert.Equal(to.Name, vo.InceptCityName);
            Assert.Equal("现付", vo.PaymentMode);

            // audited, then changed: the name, one goods line changed, one added; the audit is kept
            mgr.AuditBills(new List<string> { a.PKID.ToString(), "not-a-number" }, "auditor");
            // The audit list holds a non-numeric id. The test only goes on if AuditBills lets that
            // entry pass, while the numeric id is still audited, as the asserts below show.
            NHHelper.Instance.CloseSession();
            a.ConsignCustomerName = "A改" + tag;
            a.GoodsNO = "G" + tag;
            a.ActualArrearage = -20m; // overpaid
            goods[0].PieceNum = 4;
            // goods[1] ("鞋") is left out of this list but is still asserted below, so leaving a
            // line out does not delete it. The new "帽" line is added and goods[0] is updated in
            // place.
            mgr.Save(a, new FreightBillMsgSetEntity { InceptCustomer_Lr = 1 }, new ArrayList { goods[0], Goods("帽", 1) }, "editor");
            NHHelper.Instance.CloseSession();
            FreightBillEntity saved = mgr.GetFreightBill(a.PKID);
            Assert.Equal("A改" + tag, saved.ConsignCustomerName);
            // Saving an audited bill keeps Audit_Lr and AuditMan and only sets ModifyMan.
            Assert.Equal(1, saved.Audit_Lr);
            Assert.Equal("auditor", saved.AuditMan);
            Assert.Equal("editor", saved.ModifyMan);
            Assert.Equal(-20m, mgr.GetFreightBillEntity(a.PKID, 0).ActualArrearage);
            Assert.Equal(a.PKID, mgr.GetFreightBillGoods("G" + tag).PKID);
            // This expects the lines in the order they were stored: the edited line (now 4
            // pieces), the untouched line (2), then the new line (1).
            Assert.Equal(new[] { 4, 2, 1 }, mgr.GetFreightBillDetails(a.PKID).Select(g => g.Remainder));
            Assert.Equal("帽", mgr.GetFreightBillDetail(mgr.GetFreightBillDetails(a.PKID)[2].PKID).GoodsName);

            // Deleting a goods line removes it outright, so the count drops from 3 to 2.
            Assert.True(mgr.DeleteDetails(mgr.GetFreightBillDetails(a.PKID)[2].PKID));
            Assert.Equal(2, mgr.GetFreightBillDetails(a.PKID).Count);

            // settled, then changed: the settlement is kept
            new CustomerBalanceMgr().Save(new CustomerBalanceEntity { CityID = from.Id, GotDate = DateTime.Today, OperaterDate = DateTime.Now, DataState = "正常" },
                new ArrayList { new CustomerBalanceDetailEntity { FreightBillPKID = b.PKID, GetMoney = 100m } });
            // The balance detail takes 100 against bill b, the same as its carriage.
            NHHelper.Instance.CloseSession();
            // Resaving with an empty goods list and a blank message set still keeps the "结帐" mark
            // set by the balance.
            mgr.Save(b, new FreightBillMsgSetEntity(), new ArrayList(), "editor");
            Assert.Equal("结帐", mgr.GetFreightBill(b.PKID).IfBalanced);

            mgr.Arrive(b.PKID, "arriver");
            // Arrive moves CurrentEvent to "004".
            Assert.Equal("004", mgr.GetFreightBill(b.PKID).CurrentEvent);

            Assert.True(mgr.CanFreightBillDelete(a.PKID));
            // b has been both settled and arrived; the test does not separate which of the two
            // blocks the delete.
            Assert.False(mgr.CanFreightBillDelete(b.PKID));
            // Deleting is soft: the row stays readable by PKID with DataState "作废", but lookups by
            // code or GoodsNO return null and tag searches leave it out.
            mgr.Delete(a.PKID, "deleter");
            NHHelper.Instance.CloseSession();
            Assert.Equal("作废", mgr.GetFreightBill(a.PKID).DataState);
            Assert.Null(mgr.GetFreightBill(a.BillCode));
            Assert.Null(mgr.GetFreightBillGoods("G" + tag));
            Assert.Equal(new[] { b.BillCode }, Col(mgr.FindFreightBill(tag, "", ""), "货运单编号"));
        }

        [Fact]
        public void FreightBillMgr_KeepsBillsWhoseGoodsAreOnAPact()
        {
            CityEntity from = City("载", "ZA"), to = City("货", "HU");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 3), Goods("鞋", 2));
            List<FreightBillDetailEntity> goods = mgr.GetFreightBillDetails(a.PKID);
            PactMgr pm = new PactMgr();
            DateTime now = DateTime.Now;
            long pact = pm.Save(new PactEntity { BillID = "P" + tag, StartCityID = from.Id, EndCityID = to.Id, GoTime = now, ArriveTime = now, OperaterDate = now });
            // Two of the three pieces of goods[0] go onto the pact.
            pm.AddCarryingGoods(new PactDetailEntity { ReturnReceiptPKID = pact, FreightBillDetailPKID = goods[0].PKID, PieceNum = 2 }, pact, "002", "op");
            NHHelper.Instance.CloseSession();

            Assert.False(mgr.CanFreightBillDetailDelete(goods[0].PKID));
            Assert.True(mgr.CanFreightBillDetailDelete(goods[1].PKID));
            // One line on a pact is enough to block deleting the whole bill.
            Assert.False(mgr.CanFreightBillDelete(a.PKID));
            // Delete on a bill that cannot be deleted does not throw; it leaves DataState "正常".
            mgr.Delete(a.PKID, "deleter");
            NHHelper.Instance.CloseSession();
            Assert.Equal("正常", mgr.GetFreightBill(a.PKID).DataState);
            // 3 − 2 carried leaves 1 on the first line; the second line stays at 2.
            Assert.Equal(new[] { 1, 2 }, mgr.GetFreightBillDetails(a.PKID).Select(g => g.Remainder));
            DataRow row = mgr.FindFreightBillByPage("", a.BillCode, "", "", "", "", "", "", "", "", DateTime.Today, DateTime.Today, "", false, "", 20, 1).Tables[0].Rows[0];
            Assert.Equal(pact, Convert.ToInt64(row["PactPKID"]));
            // The paged row carries the pact key and the remainder summed over the lines: 1 + 2 =
            // 3.
            Assert.Equal(3, Convert.ToInt32(row["剩余件数"]));
        }

        [Fact]
        public void FreightBillMgr_NumbersBillsByStartCityDayAndDestination()
        {
            // The start city's PY is "Q" plus four tag characters in upper case, so no earlier
            // bill shares this prefix and numbering starts at 0001.
            CityEntity from = City("号", "Q" + tag.Substring(0, 4).ToUpper()), to = City("终", "ZD");
            string day = DateTime.Now.ToString("yyMMdd");
            string first = mgr.GetFreightBillCode(from.Id.ToString(), to.Id.ToString());
            // Code layout is start-city PY, day as yyMMdd, a four-digit sequence, then destination
            // PY, e.g. "QAB12" + day + "0001" + "ZD".
            Assert.Equal(from.PY + day + "0001ZD", first);
            // The bill is first saved under the helper's code and then resaved under the generated
            // one, after which the next code goes up to 0002.
            FreightBillEntity b = Bill(from, to, "号", DateTime.Today, Goods("布", 1));
            b.BillCode = first;
            mgr.Save(b, new FreightBillMsgSetEntity(), new ArrayList(), "op");
            Assert.Equal(from.PY + day + "0002ZD", mgr.GetFreightBillCode(from.Id.ToString(), to.Id.ToString()));
        }

        [Fact]
        public void FreightBillMgr_ListsPagesAndTotalsBillsThroughTheirFilters()
        {
            CityEntity from = City("始", "SF"), to = City("终", "ZF"), other = City("别", "BF");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布" + tag, 3), Goods("鞋", 2));
            FreightBillEntity b = Bill(from, other, "B", DateTime.Today.AddDays(-1), Goods("纸", 5));
            // c lies 30 days back, outside the two-day window used by most queries, but inside the
            // 40-day window of the totals.
            FreightBillEntity c = Bill(other, to, "C", DateTime.Today.AddDays(-30), Goods("纸", 7));
            DateTime begin = DateTime.Today.AddDays(-2), end = DateTime.Today;
            // Each login gets a user tied to an employee, so the page can show employee names for
            // AuditMan and ModifyMan.
            foreach (string login in new[] { "au", "mo" })
            {
                EmployeeEntity e = new EmployeeEntity { Name = login + "名" + tag };
                new EmployeeMgr().Insert(e);
                new UserMgr().Insert(new UserEntity { UserID = login + tag, Password = "x", EmployeeID = e.PKID });
            }
            mgr.AuditBills(new List<string> { a.PKID.ToString() }, "au" + tag);
            NHHelper.Instance.CloseSession();
            mgr.Save(a, new FreightBillMsgSetEntity(), new ArrayList(), "mo" + tag);

            // The arguments are a code fragment, the consign date range begin..end, page size 20
            // and page 1; c falls outside the dates.
            DataSet page = mgr.FindFreightBillByPage("", tag, "", "", "", "", "", "", "", "", begin, end, "", false, "", 20, 1);
            Assert.Equal(new[] { a.BillCode, b.BillCode }, Col(page, "货运单编号"));
            DataRow ra = page.Tables[0].Select("PKID=" + a.PKID)[0];
            Assert.Equal(from.Name, ra["ConsignCityName"]);
            Assert.Equal(to.Name, ra["InceptCityName"]);
            // A bill that is only saved shows "已开票" as its event.
            Assert.Equal("已开票", ra["EventName"]);
            Assert.Equal("mo名" + tag, ra["ModifyManName"]);
            Assert.Equal("au名" + tag, ra["AuditManName"]);
            // The goods names are joined with "," in line order, and GoodsCount sums the pieces, 3
            // + 2 = 5.
            Assert.Equal("布" + tag + ",鞋", ra["GoodsName"]);
            Assert.Equal(5, Convert.ToInt32(ra["GoodsCount"]));
            Assert.Equal("现付", ra["PayMode"]);
            // Retake code "001" shows as "自提".
            Assert.Equal("自提", ra["取货方式"]);
            // With page size 1, page 1 holds a and page 2 holds b, so the paging follows a fixed
            // order.
            Assert.Equal(a.BillCode, Col(mgr.FindFreightBillByPage("", tag, "", "", "", "", "", "", "", "", begin, end, "", false, "", 1, 1), "货运单编号").Single());
            Assert.Equal(b.BillCode, Col(mgr.FindFreightBillByPage("", tag, "", "", "", "", "", "", "", "", begin, end, "", false, "", 1, 2), "货运单编号").Single());
            // The tenth argument filters by destination city; only b goes to other.
            Assert.Equal(new[] { b.BillCode }, Col(mgr.FindFreightBillByPage("", tag, "", "", "", "", "", "", "", other.Id.ToString(), begin, end, "", false, "", 20, 1), "货运单编号"));
            // A goods name in the fourth argument and the start city in the ninth narrow the
            // result to a.
            Assert.Equal(new[] { a.BillCode }, Col(mgr.FindFreightBillByPage("", tag, "", "布" + tag, "", "", "", "", from.Id.ToString(), "", begin, end, "", false, "", 20, 1), "货运单编号"));

            // The totals cover all three bills over 40 days, with pieces 3 + 2 + 5 + 7 = 17.
            DataSet total = mgr.FreightBillTotal("", tag, "", "", "", "", "", "", "", "", DateTime.Today.AddDays(-40), end, "", false, "");
            Assert.Equal(3, Convert.ToInt32(total.Tables[0].Rows[0]["num"]));
            Assert.Equal(17, Convert.ToInt32(total.Tables[0].Rows[0]["件数"]));
            // The last argument "1" keeps audited bills only, and only a was audited.
            Assert.Equal(1, Convert.ToInt32(mgr.FreightBillTotal("", tag, "", "", "", "", "", "", "", "", DateTime.Today.AddDays(-40), end, "", false, "1").Tables[0].Rows[0]["num"])); // audited only
            total = mgr.FreightBillTotal("", tag, "", "", "", "", "", "", "", to.Id.ToString(), DateTime.Today.AddDays(-40), end, "", false, "");
            Assert.Equal(2, Convert.ToInt32(total.Tables[0].Rows[0]["num"]));
            // a and c go to `to`, giving 2 bills and carriage 100 + 100 = 200.
            Assert.Equal(200m, Convert.ToDecimal(total.Tables[0].Rows[0]["运费"]));

            DataSet listed = mgr.FindFreightBill(tag, "", "", "", "", "", begin, end, "", false, "");
            Assert.Equal(new[] { a.BillCode, b.BillCode }, Col(listed, "货运单编号"));
            Assert.Equal(to.Name, listed.Tables[0].Select("PKID=" + a.PKID)[0]["InceptCityName"]);
            // c is the only bill that starts in other; the 40-day window takes it in.
            Assert.Equal(new[] { c.BillCode }, Col(mgr.FindFreightBill(tag, "", "", "", other.Id.ToString(), "", DateTime.Today.AddDays(-40), end, "", false, ""), "货运单编号"));
            // This overload takes 13 arguments, with the goods name third; together with "001"
            // sixth it matches only a.
            Assert.Equal(new[] { a.BillCode }, Col(mgr.FindFreightBill(tag, "", "布" + tag, "", "", "001", "", "", begin, end, "", false, ""), "货运单编号"));
        }

        [Fact]
        public void FreightBillMgr_ListsBillsNotYetPickedUpOrSettled()
        {
            CityEntity from = City("未", "WF"), to = City("提", "TF");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 1));
            FreightBillEntity b = Bill(from, to, "B", DateTime.Today, Goods("布", 1));
            b.PaymentMode = "006";
            b.ConsignCustomerID = 42;
            // Only b is resaved with payment code "006" and customer id 42.
            mgr.Save(b, new FreightBillMsgSetEntity(), new ArrayList(), "op");

            int count;
            IList<FreightBillVO> unpicked = mgr.GetUnPickUpedBill(to.Id.ToString(), tag, "收" + tag, "", "", 0, out count);
            // count is an out value filled with the number of matches, here both bills, found by
            // destination, code tag and receiver name.
            Assert.Equal(2, count);
            Assert.Equal(to.Name, unpicked.Single(v => v.PKID == a.PKID).InceptCityName);
            // From the same start city, only b matches customer "42".
            IList<FreightBillVO> unbalanced = mgr.GetUnBalancedBill(from.Id.ToString(), "42", "", "", 0, out count);
            Assert.Equal(new[] { b.PKID }, unbalanced.Select(v => v.PKID));
            Assert.Equal(new[] { a.BillCode, b.BillCode }, Col(mgr.FindNotBalanceFreightBill(tag, "", "收" + tag), "货运单编号"));
        }

        [Fact]
        public void FreightBillQueryMgr_FindsBillsByCodeTruckAndDate()
        {
            CityEntity from = City("查", "CF"), to = City("询", "XF");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 1));
            // B is dated 10 days back, outside the yesterday..today window below.
            Bill(from, to, "B", DateTime.Today.AddDays(-10), Goods("布", 1));
            FreightBillEntity c = Bill(from, to, "C", DateTime.Today, Goods("布", 1));
            TruckEntity truck = new TruckEntity { TruckNo = "浙A" + tag, State = "正常" };
            new TruckMgr().Insert(truck);
            PactMgr pm = new PactMgr();
            DateTime now = DateTime.Now;
            long pact = pm.Save(new PactEntity { BillID = "P" + tag, StartCityID = from.Id, EndCityID = to.Id, GoTime = now, ArriveTime = now, OperaterDate = now, TruckID = truck.PKID });
            // Only a's first goods line goes on the pact tied to the truck.
            pm.AddCarryingGoods(new PactDetailEntity { ReturnReceiptPKID = pact, FreightBillDetailPKID = mgr.GetFreightBillDetails(a.PKID)[0].PKID, PieceNum = 1 }, pact, "002", "op");
            NHHelper.Instance.CloseSession();

            FreightBillQueryMgr query = new FreightBillQueryMgr();
            DataSet ds = query.Find(tag, "", DateTime.Today.AddDays(-1), DateTime.Today);
            Assert.Equal(new[] { a.BillCode, c.BillCode }, Col(ds, "货运单编号"));
            // a and c share the destination, so either row order passes.
            Assert.Equal(to.Name, ds.Tables[0].Rows[0]["InceptCityName"]);
            // A search by plate with no code finds only the bill whose goods ride on that truck's
            // pact.
            Assert.Equal(new[] { a.BillCode }, Col(query.Find("", "浙A" + tag, DateTime.Today.AddDays(-1), DateTime.Today), "货运单编号"));
        }

        [Fact]
        public void FreightBillEventMgr_ListsTheEventsOfABill()
        {
            CityEntity from = City("事", "SJ"), to = City("件", "JJ");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 1));
            mgr.Arrive(a.PKID, "arriver");
            // Arrive adds the "已到达" event next to the "已开票" event from creation.
            Assert.Equal(new[] { "已到达", "已开票" }, Col(new FreightBillEventMgr().FindEventByFreightBillID(a.PKID), "EventName"));
        }

        [Fact]
        public void FreightBillMsgSetMgr_ReadsTheSwitchesSavedWithTheBill()
        {
            CityEntity from = City("信", "XX"), to = City("息", "XI");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 1));
            FreightBillEntity b = Bill(from, to, "B", DateTime.Today, Goods("布", 1));
            // The resave sends only InceptCustomer_Lr, and the readback shows the consignor switch
            // back at 0, so the saved set replaces the earlier one.
            mgr.Save(b, new FreightBillMsgSetEntity { InceptCustomer_Lr = 1 }, new ArrayList(), "op");
            NHHelper.Instance.CloseSession();
            FreightBillMsgSetMgr ms = new FreightBillMsgSetMgr();
            Assert.Equal(new[] { 1, 0 }, new[] { ms.GetByFreightBillPKId(a.PKID).ConsignCustomer_Lr, ms.GetByFreightBillPKId(a.PKID).InceptCustomer_Lr });
            Assert.Equal(new[] { 0, 1 }, new[] { ms.GetByFreightBillPKId(b.PKID).ConsignCustomer_Lr, ms.GetByFreightBillPKId(b.PKID).InceptCustomer_Lr });
        }

        [Fact]
        public void FreightBillPrintHistoryMgr_LogsPrintsOfABill()
        {
            CityEntity from = City("打", "DY"), to = City("印", "YY");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 1));
            FreightBillPrintHistoryMgr ph = new FreightBillPrintHistoryMgr();
            ph.Save(new FreightBillPrintHistoryEntity { FreightBillPKID = a.PKID, NotIncludeCarriage = 1, Operator = "p1", PrintDate = DateTime.Now });
            ph.Save(new FreightBillPrintHistoryEntity { FreightBillPKID = a.PKID, NotIncludeCarriage = 0, Operator = "p2", PrintDate = DateTime.Now });
            DataSet ds = ph.Find(a.PKID);
            // Flags 1 and 0 show as "否" and "是"; the arrays are sorted, so the test does not fix
            // which flag maps to which.
            Assert.Equal(new[] { "否", "是" }, Col(ds, "FP_NotIncludeCarriageDisplay"));
            Assert.Equal(new[] { a.BillCode, a.BillCode }, Col(ds, "FreightCode"));
        }

        [Fact]
        public void FreightBillLoadUnloadMgr_RecordsWorkOnGoodsLines()
        {
            CityEntity from = City("装", "ZX"), to = City("卸", "XH");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 1), Goods("鞋", 2));
            List<FreightBillDetailEntity> goods = mgr.GetFreightBillDetails(a.PKID);
            FreightBillLoadUnloadMgr lu = new FreightBillLoadUnloadMgr();
            lu.Save(new List<FreightBillLoadUnloadEntity> {
                new FreightBillLoadUnloadEntity { FreightBillDetailPKID = goods[0].PKID, LoadUnLoad_Lr = 1, Weight = 10m, Jine = 5m },
                new FreightBillLoadUnloadEntity { FreightBillDetailPKID = goods[1].PKID, LoadUnLoad_Lr = 0, Weight = 20m, Jine = 8m } });
            // The search uses a code tag, start city and today's date range, and each row shows
            // the bill's destination name.
            DataSet ds = lu.Find(tag, "", "", "", from.Id.ToString(), "", DateTime.Today, DateTime.Today, "");
            // LoadUnLoad_Lr 1 and 0 show as "装货" and "卸货"; the sort hides which maps to which.
            Assert.Equal(new[] { "卸货", "装货" }, Col(ds, "FBL_LoadUnLoad_LrDisplay"));
            Assert.Equal(new[] { to.Name, to.Name }, Col(ds, "InceptCityName"));

            int count;
            // "A" + tag is the consignor name set by Bill, and count is the number of goods lines,
            // 2.
            IList<FreightBillDetailVO> lines = lu.FindFreightBill(from.Id.ToString(), "A" + tag, "", "", 0, out count);
            Assert.Equal(2, count);
            Assert.Equal(new[] { "布", "鞋" }, lines.Select(l => l.GoodsName).OrderBy(s => s, StringComparer.Ordinal));
            // Saving a record with Id −1 is expected to throw.
            Assert.ThrowsAny<Exception>(() => lu.Save(new List<FreightBillLoadUnloadEntity> { new FreightBillLoadUnloadEntity { Id = -1, FreightBillDetailPKID = goods[0].PKID } }));
        }

        [Fact]
        public void HuiDanDealMgr_RecordsReceiptHandlingThatTheReceiptQueryFollows()
        {
            CityEntity from = City("回", "HF"), to = City("单", "DF");
            FreightBillEntity a = Bill(from, to, "A", DateTime.Today, Goods("布", 1));
            FreightBillEntity b = Bill(from, to, "B", DateTime.Today, Goods("布", 1));
            HuiDanDealMgr hd = new HuiDanDealMgr();
            hd.Save(new HuiDanDealEntity { FreightBillPKID = a.PKID, DealType = "001", DealDate = DateTime.Today, CityID = to.Id, PersonName = "张", Operator = "op", OperateDate = DateTime.Now });
            hd.Save(new HuiDanDealEntity { FreightBillPKID = a.PKID, DealType = "002", DealDate = DateTime.Today, CityID = from.Id, PersonName = "李", Operator = "op", OperateDate = DateTime.Now });
            Assert.Equal(2, hd.FindByFreightBillPKID(a.PKID).Count);
            DataSet ds = hd.Find(a.PKID);
            // Deal types "001" and "002" show as these two labels, sorted by code point.
            Assert.Equal(new[] { "回单取回", "回单寄出" }, Col(ds, "HDD_DealTypeDisplay"));
            Assert.Equal(new[] { from.Name, to.Name }.OrderBy(s => s, StringComparer.Ordinal), Col(ds, "HDD_CityName"));

            DateTime d = DateTime.Today;
            // The last argument filters on receipt handling: "" returns both bills, "是" only the
            // bill with deal records, "否" only the bill without.
            Func<string, string[]> huiDan = got => Col(mgr.FindFreightBillForHuiDan(tag, "", "", "", from.Id.ToString(), "", d, d, "", false, "", got), "货运单编号");
            Assert.Equal(new[] { a.BillCode, b.BillCode }, huiDan(""));
            Assert.Equal(new[] { a.BillCode }, huiDan("是"));
            Assert.Equal(new[] { b.BillCode }, huiDan("否"));
        }

        [Fact]
        public void BillListMgr_FindsRegisteredBillsByTypeNumberAndState()
        {
            // Three register rows share the tag as their number. GETDATE() stamps them today, so
            // the window today..tomorrow finds them.
            foreach (string row in new[] { "'货运单','正常'", "'回执单','正常'", "'货运单','作废'" })
                OleDbHelper.ExecuteNonQuery(CommandType.Text, "INSERT INTO 单据明细表(单据编号,单据类型,单据状态,填写日期) VALUES('" + tag + "'," + row + ",GETDATE())");
            BillListMgr bl = new BillListMgr();
            DateTime d = DateTime.Today;
            Assert.Equal(3, bl.FindBillList("", tag, "", d, d.AddDays(1)).Tables[0].Rows.Count);
            // A null state filter returns both states of the "货运单" rows.
            Assert.Equal(new[] { "作废", "正常" }, Col(bl.FindBillList("货运单", tag, null, d, d.AddDays(1)), "单据状态"));
            Assert.Equal(new[] { "回执单", "货运单" }, Col(bl.FindBillList("", tag, "正常", d, d.AddDays(1)), "单据类型"));
        }

        [Fact]
        public void BillDispenseMgr_IssuesRangesAndRefusesOverlappingOnes()
        {
            BillDispenseMgr bd = new BillDispenseMgr();
            // start runs from 100000000 to 1099999000 in steps of 1000, inside int range, so the
            // 100-number ranges below stay within one block per run.
            int start = 100000000 + new Random().Next(0, 1000000) * 1000;
            string type = "货运单";
            // Add reports success as the string "True" and refusals as messages.
            Assert.Equal("True", bd.Add(new BillDispenseEntity(type, start.ToString(), (start + 99).ToString(), "领" + tag, "点" + tag, DateTime.Today, "发")));
            Assert.Equal("True", bd.Add(new BillDispenseEntity(type, (start + 100).ToString(), (start + 199).ToString(), "领" + tag, "点二", DateTime.Today, "发")));
            // start + 50 falls inside the first range, so the start check fails.
            Assert.Equal("单据开始编号已经存在。", bd.Add(new BillDispenseEntity(type, (start + 50).ToString(), (start + 500).ToString(), "领" + tag, "x", DateTime.Today, "发")));
            // The start, start + 300, is free, but the end, start + 150, lies inside the second
            // range, so the end check fails.
            Assert.Equal("单据结束编号已经存在。", bd.Add(new BillDispenseEntity(type, (start + 300).ToString(), (start + 150).ToString(), "领" + tag, "x", DateTime.Today, "发")));

            DataSet found = bd.Find(type, "领" + tag);
            Assert.Equal(2, found.Tables[0].Rows.Count);
            // CheckBill maps a number inside an issued range to that range's InceptDot.
            Assert.Equal("点" + tag, mgr.CheckBill((start + 42).ToString()));
            int pkid = Convert.ToInt32(found.Tables[0].Select("单据开始号='" + start + "'")[0]["PKID"]);
            BillDispenseEntity e = bd.Get(pkid);
            Assert.Equal("点" + tag, e.InceptDot);
            // The PKID is set on the fetched entity before Modify.
            e.PKID = pkid;
            e.InceptDot = "改" + tag;
            Assert.True(bd.Modify(e));
            Assert.Equal("改" + tag, bd.Get(pkid).InceptDot);
            Assert.True(bd.Delete(pkid));
            Assert.Null(bd.Get(pkid));
            // Once the range is deleted, no number inside it resolves to a dot.
            Assert.Null(mgr.CheckBill((start + 42).ToString()));
        }
    }
}
