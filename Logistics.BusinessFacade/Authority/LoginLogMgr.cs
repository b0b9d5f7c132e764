/*
 * Records login log entries and queries login history. Save wraps an insert-or-update in a
 * transaction on the shared NHHelper session, and on failure it rolls back, logs and rethrows.
 * GetHistory runs the two name filters through CleanString.CleanInput and the date bounds through
 * DateTimeHelper before handing them to LoginLogDAO.
 */
using System;
using Logistics.DAL.Authority;
using Logistics.Model.Authority;
using Logistics.DAL;
using log4net;
using log4net.Config;
using System.Data;
using Logistics.Utility;

namespace Logistics.BusinessFacade.Authority
{
    public class LoginLogMgr
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(LoginLogMgr));

        public void Save(LoginLogEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                LoginLogDAO dao = new LoginLogDAO();
                // An Id of 0 marks an entity that has never been persisted, so it is inserted; any
                // other Id, such as 42, updates the existing row.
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


        public DataSet GetHistory(string cityId, string personName, string loginUserName, DateTime startDateTime, DateTime endDateTime)
        {
            LoginLogDAO dao = new LoginLogDAO();
            personName = CleanString.CleanInput(personName, 100);
            loginUserName = CleanString.CleanInput(loginUserName, 100);

            // cityId goes to the DAO unchanged; only the two name filters are cleaned.
            startDateTime = DateTimeHelper.GetMinTime(startDateTime);
            endDateTime = DateTimeHelper.GetMaxTime(endDateTime);
            
           
            return dao.GetHistory(cityId,personName,loginUserName,startDateTime,endDateTime);
        }
    }
}
