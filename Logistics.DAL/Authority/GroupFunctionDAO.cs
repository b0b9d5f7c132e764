/*
 * Stores and reads which functions a user group holds. Insert replaces the group's whole function
 * set: inside an NHHelper transaction it calls Delete to clear the group's rows, then saves one
 * GroupFunctionEntity per function key. GetGroupFunction returns every function row with a
 * per-group IsCheck count, ordered by ParentPKID, ListOrder and PKID, so functions that share a
 * parent sit together in list order.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.Authority;

namespace Logistics.DAL.Authority
{
    /// <summary>
    /// 功能与组的关系（U_功能与组表）的数据访问
    /// </summary>
    public class GroupFunctionDAO : NHDAO<GroupFunctionEntity, int>
    {
        private const string SQL_DELETE_GROUP_FUNCTION = "DELETE FROM U_功能与组表 WHERE 组PKID=@groupPKID";
        private const string SQL_SELECT_GROUP_FUNCTION = "SELECT U_功能表.PKID,U_功能表.页面功能,U_功能表.页面名称,U_功能表.Path,U_功能表.ParentPKID,U_功能表.ListOrder,(select count(PKID) from U_功能与组表 where 组PKID=@groupPKID and 功能PKID=U_功能表.PKID) AS IsCheck FROM U_功能表 ORDER BY U_功能表.ParentPKID,U_功能表.ListOrder,U_功能表.PKID";
        private const string GROUP_ID_PARM = "@groupPKID";

        /// <summary>
        /// 把一组功能分配给用户组：先清除该组原有的功能，再逐个插入
        /// </summary>
        /// <param name="groupPKID">用户组主键</param>
        /// <param name="functions">功能主键（int 或可转换为 int 的值）</param>
        /// <returns>成功返回true</returns>
        public bool Insert(int groupPKID, ArrayList functions)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                // Clearing first makes this a replace, not a merge: passing {3, 5} to a group that
                // held {1, 3} leaves exactly {3, 5}.
                Delete(groupPKID);
                // A null list still clears the group, leaving it with no functions.
                if (functions != null)
                {
                    foreach (object function in functions)
                    {
                        // Convert.ToInt32 accepts boxed ints or numeric strings such as "7"; a
                        // value that cannot be converted throws and is handled by the catch below.
                        GroupFunctionEntity entity = new GroupFunctionEntity(Convert.ToInt32(function), groupPKID);
                        this.Save(entity);
                    }
                }
                NHHelper.Instance.CommitTransaction();
                return true;
            }
            catch (Exception)
            {
                // Any failure, including a bad function key, rolls back and rethrows, so the
                // method never returns false.
                NHHelper.Instance.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// 清除用户组的所有功能
        /// </summary>
        /// <param name="groupPKID">用户组主键</param>
        public void Delete(int groupPKID)
        {
            SqlParameter[] parms = { new SqlParameter(GROUP_ID_PARM, SqlDbType.Int) };
            parms[0].Value = groupPKID;
            OleDbHelper.ExecuteNonQuery(CommandType.Text, SQL_DELETE_GROUP_FUNCTION, parms);
        }

        /// <summary>
        /// 所有功能，IsCheck 为该用户组是否拥有此功能（0/1）
        /// </summary>
        /// <param name="groupPKID">用户组主键</param>
        public DataSet GetGroupFunction(int groupPKID)
        {
            // IsCheck counts this group's link rows for each function, so 0 means the function is
            // not assigned.
            SqlParameter[] parms = { new SqlParameter(GROUP_ID_PARM, SqlDbType.Int) };
            parms[0].Value = groupPKID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, SQL_SELECT_GROUP_FUNCTION, parms);
        }
    }
}
