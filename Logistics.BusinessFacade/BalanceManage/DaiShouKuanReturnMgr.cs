/*
 * Saves DaiShouKuanReturnEntity records and runs the unreturned and history queries through
 * DaiShouKuanReturnDAO. Save picks insert or update by key inside an NHHelper.Instance
 * transaction, and rolls back, logs and rethrows on failure. Both queries pass their three
 * free-text filters through CleanString.CleanInput and hand everything else to the DAO unchanged.
 */
using System;
using Logistics.Model.BalanceManage;
using Logistics.DAL.BalanceManage;
using Logistics.DAL;
using log4net;
using Logistics.Utility;
using System.Data;

namespace Logistics.BusinessFacade.BalanceManage
{
    public class DaiShouKuanReturnMgr
    {
        private ILog log = log4net.LogManager.GetLogger(typeof(DaiShouKuanReturnMgr));

        public DaiShouKuanReturnEntity Save(DaiShouKuanReturnEntity entity)
        {
            DaiShouKuanReturnDAO accessor = new DaiShouKuanReturnDAO();

            try
            {
                NHHelper.Instance.BeginTransaction();
                // A PKID of 0 marks an entity not yet stored, so it is inserted. Any other value
                // updates the existing row.
                if (entity.PKID == 0L)
                {
                    accessor.Save(entity);
                }
                else
                {
                    accessor.Update(entity);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            // Returns the same instance that was passed in, once the transaction has committed.
            return entity;
        }


        /// <summary>
        /// 获取未返还代收欠条 
        /// </summary>
        public DataSet GetUnReturned(string billID, string consignmentCustomerName, string inceptCustomerName,
            string sectionStart, string terminus, DateTime beginDate, DateTime endDate)
        {
            DaiShouKuanReturnDAO dao = new DaiShouKuanReturnDAO();

            // Only the bill and the two customer name filters are cleaned. sectionStart, terminus
            // and both dates reach the DAO as given. An empty cleaned value stays an empty string
            // rather than null.
            billID = CleanString.CleanInput(billID, 100);
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);

            return dao.GetUnReturned(billID, consignmentCustomerName, inceptCustomerName,
            sectionStart, terminus, beginDate, endDate);
        }

        /// <summary>
        /// 获取已返还代收欠条 
        /// </summary>
        /// <param name="beginDate">起始日期</param>
        /// <param name="endDate">截至日期</param>
        public DataSet GetHistory(string billID, string consignmentCustomerName, string inceptCustomerName,
            string sectionStart, string terminus, DateTime beginDate, DateTime endDate)
        {
            DaiShouKuanReturnDAO dao = new DaiShouKuanReturnDAO();
            // Uses the same filter handling as GetUnReturned but calls the DAO's history query.
            // The dates are not adjusted before the call.
            billID = CleanString.CleanInput(billID, 100);   
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);   
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);   


            return dao.GetHistory(billID, consignmentCustomerName, inceptCustomerName,
             sectionStart, terminus, beginDate, endDate);
        }      

        
    }
}
