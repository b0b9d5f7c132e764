/*
 * Saves, deletes and reads delivery fee-rate records through LuoDiFeeRateSetDAO. Writes run inside
 * the NHHelper.Instance transaction: it is begun, the DAO calls are made, and then it is
 * committed. On any exception it is instead rolled back, and the error is logged and rethrown.
 * Reads go straight to a new DAO without a transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Logistics.DAL.BalanceManage;
using Logistics.Model.BalanceManage;
using log4net;

namespace Logistics.BusinessFacade.BalanceManage
{
    /// <summary>
    ///落地配送费率设置[2007-12-19]的摘要说明。
    /// </summary>
    public class LuoDiFeeRateSetMgr
    {
        /// <summary>
        /// Per-instance log4net logger, used only by the error paths of the write methods.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(LuoDiFeeRateSetMgr));
        
        public LuoDiFeeRateSetMgr()
        { }

        #region 保存落地配送费率设置
        /// <summary>
        /// 保存落地配送费率设置
        /// </summary>
        /// <param name="list">需要保存的费率集合</param>
        public void Save(ArrayList list)
        {
            try
            {
                LuoDiFeeRateSetDAO luoDiFeeRateSetDAO = new LuoDiFeeRateSetDAO();
                Logistics.DAL.NHHelper.Instance.BeginTransaction();

                // The whole list is saved in one transaction. An Id of 0 marks a new record to
                // insert, and any other Id marks an update. An element that is not a
                // LuoDiFeeRateSetEntity throws InvalidCastException here, which rolls back the
                // whole transaction. An empty list commits nothing.
                foreach (LuoDiFeeRateSetEntity luoDiFeeRateSetData in list)
                {
                    if (luoDiFeeRateSetData.Id == 0)
                    {
                        luoDiFeeRateSetDAO.Save(luoDiFeeRateSetData);
                    }
                    else
                    {
                        luoDiFeeRateSetDAO.Update(luoDiFeeRateSetData);
                    }
                }

                Logistics.DAL.NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                Logistics.DAL.NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }

        }
        #endregion

        #region 删除落地配送费率设置
        /// <summary>
        /// 删除落地配送费率设置
        /// </summary>
        /// <param name="PKID">ID</param>
        public void Delete(string PKID)
        {
            long id = 0;
            // A key that does not parse as a long makes the call return silently, before any
            // transaction is opened.
            if( !long.TryParse( PKID, out id ) )
                return;

            try
            {
                LuoDiFeeRateSetDAO luoDiFeeRateSetDAO = new LuoDiFeeRateSetDAO();
                Logistics.DAL.NHHelper.Instance.BeginTransaction();

                LuoDiFeeRateSetEntity luoDiFeeRateSetData = luoDiFeeRateSetDAO.GetById( id );
                // A key with no matching record still commits, so deleting a missing rate is not
                // an error.
                if (luoDiFeeRateSetData != null)
                {
                    luoDiFeeRateSetDAO.Delete(luoDiFeeRateSetData);
                }

                Logistics.DAL.NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                Logistics.DAL.NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }
        #endregion

        #region 获取所有的落地配送费率数据
        /// <summary>
        /// 获取所有的落地配送费率数据
        /// </summary>
        /// <returns>所有的落地配送费率List</returns>
        public List<LuoDiFeeRateSetEntity> GetAll()
        {
            LuoDiFeeRateSetDAO luoDiFeeRateSetDAO = new LuoDiFeeRateSetDAO();
            return luoDiFeeRateSetDAO.GetAll();
        
        }
        #endregion

        #region 通过城市ID查询费率实体
        /// <summary>
        /// 通过城市ID查询费率实体
        /// </summary>
        /// <returns>费率实体</returns>    
        public LuoDiFeeRateSetEntity GetEntityByCities(long consignCityID,long InceptCityID,long feeGetCityID)
        {
            LuoDiFeeRateSetDAO luoDiFeeRateSetDAO = new LuoDiFeeRateSetDAO();
            // The three city keys are passed to the DAO unchanged, without cleaning or a
            // transaction.
            return luoDiFeeRateSetDAO.GetEntityByCities(consignCityID,InceptCityID,feeGetCityID);
        }
        #endregion
        
    }
}
