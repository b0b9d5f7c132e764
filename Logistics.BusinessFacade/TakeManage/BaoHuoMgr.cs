/*
 * Registers insured goods entries. Save and Delete report failure through their bool result
 * instead of throwing: any exception is rolled back, logged and turned into false. Save cleans
 * four text fields and then chooses insert (Id 0) or update. FindBaoHuo cleans the name filters
 * with a limit of 50 and adjusts the dates before querying BaoHuoDAO.
 */
using System;
using System.Data;
using log4net;
using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.Model.TakeManage;

namespace Logistics.BusinessFacade.TakeManage
{
    /// <summary>
    /// 保价登记Mgr。
    /// </summary>
    public class BaoHuoMgr
    {
        private ILog log = LogManager.GetLogger(typeof(BaoHuoMgr));

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="baoHuoData"></param>
        public bool Save(BaoHuoEntity baoHuoData)
        {
            BaoHuoDAO dao = new BaoHuoDAO();

            // All four text fields are cleaned with a limit of 100 before the transaction starts.
            baoHuoData.Telphone = CleanString.CleanInput(baoHuoData.Telphone, 100);
            baoHuoData.CustomerName = CleanString.CleanInput(baoHuoData.CustomerName, 100);
            baoHuoData.GoodsName = CleanString.CleanInput(baoHuoData.GoodsName, 100);
            baoHuoData.Remark = CleanString.CleanInput(baoHuoData.Remark, 100);

            try
            {
                NHHelper.Instance.BeginTransaction();
                if (baoHuoData.Id == 0)
                {
                    dao.Save(baoHuoData);
                }
                else
                {
                    dao.Update(baoHuoData);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                // Returning false discards the exception, so callers learn only that the save
                // failed, not why; the cause is in the log.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="PKID"></param>
        public bool Delete(long PKID)
        {
            BaoHuoDAO dao = new BaoHuoDAO();
            // Delete builds a new entity carrying only the Id and hands it to the DAO, without
            // loading the stored row first.
            BaoHuoEntity entity = new BaoHuoEntity();
            entity.Id = PKID;
            try
            {
                NHHelper.Instance.BeginTransaction();
                dao.Delete(entity);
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

        public DataSet FindBaoHuo(DateTime startDate, DateTime endDate,
            string customerName, string goodsName, string hasTiHuo)
        {
            customerName = CleanString.CleanInput(customerName, 50);
            goodsName = CleanString.CleanInput(goodsName, 50);
            startDate = Utility.DateTimeHelper.GetMinTime(startDate);
            endDate = Utility.DateTimeHelper.GetMaxTime(endDate);
            BaoHuoDAO dao = new BaoHuoDAO();
            // hasTiHuo is passed to the DAO without cleaning, unlike the two name filters.
            return dao.FindBaoHuo(startDate, endDate, customerName, goodsName, hasTiHuo);
        }

        public BaoHuoEntity GetByPKID(int PKID)
        {
            BaoHuoDAO dao = new BaoHuoDAO();
            return dao.GetById(PKID);
        }
    }
}
