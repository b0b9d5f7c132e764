/*
 * Manages freight rate settings in two tables: one main row per customer route in 运输费率主表, and
 * price-band detail rows in 运输费率详表 that point to it through 主表PKID. All statements are
 * parameterized SQL sent through OleDbHelper. Insert returns the new main PKID, which detail rows
 * then refer to. Delete removes a main row together with its details. FindRateFreightByCustomer
 * returns a two-table DataSet of routes and their bands for one pricing mode. The class has no
 * fields, so its dispose methods have nothing to release.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Logistics.Model.InfoManage;
using Logistics.Utility;

namespace Logistics.DAL.InfoManage
{
    /// <summary>
    /// 货物运输费率设置数据操作类完成对货物运输费率相关操作
    /// </summary>
    public class RateFreightDAO
    {
        #region Dispose

        /// <summary>
        /// Follows the standard dispose pattern: it calls the virtual Dispose(true) and then
        /// suppresses finalization for this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Private members
        /// <summary>
        /// Empty because the class owns no resources; a subclass can override it to release its
        /// own.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion

        /// <summary>
        /// 新增费率
        /// </summary>
        /// <param name="rateFreight"></param>
        /// <returns>主表PKID</returns>
        public int Insert(RateFreightEntity rateFreight)
        {
            ///获取新增数据库ID。
            int pkid = 0;
            ///sql。
            string sql = "Insert Into 运输费率主表(客户PKID,起运地点,目的地点,合同计价里程,公路抵运时间,承运商) values(@CustomerPKID,@Start,@Destination,@Distance,@TimeLimit,@UndertakeCorporation)";
            // @@IDENTITY returns the last identity value generated in the session, and Insert
            // returns it as the new main row's PKID.
            string sql_pkid = "select @@IDENTITY as PKID";
            ///参数
            SqlParameter[] parameters = 
                {
                    new SqlParameter("@CustomerPKID",SqlDbType.Int),
                    new SqlParameter("@Start", SqlDbType.VarChar,100),
                    new SqlParameter("@Destination",SqlDbType.VarChar,100),
                    new SqlParameter("@Distance",SqlDbType.Decimal,100),
                    new SqlParameter("@TimeLimit",SqlDbType.Decimal,100),
                    new SqlParameter("@UndertakeCorporation",SqlDbType.VarChar,100)
                };
            ///参数赋值
            parameters[0].Value = rateFreight.CustomerPKID;
            // Array positions must match the declaration order above: 0 customer, 1 start, 2
            // destination, 3 distance, 4 time limit, 5 carrier. Distance and time limit are sent
            // as decimals.
            parameters[1].Value = rateFreight.Start;
            parameters[2].Value = rateFreight.Destination;
            parameters[3].Value = rateFreight.Distance;
            parameters[4].Value = rateFreight.TimeLimit;
            parameters[5].Value = rateFreight.UndertakeCorporation;

            #region 事务开始
            // Opens a SqlConnection on OleDbHelper.ConnectionStringOA and begins both a
            // SqlTransaction and an NHHelper transaction. Both are committed on success, and both
            // are rolled back on any exception before it is rethrown.
            using (SqlConnection connect = new SqlConnection(OleDbHelper.ConnectionStringOA))///连接数据库
            {
                connect.Open();///打开数据库
                using (SqlTransaction transaction = connect.BeginTransaction())///开启数据库
                {
                    try
                    {
                        NHHelper.Instance.BeginTransaction();
                        OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
                        // Convert.ToInt32 turns the numeric identity scalar into an int. An
                        // identity of 57 returns 57, the main-table PKID that detail rows refer to
                        // through 主表PKID.
                        pkid = Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, sql_pkid));
                        ///指令确认
                        NHHelper.Instance.CommitTransaction();
                        transaction.Commit();
                    }
                    catch
                    {
                        ///出错回滚
                        NHHelper.Instance.RollbackTransaction();
                        transaction.Rollback();
                        // A bare throw keeps the original exception and stack trace, and no pkid
                        // is returned on this path.
                        throw;
                    }
                }///关闭事务
            }///关闭数据库连接
            #endregion

            return pkid;
        }

        /// <summary>
        /// 修改费率
        /// </summary>
        /// <param name="rateFreight"></param>
        public void Modify(RateFreightEntity rateFreight)
        {
            // Overwrites all six main-table columns of the row with that PKID, using whatever
            // values the entity currently holds.
            string sql = "update 运输费率主表 set 客户PKID=@CustomerPKID,起运地点=@Start,目的地点=@Destination,合同计价里程=@Distance,公路抵运时间=@TimeLimit,承运商=@UndertakeCorporation where PKID = @PKID";
            SqlParameter[] parameters = 
                {
                    new SqlParameter("@CustomerPKID",SqlDbType.Int),
                    new SqlParameter("@Start", SqlDbType.VarChar,100),
                    new SqlParameter("@Destination",SqlDbType.VarChar,100),
                    new SqlParameter("@Distance",SqlDbType.Decimal,100),
                    new SqlParameter("@TimeLimit",SqlDbType.Decimal,100),
                    new SqlParameter("@UndertakeCorporation",SqlDbType.VarChar,100),
                    new SqlParameter("@PKID",SqlDbType.Int)
                };
            ///参数赋值
            parameters[0].Value = rateFreight.CustomerPKID;
            parameters[1].Value = rateFreight.Start;
            parameters[2].Value = rateFreight.Destination;
            parameters[3].Value = rateFreight.Distance;
            parameters[4].Value = rateFreight.TimeLimit;
            parameters[5].Value = rateFreight.UndertakeCorporation;
            parameters[6].Value = rateFreight.PKID;
            // The affected-row count is not read, so an unknown PKID changes nothing and raises no
            // error here.
            OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 删除费率
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool Delete(int PKID)
        {
            ///删除运输费率
            string sql = "delete from 运输费率主表 where PKID = @PKID";
            // The detail rows are deleted first, so no 运输费率详表 row is left pointing at a removed
            // main row; both statements are keyed by the same PKID value.
            string details_sql = "delete from 运输费率详表 where 主表PKID = @PKID";
            ///设置参数
            SqlParameter[] parameters = 
            {
                new SqlParameter("@PKID", SqlDbType.Int)
            };
            ///设置值
            parameters[0].Value = PKID;
            // A false result is never returned. The catch sets sign to false but then rethrows, so
            // a failure reaches the caller as an exception.
            bool sign = true;

            #region 事务开始
            using (SqlConnection connect = new SqlConnection(OleDbHelper.ConnectionStringOA))///连接数据库
            {
                connect.Open();///打开数据库
                using (SqlTransaction transaction = connect.BeginTransaction())///开启数据库
                {
                    try
                    {
                        ///传送值
                        NHHelper.Instance.BeginTransaction();
                        OleDbHelper.ExecuteNonQuery(CommandType.Text, details_sql, parameters);
                        OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters);
                        ///指令确认
                        NHHelper.Instance.CommitTransaction();
                        transaction.Commit();
                    }
                    catch
                    {
                        ///出错回滚
                        NHHelper.Instance.RollbackTransaction();
                        transaction.Rollback();
                        sign = false;
                        throw;
                    }
                }///关闭事务
            }///关闭数据库连接
            #endregion

            return sign;
        }

        /// <summary>
        /// 新增费率详表
        /// </summary>
        /// <param name="rateFreightDetails"></param>
        public void InsertDetails(RateFreightDetailsEntity rateFreightDetails)
        {
            ///运费费率详情新增
            string sql = "Insert Into 运输费率详表(主表PKID,计价方式,最大值,最小值,价格) values(@PrimaryPKID,@AccountMode,@Max,@Min,@Price)";
            ///参数
            SqlParameter[] parameters = 
            {
                new SqlParameter("@PrimaryPKID",SqlDbType.Int),
                new SqlParameter("@AccountMode",SqlDbType.VarChar,100),
                new SqlParameter("@Max",SqlDbType.Decimal,100),
                new SqlParameter("@Min",SqlDbType.Decimal),
                new SqlParameter("@Price", SqlDbType.Decimal,80)
            };
            ///参数赋值
            parameters[0].Value = rateFreightDetails.PrimaryPKID;
            // Each detail band belongs to a main row through PrimaryPKID and holds a pricing mode,
            // a Min to Max range and the Price for that range.
            parameters[1].Value = rateFreightDetails.AccountMode;
            parameters[2].Value = rateFreightDetails.Max;
            parameters[3].Value = rateFreightDetails.Min;
            parameters[4].Value = rateFreightDetails.Price;
            // The affected-row count is ignored, so only an exception reports a failed insert.
            OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 修改费率详表
        /// </summary>
        /// <param name="rateFreightDetailsData"></param>
        /// <returns></returns>
        public bool ModifyDetails(RateFreightDetailsEntity rateFreightDetailsData)
        {
            bool sign = true;
            // All five data columns are rewritten, including the owning 主表PKID, so this update can
            // also move a band to another main row.
            string sql = "update 运输费率详表 set 主表PKID = @PrimaryPKID,计价方式 = @AccountMode,最大值 = @Max,最小值 = @Min,价格 = @Price where PKID = @PKID";
            SqlParameter[] parameters = 
                {
                    new SqlParameter("@PrimaryPKID",SqlDbType.Int),
                    new SqlParameter("@AccountMode",SqlDbType.VarChar,100),
                    new SqlParameter("@Max",SqlDbType.Decimal),
                    new SqlParameter("@Min",SqlDbType.Decimal),
                    new SqlParameter("@Price",SqlDbType.Decimal),
                    new SqlParameter("@PKID",SqlDbType.Int)
                };
            ///参数赋值
            parameters[0].Value = rateFreightDetailsData.PrimaryPKID;
            parameters[1].Value = rateFreightDetailsData.AccountMode;
            parameters[2].Value = rateFreightDetailsData.Max;
            parameters[3].Value = rateFreightDetailsData.Min;
            parameters[4].Value = rateFreightDetailsData.Price;
            parameters[5].Value = rateFreightDetailsData.PKID;

            int rows = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);

            // ExecuteNonQuery returns the number of affected rows. Zero means no detail had that
            // PKID and gives false; one matching row gives true.
            if (rows == 0)
                sign = false;
            else
                sign = true;

            return sign;
        }
        
        /// <summary>
        /// 删除费率详表
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool DeleteDetails(int PKID)
        {
            // Removes a single band only; its main row and the sibling bands stay in place.
            string sql = "delete from 运输费率详表 where PKID = @PKID";
            SqlParameter[] parameters = 
            {
                new SqlParameter("@PKID", SqlDbType.Int)
            };
            parameters[0].Value = PKID;

            bool sign = true;
            int rows = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);

            // Zero rows affected, meaning the PKID is unknown or already deleted, gives false.
            if (rows == 0)
                sign = false;
            else
                sign = true;

            return sign;
        }

        /// <summary>
        /// 查询运输费率
        /// </summary>
        /// <param name="rateFreightPKID">主表PKID</param>
        /// <param name="rateFreightType">费率类型：1.重量；2.体积；3.托批；4.整车；5.最低起运费</param>
        /// <returns></returns>
        public DataSet FindRateFreight(int rateFreightPKID, string rateFreightType)
        {
            // Returns min, max, price and PKID for each band of one main row in one pricing mode.
            // There is no ORDER BY, so bands come back in whatever order the database returns
            // them.
            string sql = "select 最小值,最大值,价格,PKID from 运输费率详表 where 主表PKID = @rateFreightPKID and 计价方式 = @rateFreightType";
            ///参数
            SqlParameter[] parameters = 
            {
                new SqlParameter("@rateFreightPKID", SqlDbType.Int),
                new SqlParameter("@rateFreightType",SqlDbType.VarChar,100)
            };
            ///参数赋值
            parameters[0].Value = rateFreightPKID;
            parameters[1].Value = rateFreightType;

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// 根据客户ID查询费率信息
        /// </summary>
        /// <param name="customerPKID">客户PKID</param>
        /// <param name="priceType">计价方式</param>
        /// <returns></returns>
        public DataSet FindRateFreightByCustomer(int customerPKID, string priceType, string start, string destination)
        {
            // where starts as null, and in C# concatenating null with a string gives that string.
            // Each filter is therefore appended only when its value is non-empty. An empty start
            // with destination 'ab' yields only the 目的地点 clause.
            string where = null;
            if (!StringHelper.IsNullOrEmpty(start))
                where = " and 起运地点 like '%' + @start + '%'"; 
            if (!StringHelper.IsNullOrEmpty(destination))
                where = where + " and 目的地点 like '%' + @destination + '%'"; 
            DataSet ds = new DataSet();
            // The same where suffix is appended to both queries, so the route list and its bands
            // are filtered by the same start and destination.
            string sql = "select PKID,起运地点,目的地点,合同计价里程,公路抵运时间,承运商 from 运输费率主表 where 客户PKID = @customerPKID" + where;
            string details_sql = "select 最小值,最大值,价格,主表PKID from 运输费率主表 inner join 运输费率详表 on 运输费率主表.PKID = 运输费率详表.主表PKID where 客户PKID = @customerPKID and 计价方式 = @priceType" + where;

            // Each query gets its own parameter array because the two statements take different
            // parameters. @start and @destination are always added, as DBNull when null, even when
            // where does not reference them.
            SqlParameter[] para = 
            {
                new SqlParameter("@customerPKID", SqlDbType.Int),
                new SqlParameter("@start", SqlDbType.VarChar, 100),
                new SqlParameter("@destination", SqlDbType.VarChar, 100)
            };
            para[0].Value = customerPKID;
            para[1].Value = (object)start ?? DBNull.Value;
            para[2].Value = (object)destination ?? DBNull.Value;
            SqlParameter[] detail_para = 
            {
                new SqlParameter("@customerPKID",SqlDbType.Int),
                new SqlParameter("@priceType",SqlDbType.VarChar,100),
                new SqlParameter("@start", SqlDbType.VarChar, 100),
                new SqlParameter("@destination", SqlDbType.VarChar, 100)
            };
            detail_para[0].Value = customerPKID;
            detail_para[1].Value = priceType;
            detail_para[2].Value = (object)start ?? DBNull.Value;
            detail_para[3].Value = (object)destination ?? DBNull.Value;

            #region 事务开始
            ///连接数据库
            using (SqlConnection connect = new SqlConnection(OleDbHelper.ConnectionStringOA))
            {
                ///打开数据库
                connect.Open();
                ///开启数据库
                using (SqlTransaction transaction = connect.BeginTransaction())
                {
                    try
                    {
                        // The first table of each result is copied because a DataTable that
                        // already belongs to one DataSet cannot be added to another.
                        ds.Tables.Add(OleDbHelper.ExecuteDataset(CommandType.Text, sql, para).Tables[0].Copy());
                        // Table 0 is renamed before the second Add because both copies keep the
                        // name given by the helper's fill, and DataSet.Tables rejects a duplicate
                        // name. The detail table keeps that fill name, so callers read it at index
                        // 1.
                        ds.Tables[0].TableName = "主表";
                        ds.Tables.Add(OleDbHelper.ExecuteDataset(CommandType.Text, details_sql, detail_para).Tables[0].Copy());
                        ///指令确认
                        transaction.Commit();
                        // AcceptChanges marks every copied row as Unchanged, so the returned
                        // DataSet reports no pending edits.
                        ds.AcceptChanges();
                    }
                    catch
                    {
                        ///出错回滚
                        transaction.Rollback();
                        throw;
                    }
                }///关闭事务
            }///关闭数据库连接
            #endregion

            return ds;
        }

        /// <summary>
        /// 获取运输费率
        /// </summary>
        /// <param name="PKID">费率PKID</param>
        /// <returns></returns>
        public RateFreightEntity GetRateFreight(int PKID)
        {
            string sql = "select 客户PKID,起运地点,目的地点,合同计价里程,公路抵运时间,承运商 from 运输费率主表 where PKID = @PKID";
            SqlParameter[] parameters = 
            {
                new SqlParameter("@PKID", SqlDbType.VarChar,100)
            };
            parameters[0].Value = PKID;
            ///创建费率
            RateFreightEntity rateFreight = null;
            using (SqlDataReader sqlDataReader = OleDbHelper.ExecuteReader(CommandType.Text, sql, parameters))
            {
                // Only the first row is read, and no match returns null. 客户PKID is read at ordinal
                // 0 with GetInt32, so it must be an int column. Convert.ToDecimal throws on a
                // DBNull distance or time limit.
                if (sqlDataReader.Read())
                    rateFreight = new RateFreightEntity(PKID, sqlDataReader.GetInt32(0), sqlDataReader["起运地点"].ToString(), sqlDataReader["目的地点"].ToString(), Convert.ToDecimal(sqlDataReader["合同计价里程"]), Convert.ToDecimal(sqlDataReader["公路抵运时间"]), sqlDataReader["承运商"].ToString());
            }
            return rateFreight;
        }
    }
}
