/*
 * Manages expense-item rows through the NHibernate base class and treats DataState false as
 * voided. Delete flips that flag instead of removing the row. Find returns a DataSet through SQL
 * and FindAll returns entities through criteria, and both are limited to DataState true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using NHibernate.Criterion;
using Logistics.Model.Drivers;

namespace Logistics.DAL.Drivers
{
    /// <summary>
    /// 司机报账费用项目（SJ_DriverAccountPrj）的数据访问。
    /// DataState 为 true 表示正常，false 表示已作废（删除为逻辑删除）。
    /// </summary>
    public class DriverAccountPrjDAO : NHDAO<DriverAccountPrjEntity, int>
    {
        /// <summary>
        /// 逻辑删除一个费用项目（DataState 置为 false），报账明细中引用它的记录不受影响。
        /// </summary>
        /// <param name="PKID">费用项目主键</param>
        public void Delete(int PKID)
        {
            DriverAccountPrjEntity entity = GetById(PKID);
            // An unknown PKID is ignored without error.
            if (entity == null)
            {
                return;
            }
            entity.DataState = false;
            Update(entity);
        }

        /// <summary>
        /// 查询所有正常的费用项目
        /// </summary>
        public DataSet Find()
        {
            string sql = "SELECT PKID,Name,DataState,DriverSalaryReport_Lr,MinusSalary,Memo FROM SJ_DriverAccountPrj WHERE DataState=@DataState ORDER BY PKID";
            SqlParameter[] parms = { new SqlParameter("@DataState", SqlDbType.Bit) };
            parms[0].Value = true;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms);
        }

        /// <summary>
        /// 所有正常的费用项目（报账时选用）
        /// </summary>
        public IList<DriverAccountPrjEntity> FindAll()
        {
            // "DataState" here is the mapped property name used by the NHibernate criteria, so it
            // must match the entity's mapping.
            return GetByCriteria(Restrictions.Eq("DataState", true));
        }
    }
}
