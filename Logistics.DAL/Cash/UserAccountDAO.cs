/*
 * Handles per-user cash account settlements. It finds a user's latest settlement, generates a new
 * one with the stored procedure P_UserAccount up to the current moment, reads one settlement's
 * detail lines, searches settlements, and checks whether a settlement ends after a given date. It
 * mixes inherited NHibernate criteria, a native SQL query on the NHHelper session, and plain SQL
 * through OleDbHelper.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model.Cash;
using Logistics.Model;
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;


namespace Logistics.DAL.Cash
{
    public class UserAccountDAO : NHDAO<UserAccountEntity, long>
    {
        public UserAccountEntity GetLastUserAccount(string userName)
        {
            // Matches rows flagged IsLastTime for this user. If several match, the first is
            // returned.
            IList<UserAccountEntity> list = GetByCriteria(Expression.Eq("IsLastTime", true), Expression.Eq("UserName", userName));
            if (list.Count>0)
                return list[0];
            else
            {
                // When none exists, returns a new, unsaved entity. Its EndDateTime is
                // DateTimeHelper.GetMinUADateTime() and all other fields keep their defaults.
                UserAccountEntity uae = new UserAccountEntity();
                uae.EndDateTime = DateTimeHelper.GetMinUADateTime();
                uae.UserName = userName;
                return uae;
            }
           
        }
        public DataSet GenUserAccount(string userName)
        {
            // The end date is read from the clock at call time. P_UserAccount receives the user
            // name and that moment.
            DateTime endDate =DateTime.Now;
            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter("@UserName", userName);
            param[1] = new SqlParameter("@endDate", endDate);
            return OleDbHelper.ExecuteDataset(CommandType.StoredProcedure, "P_UserAccount", param);
        }
        /// <summary>
        /// 得到现金主表对应现金明细
        /// </summary>
        /// <param name="mainPKID">现金主表的PKID</param>
        /// <returns></returns>

        public DataSet GetUADetail(long mainPKID)
        {
            // The aliases rename columns for the caller. For example, Jine comes from UAD_Jine,
            // and UAP_Remark holds the detail remark UAD_Remark, not a project remark.
            string sql = @"SELECT UAP_PKID,Jine=UAD_Jine,UserName=UA_UserName,UAP_InOrOut,UAP_Name,UAP_Remark=UAD_Remark
                FROM CB_UserAccountDetail AS UAD 
                INNER JOIN CB_UserAccountProject AS UAP ON UAD.UAD_ProjectID=UAP.UAP_PKID
                INNER JOIN CB_UserAccount AS UA ON UA.UA_PKID=UAD.UAD_MainPKID";
            // mainPKID is a long, so the joined text contains only digits and a possible minus
            // sign. For example, 42 gives " WHERE UA.UA_PKID=42".
            string where = " WHERE UA.UA_PKID=" + mainPKID;
            sql = sql + where;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
        
        public DataSet Find(string cityId,  string employeeName,  DateTime beginDate, DateTime endDate)
        {
            // The INNER JOINs leave out settlements whose city, user or person row is missing.
            string strSql = @"
                SELECT [UA_PKID]
                  ,[UA_CityId]
                  ,[UA_UserName]
                  ,[UA_EndDateTime]
                  ,[UA_StartDateTime]
                  ,[UA_IsLastTime]
                  ,[UA_Audit_Lr]
                  ,[UA_AuditMan]
                  ,[UA_AuditDateTime]
                  ,[UA_Remark]
                  ,PE_Name
                  ,CI_Name
                FROM [CB_UserAccount] AS UA INNER JOIN JB_City AS C ON UA.UA_CityId=C.PKID
                INNER JOIN U_用户表  AS U ON UA.UA_UserName=U.登陆ID
                INNER JOIN JB_Person  AS P ON U.U_EmployeeID=P.PKID";
            // Settlements are filtered by UA_EndDateTime, with both ends inclusive. City and
            // employee name are optional.
            string strWhere=" WHERE 1=1 AND (UA_EndDateTime BETWEEN @start AND @end)";
            List<SqlParameter> param = new List<SqlParameter>();
            param.Add(new SqlParameter("@start", beginDate));
            param.Add(new SqlParameter("@end", endDate));
            if (!StringHelper.IsNullOrEmpty(cityId))
            {
                strWhere = strWhere + " AND UA_CityId=@cityId";
                param.Add(new SqlParameter("@cityId", cityId));
            }
            if (!StringHelper.IsNullOrEmpty(employeeName))
            {
                strWhere = strWhere + " AND PE_Name LIKE '%'+@employeeName+'%'";
                param.Add(new SqlParameter("@employeeName", employeeName));
            }
            
            strSql = strSql + strWhere;
            return OleDbHelper.ExecuteDataset(CommandType.Text,strSql,param.ToArray());
        }
        public bool ExistsUserAccount(string cityId, string loginName, DateTime eventDate)
        {

            string strSql = @"SELECT  UA.*
                FROM [CB_UserAccount] AS UA INNER JOIN JB_City AS C ON UA.UA_CityId=C.PKID
                INNER JOIN U_用户表  AS U ON UA.UA_UserName=U.登陆ID";
            // Uses NHibernate :name parameters, not @name, because this runs through ISQLQuery.
            // The condition matches settlements ending strictly after eventDate.
            string strWhere = " WHERE 1=1 AND (UA_EndDateTime > :end)";
            strWhere = strWhere + " AND UA_CityId=:cityId";
            strWhere = strWhere + " AND U.登陆ID=:loginName";
            
            strSql = strSql + strWhere;
            ISQLQuery q=NHHelper.Instance.GetSession().CreateSQLQuery(strSql);
            q.SetParameter("end",eventDate);
            q.SetParameter("cityId",cityId);
            q.SetParameter("loginName",loginName);
            // AddEntity maps the UA.* columns onto UserAccountEntity. The result is true when any
            // settlement for that city and login name ends after eventDate.
            q.AddEntity(typeof(UserAccountEntity));
            IList<UserAccountEntity> list = q.List<UserAccountEntity>();
            return list.Count>0;
        }
        
    }
}
