/*
 * Handles JB_Post, whose key column is PT_PKID rather than PKID. Delete soft-deletes through the
 * inherited NHDAO load and update by setting DataState to '作废'. The SQL queries hide rows in that
 * state but keep rows whose PT_DataState is NULL. GetPostID and ExistPostName use the same
 * name-and-state filter, so a name that ExistPostName reports also yields a key from GetPostID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 职位（JB_Post，主键列 PT_PKID）的数据访问。删除为逻辑删除（PT_DataState='作废'）。
    /// </summary>
    public class PostDAO : NHDAO<PostEntity, long>
    {
        /// <summary>
        /// 删除职位：置为作废，引用它的员工不受影响
        /// </summary>
        /// <param name="id">职位主键</param>
        public void Delete(long id)
        {
            PostEntity entity = GetById(id);
            // An id with no matching row returns without error or update.
            if (entity == null)
            {
                return;
            }
            entity.DataState = "作废";
            Update(entity);
        }

        /// <summary>
        /// 查询所有未作废的职位
        /// </summary>
        public DataSet Find()
        {
            string sql = "SELECT * FROM JB_Post WHERE ISNULL(PT_DataState,'')<>'作废' ORDER BY PT_PKID";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }

        /// <summary>
        /// 按职位名称取职位主键，没有则返回0
        /// </summary>
        public long GetPostID(string postName)
        {
            // MIN chooses the lowest key among live posts sharing a name; no match gives NULL,
            // which is returned as 0.
            string sql = "SELECT MIN(PT_PKID) FROM JB_Post WHERE PT_Name=@Name AND ISNULL(PT_DataState,'')<>'作废'";
            SqlParameter[] parms = { new SqlParameter("@Name", SqlDbType.VarChar, 50) };
            parms[0].Value = (object)postName ?? DBNull.Value;
            object id = OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms);
            // Converted to long to match the entity's long key type.
            return (id == null || id == DBNull.Value) ? 0 : Convert.ToInt64(id);
        }

        /// <summary>
        /// 是否已有同名的（未作废的）职位
        /// </summary>
        public bool ExistPostName(string name)
        {
            string sql = "SELECT COUNT(*) FROM JB_Post WHERE PT_Name=@Name AND ISNULL(PT_DataState,'')<>'作废'";
            SqlParameter[] parms = { new SqlParameter("@Name", SqlDbType.VarChar, 50) };
            parms[0].Value = (object)name ?? DBNull.Value;
            return Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms)) > 0;
        }
    }
}
