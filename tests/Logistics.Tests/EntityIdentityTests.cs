/*
 * Checks that entity and value classes compare by their key, so two instances built apart with the
 * same PKID or Id count as one. Most types go through a HashSet lookup, which needs Equals and
 * GetHashCode to agree, and two types get direct Equals and GetHashCode calls instead.
 */
using System.Collections.Generic;
using Logistics.Model.Authority;
using Logistics.Model.BalanceManage;
using Logistics.Model.Cash;
using Logistics.Model.CostStatistc;
using Logistics.Model.Drivers;
using Logistics.Model.InfoManage;
using Logistics.Model.TakeManage;
using Xunit;

namespace Logistics.Tests
{
    public class EntityIdentityTests
    {
        [Fact]
        public void EntitiesLoadedTwiceWithOneId_AreOneKey()
        {
            // Each pair shares the key 7 but is two separate objects, so the lookup succeeds only
            // if equality goes by key and not by reference.
            OneKey(new EmployeeEntity { PKID = 7 }, new EmployeeEntity { PKID = 7 });
            OneKey(new EmployeeVO { PKID = 7 }, new EmployeeVO { PKID = 7 });
            OneKey(new FreightBillEntity { PKID = 7 }, new FreightBillEntity { PKID = 7 });
            OneKey(new CashBillEntity { Id = 7 }, new CashBillEntity { Id = 7 });
            OneKey(new BaoHuoEntity { Id = 7 }, new BaoHuoEntity { Id = 7 });
            OneKey(new InOutProjectTypeEntity { Id = 7 }, new InOutProjectTypeEntity { Id = 7 });
            OneKey(new HuiKouBalanceEntity { Id = 7 }, new HuiKouBalanceEntity { Id = 7 });
            OneKey(new HuiKouBalanceDetailEntity { Id = 7 }, new HuiKouBalanceDetailEntity { Id = 7 });
            OneKey(new CustomerBalanceEntity { Id = 7 }, new CustomerBalanceEntity { Id = 7 });
            OneKey(new CustomerBalanceDetailEntity { Id = 7 }, new CustomerBalanceDetailEntity { Id = 7 });
            OneKey(new DriverPunishEntity { Id = 7 }, new DriverPunishEntity { Id = 7 });
            OneKey(new PersonPunishEntity { Id = 7 }, new PersonPunishEntity { Id = 7 });
            OneKey(new PersonJieKuanEntity { Id = 7 }, new PersonJieKuanEntity { Id = 7 });
            OneKey(new GlobalSetEntity { Id = 7 }, new GlobalSetEntity { Id = 7 });
            // Keys 7 and 8 must stay unequal, so a key-based Equals cannot make every
            // EmployeeEntity equal.
            Assert.NotEqual(new EmployeeEntity { PKID = 7 }, new EmployeeEntity { PKID = 8 });

            CityEntity city = new CityEntity { Id = 7 }, sameCity = new CityEntity { Id = 7 };
            Assert.True(city.Equals(sameCity));
            Assert.Equal(city.GetHashCode(), sameCity.GetHashCode());
            TransferDotEntity dot = new TransferDotEntity { Id = 7 }, sameDot = new TransferDotEntity { Id = 7 };
            Assert.True(dot.Equals(sameDot));
            Assert.Equal(dot.GetHashCode(), sameDot.GetHashCode());
        }

        private static void OneKey<T>(T first, T second)
        {
            // The set finds second only if its hash code matches first's and Equals then returns
            // true, so a type that overrides one of the two without the other will usually fail
            // here. The type name is the failure message and names the entity that broke.
            Assert.True(new HashSet<T> { first }.Contains(second), typeof(T).Name);
        }
    }
}
