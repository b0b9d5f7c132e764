/*
 * Builds a filtered query over YS_CheckError joined to JB_City for the city name. Each optional
 * LIKE condition and its parameter are added only when the filter text is non-null and non-empty.
 * The date range is always applied, and results come back newest first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.TakeManage;
using Logistics.Utility;

namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// 提送货差错（YS_CheckError）的数据访问
    /// </summary>
    public class CheckErrorDAO : NHDAO<CheckErrorEntity, long>
    {
        /// <summary>
        /// 查询登记日期在期间内的差错，可按客户名称、货运单编号（均为模糊）筛选
        /// </summary>
        /// <param name="startDate">登记日期起</param>
        /// <param name="endDate">登记日期止</param>
        /// <param name="customerName">客户名称</param>
        /// <param name="freightBillID">货运单编号</param>
        public DataSet FindCheckError(DateTime startDate, DateTime endDate, string customerName, string freightBillID)
        {
            // LEFT JOIN keeps errors whose CityID matches no city; CityName is then NULL.
            string sql = @"SELECT CE.*,C.CI_Name AS CityName FROM YS_CheckError AS CE
                LEFT JOIN JB_City AS C ON C.PKID=CE.CityID
                WHERE (CE.OperateDate BETWEEN @StartDate AND @EndDate)";
            List<SqlParameter> parms = new List<SqlParameter>();
            SqlParameter start = new SqlParameter("@StartDate", SqlDbType.DateTime);
            start.Value = startDate;
            SqlParameter end = new SqlParameter("@EndDate", SqlDbType.DateTime);
            end.Value = endDate;
            parms.Add(start);
            parms.Add(end);

            if (!StringHelper.IsNullOrEmpty(customerName))
            {
                // The user text stays a parameter and is wrapped in % inside SQL; any % or _ it
                // contains still acts as a wildcard.
                sql += " AND CE.CustomerName like '%' + @CustomerName + '%'";
                // This constructor infers the parameter type from the value, NVarChar for a
                // string.
                parms.Add(new SqlParameter("@CustomerName", customerName));
            }
            if (!StringHelper.IsNullOrEmpty(freightBillID))
            {
                sql += " AND CE.FreightBillID like '%' + @FreightBillID + '%'";
                parms.Add(new SqlParameter("@FreightBillID", freightBillID));
            }
            // PKID orders errors that share an OperateDate, giving a fixed order for ties.
            sql += " ORDER BY CE.OperateDate DESC,CE.PKID DESC";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }
    }
}
