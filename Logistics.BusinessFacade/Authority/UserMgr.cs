/*
 * Manages user accounts over UserDAO. Insert, Update, UpdatePWD, Delete, Logon and UpdateOnLine
 * each open a transaction on the shared NHHelper.Instance, commit it, and roll back and log on
 * error. The first four rethrow, but Logon and UpdateOnLine swallow the exception. Insert, Update,
 * UpdatePWD, FindUser and Logon pass their text input through CleanString.CleanInput with 100
 * before it reaches the DAO; the remaining lookups pass their arguments unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

using NHibernate;
using NHibernate.Criterion;

using Logistics.DAL;
using Logistics.DAL.Authority;
using Logistics.Model.Authority;

namespace Logistics.BusinessFacade.Authority
{
    public class UserMgr
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(UserMgr));


        #region UserMgr方法

        public bool Insert(UserEntity userData)
        {
            UserDAO userDAO = new UserDAO();

            // Login ID and password are cleaned before saving, so the stored values are the
            // cleaned ones.
            userData.UserID = CleanString.CleanInput(userData.UserID, 100);
            userData.Password = CleanString.CleanInput(userData.Password, 100);

            try
            {
                NHHelper.Instance.BeginTransaction();

                userDAO.Save(userData);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }

            // Returns true whenever no exception escaped; failures surface only as the rethrown
            // exception.
            return true;
        }


        /// <summary>
        /// No transaction is opened here, but the finally block closes the NHibernate session
        /// whether the DAO call returns or throws.
        /// </summary>
        public bool CanDeleteUser(long PKID)
        {
            UserDAO userDAO = new UserDAO();

            try
            {


                return userDAO.CanDeleteUser(PKID);
            }
            finally
            {
                NHHelper.Instance.CloseSession();
            }
        }


        public List<UserEntity> GetOnlineUser()
        {
            UserDAO userDAO = new UserDAO();

            // Filters on the mapped Online property being equal to true.
            return userDAO.GetByCriteria(NHibernate.Criterion.Restrictions.Eq("Online", true));
        }

        public DataSet GetOnlineUserDs()
        {
            UserDAO userDAO = new UserDAO();

            return userDAO.GetOnlineUserDs();
        }

        public void Update(UserEntity userData)
        {
            UserDAO userDAO = new UserDAO();

            userData.UserID = CleanString.CleanInput(userData.UserID, 100);
            userData.Password = CleanString.CleanInput(userData.Password, 100);

            try
            {
                NHHelper.Instance.BeginTransaction();

                // The stored user is loaded, and only Password, EmployeeID and CashUserName are
                // copied from the argument. UserID is cleaned above but not copied, so the stored
                // login ID stays unchanged.
                UserEntity userEntity = userDAO.GetById(userData.PKID);

                userEntity.Password = userData.Password;
                userEntity.EmployeeID = userData.EmployeeID;
                userEntity.CashUserName = userData.CashUserName;

                userDAO.Update(userEntity);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        public bool UpdatePWD(string userID, string password)
        {
            UserDAO userDAO = new UserDAO();

            userID = CleanString.CleanInput(userID, 100);
            password = CleanString.CleanInput(password, 100);

            try
            {

                NHHelper.Instance.BeginTransaction();

                userDAO.UpdatePWD(userID, password);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }

            return true;
        }

        public void Delete(int PKID)
        {
            UserDAO userDAO = new UserDAO();

            try
            {
                NHHelper.Instance.BeginTransaction();
                // The DAO receives a new instance that carries only the key; nothing is loaded
                // first.
                UserEntity userData = new UserEntity();
                userData.PKID = PKID;

                userDAO.Delete(userData);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        public UserEntity GetUser(long PKID)
        {
            UserDAO userDAO = new UserDAO();

            return userDAO.GetById(PKID);
        }

        public DataSet FindUser(string employee, string department)
        {
            UserDAO userDAO = new UserDAO();

            employee = CleanString.CleanInput(employee, 100);
            // A filter that is empty after cleaning becomes null, so the DAO gets null rather than
            // an empty string; the third argument is always an empty string.
            employee = employee.Length == 0 ? null : employee;

            department = CleanString.CleanInput(department, 100);
            department = department.Length == 0 ? null : department;

            return userDAO.FindUser(employee, department, "");
        }

        public bool Logon(string userID, string password,
            ref UserEntity userData, HttpRequest request)
        {
            // Stays false unless the DAO accepts the credentials. The catch below does not
            // rethrow, so the caller receives whatever loggedOn held when the exception was
            // thrown. That value is true if the failure came after a successful check, even though
            // the transaction is rolled back.
            bool loggedOn = false;
            try
            {
                NHHelper.Instance.BeginTransaction();
                UserDAO userDAO = new UserDAO();
                userID = CleanString.CleanInput(userID, 100);
                password = CleanString.CleanInput(password, 100);
                loggedOn = userDAO.Logon(userID, password, ref userData);
                if (loggedOn)//登录成功
                {
                    //记录登录日志
                    LoginLogDAO dao = new LoginLogDAO();

                    LoginLogEntity logData = new LoginLogEntity();
                    logData.UserName = userID;
                    // The login log stores the cleaned user name, the client address from the
                    // request and the current time, with the password field set to an empty
                    // string.
                    logData.Password = string.Empty;
                    logData.IP = request.UserHostAddress;
                    logData.LoginDateTime = System.DateTime.Now;
                    dao.Save(logData);


                    // Passes false as the logOut argument for this user. It then stamps userData,
                    // which the DAO's Logon filled through the ref parameter, with the current
                    // time and updates it in the same transaction.
                    userDAO.UpdateOnLine(userID, false);
                    userData.LoginDateTime = System.DateTime.Now;
                    userDAO.Update(userData);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
            }
            return loggedOn;
        }

        public IList<FunctionEntity> GetFunctionByUserName(string userName)
        {
            UserDAO userDAO = new UserDAO();

            return userDAO.GetFunctionsByUser(userName);
        }

        public bool HasFunction(string userName, int funPKID)
        {
            UserDAO userDAO = new UserDAO();

            IList<FunctionEntity> list = userDAO.HasFunction(userName, funPKID);

            // True when the DAO returns at least one function for this user and function key.
            return list.Count != 0;
        }

        public UserEntity GetByUserNameAndPWD(string userName, string pwd)
        {
            UserDAO userDAO = new UserDAO();

            // Both conditions must match, and they are applied to the raw, uncleaned arguments;
            // the first match is returned, or null when there is none.
            IList<UserEntity> list = userDAO.GetByCriteria(Restrictions.Eq("UserID", userName), Restrictions.Eq("Password", pwd));

            if (list.Count == 0)
                return null;

            return list[0];
        }

        public void UpdateOnLine(string userName, bool logOut)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                UserDAO userDAO = new UserDAO();
                userDAO.UpdateOnLine(userName, logOut);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
            }
        }

        public IList<UserEntity> FindByEmployeeID(long employeeID)
        {
            UserDAO userDAO = new UserDAO();

            return userDAO.FindByEmployeeID(employeeID);
        }


        public UserEntity FindByLoginUserName(string loginUserName)
        {
            UserDAO userDAO = new UserDAO();

            IList<UserEntity> userList = userDAO.FindByLoginUserName(loginUserName);
            // Returns the first match, or null when there is none; any further matches are
            // ignored.
            if (userList.Count == 0)
                return null;

            return userList[0];
        }

        /// <summary>
        /// Checks whether a login can be bound to employeeID. If the login's user already has
        /// employee 7 and 7 is passed, the result is true. If 8 is passed and some user already has
        /// employee 8, the result is false with a message. If nobody has 8, the result is true with
        /// an empty message. A missing login also returns false with a message.
        /// </summary>
        public bool CanModifyUser(string userName, long employeeID, out string msg)
        {
            UserDAO userDAO = new UserDAO();

            IList<UserEntity> userList = userDAO.FindByLoginUserName(userName);
            if (userList.Count == 0)
            {
                msg = "不存在该用户!";
                return false;
            }

            UserEntity user = userList[0];

            if (user.EmployeeID == employeeID)
            {
                msg = "";
                return true;
            }

            IList<UserEntity> employeeList = userDAO.FindByEmployeeID(employeeID);
            if (employeeList.Count > 0)
            {
                msg = "已经存在该职员的用户信息。不能修改!";
                return false;
            }

            msg = "";
            return true;

        }

        
        #endregion
    }
}
