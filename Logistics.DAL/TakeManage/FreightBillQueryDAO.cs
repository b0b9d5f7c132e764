/*
 * Searches freight bills in the V_FreightBill view. It filters by consignment date range, an
 * optional bill number substring, and an optional truck number matched against
 * dbo.f_GetTrucks(PKID).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;
namespace Logistics.DAL.TakeManage
{/// <summary>
/// 运单查询类
/// </summary>
	public class FreightBillQueryDAO
	{
		public FreightBillQueryDAO()
		{
		}
		public DataSet Find(string billID,string truckNO,DateTime begin,DateTime end)
		{
			// strSql first collects the optional conditions, each starting with " and". They are
			// appended after the required date clause at the end.
			string strSql=null;
			List<SqlParameter> listParam=new List<SqlParameter>();
			if(!StringHelper.IsNullOrEmpty(billID))
			{
				strSql=strSql+" and 货运单编号 like '%'+@BillID+'%'";
				listParam.Add(new SqlParameter("@BillID",billID));
			}
			if(!StringHelper.IsNullOrEmpty(truckNO))
			{
				// The truck filter matches any substring of the text that f_GetTrucks returns for
				// each row's PKID.
				strSql=strSql+" and dbo.f_GetTrucks(PKID) like '%'+@TruckNO+'%'";
				listParam.Add(new SqlParameter("@TruckNO",truckNO));
			}

			SqlParameter[] param ={
			                      new SqlParameter("@BeginDate",SqlDbType.DateTime),
			                      new SqlParameter("@EndDate",SqlDbType.DateTime)
			                      };
			param[0].Value=begin;
			param[1].Value=end;
			listParam.AddRange(param);
			// Both consignment-date bounds are inclusive and always applied.
			strSql = "SELECT V_FreightBill.* FROM V_FreightBill where 托运日期 between @BeginDate and @EndDate " 
				+ strSql;
			return OleDbHelper.ExecuteDataset(CommandType.Text,strSql,listParam.ToArray());
		}
	}
}
