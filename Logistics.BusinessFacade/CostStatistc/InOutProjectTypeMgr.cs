/*
 * Maintains InOutProjectTypeEntity records through InOutProjectDAO. Insert and Modify clean Name
 * and Remark with CleanString.CleanInput, then save or update inside a transaction on the shared
 * NHHelper session. Delete does not remove the row; it reloads the entity and changes its
 * DataState. Each write rolls back, logs and rethrows on error, while the list readers log and
 * rethrow without touching any transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Logistics.DAL.CostStatistc;
using Logistics.Model.CostStatistc;
using Logistics.DAL;
using log4net;

namespace Logistics.BusinessFacade.CostStatistc
{
    public  class InOutProjectTypeMgr
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(InOutProjectTypeMgr));
        public bool Insert(InOutProjectTypeEntity entity)
        {
            try
            {
                // Cleaning runs before the transaction starts, so it changes the caller's entity
                // even when the save later fails.
                SqlInjection(entity);
                NHHelper.Instance.BeginTransaction();
                InOutProjectDAO dao = new InOutProjectDAO();
                dao.Save(entity);
                NHHelper.Instance.CommitTransaction();
            }
            catch(Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            // Reached only after a successful commit; any failure rethrows instead, so callers
            // never see false.
            return true;
        }

        private void SqlInjection(InOutProjectTypeEntity entity)
        {
            entity.Name = CleanString.CleanInput(entity.Name, 20);
            entity.Remark = CleanString.CleanInput(entity.Remark, 200);
        }

        public bool Modify(InOutProjectTypeEntity entity)
        {
            try
            {
                SqlInjection(entity);
                NHHelper.Instance.BeginTransaction();
                InOutProjectDAO dao = new InOutProjectDAO();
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

        public void Delete(InOutProjectTypeEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                InOutProjectDAO dao = new InOutProjectDAO();
                // Reloading by Id gives an instance tracked by the current session, so the
                // DataState change is written when the transaction commits, without an explicit
                // Update. The local variable is replaced, and the caller's entity object is left
                // unchanged.
                entity = dao.GetById(entity.Id);//同一session
                entity.DataState = "作废";
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }
        public IList<InOutProjectTypeEntity> FindEntitis()
        {
            InOutProjectDAO dao = new InOutProjectDAO();
            IList<InOutProjectTypeEntity> entities=null;
            try
            {
                entities=dao.FindAllEntiy();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
            return entities;
        }


        /// <summary>
        /// The IO flag is passed unchanged to FindAllEntiy, and the DAO decides what it selects.
        /// </summary>
        public IList<InOutProjectTypeEntity> List(bool IO)
        {
            InOutProjectDAO dao = new InOutProjectDAO();
            IList<InOutProjectTypeEntity> entities = null;
            try
            {
                entities = dao.FindAllEntiy(IO);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
            return entities;
        }
        /// <summary>
        /// Find and GetByPKID do no logging or exception handling, so DAO errors reach the caller
        /// directly.
        /// </summary>
        public DataTable Find()
        {
            InOutProjectDAO dao = new InOutProjectDAO();
            return dao.FindAll();
        }
        public InOutProjectTypeEntity GetByPKID(long PKID)
        {
            InOutProjectDAO dao = new InOutProjectDAO();
            return dao.GetById(PKID);
        }
    
    }
}
