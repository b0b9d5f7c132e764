/*
 * Links a group to its function list through GroupFunctionDAO. Inserts and reads call the DAO
 * directly. Deletion runs inside a transaction on the shared NHHelper.Instance, and on failure it
 * is rolled back, logged and rethrown.
 */
using System;
using System.Data;
using System.Collections;

using Logistics.DAL;
using Logistics.DAL.Authority;
using Logistics.Model.Authority;

namespace Logistics.BusinessFacade.Authority
{
    public class GroupFunctionMgr
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(GroupFunctionMgr));


        #region GroupFunctionMgr方法
        public bool Insert(int groupPKID, ArrayList functions)
        {
            GroupFunctionDAO groupfunDAO = new GroupFunctionDAO();

            // No transaction is opened here, and the DAO's boolean result is returned unchanged.
            return groupfunDAO.Insert(groupPKID, functions);
        }

        public bool Delete(int groupPKID)
        {
            GroupFunctionDAO groupfunDAO = new GroupFunctionDAO();

            try
            {
                NHHelper.Instance.BeginTransaction();
                groupfunDAO.Delete(groupPKID);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception e)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(e);
                throw;
            }

            // True is returned whenever the delete did not throw; a failure reaches the caller
            // only as the rethrown exception.
            return true;
        }

        public DataSet GetGroupFunction(int groupPKID)
        {
            GroupFunctionDAO groupfunDAO = new GroupFunctionDAO();

            return groupfunDAO.GetGroupFunction(groupPKID);
        }

        #endregion
    }
}
