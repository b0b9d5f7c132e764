/*
 * Maintains rows of the company's internal freight price table, keyed by an integer PKID and
 * grouped by job, using parameterised SQL run through OleDbHelper. Insert, Modify and Delete
 * report success as a nonzero affected-row count. Find and GetJobs return DataSets for listing,
 * and Get reads one row back into an InsidePriceEntity. Unlike the other data classes here, it
 * does not derive from NHDAO, so no NHibernate session is involved.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.InfoManage;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// Holds no state; every method builds its own command, so one instance can serve any sequence
    /// of calls.
    /// </summary>
    public class InsidePriceDAO
    {
        /// <summary>
        /// 新加一行公司内部运价，成功返回true，不成功返回false
        /// </summary>
        /// <param name="insidePriceData"></param>
        /// <returns></returns>
        public bool Insert(InsidePriceEntity insidePriceData)
        {
            // The six columns are filled, in this order, from Job, BeginPoint, EndPoint, Course,
            // DeadweightPrice and CubagePrice.
            string sqlStr = "Insert Into 公司内部运价表(职位,起点,终点,里程,重货价格,抛货价格) values(@Job,@BeginPoint,@EndPoint,@Course,@DeadweightPrice,@CubagePrice)";
            SqlParameter[] parms = { new SqlParameter("@Job", SqlDbType.VarChar, 100),
                                    new SqlParameter("@BeginPoint", SqlDbType.VarChar, 100),
                                    new SqlParameter("@EndPoint", SqlDbType.VarChar, 100),
                                    new SqlParameter("@Course", SqlDbType.Decimal),
                                    new SqlParameter("@DeadweightPrice", SqlDbType.Decimal),
                                    new SqlParameter("@CubagePrice", SqlDbType.Decimal)};
            // Values are set by array index, so the parameter array above and these assignments
            // must keep the same order.
            parms[0].Value = insidePriceData.Job;
            parms[1].Value = insidePriceData.BeginPoint;
            parms[2].Value = insidePriceData.EndPoint;
            parms[3].Value = insidePriceData.Course;
            parms[4].Value = insidePriceData.DeadweightPrice;
            parms[5].Value = insidePriceData.CubagePrice;
            int rslt = OleDbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, parms);

            // True when the insert affected a row, false when it affected none.
            return rslt == 0 ? false : true;

        }
        /// <summary>
        /// 修改公司运价信息，成功则返回true，否则返回false
        /// </summary>
        /// <param name="insidePriceData"></param>
        /// <returns></returns>
        public bool Modify(InsidePriceEntity insidePriceData)
        {
            // Overwrites all six value columns of the row with the entity's PKID; a PKID that
            // matches no row updates nothing and returns false.
            string sqlStr = "update 公司内部运价表 set 职位 =@Job ,起点 = @BeginPoint,终点 = @EndPoint,里程 = @Course,重货价格 = @DeadweightPrice ,抛货价格 = @CubagePrice where PKID = @PKID";
            SqlParameter[] parms = { new SqlParameter("@Job", SqlDbType.VarChar, 100),
                                    new SqlParameter("@BeginPoint", SqlDbType.VarChar, 100),
                                    new SqlParameter("@EndPoint", SqlDbType.VarChar, 100),
                                    new SqlParameter("@Course", SqlDbType.Decimal),
                                    new SqlParameter("@DeadweightPrice", SqlDbType.Decimal),
                                    new SqlParameter("@CubagePrice", SqlDbType.Decimal),
                                    new SqlParameter("@PKID", SqlDbType.Int)};
            parms[0].Value = insidePriceData.Job;
            parms[1].Value = insidePriceData.BeginPoint;
            parms[2].Value = insidePriceData.EndPoint;
            parms[3].Value = insidePriceData.Course;
            parms[4].Value = insidePriceData.DeadweightPrice;
            parms[5].Value = insidePriceData.CubagePrice;
            // PKID is declared as SqlDbType.Int, so the entity's key must fit in a 32-bit integer.
            parms[6].Value = insidePriceData.PKID;
            int rslt = OleDbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, parms);

            return rslt == 0 ? false : true;
        }
        /// <summary>
        /// 删除公司内部运价信息，删除成功则返回true，否则返回false
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool Delete(int PKID)
        {
            string sqlStr = "delete from 公司内部运价表 where PKID = @PKID";

            SqlParameter[] parms = {new SqlParameter("@PKID", SqlDbType.Int)};
            parms[0].Value = PKID;
            int rslt = OleDbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, parms);

            // False when no row had that PKID, so deleting the same PKID twice returns true, then
            // false.
            return rslt == 0 ? false : true;
        }
        /// <summary>
        /// 根据查询条件获得公司内部运价列表
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        public DataSet Find(string job)
        {
            // This is an exact match on job, unlike the LIKE filters in the other query classes.
            string sql = "select PKID,职位,起点,终点,里程,重货价格,抛货价格 from 公司内部运价表 where 职位=@Job ";
            SqlParameter[] parms =  { new SqlParameter("@Job", SqlDbType.VarChar, 100) };
	       
            parms[0].Value = job;
	        return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms);
        }
        /// <summary>
        /// 获得公司内部 运价的所有职位
        /// </summary>
        /// <returns></returns>
        public DataSet GetJobs()
        {
            // Each job appears once, however many price rows it has.
            string sql = "select DISTINCT 职位 from 公司内部运价表";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
        /// <summary>
        /// 根据PKID获得一行公司内部运价
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public InsidePriceEntity Get(int PKID)
        {
            // PKID is not selected; the entity gets the argument's value instead.
            string sql = "select 职位,起点,终点,里程,重货价格,抛货价格 from 公司内部运价表 where PKID = @PKID";
            SqlParameter[] parms = { new SqlParameter("@PKID", SqlDbType.Int) };
            parms[0].Value = PKID;
            InsidePriceEntity insidePriceData = null;
            // The using block closes the reader even if a conversion below throws.
            using (SqlDataReader reader = OleDbHelper.ExecuteReader(CommandType.Text, sql, parms))
            {
                // Only the first row is read, and null is returned when none matches. The three
                // numeric columns must be non-NULL, since Convert.ToDecimal cannot convert DBNull.
                if (reader.Read())
                    insidePriceData = new InsidePriceEntity(PKID,
                                                   reader["职位"].ToString(),
                                                   reader["起点"].ToString(),
                                                   reader["终点"].ToString(),
                                                   Convert.ToDecimal(reader["里程"]),
                                                   Convert.ToDecimal(reader["重货价格"]),
                                                   Convert.ToDecimal(reader["抛货价格"]));

            }
            return insidePriceData;
        }

    }
}
