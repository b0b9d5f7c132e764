/*
 * Deletes a user group together with its user links and function links, and lists all groups.
 * Delete(int) looks the group up through the inherited GetById, clears both link tables with SQL
 * keyed on the group's PKID, and then removes the group row through the inherited Delete(entity).
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.Authority;

namespace Logistics.DAL.Authority
{
    /// <summary>
    /// 用户组（U_用户组表）的数据访问
    /// </summary>
    public class GroupDAO : NHDAO<GroupEntity, int>
    {
        private const string SQL_DELETE_GROUP_USERS = "DELETE FROM U_用户与组表 WHERE 组PKID=@groupPKID";
        private const string SQL_DELETE_GROUP_FUNCTIONS = "DELETE FROM U_功能与组表 WHERE 组PKID=@groupPKID";
        private const string SQL_SELECT_GROUPS = "SELECT PKID,组名称,描述 FROM U_用户组表 ORDER BY PKID";

        /// <summary>
        /// 删除用户组，连同它与用户、与功能的关系（在调用方的事务中）
        /// </summary>
        /// <param name="PKID">用户组主键</param>
        public void Delete(int PKID)
        {
            GroupEntity entity = GetById(PKID);
            // An unknown PKID returns here before any SQL runs, so link rows are deleted only for
            // a group that exists.
            if (entity == null)
            {
                return;
            }
            // The link rows go first and the group row is removed last, so no link row is left
            // naming a group that is gone.
            SqlParameter[] userParms = { new SqlParameter("@groupPKID", SqlDbType.Int) };
            userParms[0].Value = PKID;
            OleDbHelper.ExecuteNonQuery(CommandType.Text, SQL_DELETE_GROUP_USERS, userParms);
            SqlParameter[] functionParms = { new SqlParameter("@groupPKID", SqlDbType.Int) };
            functionParms[0].Value = PKID;
            OleDbHelper.ExecuteNonQuery(CommandType.Text, SQL_DELETE_GROUP_FUNCTIONS, functionParms);
            Delete(entity);
        }

        /// <summary>
        /// 所有用户组
        /// </summary>
        public DataSet GetUserGroup()
        {
            return OleDbHelper.ExecuteDataset(CommandType.Text, SQL_SELECT_GROUPS);
        }
    }
}
