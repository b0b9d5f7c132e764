/*
 * Records, edits and reads driver settlement rows in 司机结算主表, where each receipt (回执单编号) can have
 * several settlement rows and the one with the highest PKID counts as its current state. Insert
 * adds a row and then checks that newest row: if the amount paid covers carriage, deposit and
 * extra freight, it marks the related contract as settled through PactDAO. The two search methods
 * split receipts by that same sum: FindDriverBalance returns receipts still owing and
 * DriverBalanceHistory returns receipts fully paid. Single-row lookups map reader columns into
 * DriverBalanceEntity and return null when nothing matches.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.Model;
using Logistics.Model.BalanceManage;
using Logistics.Utility;

namespace Logistics.DAL.BalanceManage
{
	/// <summary>
	/// DriverBalanceDAO 的摘要说明。
	/// </summary>
	public class DriverBalanceDAO
	{
		#region 新增司机结算
		/// <summary>
		/// 新增司机结算
		/// </summary>
		/// <param name="driverBalanceData"></param>
		/// <returns></returns>
		public bool Insert(DriverBalanceEntity driverBalanceData)
		{
            // Columns and @-parameters are listed in the same order as the cmdParms array below,
            // so a new column needs a matching entry in all three places.
            string sql = "Insert Into 司机结算主表(司机名称,结算类型,回执单编号,应付金额,承运费,预付金额,订装保证金,加运费,已付金额,余额,结算时间,装车费) " +
                        "values(@DriverName,@BalanceType,@ReturnBillID,@AccountPayable,@TransportCosts,@Prepaid,@Recognizance,@AddMoney,@PaidUp,@Balance,@BalanceTime,@ServiceCharge)";

            // Returns a PKID only when the highest-PKID row for the receipt is fully paid, meaning
            // 承运费 + 订装保证金 + 加运费 <= 已付金额; otherwise the query returns no row. Example: 1000 + 200 +
            // 50 = 1250 against 已付金额 1250 returns the PKID, but against 1200 it returns nothing.
            string sql1 = "select PKID from 司机结算主表 where (承运费 + 订装保证金 + 加运费) <= 已付金额 and PKID = (select max(PKID) from 司机结算主表 where 回执单编号 = @ReturnBillID)";

            string sql2 = "update 单据明细表 set 单据状态='结帐' where 单据编号 = @ReturnBillID and 单据类型 = '回执单'";

            // The values are assigned by index below, so the position of each parameter here must
            // not change.
            SqlParameter[] cmdParms = 
							{ 
								new SqlParameter("@DriverName",SqlDbType.VarChar,100),
								new SqlParameter("@BalanceType",SqlDbType.VarChar,100),
								new SqlParameter("@ReturnBillID",SqlDbType.VarChar,100),
								new SqlParameter("@AccountPayable",SqlDbType.Decimal),
								new SqlParameter("@TransportCosts",SqlDbType.Decimal),
								new SqlParameter("@Prepaid",SqlDbType.Decimal),
								new SqlParameter("@Recognizance",SqlDbType.Decimal),
								new SqlParameter("@AddMoney",SqlDbType.Decimal),
								new SqlParameter("@PaidUp",SqlDbType.Decimal),
								new SqlParameter("@Balance",SqlDbType.Decimal),
                                new SqlParameter("@BalanceTime",SqlDbType.DateTime),
                                new SqlParameter("@ServiceCharge",SqlDbType.Decimal)
							};

            cmdParms[0].Value = driverBalanceData.DriverName;
            cmdParms[1].Value = driverBalanceData.BalanceType;
            cmdParms[2].Value = driverBalanceData.ReturnBillID;
            cmdParms[3].Value = driverBalanceData.AccountPayable;
            cmdParms[4].Value = driverBalanceData.TransportCosts;
            cmdParms[5].Value = driverBalanceData.Prepaid;
            cmdParms[6].Value = driverBalanceData.Recognizance;
            cmdParms[7].Value = driverBalanceData.AddMoney;
            cmdParms[8].Value = driverBalanceData.PaidUp;
            cmdParms[9].Value = driverBalanceData.Balance;
            cmdParms[10].Value = driverBalanceData.BalanceTime;
            cmdParms[11].Value = driverBalanceData.ServiceCharge;

            // This is a separate array because the follow-up query needs only the receipt number.
            SqlParameter[] cmdParms1 = 
							{ 
                                new SqlParameter("@ReturnBillID",SqlDbType.VarChar,100)
							};
            cmdParms1[0].Value = driverBalanceData.ReturnBillID;

			int effect = 0;

			try
			{
                // The insert must run before the check so that the check sees the new row as the
                // receipt's highest PKID.
                effect = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, cmdParms);
                // With no qualifying row, ExecuteScalar yields null, and Convert.ToInt32(null) is
                // 0, so the settlement branch is skipped.
                Object result = OleDbHelper.ExecuteScalar(CommandType.Text, sql1, cmdParms1);

                if (Convert.ToInt32(result) > 0)
                {
                    // Runs only when the newest row for the receipt is fully paid, and marks the
                    // contract for this receipt as "已结".
                    new PactDAO().ModifyIfReckoning(driverBalanceData.ReturnBillID, "已结");
                }

			}
			catch
			{
				// Exceptions from the insert, the check or the contract update are re-thrown
				// unchanged to the caller.
				throw;
			}

			// True when the insert affected at least one row; the check and the contract update do
			// not change the result.
			return effect == 0 ? false : true;
		}
		#endregion

		#region 修改司机结算
		/// <summary>
		/// 修改司机结算
		/// </summary>
		/// <param name="driverBalanceData"></param>
		/// <returns></returns>
		public bool Modify(DriverBalanceEntity driverBalanceData)
		{
            // Overwrites every settlement column of the row chosen by PKID, including the receipt
            // number, so the entity must carry its PKID.
            string sql = "update 司机结算主表 set 司机名称=@DriverName,结算类型=@BalanceType,回执单编号=@ReturnBillID,应付金额=@AccountPayable,承运费=@TransportCosts,预付金额=@Prepaid,订装保证金=@Recognizance,加运费=@AddMoney,已付金额=@PaidUp,余额=@Balance,结算时间=@BalanceTime,装车费 = @ServiceCharge where PKID = @PKID";

            string sql1 = "select max(PKID) from 司机结算主表 where 回执单编号 = @ReturnBillID and (承运费 + 订装保证金 + 加运费) <= 已付金额 ";

            string sql2 = "update 单据明细表 set 单据状态='结帐' where 单据编号 = @ReturnBillID and 单据类型 = '回执单'";

			SqlParameter[] cmdParms = 
					{ 
						new SqlParameter("@DriverName",SqlDbType.VarChar,100),
						new SqlParameter("@BalanceType",SqlDbType.VarChar,100),
						new SqlParameter("@ReturnBillID",SqlDbType.VarChar,100),
						new SqlParameter("@AccountPayable",SqlDbType.Decimal),
						new SqlParameter("@TransportCosts",SqlDbType.Decimal),
						new SqlParameter("@Prepaid",SqlDbType.Decimal),
						new SqlParameter("@Recognizance",SqlDbType.Decimal),
						new SqlParameter("@AddMoney",SqlDbType.Decimal),
						new SqlParameter("@PaidUp",SqlDbType.Decimal),
						new SqlParameter("@Balance",SqlDbType.Decimal),
                        new SqlParameter("@BalanceTime",SqlDbType.DateTime),
						new SqlParameter("@ServiceCharge",SqlDbType.Decimal),
						new SqlParameter("@PKID",SqlDbType.Int)
					};

			cmdParms[0].Value = driverBalanceData.DriverName;
            cmdParms[1].Value = driverBalanceData.BalanceType;
            cmdParms[2].Value = driverBalanceData.ReturnBillID;
            cmdParms[3].Value = driverBalanceData.AccountPayable;
            cmdParms[4].Value = driverBalanceData.TransportCosts;
            cmdParms[5].Value = driverBalanceData.Prepaid;
            cmdParms[6].Value = driverBalanceData.Recognizance;
            cmdParms[7].Value = driverBalanceData.AddMoney;
            cmdParms[8].Value = driverBalanceData.PaidUp;
            cmdParms[9].Value = driverBalanceData.Balance;
            cmdParms[10].Value = driverBalanceData.BalanceTime;
            cmdParms[11].Value = driverBalanceData.ServiceCharge;
			cmdParms[12].Value = driverBalanceData.PKID;

            SqlParameter[] cmdParms1 = 
					{ 
						new SqlParameter("@ReturnBillID",SqlDbType.VarChar,100)
					}; 
            cmdParms1[0].Value = driverBalanceData.ReturnBillID;

			int effect = 0;

			try
			{
                // Only the update runs here. If it throws, the exception is swallowed, effect
                // stays 0, and the caller gets false.
                effect = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, cmdParms);
			}
			catch
			{
				
			}
			
			return effect == 0?false:true;
		}
		#endregion

		#region 司机结算查询
		/// <summary>
		/// 司机结算查询
		/// </summary>
		/// <param name="driverName"></param>
        /// <param name="phone"></param>
        /// <param name="mobile"></param>
		/// <param name="beginDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		public DataSet FindDriverBalance(string driverName,string phone,string mobile,DateTime beginDate,DateTime endDate)
		{
			// Starts as null; appending to it still builds a string, and when no filter is given
			// the null adds nothing to the final SQL.
			string sqlWhere = null;
			ArrayList parmList = new ArrayList();
			if(!StringHelper.IsNullOrEmpty(driverName))
			{
				sqlWhere += " and 司机信息表.司机名称 like @driverName";
				// The value is wrapped in % on both sides, so it matches any driver name
				// containing the text; phone and mobile below work the same way.
				parmList.Add(new SqlParameter("@driverName", "%" + driverName + "%"));
			}
            if(!StringHelper.IsNullOrEmpty(phone))
			{
				sqlWhere += " and 司机信息表.电话 like @phone";
				parmList.Add(new SqlParameter("@phone", "%" + phone + "%"));
			}
            if(!StringHelper.IsNullOrEmpty(mobile))
			{
				sqlWhere += " and 司机信息表.手机 like @mobile";
				parmList.Add(new SqlParameter("@mobile", "%" + mobile + "%"));
			}

            // The inner query keeps only the highest-PKID row per receipt, skips receipts whose
            // 单据明细表 entry is 作废, and keeps rows where the paid amount differs from the sum, i.e.
            // still open. It then joins YS_Pact on PactCode and 司机信息表 through 司机PKID so the driver
            // filters apply. The date range is tested on that latest row after it is chosen, and
            // BETWEEN includes both ends.
            string sql = "select bb.PKID, bb.司机名称, bb.结算类型, bb.回执单编号, bb.应付金额, bb.承运费, bb.预付金额, bb.订装保证金, bb.加运费, bb.已付金额, bb.余额, bb.结算时间, bb.装车费 from ( (SELECT 司机结算主表.PKID, 司机结算主表.司机名称, 司机结算主表.结算类型, 司机结算主表.回执单编号, 司机结算主表.应付金额, 司机结算主表.承运费, 司机结算主表.预付金额, 司机结算主表.订装保证金, 司机结算主表.加运费, 司机结算主表.已付金额, 司机结算主表.余额, 司机结算主表.结算时间, 司机结算主表.装车费 FROM 司机结算主表 INNER JOIN 单据明细表 ON 司机结算主表.回执单编号 = 单据明细表.单据编号 where 单据明细表.单据类型='回执单' AND 单据明细表.单据状态<>'作废'  and 司机结算主表.PKID in (select max(PKID) from 司机结算主表 group by 回执单编号) and (承运费 + 订装保证金 + 加运费) <> 已付金额) bb INNER JOIN YS_Pact ON bb.回执单编号 = YS_Pact.PactCode) INNER JOIN 司机信息表 ON YS_Pact.司机PKID = 司机信息表.PKID where bb.结算时间 between @beginDate and @endDate " + sqlWhere;

            SqlParameter[] cmdParms = 
						{ 
							new SqlParameter("@beginDate",SqlDbType.DateTime),
							new SqlParameter("@endDate",SqlDbType.DateTime)
						};

			cmdParms[0].Value = beginDate;
			cmdParms[1].Value = endDate;
			// The date parameters are appended after the optional ones; all of them are bound by
			// name, so the order in the list does not matter.
			parmList.AddRange(cmdParms);

			return OleDbHelper.ExecuteDataset(CommandType.Text,sql,(SqlParameter[])parmList.ToArray(typeof(SqlParameter)));
		}
		#endregion

		#region 司机结算查询离线修改
		/// <summary>
		/// 根据传入参数查询司机结算主表离线修改信息
		/// </summary>
		/// <param name="PKID"></param>
		/// <returns></returns>
		public DriverBalanceEntity GetDriverBalance(int PKID)
		{
			// PKID is not selected because the caller's value is passed straight into the entity.
			string sql = "select 司机名称,结算类型,回执单编号,应付金额,承运费,预付金额,订装保证金,加运费,已付金额,余额,结算时间,装车费 from 司机结算主表 where PKID = @PKID";
			SqlParameter[] cmdParms = 
							  { 
								  new SqlParameter("@PKID",SqlDbType.Int)
							  };
			cmdParms[0].Value = PKID;

			// Stays null when no row has this PKID.
			DriverBalanceEntity driverBalanceData = null;
			using(SqlDataReader reader = OleDbHelper.ExecuteReader(CommandType.Text,sql,cmdParms))
			{
				if(reader.Read())
				{
					// Convert.ToDecimal and Convert.ToDateTime cannot convert DBNull, so every
					// amount and date column must hold a value.
					driverBalanceData = new DriverBalanceEntity(PKID,
						                                        reader["司机名称"].ToString(),
																reader["结算类型"].ToString(),
																reader["回执单编号"].ToString(),
																Convert.ToDecimal(reader["应付金额"]),
																Convert.ToDecimal(reader["承运费"]),
																Convert.ToDecimal(reader["预付金额"]),
																Convert.ToDecimal(reader["订装保证金"]),
																Convert.ToDecimal(reader["加运费"]),
																Convert.ToDecimal(reader["已付金额"]),
																Convert.ToDecimal(reader["余额"]),
                                                                Convert.ToDateTime(reader["结算时间"]),
																Convert.ToDecimal(reader["装车费"]));
				}
			}
			return driverBalanceData;
		}
		#endregion

		#region 查询司机结算历史
		/// <summary>
		/// 查询司机结算历史
		/// </summary>
		/// <param name="driverName"></param>
		/// <param name="returnBillID"></param>
		/// <param name="beginDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		public DataSet DriverBalanceHistory(string driverName,string returnBillID,DateTime beginDate,DateTime endDate)
		{
            // This is the opposite of FindDriverBalance: it keeps fully paid receipts (sum <=
            // 已付金额). Here the date range sits inside the max(PKID) subquery, so the latest row is
            // picked only among rows settled in the range, not among all rows for the receipt.
            string sql = "SELECT 司机结算主表.PKID, 司机结算主表.司机名称, 司机结算主表.结算类型, 司机结算主表.回执单编号, 司机结算主表.应付金额, 司机结算主表.承运费, 司机结算主表.预付金额, 司机结算主表.订装保证金, 司机结算主表.加运费, 司机结算主表.已付金额, 司机结算主表.余额, 司机结算主表.结算时间, 司机结算主表.装车费 FROM 司机结算主表 INNER JOIN 单据明细表 ON 司机结算主表.回执单编号 = 单据明细表.单据编号 where 单据明细表.单据类型='回执单' AND 单据明细表.单据状态<>'作废'  and 司机结算主表.PKID in (select max(PKID) from 司机结算主表 where 结算时间 between @beginDate and @endDate group by 回执单编号) and (承运费 + 订装保证金 + 加运费) <= 已付金额 ";
			ArrayList parmList = new ArrayList();
			if(!StringHelper.IsNullOrEmpty(driverName))
			{
				// The filters are added after the fixed WHERE clause and use unqualified column
				// names, which resolve against 司机结算主表.
				sql += " and 司机名称 like @driverName";
				parmList.Add(new SqlParameter("@driverName", "%" + driverName + "%"));
			}
			if(!StringHelper.IsNullOrEmpty(returnBillID))
			{
				sql += " and 回执单编号 like @returnBillID";
				parmList.Add(new SqlParameter("@returnBillID", "%" + returnBillID + "%"));
			}

			SqlParameter[] cmdParms = 
							{ 
								new SqlParameter("@beginDate",SqlDbType.DateTime),
								new SqlParameter("@endDate",SqlDbType.DateTime)
							};

			cmdParms[0].Value = beginDate;
			cmdParms[1].Value = endDate;
			parmList.AddRange(cmdParms);

			return OleDbHelper.ExecuteDataset(CommandType.Text,sql,(SqlParameter[])parmList.ToArray(typeof(SqlParameter)));
		}
		#endregion

		#region 查询驾驶员帐单明细
		/// <summary>
		/// 查询驾驶员帐单明细
		/// </summary>
		/// <param name="returnBillID"></param>
		/// <returns></returns>
		public DataSet GetDriverBalanceDetails(string returnBillID)
		{
			// Returns every settlement row for the exact receipt number, as a full payment
			// history, with no ORDER BY.
			string sql = "select 司机名称,结算类型,回执单编号,应付金额,承运费,预付金额,订装保证金,加运费,已付金额,余额,结算时间,装车费 from 司机结算主表 where 回执单编号 = @returnBillID";
			SqlParameter[] cmdParms = 
						{ 
							new SqlParameter("@returnBillID",SqlDbType.VarChar,100)
						};

			cmdParms[0].Value = returnBillID;

			return OleDbHelper.ExecuteDataset(CommandType.Text,sql,cmdParms);
		}
		#endregion

		#region 通过回执单编号检索司机结算最近一条数据
		/// <summary>
		/// 通过回执单编号检索司机结算最近一条数据
		/// </summary>
		/// <param name="returnBillID"></param>
		/// <returns></returns>
		public DriverBalanceEntity GetMaxPKIDInfo(string returnBillID)
		{
            // Picks the single row with the highest PKID for the receipt, the same row the Insert
            // check and both searches treat as current.
            string sql = "select PKID, 司机名称,结算类型,回执单编号,应付金额,承运费,预付金额,订装保证金,加运费,已付金额,余额,结算时间,装车费 from 司机结算主表 where PKID = (select max(PKID) from 司机结算主表 where 回执单编号 = @returnBillID)";
			SqlParameter[] cmdParms = 
							  { 
								  new SqlParameter("@returnBillID",SqlDbType.VarChar,100)
							  };

			cmdParms[0].Value = returnBillID;

			DriverBalanceEntity driverBalanceData = null;
			using(SqlDataReader reader = OleDbHelper.ExecuteReader(CommandType.Text,sql,cmdParms))
			{
				// With no row for the receipt the method returns null; otherwise it reads the PKID
				// from the row itself rather than from a parameter.
				if(reader.Read())
				{
                    driverBalanceData = new DriverBalanceEntity(Convert.ToInt32(reader["PKID"]),
                                                                 reader["司机名称"].ToString(),
                                                                 reader["结算类型"].ToString(),
                                                                 reader["回执单编号"].ToString(),
                                                                 Convert.ToDecimal(reader["应付金额"]),
                                                                 Convert.ToDecimal(reader["承运费"]),
                                                                 Convert.ToDecimal(reader["预付金额"]),
                                                                 Convert.ToDecimal(reader["订装保证金"]),
                                                                 Convert.ToDecimal(reader["加运费"]),
                                                                 Convert.ToDecimal(reader["已付金额"]),
                                                                 Convert.ToDecimal(reader["余额"]),
                                                                 Convert.ToDateTime(reader["结算时间"]),
                                                                 Convert.ToDecimal(reader["装车费"]));
				}
			}
			return driverBalanceData;
		}

		#endregion
	}
}
