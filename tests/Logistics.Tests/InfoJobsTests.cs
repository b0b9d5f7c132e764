/*
 * Exercises the information-management managers against the test database: employees, drivers,
 * login lookups, departments, posts, lines, line types, industry types, customers and their
 * numbering, customer pacts, constant products, card types and decode lookups. Tests build their
 * own rows with names carrying a random tag from Tag, so Count can filter a result set down to
 * this test's rows and ignore rows left by other runs or by tests running in parallel. Most tests
 * follow one order: check that a name is free, insert, check lookups and searches, change a field
 * and read it back, then delete or void and check that every lookup drops the row. Some tests rely
 * on seed rows already present, such as the driver post and the decode codes.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Logistics.BusinessFacade.Authority;
using Logistics.BusinessFacade.InfoManage;
using Logistics.DAL;
using Logistics.Model.Authority;
using Logistics.Model.InfoManage;
using Xunit;

namespace Logistics.Tests
{
    /// <summary>Jobs 10-19, 28, 29: organisation, people, customers, codes (cities: CityMgrTests).</summary>
    public class InfoJobsTests
    {
        /// <summary>
        /// Returns the first six hex digits of a new GUID; these are added to names and codes so a
        /// test can pick out its own rows.
        /// </summary>
        private static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        /// <summary>
        /// Counts rows of the first table whose column, read as text, contains the tag;
        /// Convert.ToString turns DBNull into an empty string, so null cells simply don't match.
        /// Example: with tag "a1b2c3", rows named "部a1b2c3" and "部x" give 1.
        /// </summary>
        private static int Count(DataSet ds, string column, string tag)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Count(r => Convert.ToString(r[column]).Contains(tag));
        }

        /// <summary>
        /// Builds an unsaved employee with IsWorking "是" and Sex "男"; PKID is filled in only when
        /// the manager inserts it.
        /// </summary>
        private static EmployeeEntity Person(string name, string code, long postId, long departmentId)
        {
            return new EmployeeEntity { Name = name, PersonCode = code, PostID = postId, DepartmentID = departmentId, IsWorking = "是", Sex = "男" };
        }

        /// <summary>
        /// A department and a post are created first so that both employees can be found through
        /// FindEmployee by both names.
        /// </summary>
        [Fact]
        public void Employees_AreAddedFoundChangedAndDeleted()
        {
            EmployeeMgr mgr = new EmployeeMgr();
            string tag = Tag();
            DepartmentEntity dept = new DepartmentEntity { Name = "部" + tag };
            new DepartmentMgr().Insert(dept);
            PostEntity post = new PostEntity { Name = "岗" + tag };
            new PostMgr().Insert(post);
            EmployeeEntity a = Person("张" + tag, "A" + tag, post.Id, dept.Id);
            EmployeeEntity b = Person("李" + tag, "B" + tag, post.Id, dept.Id);

            // The code check must report the code as free before the insert and as taken
            // afterwards, for both second arguments tried.
            Assert.False(mgr.isRepeatEmployeeID(a.PersonCode, 0));
            mgr.Insert(a);
            mgr.Insert(b);
            Assert.True(mgr.isRepeatEmployeeID(a.PersonCode, 0));
            Assert.True(mgr.isRepeatEmployeeID(a.PersonCode, 1));

            // The search takes the tag, the department name and the post name; both employees
            // match, and each row carries the joined post name in PT_Name.
            DataTable found = mgr.FindEmployee(tag, "部" + tag, "岗" + tag).Tables[0];
            Assert.Equal(2, found.Rows.Count);
            Assert.Equal("岗" + tag, found.Rows[0]["PT_Name"]);
            Assert.Equal(2, Count(mgr.AllEmployeeName(), "PE_Name", tag));
            Assert.Equal(2, mgr.AllEmployeeNamePost(post.Id.ToString()).Tables[0].Rows.Count);
            Assert.Equal(a.PKID, mgr.GetEmployeeID(a.Name));

            // Setting b's IsWorking to "否" is expected to drop it from the tag-only search below,
            // leaving only a.
            b.Tel = "0571-1234";
            b.IsWorking = "否";
            mgr.Modify(b);
            Assert.Equal("0571-1234", mgr.GetEmployeeByID(b.PKID).Tel);
            Assert.Equal(1, Count(mgr.FindEmployee(tag, null, null), "PE_Name", tag));

            // Delete takes an int, hence the cast; afterwards the id lookup gives null and the
            // name lookup gives 0 rather than throwing.
            Assert.True(mgr.Delete((int)a.PKID));
            Assert.Null(mgr.GetEmployeeByID(a.PKID));
            Assert.Equal(0, mgr.GetEmployeeID(a.Name));
        }

        /// <summary>
        /// Depends on a seed post named "司机": the driver lists must include the two people on that
        /// post and leave out the clerk on the new post.
        /// </summary>
        [Fact]
        public void Drivers_AreThePersonsOnTheDriverPost()
        {
            EmployeeMgr mgr = new EmployeeMgr();
            string tag = Tag();
            long driverPost = new PostMgr().GetPostID("司机");
            Assert.NotEqual(0, driverPost);
            PostEntity clerkPost = new PostEntity { Name = "文员" + tag };
            new PostMgr().Insert(clerkPost);
            EmployeeEntity d1 = Person("司机甲" + tag, "D1" + tag, driverPost, 0);
            d1.Mobile = "13900000001";
            EmployeeEntity d2 = Person("司机乙" + tag, "D2" + tag, driverPost, 0);
            EmployeeEntity clerk = Person("文员" + tag, "C" + tag, clerkPost.Id, 0);
            mgr.Insert(d1);
            mgr.Insert(d2);
            mgr.Insert(clerk);
            NHHelper.Instance.CloseSession(); // as a later page request: nothing cached in the session

            // ListOneDriver and OneDriverDS look up by name and must return the saved mobile; the
            // clerk's name yields no rows from either.
            EmployeeEntity listed = mgr.ListOneDriver(d1.Name).Single();
            Assert.Equal(d1.PKID, listed.PKID);
            Assert.Equal("13900000001", listed.Mobile);
            Assert.Equal(2, Count(mgr.AllDriverName(), "PE_Name", tag));
            Assert.Equal(2, mgr.ListAllDriver().Count(e => e.Name.Contains(tag)));
            DataTable one = mgr.OneDriverDS(d1.Name).Tables[0];
            Assert.Equal("13900000001", one.Rows.Cast<DataRow>().Single()["PE_Mobile"]);
            Assert.Empty(mgr.OneDriverDS(clerk.Name).Tables[0].Rows);
            Assert.Empty(mgr.ListOneDriver(clerk.Name));
        }

        /// <summary>
        /// Two logins point at one employee; GetZPKID is expected to be true only for the login
        /// placed in group 26 and false for the one in group 2.
        /// </summary>
        [Fact]
        public void Employees_AreFoundByLoginAndGroup()
        {
            EmployeeMgr mgr = new EmployeeMgr();
            string tag = Tag();
            EmployeeEntity e = Person("王" + tag, "W" + tag, 0, 0);
            mgr.Insert(e);
            UserEntity inGroup = new UserEntity { UserID = "u1" + tag, Password = "p", EmployeeID = e.PKID };
            UserEntity outside = new UserEntity { UserID = "u2" + tag, Password = "p", EmployeeID = e.PKID };
            new UserMgr().Insert(inGroup);
            new UserMgr().Insert(outside);
            new UserGroupMgr().Insert((int)inGroup.PKID, new ArrayList { 26 });
            new UserGroupMgr().Insert((int)outside.PKID, new ArrayList { 2 });

            // Looking up by login ID returns the linked employee, and an unknown login returns
            // null.
            Assert.Equal(e.PKID, mgr.GetEmployeeByLoginUserName(inGroup.UserID).PKID);
            Assert.Null(mgr.GetEmployeeByLoginUserName("nobody" + tag));
            Assert.True(mgr.GetZPKID(inGroup.PKID));
            Assert.False(mgr.GetZPKID(outside.PKID));
        }

        [Fact]
        public void Departments_AreAddedChangedFoundAndVoided()
        {
            DepartmentMgr mgr = new DepartmentMgr();
            string tag = Tag();
            DepartmentEntity a = new DepartmentEntity { Name = "财务" + tag, Remark = "r" };
            DepartmentEntity b = new DepartmentEntity { Name = "调度" + tag };
            Assert.False(mgr.ExistDepartmentName(a.Name));
            // Insert reports success with true, and the department's Id is set for the lookups
            // below.
            Assert.True(mgr.Insert(a));
            Assert.True(mgr.Insert(b));
            Assert.True(mgr.ExistDepartmentName(a.Name));
            Assert.Equal((int)b.Id, mgr.GetDepartmentID(b.Name));
            Assert.Equal(2, Count(mgr.Find(), "DE_Name", tag));

            // After the rename the old name must no longer count as taken, so the existence check
            // reads current names.
            b.Name = "运营" + tag;
            Assert.True(mgr.Modify(b));
            Assert.Equal("运营" + tag, mgr.GetByPKID(b.Id).Name);
            Assert.False(mgr.ExistDepartmentName("调度" + tag));

            // Delete voids rather than removes: the row still loads by id with DataState "作废", but
            // the name check, GetDepartmentID (0) and Find all skip it.
            mgr.Delete(a);
            Assert.False(mgr.ExistDepartmentName(a.Name));
            Assert.Equal(0, mgr.GetDepartmentID(a.Name));
            Assert.Equal("作废", mgr.GetByPKID(a.Id).DataState);
            Assert.Equal(1, Count(mgr.Find(), "DE_Name", tag));
        }

        [Fact]
        public void Posts_AreAddedChangedFoundAndVoided()
        {
            PostMgr mgr = new PostMgr();
            string tag = Tag();
            PostEntity a = new PostEntity { Name = "会计" + tag };
            PostEntity b = new PostEntity { Name = "出纳" + tag };
            Assert.False(mgr.ExistPostName(a.Name));
            mgr.Insert(a);
            mgr.Insert(b);
            Assert.True(mgr.ExistPostName(b.Name));
            // GetPostID must return the Id that Insert assigned.
            Assert.Equal(a.Id, mgr.GetPostID(a.Name));
            Assert.Equal(2, Count(mgr.Find(), "PT_Name", tag));

            // Modify is given a new entity carrying only Id, Name and Remark, yet the stored
            // PostType is still expected to read "U".
            mgr.Modify(new PostEntity { Id = b.Id, Name = "主管" + tag, Remark = "m" });
            PostEntity changed = mgr.GetByPKID(b.Id);
            Assert.Equal("主管" + tag, changed.Name);
            Assert.Equal("U", changed.PostType);

            // As with departments, a deleted post drops out of the name check, GetPostID (0) and
            // Find.
            mgr.Delete(a);
            Assert.False(mgr.ExistPostName(a.Name));
            Assert.Equal(0, mgr.GetPostID(a.Name));
            Assert.Equal(1, Count(mgr.Find(), "PT_Name", tag));
        }

        [Fact]
        public void Lines_AreAddedFoundChangedAndDeleted()
        {
            LineMgr mgr = new LineMgr();
            string tag = Tag();
            // The start city carries the tag, so FindLine on the full start name finds both lines;
            // the PKID of one is then picked by filtering the result on its 终点 column.
            Assert.True(mgr.Insert(new LineEntity("杭州" + tag, "上海", 180m, 4m)));
            Assert.True(mgr.Insert(new LineEntity("杭州" + tag, "南京", 280m, 6m)));
            DataTable found = mgr.FindLine("杭州" + tag, null).Tables[0];
            Assert.Equal(2, found.Rows.Count);
            int pkid = Convert.ToInt32(found.Select("终点='南京'")[0]["PKID"]);
            // A partial start (just the tag) plus a terminus narrows the result to one line.
            Assert.Single(mgr.FindLine(tag, "上海").Tables[0].Rows);

            LineEntity line = mgr.GetLine(pkid);
            Assert.Equal(280m, line.Distance);
            line.Distance = 300m;
            line.Terminus = "苏州";
            Assert.True(mgr.Update(line));
            Assert.Equal("苏州", mgr.GetLine(pkid).Terminus);
            Assert.Equal(300m, mgr.GetLine(pkid).Distance);

            // Delete returns true once and false when the line is already gone; GetLine gives null
            // for a missing id.
            Assert.True(mgr.Delete(pkid));
            Assert.Null(mgr.GetLine(pkid));
            Assert.False(mgr.Delete(pkid));
        }

        [Fact]
        public void LineTypes_AreSavedFoundAndVoided()
        {
            LineTypeMgr mgr = new LineTypeMgr();
            string tag = Tag();
            LineTypeEntity a = new LineTypeEntity { Name = "专线" + tag };
            LineTypeEntity b = new LineTypeEntity { Name = "干线" + tag };
            Assert.False(mgr.ExistLineType(a.Name));
            // Save inserts new types here and updates the renamed one further down.
            mgr.Save(a);
            mgr.Save(b);
            Assert.True(mgr.ExistLineType(a.Name));
            Assert.Equal(2, Count(mgr.Find(), "名称", tag));

            b.Name = "支线" + tag;
            mgr.Save(b);
            Assert.Equal("支线" + tag, mgr.GetById(b.Id).Name);
            Assert.Contains(mgr.List(), t => t.Id == b.Id);

            // Deleting voids the type (DataState "作废") instead of removing it, so GetById still
            // finds it while the name check and Find skip it.
            mgr.Delete(a.Id);
            Assert.False(mgr.ExistLineType(a.Name));
            Assert.Equal("作废", mgr.GetById(a.Id).DataState);
            Assert.Equal(1, Count(mgr.Find(), "名称", tag));
            // An id with no row must not throw; there is no assert, so only an exception would
            // fail the test.
            mgr.Delete(int.MaxValue);
        }

        [Fact]
        public void IndustryTypes_AreSavedFoundAndDeleted()
        {
            IndustryTypeMgr mgr = new IndustryTypeMgr();
            string tag = Tag();
            IndustryTypeEntity a = new IndustryTypeEntity("化工" + tag, "m");
            IndustryTypeEntity b = new IndustryTypeEntity("食品" + tag, "");
            Assert.False(mgr.ExitsIndustryType(a.Name));
            mgr.Save(a);
            mgr.Save(b);
            // The name check is expected to ignore surrounding spaces.
            Assert.True(mgr.ExitsIndustryType(" " + a.Name + " "));
            Assert.Equal(b.PKID, mgr.GetIndustryID(b.Name));
            Assert.Equal(2, Count(mgr.Find(tag), "行业名称", tag));
            Assert.Equal(2, Count(mgr.Find(), "行业名称", tag));

            b.Name = "医药" + tag;
            mgr.Save(b);
            Assert.Equal("医药" + tag, mgr.GetIndustryType(b.PKID).Name);

            // Unlike line types, deleting removes the row: GetIndustryType returns null and
            // GetIndustryID returns 0.
            mgr.Delete(a.PKID);
            Assert.Null(mgr.GetIndustryType(a.PKID));
            Assert.Equal(0, mgr.GetIndustryID(a.Name));
            Assert.ThrowsAny<Exception>(() => mgr.Save(a)); // a change to a deleted type fails aloud
            Assert.Single(mgr.Find("医药" + tag).Tables[0].Rows);
        }

        [Fact]
        public void Customers_AreNumberedSavedFoundAndDeleted()
        {
            CustomerMgr mgr = new CustomerMgr();
            string tag = Tag();
            CityEntity city = new CityEntity { Name = "客城" + tag, PY = "KC" };
            new CityMgr().Insert(city);
            IndustryTypeEntity industry = new IndustryTypeEntity("物流" + tag, "");
            new IndustryTypeMgr().Save(industry);
            // Only a has a city and an industry, so the search filtered by linkman prefix and city
            // finds it alone and shows both joined names.
            CustomerEntity a = new CustomerEntity { CustomerID = "K" + tag + "0099", CustomerName = "华联" + tag, Linkman = "赵" + tag, CityID = city.Id, Industry = industry.PKID };
            CustomerEntity b = new CustomerEntity { CustomerID = "K" + tag + "0100", CustomerName = "联华" + tag, Linkman = "钱" + tag };
            Assert.False(mgr.ExistCustomerName(a.CustomerName));
            mgr.Save(a);
            mgr.Save(b);
            Assert.True(mgr.ExistCustomerName(a.CustomerName));
            Assert.Equal(b.PKID, mgr.GetCustomerID(b.CustomerName));
            // GetCustomerByCustomerNo looks up by the CustomerID code, not by PKID.
            Assert.Equal(a.PKID, mgr.GetCustomerByCustomerNo(a.CustomerID).PKID);
            Assert.Equal(2, Count(mgr.AllCustomerName(), "客户名称", tag));
            Assert.Equal(2, mgr.FindCustomer(tag, null, null, null).Tables[0].Rows.Count);
            DataTable byCity = mgr.FindCustomer(tag, "赵", null, city.Id.ToString()).Tables[0];
            Assert.Equal("客城" + tag, byCity.Rows.Cast<DataRow>().Single()["CityName"]);
            Assert.Equal("物流" + tag, byCity.Rows[0]["所属行业名称"]);

            b.Tel = "021-5555";
            mgr.Save(b);
            Assert.Equal("021-5555", mgr.GetCustomerByPKID((int)b.PKID).Tel);

            // Delete removes the customer outright: the lookup is null, saving the stale entity
            // again throws, and the name checks report it gone.
            mgr.Delete((int)a.PKID);
            Assert.Null(mgr.GetCustomerByPKID((int)a.PKID));
            Assert.ThrowsAny<Exception>(() => mgr.Save(a));
            Assert.False(mgr.ExistCustomerName(a.CustomerName));
            Assert.Equal(0, mgr.GetCustomerID(a.CustomerName));
        }

        [Fact]
        public void CustomerNumbers_FollowTheNewestCustomersNumber()
        {
            CustomerMgr mgr = new CustomerMgr();
            string tag = Tag();
            // Other tests add customers in parallel: retry until ours is the newest when numbering.
            string expected = "", next = null;
            // Each pass saves a customer numbered i+8, padded to three digits, and expects the
            // next number to be one higher: on the first pass "N"+tag+"008" is saved and
            // "N"+tag+"009" is expected. The loop stops once they match, or after five tries.
            for (int i = 0; i < 5 && next != expected; i++)
            {
                mgr.Save(new CustomerEntity { CustomerID = "N" + tag + (i + 8).ToString("D3"), CustomerName = "编号" + tag + i });
                expected = "N" + tag + (i + 9).ToString("D3");
                next = mgr.GetCurrentCustomerNO();
            }
            Assert.Equal(expected, next);
        }

        [Fact]
        public void CustomerPacts_AreSavedFoundAndDeleted()
        {
            CustomerMgr customers = new CustomerMgr();
            CustomerPactMgr mgr = new CustomerPactMgr();
            string tag = Tag();
            CustomerEntity c1 = new CustomerEntity { CustomerID = "P1" + tag, CustomerName = "合同甲" + tag };
            CustomerEntity c2 = new CustomerEntity { CustomerID = "P2" + tag, CustomerName = "合同乙" + tag };
            customers.Save(c1);
            customers.Save(c2);
            DateTime begin = new DateTime(2024, 1, 1);
            // Pacts are fetched by customer id, one per customer here; p1 stores 25 as
            // PaymentDate, which must read back unchanged.
            CustomerPactEntity p1 = new CustomerPactEntity((int)c1.PKID, begin, begin.AddYears(1), "月结", 25, "良", "甲方" + tag, "乙方", begin);
            CustomerPactEntity p2 = new CustomerPactEntity((int)c2.PKID, begin, begin.AddMonths(6), "现付", 0, "", "", "", begin);
            mgr.Save(p1);
            mgr.Save(p2);

            CustomerPactEntity got = mgr.GetCustomerPact((int)c1.PKID);
            Assert.Equal(p1.PKID, got.PKID);
            Assert.Equal(25, got.PaymentDate);
            Assert.Equal(begin.AddMonths(6), mgr.GetCustomerPact((int)c2.PKID).EndDate);

            p1.PaymentMode = "季结";
            mgr.Save(p1);
            Assert.Equal("季结", mgr.GetCustomerPact((int)c1.PKID).PaymentMode);

            // Deleting p1 leaves c2's pact in place, and saving the deleted p1 again throws.
            mgr.Delete(p1.PKID);
            Assert.Null(mgr.GetCustomerPact((int)c1.PKID));
            Assert.ThrowsAny<Exception>(() => mgr.Save(p1));
            Assert.NotNull(mgr.GetCustomerPact((int)c2.PKID));
        }

        [Fact]
        public void ConstantProducts_AreSavedFoundAndDeleted()
        {
            ConstantProductMgr mgr = new ConstantProductMgr();
            string tag = Tag();
            ConstantProductEntity a = new ConstantProductEntity { ProductName = "钢材" + tag, Package = "捆", PriceMode = "重量", DataState = "正常" };
            ConstantProductEntity b = new ConstantProductEntity { ProductName = "纸箱" + tag, Package = "箱", PriceMode = "体积", DataState = "正常" };
            Assert.False(mgr.ExistConstantProductName(a.ProductName));
            mgr.Save(a);
            mgr.Save(b);
            Assert.True(mgr.ExistConstantProductName(a.ProductName));
            Assert.Equal(2, Count(mgr.Find(), "ProductName", tag));
            // FindAll returns an untyped list, hence the Cast before filtering by PKID.
            ConstantProductEntity listed = mgr.FindAll().Cast<ConstantProductEntity>().Single(p => p.PKID == b.PKID);
            Assert.Equal("箱", listed.Package);
            Assert.Equal("重量", mgr.FindByProductName(a.ProductName).Tables[0].Rows[0]["PriceMode"]);

            b.Package = "托";
            mgr.Save(b);
            Assert.Equal("托", mgr.GetByPKID(b.PKID).Package);

            // Delete removes the row, so GetByPKID returns null and only b still matches the tag.
            mgr.Delete(a.PKID);
            Assert.Null(mgr.GetByPKID(a.PKID));
            Assert.False(mgr.ExistConstantProductName(a.ProductName));
            Assert.Equal(1, Count(mgr.Find(), "ProductName", tag));
        }

        [Fact]
        public void CardTypes_AreListed()
        {
            string tag = Tag();
            foreach (string name in new[] { "身份证" + tag, "驾驶证" + tag })
            {
                // Card types are written straight into JB_CardType with a parameterised insert
                // through OleDbHelper; CardTypeMgr is only read here.
                OleDbHelper.ExecuteNonQuery(CommandType.Text, "INSERT INTO JB_CardType (名称) VALUES (@Name)", new System.Data.SqlClient.SqlParameter("@Name", name));
            }
            Assert.Equal(2, Count(new CardTypeMgr().GetAll(), "名称", tag));
        }

        [Fact]
        public void Codes_AreLookedUpByTypeAndCode()
        {
            DecodeMgr mgr = new DecodeMgr();
            // Relies on seeded decode rows: type "FK" must have exactly seven entries, with "现付"
            // first.
            DataTable fk = mgr.FindDecode("FK").Tables[0];
            Assert.Equal(7, fk.Rows.Count);
            Assert.Equal("现付", fk.Rows[0]["DC_Name"]);
            // The overload with codes restricts the rows to those codes; the expected names are
            // compared in the order of the result.
            DataTable some = mgr.FindDecode("FK", "006", "001").Tables[0];
            Assert.Equal(new[] { "现付", "月结" }, some.Rows.Cast<DataRow>().Select(r => (string)r["DC_Name"]));
            Assert.Empty(mgr.FindDecode("NONE").Tables[0].Rows);

            // The type is passed with a trailing space and must still match; the entity found by
            // type and code must reload by its Id.
            DecodeEntity ts = mgr.GetByTypeAndCode("TS ", "002");
            Assert.Equal("分发", ts.Name);
            Assert.Equal("002", mgr.GetById(ts.Id).Code);
            // An unknown code under a known type returns null.
            Assert.Null(mgr.GetByTypeAndCode("FK", "999"));
        }
    }
}
