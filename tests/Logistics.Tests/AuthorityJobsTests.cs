/*
 * Tests the authority and settings jobs against a live database: global settings, login history,
 * groups, functions, report templates, users, logon and online state, user groups and
 * registration. Each test creates its own rows through the business managers and adds tag to their
 * names. LIKE filters and lookups therefore see only that test's rows. EndRequest stands between
 * writes and reads, as a finished web request would, so later reads go through a new NHibernate
 * session. Most rows are left in place. The global settings are the exception: they are shared by
 * every test, so a finally block puts them back.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Logistics.BusinessFacade.Authority;
using Logistics.BusinessFacade.InfoManage;
using Logistics.BusinessFacade.TakeManage;
using Logistics.DAL;
using Logistics.Model.Authority;
using Logistics.Model.InfoManage;
using Logistics.Model.TakeManage;
using Xunit;

namespace Logistics.Tests
{
    /// <summary>
    /// Each xUnit test runs on a new instance of this class, so each test gets its own tag.
    /// </summary>
    public class AuthorityJobsTests
    {
        /// <summary>
        /// Eight hex characters from a new Guid. Appending them to names keeps rows from different
        /// tests and runs apart, and filters ending in LIKE '%tag' match only this test's rows.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        // A web request ends: its NHibernate session goes with it.
        private static void EndRequest()
        {
            NHHelper.Instance.CloseSession();
        }

        // The log-on page, in an application domain of its own as ASP.NET gives a web application: once a
        // request is built, Mono's System.Web serves the domain's configuration from web.config instead of
        // the test's App.config, which the other test classes go on reading.
        public class LogonPage : MarshalByRefObject
        {
            /// <summary>
            /// Returns UserMgr.Logon's result. pkid is the logged-on user's key, or 0 when Logon
            /// leaves data null, as it does for a wrong password.
            /// </summary>
            public bool Logon(string userID, string password, out long pkid)
            {
                NHHelper.Instance.GetSession();   // NHibernate reads its connection string before that
                // Builds a request for login.aspx rooted at the application's base directory. The
                // response output goes to a discarded StringWriter; only the Request is handed to
                // Logon.
                HttpRequest request = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "login.aspx", "", new StringWriter())).Request;
                UserEntity data = null;
                bool ok = new UserMgr().Logon(userID, password, ref data, request);
                pkid = data == null ? 0 : data.PKID;
                // Closes the session inside this domain before the call returns to the test's
                // domain.
                NHHelper.Instance.CloseSession();
                return ok;
            }
        }

        /// <summary>
        /// The name gets the tag suffix. The tests read PKID and UserID from the returned entity,
        /// so Insert is expected to fill PKID.
        /// </summary>
        private UserEntity AddUser(string name, string password, long employeeId)
        {
            UserEntity user = new UserEntity { UserID = name + tag, Password = password, EmployeeID = employeeId };
            new UserMgr().Insert(user);
            return user;
        }

        /// <summary>
        /// Group names are name+tag and the remark is 组+name. Save is expected to set PKID, which
        /// is returned.
        /// </summary>
        private int AddGroup(string name)
        {
            GroupEntity group = new GroupEntity(name + tag, "组" + name);
            new GroupMgr().Save(group);
            return group.PKID;
        }

        /// <summary>
        /// The page file is page+tag+.aspx and the path is /page+tag. GetEntityByPath and
        /// UserGroupMgr.CheckResult later find the function by these values.
        /// </summary>
        private int AddFunction(string name, string page)
        {
            FunctionEntity function = new FunctionEntity(name + tag, page + tag + ".aspx");
            function.Path = "/" + page + tag;
            new FunctionMgr().Save(function);
            return function.PKID;
        }

        /// <summary>
        /// DataTable.Select with an empty filter returns every row of the first table.
        /// </summary>
        private static DataRow[] Rows(DataSet ds, string filter)
        {
            return ds.Tables[0].Select(filter);
        }

        [Fact]
        public void GlobalSettings_AreSavedAndReadBack()
        {
            GlobalSetMgr mgr = new GlobalSetMgr();
            // The current settings are kept so the finally block can restore them. The session is
            // then ended so the save below starts a new one.
            GlobalSetEntity old = mgr.GetEntity();
            EndRequest();
            try
            {
                // FBCodeGenStyle is set one above its old value so the change is visible when read
                // back. PageWidth 999 checks which fields SaveGlobalSet writes.
                mgr.SaveGlobalSet(new GlobalSetEntity { FBCodeGenStyle = old.FBCodeGenStyle + 1, SupportAgent = 1, PactStyle = "b" + tag, PageWidth = 999 });
                // the formula the salary procedures evaluate stays as it was: other tests may run them
                mgr.Save(new GlobalSetEntity { DriverSalaryFomula = "[运费]*" + tag, DriverSalaryFomulaBehind = old.DriverSalaryFomulaBehind });
                EndRequest();

                // Read in a fresh session, so the values come from the database.
                GlobalSetEntity read = mgr.GetEntity();
                Assert.Equal(old.Id, read.Id);
                Assert.Equal(old.FBCodeGenStyle + 1, read.FBCodeGenStyle);
                Assert.Equal(1, read.SupportAgent);
                // The saved "b"+tag comes back upper-cased, so the save is expected to upper-case
                // PactStyle.
                Assert.Equal("B" + tag.ToUpper(), read.PactStyle);
                Assert.Equal("[运费]*" + tag, read.DriverSalaryFomula);
                Assert.Equal(old.PageWidth, read.PageWidth);   // SaveGlobalSet copies only its own settings
            }
            finally
            {
                EndRequest();
                // Both saves are needed: SaveGlobalSet restores its own settings, and Save
                // restores the salary formulas.
                mgr.SaveGlobalSet(old);
                mgr.Save(old);
                EndRequest();
            }
        }

        [Fact]
        public void LoginHistory_IsSavedAndFilteredByCityNameLoginAndDate()
        {
            CityEntity city = new CityEntity { Name = "登录城" + tag, PY = "DL" };
            new CityMgr().Insert(city);
            EmployeeEntity person = new EmployeeEntity { Name = "张" + tag, CityID = city.Id };
            new EmployeeMgr().Insert(person);
            UserEntity user = AddUser("log", "p", person.PKID);

            LoginLogMgr mgr = new LoginLogMgr();
            mgr.Save(new LoginLogEntity { UserName = user.UserID, Password = "", IP = "10.0.0.1", LoginDateTime = DateTime.Now });
            mgr.Save(new LoginLogEntity { UserName = user.UserID, Password = "", IP = "10.0.0.2", LoginDateTime = DateTime.Now.AddDays(-3) });
            EndRequest();

            DataSet today = mgr.GetHistory(city.Id.ToString(), "张" + tag, "log" + tag, DateTime.Today, DateTime.Today);
            Assert.Equal("10.0.0.1", Rows(today, "").Single()["LL_IP"]);
            // A five-day range and the bare tag as login name match both rows, so the login filter
            // matches part of the name.
            Assert.Equal(2, mgr.GetHistory("", "", tag, DateTime.Today.AddDays(-5), DateTime.Today).Tables[0].Rows.Count);
            // Filtering by city and by only the tag part of the employee name also finds both
            // rows.
            Assert.Equal(2, mgr.GetHistory(city.Id.ToString(), tag, "", DateTime.Today.AddDays(-5), DateTime.Today).Tables[0].Rows.Count);
            // An employee name that no employee has returns no rows.
            Assert.Empty(Rows(mgr.GetHistory("", "李" + tag, "", DateTime.Today.AddDays(-5), DateTime.Today), ""));
        }

        [Fact]
        public void Groups_AreSavedListedChangedAndDeleted()
        {
            GroupMgr mgr = new GroupMgr();
            int a = AddGroup("甲"), b = AddGroup("乙");
            // Both groups are listed, filtered by the 组名称 column that ends with the tag.
            Assert.Equal(2, Rows(mgr.GetUserGroup(), "组名称 LIKE '%" + tag + "'").Length);

            EndRequest();
            // The remark is saved with surrounding spaces and is expected back trimmed.
            GroupEntity changed = new GroupEntity(b, "丙" + tag, " 说明 ");
            mgr.Save(changed);
            EndRequest();
            Assert.Equal("丙" + tag, mgr.GetUserGroup(b).GroupName);
            Assert.Equal("说明", mgr.GetUserGroup(b).Remark);

            UserEntity user = AddUser("grp", "p", 0);
            // The user belongs to both groups, and group a is given one function, so the deletion
            // can be checked against both link tables.
            new UserGroupMgr().Insert((int)user.PKID, new ArrayList { a, b });
            new GroupFunctionMgr().Insert(a, new ArrayList { AddFunction("删组", "delgrp") });
            EndRequest();
            mgr.Delete(a);
            mgr.Delete(a);   // already gone: nothing happens
            EndRequest();
            Assert.Null(mgr.GetUserGroup(a));
            // After group a is deleted, only group b is still checked for the user, so deleting a
            // group also removes its user links.
            Assert.Single(Rows(new UserGroupMgr().GetUserGroup((int)user.PKID), "IsCheck = 1"));
            // No function is still checked for the deleted group.
            Assert.Empty(Rows(new GroupFunctionMgr().GetGroupFunction(a), "IsCheck = 1"));
        }

        [Fact]
        public void GroupFunctions_AreReplacedListedAndCleared()
        {
            GroupFunctionMgr mgr = new GroupFunctionMgr();
            int group = AddGroup("功能组");
            int f1 = AddFunction("查询", "q"), f2 = AddFunction("新增", "a"), f3 = AddFunction("删除", "d");

            Assert.True(mgr.Insert(group, new ArrayList { f1, f2 }));
            // The second Insert drops f1 and keeps f2 and f3.
            Assert.True(mgr.Insert(group, new ArrayList { f2, f3 }));   // replaces the group's list
            DataSet ds = mgr.GetGroupFunction(group);
            // The expected order {f2, f3} relies on f2 receiving a lower PKID than f3, since they
            // were saved in that order.
            Assert.Equal(new[] { f2, f3 }, Rows(ds, "IsCheck = 1").Select(r => Convert.ToInt32(r["PKID"])).OrderBy(x => x));
            // GetGroupFunction lists unlinked functions too, with IsCheck = 0. Of this test's
            // functions, only f1 is unlinked.
            Assert.Single(Rows(ds, "IsCheck = 0 AND 页面功能 LIKE '%" + tag + "'"));

            // After Delete, the group has no checked functions.
            Assert.True(mgr.Delete(group));
            Assert.Empty(Rows(mgr.GetGroupFunction(group), "IsCheck = 1"));
        }

        [Fact]
        public void Functions_AreSavedFoundByPathChangedAndDeleted()
        {
            FunctionMgr mgr = new FunctionMgr();
            int a = AddFunction("货运单", "fb"), b = AddFunction("合同", "pact");
            EndRequest();
            // GetFunction returns the rows as a DataSet and GetFunctions returns entities; both
            // must contain the two new functions.
            Assert.Equal(2, Rows(mgr.GetFunction(), "页面功能 LIKE '%" + tag + "'").Length);
            Assert.Equal(2, mgr.GetFunctions().Count(f => f.FunctionName.EndsWith(tag)));
            Assert.Equal(b, mgr.GetEntityByPath("/pact" + tag).PKID);
            // An unknown path returns null rather than throwing.
            Assert.Null(mgr.GetEntityByPath("/none" + tag));

            FunctionEntity changed = mgr.GetFunction(a);
            // The name has surrounding spaces and angle brackets to check how Save treats them.
            changed.FunctionName = "  运单<" + tag + ">  ";
            mgr.Save(changed);
            EndRequest();
            // The name is trimmed and < > are HTML-escaped, the same treatment CleanStringTests
            // expects of CleanInput.
            Assert.Equal("运单&lt;" + tag + "&gt;", mgr.GetFunction(a).FunctionName);

            mgr.Delete(a);
            mgr.Delete(a);   // already gone: nothing happens
            EndRequest();
            Assert.Null(mgr.GetFunction(a));
            // Deleting a leaves b in place.
            Assert.NotNull(mgr.GetFunction(b));
        }

        [Fact]
        public void Reports_AreSavedAndReadWithTheirTemplates()
        {
            ReportMgr mgr = new ReportMgr();
            // The content includes 0 and 255 so binary bytes are checked to come back as they
            // were.
            ReportEntity a = new ReportEntity { TypeName = "货运单", Name = "运单" + tag, Content = new byte[] { 1, 2, 0, 255 } };
            ReportEntity b = new ReportEntity { TypeName = "合同", Name = "合同" + tag, Content = new byte[300] };
            mgr.Save(a);
            mgr.Save(b);
            Assert.Equal(2, Rows(mgr.GetReports(), "Rep_Name LIKE '%" + tag + "'").Length);
            // GetEmptyReports returns no rows but has exactly PKID, Rep_TypeName and Rep_Name as
            // columns; the template content is not among them.
            DataTable empty = mgr.GetEmptyReports().Tables[0];
            Assert.Equal(0, empty.Rows.Count);
            Assert.Equal(new[] { "PKID", "Rep_TypeName", "Rep_Name" }, empty.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            a.Content = new byte[] { 9, 8, 7 };
            // Saving a again replaces its content. b's 300 bytes stay unchanged.
            mgr.Save(a);
            Assert.Equal(new byte[] { 9, 8, 7 }, mgr.GetById(a.Id).Content);
            Assert.Equal(300, mgr.GetById(b.Id).Content.Length);
        }

        [Fact]
        public void Users_AreAddedChangedFoundAndDeleted()
        {
            CityEntity city = new CityEntity { Name = "用户城" + tag, PY = "YH" };
            new CityMgr().Insert(city);
            EmployeeEntity p1 = new EmployeeEntity { Name = "王" + tag, CityID = city.Id };
            EmployeeEntity p2 = new EmployeeEntity { Name = "赵" + tag, CityID = city.Id };
            new EmployeeMgr().Insert(p1);
            new EmployeeMgr().Insert(p2);
            UserMgr mgr = new UserMgr();
            // " ua" has a leading space and the password contains a quote, to check how both are
            // stored.
            UserEntity a = AddUser(" ua", "pa'1", p1.PKID), b = AddUser("ub", "pb", p2.PKID);
            EndRequest();

            // The stored login name is trimmed.
            Assert.Equal("ua" + tag, mgr.GetUser(a.PKID).UserID);
            // FindUser with the tag alone finds both users.
            Assert.Equal(2, Rows(mgr.FindUser(tag, ""), "").Length);
            // Searching by employee name, with null as the second argument, finds only b.
            Assert.Equal(b.PKID, Convert.ToInt64(Rows(mgr.FindUser("赵" + tag, null), "").Single()["PKID"]));
            Assert.Equal(a.PKID, mgr.FindByLoginUserName("ua" + tag).PKID);
            Assert.Null(mgr.FindByLoginUserName("nobody" + tag));
            // FindByEmployeeID returns a list; p2 has exactly one user.
            Assert.Equal(b.PKID, mgr.FindByEmployeeID(p2.PKID).Single().PKID);
            Assert.Equal(a.PKID, mgr.GetByUserNameAndPWD("ua" + tag, "pa 1").PKID);   // the quote is cleaned to a space

            mgr.Update(new UserEntity { PKID = b.PKID, UserID = "ignored", Password = "new", EmployeeID = p1.PKID, CashUserName = "出纳" + tag });
            // UpdatePWD finds the user by login name and returns true on success.
            Assert.True(mgr.UpdatePWD("ua" + tag, "changed"));
            EndRequest();
            UserEntity readB = mgr.GetUser(b.PKID);
            Assert.Equal(new object[] { "ub" + tag, "new", p1.PKID, "出纳" + tag }, new object[] { readB.UserID, readB.Password, readB.EmployeeID, readB.CashUserName });
            // The old password no longer logs on.
            Assert.Null(mgr.GetByUserNameAndPWD("ua" + tag, "pa 1"));
            Assert.NotNull(mgr.GetByUserNameAndPWD("ua" + tag, "changed"));
            EndRequest();

            // Delete takes the key as int, so the long PKID is cast.
            mgr.Delete((int)a.PKID);
            EndRequest();
            Assert.Null(mgr.GetUser(a.PKID));
            Assert.NotNull(mgr.GetUser(b.PKID));
        }

        [Fact]
        public void UserChanges_AreCheckedForUnknownUsersTakenEmployeesAndBills()
        {
            UserMgr mgr = new UserMgr();
            // Seven hex digits give 0 to 268435455. Multiplying by 4 makes each run's emp a
            // multiple of 4, so emp, emp+1 and emp+2 stay inside one block of four. Example:
            // 0000001 gives emp 4, which uses 4, 5 and 6.
            long emp = Convert.ToInt64(tag.Substring(0, 7), 16) * 4;   // employee ids no other user has
            UserEntity a = AddUser("ca", "p", emp), b = AddUser("cb", "p", emp + 1);
            string msg;
            // An unknown login name fails and msg names the reason.
            Assert.False(mgr.CanModifyUser("nobody" + tag, emp, out msg));
            Assert.Equal("不存在该用户!", msg);
            // Keeping the user's own employee is allowed, and msg is empty.
            Assert.True(mgr.CanModifyUser(a.UserID, emp, out msg));
            Assert.Equal("", msg);
            // emp+1 already belongs to user b, so moving a to it is refused.
            Assert.False(mgr.CanModifyUser(a.UserID, emp + 1, out msg));
            Assert.Equal("已经存在该职员的用户信息。不能修改!", msg);
            // An employee no user has is allowed.
            Assert.True(mgr.CanModifyUser(a.UserID, emp + 2, out msg));
            Assert.True(mgr.CanDeleteUser(b.PKID));
            // The bill's Operator is b's login name. This is what makes b undeletable afterwards.
            FreightBillEntity bill = new FreightBillEntity { BillCode = "QX" + tag, Operator = b.UserID, ConsignDate = DateTime.Today, RecordDate = DateTime.Now };
            new FreightBillMgr().Save(bill, new FreightBillMsgSetEntity(), new ArrayList(), b.UserID);
            Assert.False(mgr.CanDeleteUser(b.PKID));   // b entered a freight bill
        }

        [Fact]
        public void Logon_WritesTheLogMarksOnlineAndResolvesFunctions()
        {
            UserMgr mgr = new UserMgr();
            UserEntity user = AddUser("on", "secret", 0);
            UserEntity other = AddUser("off", "p", 0);
            int group = AddGroup("登录组");
            int f1 = AddFunction("能用", "can"), f2 = AddFunction("不能", "cannot");
            new UserGroupMgr().Insert((int)user.PKID, new ArrayList { group });
            new GroupFunctionMgr().Insert(group, new ArrayList { f1 });
            EndRequest();

            // Left loaded: unloading a domain while other tests run crashes Mono's domain unloader.
            AppDomain web = AppDomain.CreateDomain("login", null, AppDomain.CurrentDomain.SetupInformation);
            // LogonPage derives from MarshalByRefObject, so calls on page run in the login domain
            // and the out parameter is marshalled back.
            LogonPage page = (LogonPage)web.CreateInstanceAndUnwrap(typeof(LogonPage).Assembly.FullName, typeof(LogonPage).FullName);
            long pkid;
            // A wrong password fails and sets pkid to 0.
            Assert.False(page.Logon(user.UserID, "wrong", out pkid));
            Assert.Equal(0, pkid);
            Assert.True(page.Logon(user.UserID, "secret", out pkid));
            Assert.Equal(user.PKID, pkid);

            // A successful logon writes one log row for today with the address of the request
            // built in LogonPage.
            DataRow log = Rows(new LoginLogMgr().GetHistory("", "", user.UserID, DateTime.Today, DateTime.Today), "").Single();
            Assert.Equal("127.0.0.1", log["LL_IP"]);
            // After logon, the user is listed as online with a login time. The other user, who
            // never logged on, is not listed.
            Assert.Contains(mgr.GetOnlineUser(), u => u.PKID == user.PKID && u.LoginDateTime != null);
            Assert.DoesNotContain(mgr.GetOnlineUser(), u => u.PKID == other.PKID);
            // GetOnlineUserDs holds the login name in the 登陆ID column.
            Assert.Single(Rows(mgr.GetOnlineUserDs(), "登陆ID = '" + user.UserID + "'"));

            // The user reaches functions only through groups: f1 through the group, and not f2.
            Assert.Equal(new[] { f1 }, mgr.GetFunctionByUserName(user.UserID).Select(f => f.PKID));
            Assert.True(mgr.HasFunction(user.UserID, f1));
            Assert.False(mgr.HasFunction(user.UserID, f2));
            Assert.False(mgr.HasFunction(other.UserID, f1));

            mgr.UpdateOnLine(user.UserID, true);   // log out
            EndRequest();
            UserEntity gone = mgr.GetUser(user.PKID);
            // Logging out clears both the online flag and the last access time.
            Assert.False(gone.Online);
            Assert.Null(gone.LastAccessDateTime);
        }

        [Fact]
        public void Heartbeat_MarksUsersIdleOver180SecondsOffline()
        {
            UserMgr mgr = new UserMgr();
            // UpdateOnLine with false marks a user online and records the access. Here it acts as
            // a heartbeat.
            UserEntity idle = AddUser("idle", "p", 0), busy = AddUser("busy", "p", 0), recent = AddUser("recent", "p", 0);
            mgr.UpdateOnLine(idle.UserID, false);
            mgr.UpdateOnLine(recent.UserID, false);
            EndRequest();
            // 181 seconds pass without a heartbeat from idle
            OleDbHelper.ExecuteNonQuery(CommandType.Text, "UPDATE U_用户表 SET LastAccessDateTime = @t WHERE PKID = @id",
                new SqlParameter("@t", DateTime.Now.AddSeconds(-181)), new SqlParameter("@id", idle.PKID));
            EndRequest();

            // busy's heartbeat is what makes UpdateOnLine check the other users. idle, at 181
            // seconds, is past the 180 limit. recent was updated moments ago and stays online.
            mgr.UpdateOnLine(busy.UserID, false);
            EndRequest();
            Assert.False(mgr.GetUser(idle.PKID).Online);
            // An idle user set offline also loses the last access time.
            Assert.Null(mgr.GetUser(idle.PKID).LastAccessDateTime);
            Assert.True(mgr.GetUser(recent.PKID).Online);
            Assert.True(mgr.GetUser(busy.PKID).Online);
        }

        [Fact]
        public void UserGroups_AreReplacedAndDecidePagePermission()
        {
            UserGroupMgr mgr = new UserGroupMgr();
            UserEntity user = AddUser("ug", "p", 0), other = AddUser("ug2", "p", 0);
            // g3 has no functions, so it grants no page.
            int g1 = AddGroup("看"), g2 = AddGroup("改"), g3 = AddGroup("空");
            new GroupFunctionMgr().Insert(g1, new ArrayList { AddFunction("看单", "view") });
            new GroupFunctionMgr().Insert(g2, new ArrayList { AddFunction("改单", "edit") });

            Assert.True(mgr.Insert((int)user.PKID, new ArrayList { g1, g3 }));
            // CheckResult matches the page file name that AddFunction built from view+tag+.aspx.
            Assert.True(mgr.CheckResult(user.UserID, "view" + tag + ".aspx"));
            Assert.False(mgr.CheckResult(user.UserID, "edit" + tag + ".aspx"));
            // A user outside the groups gets no permission.
            Assert.False(mgr.CheckResult(other.UserID, "view" + tag + ".aspx"));

            Assert.True(mgr.Insert((int)user.PKID, new ArrayList { g2 }));   // replaces the user's groups
            // After the groups are replaced with g2, the view page is refused and the edit page is
            // allowed.
            Assert.False(mgr.CheckResult(user.UserID, "view" + tag + ".aspx"));
            Assert.True(mgr.CheckResult(user.UserID, "edit" + tag + ".aspx"));
            DataSet groups = mgr.GetUserGroup((int)user.PKID);
            Assert.Equal(new[] { g2 }, Rows(groups, "IsCheck = 1").Select(r => Convert.ToInt32(r["PKID"])));
            // g1 and g3 are still listed, unchecked.
            Assert.Equal(2, Rows(groups, "IsCheck = 0 AND 组名称 LIKE '%" + tag + "'").Length);
        }

        [Fact]
        public void Registration_StaysInForce_AWrongSerialLeavesItUnregistered()
        {
            RegMgr mgr = new RegMgr();
            // The test expects no registration at the start: HasReged is false, GetAvailableDays
            // is -1 and GetRegDateTime is DateTime.MinValue.
            Assert.False(mgr.HasReged());
            Assert.Equal(-1, mgr.GetAvailableDays());
            Assert.Equal(DateTime.MinValue, mgr.GetRegDateTime());
            Assert.Equal(5, new GlobalSetMgr().GetEntity().OnlineUserCountInt);   // unlicensed: 5 users
            // GetLocalTime must be within five minutes of this machine's clock.
            Assert.InRange(mgr.GetLocalTime(), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));

            // A serial that is not valid leaves all three values as before.
            mgr.Reg("WRONG-" + tag);
            EndRequest();
            Assert.False(mgr.HasReged());
            Assert.Equal(-1, mgr.GetAvailableDays());
            Assert.Equal(DateTime.MinValue, mgr.GetRegDateTime());
            // A blank serial is rejected with ArgumentException instead of being stored.
            Assert.Throws<ArgumentException>(() => mgr.Reg(" "));
        }
    }
}
