/*
 * Business operations for driver salary percent records, each making a new DriverSalaryPercentDAO
 * and passing the work to it. Delete and Save run inside a transaction on the shared
 * NHHelper.Instance: they begin, do the work, then commit, and on any exception they roll back,
 * log and rethrow, with the session closed in finally either way. Find, List and GetById call the
 * DAO directly, opening no transaction and closing no session.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using log4net;

using Logistics.DAL;
using Logistics.DAL.Drivers;
using Logistics.Model;
using Logistics.Model.Drivers;
 

namespace Logistics.BusinessFacade.Drivers
{
    public class DriverSalaryPercentMgr
    {
        /// <summary>
        /// Logger used by the catch blocks of Delete and Save.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(DriverSalaryPercentMgr));

        /// <summary>
        /// 按更新主键删除对像
        /// </summary>
        /// <param name="PKID"></param>
        public void Delete(long PKID)
        {
            DriverSalaryPercentDAO dao = new DriverSalaryPercentDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // The DAO deletes by an entity that carries only the key, so no load is needed
                // first.
                DriverSalaryPercentEntity toDel = new DriverSalaryPercentEntity();
                toDel.Id= PKID;
                dao.Delete(toDel);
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
                NHHelper.Instance.CloseSession();
            }
        }

        public void Save(ArrayList list)
        {
            DriverSalaryPercentDAO dao = new DriverSalaryPercentDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // All items share one transaction, so a failure on any item rolls back the whole
                // batch.
                foreach (object obj in list)
                {
                    // An item that is not this entity type becomes null here, and the next line
                    // then throws, rolling back the batch.
                    DriverSalaryPercentEntity mod = obj as DriverSalaryPercentEntity;
                    SqlInjection(mod);
                    // Id 0 marks a record not yet stored, so it is inserted; any other Id updates
                    // the existing row.
                    if (mod.Id == 0)//new
                    {
                        dao.Save(mod);
                    }
                    else //modify
                    {
                        dao.Update(mod);
                    }
                }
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
                NHHelper.Instance.CloseSession();
            }
          
        }

        /// <summary>
        /// Passes Name and Remark through CleanString.CleanInput with limits of 100 and 200 before
        /// they are persisted.
        /// </summary>
        private void SqlInjection(DriverSalaryPercentEntity data)
        {
            data.Name = CleanString.CleanInput(data.Name, 100);
            data.Remark = CleanString.CleanInput(data.Remark, 200);
        }

        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public DataSet Find()
        {
            DriverSalaryPercentDAO dao = new DriverSalaryPercentDAO();
            return dao.Find();
        }

        public IList<DriverSalaryPercentEntity> List()
        {
            DriverSalaryPercentDAO dao = new DriverSalaryPercentDAO();
            return dao.GetAll();
        }


        public DriverSalaryPercentEntity GetById(long PKID)
        {
            DriverSalaryPercentDAO dao = new DriverSalaryPercentDAO();
            return dao.GetById(PKID);
        }
        
    }
}
