/*
 * Stores and queries per-truck deferred fee records in SJ_车辆待摊费用表 with raw SQL run through
 * OleDbHelper rather than through an NHibernate base DAO. Insert and Modify write every column
 * from a TruckDaiTanFeeEntity, Delete changes only the 状态 column, and FindById maps one row back
 * into an entity. The filtered Find reads the V_SJ_车辆待摊费用表 view, where it can filter on 车号. Each
 * write reports success as true when at least one row was affected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;
using Logistics.Model.Drivers;

namespace Logistics.DAL.Drivers
{
	public class TruckDaiTanFeeDAO
	{
        /// <summary>
        /// The parameter order must match the par indexes assigned below, and 状态 is always written
        /// as "正常" whatever data.State holds, so every inserted row starts in that state.
        /// </summary>
        public bool Insert(TruckDaiTanFeeEntity data)
        {
            string strSql;

            strSql = @"insert into SJ_车辆待摊费用表(车辆ID,所属月份,费用项目Id,金额,加油卡Id,经办人,经办日期,会计,操作员,操作时间,状态,备注) values (@TruckID,@Month,@ProjectID,@Jine,@GasCardID,@JingBanRen,@JingBanDate,@Accountant,@Operater,@OperaterDate,@State,@Memo)";

            SqlParameter[] par = { new SqlParameter("@TruckID",SqlDbType.Int),
                                   new SqlParameter("@Month",SqlDbType.VarChar),
                                   new SqlParameter("@ProjectID",SqlDbType.Int),
                                   new SqlParameter("@Jine",SqlDbType.Decimal),
                                   new SqlParameter("@GasCardID",SqlDbType.VarChar,100),
                                   new SqlParameter("@JingBanRen",SqlDbType.VarChar,100),
                                   new SqlParameter("@JingBanDate",SqlDbType.DateTime),
                                   new SqlParameter("@Accountant",SqlDbType.VarChar,100),
                                   new SqlParameter("@Operater",SqlDbType.VarChar,100),
                                   new SqlParameter("@OperaterDate",SqlDbType.DateTime),
                                   new SqlParameter("@State",SqlDbType.VarChar,100),
                                   new SqlParameter("@Memo",SqlDbType.VarChar,200)};

            par[0].Value = data.TruckID;
            par[1].Value = data.Month;
            par[2].Value = data.ProjectID;
            par[3].Value = data.Jine;
            par[4].Value = data.GasCardId;
            par[5].Value = data.JingBanRen;
            par[6].Value = data.JingBanDate;
            par[7].Value = data.Accountant;
            par[8].Value = data.Operater;
            par[9].Value = data.OperaterDate;
            par[10].Value = "正常";
            par[11].Value = data.Memo;

            // ExecuteNonQuery returns the affected row count, and a count of zero means nothing
            // was inserted, which maps to false.
            int rows = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, par);

            return rows != 0;
        }

        /// <summary>
        /// Overwrites every column of the row with key PKID. Like Insert, it resets 状态 to "正常", so
        /// modifying a record marked "作废" through this method puts it back to "正常".
        /// </summary>
        public bool Modify(Int32 PKID, TruckDaiTanFeeEntity data)
        {
            string strSql;
            strSql = @"update SJ_车辆待摊费用表 set 车辆ID=@TruckID,所属月份=@Month,费用项目Id=@ProjectID,金额=@Jine,加油卡Id=@GasCardID,经办人=@JingBanRen,经办日期=@JingBanDate,会计=@Accountant,操作员=@Operater,操作时间=@OperaterDate,状态=@State,备注=@Memo where PKID = @PKID";

            SqlParameter[] par = { new SqlParameter("@TruckID",SqlDbType.Int),
                                   new SqlParameter("@Month",SqlDbType.VarChar),
                                   new SqlParameter("@ProjectID",SqlDbType.Int),
                                   new SqlParameter("@Jine",SqlDbType.Decimal),
                                   new SqlParameter("@GasCardID",SqlDbType.VarChar,100),
                                   new SqlParameter("@JingBanRen",SqlDbType.VarChar,100),
                                   new SqlParameter("@JingBanDate",SqlDbType.DateTime),
                                   new SqlParameter("@Accountant",SqlDbType.VarChar,100),
                                   new SqlParameter("@Operater",SqlDbType.VarChar,100),
                                   new SqlParameter("@OperaterDate",SqlDbType.DateTime),
                                   new SqlParameter("@State",SqlDbType.VarChar,100),
                                   new SqlParameter("@Memo",SqlDbType.VarChar,200),
                                   new SqlParameter("@PKID",SqlDbType.VarChar,200)};

            par[0].Value = data.TruckID;
            par[1].Value = data.Month;
            par[2].Value = data.ProjectID;
            par[3].Value = data.Jine;
            par[4].Value = data.GasCardId;
            par[5].Value = data.JingBanRen;
            par[6].Value = data.JingBanDate;
            par[7].Value = data.Accountant;
            par[8].Value = data.Operater;
            par[9].Value = data.OperaterDate;
            par[10].Value = "正常";
            par[11].Value = data.Memo;
            // PKID is bound last to match @PKID in the where clause, and a key with no matching
            // row gives zero affected rows and false.
            par[12].Value = PKID;

            int rows = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, par);
            return rows != 0;
        }

        /// <summary>
        /// Soft delete: the row stays in the table and only 状态 becomes "作废". Code that lists
        /// records must filter on 状态 itself, because Find() does not.
        /// </summary>
        public bool Delete(Int32 PKID)
        {
            string strSql;

            strSql = @"Update SJ_车辆待摊费用表 set 状态=@State where PKID = @PKID";

            SqlParameter[] par = { new SqlParameter("@State",SqlDbType.VarChar,100), new SqlParameter("@PKID",SqlDbType.Int) };

            par[0].Value ="作废";
            par[1].Value =PKID;
            int rows = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, par);

            return rows != 0;
        }

        /// <summary>
        /// Returns every row of the table, including rows marked "作废".
        /// </summary>
        public DataSet Find()
        {

            string strSql;

            strSql = @"select * from SJ_车辆待摊费用表";

            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql);
        }

        public DataSet Find(string truckNO,int projectId,DateTime jingbanDateStart,DateTime jingBanDateEnd)
        {
            string strWhere = " where 1=1 ";
            // @Start and @End are added first so that par[0] and par[1] still point at them
            // whichever optional parameters follow, and their values are set just before
            // execution.
            List<SqlParameter> par = new List<SqlParameter>();
            par.Add(new SqlParameter("@Start", SqlDbType.DateTime));
            par.Add(new SqlParameter("@End", SqlDbType.DateTime));
            if (!StringHelper.IsNullOrEmpty(truckNO))
            {
                // This is a prefix match: truckNO "A12" is bound as "A12%". An empty truckNO skips
                // the plate filter entirely.
                strWhere += " AND fy.车号 like @TruckNO";
                par.Add(new SqlParameter("@TruckNO", truckNO + "%"));
            }
            // A projectId of 0 means all fee items; any other value is written into the SQL as a
            // number.
            if (projectId != 0) strWhere += " AND fy.费用项目Id=" + projectId;
            // BETWEEN includes both the start and the end value.
            strWhere += " AND 经办日期 between @Start AND @End";

            string strSql = "select fy.* from V_SJ_车辆待摊费用表 as  fy";
            strSql += strWhere;

            par[0].Value = jingbanDateStart;
            par[1].Value = jingBanDateEnd;

            return OleDbHelper.ExecuteDataset(CommandType.Text, strSql, par.ToArray());
        }

        /// <summary>
        /// Looks up one record by key and returns null when no row matches.
        /// </summary>
        public TruckDaiTanFeeEntity FindById(Int32 pkid)
        {
            string strSql;

            strSql = @"select * from SJ_车辆待摊费用表 where PKID=" + pkid;

            TruckDaiTanFeeEntity model = null;

            using (SqlDataReader dr = OleDbHelper.ExecuteReader(CommandType.Text, strSql))
            {
                // Only the first row is read. A database null in 车辆ID, 费用项目Id or a date column
                // makes Convert throw, while a null in a text column becomes an empty string.
                if (dr.Read())
                {
                    model = new TruckDaiTanFeeEntity();
                    model.TruckID = Convert.ToInt32(dr["车辆ID"]);
                    model.Month = Convert.ToString(dr["所属月份"]);
                    model.ProjectID =Convert.ToInt32( dr["费用项目Id"]);
                    // Jine is held on the entity as text, so the amount column is converted to its
                    // string form here.
                    model.Jine = Convert.ToString(dr["金额"]);
                    model.GasCardId = Convert.ToString(dr["加油卡Id"]);
                    model.JingBanRen = Convert.ToString(dr["经办人"]);
                    model.JingBanDate = Convert.ToDateTime(dr["经办日期"]);
                    model.Accountant = Convert.ToString(dr["会计"]);
                    model.Operater = Convert.ToString(dr["操作员"]);
                    model.OperaterDate = Convert.ToDateTime(dr["操作时间"]);
                    model.State = Convert.ToString(dr["状态"]);
                    model.Memo = Convert.ToString(dr["备注"]);
                    model.PKID = Convert.ToInt32(dr["PKID"]);
                }
            }

            return model;
        }

    }
}
