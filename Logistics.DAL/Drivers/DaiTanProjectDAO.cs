/*
 * Writes and reads SJ_DaiTanProject rows with hand-built parameterized SQL instead of the
 * NHibernate base class. Insert fills in defaults for the state and the gas-card flag. Modify
 * changes the name, flag and memo but never the state, and Delete only marks the row '作废'. Find
 * lists rows that are not void, while FindById also returns a voided row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.Drivers;

namespace Logistics.DAL.Drivers
{
    /// <summary>
    /// 待摊项目（SJ_DaiTanProject）的数据访问。删除为逻辑删除（状态='作废'）。
    /// </summary>
    public class DaiTanProjectDAO
    {
        /// <summary>
        /// 新增待摊项目
        /// </summary>
        public bool Insert(DaiTanProjectEntity data)
        {
            string strSql = "insert into SJ_DaiTanProject(名称,状态,是否加油卡,备注) values (@Name,@State,@IsGasCard,@Memo)";
            SqlParameter[] sqlParams = {
                                           new SqlParameter("@Name", SqlDbType.VarChar, 100),
                                           new SqlParameter("@State", SqlDbType.VarChar, 10),
                                           new SqlParameter("@IsGasCard", SqlDbType.VarChar, 2),
                                           new SqlParameter("@Memo", SqlDbType.VarChar, 200)
                                       };
            sqlParams[0].Value = data.Name;
            // An empty state is stored as '正常' and an empty gas-card flag as '否', so new rows are
            // never blank in either column and Find lists them.
            sqlParams[1].Value = string.IsNullOrEmpty(data.State) ? "正常" : data.State;
            sqlParams[2].Value = string.IsNullOrEmpty(data.IsGasCard) ? "否" : data.IsGasCard;
            sqlParams[3].Value = data.Memo;
            int n = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, sqlParams);
            // True when the insert affected a row.
            return n > 0;
        }

        /// <summary>
        /// 修改待摊项目
        /// </summary>
        public bool Modify(int PKID, DaiTanProjectEntity data)
        {
            // The state column is left out, so editing a voided project does not bring it back.
            string strSql = "update SJ_DaiTanProject set 名称=@Name,是否加油卡=@IsGasCard,备注=@Memo where PKID=@PKID";
            SqlParameter[] sqlParams = {
                                           new SqlParameter("@Name", SqlDbType.VarChar, 100),
                                           new SqlParameter("@IsGasCard", SqlDbType.VarChar, 2),
                                           new SqlParameter("@Memo", SqlDbType.VarChar, 200),
                                           new SqlParameter("@PKID", SqlDbType.Int)
                                       };
            sqlParams[0].Value = data.Name;
            sqlParams[1].Value = string.IsNullOrEmpty(data.IsGasCard) ? "否" : data.IsGasCard;
            sqlParams[2].Value = data.Memo;
            sqlParams[3].Value = PKID;
            int n = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, sqlParams);
            // False when no row has this PKID.
            return n > 0;
        }

        /// <summary>
        /// 删除待摊项目（置为作废，已录入的车辆待摊费用仍可引用它）
        /// </summary>
        public bool Delete(int PKID)
        {
            // Running this on an already voided row still returns true, because the row still
            // matches the WHERE.
            string strSql = "update SJ_DaiTanProject set 状态='作废' where PKID=@PKID";
            SqlParameter[] sqlParams = { new SqlParameter("@PKID", SqlDbType.Int) };
            sqlParams[0].Value = PKID;
            int n = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, sqlParams);
            return n > 0;
        }

        /// <summary>
        /// 查询所有未作废的待摊项目
        /// </summary>
        public DataSet Find()
        {
            // ISNULL counts a row with a null state as not void, so that row is listed.
            string strSql = "select PKID,名称,状态,是否加油卡,备注 from SJ_DaiTanProject where ISNULL(状态,'')<>'作废' order by PKID";
            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql);
        }

        /// <summary>
        /// 按主键取待摊项目，没有则返回null
        /// </summary>
        public DaiTanProjectEntity FindById(int pkid)
        {
            // There is no state filter here, so a voided project is still returned by key.
            string strSql = "select PKID,名称,状态,是否加油卡,备注 from SJ_DaiTanProject where PKID=@PKID";
            SqlParameter[] sqlParams = { new SqlParameter("@PKID", SqlDbType.Int) };
            sqlParams[0].Value = pkid;
            DaiTanProjectEntity entity = null;
            using (SqlDataReader rd = OleDbHelper.ExecuteReader(CommandType.Text, strSql, sqlParams))
            {
                if (rd.Read())
                {
                    entity = new DaiTanProjectEntity();
                    entity.PKID = Convert.ToInt32(rd["PKID"]);
                    // string.Concat turns a DBNull column into an empty string, so these fields
                    // are "" rather than null for null columns.
                    entity.Name = string.Concat(rd["名称"]);
                    entity.State = string.Concat(rd["状态"]);
                    entity.IsGasCard = string.Concat(rd["是否加油卡"]);
                    entity.Memo = string.Concat(rd["备注"]);
                }
            }
            // Null when no row matched; the using block closes the reader either way.
            return entity;
        }
    }
}
