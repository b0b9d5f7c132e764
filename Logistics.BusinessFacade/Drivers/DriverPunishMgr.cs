/*
 * Saves, deletes, fetches and searches driver punishment records through DriverPunishDAO. Writes
 * run in a transaction on the shared NHHelper.Instance, and any exception is rolled back, logged
 * and rethrown. Reads call the DAO directly.
 */
using System;

using Logistics.DAL;
using Logistics.DAL.Drivers;
using Logistics.Model.Drivers;

namespace Logistics.BusinessFacade.Drivers
{
    public class DriverPunishMgr
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(DriverPunishMgr));


        #region DriverPunishMgr方法

        public void Save(DriverPunishEntity entity)
        {
            try
            {
                DriverPunishDAO dao = new DriverPunishDAO();
                NHHelper.Instance.BeginTransaction();
                // Id 0 means the entity has never been stored, so it is inserted; any other Id is
                // treated as an existing row and updated.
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

        public void Delete(long PKID)
        {
            try
            {
                DriverPunishDAO dao = new DriverPunishDAO();
                NHHelper.Instance.BeginTransaction();
                DriverPunishEntity entity = new DriverPunishEntity();

                // Loading and deleting happen within the same transaction, so both commit or roll
                // back together.
                entity = dao.GetById(PKID);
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

        public DriverPunishEntity GetById(long PKID)
        {
            DriverPunishDAO dao = new DriverPunishDAO();

            return dao.GetById(PKID);
        }

        public System.Data.DataSet FindHistroy(System.DateTime startDate, System.DateTime endDate, string personName)
        {
            DriverPunishDAO dao = new DriverPunishDAO();

            // The name is cleaned with 12 as the second argument, and the dates go through
            // DateTimeHelper.GetMinTime and GetMaxTime, before the DAO's FindHistory is called.
            personName = CleanString.CleanInput(personName, 12);
            startDate = Utility.DateTimeHelper.GetMinTime(startDate);
            endDate = Utility.DateTimeHelper.GetMaxTime(endDate);

            return dao.FindHistory(startDate, endDate, personName);
        }
        #endregion
    }
}
