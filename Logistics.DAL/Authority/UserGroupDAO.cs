/*
 * Stores which groups a user belongs to and checks whether a login may open a page. Insert
 * replaces a user's whole set of group memberships inside an NHHelper transaction. It first
 * deletes the old rows with raw SQL through OleDbHelper, then saves one entity per group id
 * through the inherited Save. GetUserGroup lists every group together with a flag for the given
 * user. CheckResult counts the user-to-function paths for a login ID and a page name.
 */
#region using

using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using Logistics.Model.Authority;
using NHibernate;
using NHibernate.Criterion;

#endregion

namespace Logistics.DAL.Authority
{
	/// <summary>
	/// 用户与组关系的数据访问
	/// </summary>
    public class UserGroupDAO : NHDAO<UserGroupEntity,long>
	{
        private const string SQL_DELETE_USER_GROUP = "DELETE FROM U_用户与组表 WHERE (用户PKID = @userPKID)";
        private const string SQL_SELECT_USER_GROUP = "SELECT U_用户组表.PKID, U_用户组表.组名称, U_用户组表.描述, (select count(PKID) from U_用户与组表 where 用户PKID=@userPKID and 组PKID =U_用户组表.PKID) AS IsCheck FROM U_用户组表";
        /// <summary>
        /// Joins users to groups and groups to functions by login ID and page name, so any count
        /// above zero means at least one of the user's groups grants that page.
        /// </summary>
        private const string SQL_SELECT_CHECK_USER = "SELECT Count(*) FROM (U_用户组表 INNER JOIN (U_用户表 INNER JOIN U_用户与组表 ON U_用户表.PKID = U_用户与组表.用户PKID) ON U_用户组表.PKID = U_用户与组表.组PKID) INNER JOIN (U_功能表 INNER JOIN U_功能与组表 ON U_功能表.PKID = U_功能与组表.功能PKID) ON U_用户组表.PKID = U_功能与组表.组PKID WHERE (((U_用户表.登陆ID)=@userID) AND ((U_功能表.页面名称)=@pageName))";
		private const string GROUP_ID_PARM = "@groupPKID";
		private const string USER_ID_PARM = "@userPKID";
        private const string LOGIN_USER_PARM = "@userID";
        private const string PAGE_NAME_PARM = "@pageName";
        #region Insert 将用户分配至各组
        /// <summary>
        /// Insert 将用户分配至各组
        /// </summary>
        /// <param name="userPKID">证件编号（用户ID）</param>
        /// <param name="groupIds">分配的组ID</param>
        /// <returns>返回更新成功标志</returns>
        public bool Insert(int userPKID, ArrayList groupIds)
        {
            SqlParameter[] parms = new SqlParameter[1];
            parms[0] = new SqlParameter(USER_ID_PARM, SqlDbType.Int);
            parms[0].Value = userPKID;
            try
            {
                NHHelper.Instance.BeginTransaction();
                // The old memberships are deleted first so the saved rows replace them rather than
                // add to them. An empty groupIds list leaves the user in no group at all.
                OleDbHelper.ExecuteNonQuery(CommandType.Text, SQL_DELETE_USER_GROUP, parms);
                // Each element of the ArrayList must be a boxed int, because the foreach casts it
                // to int.
                foreach (int groupId in groupIds)
                {
                    UserGroupEntity entity = new UserGroupEntity();
                    entity.GroupPKID = groupId;
                    entity.UserPKID = userPKID;
                    this.Save(entity);
                }
                NHHelper.Instance.CommitTransaction();
                return true;
            }
            catch (Exception)
            {
                // On any failure the transaction is rolled back and the exception rethrown, so the
                // method either returns true or throws.
                NHHelper.Instance.RollbackTransaction();
                throw;
            }
        }

        public DataSet GetUserGroup(int userPKID)
        {
            SqlParameter[] parms = new SqlParameter[1];
            parms[0] = new SqlParameter(USER_ID_PARM, SqlDbType.Int);
            parms[0].Value = userPKID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, SQL_SELECT_USER_GROUP, parms);
        }

        #endregion
        #region CheckResult 验证用户权限
        /// <summary>
        /// CheckResult 验证用户权限
        /// </summary>
        /// <returns></returns>
        public Boolean CheckResult(String userId, String pageName)
        {
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter(LOGIN_USER_PARM, SqlDbType.VarChar, 100);
            parms[1] = new SqlParameter(PAGE_NAME_PARM, SqlDbType.VarChar, 100);
            parms[0].Value = userId;
            parms[1].Value = pageName;
            int count = System.Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, SQL_SELECT_CHECK_USER, parms));
            // True when at least one joined row matched; false for an unknown login or an unknown
            // page.
            return count > 0 ? true : false;
        }
        #endregion
	}
}
