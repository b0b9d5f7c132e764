/*
 * Queries personal punishment records within a date range, optionally filtered by person name.
 * Results come back as a DataSet of raw SQL rows that adds the person's name and a display text
 * for the salary-deduction flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Logistics.Model.BalanceManage;
using Logistics.Model.InfoManage;
using Logistics.Model;
using Logistics.Utility;

namespace Logistics.DAL.BalanceManage
{
    /// <summary>
    /// 个人处罚单数据访问层，完成个人处罚单维护，查询等数据操作
    /// </summary>
    public class PersonPunishDAO : NHDAO<PersonPunishEntity, long>
    {
        /// <summary>
        /// 查询指定日期的处罚单信息，同时限定员工姓名
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="personName"></param>
        /// <returns></returns>
        public DataSet FindHistroy(DateTime startDate, DateTime endDate, string personName)
        {
            // A PP_MinusSalary of 1 shows as '是' and any other value, including NULL, as '否'; the
            // INNER JOIN drops punishments whose person row is missing.
            string sql = @"SELECT FI_PersonPunish.*,PP_PersonName=JB_Person.PE_Name,JK_MinusSalaryDisplay=case PP_MinusSalary when 1 then '是' else '否' end FROM FI_PersonPunish INNER JOIN JB_Person ON JB_Person.PKID=FI_PersonPunish.PP_PersonPKID";
            // BETWEEN includes both bounds, so records dated exactly on startDate or endDate are
            // returned.
            string strWhere = " where (PP_PunishDate BETWEEN @start AND @end)";
            List<SqlParameter> parms = new List<SqlParameter>();
            parms.Add(new SqlParameter("@start", startDate));
            parms.Add(new SqlParameter("@end", endDate));
            // A blank name adds no filter; otherwise "abc" is sent as "%abc%" for a substring
            // match.
            if (!StringHelper.IsNullOrEmpty(personName))
            {
                strWhere += " AND PE_Name like @personName";
                parms.Add(new SqlParameter("@personName", "%" + personName + "%"));
            }
            sql += strWhere;

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }
    }
}
