/*
 * Reads the report list from SYS_Report as a DataSet holding PKID, type name and report name,
 * either every row or no rows at all.
 */
using System.Data;

using Logistics.Model.Authority;

namespace Logistics.DAL.Authority
{
    /// <summary>
    /// 报表DAO
    /// </summary>
    public class ReportDAO
        : NHDAO<ReportEntity, int>
    {
        /// <summary>
        /// 获取所有报表
        /// </summary>
        /// <returns></returns>
        public DataSet GetReports()
        {
            string sql = @"SELECT    PKID,Rep_TypeName,Rep_Name  FROM SYS_Report";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
        /// <summary>
        /// 获取空的报表
        /// </summary>
        /// <returns></returns>
        public DataSet GetEmptyReports()
        {
            // WHERE 1=2 is never true, so the result has the same three columns and zero rows,
            // which gives callers an empty table with the report schema.
            string sql = @"SELECT    PKID,Rep_TypeName,Rep_Name  FROM SYS_Report WHERE 1=2";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
    }
}
