/*
 * Reads and writes PactLuoDiFeeEntity rows that belong to a contract, through PactLuoDiFeeDAO.
 * Delete and Save each run in one transaction on the shared NHHelper.Instance session and roll
 * back, log and rethrow on failure. Both, like AutoGenLuoDiFee, close the session in finally
 * whether or not they succeed. AutoGenLuoDiFee returns generated fee rows with their Ids cleared,
 * so handing them to Save inserts them as new rows.
 */
using System;
using System.Collections.Generic;
using Logistics.DAL.TakeManage;
using Logistics.DAL;
using System.Data;
using Logistics.Model.TakeManage;
using System.Collections;

namespace Logistics.BusinessFacade.TakeManage
{
    /// <summary>
    /// 合同落地配提货费Mgr
    /// </summary>
    public class PactLuoDiFeeMgr
    {
       

        /// <summary>
        /// 根据合同PKID获取落地配收费/按返货费明细
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public List<PactLuoDiFeeEntity> GetEntitysByPactPKID(long PKID)
        {
            PactLuoDiFeeDAO dao = new PactLuoDiFeeDAO();

            return dao.GetEntitysByPactPKID(PKID);
        }

       

        /// <summary>
        /// 删除明细
        /// </summary>
        /// <param name="PKID"></param>
        public void Delete(long PKID)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();

                PactLuoDiFeeDAO dao = new PactLuoDiFeeDAO();

                // A PKID with no stored row changes nothing, and the empty transaction still
                // commits.
                PactLuoDiFeeEntity entity = dao.GetById(PKID);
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
            finally
            {
                NHHelper.Instance.CloseSession();
            }
        }

      

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="list"></param>
        public void Save(ArrayList list)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                PactLuoDiFeeDAO dao = new PactLuoDiFeeDAO();

                foreach (Object obj in list)
                {
                    // Items that are not PactLuoDiFeeEntity become null and fail at the Id check,
                    // which rolls back the whole list. Id 0 inserts the row; any other Id updates
                    // it.
                    PactLuoDiFeeEntity entity = obj as PactLuoDiFeeEntity;
                    if (entity.Id == 0)
                    {
                        dao.Save(entity);
                    }
                    else
                    {
                        dao.Update(entity);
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
        /// 根据pactpkid自动生成落地配收费明细
        /// </summary>
        /// <param name="pactPKID"></param>
        /// <returns></returns>
        public IList<PactLuoDiFeeEntity> AutoGenLuoDiFee(long pactPKID)
        {
            PactLuoDiFeeDAO dao = new PactLuoDiFeeDAO();

            IList<PactLuoDiFeeEntity> list = new List<PactLuoDiFeeEntity>();
            try
            {
                list = dao.AutoGenLuoDiFee(pactPKID);
                foreach (PactLuoDiFeeEntity en in list)
                {
                    // Ids are reset to 0 so that Save treats every generated row as new and
                    // inserts it, rather than updating the row it was built from.
                    en.Id = 0;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
            finally
            {
                // The session is closed after generation whether it succeeded or threw.
                NHHelper.Instance.CloseSession();
            }

            return list;
        }

        /// <summary>
        /// Purpose     : 返回合同串PayMent代码描述(回单付，月结)
        /// </summary>
        /// <param name="pactIds"></param>
        /// <returns></returns>
        public DataSet GetLuoDiFeeGroupByPayment(string pactIds)
        {
            PactLuoDiFeeDAO dao = new PactLuoDiFeeDAO();
            // pactIds is passed to the DAO unchanged.
            return dao.GetLuoDiFeeGroupByPayment(pactIds);
        }

        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(PactLuoDiFeeMgr));
    }
}
