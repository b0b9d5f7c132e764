/*
 * Maps SJ_DriverPrice rows, whose columns have Chinese names, to and from DriverPriceEntity with
 * hand-written parameterised SQL sent through OleDbHelper; the class is not an NHDAO subclass.
 * Insert, Modify and Delete report success as an affected-row count above zero, and Delete removes
 * the row physically rather than marking it. Find hands back one driver's raw rows as a DataSet
 * for listing. Get builds a single entity from a reader, turning NULL columns into 0 or an empty
 * string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 司机运价（SJ_DriverPrice）的数据访问
    /// </summary>
    public class DriverPriceDAO
    {
        /// <summary>
        /// 新加一行司机运价，成功返回true
        /// </summary>
        public bool Insert(DriverPriceEntity driverPriceData)
        {
            // Values bind by parameter name in the SQL, so the array order only has to match the
            // parms[i] assignments that follow.
            string sqlStr = "Insert Into SJ_DriverPrice(司机PKID,起点,终点,里程,重货价格,抛货价格) values(@DriverPKID,@BeginPoint,@EndPoint,@Course,@DeadweightPrice,@CubagePrice)";
            SqlParameter[] parms = { new SqlParameter("@DriverPKID", SqlDbType.Int),
                                    new SqlParameter("@BeginPoint", SqlDbType.VarChar, 100),
                                    new SqlParameter("@EndPoint", SqlDbType.VarChar, 100),
                                    new SqlParameter("@Course", SqlDbType.Decimal),
                                    new SqlParameter("@DeadweightPrice", SqlDbType.Decimal),
                                    new SqlParameter("@CubagePrice", SqlDbType.Decimal)};
            parms[0].Value = driverPriceData.DriverPKID;
            parms[1].Value = driverPriceData.BeginPoint;
            parms[2].Value = driverPriceData.EndPoint;
            parms[3].Value = driverPriceData.Course;
            parms[4].Value = driverPriceData.DeadweightPrice;
            parms[5].Value = driverPriceData.CubagePrice;
            int rslt = OleDbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, parms);
            // True when the returned affected-row count is above zero.
            return rslt > 0;
        }

        /// <summary>
        /// 修改司机运价（按 PKID），成功返回true
        /// </summary>
        public bool Modify(DriverPriceEntity driverPriceData)
        {
            // Every column is overwritten from the entity, so the caller must pass a fully filled
            // entity, not just the changed fields; a PKID that matches no row affects 0 rows and
            // returns false.
            string sqlStr = "update SJ_DriverPrice set 司机PKID=@DriverPKID,起点=@BeginPoint,终点=@EndPoint,里程=@Course,重货价格=@DeadweightPrice,抛货价格=@CubagePrice where PKID=@PKID";
            SqlParameter[] parms = { new SqlParameter("@DriverPKID", SqlDbType.Int),
                                    new SqlParameter("@BeginPoint", SqlDbType.VarChar, 100),
                                    new SqlParameter("@EndPoint", SqlDbType.VarChar, 100),
                                    new SqlParameter("@Course", SqlDbType.Decimal),
                                    new SqlParameter("@DeadweightPrice", SqlDbType.Decimal),
                                    new SqlParameter("@CubagePrice", SqlDbType.Decimal),
                                    new SqlParameter("@PKID", SqlDbType.Int)};
            parms[0].Value = driverPriceData.DriverPKID;
            parms[1].Value = driverPriceData.BeginPoint;
            parms[2].Value = driverPriceData.EndPoint;
            parms[3].Value = driverPriceData.Course;
            parms[4].Value = driverPriceData.DeadweightPrice;
            parms[5].Value = driverPriceData.CubagePrice;
            parms[6].Value = driverPriceData.PKID;
            int rslt = OleDbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, parms);
            return rslt > 0;
        }

        /// <summary>
        /// 删除一行司机运价，成功返回true
        /// </summary>
        public bool Delete(int PKID)
        {
            // A physical delete, unlike the '作废' marking used for departments and posts; an
            // unknown PKID returns false.
            string sqlStr = "delete from SJ_DriverPrice where PKID=@PKID";
            SqlParameter[] parms = { new SqlParameter("@PKID", SqlDbType.Int) };
            parms[0].Value = PKID;
            int rslt = OleDbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, parms);
            return rslt > 0;
        }

        /// <summary>
        /// 查询一个司机的所有运价
        /// </summary>
        public DataSet Find(int driverPKID)
        {
            // PKID is selected here so each listed row can be passed back to Modify, Delete or
            // Get.
            string sql = "select PKID,司机PKID,起点,终点,里程,重货价格,抛货价格 from SJ_DriverPrice where 司机PKID=@DriverPKID order by PKID";
            SqlParameter[] parms = { new SqlParameter("@DriverPKID", SqlDbType.Int) };
            parms[0].Value = driverPKID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms);
        }

        /// <summary>
        /// 按PKID取一行司机运价，没有则返回null
        /// </summary>
        public DriverPriceEntity Get(int PKID)
        {
            // PKID is not selected because the caller already holds it and passes it straight into
            // the constructor.
            string sql = "select 司机PKID,起点,终点,里程,重货价格,抛货价格 from SJ_DriverPrice where PKID=@PKID";
            SqlParameter[] parms = { new SqlParameter("@PKID", SqlDbType.Int) };
            parms[0].Value = PKID;
            DriverPriceEntity driverPriceData = null;
            // The using block closes the reader; only the first row is read, since a primary key
            // matches at most one.
            using (SqlDataReader reader = OleDbHelper.ExecuteReader(CommandType.Text, sql, parms))
            {
                if (reader.Read())
                {
                    // Text columns go through ToString, and DBNull.ToString() returns an empty
                    // string, so a NULL 起点 or 终点 becomes ""; numeric NULLs become 0 through the
                    // helpers below.
                    driverPriceData = new DriverPriceEntity(PKID,
                                                   ToInt(reader["司机PKID"]),
                                                   reader["起点"].ToString(),
                                                   reader["终点"].ToString(),
                                                   ToDecimal(reader["里程"]),
                                                   ToDecimal(reader["重货价格"]),
                                                   ToDecimal(reader["抛货价格"]));
                }
            }
            return driverPriceData;
        }

        /// <summary>
        /// Maps a database NULL to 0; any other value goes through Convert.ToInt32, which throws
        /// when the value is out of int range.
        /// </summary>
        private static int ToInt(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// Maps a database NULL to 0m; other values go through Convert.ToDecimal.
        /// </summary>
        private static decimal ToDecimal(object value)
        {
            return value == DBNull.Value ? 0 : Convert.ToDecimal(value);
        }
    }
}
