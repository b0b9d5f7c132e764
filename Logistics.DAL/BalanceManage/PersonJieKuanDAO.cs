/*
 * Lists personal loan records within a date range, optionally narrowed by person name, and returns
 * them as a DataSet through OleDbHelper.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using Logistics.Model.BalanceManage;
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;

namespace Logistics.DAL.BalanceManage
{
    public class PersonJieKuanDAO : NHDAO<PersonJieKuanEntity, long>
    {

        public DataSet FindHistroy(DateTime startDate,DateTime endDate,string personName)
        {

            // The INNER JOIN drops loan rows whose person PKID has no JB_Person row.
            // JK_MinusSalaryDisplay shows '是' when the flag is 1 and '否' for any other value,
            // including null.
            string strSql =
                @"SELECT FI_PersonJieKuan.*,JK_PersonName=JB_Person.PE_Name,JK_MinusSalaryDisplay=case JK_MinusSalary when 1 then '是' else '否' end FROM FI_PersonJieKuan INNER JOIN JB_Person ON JB_Person.PKID=FI_PersonJieKuan.JK_PersonPKID";
            // The date range is always required, and both ends are inclusive.
            string strWhere = " where (JK_JieKuanDate BETWEEN @start AND @end)";
            List<SqlParameter> param = new List<SqlParameter>();
           
            if (!StringHelper.IsNullOrEmpty(personName))
            {
                strWhere = strWhere + " AND PE_Name like '%'+@personName+'%'";
                param.Add(new SqlParameter("@personName", personName));
            }

            strSql = strSql + strWhere;
            param.Add(new SqlParameter("@start", startDate));
            param.Add(new SqlParameter("@end", endDate));
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql, param.ToArray());
        }
    }
}
