/*
 * Returns every HuiKouBalanceDetailEntity whose MainPKID equals the given main record key, using
 * the base DAO's criteria query.
 */
using Logistics.Model.BalanceManage;
using NHibernate.Criterion;
using System.Collections.Generic;

namespace Logistics.DAL.BalanceManage
{
    public class HuiKouBalanceDetailDAO : NHDAO<HuiKouBalanceDetailEntity, long>
    {

        public IList<HuiKouBalanceDetailEntity> GetByMainID(long PKID)
        {
            return GetByCriteria(Restrictions.Eq("MainPKID", PKID));
        }
    }
}
