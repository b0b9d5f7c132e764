/*
 * Reads and soft-deletes JB_Department rows. Delete loads an entity through the inherited NHDAO
 * members and marks it '作废' instead of removing the row. The SQL queries run through OleDbHelper
 * and skip rows in that state, while rows whose DE_DataState is NULL still count as live because
 * of the ISNULL(...,'') wrapping. GetAllDepartment applies no such filter here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 部门（JB_Department）的数据访问。删除为逻辑删除（DE_DataState='作废'）。
    /// </summary>
    public class DepartmentDAO : NHDAO<DepartmentEntity, long>
    {
        /// <summary>
        /// 删除部门：置为作废，引用它的员工不受影响
        /// </summary>
        /// <param name="id">部门主键</param>
        public void Delete(long id)
        {
            DepartmentEntity entity = GetById(id);
            // An id with no matching row returns without error or update.
            if (entity == null)
            {
                return;
            }
            entity.DataState = "作废";
            Update(entity);
        }

        /// <summary>
        /// 查询所有未作废的部门
        /// </summary>
        public DataSet Find()
        {
            string sql = "SELECT * FROM JB_Department WHERE ISNULL(DE_DataState,'')<>'作废' ORDER BY PKID";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }

        /// <summary>
        /// 是否已有同名的（未作废的）部门
        /// </summary>
        public bool ExistDepartmentName(string name)
        {
            string sql = "SELECT COUNT(*) FROM JB_Department WHERE DE_Name=@Name AND ISNULL(DE_DataState,'')<>'作废'";
            SqlParameter[] parms = { new SqlParameter("@Name", SqlDbType.VarChar, 50) };
            // A null name is sent as DBNull, and under standard SQL null comparison DE_Name=NULL
            // never matches, so the count is 0 and the result false.
            parms[0].Value = (object)name ?? DBNull.Value;
            return Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms)) > 0;
        }

        /// <summary>
        /// 按部门名称取部门主键，没有则返回0
        /// </summary>
        public int GetDepartmentID(string DepartmentName)
        {
            // MIN picks the lowest PKID when several live departments share the name; with no
            // match MIN yields NULL, which the return line turns into 0.
            string sql = "SELECT MIN(PKID) FROM JB_Department WHERE DE_Name=@Name AND ISNULL(DE_DataState,'')<>'作废'";
            SqlParameter[] parms = { new SqlParameter("@Name", SqlDbType.VarChar, 50) };
            parms[0].Value = (object)DepartmentName ?? DBNull.Value;
            object id = OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms);
            // The key is narrowed to int although the entity key type is long; a PKID beyond int
            // range makes Convert.ToInt32 throw OverflowException.
            return (id == null || id == DBNull.Value) ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// 所有部门（含已作废的，供按主键取名称）
        /// </summary>
        public IList<DepartmentEntity> GetAllDepartment()
        {
            return GetAll();
        }
    }
}
