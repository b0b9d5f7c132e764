/*
 * Exercises the business-facade managers for job, driver and customer prices, goods prices,
 * trucks, truck types, transfer corporations and transfer dots against the database through the
 * data layer. Each test tags its names, or picks a random id, so that rows left by earlier runs do
 * not match its lookups. Each test then reads its rows back, changes and deletes them through the
 * manager's own methods. Where a manager goes through NHibernate, the test closes the session
 * between steps so that later reads come from the database rather than from objects the session
 * already holds.
 */
using System;
using System.Data;
using System.Linq;
using Logistics.BusinessFacade.InfoManage;
using Logistics.BusinessFacade.TakeManage;
using Logistics.DAL;
using Logistics.Model.InfoManage;
using Logistics.Model.TakeManage;
using Xunit;

namespace Logistics.Tests
{
    public class PriceTruckJobsTests
    {
        /// <summary>
        /// Returns the first 8 hex digits of a new Guid, appended to names so each run's rows can
        /// be told apart by a LIKE or Select filter.
        /// </summary>
        private static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Draws from [100000000, int.MaxValue), so driverId - 1 in the driver test stays positive;
        /// seeding from a Guid hash keeps calls made within the same clock tick from repeating a
        /// value.
        /// </summary>
        private static int NewId()
        {
            return new Random(Guid.NewGuid().GetHashCode()).Next(100000000, int.MaxValue);
        }

        // A web page's next request gets a fresh NHibernate session.
        private static void NextRequest()
        {
            NHHelper.Instance.CloseSession();
        }

        /// <summary>
        /// Sorts by PKID ascending, so rows come back in insert order; an empty filter returns
        /// every row of the first table.
        /// </summary>
        private static DataRow[] Rows(DataSet ds, string filter)
        {
            return ds.Tables[0].Select(filter, "PKID");
        }

        [Fact]
        public void InsidePrices_AreAddedFoundChangedAndDeleted()
        {
            InsidePriceMgr mgr = new InsidePriceMgr();
            string job = "司机" + Tag();
            Assert.True(mgr.Insert(new InsidePriceEntity(job, "北京", "天津", 120m, 0.35m, 80.5m)));
            // The same job padded with spaces; GetJobs below still lists the job once and Find
            // returns both rows, so the padding does not create a second job.
            Assert.True(mgr.Insert(new InsidePriceEntity(" " + job + " ", "北京", "上海", 1200m, 0.4m, 90m)));

            Assert.Single(mgr.GetJobs().Tables[0].Select("职位='" + job + "'"));
            DataRow[] found = Rows(mgr.Find(job), "");
            Assert.Equal(new[] { "天津", "上海" }, found.Select(r => (string)r["终点"]));
            // An empty job finds nothing rather than every price.
            Assert.Empty(mgr.Find("").Tables[0].Rows);

            // found[1] is the second insert (Beijing to Shanghai, course 1200) because Rows orders
            // by PKID.
            int pkid = Convert.ToInt32(found[1]["PKID"]);
            InsidePriceEntity got = mgr.Get(pkid);
            Assert.Equal(1200m, got.Course);
            got.EndPoint = "南京";
            got.CubagePrice = 95.25m;
            got.PKID = pkid;
            Assert.True(mgr.Modify(got));
            InsidePriceEntity changed = mgr.Get(pkid);
            Assert.Equal("南京", changed.EndPoint);
            Assert.Equal(95.25m, changed.CubagePrice);

            Assert.True(mgr.Delete(pkid));
            // A second delete of the same PKID reports false, and Get then returns null rather
            // than throwing.
            Assert.False(mgr.Delete(pkid));
            Assert.Null(mgr.Get(pkid));
            Assert.Single(mgr.Find(job).Tables[0].Rows);
        }

        [Fact]
        public void DriverPrices_AreKeptPerDriver()
        {
            DriverPriceMgr mgr = new DriverPriceMgr();
            int driver = NewId(), other = driver - 1;
            Assert.True(mgr.Insert(new DriverPriceEntity(driver, "广州", "深圳", 140m, 0.3m, 60m)));
            Assert.True(mgr.Insert(new DriverPriceEntity(driver, "广州", "佛山", 30m, 0.2m, 40m)));
            // other = driver - 1 is a neighbouring id; Find(driver) must not return its Zhuhai
            // row.
            Assert.True(mgr.Insert(new DriverPriceEntity(other, "广州", "珠海", 130m, 0.3m, 60m)));

            DataRow[] found = Rows(mgr.Find(driver), "");
            Assert.Equal(new[] { "深圳", "佛山" }, found.Select(r => (string)r["终点"]));
            int pkid = Convert.ToInt32(found[0]["PKID"]);

            DriverPriceEntity got = mgr.Get(pkid);
            Assert.Equal(driver, got.DriverPKID);
            got.DeadweightPrice = 0.45m;
            Assert.True(mgr.Modify(got));
            Assert.Equal(0.45m, mgr.Get(pkid).DeadweightPrice);

            Assert.True(mgr.Delete(pkid));
            Assert.Null(mgr.Get(pkid));
            Assert.Single(mgr.Find(driver).Tables[0].Rows);
            Assert.Single(mgr.Find(other).Tables[0].Rows);
        }

        [Fact]
        public void RateFreights_AreAddedWithBandsFoundChangedAndDeleted()
        {
            RateFreightMgr mgr = new RateFreightMgr();
            int customer = NewId();
            string tag = Tag();
            int a = mgr.Add(new RateFreightEntity(customer, "北京" + tag, "沈阳", 700m, 24m, "甲运"));
            int b = mgr.Add(new RateFreightEntity(customer, "天津" + tag, "沈阳", 650m, 20m, "乙运"));
            // Add returns the new PKID, and the second freight gets the larger one.
            Assert.True(b > a);
            Assert.Equal("北京" + tag, mgr.GetRateFreight(a).Start);
            Assert.Equal(customer, mgr.GetRateFreight(b).CustomerPKID);

            mgr.AddDetails(new RateFreightDetailsEntity { PrimaryPKID = a, AccountMode = "1", Min = 0m, Max = 100m, Price = 1.5m });
            mgr.AddDetails(new RateFreightDetailsEntity { PrimaryPKID = a, AccountMode = "1", Min = 100m, Max = 500m, Price = 1.2m });
            mgr.AddDetails(new RateFreightDetailsEntity { PrimaryPKID = a, AccountMode = "2", Min = 0m, Max = 10m, Price = 90m });
            mgr.AddDetails(new RateFreightDetailsEntity { PrimaryPKID = b, AccountMode = "1", Min = 0m, Max = 100m, Price = 1.4m });

            // One column per band: row 0 holds the price, row 1 the band's PKID.
            DataTable bands = mgr.FindRateFreight(a, "1", "重量").Tables[0];
            // Column names come from Min and Max with two decimals, e.g. Min 0, Max 100 gives
            // "0.00≤重量<100.00".
            Assert.Equal(new[] { "0.00≤重量<100.00", "100.00≤重量<500.00" }, bands.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Column 1 is the 100–500 band, so row 0 there holds its price 1.2.
            Assert.Equal(1.2m, Convert.ToDecimal(bands.Rows[0][1]));

            // Row 1 of column 1 is the PKID of the 100–500 band, which is widened here to 100–1000
            // at price 1.1.
            int band = Convert.ToInt32(bands.Rows[1][1]);
            Assert.True(mgr.ModifyDetails(new RateFreightDetailsEntity { PKID = band, PrimaryPKID = a, AccountMode = "1", Min = 100m, Max = 1000m, Price = 1.1m }));
            // This still reads the earlier table: row 1 of column 0 is the PKID of the 0–100 band.
            int first = Convert.ToInt32(bands.Rows[1][0]);
            Assert.True(mgr.DeleteDetails(first));
            Assert.False(mgr.DeleteDetails(first));
            bands = mgr.FindRateFreight(a, "1", "重量").Tables[0];
            // With the 0–100 band deleted, one column remains and its name follows the modified
            // Max of 1000.
            Assert.Equal("100.00≤重量<1000.00", bands.Columns.Cast<DataColumn>().Single().ColumnName);
            Assert.Equal(1.1m, Convert.ToDecimal(bands.Rows[0][0]));

            RateFreightEntity changed = mgr.GetRateFreight(a);
            changed.Destination = "大连";
            mgr.Modify(changed);
            Assert.Equal("大连", mgr.GetRateFreight(a).Destination);

            // Empty start and destination filter nothing out, so both freights of the customer
            // come back as one row each, with band columns named as in FindRateFreight.
            DataTable byCustomer = mgr.FindRateFreightByCustomer(customer, "1", "重量", "", "").Tables[0];
            Assert.Equal(2, byCustomer.Rows.Count);
            Assert.Equal(1.1m, Convert.ToDecimal(byCustomer.Select("PKID=" + a)[0]["100.00≤重量<1000.00"]));
            Assert.Equal(1.4m, Convert.ToDecimal(byCustomer.Select("PKID=" + b)[0]["0.00≤重量<100.00"]));
            // "天津" matches b's start "天津"+tag, so the start filter matches part of the name; the
            // PKID column is compared as a string.
            DataTable fromTianjin = mgr.FindRateFreightByCustomer(customer, "1", "重量", "天津", "沈阳").Tables[0];
            Assert.Equal(b.ToString(), fromTianjin.Rows.Cast<DataRow>().Single()["PKID"]);

            Assert.True(mgr.Delete(a));
            Assert.Null(mgr.GetRateFreight(a));
            // The mode "2" band belonged to a, so after deleting the freight no band columns are
            // left for it.
            Assert.Empty(mgr.FindRateFreight(a, "2", "体积").Tables[0].Columns);
            // Null start and destination behave like the empty strings above.
            Assert.Single(mgr.FindRateFreightByCustomer(customer, "1", "重量", null, null).Tables[0].Rows);
        }

        [Fact]
        public void GoodsPrices_AreSavedPerRouteAndLookedUp()
        {
            CityMgr cities = new CityMgr();
            string tag = Tag();
            CityEntity from = new CityEntity { Name = "起" + tag, PY = "Q" };
            CityEntity to = new CityEntity { Name = "止" + tag, PY = "Z" };
            // Insert fills in each city's Id, which the goods prices below refer to.
            cities.Insert(from);
            cities.Insert(to);

            GoodsPriceMgr mgr = new GoodsPriceMgr();
            GoodsPriceEntity tea = new GoodsPriceEntity { StartCityId = from.Id, EndCityID = to.Id, GoodsName = "茶叶", PriceMode = "重量", Price = 2.5m };
            // Save gives tea its Id; saving it again after changing the price updates that row
            // instead of adding one.
            mgr.Save(tea);
            mgr.Save(new GoodsPriceEntity { StartCityId = from.Id, EndCityID = to.Id, GoodsName = "瓷器", PriceMode = "体积", Price = 300m });
            Assert.True(tea.Id > 0);
            tea.Price = 2.8m;
            mgr.Save(tea);
            // A fresh session makes GetEntity read the saved price from the database.
            NextRequest();

            Assert.Equal(2.8m, mgr.GetEntity(tea.Id).Price);
            // Padded goods name and price mode still match the stored row.
            Assert.Equal(300m, mgr.GetGoodsPriceEntity(from.Id, to.Id, " 瓷器 ", " 体积 ").Price);
            // An empty price mode matches whatever mode the row has.
            Assert.Equal(tea.Id, mgr.GetGoodsPriceEntity(from.Id, to.Id, "茶叶", "").Id);
            // A miss returns an entity with Id 0, not null; a wrong mode or a reversed route both
            // miss.
            Assert.Equal(0, mgr.GetGoodsPriceEntity(from.Id, to.Id, "茶叶", "体积").Id);
            Assert.Equal(0, mgr.GetGoodsPriceEntity(to.Id, from.Id, "茶叶", "重量").Id);

            DataTable found = mgr.Find(from.Id.ToString(), to.Id.ToString()).Tables[0];
            Assert.Equal(2, found.Rows.Count);
            Assert.All(found.Rows.Cast<DataRow>(), r => Assert.Equal(to.Name, r["GP_EndCityName"]));
            // An empty end city lists every price from the start city.
            Assert.Equal(2, mgr.Find(from.Id.ToString(), "").Tables[0].Rows.Count);
            Assert.Equal(2, mgr.Find().Count(g => g.StartCityId == from.Id));
        }

        [Fact]
        public void Trucks_AreAddedFoundChangedAndVoided()
        {
            TruckTypeMgr types = new TruckTypeMgr();
            string tag = Tag();
            Assert.True(types.Insert(new TruckTypeEntity { Name = "厢式" + tag }));
            // The new type's PKID is looked up by its name and stored on the trucks as a string.
            string type = types.Find().Tables[0].Select("型号名称='厢式" + tag + "'")[0]["PKID"].ToString();

            TruckMgr mgr = new TruckMgr();
            TruckEntity a = new TruckEntity { TruckNo = "京A" + tag, CarType = type, State = "正常", Load = "10" };
            TruckEntity b = new TruckEntity { TruckNo = "京B" + tag, CarType = type, State = "正常", Load = "5" };
            // ExistTruckID checks by truck number, before and after insert.
            Assert.False(mgr.ExistTruckID(a.TruckNo));
            mgr.Insert(a);
            mgr.Insert(b);
            Assert.True(mgr.ExistTruckID(a.TruckNo));

            // Find(tag) matches truck numbers containing the tag and joins in the type name.
            DataRow[] found = mgr.Find(tag).Tables[0].Select("", "车号");
            Assert.Equal(new[] { a.TruckNo, b.TruckNo }, found.Select(r => (string)r["车号"]));
            Assert.All(found, r => Assert.Equal("厢式" + tag, r["型号名称"]));

            // The page posts the edited fields of a truck and names it by PKID.
            NextRequest();
            mgr.Modify((int)b.PKID, new TruckEntity { TruckNo = "京C" + tag, CarType = type, State = "正常", Load = "8" });
            NextRequest();
            Assert.Equal("京C" + tag, mgr.FindById(b.PKID).TruckNo);
            // After the number changes, the old number no longer counts as existing.
            Assert.False(mgr.ExistTruckID(b.TruckNo));

            // Delete voids the truck: FindById still returns it with state "作废", and FindAll still
            // counts it, but ExistTruckID, Find and AllTruckName leave it out.
            Assert.True(mgr.Delete((int)a.PKID));
            Assert.False(mgr.ExistTruckID(a.TruckNo));
            Assert.Equal(new[] { "京C" + tag }, mgr.Find(tag).Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["车号"]));
            Assert.Empty(mgr.AllTruckName().Tables[0].Select("PKID=" + a.PKID));
            Assert.Single(mgr.AllTruckName().Tables[0].Select("PKID=" + b.PKID));
            Assert.Equal("作废", mgr.FindById(a.PKID).State);
            Assert.Equal(2, mgr.FindAll().Count(t => t.TruckNo.EndsWith(tag)));
        }

        [Fact]
        public void TruckTypes_AreAddedRenamedAndVoided()
        {
            TruckTypeMgr mgr = new TruckTypeMgr();
            string tag = Tag();
            Assert.True(mgr.Insert(new TruckTypeEntity { Name = "平板" + tag }));
            Assert.True(mgr.Insert(new TruckTypeEntity { Name = "高栏" + tag }));
            // LIKE ending in the tag keeps only this run's two types, in PKID order.
            DataRow[] found = Rows(mgr.Find(), "型号名称 LIKE '%" + tag + "'");
            Assert.Equal(2, found.Length);
            Assert.All(found, r => Assert.Equal("正常", r["状态"]));
            int pkid = Convert.ToInt32(found[1]["PKID"]);

            Assert.True(mgr.Update(pkid, new TruckTypeEntity { Name = "冷藏" + tag }));
            // Delete voids rather than removes: the renamed row stays, with status "作废".
            Assert.True(mgr.Delete(pkid));
            DataRow changed = mgr.Find().Tables[0].Select("PKID=" + pkid)[0];
            Assert.Equal("冷藏" + tag, changed["型号名称"]);
            Assert.Equal("作废", changed["状态"]);
            // An unknown PKID makes both Update and Delete return false.
            Assert.False(mgr.Update(-1, new TruckTypeEntity { Name = "无" + tag }));
            Assert.False(mgr.Delete(-1));
        }

        [Fact]
        public void TransferCorporations_AreSavedFoundAndDeleted()
        {
            TransferCorporationMgr mgr = new TransferCorporationMgr();
            string tag = Tag();
            TransferCorporationEntity a = new TransferCorporationEntity("郑州" + tag, "中原快运" + tag, "0371-1", "郑州市");
            // Save on an entity without a PKID inserts it and fills in a.PKID.
            mgr.Save(a);
            mgr.Save(new TransferCorporationEntity("郑州" + tag, "黄河物流" + tag, "0371-2", "郑州市"));
            Assert.True(a.PKID > 0);

            // The city filter matches part of the city, so the tag alone finds both corporations.
            Assert.Equal(2, mgr.FindCorporation(tag, "").Tables[0].Rows.Count);
            DataRow one = mgr.FindCorporation("", "黄河物流" + tag).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("0371-2", one["联系电话"]);

            NextRequest();
            // The constructor that takes a PKID makes Save update the existing row.
            mgr.Save(new TransferCorporationEntity(a.PKID, "洛阳" + tag, "中原快运" + tag, "0379-1", "洛阳市"));
            NextRequest();
            Assert.Equal("洛阳" + tag, mgr.GetCorporation(a.PKID).City);
            // The name filter also matches part of the name: "快运" finds only the Luoyang
            // corporation.
            Assert.Single(mgr.FindCorporation("洛阳" + tag, "快运").Tables[0].Rows);

            mgr.Delete(a.PKID);
            // A second Delete of the same PKID does not throw.
            mgr.Delete(a.PKID);
            Assert.Null(mgr.GetCorporation(a.PKID));
            // A null name filter behaves like an empty one.
            Assert.Single(mgr.FindCorporation(tag, null).Tables[0].Rows);
        }

        [Fact]
        public void TransferDots_AreSavedPerCityFoundAndDeleted()
        {
            CityMgr cities = new CityMgr();
            string tag = Tag();
            CityEntity city = new CityEntity { Name = "换" + tag, PY = "H" };
            cities.Insert(city);

            TransferDotMgr mgr = new TransferDotMgr();
            TransferDotEntity a = new TransferDotEntity { CityPKID = city.Id, CityName = "东站" + tag };
            mgr.Save(a);
            mgr.Save(new TransferDotEntity { CityPKID = city.Id, CityName = "西站" + tag });
            Assert.True(a.Id > 0);

            DataRow[] found = Rows(mgr.Find(city.Id), "");
            // In Find's rows, CityName is the dot's own name and CityName0 the name of its city.
            Assert.Equal(new[] { "东站" + tag, "西站" + tag }, found.Select(r => (string)r["CityName"]));
            Assert.All(found, r => Assert.Equal(city.Name, r["CityName0"]));

            NextRequest();
            // Setting Id makes Save update dot a instead of adding a third dot.
            mgr.Save(new TransferDotEntity { Id = a.Id, CityPKID = city.Id, CityName = "南站" + tag });
            NextRequest();
            Assert.Equal("南站" + tag, mgr.GetByPKID(a.Id).CityName);

            mgr.Delete(a.Id);
            // Deleting an already deleted dot does not throw, and FindByCityId then returns only
            // the remaining dot.
            mgr.Delete(a.Id);
            Assert.Null(mgr.GetByPKID(a.Id));
            Assert.Equal(new[] { "西站" + tag }, mgr.FindByCityId(city.Id).Select(d => d.CityName));
        }
    }
}
