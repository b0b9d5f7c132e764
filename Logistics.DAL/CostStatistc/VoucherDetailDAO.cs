/*
 * Loads through the shared NHibernate session every VoucherDetailEntity whose VO_PKID equals the
 * given main-record key, using an HQL query that binds the key as a 64-bit named parameter.
 */
using System.Collections;
using System.Collections.Generic;

using NHibernate.Criterion;

using Logistics.Model.CostStatistc;

namespace Logistics.DAL.CostStatistc
{
	/// <summary>
	///VoucherDetailDAO 代收货款反馈发生表 的摘要说明
	/// </summary>
	public class VoucherDetailDAO : NHDAO<VoucherDetailEntity,long>
	{
    

		public IList<VoucherDetailEntity> FindByMainPKID(long PKID)
		{
			NHibernate.ISession session = NHHelper.Instance.GetSession();
			NHibernate.IQuery query = session.CreateQuery("from VoucherDetailEntity g where g.VO_PKID=:VO_PKID");
			query.SetInt64("VO_PKID",PKID);
			return query.List<VoucherDetailEntity>();
		}
	
	}
}
