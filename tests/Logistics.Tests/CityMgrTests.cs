using System;
using System.Data;
using System.Linq;
using Logistics.BusinessFacade.InfoManage;
using Logistics.Model.InfoManage;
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
            Assert.Equal((int)b.Id, mgr.GetCityID(b.Name));
            DataTable found = mgr.Find().Tables[0];
            Assert.Equal(2, found.Select("CI_Name LIKE '%" + tag + "'").Length);

            b.Name = "城丙" + tag;
            mgr.Modify(b);
            Assert.Equal("城丙" + tag, mgr.GetByPKID(b.Id).Name);
            Assert.False(mgr.ExistCityName("城乙" + tag));

            mgr.Delete(a);
            Assert.False(mgr.ExistCityName(a.Name));
            Assert.Equal(0, mgr.GetCityID(a.Name));
            Assert.Contains(mgr.List(), c => c.Id == b.Id);
        }
    }
}
