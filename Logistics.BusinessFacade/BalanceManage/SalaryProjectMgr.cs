/*
 * Keeps salary project records through SalaryProjectDAO, running every write inside a transaction
 * on the shared NHHelper.Instance. Save, Delete and UpdateFormula each begin a transaction, make
 * their DAO calls and commit. On any exception they roll back, log through log4net and rethrow, so
 * callers still get the original exception. GetById and GetAll open no transaction, and Find adds
 * only logging.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;
using NHibernate.Criterion;
using Logistics.Utility;
using Logistics.DAL;
using Logistics.DAL.BalanceManage;
using Logistics.Model.BalanceManage;
using log4net; //操作日志必须引用 命名空间

namespace Logistics.BusinessFacade.BalanceManage
{
    public class SalaryProjectMgr
    {
        /// <summary>
        /// One logger per manager instance, named after this type; every catch block writes the
        /// exception here before rethrowing.
        /// </summary>
        private ILog log = log4net.LogManager.GetLogger(typeof(SalaryProjectMgr));

        public void Save(ArrayList list)
        {
            try
            {
                SalaryProjectDAO dao = new SalaryProjectDAO() ;
                NHHelper.Instance.BeginTransaction();
                foreach (object obj in list)
                {
                    (obj as SalaryProjectEntity).DateState = true ;
                    // An Id of 0 marks an unsaved entity and sends it to Save; any other Id is
                    // treated as an existing row and updated.
                    if ((obj as SalaryProjectEntity).Id == 0)
                        dao.Save(obj as SalaryProjectEntity);
                    else
                        dao.Update(obj as SalaryProjectEntity);
                }
                // The commit comes after the loop, so the whole list is stored as one unit: if the
                // third of five items fails, the first two are rolled back as well.
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);

                throw;
            }
        }

        public void Delete(long PKID)
        {
            try
            {
                SalaryProjectDAO dao = new SalaryProjectDAO();
                NHHelper.Instance.BeginTransaction();
                // An unknown key returns null here, so nothing is deleted and the empty
                // transaction still commits without an error.
                SalaryProjectEntity entity = dao.GetById(PKID);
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

        public SalaryProjectEntity GetById(long PKID)
        {
            SalaryProjectDAO dao = new SalaryProjectDAO();
            return dao.GetById(PKID);
        }

        public IList<SalaryProjectEntity> Find()
        {
            SalaryProjectDAO dao = new SalaryProjectDAO();
            IList<SalaryProjectEntity> list = new List<SalaryProjectEntity>();
            try
            {
                // The empty list created above is only a placeholder; on success it is replaced by
                // the DAO result, and on failure the method throws instead of returning it.
                list = dao.Find();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
            return list;
        }

        public void UpdateFormula(long PKID,string formula)
        {
            try
            {
                SalaryProjectDAO dao = new SalaryProjectDAO();
                NHHelper.Instance.BeginTransaction();
                // Only Formula is changed on the stored entity. A key with no record is skipped
                // silently and the transaction commits.
                SalaryProjectEntity entity = dao.GetById(PKID);
                if (entity != null)
                {
                    entity.Formula = formula;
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

        public DataSet GetAll()
        {
            SalaryProjectDAO dao=new SalaryProjectDAO() ;
            return dao.GetAllDs();
        }
    }
}
