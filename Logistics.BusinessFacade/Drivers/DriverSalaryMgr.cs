/*
 * Records driver salaries and spreads each saved salary over the related transport contracts. Save
 * is the central path. It cleans Accountant and Memo, then inserts or updates the salary keyed by
 * RelationPKID through DriverSalaryDAO inside an NHibernate transaction. It then writes an average
 * driver salary into YS_Pact while a SqlConnection transaction is also open, and finally commits
 * both or rolls both back on failure. The remaining public methods are thin query and delete
 * wrappers that create a new DAO for each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using log4net;
using Logistics.DAL;
using Logistics.Model.Drivers;
using Logistics.DAL.Drivers;
using Logistics.Model;
using Logistics.Utility;

namespace Logistics.BusinessFacade.Drivers
{
    /// <summary>
    /// 司机工资录入管理
    /// </summary>
    public class DriverSalaryMgr
    {
        /// <summary>
        /// Logger used by the failure path of Save.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(DriverSalaryMgr));

        #region 获取尚未保存司机工资的运周期信息
        /// <summary>
        /// 获取尚未保存司机工资的合同信息
        /// </summary>
        /// <returns>DataSet</returns>

        public DataSet NotDriverSalaryFind()
        {
            DriverSalaryDAO driverSalaryDAO = new DriverSalaryDAO();
            return driverSalaryDAO.NotDriverSalaryFind();
        }
        #endregion

        #region 删除司机工资
        /// <summary>
        /// 删除司机工资
        /// </summary>
        /// <param name="PKID">PKID</param>
        /// <returns>bool</returns>
        public bool Delete(int PKID)
        {
            DriverSalaryDAO driverSalaryDAO = new DriverSalaryDAO();
            return driverSalaryDAO.Delete(PKID);
        }
        #endregion

        #region 保存司机工资
        /// <summary>
        /// 保存司机工资
        /// </summary>
        /// <param name="data">合同信息</param>
        /// <returns>成功否</returns>
        
        public bool Save(DriverSalaryEntity data)
        {     
            DriverSalaryDAO driverSalaryDAO = new DriverSalaryDAO();
            // Accountant and Memo are cleaned before the entity reaches any DAO.
            SqlInjection(data);

            using (SqlConnection conn = new SqlConnection(OleDbHelper.ConnectionStringOA))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                { 
                    try
                    {
                         NHHelper.Instance.BeginTransaction();
                         // Saving twice for the same RelationPKID updates the row found here
                         // rather than inserting a second one. The found row's PKID is copied onto
                         // data so that Modify targets it.
                         DriverSalaryEntity entity= driverSalaryDAO.FindByRelationPKId(data.RelationPKID);
                        
                         if (entity != null)
                         {
                             data.PKID = entity.PKID;
                             driverSalaryDAO.Modify(data.PKID, data );
                         }
                         else
                         {
                             driverSalaryDAO.Insert(data);
                         }
                         // The pact average is written after the salary and before either commit,
                         // so a failure there also rolls back the salary change.
                         UpdatePactAvgDriverSalary(data, trans);
                         // NHibernate commits before the SqlTransaction.
                         NHHelper.Instance.CommitTransaction();
                         trans.Commit();
                         return true;
                   }
                   catch (Exception ex)
                   {
                       // Unlike the other managers, failures here are logged and reported as false
                       // instead of being rethrown.
                       NHHelper.Instance.RollbackTransaction();
                       trans.Rollback();
                       log.Error(ex);
                       return false;
                   }
                }
            }
        }

        /// <summary>
        /// Splits the combined main and vice driver salary evenly across the pacts linked to
        /// RelationPKID and writes that share into each pact's average-salary column.
        /// </summary>
        private void UpdatePactAvgDriverSalary(DriverSalaryEntity data, SqlTransaction tran)
        {
            DriverAccountPactDAO driverAccountPactDAO = new DriverAccountPactDAO(); 
            string pactIds = driverAccountPactDAO.GetPactIdsByPKID(data.RelationPKID, tran);

            decimal salary = StringHelper.ConvertToDecimal(data.MainDriverSalary) + StringHelper.ConvertToDecimal(data.ViceDriverSalary);
            string[] idParts = pactIds.Split(',');
            // The divisor is the count of comma-separated parts, including any part that later
            // fails to parse. Split always yields at least one part, so the divisor is never zero.
            // Example: main 3000, vice 1500 and pact ids "12, 15" give 4500 / 2 = 2250 for each
            // pact.
            salary /= idParts.Length;

            List<string> safeIds = new List<string>();
            // Only parts that parse as long are kept, and they are re-formatted with the invariant
            // culture, so the IN list holds nothing but numbers.
            foreach (string idPart in idParts)
            {
                long id;
                if (long.TryParse(idPart.Trim(), out id))
                    safeIds.Add(id.ToString(CultureInfo.InvariantCulture));
            }

            // The salary is formatted with the invariant culture, so the decimal separator in the
            // SQL text is always a dot whatever the server culture.
            string strSql = "Update YS_Pact set 平均司机工资=" + salary.ToString(CultureInfo.InvariantCulture) + " where PKID in(" + string.Join(",", safeIds.ToArray()) + ")";
            OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql);
        }
        #endregion

        #region 通过relationPKID查询司机工资
        /// <summary>
        /// 通过relationPKID查询司机工资
        /// </summary>
        /// <param name="relationPKID">relationPKID</param>
        /// <returns>司机工资实体</returns>
        public DriverSalaryEntity FindByRelationPKId(string relationPKID)
        {
            DriverSalaryDAO driverSalaryDAO = new DriverSalaryDAO();
            return driverSalaryDAO.FindByRelationPKId(relationPKID);
        }
        #endregion         

        #region 插入新司机工资
        /// <summary>
        /// 插入新司机工资
        /// </summary>
        /// <param name="data">司机工资信息</param>
        /// <returns>成功否</returns>
        public bool Insert(DriverSalaryEntity data)
        {
            //保存逻辑已写到Save方法中
            return false;
        }
        #endregion

        #region 修改司机工资
        /// <summary>
        /// 修改司机工资
        /// </summary>
        /// <param name="PKID">PKID</param>
        /// <param name="data">司机工资信息</param>
        /// <returns>成功否</returns>
        public bool Modify(int PKID, DriverSalaryEntity data)
        {
            //保存逻辑已写到Save方法中
            return false;
        }
        #endregion

        #region SQL注入
        /// <summary>
        /// SQL注入
        /// </summary>
        /// <param name="data">司机工资实体</param>
        private void SqlInjection(DriverSalaryEntity data)
        {
            data.Accountant = CleanString.CleanInput(data.Accountant, 100);
            data.Memo = CleanString.CleanInput(data.Memo, 200);            
        }
        #endregion

        #region 查找合同信息
        /// <summary>
        /// 查找合同信息
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet Find()
        {
            DriverSalaryDAO driverSalaryDAO = new DriverSalaryDAO();
            return driverSalaryDAO.Find();   
        }

        /// <summary>
        /// 查找合同信息
        /// </summary>
        /// <param name="truckNO">车牌</param>
        /// <param name="mainDriverName">主司机姓名</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">截止日期</param>
        /// <returns>DataSet</returns>
        public DataSet Find(string truckNO, string mainDriverName, string beginDate, string endDate)
        {
            DriverSalaryDAO driverSalaryDAO = new DriverSalaryDAO();
            // The text filters are cleaned but stay empty strings rather than becoming null.
            truckNO = CleanString.CleanInput(truckNO, 100);           
            mainDriverName =CleanString.CleanInput(mainDriverName, 100);
            
            // Convert.ToDateTime uses the current culture. An unparsable string throws
            // FormatException, and a null one becomes DateTime.MinValue before GetMaxTime or
            // GetMinTime is applied.
            DateTime endDateTime = Logistics.Utility.DateTimeHelper.GetMaxTime(Convert.ToDateTime(endDate));
            DateTime beginDateTime = Logistics.Utility.DateTimeHelper.GetMinTime(Convert.ToDateTime(beginDate));
            return driverSalaryDAO.Find(truckNO, mainDriverName, beginDateTime, endDateTime);   
        }
        #endregion

        #region 通过pkid查询司机工资
        /// <summary>
        /// 通过pkid查询司机工资
        /// </summary>
        /// <param name="pkid">pkid</param>
        /// <returns>司机工资实体</returns>
        public DriverSalaryEntity FindById(int pkid)
        {
            DriverSalaryDAO driverSalaryDAO = new DriverSalaryDAO();
            return driverSalaryDAO.FindById(pkid);
        }
        #endregion

        #region 根据保险单ID获取外输出账户明细的外输费用
        /// <summary>
        /// 根据保险单ID获取外输出账户明细的外输费用总计
        /// </summary>
        /// <param name="BaoZhangID">保险单ID</param>
        /// <returns>外输费用</returns>
        public decimal GetTotalOutForDriverSalary(int BaoZhangID)
        {
            DriverAccountDetailDAO driverAccountDetailDAO = new DriverAccountDetailDAO();
            // Reads from DriverAccountDetailDAO rather than from the salary DAO.
            return driverAccountDetailDAO.GetTotalOutForDriverSalary( BaoZhangID );
        }
        #endregion

    }
}
