/*
 * Runs the settlement, cash, voucher, salary, staff and complaint managers against a live SQL
 * Server database. Rows the managers only read are inserted with raw parameterized SQL, and each
 * test tags its names and codes with a fresh random suffix so it finds only its own rows. Each
 * test seeds data, calls the manager, then checks the results through the manager's own queries or
 * by reading the tables directly. No test removes the rows its helpers insert, and several tests
 * repeat a delete to show that a second delete of a missing row does not throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Logistics.BusinessFacade.BalanceManage;
using Logistics.BusinessFacade.Cash;
using Logistics.BusinessFacade.CostStatistc;
using Logistics.BusinessFacade.CustomerService;
using Logistics.DAL;
using Logistics.Model.BalanceManage;
using Logistics.Model.Cash;
using Logistics.Model.CostStatistc;
using Logistics.Model.CustomerService;
using Xunit;

namespace Logistics.Tests
{
    /// <summary>Jobs 47-60: settlements, cash, vouchers, salaries and staff.</summary>
    public class FinanceJobsTests
    {
        /// <summary>
        /// Both properties read the clock on every access. Today has no time part, so a
        /// Today..Today range is expected to match rows dated today, while Now is later than
        /// midnight.
        /// </summary>
        private static DateTime Today { get { return DateTime.Today; } }
        private static DateTime Now { get { return DateTime.Now; } }

        private static string Tag()
        {
            // Six hex characters of a new GUID make names like "城3fa91c" that cannot clash with
            // rows left by earlier runs.
            return Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        // Data the jobs only read (cities, people, bills) is written straight to the database.
        private static object Sql(string sql, params object[] args)
        {
            // Each call opens and closes its own connection, so seeded rows are committed before
            // any manager reads them.
            using (SqlConnection conn = new SqlConnection(OleDbHelper.ConnectionStringOA))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                // Arguments are bound by position as @p0, @p1 and so on, so the SQL text must use
                // the same numbering. ExecuteScalar returns the first column of the first row.
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                return cmd.ExecuteScalar();
            }
        }

        private static long Insert(string table, string columns, params object[] args)
        {
            // The table and column names are joined into the SQL text as they stand, and only the
            // values become parameters. For example, Insert("JB_City", "CI_Name", name) runs
            // "INSERT INTO JB_City (CI_Name) VALUES (@p0); SELECT SCOPE_IDENTITY()".
            string values = string.Join(",", args.Select((a, i) => "@p" + i));
            // SCOPE_IDENTITY gives the identity of this insert as a decimal, and it is turned into
            // the long key the tests pass to the managers.
            return Convert.ToInt64(Sql("INSERT INTO " + table + " (" + columns + ") VALUES (" + values + "); SELECT SCOPE_IDENTITY()", args));
        }

        private static long City(string name)
        {
            return Insert("JB_City", "CI_Name", name);
        }

        private static long Person(string name, long cityId, long deptId = 0, long postId = 0)
        {
            // Every seeded person is marked as working with "是". The department and post default
            // to 0 when a test does not need them.
            return Insert("JB_Person", "PE_Name,PE_CityID,PE_DepartmentId,PE_PostID,PE_IsWorking", name, cityId, deptId, postId, "是");
        }

        // A login (U_用户表) of a new person 出纳<tag> of the city.
        private static string Cashier(string tag, long cityId)
        {
            // The login "cash"+tag is linked to a new person named 出纳+tag. Later finds and display
            // columns match on that person name, not on the login.
            Insert("U_用户表", "登陆ID,U_EmployeeID", "cash" + tag, Person("出纳" + tag, cityId));
            return "cash" + tag;
        }

        private static void Closed(long cityId, string login, DateTime end)
        {
            // A closing record for the login runs from five days ago to end and is flagged as the
            // latest. A bill or voucher dated before end can then no longer be audited or
            // unaudited.
            Insert("CB_UserAccount", "UA_CityId,UA_UserName,UA_StartDateTime,UA_EndDateTime,UA_IsLastTime", cityId, login, Today.AddDays(-5), end, true);
        }

        private static long Bill(string code, string consignor, long customerId, long cityId, decimal daiShouKuan, int huiKouUnpaid)
        {
            // The consigning and receiving city are the same. A new bill starts unsettled ("未结")
            // with state "正常", and huiKouUnpaid gives the rebate flag that the rebate settlement
            // looks for.
            return Insert("YS_FreightBill", "货运单编号,发货客户,发货客户编号,托运日期,填写日期,ConsignCityID,InceptCityID,代收货款,HuiKouUnpaid_lr,是否结帐,数据状态",
                code, consignor, customerId, Today, Now, cityId, cityId, daiShouKuan, huiKouUnpaid, "未结", "正常");
        }

        private static DataRow[] Rows(DataSet ds, string filter)
        {
            // An empty filter returns every row of the first table, so Rows(ds, "").Length counts
            // all results.
            return ds.Tables[0].Select(filter);
        }

        /// <summary>
        /// Seeds a bill of 1000 receivable at a 5% commission rate and settles it in two steps.
        /// GetMaxPKIDInfo returns the newest row for the code, so each Balance call is expected to
        /// add a row and not to change the old one.
        /// </summary>
        [Fact]
        public void GatheringBalance_SettlesPaymentThenCommission()
        {
            string t = Tag(), code = "GB" + t, customer = "代收客户" + t;
            Bill(code, customer, 0, City("城" + t), 1000m, 0);
            Insert("单据明细表", "单据编号,单据类型,单据状态", code, "货运单", "正常");
            Insert("代收货款结算表", "客户名称,货运单编号,应收货款,实收货款,货款变更,佣金率,应收佣金,已收佣金,结算日期",
                customer, code, 1000m, 0m, 0m, 0.05m, 0m, 0m, Today);
            GatheringBalanceMgr mgr = new GatheringBalanceMgr();
            Assert.Equal(1, mgr.FindGatheringBalance(customer, "", "", Today, Today).Tables[0].Rows.Count);

            // 600 collected: 5% commission due
            Assert.True(mgr.Balance(mgr.GetMaxPKIDInfo(code).PKID, 0m, 0m, 600m));
            GatheringBalanceEntity paid = mgr.GetMaxPKIDInfo(code);
            // The commission due is 600 × 0.05 = 30, and nothing of it has been taken yet.
            Assert.Equal(new[] { 600m, 30m }, new[] { decimal.Parse(paid.AlreadyPayment), decimal.Parse(paid.AccountCommision) });

            // the same payment again, with the commission taken
            Assert.True(mgr.Balance(paid.PKID, 0m, 30m, 600m));
            GatheringBalanceEntity done = mgr.GetMaxPKIDInfo(code);
            // A higher PKID shows the second call added a new row. On that row the 30 moves from
            // due to taken, leaving 0 due.
            Assert.True(done.PKID > paid.PKID);
            Assert.Equal(new[] { 30m, 0m }, new[] { decimal.Parse(done.AlreadyCommision), decimal.Parse(done.AccountCommision) });

            // Once settled, the bill leaves the open list and shows up once in the history. After
            // the two Balance calls the code has three detail rows.
            Assert.Equal(0, mgr.FindGatheringBalance(customer, "", "", Today, Today).Tables[0].Rows.Count);
            Assert.Equal(1, mgr.GatheringBalanceHistory(customer, code, Today, Today.AddDays(1)).Tables[0].Rows.Count);
            Assert.Equal(3, mgr.GetGatheringBalanceDetails(code).Tables[0].Rows.Count);
        }

        /// <summary>
        /// The third bill has no cash on delivery (0), so only the first two count as unreturned.
        /// </summary>
        [Fact]
        public void DaiShouKuanReturn_MovesBillsFromUnreturnedToHistory()
        {
            string t = Tag(), who = "代收人" + t;
            long city = City("返城" + t);
            long b1 = Bill("DS1" + t, who, 0, city, 500m, 0), b2 = Bill("DS2" + t, who, 0, city, 300m, 0);
            Bill("DS3" + t, who, 0, city, 0m, 0);
            DaiShouKuanReturnMgr mgr = new DaiShouKuanReturnMgr();
            DateTime from = Today.AddDays(-1), to = Today.AddDays(1);
            Assert.Equal(2, mgr.GetUnReturned("", who, "", city.ToString(), "", from, to).Tables[0].Rows.Count);

            // Save returns the stored entity. Saving it again with 480 is expected to update the
            // same record, since the history later shows a single row with 480.
            DaiShouKuanReturnEntity r = mgr.Save(new DaiShouKuanReturnEntity { FreightBillPKID = b1, ReturnMoney = 500m, ReturnDate = Today, Operator = "op", OperateDate = Now });
            r.ReturnMoney = 480m;
            mgr.Save(r);

            // The city argument is the city name here and the id above, and the test expects
            // matches both ways. Only the second bill stays open.
            DataRow[] open = Rows(mgr.GetUnReturned("", who, "", "返城" + t, "", from, to), "");
            Assert.Equal(b2, Convert.ToInt64(open.Single()["FreightBillPKID"]));
            Assert.Equal(480m, Rows(mgr.GetHistory("DS1" + t, "", "", "", "", from, to), "").Single()["ReturnMoney"]);
        }

        /// <summary>
        /// The first bill gets two goods lines and the second gets one, so the checks below can
        /// show that per-bill results are not repeated per goods line.
        /// </summary>
        [Fact]
        public void CustomerBalance_SettlesACustomersBills()
        {
            string t = Tag(), name = "结算客户" + t;
            long city = City("城" + t), customer = Insert("JB_Customer", "客户名称", name);
            long b1 = Bill("CB1" + t, name, customer, city, 0m, 0), b2 = Bill("CB2" + t, name, customer, city, 0m, 0);
            foreach (long bill in new[] { b1, b1, b2 })
                Insert("YS_FreightBillDetail", "货运单PKID,货物名称,件数", bill, "布", 2);
            CustomerBalanceMgr mgr = new CustomerBalanceMgr();
            // The filter narrows the result to this test's customer, since other customers of the
            // city may be listed too.
            Assert.Single(Rows(mgr.FindNotBalancedCustomers(city, Today, Today), "PKID=" + customer));

            CustomerBalanceEntity cb = new CustomerBalanceEntity { CustomerID = customer, CityID = city, GotDate = Today, PayPerson = "付款人", Operator = "op", OperaterDate = Now, DataState = "正常", Remark = "" };
            // The two detail lines total 100 + 50 = 150, the sum read back below.
            mgr.Save(cb, new ArrayList { new CustomerBalanceDetailEntity { FreightBillPKID = b1, GetMoney = 100m }, new CustomerBalanceDetailEntity { FreightBillPKID = b2, GetMoney = 50m } });

            Assert.Empty(Rows(mgr.FindNotBalancedCustomers(city, Today, Today), "PKID=" + customer));
            Assert.Equal("结帐", Sql("SELECT 是否结帐 FROM YS_FreightBill WHERE PKID=@p0", b2));
            // Two events are expected for three goods lines, so the event "012" is written once
            // per bill.
            Assert.Equal(2L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM YS_FreightBillEvent WHERE 事件名称='012' AND 货运单PKID IN (@p0,@p1)", b1, b2)));
            Assert.Equal(customer, mgr.GetByPKID(cb.Id).CustomerID);
            Assert.Equal(150m, mgr.GetDetailsByMainID(cb.Id).Sum(d => d.GetMoney.Value));
            Assert.Equal(2, mgr.GetCustomerBalanceHistory("", name, Today, Today.AddDays(1), city.ToString()).Tables[0].Rows.Count);

            // a bill with two goods lines prints its amounts once
            DataSet print = mgr.GetPrintData(b1 + "," + b2);
            // Three printed rows, one per goods line, and exactly one has a null amount: the first
            // bill's second line.
            Assert.Equal(new[] { 3, 1 }, new[] { Rows(print, "").Length, Rows(print, "代收货款 IS NULL").Length });
        }

        /// <summary>
        /// Two bills carry the unpaid rebate flag and one does not. The flag and the out total both
        /// give 2, with page index 0.
        /// </summary>
        [Fact]
        public void HuiKouBalance_SettlesUnpaidRebates()
        {
            string t = Tag(), name = "回扣客户" + t;
            long city = City("城" + t), customer = Insert("JB_Customer", "客户名称", name);
            long b1 = Bill("HK1" + t, name, customer, city, 0m, 1), b2 = Bill("HK2" + t, name, customer, city, 0m, 1);
            Bill("HK3" + t, name, customer, city, 0m, 0);
            HuiKouBalanceMgr mgr = new HuiKouBalanceMgr();
            int total;
            Assert.Equal(new[] { 2, 2 }, new[] { mgr.FindNotBalancedHuiKou(city.ToString(), customer.ToString(), Today, Today, 0, out total).Count, total });

            HuiKouBalanceEntity hk = new HuiKouBalanceEntity { CustomerID = customer, CityID = city, GotDate = Today, PayPerson = "付款人", Operator = "op", OperaterDate = Now };
            mgr.Save(hk, new ArrayList { new HuiKouBalanceDetailEntity { FreightBillPKID = b1, Jine = 10m } });
            // With an empty customer filter, only the unsettled second bill is left in the city.
            Assert.Equal(b2, mgr.FindNotBalancedHuiKou(city.ToString(), "", Today, Today, 0, out total).Single().PKID);
            // The customer stays listed while any flagged bill of it remains unsettled.
            Assert.Single(Rows(mgr.FindNotBalancedCustomers(city, Today, Today), "PKID=" + customer));

            // the same settlement again: one line changed, one added
            Assert.Equal(city, mgr.GetByPKID(hk.Id).CityID);
            HuiKouBalanceDetailEntity line = mgr.GetDetailsByMainID(hk.Id).Single();
            line.Jine = 12m;
            // The changed line is passed back with its Id. A sum of 12 + 8 = 20 below, not 10 + 12
            // + 8 = 30, shows the first line was replaced and not added again.
            mgr.Save(hk, new ArrayList { line, new HuiKouBalanceDetailEntity { FreightBillPKID = b2, Jine = 8m } });
            Assert.Empty(Rows(mgr.FindNotBalancedCustomers(city, Today, Today), "PKID=" + customer));
            Assert.Equal(20m, Rows(mgr.GetHuiKouBalanceHistory("", name, Today, Today, city.ToString()), "").Sum(r => (decimal)r["HKBD_Jine"]));
        }

        /// <summary>
        /// The two rates differ only in the receiving city and the fee-collecting city.
        /// GetEntityByCities takes the consign, receive and fee-collecting city ids and must match
        /// all three.
        /// </summary>
        [Fact]
        public void LuoDiFeeRates_AreSavedFoundByTheirCitiesAndDeleted()
        {
            string t = Tag();
            long from = City("发" + t), to1 = City("到甲" + t), to2 = City("到乙" + t);
            LuoDiFeeRateSetMgr mgr = new LuoDiFeeRateSetMgr();
            LuoDiFeeRateSetEntity r1 = new LuoDiFeeRateSetEntity { Name = "甲" + t, ConsignCityID = from, InceptCityID = to1, FeeGetCityID = to1, GroupCityID = to1, FormulaBehind = "[重量]*0.3" };
            LuoDiFeeRateSetEntity r2 = new LuoDiFeeRateSetEntity { Name = "乙" + t, ConsignCityID = from, InceptCityID = to2, FeeGetCityID = from, GroupCityID = to2, FormulaBehind = "[件数]*2" };
            mgr.Save(new ArrayList { r1, r2 });

            Assert.Equal(r2.Id, mgr.GetEntityByCities(from, to2, from).Id);
            // For the second rate, only the sending city collects the fee, so asking with the
            // receiving city as collector finds nothing.
            Assert.Null(mgr.GetEntityByCities(from, to2, to2));
            r1.Remark = "改过";
            mgr.Save(new ArrayList { r1 });
            // The direct query proves the second Save updated the existing row and did not add a
            // copy with the same cities.
            Assert.Equal("改过", Sql("SELECT LDS_Remark FROM FI_LuoDiFeeRateSet WHERE LDS_ConsignCityID=@p0 AND LDS_InceptCityID=@p1 AND LDS_FeeGetCityID=@p1", from, to1));

            mgr.Delete(r2.Id.ToString());
            // A key that is not a number must not throw. The next checks show the real delete
            // still happened and the first rate survived.
            mgr.Delete("不是编号");
            Assert.Null(mgr.GetEntityByCities(from, to2, from));
            Assert.Contains(mgr.GetAll(), e => e.Id == r1.Id);
        }

        private static CashBillEntity Cash(long cityId, string login, string type, decimal jine, DateTime when)
        {
            // Each bill gets its own code. Save is expected to set Id, which callers use for later
            // updates, audits and deletes.
            CashBillEntity bill = new CashBillEntity { BillCode = "XJ" + Tag(), CityID = cityId, InOutType = type, Jine = jine, EventDate = when, CreateMan = login, CreateDate = Now };
            new CashBillMgr().Save(bill);
            return bill;
        }

        /// <summary>
        /// Cash is 1000 (type "001") + 200 income − 50 expense = 1150 before the first closing.
        /// After that closing a further 150 expense leaves 1000.
        /// </summary>
        [Fact]
        public void UserAccount_ClosesTheCashierAndReportsTheCashBalance()
        {
            string t = Tag();
            long city = City("城" + t);
            string login = Cashier(t, city);
            Insert("CB_UserAccountProject", "UAP_PKID,UAP_Name,UAP_InOrOut", "I" + t, "收入" + t, "收入");
            Insert("CB_UserAccountProject", "UAP_PKID,UAP_Name,UAP_InOrOut", "O" + t, "支出" + t, "支出");
            Cash(city, login, "001", 1000m, Today);
            Cash(city, login, "I" + t, 200m, Today);
            Cash(city, login, "O" + t, 50m, Today);
            UserAccountMgr mgr = new UserAccountMgr();

            UserAccountEntity last;
            DataSet ds = mgr.GenUserAccount(login, out last);
            // Id 0 means no earlier closing exists for the login.
            Assert.Equal(0L, last.Id);
            DataRow head = ds.Tables[0].Rows[0];
            Assert.Equal(1150m, head["Balance"]);
            UserAccountEntity first = new UserAccountEntity { UserName = login, CityId = city, StartDateTime = (DateTime)head["UA_StartDateTime"], EndDateTime = (DateTime)head["UA_EndDateTime"], IsLastTime = true };
            // The page's detail lines are rebuilt from the second table and saved as they are.
            // There are four of them, and among them is project "100" with the 1150 balance read
            // back below.
            List<UserAccountDetailEntity> lines = ds.Tables[1].Rows.Cast<DataRow>()
                .Select(r => new UserAccountDetailEntity { ProjectID = r["UAP_PKID"].ToString(), Jine = (decimal)r["Jine"] }).ToList();
            Assert.Equal(4, lines.Count);
            mgr.Save(first, lines);

            // the next closing starts from this one's cash
            Cash(city, login, "O" + t, 150m, Now);
            ds = mgr.GenUserAccount(login, out last);
            // The saved closing becomes the latest one, and the new balance starts from it: 1150 −
            // 150 = 1000.
            Assert.Equal(first.Id, last.Id);
            Assert.Equal(1000m, ds.Tables[0].Rows[0]["Balance"]);
            Assert.Equal(1000m, Rows(mgr.FindCurrenCash(city.ToString()), "").Single()["Jine"]);

            UserAccountEntity second = new UserAccountEntity { UserName = login, CityId = city, StartDateTime = last.EndDateTime, EndDateTime = Now, IsLastTime = true };
            mgr.Save(second, new List<UserAccountDetailEntity> { new UserAccountDetailEntity { ProjectID = "100", Jine = 1000m } });
            // Saving a newer closing clears the latest flag on the earlier one, and both closings
            // are then found under the cashier's person name.
            Assert.False(mgr.GetEntity(first.Id).IsLastTime);
            Assert.Equal(2, mgr.Find(city.ToString(), "出纳" + t, Today, Today).Tables[0].Rows.Count);
            Assert.Equal(1150m, Rows(mgr.GetUADetail(first.Id), "UAP_PKID='100'")[0]["Jine"]);
            // The first closing keeps its own figures: 1150 under "100" and the 1000 opening cash
            // under "001".
            Assert.Equal(1000m, Rows(mgr.GetUADetail(first.Id), "UAP_PKID='001'").Single()["Jine"]);
        }

        /// <summary>
        /// ExitsInit turns true only once a "001" bill exists for the login. Updating the second
        /// bill from 20 to 25 gives 80 + 25 = 105 for the income type.
        /// </summary>
        [Fact]
        public void CashBills_AreSavedAuditedAndDeleted()
        {
            string t = Tag();
            long city = City("城" + t);
            string login = Cashier(t, city);
            CashBillMgr mgr = new CashBillMgr();
            Assert.False(mgr.ExitsInit(login));
            Cash(city, login, "001", 500m, Today.AddDays(-2));
            CashBillEntity a = Cash(city, login, "I" + t, 80m, Today), b = Cash(city, login, "I" + t, 20m, Today);
            Assert.True(mgr.ExitsInit(login));
            b.Jine = 25m;
            mgr.Save(b);
            Assert.Equal(105m, Rows(mgr.Find(city.ToString(), "", Today, Today, "I" + t, ""), "").Sum(r => (decimal)r["CB_Jine"]));

            bool ok;
            // The same call audits an unaudited bill and reverses an audited one. The audited-only
            // find offers "反审核" as its next command.
            Assert.Equal("审核成功!", mgr.AuditOrAudit(a.Id, "审核人", out ok));
            Assert.Equal("反审核", Rows(mgr.Find(city.ToString(), "", Today, Today, "", "1"), "").Single()["CommandText"]);
            Assert.Equal("反审核成功!", mgr.AuditOrAudit(a.Id, "审核人", out ok));
            Assert.Null(mgr.GetById(a.Id).AuditMan);

            // once the cashier has closed past the bill, it is left as it is
            Closed(city, login, Now);
            Assert.Equal("操作员已经结账，不能审核或者反审核!", mgr.AuditOrAudit(a.Id, "审核人", out ok));
            Assert.False(ok);
            // The refused audit must not leave a transaction open on the shared helper.
            Assert.False(NHHelper.Instance.HasOpenTransaction());

            mgr.Delete(b.Id.ToString());
            // An empty key must not throw, and the real delete still removes the second bill.
            mgr.Delete("");
            Assert.Null(mgr.GetById(b.Id));
        }

        /// <summary>
        /// The income name is given with surrounding spaces and is read back trimmed. List(true)
        /// returns the income item but List(false) does not.
        /// </summary>
        [Fact]
        public void InOutItems_AreAddedChangedListedAndVoided()
        {
            string t = Tag();
            InOutProjectTypeMgr mgr = new InOutProjectTypeMgr();
            InOutProjectTypeEntity income = new InOutProjectTypeEntity { Name = "  运费" + t + "  ", InOut_lr = true, DataState = "正常" };
            InOutProjectTypeEntity expense = new InOutProjectTypeEntity { Name = "油费" + t, InOut_lr = false, DataState = "正常" };
            Assert.True(mgr.Insert(income) && mgr.Insert(expense));
            Assert.Equal("运费" + t, mgr.GetByPKID(income.Id).Name);
            Assert.Equal(new[] { true, false }, new[] { mgr.List(true).Any(e => e.Id == income.Id), mgr.List(false).Any(e => e.Id == income.Id) });

            expense.Remark = "每月";
            Assert.True(mgr.Modify(expense));
            DataRow row = mgr.Find().Select("PKID=" + expense.Id)[0];
            // The false flag shows as "支出" in Find.
            Assert.Equal(new object[] { "支出", "每月" }, new[] { row["FP_InOut_lr"], row["FP_Remark"] });

            // Delete only needs the Id. It marks the row "作废" and keeps it, and both lists then
            // leave it out.
            mgr.Delete(new InOutProjectTypeEntity { Id = expense.Id });
            Assert.Equal("作废", mgr.GetByPKID(expense.Id).DataState);
            Assert.DoesNotContain(mgr.FindEntitis(), e => e.Id == expense.Id);
            Assert.Empty(mgr.Find().Select("PKID=" + expense.Id));
        }

        /// <summary>
        /// Find returns one row per voucher line, joined with the item name, the creator's person
        /// name and the city name. The same find with its fifth argument true returns nothing.
        /// </summary>
        [Fact]
        public void Vouchers_AreSavedWithDetailsAuditedAndTrimmed()
        {
            string t = Tag();
            long city = City("城" + t);
            string login = Cashier(t, city);
            long rent = Insert("FI_InOutProject", "FP_Name", "房租" + t), fuel = Insert("FI_InOutProject", "FP_Name", "油费" + t);
            VoucherMgr mgr = new VoucherMgr();
            VoucherEntity v = new VoucherEntity { BillCode = "PZ" + t, CityID = city, CreateMan = login, CreateDate = Now, EventDate = Today };
            Assert.True(mgr.Save(v, new List<VoucherDetailEntity> { new VoucherDetailEntity { FP_PKID = rent, Money = 3000m }, new VoucherDetailEntity { FP_PKID = fuel, Money = 400m } }));

            DataSet found = mgr.Find(city.ToString(), "PZ" + t, Today, Today, false, "");
            Assert.Equal(2, Rows(found, "").Length);
            Assert.Single(Rows(found, "FP_Name='油费" + t + "' AND VOD_Money=400 AND VO_CreateManDisplay='出纳" + t + "' AND VO_CityName='城" + t + "'"));
            Assert.Empty(Rows(mgr.Find(city.ToString(), "", Today, Today, true, ""), ""));

            VoucherDetailEntity fuelLine = mgr.GetDetailsByPKID(v.Id).First(d => d.FP_PKID == fuel);
            Assert.Equal(400m, mgr.GetDetail(fuelLine.Id).Money);
            mgr.DeleteDetail(fuelLine.Id);
            // A second delete of the same line must not throw, and one line remains.
            mgr.DeleteDetail(fuelLine.Id);
            Assert.Single(mgr.GetDetailsByPKID(v.Id));

            bool ok;
            Assert.Equal("审核成功!", mgr.AuditUnAudit(v.Id, "审核人", out ok));
            Assert.Single(Rows(mgr.Find(city.ToString(), "", Today, Today, false, "1"), ""));
            // "1" lists audited vouchers and "多选" lists both audited and unaudited ones. Either
            // way one row is listed, for the one remaining line.
            Assert.Single(Rows(mgr.Find(city.ToString(), "", Today, Today, false, "多选"), "")); // audited or not
            Assert.Equal("反审核成功!", mgr.AuditUnAudit(v.Id, "审核人", out ok));

            // once the operator has closed past the voucher, it is left as it is
            Closed(city, login, Now.AddHours(1));
            Assert.Equal("操作员已经结账，不能审核或者反审核!", mgr.AuditUnAudit(v.Id, "审核人", out ok));
            Assert.False(ok);
            Assert.False(NHHelper.Instance.HasOpenTransaction());
            // The audit was reversed before the closing, and the refused call left it unaudited.
            Assert.False(mgr.GetByPKID(v.Id).Audit_lr);
        }

        private static SalaryProjectEntity Item(string name, string code, string formula, int order)
        {
            // Every item uses data source "001". formula may be null, which is how items entered
            // by hand are set up here.
            return new SalaryProjectEntity { Name = name, Code = code, DataFromType_CD = "001", Formula = formula, ListOrder = order };
        }

        /// <summary>
        /// Items come back from Find ordered by ListOrder: 901 before 902 at first, then the meal
        /// item first once its order becomes 900.
        /// </summary>
        [Fact]
        public void SalaryItems_AreSavedGivenFormulasAndDeleted()
        {
            string t = Tag();
            SalaryProjectMgr mgr = new SalaryProjectMgr();
            SalaryProjectEntity basic = Item("底薪" + t, "DX" + t, null, 901), meal = Item("餐补" + t, "CB" + t, "100", 902);
            meal.FormulaTwo = "100";
            mgr.Save(new ArrayList { basic, meal });
            Assert.Equal(new[] { basic.Id, meal.Id }, mgr.Find().Where(p => p.Name.EndsWith(t)).Select(p => p.Id));

            // the changed formula is the one the salaries are computed with
            mgr.UpdateFormula(meal.Id, "150");
            Assert.Equal("150", mgr.GetAll().Tables[0].Select("PKID=" + meal.Id)[0]["SP_Formula"]);
            long person = Person("员" + t, City("城" + t));
            // A new person in the month "2009-03", with no city filter, gets 150 in the column
            // named by the item's Id.
            Assert.Equal(150m, new SalaryMgr().Calculate(person.ToString(), "2009-03", "").Tables[0].Rows[0][meal.Id.ToString()]);

            meal.ListOrder = 900;
            mgr.Save(new ArrayList { meal });
            Assert.Equal(meal.Id, mgr.Find().First(p => p.Name.EndsWith(t)).Id);
            mgr.Delete(basic.Id);
            mgr.Delete(meal.Id);
            // Deleting an item that is already gone must not throw.
            mgr.Delete(meal.Id);
            Assert.DoesNotContain(mgr.Find(), p => p.Name.EndsWith(t));
        }

        private static PersonJieKuanEntity Loan(long person, DateTime date, decimal money, bool minusSalary)
        {
            // MinusSalary decides whether the loan is taken off the salary through the [借款] term.
            PersonJieKuanEntity loan = new PersonJieKuanEntity { PersonPKID = person, JieKuanDate = date, JieKuanMoney = money, JieKuanCause = "借", MinusSalary = minusSalary, CreateDate = Now, CreateOperator = "op" };
            new PersonJieKuanMgr().Save(loan);
            return loan;
        }

        private static PersonPunishEntity Fine(long person, DateTime date, decimal money, bool minusSalary)
        {
            PersonPunishEntity fine = new PersonPunishEntity { PersonPKID = person, PunishDate = date, PunishMoney = money, PunishCause = "迟到", MinusSalary = minusSalary, CreateDate = Now, CreateOperator = "op" };
            new PersonPunishMgr().Save(fine);
            return fine;
        }

        /// <summary>
        /// Person 1 has a 3000 base, a 100 loan and a 20 fine, all deducted, so minus = 120, bonus
        /// = 3000 × 0.1 = 300 and net = 3000 + 300 − 120 = 3180. Person 2's 99 fine is not
        /// deducted, so the net is 2000 + 200 = 2200.
        /// </summary>
        [Fact]
        public void Salaries_AreComputedSavedReadAndPaid()
        {
            string t = Tag(), month = "2009-03";
            DateTime inMonth = new DateTime(2009, 3, 10);
            long city = City("城" + t), dept = Insert("JB_Department", "DE_Name", "部" + t);
            long p1 = Person("甲" + t, city, dept, Insert("JB_Post", "PT_Type", "U")), p2 = Person("乙" + t, city, dept, Insert("JB_Post", "PT_Type", "S"));
            Loan(p1, inMonth, 100m, true);
            Fine(p1, inMonth, 20m, true);
            Fine(p2, inMonth, 99m, false);

            // items by [PKID], [SP_Code] and [SP_Name]; 实发 uses 奖金, listed after it
            SalaryProjectMgr items = new SalaryProjectMgr();
            SalaryProjectEntity basic = Item("基本" + t, "JB" + t, null, 1), minus = Item("扣款" + t, "KK" + t, "[借款]+[罚款]", 2),
                net = Item("实发" + t, "SF" + t, null, 3), bonus = Item("奖金" + t, "JJ" + t, "[JB" + t + "]*0.1", 4);
            SalaryProjectEntity[] all = { basic, minus, net, bonus };
            items.Save(new ArrayList(all));
            // The net formula names the base item by [PKID], the bonus by its code and the
            // deduction by its name, and it uses the bonus even though the bonus is listed after
            // it.
            items.UpdateFormula(net.Id, "[" + basic.Id + "]+[JJ" + t + "]-[扣款" + t + "]");

            SalaryMgr mgr = new SalaryMgr();
            // In both calls only the first of the two people is expected back.
            Assert.Equal(new[] { p1 }, mgr.GetEmployees(month, city, p2 + ",0", true).Select(e => e.PKID));
            Assert.Equal(new[] { p1 }, mgr.GetEmployees(month, city, "", false).Select(e => e.PKID));
            Func<long, long, decimal, SalaryEntity> salary = (person, item, jine) => new SalaryEntity { Month = month, PersonPKID = person, SPPKID = item, CityID = city, Jine = jine, CreateMan = "op", CreateDate = Now };
            mgr.Save(new List<SalaryEntity> { salary(p1, basic.Id, 3000m), salary(p2, basic.Id, 2000m) });

            // The trailing "x" is not a person id, and the call must still compute both people.
            // Each row is keyed "cityId_personId" in SL_PersonPKID.
            DataSet calc = mgr.Calculate(p1 + "," + p2 + ",x", month, city.ToString());
            DataRow c1 = Rows(calc, "SL_PersonPKID='" + city + "_" + p1 + "'")[0];
            Assert.Equal(new[] { 3000m, 120m, 3180m, 300m }, all.Select(i => (decimal)c1[i.Id.ToString()]));
            Assert.Equal(2200m, Rows(calc, "SL_PersonPKID='" + city + "_" + p2 + "'")[0][net.Id.ToString()]);

            // the page saves the computed sheet
            mgr.Save((from DataRow row in calc.Tables[0].Rows from i in all
                      select salary(long.Parse(row["SL_PersonPKID"].ToString().Split('_')[1]), i.Id, (decimal)row[i.Id.ToString()])).ToList());

            DataSet read = mgr.GetByMonthAndCity(month, city.ToString());
            DataRow r1 = Rows(read, "SL_PersonPKID='" + city + "_" + p1 + "'")[0], r2 = Rows(read, "SL_PersonPKID='" + city + "_" + p2 + "'")[0];
            // The read-back sheet carries the person, city and department names and state 0 (not
            // paid). Each item column is captioned with the item name.
            Assert.Equal(new object[] { "甲" + t, "城" + t, "部" + t, 0, 3180m }, new[] { r1["SL_PersonName"], r1["SL_CityName"], r1["SL_DeptName"], r1["SL_State"], r1[net.Id.ToString()] });
            Assert.Equal(DBNull.Value, r2[minus.Id.ToString()]);
            Assert.Equal("实发" + t, read.Tables[0].Columns[net.Id.ToString()].Caption);
            Assert.Equal(4, mgr.FindByMonth(month).Count(v => v.PersonPKID == p1));

            Assert.Equal(0, mgr.GetSalaryState(month, city.ToString()));
            // Paying out moves the month and city to state 1. Deleting the second person then
            // leaves one row.
            mgr.SendSalary(month, city.ToString(), "发放人");
            Assert.Equal(1, mgr.GetSalaryState(month, city.ToString()));
            mgr.Delete(month, p2);
            Assert.Single(Rows(mgr.GetByMonthAndCity(month, city.ToString()), ""));

            // Removes the four items this test added.
            foreach (SalaryProjectEntity i in all)
                items.Delete(i.Id);
        }

        /// <summary>
        /// The name filter is given with surrounding spaces and still matches. MinusSalary shows as
        /// "是" or "否", and the edited loan reads back as 90.
        /// </summary>
        [Fact]
        public void StaffLoans_AreRecordedFoundAndDeleted()
        {
            string t = Tag(), name = "借款人" + t;
            long person = Person(name, City("城" + t));
            PersonJieKuanMgr mgr = new PersonJieKuanMgr();
            PersonJieKuanEntity a = Loan(person, Today, 500m, true), b = Loan(person, Today, 80m, false);
            b.JieKuanMoney = 90m;
            mgr.Save(b);

            DataSet found = mgr.FindHistroy(Today, Today, "  " + name + "  ");
            Assert.Equal(2, Rows(found, "").Length);
            Assert.Single(Rows(found, "PKID=" + b.Id + " AND JK_MinusSalaryDisplay='否' AND JK_JieKuanMoney=90"));
            Assert.Single(Rows(found, "PKID=" + a.Id + " AND JK_MinusSalaryDisplay='是' AND JK_PersonName='" + name + "'"));
            mgr.Delete(a.Id);
            Assert.Null(mgr.GetById(a.Id));
            Assert.Single(Rows(mgr.FindHistroy(Today, Today, name), ""));
        }

        /// <summary>
        /// The second fine is dated 40 days back. It falls outside a Today..Today search but inside
        /// a search that starts 60 days back.
        /// </summary>
        [Fact]
        public void StaffFines_AreRecordedFoundAndDeleted()
        {
            string t = Tag(), name = "罚款人" + t;
            long person = Person(name, City("城" + t));
            PersonPunishMgr mgr = new PersonPunishMgr();
            PersonPunishEntity a = Fine(person, Today, 50m, true), b = Fine(person, Today.AddDays(-40), 30m, false);
            a.PunishMoney = 60m;
            mgr.Save(a);

            Assert.Single(Rows(mgr.FindHistroy(Today, Today, name), "PP_PersonName='" + name + "' AND JK_MinusSalaryDisplay='是' AND PP_PunishMoney=60"));
            Assert.Equal(2, Rows(mgr.FindHistroy(Today.AddDays(-60), Today, name), "").Length);
            mgr.Delete(b.Id);
            // The repeated delete must not throw, and the remaining fine keeps its edited 60.
            mgr.Delete(b.Id);
            Assert.Null(mgr.GetById(b.Id));
            Assert.Equal(60m, mgr.GetById(a.Id).PunishMoney);
        }

        /// <summary>
        /// Two complaints start out waiting to be dealt with. Saving an entity that holds only the
        /// PKID and the deal fields marks the first one dealt with and keeps its bill code.
        /// </summary>
        [Fact]
        public void Complaints_AreRecordedDealtWithAndDeleted()
        {
            string t = Tag(), customer = "投诉客户" + t;
            LodgeMgr mgr = new LodgeMgr();
            LodgeEntity a = new LodgeEntity { CustomerName = customer, FreightBillCode = "TS1" + t, LodgeDate = Today, LodgeContent = "破损" };
            LodgeEntity b = new LodgeEntity { CustomerName = customer, FreightBillCode = "TS2" + t, LodgeDate = Today, LodgeContent = "晚到" };
            mgr.Save(a);
            mgr.Save(b);
            Assert.Equal(2, Rows(mgr.FindForDeal(), "客户名称='" + customer + "'").Length);
            Assert.Equal("TS1" + t, mgr.GetLodgeDataById(a.PKID).FreightBillCode);

            mgr.Save(new LodgeEntity { PKID = a.PKID, DealContent = "已赔偿", DealDate = Today, DealPerson = "客服" });
            Assert.Single(Rows(mgr.FindForDeal(), "客户名称='" + customer + "'"));
            Assert.Single(Rows(mgr.FindLodge(customer, "", Today, Today), "货运单编号='TS1" + t + "' AND 处理内容='已赔偿' AND 是否处理=1"));
            // The second complaint was never dealt with, and FindLodge does not return it.
            Assert.Empty(Rows(mgr.FindLodge("", "TS2" + t, Today, Today), ""));

            mgr.Delete(b.PKID);
            // Deleting a complaint that is already gone must not throw.
            mgr.Delete(b.PKID);
            Assert.Null(mgr.GetLodgeDataById(b.PKID));
        }
    }
}
