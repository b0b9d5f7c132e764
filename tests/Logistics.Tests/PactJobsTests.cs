/*
 * Exercises transport contracts (pacts) through their life: loading pieces from freight bills,
 * summing fees, dispatch, driver return, customer pick-up, bookings, check errors and transfers.
 * Helpers at the bottom build cities, bills with one detail per piece count, trucks, drivers and
 * pacts, named with the per-instance tag so that tag filters see only this test's rows. Details
 * and LoadedPact close the NHHelper session before returning so that later reads go back to the
 * database rather than reusing entities held in the session; tests do the same after writes whose
 * effects they read. Bill uses lineTypeId, which only the first test sets, so bills in the other
 * tests carry 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ImApiDotNet;
using Logistics.BusinessFacade.BalanceManage;
using Logistics.BusinessFacade.Drivers;
using Logistics.BusinessFacade.InfoManage;
using Logistics.BusinessFacade.TakeManage;
using Logistics.DAL;
using Logistics.Model.BalanceManage;
using Logistics.Model.InfoManage;
using Logistics.Model.TakeManage;
using Xunit;

namespace Logistics.Tests
{
    /// <summary>
    /// Jobs 36-43: transport contracts (pacts), their fees, driver returns, pick-up and delivery.
    /// </summary>
    public class PactJobsTests
    {
        /// <summary>
        /// xUnit creates a fresh instance for each test, so each test gets its own six-character
        /// tag.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Seeded from a GUID hash so instances created at the same moment don't draw the same
        /// mobiles and bill-code suffixes.
        /// </summary>
        private readonly Random random = new Random(Guid.NewGuid().GetHashCode());
        /// <summary>
        /// Line type given to bills built by Bill; it stays 0 unless a test sets it first.
        /// </summary>
        private int lineTypeId;

        [Fact]
        public void Pact_IsLoadedFoundDispatchedAndVoided()
        {
            CityEntity a = City("甲"), b = City("乙"), c = City("丙");
            LineTypeEntity line = new LineTypeEntity { Name = "线" + tag };
            new LineTypeMgr().Save(line);
            lineTypeId = line.Id;
            // b1 has two details (5 and 3 pieces) going to 乙, and b2 one detail (4 pieces) going
            // to 丙.
            FreightBillEntity b1 = Bill(a, b, "001", "", 0, 5, 3);
            FreightBillEntity b2 = Bill(a, c, "002", "", 0, 4);
            PactMgr mgr = new PactMgr();
            PactEntity pact = NewPact(a, c);
            Assert.False(mgr.CheckExistBill(pact.BillID));
            long id = mgr.Save(pact);
            Assert.True(mgr.CheckExistBill(pact.BillID)); // the page refuses a duplicate contract code

            // Each detail is loaded one piece short (4, 2 and 3 pieces), so each remainder drops
            // to 1; AddCarryingGoods is expected to return false on these calls.
            foreach (FreightBillDetailEntity d in Details(b1, b2))
                Assert.False(mgr.AddCarryingGoods(new PactDetailEntity { ReturnReceiptPKID = id, FreightBillDetailPKID = d.PKID, PieceNum = d.PieceNum - 1 }, id, "001", "admin"));
            Assert.Equal(new[] { 1, 1, 1 }, Details(b1, b2).Select(d => d.Remainder));

            DataSet loaded = mgr.FindReturnBillDetails(id);
            Assert.Equal(3, loaded.Tables[0].Rows.Count);
            // Expected totals: 9 pieces = 4+2+3; insurance 40 = two bills at 20 each; the loading
            // fee 30 and pre-money 80 match the pact's ZhuangCheFee and Imprest; heft 90 = 10 per
            // loaded piece.
            PactFreightFeeSummaryVO sum = mgr.GetPactPactFreightFeeSummaryVO(id + ",x", loaded);
            Assert.Equal(new object[] { 200m, 40m, 30m, 80m, 9 }, new object[] { sum.Carriage, sum.Insurance, sum.ZhuangCheFee, sum.PreMoney, sum.TotalPieceLoad });
            Assert.Equal(4m * 10 + 2m * 10 + 3m * 10, Math.Round(sum.TotalHeftLoad, 2));

            Assert.True(mgr.ExistPact(pact.BillID, b1.BillCode));
            Assert.False(mgr.ExistPact(pact.BillID, b1.BillCode + "X"));
            // With no filters, the end cities are those of the loaded bills; the filtered
            // overloads split them between 乙 and 丙, and "002" matches none until dispatch.
            Assert.Equal(new[] { b.Id, c.Id }, mgr.GetEndCityInPact(id).Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(b.Id, mgr.GetEndCityInPact(id, "1", "001").Single().Id);
            Assert.Equal(c.Id, mgr.GetEndCityInPact(id, "2", "").Single().Id);
            Assert.Empty(mgr.GetEndCityInPact(id, "", "002"));
            Assert.Equal(id, (long)mgr.FindPact("", pact.BillID, "001", "").Tables[0].Rows.Cast<DataRow>().Single()["PKID"]);
            // The consignee filter returns one row per loaded detail, so b1's code appears twice.
            DataTable byConsignee = mgr.FindPact("", "", "001", DateTime.Today, DateTime.Today, "", "", "", "收" + tag).Tables[0];
            Assert.Equal(new[] { b1.BillCode, b1.BillCode, b2.BillCode }, byConsignee.Rows.Cast<DataRow>().Select(r => (string)r["货运单编号"]).OrderBy(x => x));
            // The three unbound rows match the three details, each still holding one unloaded
            // piece.
            Assert.Equal(3, mgr.FindUnboundGoods(line.Id.ToString(), "", "", tag, "", DateTime.Today, DateTime.Today).Tables[0].Rows.Count);
            Assert.Equal(line.Id, mgr.GetLineTypesInPact((int)id).Single().Id);
            Assert.Contains(id, mgr.FindPactPreMoney(DateTime.Today, DateTime.Today.AddDays(1)).Tables[0].Rows.Cast<DataRow>().Select(r => (long)r["PKID"]));

            // Dispatch moves the pact and both bills to "002", after which the "002" end-city
            // query returns both cities.
            mgr.SendCarryingGoods(id);
            Assert.Equal("002", mgr.GetPact(id).State);
            Assert.Equal(new[] { b.Id, c.Id }, mgr.GetEndCityInPact(id, "", "002").Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(new[] { "002", "002" }, new[] { b1, b2 }.Select(x => new FreightBillMgr().GetFreightBill(x.PKID).CurrentEvent));

            // Deleting the pact leaves it loadable by code with state "004" and gives every loaded
            // piece back to its detail (5, 3, 4).
            mgr.Delete((int)id);
            NHHelper.Instance.CloseSession();
            Assert.Equal("004", mgr.GetPact(pact.BillID).State);
            Assert.Equal(new[] { 5, 3, 4 }, Details(b1, b2).Select(d => d.Remainder));
            Assert.ThrowsAny<Exception>(() => mgr.Delete(-1)); // no such pact: the delete fails aloud
        }

        [Fact]
        public void AddCarryingGoods_AddsUpRemovesAtZeroAndMarksTheBillLoaded()
        {
            CityEntity a = City("甲"), b = City("乙");
            FreightBillEntity bill = Bill(a, b, "001", "", 0, 6);
            // One six-piece detail is loaded twice onto the same pact: the pieces add up in a
            // single pact detail (2+3 = 5, remainder 1), and the bill's current event reads "002"
            // afterwards.
            long goods = Details(bill).Single().PKID;
            PactMgr mgr = new PactMgr();
            long id = mgr.Save(NewPact(a, b));

            mgr.AddCarryingGoods(new PactDetailEntity { ReturnReceiptPKID = id, FreightBillDetailPKID = goods, PieceNum = 2 }, id, "001", "admin");
            mgr.AddCarryingGoods(new PactDetailEntity { ReturnReceiptPKID = id, FreightBillDetailPKID = goods, PieceNum = 3 }, id, "002", "admin");
            NHHelper.Instance.CloseSession();
            Assert.Equal(5, mgr.FindPactDetails((int)id).Single().PieceNum);
            Assert.Equal(1, Details(bill).Single().Remainder);
            Assert.Equal("002", new FreightBillMgr().GetFreightBill(bill.PKID).CurrentEvent);

            // Adding -5 takes the pact detail back to zero pieces, which removes it and restores
            // all six pieces to the remainder.
            mgr.AddCarryingGoods(new PactDetailEntity { ReturnReceiptPKID = id, FreightBillDetailPKID = goods, PieceNum = -5 }, id, "001", "admin");
            NHHelper.Instance.CloseSession();
            Assert.Empty(mgr.FindPactDetails((int)id));
            Assert.Equal(6, Details(bill).Single().Remainder);
        }

        [Fact]
        public void PeiHuoFees_AreSavedChangedSummedAndDeleted()
        {
            // The discarded out value is the pact entity; only its id is needed here.
            long id = LoadedPact(City("甲"), City("乙"), out _);
            PactPeiHuoMgr mgr = new PactPeiHuoMgr();
            PactPeiHuoEntity x = new PactPeiHuoEntity { PactPKID = id, Jine = 50m, Product = "配货甲" };
            PactPeiHuoEntity y = new PactPeiHuoEntity { PactPKID = id, Jine = 25m, Product = "配货乙" };
            // Saving x again with a new amount updates it rather than adding a row, so the amounts
            // are 60 and 25 and the pact summary's PeiHuo is 85.
            mgr.Save(new ArrayList { x, y });
            x.Jine = 60m;
            mgr.Save(new ArrayList { x });
            Assert.Equal(new[] { 60m, 25m }, mgr.FindByPactPKID(id).Select(e => e.Jine));
            Assert.Equal(85m, new PactMgr().GetPactPactFreightFeeSummaryVO(id.ToString(), null).PeiHuo);

            mgr.Delete(y.Id);
            mgr.Delete(y.Id); // already gone: nothing to do
            Assert.Equal(new[] { x.Id }, mgr.FindByPactPKID(id).Select(e => e.Id));
        }

        [Fact]
        public void LuoDiFees_AreComputedFromTheRatesSavedAndSummedByPayment()
        {
            CityEntity a = City("甲"), b = City("乙"), c = City("丙");
            // 乙's rate uses weight and bill count, its condition needs at least one piece, and its
            // delivery formula counts delivered pieces; both rates are saved in one list.
            LuoDiFeeRateSetEntity rb = Rate(b, "[重量]*0.5+[票数]*10", "[件数]>=1", "[送货件数]*2");
            LuoDiFeeRateSetEntity rc = Rate(c, "[件数]*3", "[件数]>100", "");
            rb.PaymentMode_CD = "001";
            new LuoDiFeeRateSetMgr().Save(new ArrayList { rb, rc });
            // The bills to 乙 weigh 50+30+40 = 120 across two bills, so the fee is 120×0.5 + 2×10 =
            // 80; the delivery fee of 8 equals 2 × the 4 pieces of the bill with retake mode
            // "002". 丙's bill has only 2 pieces.
            long id = LoadedPact(a, b, out _, Bill(a, b, "001", "", 0, 5, 3), Bill(a, b, "002", "", 0, 4), Bill(a, c, "001", "", 0, 2));

            PactLuoDiFeeMgr mgr = new PactLuoDiFeeMgr();
            IList<PactLuoDiFeeEntity> fees = mgr.AutoGenLuoDiFee(id);
            PactLuoDiFeeEntity fee = fees.Single(); // city 丙's condition does not hold
            // An Id of 0 shows that the generated fee is not saved yet.
            Assert.Equal(new object[] { rb.Name, 12 * 10m * 0.5m + 2 * 10, 8m, 0L, id }, new object[] { fee.Name, fee.LuoDiFee, fee.DeliveryFee, fee.Id, fee.PactPKID });

            fee.Operator = "admin";
            fee.OperateDate = DateTime.Now;
            PactLuoDiFeeEntity manual = new PactLuoDiFeeEntity { PactPKID = id, Name = "手工" + tag, PaymentMode_CD = "006", LuoDiFee = 15m, Operator = "admin", OperateDate = DateTime.Now };
            mgr.Save(new ArrayList { fee, manual });
            Assert.Equal(2, mgr.GetEntitysByPactPKID(id).Count);
            // Grouped by payment mode, the manual fee appears under "006" with 15 and the
            // generated one under "001" with 80, the code set on 乙's rate.
            DataTable byPayment = mgr.GetLuoDiFeeGroupByPayment(id + ",'0'").Tables[0];
            Assert.Equal(15m, byPayment.Select("PF_PaymentMode_CD='006'").Single()["PF_LuoDiFee"]);
            Assert.Equal(80m, byPayment.Select("PF_PaymentMode_CD='001'").Single()["PF_LuoDiFee"]);

            mgr.Delete(manual.Id);
            Assert.Equal(fee.Id, mgr.GetEntitysByPactPKID(id).Single().Id);
        }

        [Fact]
        public void DriverReturn_MarksArrivalAndTextsTheConsigneesWhoAskedForIt()
        {
            CityEntity a = City("甲"), b = City("乙");
            // plain and handedOn set inceptSms to 1 and quiet sets it to 0; handedOn also has
            // transfer style "002".
            FreightBillEntity plain = Bill(a, b, "001", "", 1, 2), handedOn = Bill(a, b, "001", "002", 1, 3), quiet = Bill(a, b, "001", "", 0, 1);
            long id = LoadedPact(a, b, out PactEntity pact, plain, handedOn, quiet);
            DriverReturnMgr mgr = new DriverReturnMgr();
            DriverReturnInfoEntity info = new DriverReturnInfoEntity { PactPKID = id, PactBillCode = pact.BillID, DriverName = "司机" + tag, Consignee = "收" + tag, RecordContent = "完好", RecordDate = DateTime.Now, CityId = b.Id };

            // Recording the return moves the pact to "003" and the bills to "004", except the bill
            // with transfer style "002", which goes to "005".
            Assert.True(mgr.Add(info, "admin"));
            Assert.Equal("003", new PactMgr().GetPact(id).State);
            Assert.Equal(new[] { "004", "005", "004" }, new[] { plain, handedOn, quiet }.Select(x => new FreightBillMgr().GetFreightBill(x.PKID).CurrentEvent));
            // The mobiles the SMS client accepted must include the consignees of the bills that
            // asked for texts, and no consignor.
            string[] texted = APIClient.AcceptedMessages.Select(m => m.Mobile).ToArray();
            Assert.Contains(plain.InceptCustomerMobile, texted);
            Assert.Contains(handedOn.InceptCustomerMobile, texted);
            Assert.DoesNotContain(quiet.InceptCustomerMobile, texted);
            Assert.DoesNotContain(plain.ConsignMobile, texted);

            Assert.Equal(info.PKID, (long)mgr.FindReturnInfo("", "", pact.BillID, DateTime.Today, DateTime.Today).Tables[0].Rows.Cast<DataRow>().Single()["PKID"]);
            Assert.Equal(info.PKID, mgr.GetReturnInfo(id, b.Id).PKID);
            Assert.False(mgr.Add(new DriverReturnInfoEntity { PactPKID = -1, RecordDate = DateTime.Now }, "admin")); // no such contract
            Assert.Equal(info.PKID, mgr.GetReturnInfo(info.PKID).PKID); // this user has it open ...
            bool deleted = false;
            System.Threading.Thread other = new System.Threading.Thread(() => deleted = mgr.Delete(info.PKID)); // ... another deletes it
            other.Start();
            other.Join();
            Assert.True(deleted);
            // A second Delete returns false once the row is gone, and the lookup by pact and city
            // returns null.
            Assert.False(mgr.Delete(info.PKID));
            Assert.Null(mgr.GetReturnInfo(id, b.Id));
        }

        [Fact]
        public void CustomerPickUp_RecordsPickedUpBillsAndTheirHistory()
        {
            CityEntity a = City("甲"), b = City("乙");
            FreightBillEntity b1 = Bill(a, b, "001", "", 0, 2), b2 = Bill(a, b, "001", "", 0, 1);
            CustomerPickUpMgr mgr = new CustomerPickUpMgr();
            CustomerPickUpEntity note = new CustomerPickUpEntity { CityID = b.Id, PickUpDate = DateTime.Now, PickUpPerson = "提" + tag, PickUpPersonCard = "110", DataState = "正常" };
            // b1 and b2 are picked up together, with 10 and 5 paid, which moves both bills to
            // event "006".
            mgr.Save(note, new ArrayList { new CustomerPickUpDetailEntity { FreightBillPKID = b1.PKID, ActTiFu = 10m }, new CustomerPickUpDetailEntity { FreightBillPKID = b2.PKID, ActTiFu = 5m } });

            Assert.Equal(new[] { "006", "006" }, new[] { b1, b2 }.Select(x => new FreightBillMgr().GetFreightBill(x.PKID).CurrentEvent));
            IList<CustomerPickUpDetailEntity> details = mgr.GetDetailsByMainID(note.Id);
            Assert.Equal(new[] { b1.PKID, b2.PKID }, details.Select(d => d.FreightBillPKID).OrderBy(x => x));
            // The history filtered by consignee and city 乙 totals 15; searching b1 under city 甲
            // finds nothing, since the pick-up was recorded at 乙.
            DataTable history = mgr.GetCustomerPickUpHistory("", "", "收" + tag, DateTime.Today, DateTime.Today.AddDays(1), b.Id.ToString()).Tables[0];
            Assert.Equal(15m, history.Rows.Cast<DataRow>().Sum(r => (decimal)r["CPD_ActTiFu"]));
            Assert.Empty(mgr.GetCustomerPickUpHistory(b1.BillCode, "", "", DateTime.Today, DateTime.Today.AddDays(1), a.Id.ToString()).Tables[0].Rows);

            note.Remark = "改" + tag;
            details[0].ActTiFu = 12m;
            // Saving the note with only the changed detail keeps the other one: 17 = 12 + 5, so
            // the test relies on b1's detail coming back first.
            mgr.Save(note, new ArrayList { details[0] });
            NHHelper.Instance.CloseSession();
            Assert.Equal("改" + tag, mgr.GetByPKID(note.Id).Remark);
            Assert.Equal(17m, mgr.GetDetailsByMainID(note.Id).Sum(d => d.ActTiFu));

            // the driver took the money of a two-line bill on a pact: the pact counts it once
            PactEntity pact;
            FreightBillEntity b3 = Bill(a, b, "001", "", 0, 2, 1);
            long pactId = LoadedPact(a, b, out pact, b3);
            // DriverGot_Lr marks this pick-up of the two-detail bill b3 on the pact as money the
            // driver took.
            mgr.Save(new CustomerPickUpEntity { CityID = b.Id, PickUpDate = DateTime.Now, PickUpPerson = "司" + tag, PickUpPersonCard = "110", DataState = "正常", DriverGot_Lr = true },
                new ArrayList { new CustomerPickUpDetailEntity { FreightBillPKID = b3.PKID, ActTiFu = 7m } });
            Assert.Equal(7m, new DriverAccountMgr().GetSiJiShouXianSum(pactId.ToString()));
        }

        [Fact]
        public void BaoHuo_BookingsAreSavedFoundByPickUpAndDeleted()
        {
            BaoHuoMgr mgr = new BaoHuoMgr();
            BaoHuoEntity waiting = new BaoHuoEntity { BaoHuoDate = DateTime.Now, CustomerName = "报" + tag, GoodsName = "布匹", PaymentMode = "001", PieceNumber = 3, TiHuoAddress = "仓库" };
            BaoHuoEntity fetched = new BaoHuoEntity { BaoHuoDate = DateTime.Now, CustomerName = "报" + tag, GoodsName = "纸箱", PaymentMode = "006", TiHuoAddress = "门店", TruckPKID = NewTruck() };
            Assert.True(mgr.Save(waiting));
            Assert.True(mgr.Save(fetched));
            // find filters today's bookings by the tag in the customer name and by goods; a last
            // argument of "1" returns the booking with a truck and "0" the one without.
            Func<string, string, DataRow[]> find = (goods, has) => mgr.FindBaoHuo(DateTime.Today, DateTime.Today, tag, goods, has).Tables[0].Rows.Cast<DataRow>().ToArray();
            Assert.Equal(2, find("", "").Length);
            Assert.Equal(new object[] { "纸箱", "是", "月结" }, new[] { "BH_GoodsName", "BH_HasTiHuo", "BH_PaymentModeDisplay" }.Select(col => find("", "1").Single()[col]));
            Assert.Equal("布匹", find("", "0").Single()["BH_GoodsName"]);

            waiting.GoodsName = "布料";
            // Save updates the existing booking, so the goods filter finds the new name exactly
            // once.
            Assert.True(mgr.Save(waiting));
            Assert.Single(find("布料", ""));
            NHHelper.Instance.CloseSession(); // the next page request
            Assert.True(mgr.Delete(waiting.Id));
            Assert.False(mgr.Delete(waiting.Id)); // already deleted
            Assert.Null(mgr.GetByPKID((int)waiting.Id));
            Assert.Equal(fetched.Id, mgr.GetByPKID((int)fetched.Id).Id);
        }

        [Fact]
        public void CheckErrors_AreAddedFoundChangedAndDeleted()
        {
            CityEntity city = City("甲");
            CheckErrorMgr mgr = new CheckErrorMgr();
            // e1 is dated today and has a city; e2 is three days old and has none.
            CheckErrorEntity e1 = new CheckErrorEntity { FreightBillID = "FB1" + tag, CustomerName = "客" + tag, ErrorType = "破损", PieceNum = "1", CityID = city.Id, OperateDate = DateTime.Now };
            CheckErrorEntity e2 = new CheckErrorEntity { FreightBillID = "FB2" + tag, CustomerName = "客" + tag, ErrorType = "少件", PieceNum = "2", OperateDate = DateTime.Now.AddDays(-3) };
            Assert.True(mgr.Add(e1));
            Assert.True(mgr.Add(e2));
            // Today's search by customer tag finds only e1, with its city name joined; the
            // five-day search with the tag as fourth argument finds both bill ids.
            DataTable today = mgr.FindCheckError(DateTime.Today, DateTime.Today, tag, "").Tables[0];
            Assert.Equal(new object[] { "FB1" + tag, city.Name }, new object[] { today.Rows[0]["FreightBillID"], today.Rows.Cast<DataRow>().Single()["CityName"] });
            Assert.Equal(2, mgr.FindCheckError(DateTime.Today.AddDays(-5), DateTime.Today, "", tag).Tables[0].Rows.Count);

            e2.ErrorType = "丢失";
            Assert.True(mgr.Modify(e2));
            Assert.Equal("丢失", mgr.GetCheckError((int)e2.PKID).ErrorType);
            NHHelper.Instance.CloseSession(); // the next page request
            // After e1 is deleted, only e2 still matches the customer name.
            Assert.True(mgr.Delete(e1.PKID));
            Assert.False(mgr.Delete(e1.PKID)); // already deleted
            Assert.Single(mgr.FindCheckError(DateTime.Today.AddDays(-5), DateTime.Today, "客" + tag, "").Tables[0].Rows);
        }

        [Fact]
        public void Transfers_TakeBillsOffTheToDoListAndAreFound()
        {
            CityEntity a = City("甲"), b = City("乙");
            // Bills with transfer styles "001" and "002" show in 乙's to-do list as "中转" and "分发";
            // the third bill, with no style, does not.
            FreightBillEntity onward = Bill(a, b, "001", "001", 0, 1), split = Bill(a, b, "001", "002", 0, 1);
            Bill(a, b, "001", "", 0, 1);
            TransferMgr mgr = new TransferMgr();
            Func<DataRow[]> toDo = () => mgr.FindNewTransfer((int)b.Id).Tables[0].Rows.Cast<DataRow>().ToArray();
            Assert.Equal(new[] { "中转", "分发" }, toDo().OrderBy(r => (long)r["PKID"]).Select(r => (string)r["TransferStyle"]));

            TransferEntity t = new TransferEntity { FreightBillPKID = onward.PKID, FreightBillID = onward.BillCode, TransferAddress = "转" + tag, Corporation = "快运", TransferExpenses = 30m, CheckDate = DateTime.Now, CityID = b.Id };
            // Saving a transfer for the onward bill takes it off the list; saving again with a new
            // bill id updates the same transfer, and deleting it puts the bill back on the list.
            mgr.Save(t);
            Assert.Equal(split.PKID, (long)toDo().Single()["PKID"]);
            t.NewFreightBillID = "NEW" + tag;
            mgr.Save(t);
            DataTable found = mgr.FindTransfer("", "转" + tag, DateTime.Today, DateTime.Today.AddDays(1)).Tables[0];
            Assert.Equal(new object[] { onward.BillCode, "NEW" + tag }, new[] { "货运单编号", "中转后单号" }.Select(col => found.Rows.Cast<DataRow>().Single()[col]));
            Assert.Equal(30m, mgr.GetTransfer(t.PKID).TransferExpenses);
            mgr.Delete(t.PKID);
            Assert.Equal(2, toDo().Length);
        }

        private CityEntity City(string name)
        {
            // Both the name and PY carry the tag, so cities from parallel tests stay distinct.
            CityEntity c = new CityEntity { Name = name + tag, PY = "C" + tag };
            new CityMgr().Insert(c);
            return c;
        }

        private string Mobile()
        {
            // An eleven-digit mobile starting with 139; drawing each one at random keeps consignor
            // and consignee numbers apart, which the SMS test needs.
            return "139" + random.Next(10000000, 99999999);
        }

        /// <summary>
        /// Saves a bill between two cities with one detail per entry in pieces (heft 10 per piece,
        /// cubage equal to the piece count), 120 receivable and 20 insurance; inceptSms sets
        /// InceptCustomer_Lr on the message settings.
        /// </summary>
        private FreightBillEntity Bill(CityEntity from, CityEntity to, string retake, string transferStyle, int inceptSms, params int[] pieces)
        {
            FreightBillMgr mgr = new FreightBillMgr();
            FreightBillEntity bill = new FreightBillEntity { ConsignCityID = from.Id, InceptCityID = to.Id, ConsignDate = DateTime.Today, RecordDate = DateTime.Now };
            // The code is the generated bill code plus the tag plus a random number below 1000.
            bill.BillCode = mgr.GetFreightBillCode(from.Id.ToString(), to.Id.ToString()) + tag + random.Next(1000);
            bill.ConsignCustomerName = "发" + tag;
            bill.ConsignMobile = Mobile();
            bill.InceptCustomerName = "收" + tag;
            bill.InceptCustomerMobile = Mobile();
            bill.PaymentMode = "001";
            bill.RetakeMode = retake;
            bill.TransferStyle = transferStyle;
            bill.LineTypeID = lineTypeId;
            bill.AccountReceivable = 120m;
            bill.Insurance = 20m;
            ArrayList goods = new ArrayList();
            foreach (int p in pieces) goods.Add(new FreightBillDetailEntity { GoodsName = "货" + p, PieceNum = p, Heft = 10m * p, Cubage = p });
            mgr.Save(bill, new FreightBillMsgSetEntity { InceptCustomer_Lr = inceptSms }, goods, "admin");
            return bill;
        }

        private IEnumerable<FreightBillDetailEntity> Details(params FreightBillEntity[] bills)
        {
            // Closing the session first makes the details and their remainders come fresh from the
            // database; ToList runs the queries now rather than when the caller enumerates.
            NHHelper.Instance.CloseSession();
            return bills.SelectMany(x => new FreightBillMgr().GetFreightBillDetails(x.PKID)).ToList();
        }

        private long NewTruck()
        {
            // Trucks use the tag in TruckNo, so every truck made in one test shares the same
            // number.
            TruckEntity truck = new TruckEntity { TruckNo = "沪A" + tag, State = "正常" };
            new TruckMgr().Insert(truck);
            return truck.PKID;
        }

        private PactEntity NewPact(CityEntity from, CityEntity to)
        {
            // Saves a new driver and a new truck on every call; the pact itself is returned
            // unsaved, with loading fee 30 and imprest 80.
            EmployeeEntity driver = new EmployeeEntity { Name = "司机" + tag };
            new EmployeeMgr().Insert(driver);
            return new PactEntity { BillID = "HT" + tag + random.Next(1000), StartCityID = from.Id, EndCityID = to.Id, GoTime = DateTime.Now, ArriveTime = DateTime.Today.AddDays(2), OperaterDate = DateTime.Now, TruckID = NewTruck(), DriverID = driver.PKID, ZhuangCheFee = 30m, Imprest = 80m };
        }

        /// <summary>A saved pact carrying all the goods of the bills given (or of one new bill).</summary>
        private long LoadedPact(CityEntity from, CityEntity to, out PactEntity pact, params FreightBillEntity[] bills)
        {
            PactMgr mgr = new PactMgr();
            pact = NewPact(from, to);
            long id = mgr.Save(pact);
            // Each detail is loaded with its full piece count, leaving every remainder at 0.
            foreach (FreightBillDetailEntity d in Details(bills.Length > 0 ? bills : new[] { Bill(from, to, "001", "", 0, 1) }))
                mgr.AddCarryingGoods(new PactDetailEntity { ReturnReceiptPKID = id, FreightBillDetailPKID = d.PKID, PieceNum = d.PieceNum }, id, "001", "admin");
            // Closes the session so callers read the loaded state from the database.
            NHHelper.Instance.CloseSession();
            return id;
        }

        private LuoDiFeeRateSetEntity Rate(CityEntity incept, string formula, string condition, string delivery)
        {
            // Builds an unsaved rate named after the consignee city; the caller saves the rates as
            // a list.
            return new LuoDiFeeRateSetEntity { Name = "落地" + incept.Name, InceptCityID = incept.Id, FormulaBehind = formula, ConditionBehind = condition, DeliveryFormulaBehind = delivery };
        }
    }
}
