/*
 * Manages transfer records. Saving and deleting a transfer run inside an NHHelper transaction that
 * rolls back, logs and rethrows on failure, while reads and searches call TransferDAO directly.
 * Save cleans every text field first. FindTransfer cleans its text filters and turns empty ones
 * into null before querying.
 */
using System;
using System.Data;
using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.Model.TakeManage;
using Logistics.Utility;
using log4net;

namespace Logistics.BusinessFacade.TakeManage
{
    /// <summary>
    /// 中转的接口
    /// </summary>
    public class TransferMgr
    {
        ILog log = LogManager.GetLogger(typeof(TransferMgr));

        /// <summary>
        /// 保存中转数据
        /// </summary>
        /// <param name="transferData">中转数据</param>
        public void Save(TransferEntity transferData)
        {
            TransferDAO dao = new TransferDAO();
            // Six text fields are cleaned, each with a limit of 100, before the transaction
            // starts, so the cleaned values are the ones written.
            transferData.FreightBillID = CleanString.CleanInput(transferData.FreightBillID, 100);
            transferData.TransferAddress = CleanString.CleanInput(transferData.TransferAddress, 100);
            transferData.Corporation = CleanString.CleanInput(transferData.Corporation, 100);
            transferData.CorporationAddress = CleanString.CleanInput(transferData.CorporationAddress, 100);
            transferData.CorporationTel = CleanString.CleanInput(transferData.CorporationTel, 100);
            transferData.NewFreightBillID = CleanString.CleanInput(transferData.NewFreightBillID, 100);

            try
            {
                NHHelper.Instance.BeginTransaction();
                // New transfers are recognized by a PKID of 0, not by an Id property as in the
                // other managers; any other PKID means an update.
                if (transferData.PKID == 0)
                {
                    dao.Save(transferData);
                }
                else
                {
                    dao.Update(transferData);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                // A bare throw keeps the original stack trace after the rollback and logging.
                throw;
            }
        }

        /// <summary>
        /// 删除中转
        /// </summary>
        /// <param name="PKID">PKID</param>
        public void Delete(long PKID)
        {
            TransferDAO dao = new TransferDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // The transfer is loaded by PKID and deleted only if found, so an unknown PKID
                // commits with no change.
                TransferEntity entity = dao.GetById(PKID);
                if (entity != null)
                    dao.Delete(entity);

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
        /// 得到中转数据
        /// </summary>
        /// <param name="PKID">PKID</param>
        /// <returns>中转数据</returns>
        public TransferEntity GetTransfer(long PKID)
        {
            TransferDAO dao = new TransferDAO();
            // Returns the DAO's result for the PKID as it is.
            return dao.GetById(PKID);
        }

        /// <summary>
        /// 根据订单编号，中转地点，时间段 找出所有的出发发货单 同时找出的结果如果再运单转出单中存在相应的数据
        /// 则要去掉，避免重复转单，给用户判断是否还需要中转。
        /// </summary>
        /// <param name="freightBillID">订单编号</param>
        /// <param name="transferAddress">中转地点</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public DataSet FindTransfer(string freightBillID, string transferAddress, DateTime beginDate, DateTime endDate)
        {
            TransferDAO dao = new TransferDAO();
            freightBillID = CleanString.CleanInput(freightBillID, 100);
            // After cleaning, an empty bill number or address becomes null; the two dates are
            // passed unchanged.
            freightBillID = freightBillID.Length <= 0 ? null : freightBillID;
            transferAddress = CleanString.CleanInput(transferAddress, 100);
            transferAddress = transferAddress.Length <= 0 ? null : transferAddress;
            return dao.FindTransfer(freightBillID, transferAddress, beginDate, endDate);
        }

        /// <summary>
        /// 根据传入的地点找出来该地点 作为运输终点的所有的运费保险单
        /// </summary>
        /// <param name="terminus">传入的地点</param>
        /// <returns>满足条件的运费保险单</returns>
        public DataSet FindNewTransfer(int terminus)
        {
            TransferDAO dao = new TransferDAO();
            // The terminus is an int key passed straight to the DAO, so it is not cleaned.
            return dao.FindNewTransfer(terminus);
        }
    }
}
