/*
 * Employee facade over EmployeeDAO. Insert and Modify first clean the entity's text fields through
 * SqlInjection, then run the DAO write inside an NHHelper.Instance transaction that rolls back and
 * rethrows on failure. Delete uses the same transaction pattern. FindEmployee cleans its filters
 * and turns blanks into null, while most other members hand their arguments straight to the DAO.
 * GetEmployeeByID is the only read here that closes the NHHelper session afterwards.
 */
using System;
using System.Data;
using log4net;
using Logistics.DAL.InfoManage;
using Logistics.DAL;
using Logistics.Model.InfoManage;
using System.Collections.Generic;
using Logistics.Utility;

namespace Logistics.BusinessFacade.InfoManage
{
    public class EmployeeMgr
    {
        private ILog log = log4net.LogManager.GetLogger(typeof(EmployeeMgr));

        public void Insert(EmployeeEntity employeeData)
        {
            EmployeeDAO accessor = new EmployeeDAO();
            // Cleaning runs before the try, so an exception here happens before any transaction
            // begins and is neither logged nor rolled back.
            SqlInjection(employeeData);
            try
            {
                NHHelper.Instance.BeginTransaction();
                accessor.Save(employeeData);
                NHHelper.Instance.CommitTransaction();
            }
            catch(Exception ex)
            {
                // The error is logged before rollback, so the log entry is written even if
                // RollbackTransaction itself throws.
                log.Error(ex);
                NHHelper.Instance.RollbackTransaction();
                throw;
            }
        }

        public void Modify(EmployeeEntity employeeData)
        {
            EmployeeDAO accessor = new EmployeeDAO();
            SqlInjection(employeeData);
            try
            {
                NHHelper.Instance.BeginTransaction();
                accessor.Update(employeeData);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                NHHelper.Instance.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Overwrites six text properties on the passed entity itself, so the caller's object holds
        /// the cleaned values afterwards. Tel and FamilyAddress get 200 as the second argument, the
        /// other four get 100.
        /// </summary>
        private void SqlInjection(EmployeeEntity employeeData)
        {
            employeeData.PersonCode = CleanString.CleanInput(employeeData.PersonCode, 100);
            employeeData.Name = CleanString.CleanInput(employeeData.Name, 100);
            employeeData.Sex = CleanString.CleanInput(employeeData.Sex, 100);
            employeeData.Tel = CleanString.CleanInput(employeeData.Tel, 200);
            employeeData.School = CleanString.CleanInput(employeeData.School, 100);
            employeeData.FamilyAddress = CleanString.CleanInput(employeeData.FamilyAddress, 200);
        }

        /// <summary>
        /// Loads by key and deletes only if a row is found. True is returned whenever the
        /// transaction commits, including when no employee had that key.
        /// </summary>
        public bool Delete(int PKID)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                EmployeeEntity employee = new EmployeeEntity();
                EmployeeDAO dao = new EmployeeDAO();
                employee = dao.GetById(PKID);
                if (employee != null) dao.Delete(employee);

                NHHelper.Instance.CommitTransaction();
                return true;
            }
            catch
            {
                // This bare catch rolls back and rethrows without logging, unlike Insert and
                // Modify.
                NHHelper.Instance.RollbackTransaction();
                throw;
            }
        }
        public DataSet AllEmployeeName()
        {
            EmployeeDAO accessor = new EmployeeDAO();
            return accessor.AllEmployeeName();
        }
        public DataSet AllEmployeeNamePost(string jobID)
        {
            EmployeeDAO accessor = new EmployeeDAO();
            return accessor.AllEmployeeNamePost(jobID);
        }
        /// <summary>
        /// 查找工号是否重复。
        /// </summary>
        /// <param name="EmployeeID">要查找的工号。</param>
        /// <param name="state">状态</param>
        public bool isRepeatEmployeeID(string EmployeeID, int state)
        {
            // EmployeeID and state go to the DAO as given, without the cleaning that FindEmployee
            // applies to its filters.
            EmployeeDAO accessor = new EmployeeDAO();
            return accessor.isRepeatEmployeeID(EmployeeID, state);
        }
        public DataSet FindEmployee(string employeeName, string department, string job)
        {
            EmployeeDAO accessor = new EmployeeDAO();

            employeeName = CleanString.CleanInput(employeeName, 100);
            // A filter that is empty after cleaning becomes null before reaching the DAO. For
            // example, an empty employeeName reaches FindEmployee as null while the other filters
            // keep their cleaned text.
            employeeName = employeeName.Length <= 0 ? null : employeeName;
            department = CleanString.CleanInput(department, 100);
            department = department.Length <= 0 ? null : department;
            job = CleanString.CleanInput(job, 100);
            job = job.Length <= 0 ? null : job;
            return accessor.FindEmployee(employeeName, department, job);
        }

        public EmployeeEntity GetEmployeeByID(long PKID)
        {
            try
            {
                EmployeeDAO accessor = new EmployeeDAO();
                return accessor.GetById(PKID);
            }
            finally
            {
                // The session is closed in finally, on success and on exception, after the entity
                // has been fetched. The returned object therefore outlives the session it was
                // loaded in.
                NHHelper.Instance.CloseSession();
            }
        }

        public bool GetZPKID(long pkid)
        {
            EmployeeDAO accessor = new EmployeeDAO();
            return accessor.GetZPKID(pkid);
        }

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <returns>类型为是 司机 的数据</returns>
        public DataSet AllDriverName()
        {
            EmployeeDAO accessor = new EmployeeDAO();
            return accessor.AllDriverName();
        }

        /// <summary>
        /// 获取数据源 
        /// </summary>
        /// <returns>类型为是 司机 的数据</returns>
        public IList<EmployeeEntity> ListAllDriver()
        {
            EmployeeDAO accessor = new EmployeeDAO();
            // Returns entities, where AllDriverName returns a DataSet.
            return accessor.ListAllDriver();
        }

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <param name="peName">员工姓名</param>
        /// <returns>姓名和peName一致，并且类型为是司机的员工</returns>
        public DataSet OneDriverDS(string peName)
        {

            EmployeeDAO accessor = new EmployeeDAO();
            // peName goes to the DAO uncleaned, as in ListOneDriver.
            return accessor.OneDriverDS(peName);
        }

        /// <summary>
        /// 获取司机ID号 
        /// </summary>
        /// <param name="EmployeeName">司机姓名</param>
        /// <returns>司机ID号</returns>
        public long GetEmployeeID(String EmployeeName)
        {

            EmployeeDAO accessor = new EmployeeDAO();
            // Returns the ID as a long, matching the parameter of GetEmployeeByID, whereas Delete
            // takes an int key. EmployeeName is passed uncleaned.
            return accessor.GetEmployeeID(EmployeeName);
        }

        /// <summary>
        /// 获取某位司机的数据源
        /// </summary>
        /// <param name="peName">员工姓名</param>
        /// <returns>姓名和peName一致，并且类型为是司机的员工</returns>
        public IList<EmployeeEntity> ListOneDriver(string peName)
        {

            EmployeeDAO accessor = new EmployeeDAO();
            return accessor.ListOneDriver(peName);
        }

        /// <summary>
        /// 通过登陆账号来查找用户实体
        /// </summary>
        /// <param name="loginUserName">登陆账号</param>
        /// <returns>用户实体EmployeeEntity</returns>
        public EmployeeEntity GetEmployeeByLoginUserName(string loginUserName)
        {
            EmployeeDAO accessor = new EmployeeDAO();
            // loginUserName is passed as given, and unlike GetEmployeeByID this read does not
            // close the session.
            return accessor.GetEmployeeByLoginUserName(loginUserName);
        }
    }
}
