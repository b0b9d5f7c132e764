/*
 * Manages department records through DepartmentDAO. Insert and Modify fix DataState to the '正常'
 * (normal) value, clean the text fields, and save or update inside a transaction on the shared
 * NHHelper session. Delete removes the row by Id. Each write rolls back, logs and rethrows on
 * failure. The read methods go straight to the DAO without a transaction.
 */
using System;
using NHibernate;
using NHibernate.Criterion;
using Logistics.DAL;
using Logistics.DAL.InfoManage;
using Logistics.Model;
using Logistics.Model.InfoManage;
using System.Data;
using log4net;
using log4net.Config;
using System.IO;
namespace Logistics.BusinessFacade.InfoManage
{
    public class DepartmentMgr
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DepartmentMgr));

        private void SqlInjection(DepartmentEntity entity)
        {
            entity.Name = CleanString.CleanInput(entity.Name, 20);
            entity.Remark = CleanString.CleanInput(entity.Remark, 100);
            entity.DataState = CleanString.CleanInput(entity.DataState, 100);
        }

        public bool Insert(DepartmentEntity entity)
        {
            // Every Insert call reloads the log4net configuration from a fixed file before doing
            // any work; the other methods use whatever configuration is already loaded.
            XmlConfigurator.Configure(new System.IO.FileInfo("D:\\Logistics2008\\WebUI\\Web.config"));
            try
            {
                NHHelper.Instance.BeginTransaction();
                DepartmentDAO dao = new DepartmentDAO();
                // DataState is set before SqlInjection here, so the fixed value is cleaned too;
                // Modify does the reverse and sets it after cleaning.
                entity.DataState = "正常";
                SqlInjection(entity);
                dao.Save(entity);
                NHHelper.Instance.CommitTransaction();
                
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            // Reached only after a successful commit; failures rethrow, so the result is always
            // true.
            return true;
        }


        public bool Modify(DepartmentEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                DepartmentDAO dao = new DepartmentDAO();
                SqlInjection(entity);
                entity.DataState = "正常";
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

        public void Delete(DepartmentEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                DepartmentDAO dao = new DepartmentDAO();
                // Only the Id goes to the DAO, so the other fields on the passed entity play no
                // part in the delete.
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
        public DataSet Find()
        {
            DepartmentDAO dao = new DepartmentDAO();
            return dao.Find();
        }
        /// <summary>
        /// The name is passed to the DAO without cleaning.
        /// </summary>
        public bool ExistDepartmentName(string name)
        {
            DepartmentDAO dao = new DepartmentDAO();
            return dao.ExistDepartmentName(name);
        }
        public int GetDepartmentID(string DepartmentName)
        {
            DepartmentDAO dao = new DepartmentDAO();
            return dao.GetDepartmentID(DepartmentName);
        }
        public DepartmentEntity GetByPKID(long PKID)
        {
            DepartmentDAO dao = new DepartmentDAO();
            return dao.GetById(PKID);
        }

    }



}
