/*
 * Two facades over the authority DAOs: ReportMgr reads and saves report entities, and FunctionMgr
 * manages function entries. Writes follow one pattern: begin an NHHelper transaction, insert when
 * the key is 0 or update otherwise, commit, and on any exception roll back, log and rethrow.
 * ReportMgr closes the NHHelper session in finally blocks after GetById and Save, while the
 * FunctionMgr methods leave the session as they find it. FunctionMgr cleans FunctionName and
 * PageName through CleanString before saving, and deletes by loading the entity first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using Logistics.Model;
using Logistics.Model.Authority;
using Logistics.DAL.Authority;
using Logistics.DAL;
using log4net;
using Logistics.SystemFramework;

namespace Logistics.BusinessFacade.Authority
{
    /// <summary>
    /// 报表单Mgr。
    /// </summary>
    public class ReportMgr
    {
        private ILog log = LogManager.GetLogger(typeof(ReportMgr));



        /// <summary>
        /// 获取报表单列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetReports()
        {
            // Returns the DAO's report list DataSet unchanged; GetEmptyReports below does the same
            // for its own query.
            ReportDAO dao = new ReportDAO();
            return dao.GetReports();
        }

        /// <summary>
        /// 获取空纸箱报表
        /// </summary>
        /// <returns></returns>
        public DataSet GetEmptyReports()
        {
            ReportDAO dao = new ReportDAO();
            return dao.GetEmptyReports();
        }


        /// <summary>
        /// 根据PKID获取报表单
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public ReportEntity GetById(int PKID)
        {
            // The finally closes the NHHelper session even when the lookup throws, so the entity
            // reaches the caller after its session has been closed.
            try
            {
                ReportDAO dao = new ReportDAO();
                return dao.GetById(PKID);
            }
            finally
            {
                NHHelper.Instance.CloseSession();
            }
        }

        /// <summary>
        /// 保存实体
        /// </summary>
        /// <param name="entity">报表单</param>
        public void Save(ReportEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                ReportDAO dao = new ReportDAO();


                // Report entities are keyed by Id rather than PKID; Id 0 inserts and any other
                // value updates.
                if (entity.Id == 0)
                    dao.Save(entity);
                else
                    dao.Update(entity);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            finally
            {
                // Runs after the commit and also after rollback and rethrow, so every call to Save
                // ends with the session closed.
                NHHelper.Instance.CloseSession();
            }
        }
    }


}

namespace Logistics.BusinessFacade.Authority
{
	/// <summary>
	/// 功能Mgr。
	/// </summary>
	public class FunctionMgr
	{
        private ILog log = LogManager.GetLogger(typeof(FunctionMgr));

        public void Save(FunctionEntity entity)
        {

            Logistics.DAL.Authority.FunctionDAO dao = new FunctionDAO();
            // Name and page are cleaned with a limit of 100 before the transaction begins, as in
            // GroupMgr.Save.
            entity.FunctionName = CleanString.CleanInput(entity.FunctionName, 100);
            entity.PageName = CleanString.CleanInput(entity.PageName, 100);
            try
            {
                NHHelper.Instance.BeginTransaction();
                if (entity.PKID == 0)
                    dao.Save(entity);
                else
                dao.Update(entity);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        public void Delete(int PKID)
        {

            Logistics.DAL.Authority.FunctionDAO dao = new FunctionDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();

                // Loading first turns a Delete for a PKID with no row into a no-op: the null check
                // skips the delete and the empty transaction is still committed.
                FunctionEntity entity = dao.GetById(PKID);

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
		/// Returns functions as the DAO's DataSet, whereas GetFunctions below returns them as
		/// entities.
		/// </summary>
		public DataSet GetFunction()
		{
            Logistics.DAL.Authority.FunctionDAO dao 
				=new FunctionDAO();
			return dao.GetFunction();
		}

        /// <summary>
        /// Returns every function entity through GetAll.
        /// </summary>
        public IList<FunctionEntity> GetFunctions()
        {
            Logistics.DAL.Authority.FunctionDAO dao
            = new FunctionDAO();
            return dao.GetAll();
        }

        public FunctionEntity GetFunction(int PKID)
        {
            Logistics.DAL.Authority.FunctionDAO dao = new FunctionDAO();
            return dao.GetById(PKID);
        }

        /// <summary>
        /// Looks up a function entity by its path string, which is passed to the DAO without
        /// cleaning.
        /// </summary>
        public FunctionEntity GetEntityByPath(string path)
        {
            FunctionDAO dao = new FunctionDAO();
            return dao.GetEntityByPath(path);
        }
    }
}
