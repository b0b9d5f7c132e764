/*
 * Maintains records of bill number ranges handed out, using hand-written parameterized SQL through
 * OleDbHelper, with no NHibernate base class. Insert, Modify and Delete return true only when at
 * least one row was affected. Find builds an optional filter on bill type and receiver, and Get
 * loads one record by PKID. CheckBill reuses Find with only the bill type to test whether a bill
 * number lies inside any dispensed range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.BillManage;
using Logistics.Utility;
namespace Logistics.DAL.BillManage
{
	/// <summary>
	/// Logistics.DAL.BillManage 的 BillDispenseDAO 类
	/// </summary>
	public class BillDispenseDAO
	{
		#region 基本增删改查方法  --------------------------
		public bool Insert(BillDispenseEntity billDispense) //插入数据   
		{
		string strSql = "Insert Into 单据分发表(单据类型,单据开始号,单据结束号,领票人,接货点,领票时间,分发人)" +
			" values(@BillType,@BeginNumber,@EndNumber,@DrawMan,@InceptDot,@DrawTime,@DispenseMan)";
			// The assignments below fill this array by position. Reordering the array without
			// changing them would put values into the wrong columns.
			SqlParameter[] sqlParams = {
									   new SqlParameter("@BillType", SqlDbType.VarChar, 100),
									   new SqlParameter("@BeginNumber", SqlDbType.VarChar, 100),
									   new SqlParameter("@EndNumber", SqlDbType.VarChar, 100),
									   new SqlParameter("@DrawMan", SqlDbType.VarChar, 100),
				                       new SqlParameter("@InceptDot", SqlDbType.VarChar, 100),
				                       new SqlParameter("@DrawTime", SqlDbType.DateTime),
									   new SqlParameter("@DispenseMan", SqlDbType.VarChar, 100),
								};
			sqlParams[0].Value = billDispense.BillType;
			sqlParams[1].Value = billDispense.BeginNumber;
			sqlParams[2].Value = billDispense.EndNumber;
			sqlParams[3].Value = billDispense.DrawMan;
			sqlParams[4].Value = billDispense.InceptDot;
			sqlParams[5].Value = billDispense.DrawTime;
			sqlParams[6].Value = billDispense.DispenseMan;

			// If no row is inserted, n is 0 and the method returns false.
			int n = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, sqlParams);
			return (n > 0) ? true : false;
		}

		public bool Modify(BillDispenseEntity billDispense)//修改数据
		{
		string strSql = "update 单据分发表 set 单据类型=@BillType,单据开始号=@BeginNumber,单据结束号=@EndNumber,领票人=@DrawMan,接货点=@InceptDot,领票时间=@DrawTime,分发人=@DispenseMan "
					  + "where PKID = @PKID";
			SqlParameter[] sqlParams = {
									   new SqlParameter("@BillType", SqlDbType.VarChar, 100),
									   new SqlParameter("@BeginNumber", SqlDbType.VarChar, 100),
									   new SqlParameter("@EndNumber", SqlDbType.VarChar, 100),
									   new SqlParameter("@DrawMan", SqlDbType.VarChar, 100),
									   new SqlParameter("@InceptDot", SqlDbType.VarChar, 100),
				                       new SqlParameter("@DrawTime", SqlDbType.DateTime),
									   new SqlParameter("@DispenseMan", SqlDbType.VarChar, 100),
									   new SqlParameter("@PKID", SqlDbType.VarChar, 100)
								   };
			sqlParams[0].Value = billDispense.BillType;
			sqlParams[1].Value = billDispense.BeginNumber;
			sqlParams[2].Value = billDispense.EndNumber;
			sqlParams[3].Value = billDispense.DrawMan;
			sqlParams[4].Value = billDispense.InceptDot;
			sqlParams[5].Value = billDispense.DrawTime;
			sqlParams[6].Value = billDispense.DispenseMan;
			// The entity must carry the PKID of an existing row. If it does not, zero rows are
			// updated and the method returns false.
			sqlParams[7].Value = billDispense.PKID;

			int n = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, sqlParams);
			return (n > 0) ? true : false;
		}

		public bool Delete(int PKID)//删除数据
	{
		string strSql = "delete from 单据分发表 where PKID = @PKID";

		SqlParameter[] sqlParams = {
									   new SqlParameter("@PKID", SqlDbType.Int)
								   };
		sqlParams[0].Value = PKID;

		// This is a hard delete. It returns false when no row has that PKID.
		int n = OleDbHelper.ExecuteNonQuery(CommandType.Text, strSql, sqlParams);
		return (n > 0) ? true : false;
	}
	#endregion

	#region 条件搜索 方法

	public DataSet Find(string billType, string drawMan)//查找数据
	{
		// strWhere starts as null. The first condition adds " where" and later ones add " and". If
		// neither filter is given, joining the null adds nothing, and the full table is returned.
		string strWhere=null;
		List<SqlParameter> listParam=new List<SqlParameter>();
		if(!StringHelper.IsNullOrEmpty(billType)){
			strWhere=" where 单据类型 =@BillType";
			listParam.Add(new SqlParameter("@BillType",billType));
		}
		if(!StringHelper.IsNullOrEmpty(drawMan)){
			if(StringHelper.IsNullOrEmpty(strWhere)){
				strWhere=" where 领票人 like '%'+@DrawMan+'%'";
			}else{
				strWhere=strWhere+" and 领票人 like '%'+@DrawMan+'%'";
			}
			listParam.Add(new SqlParameter("@DrawMan",drawMan));
		}
		// strWhere is reused to hold the complete statement, with the select text in front of the
		// conditions.
		strWhere="select PKID,单据类型,单据开始号,单据结束号,领票人,接货点,领票时间,分发人 from 单据分发表"+strWhere;
		return OleDbHelper.ExecuteDataset(CommandType.Text,strWhere,listParam.ToArray());
	}

	#endregion

	#region 返回单个记录 方法
	public BillDispenseEntity Get(int PKID)//按ID查询数据
	{
		string strSql = "select 单据类型,单据开始号,单据结束号,领票人,接货点,领票时间,分发人 from 单据分发表 where PKID = @PKID" ;
		SqlParameter[] sqlParams = {
									   new SqlParameter("@PKID", SqlDbType.VarChar,100)
								   };
		sqlParams[0].Value = PKID;
		BillDispenseEntity billDispense=null;
		using(SqlDataReader rd=OleDbHelper.ExecuteReader(CommandType.Text,strSql,sqlParams)){
			if(rd.Read()){
				// PKID is not among the selected columns, so the argument is passed into the
				// entity. When no row matches, the method returns null.
				billDispense=new BillDispenseEntity(PKID,rd["单据类型"].ToString(),rd["单据开始号"].ToString(),
				                                    rd["单据结束号"].ToString(),rd["领票人"].ToString(),
				                                    rd["接货点"].ToString(),Convert.ToDateTime(rd["领票时间"]),
				                                    rd["分发人"].ToString());
			}
		}
		return billDispense;
	}

	/// <summary>
	/// CheckBill   实现检查单据号是否已被处理
	/// </summary>
	/// <param name="billID">string类型</param>
	/// <param name="billType">单据类型</param>
	/// <returns>bool</returns>
	public bool CheckBill(string billID, string billType)
	{
		// Passing null for drawMan makes Find filter by bill type only. An empty billType returns
		// every range.
		DataSet ds=Find(billType,null);
		foreach(DataRow dr in ds.Tables[0].Rows){
			// The bill is inside a range when start <= billID <= end, with both ends inclusive.
			// For example, with a range of 1000–1999, "1500" returns true and "2000" does not.
			// billID and the stored numbers must parse as Int32, or Convert.ToInt32 throws.
			if(Convert.ToInt32(billID)<= Convert.ToInt32(dr["单据结束号"] )&& Convert.ToInt32(billID)>= Convert.ToInt32(dr["单据开始号"] )) return true;
		}
		// Returns false when there are no rows or when no range contains the number.
		return false;
	}
	#endregion	
	}
}
