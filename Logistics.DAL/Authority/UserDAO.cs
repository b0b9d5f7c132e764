/*
 * Reads and writes user records for login, password changes, permission checks and online
 * tracking. It works two ways: through NHibernate, using the inherited NHDAO criteria members and
 * native SQL queries on a session, and through hand-built parameterised SQL run by OleDbHelper,
 * which returns DataSets or scalars. Permissions come from joining users to groups and groups to
 * functions, so a user holds a function when any of their groups holds it. UpdateOnLine stamps or
 * clears the caller's row and expires other users idle longer than 180 seconds. GetOnlineUserDs
 * lists rows whose online flag column is 1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Logistics.Model;
using Logistics.Model.Authority;
using Logistics.Utility;
using NHibernate.Criterion;
using NHibernate;

namespace Logistics.DAL.Authority
{
    /// <summary>
    /// 用户操作数据层
    /// </summary>
    public class UserDAO : NHDAO<UserEntity, long>
    {
        /// <summary>
        /// Parameter names shared by UpdatePWD's SQL text and its SqlParameter objects; each must
        /// match the placeholder spelled in the statement.
        /// </summary>
        private const string USER_PARM = "@userID";
        private const string PASSWORD_PARM = "@password";
        /// <summary>
        /// Logger for this class; UpdateOnLine writes each idle user's elapsed seconds to it at
        /// debug level.
        /// </summary>
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(UserDAO));
        /// <summary>
        /// 修改用户的密码
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool UpdatePWD(string userID, string password)
        {
            // Matches on the login ID column, not the PKID, so every row with that login ID gets
            // the new password.
            string sql = "UPDATE U_用户表 SET  密码 = @password WHERE (登陆ID = @userID)";
            SqlParameter[] parms = {
                                    new SqlParameter(PASSWORD_PARM, SqlDbType.VarChar, 100),
                                    new SqlParameter(USER_PARM, SqlDbType.VarChar, 100)
                                   };
            // Values are assigned by array index, so the two parameters above must stay in the
            // order password, then user ID.
            parms[0].Value = password;
            parms[1].Value = userID;
            int rslt = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parms);
            // True when at least one row was updated; an unknown login ID yields false.
            return rslt == 0 ? false : true;
        }

        /// <summary>
        /// 根据查询条件查询用户信息
        /// </summary>
        /// <param name="employee"></param>
        /// <param name="department"></param>
        /// <param name="cityId"></param>
        /// <returns></returns>
        public DataSet FindUser(string employee, string department, string cityId)
        {
            // The constant WHERE 1=1 lets each optional filter below be appended as " AND ..."
            // without tracking which one comes first; the LEFT JOINs keep users that have no
            // person, department or city row.
            string sql = @"SELECT U_用户表.PKID,JB_Person.PE_Name,U_用户表.CashUserName ,
                DE_Name, U_用户表.登陆ID,
                U_EmployeeID,CI_Name,PE_CityID FROM  U_用户表 
                LEFT JOIN JB_Person ON U_EmployeeID = JB_Person.PKID 
                LEFT JOIN JB_Department ON JB_Department.PKID=JB_Person.PE_DepartmentId
                LEFT JOIN JB_City ON JB_City.PKID=PE_CityID
                WHERE 1=1 ";
            List<SqlParameter> parms = new List<SqlParameter>();
            // Name and department filters are substring matches: employee "Li" becomes the
            // parameter "%Li%". Empty or null inputs add no condition, so all-blank arguments
            // return every user.
            if (!StringHelper.IsNullOrEmpty(employee))
            {
                sql += " AND JB_Person.PE_Name like @employee";
                parms.Add(new SqlParameter("@employee", "%" + employee + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(department))
            {
                sql += " AND JB_Department.DE_Name like @department";
                parms.Add(new SqlParameter("@department", "%" + department + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(cityId))
            {
                // City is an exact match on the person's city ID, unlike the two LIKE filters.
                sql += " AND PE_CityID=@cityId";
                parms.Add(new SqlParameter("@cityId", cityId));
            }
            sql += " ORDER BY CI_Name,PE_Name ASC";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }

        /// <summary>
        /// 登录核实。
        /// </summary>
        /// <param name="userID">输入的用户名</param>
        /// <param name="password">输入的密码</param>
        /// <param name="userData">系统核实该用户名、密码后，调出该用户的详细资料。若输入的用户名或密码不正确，则保持原值</param>
        /// <returns>系统核实该用户名和密码后，返回真假值。若为true，则表示该用户被允许登录系统；若为false，则用户名或密码有误。</returns>
        public bool Logon(string userID, string password, ref UserEntity userData)
        {
            // Builds two equality restrictions, one on Password and one on UserID, and passes them
            // together to GetByCriteria.
            IList<UserEntity> list= GetByCriteria(
                new ICriterion[]{
                    Restrictions.Eq("Password",password),
                    Restrictions.Eq("UserID",userID)
                });
            // On a match userData gets the first returned entity. On no match it is left as the
            // caller passed it, so only the return value tells success.
            if (list.Count > 0) userData = list[0];
            return (list.Count > 0);
        }
        /// <summary>
        /// 判断用户是否能被删除
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool CanDeleteUser(long PKID)
        {
            // Freight bills are matched by Operator against the user's login ID, so the entity is
            // loaded first to get that ID.
            UserEntity uentity = GetById(PKID);
            string sql = "SELECT theCount=ISNULL(COUNT(*),0) FROM YS_FreightBill where Operator=@Operator";
            // A null login ID is sent as an empty string; the user counts as deletable only when
            // no freight bill names it as operator.
            SqlParameter[] parms = { new SqlParameter("@Operator", uentity.UserID ?? "") };
            int count = Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms));
            return count == 0;
        }
        /// <summary>
        /// 获得用户的功能列表
        /// </summary>
        /// <param name="loginName"></param>
        /// <returns></returns>
        public IList<FunctionEntity> GetFunctionsByUser(string loginName)
        {
            // DISTINCT in the subquery returns each function once, even when the user reaches it
            // through several groups; :Name is an NHibernate named parameter bound below.
            string ssql = @"SELECT * FROM  U_功能表 WHERE PKID IN(SELECT DISTINCT U_功能表.PKID FROM 
                U_用户组表
                INNER JOIN U_用户与组表 ON U_用户组表.PKID = U_用户与组表.组PKID
                INNER JOIN U_用户表   ON U_用户表.PKID = U_用户与组表.用户PKID
                INNER JOIN U_功能与组表 ON U_用户组表.PKID = U_功能与组表.组PKID
                INNER JOIN U_功能表  ON U_功能表.PKID = U_功能与组表.功能PKID 
                WHERE U_用户表.登陆ID=:Name)";
            ISession s = NHHelper.Instance.GetSession();
            ISQLQuery newSQLQuery = s.CreateSQLQuery(ssql);
            // AddEntity maps each returned row onto FunctionEntity, so the SELECT must return the
            // function table's columns.
            newSQLQuery.AddEntity(typeof( FunctionEntity ));
            newSQLQuery.SetParameter<string>("Name", loginName);
            return newSQLQuery.List<FunctionEntity>();
        }
        /// <summary>
        /// 查询该功能是否授权给了该用户
        /// </summary>
        /// <param name="loginUserName"></param>
        /// <param name="funPKID"></param>
        /// <returns></returns>
        public IList<FunctionEntity> HasFunction(string loginUserName, int funPKID)
        {
            // There is no DISTINCT here, so a function granted through two of the user's groups
            // comes back twice. A non-empty list means the function is granted; an empty one means
            // it is not.
            string ssql = @"SELECT U_功能表.* FROM 
                U_用户组表
                INNER JOIN U_用户与组表 ON U_用户组表.PKID = U_用户与组表.组PKID
                INNER JOIN U_用户表   ON U_用户表.PKID = U_用户与组表.用户PKID
                INNER JOIN U_功能与组表 ON U_用户组表.PKID = U_功能与组表.组PKID
                INNER JOIN U_功能表  ON U_功能表.PKID = U_功能与组表.功能PKID 
                WHERE U_用户表.登陆ID=:Name AND U_功能表.PKID=:FunPKID";
            ISession s = NHHelper.Instance.GetSession();
            ISQLQuery newSQLQuery = s.CreateSQLQuery(ssql);
            newSQLQuery.AddEntity(typeof(FunctionEntity));
            newSQLQuery.SetParameter<string>("Name", loginUserName);
            newSQLQuery.SetParameter<int>("FunPKID", funPKID);
            return newSQLQuery.List<FunctionEntity>();
        }

        /// <summary>
        /// Refreshes or clears the named user's online state and expires every other user whose
        /// last access is more than 180 seconds old. A logOut of true clears the named user instead
        /// of stamping it.
        /// </summary>
        public void UpdateOnLine(string userLoginName,bool logOut)
        {
            // Loads the named user plus every user with a non-null last access time, so each row
            // in the loop that does not match the name has a LastAccessDateTime value.
            IList<UserEntity> users = GetByCriteria(
                Restrictions.Or(
                Restrictions.IsNotNull("LastAccessDateTime"),
                Restrictions.Eq("UserID",userLoginName)
                )
                );
            foreach (UserEntity user in users)
            {
                if (user.UserID == userLoginName)
                {
                    if (logOut)
                    {
                        user.LastAccessDateTime = null;
                        user.LoginDateTime = null;
                        user.Online = false;
                    }
                    else
                    {
                        user.LastAccessDateTime = DateTime.Now;
                        user.Online = true;
                    }
                    Update(user);
                    // Skips the timeout check, so the user just stamped or cleared is not judged
                    // against its own timestamp.
                    continue;
                }
                // Gives elapsed whole seconds since last access: 200.7 seconds' worth of ticks
                // truncates to 200.
                long timeTicks = DateTime.Now.Ticks - user.LastAccessDateTime.Value.Ticks;
                long timeSeconds = timeTicks / TimeSpan.TicksPerSecond;
                log.Debug(user.UserID + "==" + timeSeconds);
                // The test is strictly over 180 seconds: a user idle 200 seconds is cleared and
                // saved, while one idle exactly 180 seconds stays online.
                if (timeSeconds > 180)
                {
                    user.LastAccessDateTime = null;
                    user.LoginDateTime = null;
                    user.Online = false;
                    Update(user);
                }
            }
          }

        public DataSet GetOnlineUserDs()
        {
            // Lists users whose online flag column is 1, with their access and login times and the
            // same person, department and city joins as FindUser.
            string sql = @"SELECT U_用户表.PKID,LastAccessDateTime,LoginDateTime,JB_Person.PE_Name, 
                DE_Name, U_用户表.登陆ID,
                U_EmployeeID,CI_Name,PE_CityID FROM  U_用户表 
                LEFT JOIN JB_Person ON U_EmployeeID = JB_Person.PKID 
                LEFT JOIN JB_Department ON JB_Department.PKID=JB_Person.PE_DepartmentId
                LEFT JOIN JB_City ON JB_City.PKID=PE_CityID
                WHERE 1=1 AND 是否在线=1";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }

        /// <summary>
        /// 获得指定员工相关的用户资料
        /// </summary>
        /// <param name="employeeID"></param>
        /// <returns></returns>
        public IList<UserEntity>  FindByEmployeeID(long employeeID)
        {
            // Returns every user row linked to that employee, or an empty list when there is none.
            return GetByCriteria(Restrictions.Eq("EmployeeID",employeeID));
        }
        /// <summary>
        /// Returns all users with this login ID; an empty list means no user has that name.
        /// </summary>
        public IList<UserEntity> FindByLoginUserName(string loginUserName)
        {
            return GetByCriteria(Restrictions.Eq("UserID", loginUserName));
        }
    }
}
