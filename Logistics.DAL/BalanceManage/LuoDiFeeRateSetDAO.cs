/*
 * Looks up the fee-rate setting for one combination of consign, incept and fee-getting cities,
 * using the inherited NHibernate criteria query.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model.BalanceManage;

namespace Logistics.DAL.BalanceManage
{
    public class LuoDiFeeRateSetDAO : NHDAO<LuoDiFeeRateSetEntity, long>
    {
        public LuoDiFeeRateSetEntity GetEntityByCities(long consignCityID, long InceptCityID,long feeGetCityID)
        {
           
             
                List<LuoDiFeeRateSetEntity> list = GetByCriteria(Expression.Eq("ConsignCityID", consignCityID),
                    Expression.Eq("InceptCityID", InceptCityID),
                    Expression.Eq("FeeGetCityID", feeGetCityID)
                    );
                // All three city IDs must match. If several rows match, the first one returned is
                // used; null means no setting exists for that combination.
                if (list.Count == 0)
                    return null;
                else
                   return list[0];
            
        }
    }
}
