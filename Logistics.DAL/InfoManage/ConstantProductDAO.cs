/*
 * Data access for frequently shipped goods in JB_ConstantProduct. Single entities come from
 * NHibernate by id. Listing, name-existence checks and lookups by name run SQL through
 * OleDbHelper, and each of these three filters on DataState differently.
 */
using System;
using System.Data;

using NHibernate;
using NHibernate.Criterion;

using Logistics.Model.InfoManage;
using System.Data.SqlClient;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 常发货物资料
    /// </summary>
    public class ConstantProductDAO
        :NHDAO<ConstantProductEntity,int>
    {
        /// <summary>
        /// 根据ID获取常发货物实体
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public ConstantProductEntity GetConstantProduct(int PKID)
        {
            // Uses the inherited NHibernate Get, which returns null when no row has that id.
            return GetById(PKID);
        }

        /// <summary>
        /// 查询常发货物
        /// </summary>
        /// <returns></returns>
        public DataSet Find()
        {
            string sql = null;
            // Lists every row except those marked '作废', ordered by ListOrder.
            sql = "select * from JB_ConstantProduct where DataState<>'作废' Order By ListOrder";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }

        public bool ExistConstantProductName(string name)
        {
            // Counts rows with that name whatever their DataState, so a voided product still
            // counts as existing.
            string sql = "select count(*) from JB_ConstantProduct where [ProductName]=@ProductName";
            SqlParameter[] parameters =
            {
                new SqlParameter("@ProductName",SqlDbType.VarChar)
            };
            parameters[0].Value = (object)name ?? DBNull.Value;
            // COUNT(*) always yields one number. It is parsed through its string form, and any
            // count above zero means the name exists.
            int num = int.Parse(OleDbHelper.ExecuteScalar(CommandType.Text, sql, parameters).ToString());
            return (num > 0);
        }
        /// <summary>
        /// 根据货物名称查询出货名称，危险品等级，类项，页号
        /// </summary>
        /// <param name="ProductName"></param>
        /// <returns></returns>
        public DataSet FindByProductName(string ProductName)
        {
            // Unlike Find, this requires DataState to be exactly '正常', so rows in any other state
            // are excluded.
            string sql = "select * from JB_ConstantProduct where DataState='正常' AND ProductName = @ProductName";
            SqlParameter[] parameters =
            {
                new SqlParameter("@ProductName",SqlDbType.VarChar)
            };

            parameters[0].Value = ProductName;

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters);
        }

    }
}
