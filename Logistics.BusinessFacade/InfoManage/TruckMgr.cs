/*
 * Handles truck records through TruckDAO: insert, modify, delete and several lookups. Insert and
 * Modify first clean the entity's text fields through SqlInjection. Every write runs inside the
 * NHHelper.Instance transaction, which is rolled back on failure, with the error logged and
 * rethrown. Reads use a new DAO with no transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using Logistics.DAL;
using Logistics.Model.InfoManage;
using Logistics.DAL.InfoManage;
using Logistics.SystemFramework;
using log4net;

namespace Logistics.BusinessFacade.InfoManage
{
    /// <summary>
    ///汽车管理的摘要说明。
    /// </summary>
    public class TruckMgr
    {
        /// <summary>
        /// Logger used by the failure paths of the three write methods.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(TruckMgr));
        public TruckMgr()
        { }

        #region 新建一辆汽车
        #region public void Insert( TruckEntity data )
        /// <summary>
        /// 新建一辆汽车
        /// </summary>
        /// <param name="data">汽车实体</param>
        public void Insert(TruckEntity data)
        {
            TruckDAO truckDAO = new TruckDAO();
            // Cleaning happens before the transaction starts, so the entity passed in is changed
            // even if the save then fails.
            SqlInjection(data);
            try
            {
                NHHelper.Instance.BeginTransaction();
                truckDAO.Save(data);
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
        #region SQL注入
        /// <summary>
        /// SQL注入
        /// </summary>
        /// <param name="data">汽车实体</param>
        private void SqlInjection(TruckEntity data)
        {
            // Each field has its own limit: State 20, TruckNo 30, Remark 300 and every other field
            // 100.
            data.State = CleanString.CleanInput(data.State, 20);
            data.TruckNo = CleanString.CleanInput(data.TruckNo, 30);
            data.CarType = CleanString.CleanInput(data.CarType, 100);
            data.Length = CleanString.CleanInput(data.Length, 100);
            data.Unit = CleanString.CleanInput(data.Unit, 100);
            data.UnitTel = CleanString.CleanInput(data.UnitTel, 100);
            data.DrivingLicence = CleanString.CleanInput(data.DrivingLicence, 100);
            data.RunningLicence = CleanString.CleanInput(data.RunningLicence, 100);
            data.WorkingLicence = CleanString.CleanInput(data.WorkingLicence, 100);
            data.SafetyLicence = CleanString.CleanInput(data.SafetyLicence, 100);
            data.Width = CleanString.CleanInput(data.Width, 100);
            data.Height = CleanString.CleanInput(data.Height, 100);
            data.Stand = CleanString.CleanInput(data.Stand, 100);
            data.Engine = CleanString.CleanInput(data.Engine, 100);
            data.Remark = CleanString.CleanInput(data.Remark, 300);
        }
        #endregion
        #endregion

        #region 修改一辆汽车
        #region public void Modify( int PKID, TruckEntity data )
        /// <summary>
        /// 修改一辆汽车
        /// </summary>
        /// <param name="PKID">PKID</param>
        /// <param name="data">汽车实体</param>
        public void Modify(int PKID, TruckEntity data)
        {
            TruckDAO truckDAO = new TruckDAO();
            SqlInjection(data);
            // The PKID argument overwrites any key already on data, so the argument decides which
            // row Update changes.
            data.PKID = PKID;
            try
            {
                NHHelper.Instance.BeginTransaction();
                truckDAO.Update(data);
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

        #region 从数据库中彻底删除某车辆信息
        #region public bool Delete(int PKID)
        /// <summary>
        /// 从数据库中彻底删除某车辆信息
        /// </summary>
        /// <param name="PKID">PKID</param>
        public bool Delete(int PKID)
        {
            TruckDAO truckDAO = new TruckDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // Deletes by key directly, without first loading the entity as the other managers
                // do.
                truckDAO.Delete(PKID);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            // This line is reached only when the delete commits. Failures are rethrown, so false
            // is never returned.
            return true;
        }
        #endregion
        #endregion

        #region 获取所有汽车的车牌
        #region public DataSet AllTruckName()
        /// <summary>
        /// 获取所有汽车的车牌
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet AllTruckName()
        {
            TruckDAO truckDAO = new TruckDAO();
            return truckDAO.AllTruckName();
        }
        #endregion
        #endregion

        #region 按汽车登记册号查询汽车
        #region public DataSet Find( string truckNO )
        /// <summary>
        /// 按汽车登记册号查询汽车
        /// </summary>
        /// <param name="truckNO">登记册号</param>
        /// <returns>DataSet</returns>
        public DataSet Find(string truckNO)
        {
            TruckDAO truckDAO = new TruckDAO();
            // The plate filter is cleaned, but an empty value stays an empty string.
            truckNO = CleanString.CleanInput(truckNO, 100);
            return truckDAO.Find(truckNO);
        }
        #endregion
        #endregion         

        #region 车牌是否存在
        #region ExistTruckID
        /// <summary>
        /// 车牌是否存在
        /// </summary>
        /// <param name="TruckId"></param>
        /// <returns></returns>
        public bool ExistTruckID( string TruckId)
        {
            TruckDAO truckDAO = new TruckDAO();
            // The plate is passed to the DAO without cleaning.
            return truckDAO.ExistTruckID( TruckId);
        }
        #endregion
        #endregion

        #region 根据车辆id获取车辆信息
        /// <summary>
        /// 根据车辆id获取车辆信息
        /// </summary>
        public TruckEntity FindById(long pkid)
        {
            TruckDAO truckDAO = new TruckDAO();

            // Takes a long key, while Modify and Delete take an int.
            return truckDAO.GetById(pkid);
        }
        #endregion

        /// <summary>
        /// 获取所有车辆信息
        /// </summary>

        public IList<TruckEntity> FindAll()
        {
            TruckDAO truckDAO = new TruckDAO();

            // Returns every truck entity from the DAO in one call, without filtering.
            return truckDAO.GetAll();
        }
    }
}
