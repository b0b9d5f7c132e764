/*
 * Looks up income and expense items that are in state '正常', in two forms. FindAll returns a
 * display DataTable built with raw SQL through OleDbHelper. The FindAllEntiy overloads return
 * NHibernate entities through the inherited GetByCriteria.
 */
using System.Collections.Generic;
using System.Collections;
using System.Data;

using Logistics.Model.CostStatistc;
using NHibernate;
using NHibernate.Criterion;

namespace Logistics.DAL.CostStatistc
{
    /// <summary>
    /// 收支项目设置DAO类。
    /// </summary>
    public class InOutProjectDAO : NHDAO<InOutProjectTypeEntity, long>
    {
        /// <summary>
        /// FindAll
        /// </summary>
        /// <returns></returns>
        public DataTable FindAll()
        {
           
                // The CASE turns FP_InOut_lr into a label: 1 becomes '收入' and any other value,
                // NULL included, becomes '支出'. Only rows whose FP_DataState is '正常' are selected.
                string sql = @"select  PKID,FP_InOut_lr=case FP_InOut_lr WHEN 1 THEN '收入' ELSE '支出' end,FP_Name,FP_Remark  FROM FI_InOutProject  WHERE FP_DataState='正常'";
                DataSet ds = OleDbHelper.ExecuteDataset(CommandType.Text, sql);
                return ds.Tables[0];
        }

        /// <summary>
        /// 收入项目或支出项目
        /// </summary>
        /// <returns></returns>
        public IList<InOutProjectTypeEntity> FindAllEntiy(bool IO)
        {
            // IO true selects entities whose InOut_lr is true, and false selects those whose
            // InOut_lr is false. Both branches also require DataState '正常', which is the only
            // filter the parameterless overload applies.
            if (IO)
            {
              return this.GetByCriteria(Expression.Eq("DataState", "正常"), Expression.Eq("InOut_lr", true));
            }
            else
            {
                return this.GetByCriteria(Expression.Eq("DataState", "正常"), Expression.Eq("InOut_lr", false));
            }
            
        }

        /// <summary>
        /// 收入项目和支出项目
        /// </summary>
        /// <returns></returns>
        public IList<InOutProjectTypeEntity> FindAllEntiy()
        {
            return this.GetByCriteria(Expression.Eq("DataState", "正常"));
        }
    }
}
