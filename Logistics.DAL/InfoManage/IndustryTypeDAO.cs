/*
 * Reads the 客户行业表 lookup table: a name-filtered listing and a full listing as DataSets, an
 * existence check by exact name, and a lookup from name to PKID. Entity persistence comes from the
 * NHibernate base class, while these queries run raw SQL through OleDbHelper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;
using Logistics.Utility;

namespace Logistics.DAL.InfoManage
{
    public class IndustryTypeDAO:NHDAO<IndustryTypeEntity, Int32>
	{
		public IndustryTypeDAO()
		{}

        public DataSet Find(string name)
        {
          
            string strSql = null;
            // The pattern parameter is built even when name is empty. In that case the where
            // clause is left out and the parameter goes along unused, so every row is returned,
            // sorted by 行业名称.
            SqlParameter[] par = { new SqlParameter("@Name", "%" + name + "%") };
            if (!StringHelper.IsNullOrEmpty(name))
                strSql = @" where 行业名称 like @Name";
            strSql = @"select * from 客户行业表" + strSql + " Order By 行业名称";
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql, par);
        }

        public DataSet Find()
        {

            string strSql = null;
            strSql = @"select * from 客户行业表";
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql);
        }
        /// <summary>
        /// 判断客户行业
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ExitsIndustryType(string name) 
        {
            string strSql = null;
            SqlParameter[] par = { new SqlParameter("@Name", SqlDbType.VarChar, 100) };
            par[0].Value = name;
            // This is an exact match, not LIKE, and any matching row makes the name count as
            // existing.
            strSql = @"select * from 客户行业表 where 行业名称=@Name";
            DataSet ds = OleDbHelper.ExecuteDataset(CommandType.Text, strSql, par);
            return ds.Tables[0].Rows.Count > 0;
        }
        /// <summary>
        /// 根据客户行业名称得到客户行业ID。
        /// </summary>
        /// <param name="IndustryName"></param>
        /// <returns></returns>
        public int GetIndustryID(string IndustryName)
        {
            SqlParameter[] par = { new SqlParameter("@Name", SqlDbType.VarChar, 100) };
            par[0].Value = IndustryName;
            string strSql = @"select PKID from 客户行业表 WHERE 行业名称=@Name";
            // No match gives null and a null PKID gives an empty string; both return 0. With
            // duplicate names, the first row's PKID is used.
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
	}
}
