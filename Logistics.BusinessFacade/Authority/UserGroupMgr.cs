/*
 * Passes group assignment, group lookup and page permission checks straight through to a new
 * UserGroupDAO on each call. There is no transaction, cleaning or logging here, so results and
 * exceptions come from the DAO as they are.
 */
using Logistics.Model.Authority;
using Logistics.DAL.Authority;
using NHibernate.Criterion;
using Logistics.Model;
using Logistics.DAL;
using System.Collections;
using System.Data;

namespace Logistics.BusinessFacade.Authority
{
    public class UserGroupMgr
    {
        public bool Insert(int userPKID, ArrayList groupIds)
        {
            UserGroupDAO dao = new UserGroupDAO();
            return dao.Insert(userPKID, groupIds);
        }

        public DataSet GetUserGroup(int userId)
        {
            UserGroupDAO dao = new UserGroupDAO();
            return dao.GetUserGroup(userId);
        }

        public bool CheckResult(string userId, string pageName)
        {
            UserGroupDAO dao = new UserGroupDAO();
            return dao.CheckResult(userId,pageName);
        }
    }
}
