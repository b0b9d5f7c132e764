/*
 * Saves, deletes, fetches and searches records through PersonJieKuanDAO. Save and Delete each run
 * inside a transaction on the shared NHHelper.Instance and roll back, log and rethrow on any
 * exception. Reads go straight to the DAO.
 */
using System;

using Logistics.DAL;
using Logistics.DAL.BalanceManage;
using Logistics.Model.BalanceManage;

namespace Logistics.BusinessFacade.BalanceManage
{
    public class PersonJieKuanMgr
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(PersonJieKuanMgr));

        #region PersonJieKuanMgr方法

        public void Save(PersonJieKuanEntity entity)
        {
            try
            {
                PersonJieKuanDAO dao = new PersonJieKuanDAO();
                NHHelper.Instance.BeginTransaction();
                // An Id of 0 marks a record that has not been stored yet, so it is inserted; any
                // other Id updates the existing row.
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
            catch (Exception e)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(e);
                throw;
            }
        }

        public void Delete(long PKID)
        {
            try
            {
                PersonJieKuanDAO dao = new PersonJieKuanDAO();
                PersonJieKuanEntity entity = new PersonJieKuanEntity();
                NHHelper.Instance.BeginTransaction();

                // The record is loaded by key inside the transaction and then deleted, so the load
                // and the delete commit or roll back together.
                entity = dao.GetById(PKID);
                dao.Delete(entity);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception e)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(e);
                throw;
            }
        }

        public PersonJieKuanEntity GetById(long PKID)
        {
            PersonJieKuanDAO dao = new PersonJieKuanDAO();

            return dao.GetById(PKID);
        }

        public System.Data.DataSet FindHistroy(System.DateTime startDate, System.DateTime endDate, string personName)
        {
            // The name goes through CleanInput with 12 as its second argument, and the dates go
            // through DateTimeHelper.GetMinTime and GetMaxTime, before the DAO query runs.
            personName = CleanString.CleanInput(personName, 12);

            startDate = Utility.DateTimeHelper.GetMinTime(startDate);
            endDate = Utility.DateTimeHelper.GetMaxTime(endDate);

            PersonJieKuanDAO dao = new PersonJieKuanDAO();

            return dao.FindHistroy(startDate, endDate, personName);
        }

        #endregion
    }
}
