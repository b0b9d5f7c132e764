/*
 * Stores and queries complaint records through LodgeDAO. Save cleans the text fields, then either
 * inserts a new record or records how an existing one was handled. It runs in a transaction on
 * NHHelper.Instance that is rolled back, logged and rethrown on failure, and Delete follows the
 * same pattern. Searches clean their text arguments and pass the date range through DateTimeHelper
 * before querying.
 */
using System;
using System.Data;

using Logistics.DAL;
using Logistics.DAL.CustomerService;
using Logistics.Model.CustomerService;

namespace Logistics.BusinessFacade.CustomerService
{
    public class LodgeMgr
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(LodgeMgr));


        #region LodgeMgr方法

        /// <summary>
        /// 保存投诉信息
        /// </summary>
        /// <param name="data"></param>
        public void Save(LodgeEntity data)
        {
            LodgeDAO lodgeDAO = new LodgeDAO();

            // Cleaning runs before the transaction, so the argument's fields are already rewritten
            // even if saving fails afterwards.
            SqlInjection(data);

            try
            {
                // Setting 0 here means a new record is always inserted with IsDealed 0. On the
                // update path this value is not copied, and the stored record is set to 1 instead.
                data.IsDealed = 0;

                NHHelper.Instance.BeginTransaction();
                if (data.PKID == 0)//保存
                {
                    lodgeDAO.Save(data);
                }
                else//修改
                {
                    // Example: PKID 5 loads record 5, marks it 1 and copies only DealContent,
                    // DealDate and DealPerson from the argument. Other incoming fields, such as
                    // CustomerName, are ignored.
                    LodgeEntity entity = lodgeDAO.GetById(data.PKID);

                    entity.IsDealed = 1;

                    entity.DealContent = data.DealContent;
                    entity.DealDate = data.DealDate;
                    entity.DealPerson = data.DealPerson;

                    lodgeDAO.Update(entity);
                }

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }

        }

        private void SqlInjection(LodgeEntity data)
        {
            // Each of these four text fields goes through CleanInput with 100 as its second
            // argument; other fields are left as given.
            data.CustomerName = CleanString.CleanInput(data.CustomerName, 100);
            data.DealContent = CleanString.CleanInput(data.DealContent, 100);
            data.FreightBillCode = CleanString.CleanInput(data.FreightBillCode, 100);
            data.LodgeContent = CleanString.CleanInput(data.LodgeContent, 100);
        }

        /// <summary>
        /// 删除投诉信息
        /// </summary>
        /// <param name="PKID"></param>
        public void Delete(long PKID)
        {
            LodgeDAO lodgeDAO = new LodgeDAO();

            try
            {
                NHHelper.Instance.BeginTransaction();

                LodgeEntity data = lodgeDAO.GetById(PKID);

                // A key with no record is not an error: nothing is deleted and the transaction
                // still commits.
                if (data != null)
                    lodgeDAO.Delete(data);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// 根据PKID获取投诉信息
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public LodgeEntity GetLodgeDataById(long PKID)
        {
            LodgeDAO lodgeDAO = new LodgeDAO();

            return lodgeDAO.GetById(PKID);
        }

        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="CustomerName"></param>
        /// <param name="freightBillCode"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet FindLodge(string CustomerName, string freightBillCode, DateTime begin, DateTime end)
        {
            CustomerName = CleanString.CleanInput(CustomerName, 100);
            freightBillCode = CleanString.CleanInput(freightBillCode, 100);
            // Both bounds go through DateTimeHelper.GetMinTime and GetMaxTime before reaching the
            // DAO, after the two text filters are cleaned with 100.
            begin = Utility.DateTimeHelper.GetMinTime(begin);
            end = Utility.DateTimeHelper.GetMaxTime(end);

            LodgeDAO lodgeDAO = new LodgeDAO();

            return lodgeDAO.FindLodge(CustomerName, freightBillCode, begin, end);
        }


        public DataSet FindForDeal()
        {
            LodgeDAO lodgeDAO = new LodgeDAO();

            return lodgeDAO.FindForDeal();
        }

        #endregion
    }
}
