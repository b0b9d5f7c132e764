/*
 * Loads the detail rows of one customer balance record by matching the CB_PKID property to the
 * given main key, using the inherited criteria query.
 */
using Logistics.Model.BalanceManage;
using NHibernate.Criterion;
using System.Collections.Generic;

namespace Logistics.DAL.BalanceManage
{
    public class CustomerBalanceDetailDAO : NHDAO<CustomerBalanceDetailEntity, long>
    {
        public IList<CustomerBalanceDetailEntity> GetByMainID(long PKID)
        {
          return  GetByCriteria(NHibernate.Criterion.Restrictions.Eq("CB_PKID", PKID));
        }
    }
}
