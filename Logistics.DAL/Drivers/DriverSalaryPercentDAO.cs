/*
 * Lists every driver commission plan with its truck type name and line name, looked up from the
 * two reference tables.
 */
using System.Data;
using Logistics.Model.Drivers;

namespace Logistics.DAL.Drivers
{
    /// <summary>
    /// 司机提成比例（T_DriverSalaryPercent）的数据访问
    /// </summary>
    public class DriverSalaryPercentDAO : NHDAO<DriverSalaryPercentEntity, long>
    {
        /// <summary>
        /// 查询所有提成方案，带车型名称和线路名称
        /// </summary>
        public DataSet Find()
        {
            // The LEFT JOINs keep plans whose type or line is unset or missing, with a null name.
            string sql = @"SELECT p.*,t.型号名称 AS 车型名称,l.名称 AS 线路名称 FROM T_DriverSalaryPercent AS p
                LEFT JOIN JB_车辆型号表 AS t ON t.PKID=p.SP_TruckTypeID
                LEFT JOIN JB_大线路表 AS l ON l.PKID=p.SP_LineID
                ORDER BY p.PKID";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
    }
}
