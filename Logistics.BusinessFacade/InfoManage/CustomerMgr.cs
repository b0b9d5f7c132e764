/*
 * Manages customer records through CustomerDAO: numbering, existence checks, saving, deleting and
 * several lookups. Save and Delete run inside the NHHelper.Instance transaction and roll back, log
 * and rethrow on failure. Every other method calls a new DAO directly. GetCurrentCustomerNO only
 * computes the next customer number from existing data; it writes nothing, so the number is not
 * reserved.
 */
using System;
using System.Data;
using log4net;
using Logistics.Utility;
using Logistics.Model.InfoManage;
using Logistics.DAL.InfoManage;
using Logistics.DAL;
using Logistics.SystemFramework;

namespace Logistics.BusinessFacade.InfoManage
{
    /// <summary>
    ///顾客管理的摘要说明。
    /// </summary>
    public class CustomerMgr
    {
        /// <summary>
        /// Logger used by GetCurrentCustomerNO and the write methods.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(CustomerMgr));
        public CustomerMgr()
        { }

        #region 获取当前最大的客户编号
        #region public string GetCurrentCustomerNO()
        /// <summary>
        /// 获取当前最大的客户编号
        /// </summary>
        /// <returns>string</returns>
        public string GetCurrentCustomerNO()
        {
            CustomerDAO customerDAO = new CustomerDAO();
            // The next number is built from the CustomerID of the record returned by
            // GetMaxPKIDCustomer.
            CustomerEntity customer = customerDAO.GetMaxPKIDCustomer();

            int customerNO = 0;
            int beginNumIndex = -1, lenNum = 0;

            try
            {
                // Scans from the end for the last non-digit character, and everything after it is
                // the numeric suffix. If every character is a digit, beginNumIndex stays -1 and
                // the whole ID counts as the number.
                for (int i = customer.CustomerID.Length - 1; i >= 0; i--)
                {
                    if (!Char.IsNumber(customer.CustomerID[i]))
                    {
                        beginNumIndex = i;
                        break;
                    }
                }

                // Example: "KH0099" gives beginNumIndex 1, lenNum 4, prefix "KH", number 99 and
                // result "KH0100". "KH9999" becomes "KH10000" because PadLeft only pads and never
                // truncates.
                lenNum = customer.CustomerID.Length - beginNumIndex - 1;
                string beginStr = customer.CustomerID.Substring(0, beginNumIndex + 1);
                customerNO = Convert.ToInt32(customer.CustomerID.Substring(beginNumIndex + 1));
                customerNO++;
                return beginStr + customerNO.ToString().PadLeft(lenNum, '0');
            }
            catch (Exception ex)
            {
                // Any failure is logged and falls back to "00001". Failures include a null record,
                // an ID ending in a non-digit (Convert.ToInt32 of an empty string) and a suffix
                // beyond the int range.
                log.Error(ex);
                return "00001";
            }
        }
        #endregion
        #endregion    

        #region 是否存在客户名称
        #region public bool ExistCustomerName( string customerName )
        /// <summary>
        /// 是否存在客户姓名
        /// </summary>
        /// <param name="customerName">客户姓名</param>
        /// <returns>bool</returns>
        public bool ExistCustomerName(string customerName)
        {
            CustomerDAO customerDAO = new CustomerDAO();
            // The name is passed to the DAO without cleaning.
            return customerDAO.ExistCustomerName(customerName);        
        }
        #endregion
        #endregion

        #region 保存客户
        #region public void Save( CustomerEntity customer )
        /// <summary>
        /// 保存客户(包括新增和更新)
        /// </summary>
        /// <param name="customer">客户实体</param>
        public void Save(CustomerEntity customer)
        {
            CustomerDAO customerDAO = new CustomerDAO();
            // Twelve text fields are cleaned, all with the same limit of 100, before the
            // transaction starts.
            customer.CustomerID = CleanString.CleanInput(customer.CustomerID, 100);
            customer.CustomerName = CleanString.CleanInput(customer.CustomerName, 100);
            customer.Tel = CleanString.CleanInput(customer.Tel, 100);
            customer.Fax = CleanString.CleanInput(customer.Fax, 100);
            customer.Address = CleanString.CleanInput(customer.Address, 100);
            customer.Postalcode = CleanString.CleanInput(customer.Postalcode, 100);
            customer.Linkman = CleanString.CleanInput(customer.Linkman, 100);
            customer.Mobile = CleanString.CleanInput(customer.Mobile, 100);
            customer.CustomerType = CleanString.CleanInput(customer.CustomerType, 100);
            customer.Property = CleanString.CleanInput(customer.Property, 100);
            customer.Scale = CleanString.CleanInput(customer.Scale, 100);
            customer.EMail = CleanString.CleanInput(customer.EMail, 100);  
            
            try
            {
                NHHelper.Instance.BeginTransaction();
                // A PKID of 0 marks a new customer to insert, and any other value updates the
                // existing row.
                if (customer.PKID == 0)
                {
                    customerDAO.Save(customer);
                }
                else
                {
                    customerDAO.Update(customer);
                }

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }
        #endregion
        #endregion

        #region 删除指定ID的客户信息
        #region public void Delete( int PKID )
        /// <summary>
        /// 删除指定ID的客户信息
        /// </summary>
        /// <param name="PKID">PKID</param>
        public void Delete(int PKID)
        {
            CustomerDAO customerDAO = new CustomerDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                CustomerEntity customer = customerDAO.GetById(PKID);
                // A missing customer is not an error, and the transaction is still committed.
                if (customer != null)
                {
                    customerDAO.Delete(customer);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }
        #endregion
        #endregion

        #region 获取所有客户
        #region public DataSet AllCustomerName()
        /// <summary>
        /// 获取所有客户
        /// </summary>
        /// <returns></returns>
        public DataSet AllCustomerName()
        {                                  
            CustomerDAO customerDAO = new CustomerDAO();
            return customerDAO.AllCustomerName();
        }
        #endregion
        #endregion

        #region 查询客户
        #region public DataSet FindCustomer( string customerName, string linkman, string BigDepartmentID, string CityID )
        /// <summary>
        /// 查询客户
        /// </summary>
        /// <param name="customerName">客户名称</param>
        /// <param name="linkman">联系人</param>
        /// <param name="BigDepartmentID">大部门ID</param>
        /// <param name="CityID">城市ID</param>
        /// <returns>DataSet</returns>
        public DataSet FindCustomer(string customerName, string linkman, string BigDepartmentID, string CityID)
        {
            CustomerDAO customerDAO = new CustomerDAO();
            // Blank name or linkman filters become null. BigDepartmentID and CityID are passed on
            // as received.
            customerName = CleanString.CleanInput(customerName, 100);
            customerName = customerName.Length == 0 ? null : customerName;
            linkman = CleanString.CleanInput(linkman, 100);
            linkman = linkman.Length == 0 ? null : linkman;
            return customerDAO.FindCustomer(customerName, linkman, BigDepartmentID, CityID);
       }
        #endregion
        #endregion

        #region 通过ID查询客户信息
        #region public CustomerEntity GetCustomerByPKID( int PKID )
        /// <summary>
        /// 通过ID查询客户信息
        /// </summary>
        /// <param name="PKID">PKID</param>
        /// <returns>CustomerEntity</returns>
        public CustomerEntity GetCustomerByPKID(int PKID)
        {
            CustomerDAO customerDAO = new CustomerDAO();
            return customerDAO.GetById(PKID);
        }
        #endregion
        #endregion

        #region 通过客户编号获取客户详细信息
        #region public CustomerEntity GetCustomerByCustomerNo( string CustomerNo )
        /// <summary>
        /// 通过客户编号获取客户详细信息
        /// </summary>
        /// <param name="CustomerNo">客户编号</param>
        /// <returns>CustomerEntity</returns>
        public CustomerEntity GetCustomerByCustomerNo(string CustomerNo)
        {
            CustomerDAO customerDAO = new CustomerDAO();
            // The number is cleaned but is not turned into null when empty.
            CustomerNo = CleanString.CleanInput(CustomerNo, 100);
            return customerDAO.GetCustomerByCustomerNo(CustomerNo);
        }
        #endregion
        #endregion

        #region 通过客户编号获取客户ID
        #region public long GetCustomerID( string CustomerName )
        /// <summary>
        /// 通过客户编号获取客户ID
        /// </summary>
        /// <param name="CustomerName">客户编号</param>
        /// <returns>long</returns>
        public long GetCustomerID(string CustomerName)
        {
            CustomerDAO customerDAO = new CustomerDAO();
            // The argument is passed to the DAO as received, without cleaning.
            return customerDAO.GetCustomerID(CustomerName);
        }
        #endregion
        #endregion            
    }
}
