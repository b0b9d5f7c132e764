/*
 * Reads and writes the settings record returned by GlobalSetDAO's parameterless GetEntity. Each
 * save method runs inside an NHHelper.Instance transaction. It reads the stored record, copies
 * only its own group of fields onto it and updates it. If nothing is stored yet, it saves the
 * passed entity whole. Any exception causes a rollback, is logged and is rethrown.
 */
using System;
using Logistics.DAL.Authority;
using Logistics.DAL;
using Logistics.Model.Authority;
using log4net;

namespace Logistics.BusinessFacade.Authority
{
    public class GlobalSetMgr
    {   
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(GlobalSetMgr));  


        /// <summary>
        /// Reads outside any transaction and returns what the DAO gives. The result may be null,
        /// which the save methods check for.
        /// </summary>
        public GlobalSetEntity GetEntity()
        {
            GlobalSetDAO dao = new GlobalSetDAO();
            return dao.GetEntity();
        }

        public void SaveGlobalSet(GlobalSetEntity entity)
        {
            GlobalSetDAO dao = new GlobalSetDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // The read happens after BeginTransaction, so the lookup and the following Update
                // or Save fall between the same Begin and Commit calls.
                GlobalSetEntity oldEntity = dao.GetEntity();
                if (oldEntity != null)
                {
                    // Only these ten fields are copied, so the driver salary formulas written by
                    // Save keep their stored values. For example, an entity whose
                    // DriverSalaryFomula is empty does not clear the stored formula here.
                    oldEntity.FBCodeGenStyle = entity.FBCodeGenStyle;
                    oldEntity.FBCodeGenStyleWhenAppend = entity.FBCodeGenStyleWhenAppend;
                    oldEntity.NewPageAfterGroup = entity.NewPageAfterGroup;
                    oldEntity.PrintFBCodeWhenAppend = entity.PrintFBCodeWhenAppend;
                    oldEntity.SupportAgent = entity.SupportAgent;
                    oldEntity.SendMsgConsignCustomer_Lr = entity.SendMsgConsignCustomer_Lr;
                    oldEntity.SendMsgInceptCustomer_Lr = entity.SendMsgInceptCustomer_Lr;
                    oldEntity.PrintPactCover_Lr = entity.PrintPactCover_Lr;
                    oldEntity.PactStyle = entity.PactStyle;
                    oldEntity.ShowPactGroupFooter1 = entity.ShowPactGroupFooter1;
                    dao.Update(oldEntity);
                }
                else
                {
                    // With no stored record, the whole passed entity is saved, so every field it
                    // carries is written, not just the ten above.
                    dao.Save(entity);
                }

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                // The bare throw rethrows the same exception with its stack trace, after rollback
                // and logging.
                throw;
            }
        }

        public void Save(GlobalSetEntity entity)
        {
            GlobalSetDAO dao = new GlobalSetDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                GlobalSetEntity oldEntity = dao.GetEntity();
                if (oldEntity != null)
                {
                    // This is the counterpart of SaveGlobalSet: only the two driver salary formula
                    // fields change, and the ten fields copied there keep their stored values.
                    oldEntity.DriverSalaryFomula = entity.DriverSalaryFomula;
                    oldEntity.DriverSalaryFomulaBehind = entity.DriverSalaryFomulaBehind;
                    dao.Update(oldEntity);
                }
                else
                {
                    dao.Save(entity);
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
    }
}
