/*
 * Loads the rows of one pact through an NHibernate criteria query on the current session, ordered
 * by the Id property ascending, and returns the IList from NHibernate as is.
 */
using System.Collections.Generic;
using NHibernate.Criterion;
using Logistics.Model.TakeManage;

namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// 运输合同配货费（YS_PactPeiHuo）的数据访问
    /// </summary>
    public class PactPeiHuoDAO : NHDAO<PactPeiHuoEntity, long>
    {
        /// <summary>
        /// 一个运输合同的所有配货费，按录入顺序
        /// </summary>
        /// <param name="pactPKID">运输合同主键</param>
        public IList<PactPeiHuoEntity> FindByPactPKID(long pactPKID)
        {
            return NHHelper.Instance.GetSession()
                .CreateCriteria(typeof(PactPeiHuoEntity))
                .Add(Restrictions.Eq("PactPKID", pactPKID))
                .AddOrder(Order.Asc("Id"))
                .List<PactPeiHuoEntity>();
        }
    }
}
