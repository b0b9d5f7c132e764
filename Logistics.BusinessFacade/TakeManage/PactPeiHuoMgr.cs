/*
 * Reads and writes PactPeiHuoEntity rows through PactPeiHuoDAO. Delete and the batch Save each run
 * inside one NHHelper.Instance transaction, roll back, log and rethrow on failure, and close the
 * session in finally whatever the outcome. FindByPactPKID is a plain DAO read with no transaction.
 */
using System;
using System.Collections.Generic;
using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.Model.TakeManage;
using log4net;
using System.Collections;

namespace Logistics.BusinessFacade.TakeManage
{
    public class PactPeiHuoMgr
    {
        private ILog log = log4net.LogManager.GetLogger(typeof(PactPeiHuoMgr));


        public IList<PactPeiHuoEntity> FindByPactPKID(long pactPKID)
        {
            PactPeiHuoDAO accessor = new PactPeiHuoDAO();
            return accessor.FindByPactPKID(pactPKID);
        }

        public void Delete(long PKID)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                PactPeiHuoDAO accessor = new PactPeiHuoDAO();
                PactPeiHuoEntity entity = accessor.GetById(PKID);
                // A missing key commits with nothing deleted.
                if (entity != null) accessor.Delete(entity);

                NHHelper.Instance.CommitTransaction();
            }
            catch(Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            finally
            {
                // Runs after commit or after rollback and rethrow, so the session is closed on
                // both paths.
                NHHelper.Instance.CloseSession();               
            }
        }


        /// <summary>
        /// 保存操作
        /// </summary>
        public void Save(ArrayList list)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                PactPeiHuoDAO accessor = new PactPeiHuoDAO();
                // Every element is written in one transaction, so a failure on any element rolls
                // back the whole batch. An empty list commits with no writes.
                foreach(object obj in list)
                {
                    // The as cast yields null for an element of any other type. Reading Id then
                    // throws a NullReferenceException, which the catch handles by rolling back.
                    PactPeiHuoEntity entity = obj as PactPeiHuoEntity;
                    // An Id of 0 marks a new entity to insert, and any other value updates it.
                    // This check reads Id, not PKID.
                    if (entity.Id == 0L)
                    {
                        accessor.Save(entity);
                    }
                    else
                    {
                        accessor.Update(entity);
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


    }
}
