/*
 * Lists driver punishment records in a date range, newest first, with the driver's name and a 是/否
 * text for DP_MinusSalary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.Drivers;
using Logistics.Utility;

namespace Logistics.DAL.Drivers
{
    /// <summary>
    /// 司机处罚单（SJ_DriverPunish）的数据访问
    /// </summary>
    public class DriverPunishDAO : NHDAO<DriverPunishEntity, long>
    {
        /// <summary>
        /// 查询指定日期内的司机处罚单，可按司机姓名模糊查询
        /// </summary>
        /// <param name="startDate">处罚日期起</param>
        /// <param name="endDate">处罚日期止</param>
        /// <param name="personName">司机姓名</param>
        public DataSet FindHistory(DateTime startDate, DateTime endDate, string personName)
        {
            // DP_MinusSalary of 1 shows '是', and 0 or null falls to '否'. The LEFT JOIN keeps
            // punishments whose driver row is missing, with a null name.
            string sql = @"SELECT SJ_DriverPunish.*,JB_Person.PE_Name AS DP_DriverName,(case DP_MinusSalary when 1 then '是' else '否' end) AS DP_MinusSalaryDisplay FROM SJ_DriverPunish LEFT JOIN JB_Person ON JB_Person.PKID=SJ_DriverPunish.DP_DriverPKID";
            string strWhere = " WHERE (DP_PunishDate BETWEEN @start AND @end)";
            List<SqlParameter> parms = new List<SqlParameter>();
            parms.Add(new SqlParameter("@start", SqlDbType.DateTime));
            // Indices 0 and 1 are the two date parameters just added; the name parameter, when
            // present, comes third.
            parms[0].Value = startDate;
            parms.Add(new SqlParameter("@end", SqlDbType.DateTime));
            parms[1].Value = endDate;
            if (!StringHelper.IsNullOrEmpty(personName))
            {
                // With a name filter, rows without a matched driver drop out, because a null
                // PE_Name fails LIKE.
                strWhere += " AND PE_Name like '%'+@personName+'%'";
                parms.Add(new SqlParameter("@personName", personName));
            }
            sql += strWhere + " ORDER BY DP_PunishDate DESC";

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }
    }
}
