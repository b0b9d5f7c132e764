/*
 * Salary data access that mixes NHibernate criteria, native NHibernate SQL and stored procedures
 * run through OleDbHelper. The lookups filter salary rows by month, person, salary project or
 * city. GetEmployeesDriver lists the working staff of a city who are not in a given id list, and
 * can optionally drop posts of type 'S'. Calculate and GetByMonthAndCity hand the actual work to
 * stored procedures.
 */
#region using

using System;
using System.Data;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using System.Data.SqlClient;
using Logistics.Model.BalanceManage;
using log4net;
using Logistics.Utility;
using Logistics.Model.InfoManage;

#endregion
namespace Logistics.DAL.BalanceManage
{
    /// <summary>
    /// Description of SalaryDAO
    /// </summary>
    public class SalaryDAO:NHDAO<SalaryEntity,long>
    {
        /// <summary>
        /// Shared by all instances; records query failures before they are rethrown.
        /// </summary>
        private static readonly ILog log =LogManager.GetLogger(typeof(SalaryDAO));
    
        /// <summary>
        /// Uses NHHelper's session directly and matches the Month property exactly.
        /// </summary>
        public IList<SalaryVO> FindByMonth(string month)
        {
            ISession session = NHHelper.Instance.GetSession();
            return session.CreateCriteria(typeof(SalaryVO))
                .Add(Restrictions.Eq("Month", month)).List<SalaryVO>();
        }
        
        public DataSet GetAllDs()
        {
            // Returns only projects with SP_DateState = 1, ordered by SP_ListOrder.
            string sqlString = @"SELECT * FROM FI_SalaryProject WHERE SP_DateState=1 ORDER BY SP_ListOrder";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sqlString);
        }
        
        public DataSet GetByMonthAndCity(string month,long cityId)
        {
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@month", month);
            parameters[1] = new SqlParameter("@cityId",cityId);

            return OleDbHelper.ExecuteDataset(CommandType.StoredProcedure,"P_GetMonthSalary",parameters);
        }

        /// <summary>
        /// 获取所有的员工(所选月份未计算薪资的)
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        /// <param name="cityId"></param>
        /// <param name="personIds"></param>
        /// <param name="includeDriver"></param>
        public IList<EmployeeVO> GetEmployeesDriver(string month,long cityId
            ,string personIds,bool includeDriver)
        {
            IList<EmployeeVO> list = new List<EmployeeVO>();

            // An empty exclusion list becomes "0" so NOT IN always has at least one value.
            if(StringHelper.IsNullOrEmpty(personIds))
            {
                personIds="0";
            }

            string[] personIdArray = personIds.Split(',');
            string[] personIdNames = new string[personIdArray.Length];
            // Builds one named placeholder per id (:personId0, :personId1 and so on) in
            // NHibernate's colon syntax. The values are bound later with SetString.
            for (int i = 0; i < personIdArray.Length; i++)
            {
                personIdNames[i] = ":personId" + i;
            }

            //查询编辑公司内员工信息
            string sqlString = @"SELECT JB_Person.*,PE_CityName=CI_Name,PE_DeptName=DE_Name from 
                JB_Person 
                LEFT JOIN JB_City on JB_City.PKID=JB_person.PE_CityID
                LEFT JOIN JB_Department on JB_Department.PKID=PE_DepartmentId
                LEFT JOIN JB_Post ON JB_Post.PT_PKID=JB_Person.PE_PostID
                WHERE JB_Person.PKID NOT IN("+string.Join(",", personIdNames)+@")
                AND PE_CityID="+cityId+" AND PE_IsWorking='是'";

            // Filtering on the left-joined JB_Post also drops persons without a post, because
            // PT_Type<>'S' is not true for NULL.
            if(false==includeDriver)
            {
                sqlString+=" AND JB_Post.PT_Type<>'S'";
            }

            
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sqlString);
            query.AddEntity(typeof(EmployeeVO));
            for (int i = 0; i < personIdArray.Length; i++)
            {
                // Names are set without the colon. Spaces and single quotes around each id are
                // stripped, so "'3', 4" binds "3" and "4".
                query.SetString("personId" + i, personIdArray[i].Trim().Trim('\''));
            }

            try
            {
                list=query.List<EmployeeVO>();
            }
            catch(Exception ex)
            {
                // The failure is logged and rethrown unchanged, so the caller still sees it.
                log.Error(ex);
                throw;
            }
         
            return list;
        }
        
        /// <summary>
        /// 按条件删除
        /// </summary>
        public void Delete(string month,long personPKID)
        {
            // The month is bound as a parameter. personPKID is a long and is written into the SQL
            // text.
            string sql = "DELETE FROM FI_Salary WHERE SL_Month=:month AND SL_PersonPKID="+personPKID;
            ISession session = NHHelper.Instance.GetSession();
            ISQLQuery query = session.CreateSQLQuery(sql);
            query.SetString("month", month);
            // UniqueResult runs the DELETE statement, and its return value is ignored.
            query.UniqueResult();
        }
        
        /// <summary>
        /// 按条件查询实体
        /// </summary>
        /// <returns></returns>
        public  SalaryEntity GetEntity(string month,long personPKID,long spPKID)
        {
            ICriterion[] criterions = new ICriterion[3];
            criterions[0] = Restrictions.Eq("Month", month);
            criterions[1] = Restrictions.Eq("PersonPKID", personPKID);
            criterions[2] = Restrictions.Eq("SPPKID", spPKID);
            // Returns the first match, or null when there is none. Any further matches are
            // ignored.
            IList<SalaryEntity> list = GetByCriteria(criterions);
            if(list.Count>0)
                return list[0];
            else
                return null;
        }
        
        public  IList<SalaryEntity> GetEntities(string month,string cityId)
        {
            ICriterion[] criterions = new ICriterion[2];
            criterions[0] = Restrictions.Eq("Month", month);
            // cityId must be numeric text. Convert.ToInt64 throws on other text and gives 0 for
            // null.
            criterions[1] = Restrictions.Eq("CityID", Convert.ToInt64(cityId));
            return GetByCriteria(criterions);
        }
        
        /// <summary>
        /// 薪金计算
        /// </summary>
        /// <returns></returns>
        public DataSet Calculate(string newIds,DateTime startDate, DateTime endDate,string cityId)
        {
            SqlParameter[] parameters = new SqlParameter[3];
            // The ids reach the procedure as one string, as the caller passes them.
            parameters[0] = new SqlParameter("@personIds", newIds);
            parameters[1] = new SqlParameter("@startDate", startDate);
            parameters[2] = new SqlParameter("@endDate", endDate);
            
            return OleDbHelper.ExecuteDataset(CommandType.StoredProcedure,
                "P_CalculateMonthSalary", parameters);
        }
    }
}
