/*
 * Reads the login history for reporting. It joins the login log to the user, person, department
 * and city tables, always filters by a login date window, and adds optional city, person-name and
 * login-name filters. The query is raw SQL run through OleDbHelper and returns a DataSet; it does
 * not use the inherited NHibernate methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model.Authority;
namespace Logistics.DAL.Authority
{
    /// <summary>
    /// 描述：登录登出记录增删改查工具类
    /// 创建时间：2006年9月12日
    /// </summary>
    public class LoginLogDAO : NHDAO<LoginLogEntity, int>
    {
        #region 获得历史记录
        public DataSet GetHistory(string cityId, string personName, string loginUserName,
            DateTime startDateTime, DateTime endDateTime)
        {
            // WHERE 1=1 lets every later condition start with AND. The LEFT JOINs keep log rows
            // whose user name has no matching user, person, department or city; those columns come
            // back null.
            string strSql = @"SELECT JB_Person.PE_Name,LL_LoginDateTime,
                DE_Name,LL_IP,U_用户表.登陆ID,
                U_EmployeeID,CI_Name,PE_CityID FROM  U_LoginLog
                LEFT JOIN U_用户表 ON U_LoginLog.LL_UserName=U_用户表.登陆ID
                LEFT JOIN JB_Person ON U_EmployeeID = JB_Person.PKID 
                LEFT JOIN JB_Department ON JB_Department.PKID=JB_Person.PE_DepartmentId
                LEFT JOIN JB_City ON JB_City.PKID=PE_CityID
                WHERE 1=1 ";


            #region 条件语句
            // The date window is always applied, and BETWEEN includes both ends. Only the optional
            // filters depend on the arguments.
            string strWhere = " AND (LL_LoginDateTime BETWEEN @start AND @end)";
            //默认条件
            List<SqlParameter> param = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(cityId))
            {
                strWhere = strWhere + " AND JB_City.PKID=@cityId";
                param.Add(new SqlParameter("@cityId", cityId));
            }
            if (!StringHelper.IsNullOrEmpty(personName))
            {
                // This is a substring match. The % wildcards are joined inside SQL, so the name
                // itself stays a bound parameter.
                strWhere = strWhere + " AND PE_Name like '%'+@personName+'%'";
                param.Add(new SqlParameter("@personName", personName));
            }
            if (!StringHelper.IsNullOrEmpty(loginUserName))
            {
                strWhere = strWhere + " AND 登陆ID like '%'+@loginUserName+'%'";
                param.Add(new SqlParameter("@loginUserName", loginUserName));
            }
            #endregion
             
            strSql = strSql + strWhere;
            // Both date bounds are always bound, because the date condition is always part of
            // strWhere.
            param.Add(new SqlParameter("@start", startDateTime));
            param.Add(new SqlParameter("@end", endDateTime));
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql, param.ToArray());

        }
        #endregion
       
    
     
    }
}
