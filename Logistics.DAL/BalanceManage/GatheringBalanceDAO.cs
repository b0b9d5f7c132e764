/*
 * Reads and writes rows of 代收货款结算表 through OleDbHelper, binding GatheringBalanceEntity values to
 * SqlParameters and reading rows back into the entity. A freight bill can have several rows here,
 * and the queries take the row with the largest PKID for a 货运单编号 as its current state.
 * FindGatheringBalance lists current rows whose commission is still open, GatheringBalanceHistory
 * lists settled ones, and GetMaxPKIDInfo fetches one. GetGatheringBalanceDetails returns every row
 * of a bill. Both list queries join 单据明细表 so freight bills marked 作废 are left out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;
using Logistics.Model.BalanceManage;
using Logistics.Model.TakeManage;
using Logistics.DAL.TakeManage;

namespace Logistics.DAL.BalanceManage
{
	/// <summary>
	/// 代收货款结算表的数据访问类。
	/// </summary>
	public class GatheringBalanceDAO
	{
		/// <summary>
		/// Returns true when OleDbHelper reports at least one affected row.
		/// </summary>
		public bool Insert(GatheringBalanceEntity gatheringBalanceData, bool mode, SqlTransaction tran)
		{
			string  sqlString = "Insert Into 代收货款结算表(客户名称,货运单编号,应收货款,实收货款,货款变更,佣金率,应收佣金,已收佣金,结算日期) values(@CustomerName,@FreightBillID,@AccountReceivable,@AlreadyPayment,@ChangingPayment,@CommisionRate,@AccountCommision,@AlreadyCommision,@BalanceTime)";

			SqlParameter[] sqlParam =
							{
								new SqlParameter("@CustomerName",SqlDbType.VarChar,100),
								new SqlParameter("@FreightBillID",SqlDbType.VarChar,100),
								new SqlParameter("@AccountReceivable",SqlDbType.Decimal),
								new SqlParameter("@AlreadyPayment",SqlDbType.Decimal),
								new SqlParameter("@ChangingPayment",SqlDbType.Decimal),
								new SqlParameter("@CommisionRate",SqlDbType.Decimal),
								new SqlParameter("@AccountCommision",SqlDbType.Decimal),
								new SqlParameter("@AlreadyCommision",SqlDbType.Decimal),
								new SqlParameter("@BalanceTime",SqlDbType.DateTime, 100)
							};
			// Values are assigned by array index, so this order must match the parameter array
			// above, which in turn follows the column list of the insert statement.
			sqlParam[0].Value = gatheringBalanceData.CustomerName;
			sqlParam[1].Value = gatheringBalanceData.FreightBillID;
			sqlParam[2].Value = gatheringBalanceData.AccountReceivable;
			sqlParam[3].Value = gatheringBalanceData.AlreadyPayment;
			sqlParam[4].Value = gatheringBalanceData.ChangingPayment;
			sqlParam[5].Value = gatheringBalanceData.CommisionRate;
			sqlParam[6].Value = gatheringBalanceData.AccountCommision;
			sqlParam[7].Value = gatheringBalanceData.AlreadyCommision;
			sqlParam[8].Value = gatheringBalanceData.BalanceTime;

			if(mode)
			{
				FreightBillDAO bdao = new FreightBillDAO();
				FreightBillEntity bd = bdao.GetFreightBill(gatheringBalanceData.FreightBillID);

				string TotalMessage  = bd.ConsignCustomerName + "：你所发货物（运单号" + bd.BillCode + "）已收取" + bd.InceptCustomerName + "货款" + gatheringBalanceData.AlreadyPayment +"元。" + "示例货运" ;
			}

			return OleDbHelper.ExecuteNonQuery(CommandType.Text, sqlString, sqlParam) > 0;
		}

		/// <summary>
		/// The update statement overwrites all nine data columns of the row whose PKID matches, so
		/// the entity must carry the full record and not just the changed fields.
		/// </summary>
		public bool Modify(GatheringBalanceEntity gatheringBalanceData)
		{
			string sqlString = "update 代收货款结算表 set 客户名称 = @CustomerName,货运单编号 = @FreightBillID,应收货款 = @AccountReceivable,实收货款 = @AlreadyPayment,货款变更 = @ChangingPayment,佣金率 = @CommisionRate,应收佣金 = @AccountCommision,已收佣金 = @AlreadyCommision,结算日期 = @BalanceTime where PKID = @PKID";

			SqlParameter[] sqlParam =
							{
								new SqlParameter("@CustomerName",SqlDbType.VarChar,100),
								new SqlParameter("@FreightBillID",SqlDbType.VarChar,100),
								new SqlParameter("@AccountReceivable",SqlDbType.Decimal),
								new SqlParameter("@AlreadyPayment",SqlDbType.Decimal),
								new SqlParameter("@ChangingPayment",SqlDbType.Decimal),
								new SqlParameter("@CommisionRate",SqlDbType.Decimal),
								new SqlParameter("@AccountCommision",SqlDbType.Decimal),
								new SqlParameter("@AlreadyCommision",SqlDbType.Decimal),
								new SqlParameter("@BalanceTime",SqlDbType.DateTime),
								new SqlParameter("@PKID",SqlDbType.Int)
							};

			// Same index order as Insert for the first nine; index 9 binds the PKID used in the
			// WHERE clause.
			sqlParam[0].Value = gatheringBalanceData.CustomerName;
			sqlParam[1].Value = gatheringBalanceData.FreightBillID;
			sqlParam[2].Value = gatheringBalanceData.AccountReceivable;
			sqlParam[3].Value = gatheringBalanceData.AlreadyPayment;
			sqlParam[4].Value = gatheringBalanceData.ChangingPayment;
			sqlParam[5].Value = gatheringBalanceData.CommisionRate;
			sqlParam[6].Value = gatheringBalanceData.AccountCommision;
			sqlParam[7].Value = gatheringBalanceData.AlreadyCommision;
			sqlParam[8].Value = gatheringBalanceData.BalanceTime;
			sqlParam[9].Value = gatheringBalanceData.PKID;

			int result = 0;

			return !(result==0);
		}

		/// <summary>
		/// Shipper name, phone and mobile are optional filters, and each non-empty one adds a LIKE
		/// '%…%' clause with its own parameter. The clauses are collected in cmdText first (null
		/// plus a string gives that string in C#) and are then appended after the outer date
		/// condition, so each must begin with " and".
		/// </summary>
		public DataSet FindGatheringBalance(string customerName, string phone, string mobile, DateTime beginDate, DateTime endDate)
		{
			string cmdText = null;
			List<SqlParameter> param = new List<SqlParameter>();
			// The two date parameters are added first so that param[0] and param[1] below refer to
			// them; optional parameters always come after.
			param.Add(new SqlParameter("@beginDate", SqlDbType.DateTime));
			param.Add(new SqlParameter("@endDate",SqlDbType.DateTime));

			if (!StringHelper.IsNullOrEmpty(customerName))
			{
				cmdText += " and YS_FreightBill.发货客户 like '%' + @customerName + '%'";
				param.Add(new SqlParameter("@customerName", customerName));
			}

			if (!StringHelper.IsNullOrEmpty(phone))
			{
				cmdText += " and YS_FreightBill.发货客户电话 like '%' + @phone + '%'";
				param.Add(new SqlParameter("@phone", phone));
			}

			if (!StringHelper.IsNullOrEmpty(mobile))
			{
				cmdText += " and YS_FreightBill.发货客户手机 like '%' + @mobile + '%'";
				param.Add(new SqlParameter("@mobile", mobile));
			}

			// The inner query keeps, per 货运单编号, only the row with the largest PKID on a non-void
			// freight bill, and only if its commission is still open. Open means collected
			// commission below 佣金率*实收货款, or a positive rate with nothing collected, or a nonzero
			// 应收佣金. Example: rate 0.02 and 实收货款 1000 give 20, so with 已收佣金 10 the row is listed;
			// with 20 it is listed only if 应收佣金 is nonzero. The outer join to YS_FreightBill
			// supplies the shipper columns used by the filters, and BETWEEN includes both dates.
			cmdText = "select bb.PKID, bb.客户名称,bb.货运单编号,bb.应收货款,bb.实收货款,bb.货款变更,bb.佣金率,bb.应收佣金,bb.已收佣金,bb.结算日期 from (" + 
				"select 代收货款结算表.PKID, 代收货款结算表.客户名称,代收货款结算表.货运单编号,代收货款结算表.应收货款,代收货款结算表.实收货款,代收货款结算表.货款变更,代收货款结算表.佣金率,代收货款结算表.应收佣金,代收货款结算表.已收佣金,代收货款结算表.结算日期 from 代收货款结算表 " +
				"INNER JOIN 单据明细表 ON 代收货款结算表.货运单编号 = 单据明细表.单据编号 where 单据明细表.单据类型='货运单' AND 单据明细表.单据状态<>'作废' " + 
				" and 代收货款结算表.PKID in (select max(PKID) from 代收货款结算表 group by 货运单编号) and ((佣金率*实收货款 > 已收佣金) or (佣金率>0 and 实收货款 = 0) or (应收佣金 <> 0))" +
				") bb INNER JOIN YS_FreightBill ON bb.货运单编号 = YS_FreightBill.货运单编号 where bb.结算日期 between @beginDate and @endDate " + cmdText;

			param[0].Value = beginDate;
			param[1].Value = endDate;

			return OleDbHelper.ExecuteDataset(CommandType.Text, cmdText, param.ToArray());
		}
		
		/// <summary>
		/// Returns null when no row has this PKID; the PKID passed in is reused for the entity
		/// rather than read back. Money and rate columns go to the constructor as strings, and
		/// Convert.ToString turns a DBNull into an empty string, while Convert.ToDateTime throws if
		/// 结算日期 is DBNull.
		/// </summary>
		public GatheringBalanceEntity GetGatheringBalance(int PKID)
		{
			string sqlString = "select 客户名称,货运单编号,应收货款,实收货款,货款变更,佣金率,应收佣金,已收佣金,结算日期 from 代收货款结算表 where PKID = @PKID";

			SqlParameter[] param =
							{
								new SqlParameter("@PKID",SqlDbType.Int)
							};
			param[0].Value = PKID;

			GatheringBalanceEntity data = null;
			
			// The using block disposes the reader after the first row is read.
			using (SqlDataReader dr = OleDbHelper.ExecuteReader(CommandType.Text, sqlString, param))
			{
				if (dr.Read())
					data = new GatheringBalanceEntity(PKID, dr["客户名称"].ToString(), dr["货运单编号"].ToString(), Convert.ToString(dr["应收货款"]), Convert.ToString(dr["实收货款"]) , Convert.ToString(dr["货款变更"]) 
						, Convert.ToString(dr["佣金率"]), Convert.ToString(dr["应收佣金"]), Convert.ToString(dr["已收佣金"]), Convert.ToDateTime(dr["结算日期"]));
			}
			return data;
		}

		/// <summary>
		/// Lists settled records: per 货运单编号, the latest row whose 结算日期 lies between the two dates
		/// inclusive, kept only if 应收佣金 is zero or less and 已收佣金 is nonzero, on a non-void bill.
		/// Because the date range sits inside the max(PKID) subquery, a bill with a newer row after
		/// endDate still shows its latest row within the range.
		/// </summary>
		public DataSet GatheringBalanceHistory(string customerName, string freightBillID, DateTime beginDate, DateTime endDate)
		{
			string sqlString = "select 代收货款结算表.PKID, 代收货款结算表.客户名称,代收货款结算表.货运单编号,代收货款结算表.应收货款,代收货款结算表.实收货款,代收货款结算表.货款变更,代收货款结算表.佣金率,代收货款结算表.应收佣金,代收货款结算表.已收佣金,代收货款结算表.结算日期 from 代收货款结算表 INNER JOIN 单据明细表 ON 代收货款结算表.货运单编号 = 单据明细表.单据编号 where 单据明细表.单据类型='货运单' AND 单据明细表.单据状态<>'作废' " + 
							" and 代收货款结算表.PKID in (select max(PKID) from 代收货款结算表 where 结算日期 between @beginDate and @endDate group by 货运单编号) and (应收佣金 <= 0) and (已收佣金 <> 0)";

			List<SqlParameter> param = new List<SqlParameter>();
			param.Add(new SqlParameter("@beginDate",SqlDbType.DateTime));
			param.Add(new SqlParameter("@endDate",SqlDbType.DateTime));
			param[0].Value = beginDate;
			param[1].Value = endDate;

			// Optional filters are appended after the fixed conditions, each as a substring match
			// on the settlement table's own columns.
			if (!StringHelper.IsNullOrEmpty(customerName))
			{
				sqlString += " and 客户名称 like '%' + @customerName + '%'";
				param.Add(new SqlParameter("@customerName", customerName));
			}
			
			if (!StringHelper.IsNullOrEmpty(freightBillID))
			{
				sqlString += " and 货运单编号 like '%' + @freightBillID + '%'";
				param.Add(new SqlParameter("@freightBillID", freightBillID));
			}

			return OleDbHelper.ExecuteDataset(CommandType.Text, sqlString, param.ToArray());
		}

		/// <summary>
		/// Returns every row recorded for the freight bill, not only the latest one, in no defined
		/// order since the query has no ORDER BY.
		/// </summary>
		public DataSet GetGatheringBalanceDetails(string freightBillID)
		{
			string sqlString = "select 客户名称,货运单编号,应收货款,实收货款,货款变更,佣金率,应收佣金,已收佣金,结算日期 from 代收货款结算表 where 货运单编号 = @freightBillID";

			SqlParameter[] param =
							{
								new SqlParameter("@freightBillID", SqlDbType.VarChar, 100)
							};
			param[0].Value = freightBillID;

			return OleDbHelper.ExecuteDataset(CommandType.Text, sqlString, param);
		}

		/// <summary>
		/// Fetches the current record of a freight bill, meaning the row with the largest PKID for
		/// that id, or null when the bill has no rows. Conversions match GetGatheringBalance,
		/// except that PKID is read from the row.
		/// </summary>
		public GatheringBalanceEntity GetMaxPKIDInfo(string freightBillID)
		{
			string sqlString = "select PKID,客户名称,货运单编号,应收货款,实收货款,货款变更,佣金率,应收佣金,已收佣金,结算日期 from 代收货款结算表 where PKID = (select max(PKID) from 代收货款结算表 where 货运单编号 = @freightBillID)";

			SqlParameter[] param =
							{
								new SqlParameter("@freightBillID", SqlDbType.VarChar, 100)
							};
			param[0].Value = freightBillID;

			GatheringBalanceEntity data = null;
			
			using (SqlDataReader dr = OleDbHelper.ExecuteReader(CommandType.Text, sqlString, param))
			{
				if (dr.Read())
					data = new GatheringBalanceEntity(Convert.ToInt32(dr["PKID"]), dr["客户名称"].ToString(), dr["货运单编号"].ToString(), Convert.ToString(dr["应收货款"]), Convert.ToString(dr["实收货款"]) , Convert.ToString(dr["货款变更"]) 
						, Convert.ToString(dr["佣金率"]), Convert.ToString(dr["应收佣金"]), Convert.ToString(dr["已收佣金"]), Convert.ToDateTime(dr["结算日期"]));
			}
			return data;
		}
	}
}
