/*
 * Finds a customer's contract by customer PKID, using the inherited NHibernate criteria query.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    public class CustomerPactDAO : NHDAO<CustomerPactEntity, int>
    {
        /// <summary>
        /// 根据客户的pkid 获取客户的合同信息
        /// </summary>
        /// <param name="CustomerPKID"></param>
        /// <returns></returns>
        public CustomerPactEntity GetCustomerPactByCustomerPKID(int CustomerPKID)
        {
            // Returns null when there is no contract. If several match, the first returned is
            // used.
            IList<CustomerPactEntity> list = GetByCriteria(Expression.Eq("CustomerPKID", CustomerPKID));
            if (list.Count == 0)
            { return null; }
            else
            {
                return list[0];
            }
        }

    }
}
