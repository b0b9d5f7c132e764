/*
 * Reads driver expense-claim detail rows in two ways. One is a raw SQL sum of the amounts flagged
 * for deduction from driver pay under one claim. The other is the NHibernate list of all detail
 * entities of a claim, where failures are logged and rethrown.
 */
using System;
using System.Data;
using Logistics.Model.Drivers;
using System.Collections;
using NHibernate;
using NHibernate.Criterion;
using Logistics.DAL;
using System.Collections.Generic;

namespace Logistics.DAL.Drivers
{
    /// <summary>
    ///  报账详表DAO类
    /// </summary>
    public class DriverAccountDetailDAO : NHDAO<DriverAccountDetailEntity, long>
    {       
      
        #region Find
        /// <summary>
        /// 根据报账ID获取本年累计扣款金额
        /// </summary>
        /// <param name="BaoZhangID"></param>
        /// <returns></returns>
        public decimal GetTotalOutForDriverSalary(int BaoZhangID)
        {
            // Sums 金额 over the detail rows of the given main record whose 扣除司机工资 is '是'. The int
            // id is appended into the SQL text as digits.
            string sql = "select sum(金额) as 金额 from SJ_司机报账详表 where 扣除司机工资='是' AND 主表Id=" + BaoZhangID;
            
            object obTotal = OleDbHelper.ExecuteScalar(CommandType.Text, sql);
            // SUM over no matching rows yields NULL, which arrives as DBNull and is mapped to 0.
            // For example, no flagged rows gives 0, and flagged rows of 20 and 30.5 give 50.5.
            return obTotal == System.DBNull.Value ? 0 : Convert.ToDecimal(obTotal);
        }

        /// <summary>
        /// 查询报账详细
        /// </summary>
        /// <param name="mainPKID">报账单PKID</param>
        /// <returns></returns>
        public IList<DriverAccountDetailEntity> FindDriverFeeDetail(long mainPKID)
        {
            try
            {
                ICriterion[] criteria = new ICriterion[] { 
                    Expression.Eq("MainPKID", mainPKID) 
                };
                return GetByCriteria(criteria);
            }
            catch (Exception ex)
            {
                // The exception is logged through the class logger, then rethrown with a bare
                // throw so the caller still gets the original stack trace.
                log.Error(ex);
                throw;
            }
        }

        #region Private field

        /// <summary>
        /// Logger named after this class, used by FindDriverFeeDetail.
        /// </summary>
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(DriverAccountDetailDAO));
        #endregion

        #endregion
    }
}
