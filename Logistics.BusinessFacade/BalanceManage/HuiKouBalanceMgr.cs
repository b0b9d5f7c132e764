/*
 * Serves HuiKou balance records and their detail rows by delegating reads to HuiKouBalanceDAO and
 * HuiKouBalanceDetailDAO. It writes a main record and its details together in one transaction on
 * the shared NHHelper.Instance session. Saving follows a fixed order: the main record first, then
 * each detail, which takes the main record's Id as its MainPKID; each new detail also adds a
 * freight bill event row. The range queries pass their dates through DateTimeHelper before calling
 * the DAO. Save rolls back, logs and rethrows on failure, while FindNotBalancedHuiKou logs the
 * error and returns an empty page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Logistics.DAL.BalanceManage;
using Logistics.DAL;
using Logistics.Model.BalanceManage;
using Logistics.DAL.TakeManage;
using Logistics.Utility;
using Logistics.Model.TakeManage;
using System.Collections;

namespace Logistics.BusinessFacade.BalanceManage
{
    /// <summary>
    /// 回扣核算管理Mgr
    /// </summary>
    public class HuiKouBalanceMgr
    {

        /// <summary>
        /// 根据PKID获取回扣核算实体
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public HuiKouBalanceEntity GetByPKID(long PKID)
        {
            HuiKouBalanceDAO dao = new HuiKouBalanceDAO();

            return dao.GetById(PKID);
        }

        /// <summary>
        /// 根据主表FK获取回扣核算明细实体
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public IList<HuiKouBalanceDetailEntity> GetDetailsByMainID(long PKID)
        {
            HuiKouBalanceDetailDAO dao = new HuiKouBalanceDetailDAO();

            return dao.GetByMainID(PKID);
        }

        /// <summary>
        /// 保存回扣核算实体
        /// </summary>
        /// <param name="entity"></param>
        public void Save(HuiKouBalanceEntity entity, ArrayList detailEntities)
        {
            try
            {
                //SQL Injection Validation
                this.SqlInjection(entity);

                HuiKouBalanceDAO dao = new HuiKouBalanceDAO();
                HuiKouBalanceDetailDAO balanceDetailDao = new HuiKouBalanceDetailDAO();
                FreightBillEventDAO billEventDao = new FreightBillEventDAO();


                // Everything up to the commit runs in one transaction, so a failure on any detail
                // also undoes the main record's insert or update.
                NHHelper.Instance.BeginTransaction();
                // An Id of 0 marks an unsaved main record, which is inserted; any other Id updates
                // the stored row. The main record is written before the loop so its Id is ready to
                // copy into each detail.
                if (entity.Id == 0)
                {
                    dao.Save(entity);
                }
                else
                {
                    dao.Update(entity);
                }

                foreach (Object detailEntity in detailEntities)
                {
                    // Items that are not HuiKouBalanceDetailEntity become null here and fail at
                    // the MainPKID assignment, which sends the whole save to the rollback below.
                    HuiKouBalanceDetailEntity balanceDetailEntity = detailEntity as HuiKouBalanceDetailEntity;
                    //SQL Injection Validation                    
                    this.SqlInjectionDetail(balanceDetailEntity);

                    //需要更新主表FK
                    balanceDetailEntity.MainPKID = entity.Id;

                    //明细id==0新增，否则修改
                    if (balanceDetailEntity.Id == 0)
                    {
                        //生成结算活动
                        FreightBillEventEntity eventEntity = new FreightBillEventEntity();
                        // Only newly added details get an event: code 016, the current time and
                        // the detail's freight bill as FK. The event is saved just before the
                        // detail, in the same transaction.
                        eventEntity.EventName = "016";
                        eventEntity.EventDate = DateTime.Now;
                        //FK
                        eventEntity.FreightBillPKID = balanceDetailEntity.FreightBillPKID;
                        billEventDao.Save(eventEntity);
                        balanceDetailDao.Save(balanceDetailEntity);
                    }
                    else
                    {
                        // Existing details are updated in place and get no new event, so saving a
                        // record again does not add duplicate events.
                        balanceDetailDao.Update(balanceDetailEntity);
                    }
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                // Undoes everything written so far, then logs and rethrows the original exception
                // with a bare throw.
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        //Private 
        private void SqlInjectionDetail(HuiKouBalanceDetailEntity detailEntity)
        {

        }

        // Private
        private void SqlInjection(HuiKouBalanceEntity entity)
        {
            // Remark passes through CleanString.CleanInput with a limit of 200 before any write.
            entity.Remark = CleanString.CleanInput(entity.Remark, 200);
        }

        /// <summary>
        /// 获取回扣核算历史数据
        /// </summary>
        /// <param name="billID"></param>
        /// <param name="consignmentCustomerName"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataSet GetHuiKouBalanceHistory(string billID, string consignmentCustomerName, DateTime beginDate, DateTime endDate, string consignmentCityID)
        {
            HuiKouBalanceDAO dao = new HuiKouBalanceDAO();

            // Only the customer name is cleaned (limit 100); billID and consignmentCityID go to
            // the DAO as given, and an empty string fills the DAO's third filter argument.
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);


            // Both bounds pass through DateTimeHelper before the query, the same adjustment the
            // other range queries in this class apply.
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);


            return dao.GetHuiKouBalanceHistory(billID, consignmentCustomerName, "", beginDate, endDate, consignmentCityID);
        }

        /// <summary>
        /// 查找有回扣可以核算的客户
        /// </summary>
        /// <returns></returns>
        public DataSet FindNotBalancedCustomers(long consignCityID, DateTime beginDate, DateTime endDate)
        {
            HuiKouBalanceDAO dao = new HuiKouBalanceDAO();

            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);

            return dao.FindNotBalancedCustomers(consignCityID, beginDate, endDate);
        }

        /// <summary>
        ///  查找可以进行回扣核算的运单
        /// </summary>
        /// <param name="consignCityID"></param>
        /// <param name="consignCustomerID"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="startRecordIndex"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public IList<FreightBillVO> FindNotBalancedHuiKou(string consignCityID, string consignCustomerID, DateTime beginDate, DateTime endDate, int startRecordIndex, out int totalCount)
        {
            HuiKouBalanceDAO dao = new HuiKouBalanceDAO();

            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);


            long tmpConsignCityID = 0;
            long tmpConsignCustomerID = 0;

            IList<FreightBillVO> volist = new List<FreightBillVO>();

            try
            {
                // Ids that do not parse as long, including null or empty strings, are sent as 0.
                // Example: consignCityID "12" and consignCustomerID "" give 12 and 0.
                volist = dao.FindNotBalancedHuiKou(long.TryParse(consignCityID, out tmpConsignCityID) ? tmpConsignCityID : 0,
                    long.TryParse(consignCustomerID, out tmpConsignCustomerID) ? tmpConsignCustomerID : 0, beginDate, endDate, startRecordIndex, out totalCount);
            }
            catch (Exception ex)
            {
                // On failure the error is only logged: totalCount becomes 0 and the empty list
                // created above is returned, so callers see an empty page instead of an exception.
                log.Error(ex);

                totalCount = 0;
            }

            return volist;
        }

        /// <summary>
        /// One logger per instance, used by Save and FindNotBalancedHuiKou to record caught
        /// exceptions.
        /// </summary>
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(HuiKouBalanceMgr));
    }
}
