/*
 * Records and lists print history entries for freight bills through FreightBillPrintHistoryDAO.
 * Save runs inside a transaction on NHHelper.Instance and rolls back, logs and rethrows on
 * failure. Find returns the DAO's DataSet for one freight bill key.
 */
using System;
using System.Data;

using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.Model.TakeManage;

namespace Logistics.BusinessFacade.TakeManage
{
    public class FreightBillPrintHistoryMgr
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(FreightBillPrintHistoryMgr));

        #region FreightBillPrintHistoryMgr方法

        public void Save(FreightBillPrintHistoryEntity entity)
        {
            try
            {
                FreightBillPrintHistoryDAO dao = new FreightBillPrintHistoryDAO();
                NHHelper.Instance.BeginTransaction();

                // Id 0 inserts a new entry and any other Id updates the stored one, so one method
                // serves both cases.
                if (entity.Id == 0)
                {
                    dao.Save(entity);
                }
                else
                {
                    dao.Update(entity);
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

        public DataSet Find(long freightBillPKID)
        {
            FreightBillPrintHistoryDAO dao = new FreightBillPrintHistoryDAO();

            return dao.Find(freightBillPKID);
        }

        #endregion
    }
}
