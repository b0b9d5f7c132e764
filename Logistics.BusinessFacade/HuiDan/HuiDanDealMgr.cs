/*
 * Reads and records deal entries for a freight bill through HuiDanDealDAO. It offers two lookups
 * by freight bill key, one returning a list of entities and one a DataSet. Save runs in a
 * transaction that is rolled back, logged and rethrown on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Logistics.DAL;
using Logistics.DAL.HuiDan;
using Logistics.Model.HuiDan;

namespace Logistics.BusinessFacade.HuiDan
{
    public class HuiDanDealMgr
    {
        #region HuiDanDealMgr方法

        public IList<HuiDanDealEntity> FindByFreightBillPKID(long freightBillPKID)
        {
            HuiDanDealDAO dao = new HuiDanDealDAO();

            return dao.FindByFreightBillPKID(freightBillPKID);
        }

        log4net.ILog log = log4net.LogManager.GetLogger(typeof(HuiDanDealMgr));

        public void Save(HuiDanDealEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                HuiDanDealDAO dao = new HuiDanDealDAO();

                // There is no Id check here, so the DAO's Save is always called, whether or not
                // the entity has been stored before.
                dao.Save(entity);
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
            HuiDanDealDAO dao = new HuiDanDealDAO();

            // Returns the DAO's DataSet for the given freight bill key without further filtering.
            return dao.Find(freightBillPKID);
        }
        

        #endregion
    }
}
