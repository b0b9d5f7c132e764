/*
 * Finds the pact detail that links one pact to one freight-bill detail, using the criteria lookup
 * from NHDAO.
 */
namespace Logistics.DAL.TakeManage
{
    using Logistics.Model.TakeManage;
    using NHibernate.Criterion;
    using System.Collections.Generic;

    public class PactDetailDAO : NHDAO<PactDetailEntity, long>
    {
        /// <summary>
        /// pactPKID is matched against the ReturnReceiptPKID property. Returns null when nothing
        /// matches, and the first row when several match, in whatever order GetByCriteria returns
        /// them.
        /// </summary>
        public PactDetailEntity GetPactDetailEntity(long freightBillDetailsPKID, long pactPKID)
        {
            IList<PactDetailEntity> list = this.GetByCriteria(new ICriterion[] { Restrictions.Eq("ReturnReceiptPKID", pactPKID), Restrictions.Eq("FreightBillDetailPKID", freightBillDetailsPKID) });
            if (list.Count == 0)
            {
                return null;
            }
            return list[0];
        }
    }
}
