/*
 * Records 提送货 差错 entries for freight bills through CheckErrorDAO. Add and Modify clean seven text
 * fields of the entity, then save or update it inside a transaction on NHHelper.Instance; Delete
 * removes by key the same way. These three methods do not rethrow: an exception is logged, the
 * transaction is rolled back and false is returned, so callers learn only success or failure.
 * FindCheckError cleans its text filters and adjusts the date range before querying.
 */
using System;
using System.Data;
using log4net;
using Logistics.DAL.TakeManage;
using Logistics.DAL;
using Logistics.Utility;
using Logistics.Model.TakeManage;
using Logistics.Model;
using NHibernate;

namespace Logistics.BusinessFacade.TakeManage
{
	/// <summary>
	/// 提送货差错事务处理
	/// </summary>
    public class CheckErrorMgr
    {
        /// <summary>
        /// Logger that receives every exception the write methods swallow.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(CheckErrorMgr));

        /// <summary>
        /// 增加一条差错数据
        /// </summary>
        /// <param name="checkErrorData"></param>
        /// <returns></returns>
        public bool Add(CheckErrorEntity checkErrorData)
        {
            CheckErrorDAO checkErrorDAO = new CheckErrorDAO();

            // Every text field goes through CleanString.CleanInput with 100, rewriting the values
            // on the caller's entity before any database work. Modify repeats the same seven
            // lines, so a change to one list belongs in both.
            checkErrorData.FreightBillID = CleanString.CleanInput(checkErrorData.FreightBillID, 100);
            checkErrorData.CustomerName = CleanString.CleanInput(checkErrorData.CustomerName, 100);
            checkErrorData.GoodsName = CleanString.CleanInput(checkErrorData.GoodsName, 100);
            checkErrorData.ErrorType = CleanString.CleanInput(checkErrorData.ErrorType, 100);
            checkErrorData.PieceNum = CleanString.CleanInput(checkErrorData.PieceNum, 100);
            checkErrorData.Spec = CleanString.CleanInput(checkErrorData.Spec, 100);
            checkErrorData.GoodsWorth = CleanString.CleanInput(checkErrorData.GoodsWorth, 100);

            try
            {
                NHHelper.Instance.BeginTransaction();
                checkErrorDAO.Save(checkErrorData);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                // The failure is swallowed after logging, so the caller sees false with no
                // exception detail; the log entry is the only record of the cause.
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                return false;
            }

            // Reached only when the commit completed without throwing.
            return true;
        }

        /// <summary>
        /// 修改一条差错数据
        /// </summary>
        /// <param name="checkErrorData">差错数据</param>
        /// <returns></returns>
        public bool Modify(CheckErrorEntity checkErrorData)
        {
            CheckErrorDAO checkErrorDAO = new CheckErrorDAO();

            checkErrorData.FreightBillID = CleanString.CleanInput(checkErrorData.FreightBillID, 100);
            checkErrorData.CustomerName = CleanString.CleanInput(checkErrorData.CustomerName, 100);
            checkErrorData.GoodsName = CleanString.CleanInput(checkErrorData.GoodsName, 100);
            checkErrorData.ErrorType = CleanString.CleanInput(checkErrorData.ErrorType, 100);
            checkErrorData.PieceNum = CleanString.CleanInput(checkErrorData.PieceNum, 100);
            checkErrorData.Spec = CleanString.CleanInput(checkErrorData.Spec, 100);
            checkErrorData.GoodsWorth = CleanString.CleanInput(checkErrorData.GoodsWorth, 100);

            try
            {
                NHHelper.Instance.BeginTransaction();
                checkErrorDAO.Update(checkErrorData);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 删除差错数据
        /// </summary>
        /// <param name="PKID">差错主键值</param>
        /// <returns>删除成功、或失败</returns>
        public bool Delete(long PKID)
        {
            CheckErrorDAO checkErrorDAO = new CheckErrorDAO();
            // No row is loaded first: a new entity carrying only PKID is handed to the DAO's
            // Delete. Any other field on it keeps its default value.
            CheckErrorEntity checkErrorData = new CheckErrorEntity();
            checkErrorData.PKID = PKID;

            try
            {
                NHHelper.Instance.BeginTransaction();
                checkErrorDAO.Delete(checkErrorData);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 返回差错数据
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <param name="customerName">客户名称</param>
        /// <param name="freightBillID">货运单编号</param>
        /// <returns>值</returns>
        public DataSet FindCheckError(DateTime startDate, DateTime endDate, string customerName, string freightBillID)
        {
            // The text filters are cleaned with 50 here, not the 100 used when saving.
            customerName = CleanString.CleanInput(customerName, 50);
            freightBillID = CleanString.CleanInput(freightBillID, 50);

            // startDate goes through GetMinTime and endDate through GetMaxTime before the query.
            // Because DateTime is a value type, these are adjusted copies and the caller's values
            // are unchanged.
            startDate = DateTimeHelper.GetMinTime(startDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);

            CheckErrorDAO checkErrorDAO = new CheckErrorDAO();
            return checkErrorDAO.FindCheckError(startDate, endDate, customerName, freightBillID);
        }

        /// <summary>
        /// 获取差错
        /// </summary>
        /// <param name="PKID">差错Id</param>
        /// <returns></returns>
        public CheckErrorEntity GetCheckError(int PKID)
        {
            CheckErrorDAO checkErrorDAO = new CheckErrorDAO();
            // The read goes straight to the DAO with no transaction; the key is an int here but a
            // long in Delete.
            return checkErrorDAO.GetById(PKID);
        }
    }
}
