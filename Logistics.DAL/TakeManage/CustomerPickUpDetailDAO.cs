/*
 * Loads the detail lines of one customer pickup order by matching the CP_PKID property to the main
 * order's PKID through the inherited NHibernate criteria query; no match gives an empty list.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using System.Collections;

using Logistics.Model.TakeManage;
using Logistics.DAL;
namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// 客户提货单详细
    /// </summary>
    public class CustomerPickUpDetailDAO : NHDAO<CustomerPickUpDetailEntity, long>
    {
        /// <summary>
        /// 根据主表pkid获到客户提货单详细集合
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public IList<CustomerPickUpDetailEntity> GetByMainID(long PKID)
        {

            ICriterion[] criteria = new ICriterion[] { 
                Expression.Eq("CP_PKID", PKID) 
            };

            return GetByCriteria(criteria);

        }
    }
}
