/*
 * Maintains transfer-out outlets per city through TransferDotDAO. Save and Delete wrap their DAO
 * calls in the NHHelper.Instance transaction and roll back and rethrow on failure without logging.
 * Lookups come in two forms: Find returns a DataSet for a city, and FindByCityId returns entities
 * selected by an NHibernate criterion.
 */
using System.Collections.Generic;
using System.Data;
using Logistics.DAL;
using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;
using NHibernate.Criterion;

namespace Logistics.BusinessFacade.InfoManage
{
    public class TransferDotMgr
    {              
        public TransferDotMgr()
        {}

        #region 保存转出网点
        #region public void Save( TransferDotEntity entity )
        /// <summary>
        /// 保存转出网点
        /// </summary>
        /// <param name="entity">需要保存的实例</param>
        public void Save(TransferDotEntity entity)
        {
            TransferDotDAO transferDotDAO = new TransferDotDAO(); 
            // Only CityName is cleaned before saving.
            entity.CityName = CleanString.CleanInput(entity.CityName, 100);
            try
            {
                NHHelper.Instance.BeginTransaction();
                // An Id of 0 marks a new outlet to insert, and any other value updates the
                // existing one.
                if (entity.Id == 0)
                {
                    transferDotDAO.Save(entity);
                }
                else
                {
                    transferDotDAO.Update(entity);
                }

                NHHelper.Instance.CommitTransaction();
            }
            catch
            {
                NHHelper.Instance.RollbackTransaction();
                throw;
            }
        }
        #endregion
        #endregion

        #region 删除转出网点
        #region public void Delete( long PKID )
        /// <summary>
        /// 删除转出网点
        /// </summary>
        /// <param name="PKID">需要删除的ID</param>
        public void Delete(long PKID)
        {
            TransferDotDAO transferDotDAO = new TransferDotDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                TransferDotEntity entity = transferDotDAO.GetById(PKID);
                // Missing outlets are skipped, and the transaction still commits.
                if (entity != null)
                    transferDotDAO.Delete(entity);
                NHHelper.Instance.CommitTransaction();    
            }
            catch
            {
                NHHelper.Instance.RollbackTransaction();
                throw;
            }
        }
        #endregion
        #endregion

        #region 通过城市ID查询网点信息集
        #region public DataSet Find( long cityPKID )
        /// <summary>
        /// 通过城市ID查询网点信息集
        /// </summary>
        /// <param name="cityPKID">城市ID</param>
        /// <returns>DataSet</returns>
        public DataSet Find(long cityPKID)
        {
            TransferDotDAO transferDotDAO = new TransferDotDAO();
            return transferDotDAO.Find(cityPKID);
        }
        #endregion
        #endregion

        #region 转出网点
        #region public TransferDotEntity GetByPKID( long PKID )
        /// <summary>
        /// 转出网点
        /// </summary>
        /// <param name="PKID">ID</param>
        /// <returns>TransferDotEntity</returns>
        public TransferDotEntity GetByPKID( long PKID )
        {
            TransferDotDAO transferDotDAO = new TransferDotDAO();
            return transferDotDAO.GetById( PKID );
            
        }
        #endregion
        #endregion


        public List<TransferDotEntity> FindByCityId(long PKID)
        {
            TransferDotDAO transferDotDAO = new TransferDotDAO();

            // The criterion names the mapped property "CityPKID" as a string. Renaming that
            // property without changing this text fails only when the query runs.
            return transferDotDAO.GetByCriteria(Expression.Eq("CityPKID", PKID));
        }
    }
}
