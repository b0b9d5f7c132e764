/*
 * Reads customer data from JB_Customer and the V_JB_Customer view, using hand-written SQL through
 * OleDbHelper and, for customer numbers, the inherited NHibernate criteria lookup. Lookups by name
 * return a count, a PKID or a DataSet, and 0 stands for no match in the ID lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;
using Logistics.Utility;
using NHibernate.Criterion;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 客服管理数据层操作类
    /// </summary>
    public class CustomerDAO : NHDAO<CustomerEntity, long>
    {
        /// <summary>
        /// 返回ID最大的客户
        /// </summary>
        /// <returns></returns>
        public CustomerEntity GetMaxPKIDCustomer()
        {
            string strSql = "select max(PKID) as MaxPKID from JB_Customer";
            // Prefixing "0" turns a NULL maximum (empty table) into "0", giving 0; a maximum of 42
            // becomes "042" and parses to 42.
            int maxPKID = Convert.ToInt32("0"+OleDbHelper.ExecuteScalar(CommandType.Text, strSql));
            // The entity is then loaded by that ID; with an empty table the lookup is for PKID 0.
            CustomerDAO cdDao = new CustomerDAO();
            return cdDao.GetById(maxPKID);
        }
        public DataSet AllCustomerName( )
        {
            string sql = "select PKID,客户名称 from JB_Customer Order By 客户名称";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
            
        }

        public bool ExistCustomerName(string customerName)
        {
            string sqlexist = "select count(*) from JB_Customer where [客户名称]=@CustomerName";
            // A null name is matched as an empty string; the result is true when at least one
            // customer has exactly this name.
            SqlParameter[] parms = { new SqlParameter("@CustomerName", customerName ?? "") };
            int count = int.Parse(OleDbHelper.ExecuteScalar(CommandType.Text, sqlexist, parms).ToString());
            return count > 0; 
        }
        /// <summary>
        /// Each non-blank argument adds one condition: name and contact person as substring LIKE
        /// matches, department and city as exact matches. All-blank arguments list every customer,
        /// ordered by name.
        /// </summary>
        public DataSet FindCustomer(string customerName, string linkman,string BigDepartmentID ,string CityID)//模糊查询
        {
            //客户名称，联系人
            string strWhere = " where 1=1" ;
            List<SqlParameter> parms = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(customerName))
            {
                strWhere +=" AND cus.客户名称 like @customerName";
                parms.Add(new SqlParameter("@customerName", "%" + customerName + "%"));
            }

            if (!StringHelper.IsNullOrEmpty(linkman))
            {
                if (StringHelper.IsNullOrEmpty(strWhere))
                    strWhere += " AND  cus.联系人 like @linkman";
                else
                    strWhere += " and cus.联系人 like @linkman";
                parms.Add(new SqlParameter("@linkman", "%" + linkman + "%"));
            }

            if (!StringHelper.IsNullOrEmpty(BigDepartmentID))
            {                
                  strWhere += " AND BigDepartmentID=@BigDepartmentID";
                  parms.Add(new SqlParameter("@BigDepartmentID", BigDepartmentID));
            }

            if (!StringHelper.IsNullOrEmpty(CityID))
            {                
                strWhere += " AND CityID=@CityID";
                parms.Add(new SqlParameter("@CityID", CityID));
            }
            
            // The LEFT JOIN keeps customers with no industry row; for them 所属行业名称 is NULL.
            string sql = "select cus.*,hy.行业名称  as 所属行业名称 from (V_JB_Customer as cus left join 客户行业表 as hy on hy.PKID=cus.所属行业) "
                + strWhere +" Order By 客户名称";

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }
        /// <summary>
        /// 根据客户名称获得客户PKID
        /// </summary>
        /// <param name="CustomerName"></param>
        /// <returns></returns>
        public long GetCustomerID(string CustomerName)
        {
            SqlParameter[] parms ={
             new SqlParameter("@Name", SqlDbType.VarChar, 100)};

            parms[0].Value = CustomerName;
            string sql = "select PKID from JB_Customer WHERE 客户名称=@Name";
            object rtn = OleDbHelper.ExecuteScalar(CommandType.Text, sql, parms);
            // No matching row gives null, and a NULL PKID gives DBNull, whose text is empty, so
            // both cases return 0. With duplicate names, the first returned row's PKID is used.
            if (rtn == null) return 0;
            if (rtn.ToString() == "")
                return 0;
            return Convert.ToInt64(rtn);
        }
        /// <summary>
        /// 根据客户编号获得一个客户的实体的属性
        /// </summary>
        /// <param name="CustomerNo"></param>
        /// <returns></returns>
        public CustomerEntity GetCustomerByCustomerNo(string CustomerNo)
        {
            // Returns the first customer whose CustomerID equals the given number, or null when
            // none does.
            IList<CustomerEntity> customers = GetByCriteria(Restrictions.Eq("CustomerID", CustomerNo));
            if (customers.Count== 0)
            {
                return null;
            }
            else
            {
                return customers[0];
            }
            

        }
   }
}
