/*
 * Handles city records through CityDAO. Insert, Modify and Delete each make one DAO call inside an
 * NHHelper.Instance transaction, rolling back, logging and rethrowing on failure. Insert and
 * Modify return true on success and throw otherwise. Lookups by key or name, the duplicate-name
 * check and the listings go straight to the DAO. Unlike several other managers here, no field
 * passes through CleanString.
 */
using System;
using System.Data;
using log4net ;
using Logistics.Utility;
using Logistics.DAL;
using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;
using System.Collections.Generic;

namespace Logistics.BusinessFacade.InfoManage
{
    public class CityMgr
    {
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(CityMgr));
        /// <summary>
        /// 新增
        /// </summary>
        public bool Insert(CityEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                CityDAO dao = new CityDAO();
                // The entity is saved as given, with no duplicate-name check; callers use
                // ExistCityName first if they need one.
                dao.Save(entity);
                
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            return true;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public bool Modify(CityEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                CityDAO dao = new CityDAO();

                dao.Update(entity);
                
               
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            return true;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(CityEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();

                CityDAO dao = new CityDAO();
                // Only entity.Id is used, so any other fields on the passed entity do not matter.
                dao.Delete(entity.Id);
                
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
        /// 查找
        /// </summary>
        public DataSet Find()
        {
            CityDAO dao = new CityDAO();
            return dao.Find();
        }

        /// <summary>
        /// 按主键获取
        /// </summary>
        public CityEntity GetByPKID(long PKID)
        {
            CityDAO dao = new CityDAO();
            return dao.GetById(PKID);
        }

        /// <summary>
        /// 按城市名称获取
        /// </summary>
        public int GetCityID(string CityName)
        {
            CityDAO dao=new CityDAO();
            // The name is passed to the DAO as given, without cleaning.
            return dao.GetCityID(CityName);
        }

        /// <summary>
        /// 判断是否存在重复的名称
        /// </summary>
        public bool ExistCityName(string name)
        { 
            CityDAO dao=new CityDAO();
            return dao.ExistCityName(name);
        }

        /// <summary>
        /// Returns entities from GetAll, whereas Find returns the DAO's DataSet form.
        /// </summary>
        public IList<CityEntity> List()
        {
            CityDAO dao = new CityDAO();
            return dao.GetAll();
        }
    }
}
