/*
 * Saves, deletes and looks up transfer corporations through TransferCorporationDAO. Save cleans
 * the City, Corporation, Phone and Address text, then inserts or updates inside the
 * NHHelper.Instance transaction. Delete loads the record and removes it in the same kind of
 * transaction. Both write paths roll back, log and rethrow on failure, while the two read methods
 * call a new DAO without a transaction.
 */
using System;
using System.Data;
using log4net;

using Logistics.Model.InfoManage;
using Logistics.DAL.InfoManage;
using Logistics.Utility;
using Logistics.DAL;
using Logistics.SystemFramework;

namespace Logistics.BusinessFacade.InfoManage
{
    /// <summary>
    ///营运汽运公司管理的摘要说明。
    /// </summary>
    public class TransferCorporationMgr
    {
        /// <summary>
        /// Logger used only by the failure paths of Save and Delete.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(TransferCorporationMgr));

        #region 保存转运单位
        #region public void Save( TransferCorporationEntity transferCorporationData )
        /// <summary>
        /// 保存转运单位
        /// </summary>
        /// <param name="transferCorporationData">转运单位需要保存的实体</param>
        public void Save(TransferCorporationEntity transferCorporationData)
        {
            TransferCorporationDAO transferCorporationDAO = new TransferCorporationDAO();

            transferCorporationData.City = CleanString.CleanInput(transferCorporationData.City, 100);
            transferCorporationData.Corporation = CleanString.CleanInput(transferCorporationData.Corporation, 100);
            transferCorporationData.Phone = CleanString.CleanInput(transferCorporationData.Phone, 100);
            transferCorporationData.Address = CleanString.CleanInput(transferCorporationData.Address, 100);
            try
            {
                NHHelper.Instance.BeginTransaction();
                // A PKID of 0 means a new record is inserted, and any other value updates the
                // stored one.
                if (transferCorporationData.PKID == 0)
                {
                    transferCorporationDAO.Save(transferCorporationData);
                }
                else
                {
                    transferCorporationDAO.Update(transferCorporationData);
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
        #endregion
        #endregion

        #region 删除转运单位
        #region public void Delete( int PKID )
        /// <summary>
        /// 删除转运单位
        /// </summary>
        /// <param name="PKID">需要删除的ID</param>
        public void Delete(int PKID)
        {
            TransferCorporationDAO transferCorporationDAO = new TransferCorporationDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                TransferCorporationEntity transferCorporationData = transferCorporationDAO.GetById(PKID);
                // A PKID with no record is silently skipped, and the transaction still commits.
                if (transferCorporationData != null)
                    transferCorporationDAO.Delete(transferCorporationData);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }
        #endregion
        #endregion

        #region 获取指定ID的转运单位
        #region public TransferCorporationEntity GetCorporation( int PKID )
        /// <summary>
        /// 获取指定ID的转运单位
        /// </summary>
        /// <param name="PKID">ID</param>
        /// <returns>TransferCorporationEntity</returns>
        public TransferCorporationEntity GetCorporation(int PKID)
        {
            TransferCorporationDAO transferCorporationDAO = new TransferCorporationDAO();
            
            // Returns whatever GetById yields for the key, with no cleaning or transaction.
            return transferCorporationDAO.GetById(PKID);
        }
        #endregion
        #endregion

        #region 查询转运单位
        #region public DataSet FindCorporation( string city, string corporation )
        /// <summary>
        /// 查询转运单位
        /// </summary>
        /// <param name="city">城市</param>
        /// <param name="corporation">转运单位</param>
        /// <returns>DataSet</returns>
        public DataSet FindCorporation(string city, string corporation)
        {
            TransferCorporationDAO transferCorporationDAO = new TransferCorporationDAO();
            // Both filters are cleaned, but empty results stay empty strings rather than becoming
            // null as they do in FindCustomer.
            city = CleanString.CleanInput(city, 100);
            corporation = CleanString.CleanInput(corporation, 100);
            return transferCorporationDAO.FindCorporation(city, corporation);

        }
        #endregion
        #endregion 
    }
}
