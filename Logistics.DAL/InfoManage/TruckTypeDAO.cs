/*
 * Maintains the vehicle model list in JB_车辆型号表 with parameterized SQL through OleDbHelper. An
 * insert starts a model in state '正常', a modify changes only the name, and a delete is soft and
 * sets the state to '作废'. Each write reports whether any row was affected, and Find returns every
 * row whatever its state.
 */
using

System;
using System.Data;
using System.Data.SqlClient;

using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 车辆型号
    /// </summary>
    public class TruckTypeDAO
    {
        /// <summary>
        /// 新增型号
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Insert(TruckTypeEntity data)
        {
            ///新增型号
            string sql = "insert into JB_车辆型号表(型号名称,状态) values (@Name,@State)";
            ///参数
            SqlParameter[] parameters = 
            {
                new SqlParameter("@Name",SqlDbType.VarChar,100),
                 new SqlParameter("@State",SqlDbType.VarChar,100)
            };
            ///参数赋值
            parameters[0].Value = data.Name;
            // The state is fixed to '正常' on insert; data.Name is the only value taken from the
            // entity.
            parameters[1].Value = "正常";
            bool sign = true;
            // rows is the affected count, so a successful insert gives 1 and therefore true.
            int rows = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);

            if (rows == 0)
                sign = false;
            else
                sign = true;

            return sign;
        }

        /// <summary>
        /// 修改车辆型号
        /// </summary>
        /// <param name="PKID"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Modify(int PKID, TruckTypeEntity data)
        {
            ///修改型号
            string sql = "update JB_车辆型号表 set 型号名称 = @Name where PKID = @PKID";
            ///参数列表
            SqlParameter[] parameters = 
            {
                new SqlParameter("@Name",SqlDbType.VarChar,100),
                new SqlParameter("@PKID",SqlDbType.Int)
            };
            ///参数赋值
            parameters[0].Value = data.Name;
            // Only 型号名称 changes and the state is left as it is, so a voided model can still be
            // renamed and return true.
            parameters[1].Value = PKID;
            bool sign = true;
            int rows = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);

            if (rows == 0)
                sign = false;
            else
                sign = true;

            return sign;
        }

        /// <summary>
        /// 删除车辆型号
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool Delete(int PKID)
        {
            ///修改数据状态
            string sql = "Update  JB_车辆型号表 set 状态='作废' where PKID = @PKID";
            ///参数列表
            SqlParameter[] parameters = 
            {
                new SqlParameter("@PKID",SqlDbType.Int)
            };
            ///参数赋值
            parameters[0].Value = PKID;
            bool sign = true;
            int rows = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);

            // The row stays in the table. An unknown PKID updates nothing and returns false, while
            // voiding an already voided row still matches and returns true.
            if (rows == 0)
                sign = false;
            else
                sign = true;

            return sign;
        }

        /// <summary>
        /// 查询所有型号
        /// </summary>
        /// <returns></returns>
        public DataSet Find()
        {
            // There is no state filter, so voided models marked '作废' are returned alongside normal
            // ones.
            string sql = "select * from JB_车辆型号表";

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
    }
}
