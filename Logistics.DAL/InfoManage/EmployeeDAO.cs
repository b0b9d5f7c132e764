/*
 * Queries the JB_Person employee table in two ways: plain SQL through OleDbHelper that returns
 * DataSets, and NHibernate native SQL or criteria queries that return EmployeeEntity objects.
 * Several lists count a person as current only when PE_IsWorking is '是' and PE_OutDriver_Lr is
 * null or 0. Drivers are found through a join to JB_Post where PT_Type is 'S'. Several lookups
 * replace a null argument with an empty string before binding it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;
using Logistics.Utility;
using NHibernate;
using NHibernate.Criterion;

namespace Logistics.DAL.InfoManage
{
    public class EmployeeDAO : NHDAO<EmployeeEntity, Int64>
    {
        #region AllEmployeeName
        /// <summary>
        /// 返回所有员工表中的Id、name字段,物流系统调用
        /// </summary>
        /// <returns></returns>
        public DataSet AllEmployeeName()
        {
            // Ordered by name. The same current-employee filter is repeated in AllEmployeeNamePost
            // and FindEmployee.
            string strSql = @"select PKID,PE_Name from JB_Person WHERE PE_IsWorking='是' AND (PE_OutDriver_Lr IS NULL OR PE_OutDriver_Lr=0) Order By PE_Name";
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql);
        } 
        #endregion

        #region  AllEmployeeNamePost
        /// <summary>
        /// 返回组下所有员工表中的Id、name字段，救援系统调用
        /// </summary>
        /// <returns></returns>
        public DataSet AllEmployeeNamePost(string jobID)
        {
            string strSql = @"select PKID,PE_Name from JB_Person WHERE PE_IsWorking='是' AND (PE_OutDriver_Lr IS NULL OR PE_OutDriver_Lr=0) AND PE_PostID =@JobID Order By PE_Name";
            // A null jobID is bound as an empty string rather than as a null parameter value.
            SqlParameter[] par = { new SqlParameter("@JobID", jobID ?? string.Empty) };
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql, par);
        }
        #endregion

        #region isRepeatEmployeeID
        public bool isRepeatEmployeeID(string EmployeeID,int state)
        {
            // Counts the people whose PE_PersonCode equals EmployeeID. For state 0 and for state 1
            // the method returns true when at least one such person exists; any other state
            // returns false whatever the count.
            string strSql = @"select count(*) from dbo.JB_Person WHERE PE_PersonCode=@EmployeeID";
            SqlParameter[] par = { new SqlParameter("@EmployeeID", EmployeeID ?? string.Empty) };
            object result = OleDbHelper.ExecuteScalar(CommandType.Text, strSql, par);

             // count(*) returns exactly one number, so parsing its text gives the row count.
             int recordCount = int.Parse(result.ToString());
            if (state == 0)
            {
                return recordCount != 0 ? true : false;
            }
            else if (state==1)
            {
                return recordCount>0 ? true : false;
            }
            else { return false; }
        } 
        #endregion

        #region GetZPKID
        /// <summary>
        /// 指定用户属于物流部还是资金部，
        /// </summary>
        /// <param name="pkid"></param>
        /// <returns>返回值：真假</returns>
        public bool GetZPKID(long pkid)
        {
            // pkid is written into the SQL inside quotes, and the method returns true as soon as
            // the user has any row for group PKID 1 or 26.
            string strSql = string.Format("select * from U_用户与组表 where 用户PKID='{0}' and (组PKID in(1,26))  ", pkid);
            DataSet ds = OleDbHelper.ExecuteDataset(CommandType.Text, strSql);
            if (ds.Tables[0].Rows.Count > 0) return true;
            return false;

        } 
        #endregion

        #region FindEmployee
        /// <summary>
        /// 在员工张中按条件查询返回员工信息
        /// 按条件进行模糊查询。
        /// </summary>
        /// <param name="employeeName"></param>
        /// <param name="departmentName"></param>
        /// <param name="postName"></param>
        /// <returns></returns>
        public DataSet FindEmployee(string employeeName, string departmentName, string postName)
        {
            // The LEFT JOINs keep people who have no department, post or city. However, a filter
            // on DE_Name or PT_Name then drops them, because NULL never satisfies LIKE.
            string strSql = @"SELECT JB_Person.*,DE_Name,PT_Name,CI_Name from JB_Person 
                        LEFT  JOIN  JB_Department ON JB_Person.PE_DepartmentId=JB_Department.PKID 
                        LEFT JOIN JB_Post ON JB_Post.PT_PKID=JB_Person.PE_PostID 
                        LEFT JOIN JB_City ON JB_City.PKID=PE_CityID Where 1=1 ";
            List<SqlParameter> pars = new List<SqlParameter>();

            // Each non-empty argument adds a LIKE condition with % on both sides; for example,
            // departmentName "物流" becomes "%物流%". Empty arguments add nothing, so with all three
            // empty the query returns every current employee.
            if (!StringHelper.IsNullOrEmpty(employeeName))
            {
                strSql += " AND PE_Name like @EmployeeName";
                pars.Add(new SqlParameter("@EmployeeName", "%" + employeeName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(departmentName))
            {
                strSql += " AND DE_Name like @DepartmentName";
                pars.Add(new SqlParameter("@DepartmentName", "%" + departmentName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(postName))
            {
                strSql += " AND PT_Name like @PostName";
                pars.Add(new SqlParameter("@PostName", "%" + postName + "%"));
            }
            // The current-employee filter is appended after the optional conditions, so it always
            // applies. Results are ordered by department id.
            strSql += " AND PE_IsWorking='是' AND (PE_OutDriver_Lr IS NULL OR PE_OutDriver_Lr=0)  Order By PE_DepartmentId";

            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql, pars.ToArray());
        }
        #endregion


        #region GetEmployeeID
        /// <summary>
        /// 获取司机的ID
        /// </summary>
        /// <param name="EmployeeName"></param>
        /// <returns></returns>
        public int GetEmployeeID(string EmployeeName)
        {
            string strSql = @"select PKID from dbo.JB_Person WHERE PE_Name=@EmployeeName";
            SqlParameter[] par = { new SqlParameter("@EmployeeName", EmployeeName ?? string.Empty) };
            // ExecuteScalar yields the first column of the first row, so when several people share
            // a name the first PKID returned wins. No row gives null and a database null gives an
            // empty string; both of these return 0.
            object result = OleDbHelper.ExecuteScalar(CommandType.Text, strSql, par);
            if (result == null)
                return 0;
            else
            {
                if (result.ToString() == "")
                    return 0;
                else
                    return Convert.ToInt32(result);
            }
        } 
        #endregion 

        #region AllDriverName
        /// <summary>
        /// 返回所有员工表中的Id、name字段,物流系统调用
        /// </summary>
        /// <returns></returns>
        public DataSet AllDriverName(  ) {
            // The WHERE on PT_Type drops people who have no post, despite the LEFT JOIN. Working
            // status is not filtered here, unlike the employee lists.
            string strSql = @" SELECT JB_Person.PE_Name,JB_Person.PKID ,JB_Post.PT_Name FROM JB_Person LEFT JOIN JB_Post ON PE_PostID=JB_Post.PT_PKID WHERE PT_Type='S'";
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql);
        }
        #endregion

        #region AllDriverName
        /// <summary>
        /// 返回所有员工表中的全部实体的集合
        /// </summary>
        /// <returns></returns>
        public IList<EmployeeEntity> ListAllDriver()
        {
            // Uses the same driver filter as AllDriverName, but AddEntity maps the rows onto
            // EmployeeEntity, so the query selects JB_Person.* for the mapping.
            string strSql = @"SELECT JB_Person.* FROM JB_Person LEFT JOIN JB_Post ON PE_PostID=JB_Post.PT_PKID WHERE PT_Type='S'";
            ISQLQuery selectQuery = NHHelper.Instance.GetSession().CreateSQLQuery(strSql);
            selectQuery.AddEntity(typeof(EmployeeEntity));
            return selectQuery.List<EmployeeEntity>();
        }
        #endregion

        #region OneDriverDS
        /// <summary>
        /// 返回一个员工表中的Id、name字段,物流系统调用
        /// </summary>
        /// <returns></returns>
        public DataSet OneDriverDS(string peName)
        {
            // Matches the driver name exactly and adds the mobile number. Drivers who share a name
            // each produce their own row.
            string strSql = @" SELECT JB_Person.PE_Name,JB_Person.PKID ,JB_Post.PT_Name,JB_Person.PE_Mobile FROM JB_Person LEFT JOIN JB_Post ON PE_PostID=JB_Post.PT_PKID WHERE PT_Type='S' and JB_Person.PE_Name=@PeName";
            SqlParameter[] par = { new SqlParameter("@PeName", peName ?? string.Empty) };
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql, par);
        }
        #endregion

        #region OneDriver
        /// <summary>
        /// 返回所有员工表中的全部实体的集合
        /// </summary>
        /// <returns></returns>
        public IList<EmployeeEntity> ListOneDriver(string peName)
        {
            // NHibernate native SQL binds the :peName named parameter, not an @ parameter.
            string strSql = @" SELECT JB_Person.* FROM JB_Person LEFT JOIN JB_Post ON PE_PostID=JB_Post.PT_PKID WHERE PT_Type='S' and JB_Person.PE_Name=:peName";
            ISQLQuery selectQuery = NHHelper.Instance.GetSession().CreateSQLQuery(strSql);
            selectQuery.SetParameter<string>("peName", peName ?? string.Empty);
            selectQuery.AddEntity(typeof(EmployeeEntity));
            return selectQuery.List<EmployeeEntity>();
        }
        #endregion


        /// <summary>
        /// 获取是否在职的员工列表
        /// </summary>
        /// <returns></returns>
        public IList<EmployeeEntity> ListActiveEmpoyee() {
            // Filters only on the IsWorking property, with no condition on the PE_OutDriver_Lr
            // column that the DataSet lists use.
            return GetByCriteria(
                NHibernate.Criterion.Restrictions.Eq("IsWorking", "是")
                );
        }

        /// <summary>
        /// 根据登录帐号返回Employee
        /// </summary>
        /// <param name="loginUserName"></param>
        /// <returns></returns>
        public EmployeeEntity GetEmployeeByLoginUserName(string loginUserName)
        {
            // Joins the login table on U_EmployeeID and matches 登陆ID exactly.
            string strSql = "SELECT e.* FROM JB_Person as e INNER JOIN U_用户表 AS U ON  e.PKID=u.U_EmployeeID WHERE u.登陆ID=:un";
            ISession s = NHHelper.Instance.GetSession();
            ISQLQuery sqlQuery = s.CreateSQLQuery(strSql);
            sqlQuery.SetParameter<string>("un", loginUserName);
            sqlQuery.AddEntity(typeof(EmployeeEntity));
            IList<EmployeeEntity> sqlRes = sqlQuery.List<EmployeeEntity>();
            // When several employees match, the first in result order is returned; when none
            // match, the method returns null.
            if (sqlRes.Count > 0) return sqlRes[0];
            else return null;
        }
    }
}
