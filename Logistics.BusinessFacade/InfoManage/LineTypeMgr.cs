/*
 * Manages 线路类型 records through LineTypeDAO. Delete is logical: it loads the row and updates its
 * DataState to 作废 rather than removing it. Save sets DataState to 正常 on every insert or update, so
 * saving a voided entity restores it. Both writes share one pattern on NHHelper.Instance: begin,
 * write, then commit, or else roll back, log and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using log4net;
using Logistics.DAL;
using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;

namespace Logistics.BusinessFacade.InfoManage
{
    /// <summary>
    /// 线路类型
    /// </summary>
    public class LineTypeMgr
    {
        /// <summary>
        /// Logger used by both write methods to record the exception before it is rethrown.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(LineTypeMgr));

        /// <summary>
        /// 查找所有线路类型
        /// </summary>
        /// <returns></returns>
        public DataSet Find()
        {
            LineTypeDAO dao = new LineTypeDAO();
            return dao.Find();
        }

        /// <summary>
        /// 查对否存在已有的线路类型（实际是按照重复的命名查询）
        /// </summary>
        /// <param name="name">线路类型名称</param>
        /// <returns></returns>
        public bool ExistLineType(string name)
        {
            LineTypeDAO dao = new LineTypeDAO();
            return dao.ExistLineType(name);
        }

        /// <summary>
        /// 逻辑删除一条线路类型数据
        /// </summary>
        /// <param name="PKID">线路类型主键编号</param>
        public void Delete(int PKID)
        {
            try
            {
                LineTypeDAO dao = new LineTypeDAO();
                NHHelper.Instance.BeginTransaction();
                // A missing PKID leaves nothing to update, and the transaction commits with no
                // change.
                LineTypeEntity data = dao.GetById(PKID);
                if (data != null)
                {
                    //逻辑删除单项
                    data.DataState = "作废";
                    dao.Update(data);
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

        /// <summary>
        /// 获取线路类型byid
        /// </summary>
        /// <param name="PKID">线路类型主键编号</param>
        /// <returns></returns>
        public LineTypeEntity GetById(int PKID)
        {
            LineTypeDAO dao = new LineTypeDAO();
            return dao.GetById(PKID);
        }

        /// <summary>
        /// 保存线路类型数据
        /// </summary>
        /// <param name="entity">线路类型数据</param>
        public void Save(LineTypeEntity entity)
        {
            try
            {
                LineTypeDAO dao = new LineTypeDAO();
                NHHelper.Instance.BeginTransaction();
                // The state is forced before the insert/update choice, so whatever DataState the
                // caller set is overwritten. For example, an entity passed in with 作废 is stored as
                // 正常.
                entity.DataState = "正常";
                // This entity is keyed by Id rather than PKID: 0 means a new row, and any other
                // value updates the existing one.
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

        /// <summary>
        /// 加载所有线路类型
        /// </summary>
        /// <returns></returns>
        public IList<LineTypeEntity> List()
        { 
            LineTypeDAO dao = new LineTypeDAO();
            // Returns whatever GetAll yields; this method applies no DataState filter, so voided
            // rows are not excluded here.
            return dao.GetAll();
        }
    }
}
