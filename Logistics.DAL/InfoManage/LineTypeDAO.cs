/*
 * Queries JB_LineType with raw SQL. Rows whose 数据状态 is '作废' are treated as deleted, and rows with
 * a NULL state are treated as live. Loading and saving of single entities come from the inherited
 * NHDAO with an int key.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 线路类型（JB_LineType）的数据访问。LineTypeMgr.Delete 做逻辑删除（数据状态='作废'）。
    /// </summary>
    public class LineTypeDAO : NHDAO<LineTypeEntity, int>
    {
        /// <summary>
        /// 查询所有未作废的线路类型
        /// </summary>
        public DataSet Find()
        {
            string sql = "SELECT * FROM JB_LineType WHERE ISNULL(数据状态,'')<>'作废' ORDER BY PKID";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }

        /// <summary>
        /// 是否已有同名的（未作废的）线路类型
        /// </summary>
        public bool ExistLineType(string name)
        {
            string sql = "SELECT COUNT(*) FROM JB_LineType WHERE 名称=@Name AND ISNULL(数据状态,'')<>'作废'";
            SqlParameter[] parms = { new SqlParameter("@Name", SqlDbType.VarChar, 50) };
            // A null name becomes DBNull; 名称=NULL never matches, so the method then returns false.
            parms[0].Value = (object)name ?? DBNull.Value;
            return Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms)) > 0;
        }
    }
}
