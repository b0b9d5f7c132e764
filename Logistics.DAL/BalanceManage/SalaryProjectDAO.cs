/*
 * Gives two views of the active salary projects in list order. Find returns mapped entities from
 * an NHibernate criteria query on DateState true, ordered by ListOrder. GetAllDs returns a DataSet
 * from raw SQL on FI_SalaryProject with SP_DateState=1, ordered by SP_ListOrder.
 */
using System.Data;
using System.Data.SqlClient;
using Logistics.DAL;
using Logistics.Model.BalanceManage;
using NHibernate;
using NHibernate.Criterion;
using System.Collections.Generic;

namespace Logistics.DAL.BalanceManage
{
    public class SalaryProjectDAO : NHDAO<SalaryProjectEntity, long>
    {
        public IList<SalaryProjectEntity> Find()
        {
            ISession session = NHHelper.Instance.GetSession();
            return session.CreateCriteria(typeof(SalaryProjectEntity))
                .Add(Restrictions.Eq("DateState", true))
                .AddOrder(Order.Asc("ListOrder"))
                .List<SalaryProjectEntity>();
        }
        public DataSet GetAllDs()
        {
            string sqlString = @"SELECT * FROM FI_SalaryProject WHERE SP_DateState=1 ORDER BY SP_ListOrder";

            return OleDbHelper.ExecuteDataset(CommandType.Text, sqlString);
        }
    }
}
