/*
 * Maintains gas card records in SJ_加油卡信息表 with hand-written SQL through OleDbHelper. It can
 * insert, update, delete, list all, and load one card by PKID. The current amount is set to 0 on
 * insert and is never written by Modify.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Logistics.Model.Drivers;
namespace Logistics.DAL.Drivers
{
	/// <summary>
	/// Logistics.DAL.Drivers 的 GasCardDAO 类
	/// </summary>
	public class GasCardDAO
	{
		public bool Insert(GasCardEntity data) //插入数据
	{
		string strSql="insert into SJ_加油卡信息表(加油卡编号,持有人,当前金额,备注) values (@CardNo,@Holder,@CurrentJine,@Memo)";

		SqlParameter[] sqlParams = {
									   new SqlParameter("@CardNo", SqlDbType.VarChar,100),
									   new SqlParameter("@Holder", SqlDbType.VarChar,100),
                                         new SqlParameter("@CurrentJine",SqlDbType.Decimal),
									   new SqlParameter("@Memo", SqlDbType.VarChar,200)
								   };
        sqlParams[0].Value = data.CardNo;
        sqlParams[1].Value = data.Holder;
        // A new card always starts at 0, whatever data.CurrentJine holds.
        sqlParams[2].Value = 0;
        sqlParams[3].Value = data.Memo;
		int n=OleDbHelper.ExecuteNonQuery(CommandType.Text,strSql,sqlParams);
		return (n>0)?true:false;


	}

		/// <summary>
		/// Only number, holder and memo are updated; the stored amount is left as it is. The row is
		/// chosen by the PKID argument, not data.PKID.
		/// </summary>
		public bool Modify(int PKID,GasCardEntity data)//修改数据
		{
			string strSql="update SJ_加油卡信息表 set 加油卡编号=@CardNo,持有人=@Holder,备注=@Memo "
						  +"where PKID = @PKID";
			SqlParameter[] sqlParams = {
									   new SqlParameter("@CardNo", SqlDbType.VarChar,100),
									   new SqlParameter("@Holder", SqlDbType.VarChar,100),
									   new SqlParameter("@Memo", SqlDbType.VarChar,200),
									   new SqlParameter("@PKID", SqlDbType.Int)
								   };
            sqlParams[0].Value = data.CardNo;
            sqlParams[1].Value = data.Holder;
            sqlParams[2].Value = data.Memo;
            sqlParams[3].Value =PKID;

			int n=OleDbHelper.ExecuteNonQuery(CommandType.Text,strSql,sqlParams);
			return (n>0)?true:false;

		}

		/// <summary>
		/// This is a hard delete. It returns false when no row has that PKID.
		/// </summary>
		public bool Delete(int PKID)//删除数据
	{
		string strSql="delete from SJ_加油卡信息表 where PKID = @PKID";

		SqlParameter[] sqlParams = {
									   new SqlParameter("@PKID", SqlDbType.Int)
								   };
		sqlParams[0].Value=PKID;

		int n=OleDbHelper.ExecuteNonQuery(CommandType.Text,strSql,sqlParams);
		return (n>0)?true:false;
	}

		public   DataSet Find()//查找数据
	{
		string strSql="select * from SJ_加油卡信息表";
		return OleDbHelper.ExecuteDataset(CommandType.Text,strSql);
	}
		public GasCardEntity FindById(int pkid)
		{
			// pkid is an int, so only digits and a possible minus sign are joined into the SQL.
			string strSql = "select * from SJ_加油卡信息表 where PKID=" + pkid;
			GasCardEntity gasCard = null;
			
		    using (SqlDataReader rd = OleDbHelper.ExecuteReader(CommandType.Text, strSql))
		    {
		        if (rd.Read())
		        {
		        	 gasCard=new GasCardEntity();
                     // string.Concat turns a DBNull column into an empty string, because DBNull
                     // converts to empty text.
                     gasCard.CardNo = string.Concat(rd["加油卡编号"]);
                     gasCard.Holder = string.Concat(rd["持有人"]);
                     gasCard.Memo = string.Concat(rd["备注"]);
		        	// A null amount is read as 0.
		        	gasCard.CurrentJine = (rd["当前金额"]== DBNull.Value) ? 0 : Convert.ToDecimal(rd["当前金额"]);
                    gasCard.PKID = Convert.ToInt32(rd["PKID"]);
		        }
		    }
			// Returns null when no row has that PKID.
			return gasCard;	
		}
	}
}
