/*
 * Tests the city jobs through CityMgr against the database. The first test checks add, look-up,
 * rename and delete by name. The second checks that failed jobs roll back what they wrote. Names
 * carry a six-character tag, so filters and name checks see only this test's rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Logistics.BusinessFacade.InfoManage;
using Logistics.BusinessFacade.TakeManage;
using Logistics.Model.InfoManage;
using Logistics.Model.TakeManage;
using Xunit;

namespace Logistics.Tests
{
    public class CityMgrTests
    {
        [Fact]
        public void Cities_AreAddedChangedFoundAndVoided()
        {
            CityMgr mgr = new CityMgr();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            CityEntity a = new CityEntity { Name = "城甲" + tag, PY = "CJ" };
            CityEntity b = new CityEntity { Name = "城乙" + tag, PY = "CY" };
            mgr.Insert(a);
            mgr.Insert(b);

            Assert.True(mgr.ExistCityName(a.Name));
            // GetCityID returns an int, so the entity's Id is cast for the comparison.
            Assert.Equal((int)b.Id, mgr.GetCityID(b.Name));
            DataTable found = mgr.Find().Tables[0];
            Assert.Equal(2, found.Select("CI_Name LIKE '%" + tag + "'").Length);

            b.Name = "城丙" + tag;
            mgr.Modify(b);
            Assert.Equal("城丙" + tag, mgr.GetByPKID(b.Id).Name);
            // After the rename, the old name no longer exists.
            Assert.False(mgr.ExistCityName("城乙" + tag));

            mgr.Delete(a);
            Assert.False(mgr.ExistCityName(a.Name));
            // A deleted city's name no longer exists and GetCityID returns 0. b is still listed.
            Assert.Equal(0, mgr.GetCityID(a.Name));
            Assert.Contains(mgr.List(), c => c.Id == b.Id);
        }

        [Fact]
        public void FailedJobs_RollBackWhatTheyWroteAndSurfaceTheDatabaseError()
        {
            CityMgr cities = new CityMgr();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // Sixty extra characters push the name past what the column holds, so the insert
            // fails.
            string tooLong = "城" + tag + new string('长', 60);
            Exception error = Assert.ThrowsAny<Exception>(() => cities.Insert(new CityEntity { Name = tooLong }));
            // The thrown error wraps the database's SqlException. The name is not stored.
            Assert.IsType<SqlException>(error.InnerException);
            Assert.False(cities.ExistCityName(tooLong));

            CityEntity city = new CityEntity { Name = "城丁" + tag, PY = "CD" };
            cities.Insert(city);
            FreightBillMgr bills = new FreightBillMgr();
            FreightBillEntity bill = new FreightBillEntity { BillCode = "RB" + tag, ConsignCityID = city.Id, InceptCityID = city.Id, ConsignDate = DateTime.Today, RecordDate = DateTime.Now };
            ArrayList goods = new ArrayList { new FreightBillDetailEntity { GoodsName = "货", PieceNum = 1 } };
            // Saving the bill with a null message setting throws after the bill has been given a
            // PKID. Since the bill code is then not found, the insert is expected to be rolled
            // back.
            Assert.ThrowsAny<Exception>(() => bills.Save(bill, null, goods, "admin"));
            Assert.NotEqual(0, bill.PKID);
            Assert.False(bills.CheckExistBill("RB" + tag));
        }
    }
}
