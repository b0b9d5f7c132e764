/*
 * Stores driver salary settlements in SJ_司机工资表 and reads them back, along with lists built from
 * views and the commission-setting table. Insert and Modify write the entity's fields through
 * positional parameter arrays and always set 状态 to "正常". Delete does not remove the row; it sets
 * 状态 to "作废", and Find() skips 作废 rows of the commission table. FindByRelationPKId and FindById
 * read the first matching row and share ReaderToData, which turns most columns into strings on the
 * entity. The two other queries join views to 司机信息表 to add the co-driver's name.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using Logistics.DAL;
using Logistics.Model;
using Logistics.Model.Drivers;
using Logistics.Utility;

namespace Logistics.DAL.Drivers
{
	/// <summary>
	/// DriverSalaryDAO 的摘要说明。
	/// </summary>
	public class DriverSalaryDAO
	{
		#region 添加

		/// <summary>
		/// 插入司机工资信息
		/// </summary>
		/// <param name="data">DriverSalaryEntity</param>
		/// <returns>bool</returns>
		public bool Insert(DriverSalaryEntity data)
		{
            // The 20 columns, the @-parameters and the cmdParms entries follow one order, and
            // values below are assigned by index 0–19.
            string sql = @"insert into SJ_司机工资表(工资计算方案ID,管理费用,主司机比例,主司机工资,副司机比例,副司机工资,司机报账ID,运输合同ID,会计,结算日期,操作员,操作时间,状态,备注,PactIDs,PactNos,RelationPKID,TotalIn,TotalBaoZhangOut,TotalSalaryOut) values(@SalaryPercentID,@ManageFee,@MainPercent,@MainSalary,@VicePercent,@ViceSalary,@BaoZhangID,@PactID,@Accountant,@JieSuanDate,@Operater,@OperateDate,@State,@Memo,@PactIDs,@PactNos,@RelationPKID,@TotalIn,@TotalBaoZhangOut,@TotalSalaryOut)";
			
			SqlParameter[] cmdParms = 
						{ 
						new SqlParameter("@SalaryPercentID",SqlDbType.Int),
						new SqlParameter("@ManageFee",SqlDbType.Decimal),
						new SqlParameter("@MainPercent",SqlDbType.Decimal),
						new SqlParameter("@MainSalary",SqlDbType.Decimal),
						new SqlParameter("@VicePercent",SqlDbType.Decimal),
						new SqlParameter("@ViceSalary",SqlDbType.Decimal),
						new SqlParameter("@BaoZhangID",SqlDbType.Int),
                        new SqlParameter("@PactID",SqlDbType.Int),
						new SqlParameter("@Accountant",SqlDbType.VarChar,100),
						new SqlParameter("@JieSuanDate",SqlDbType.DateTime),
						new SqlParameter("@Operater",SqlDbType.VarChar,100),
						new SqlParameter("@OperateDate",SqlDbType.DateTime),
						new SqlParameter("@State",SqlDbType.VarChar,200),
						new SqlParameter("@Memo",SqlDbType.VarChar,200),
                        new SqlParameter("@PactIDs",SqlDbType.VarChar,200),
                        new SqlParameter("@PactNos",SqlDbType.VarChar,200),
                        new SqlParameter("@RelationPKID",SqlDbType.VarChar,200),
                        new SqlParameter("@TotalIn",SqlDbType.Decimal),
                        new SqlParameter("@TotalBaoZhangOut",SqlDbType.Decimal),
                        new SqlParameter("@TotalSalaryOut",SqlDbType.Decimal)
							
						};

			// DriverPercentID fills @SalaryPercentID, so the entity's property names do not match
			// the column names one to one.
			cmdParms[0].Value = data.DriverPercentID;
			cmdParms[1].Value = data.ManageFee;
			cmdParms[2].Value = data.MainDriverRate;
			cmdParms[3].Value = data.MainDriverSalary;
			cmdParms[4].Value = data.ViceDriverRate;
			cmdParms[5].Value = data.ViceDriverSalary;
			cmdParms[6].Value = data.BaoZhangID;
		    cmdParms[7].Value = data.PactId;
			
			cmdParms[8].Value = data.Accountant;
			cmdParms[9].Value = data.JieSuanDate;
			cmdParms[10].Value = data.Operater;
			cmdParms[11].Value = data.OperaterDate;
			// Inserted rows always start with 状态 "正常", whatever State the entity holds.
			cmdParms[12].Value = "正常";
			cmdParms[13].Value = data.Memo;
            cmdParms[14].Value = data.PactIds;
            cmdParms[15].Value = data.PactNos;
            cmdParms[16].Value = data.RelationPKID;

            cmdParms[17].Value = data.TotalIn;
            cmdParms[18].Value = data.TotalBaoZhangOut;
            cmdParms[19].Value = data.TotalSalaryOut;

			int effect = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, cmdParms);
	 
			// True when at least one row was inserted; database errors are not caught here and
			// reach the caller.
			return effect==0?false:true;
		}

		#endregion

		#region 修改

		/// <summary>
		/// 修改司机工资信息
		/// </summary>
		/// <param name="data">DriverSalaryEntity</param>
		/// <returns>Boolean</returns>
		public bool Modify(int PKID,DriverSalaryEntity data)
		{
			// 司机报账ID is not in the SET list, so a modify keeps the original expense-report link;
			// the row is chosen by the PKID argument, not data.PKID.
			string sql = @"update SJ_司机工资表 set 工资计算方案ID=@SalaryPercentID,管理费用=@ManageFee,主司机比例=@MainPercent,主司机工资=@MainSalary,副司机比例=@VicePercent,副司机工资=@ViceSalary,运输合同ID=@PactID,会计=@Accountant,结算日期=@JieSuanDate,操作员=@Operater,操作时间=@OperateDate,状态=@State,备注=@Memo,PactIds=@PactIds,PactNos=@PactNos,RelationPKID=@RelationPKID ,TotalIn=@TotalIn,TotalBaoZhangOut=@TotalBaoZhangOut,TotalSalaryOut=@TotalSalaryOut  where PKID = @PKID";
			SqlParameter[] cmdParms = 
						{ 
						new SqlParameter("@SalaryPercentID",SqlDbType.Int),
						new SqlParameter("@ManageFee",SqlDbType.Decimal),
						new SqlParameter("@MainPercent",SqlDbType.Decimal),
						new SqlParameter("@MainSalary",SqlDbType.Decimal),
						new SqlParameter("@VicePercent",SqlDbType.Decimal),
						new SqlParameter("@ViceSalary",SqlDbType.Decimal),
						new SqlParameter("@PactID",SqlDbType.Int),
						new SqlParameter("@Accountant",SqlDbType.VarChar,100),
						new SqlParameter("@JieSuanDate",SqlDbType.DateTime),
						new SqlParameter("@Operater",SqlDbType.VarChar,100),
						new SqlParameter("@OperateDate",SqlDbType.DateTime),
						new SqlParameter("@State",SqlDbType.VarChar,200),
						new SqlParameter("@Memo",SqlDbType.VarChar,200),
                        new SqlParameter("@PactIDs",SqlDbType.VarChar,200),
                        new SqlParameter("@PactNos",SqlDbType.VarChar,200),
                        new SqlParameter("@RelationPKID",SqlDbType.VarChar,200),
                        new SqlParameter("@TotalIn",SqlDbType.Decimal),
                        new SqlParameter("@TotalBaoZhangOut",SqlDbType.Decimal),
                        new SqlParameter("@TotalSalaryOut",SqlDbType.Decimal),
			            new SqlParameter("@PKID",SqlDbType.Int)
						};

			// The indices are one lower than in Insert from @PactID onward, because @BaoZhangID is
			// absent; PKID takes the last slot, 19.
			cmdParms[0].Value = data.DriverPercentID;
			cmdParms[1].Value = data.ManageFee;
			cmdParms[2].Value = data.MainDriverRate;
			cmdParms[3].Value = data.MainDriverSalary;
			cmdParms[4].Value = data.ViceDriverRate;
			cmdParms[5].Value = data.ViceDriverSalary;
		    cmdParms[6].Value = data.PactId;

			cmdParms[7].Value = data.Accountant;
			cmdParms[8].Value = data.JieSuanDate;
			cmdParms[9].Value = data.Operater;
			cmdParms[10].Value = data.OperaterDate;
			// Saving a row sets it back to "正常" even if it was 作废.
			cmdParms[11].Value = "正常";
			cmdParms[12].Value = data.Memo;
            cmdParms[13].Value = data.PactIds;
            cmdParms[14].Value = data.PactNos;
            cmdParms[15].Value = data.RelationPKID;
            cmdParms[16].Value = data.TotalIn;
            cmdParms[17].Value = data.TotalBaoZhangOut;
            cmdParms[18].Value = data.TotalSalaryOut;
			cmdParms[19].Value = PKID;
			int effect = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, cmdParms);

			return effect==0?false:true;
		}

		#endregion

		#region 删除
		/// <summary>
		/// 删除司机工资管理信息，将其“状态”列设为“作废”
		/// </summary>
		/// <param name="PKID">int</param>
		/// <returns>bool</returns>
		public bool Delete(int PKID)
		{
			string sql = @"Update   SJ_司机工资表 set 状态=@State where PKID = @PKID";
			SqlParameter[] cmdParms = 
						{
							new SqlParameter("@State",SqlDbType.VarChar),
							new SqlParameter("@PKID",SqlDbType.Int)
						};
			// Soft delete: the row stays in the table with 状态 "作废", so reads that must ignore it
			// have to filter on 状态.
			cmdParms[0].Value = "作废";

			cmdParms[1].Value = PKID;
			int effect = OleDbHelper.ExecuteNonQuery(CommandType.Text, sql, cmdParms);

			return effect==0?false:true;
		}

		#endregion

		#region 查询

		#region 查询所有司机计算方案表的数据
		/// <summary>
		/// 查询所有司机计算方案表的数据
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet  Find()
		{

            // Lists commission settings with their vehicle-model name and route name. The inner
            // join drops settings whose vehicle model does not exist; the left join keeps settings
            // that have no route, with a null route name.
            string sql = @"select p.*,t.型号名称 as 车型名称,l.名称 as 线路名称 from ((SJ_司机提成设置表 as p Inner Join JB_车辆型号表 as t on t.PKID=p.车型Id ) left Join JB_大线路表 as l on p.线路Id=l.PKID ) where p.状态<>'作废'";
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
		}

		#endregion

        #region 根据关联编号查询司机工资信息
        /// <summary>
        /// 根据关联编号查询司机工资信息
        /// </summary>
        /// <param name="relationPKID"></param>
        /// <returns></returns>
        public DriverSalaryEntity FindByRelationPKId(string relationPKID)
        {
            string sql = "select * from SJ_司机工资表 where relationPKID=@relationPKID";
            SqlParameter[] cmdParms = 
						{
							new SqlParameter("@relationPKID",SqlDbType.VarChar,200)
						};
            // A null key is sent as an empty string, so null looks up rows whose RelationPKID is
            // empty.
            cmdParms[0].Value = relationPKID == null ? string.Empty : relationPKID;
            DriverSalaryEntity data = null;

            using (SqlDataReader reader = OleDbHelper.ExecuteReader(CommandType.Text, sql, cmdParms))
            {
                // Only the first matching row is read; any further rows with the same RelationPKID
                // are ignored, and null is returned when none match.
                if (reader.Read())
                {
                    data = new DriverSalaryEntity();
                    ReaderToData(reader, data);
                }
            }

            return data;
        }
        #endregion


        #region 根据PKID查询司机工资信息
        /// <summary>
        /// 根据PKID查询司机工资信息
        /// </summary>
        /// <param name="pkid"></param>
        /// <returns></returns>
        public DriverSalaryEntity FindById(int pkid)
        {
            // The int is written into the SQL text as digits; only the first row is mapped, and
            // null is returned when the PKID is absent.
            string sql = "select * from SJ_司机工资表 where PKID=" +pkid;

            DriverSalaryEntity data = null;

            using (SqlDataReader reader = OleDbHelper.ExecuteReader(CommandType.Text, sql))
            {
                if (reader.Read())
                {
                    data = new DriverSalaryEntity();
                    ReaderToData(reader, data);
                }
            }

            return data;
        }
        #endregion

        #region 把reader转为实体类
        /// <summary>
        /// 把reader转为实体类
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="data"></param>
        private void ReaderToData(SqlDataReader reader, DriverSalaryEntity data)
        {
             // string.Concat on a column value gives its text, and DBNull becomes an empty string,
             // so nullable numeric columns become "" instead of throwing.
             data.DriverPercentID = string.Concat(reader["工资计算方案ID"]);
            data.ManageFee = string.Concat(reader["管理费用"]);
            data.MainDriverRate = string.Concat(reader["主司机比例"]);
            data.MainDriverSalary = string.Concat(reader["主司机工资"]);
            data.ViceDriverRate = string.Concat(reader["副司机比例"]);
            data.ViceDriverSalary = string.Concat(reader["副司机工资"]);
            data.PactId = string.Concat(reader["运输合同ID"]);
            data.Accountant = reader["会计"].ToString();
            
            
                // Convert.ToDateTime cannot convert DBNull, so 结算日期, 操作时间, 司机报账ID and PKID must be
                // non-null for the mapping to succeed.
                data.JieSuanDate = Convert.ToDateTime(reader["结算日期"]);
            data.Operater = string.Concat(reader["操作员"]);
           
                data.OperaterDate = Convert.ToDateTime(reader["操作时间"]);
          
            data.State = string.Concat(reader["状态"]);
            data.BaoZhangID = Convert.ToInt32(reader["司机报账ID"]);
            data.Memo = string.Concat(reader["备注"]);
      
                data.PKID = Convert.ToInt32(reader["PKID"]);
            data.PactIds = string.Concat(reader["PactIDs"]);
            data.PactNos = string.Concat(reader["PactNos"]);
            data.RelationPKID = string.Concat(reader["RelationPKID"]);
            data.TotalIn = string.Concat(reader["TotalIn"]);
            data.TotalBaoZhangOut = string.Concat(reader["TotalBaoZhangOut"]);
            data.TotalSalaryOut = string.Concat(reader["TotalSalaryOut"]);
        }
        #endregion

		#region 查询司机报账没有关联司机工资表的记录
		/// <summary>
		/// 查询司机报账没有关联司机工资表的记录
		/// </summary>
		/// <returns></returns>
		public DataSet NotDriverSalaryFind()
		{
			// The left joins keep every unsettled expense row from the view, even without a
			// co-driver or a matching JB_Truck row; 车号 comes from the truck table joined on the
			// view's 车牌号.
			string sql = @"select v.*,sj.司机名称 as  副司机名称,truck.车号  from (V_SJ_未结算工资的司机报账 as v left join 司机信息表 as sj on V.副司机PKID=sj.PKID) left join JB_Truck as truck on v.车牌号=truck.PKID";
			return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
		}

		#endregion

		#region 查询司机工资 ，条件为车牌号，主司机名称，开始日期，结束日期
		/// <summary>
		/// 查询司机工资 ，条件为车牌号，主司机名称，开始日期，结束日期
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet  Find(string truckNO,string mainDriverName,DateTime beginDate,DateTime endDate)
		{
			// Starting with "where 1=1" lets each optional filter be appended as " AND …" whether
			// or not any filter comes before it.
			System.Text.StringBuilder sb = new System.Text.StringBuilder(" where 1=1 ");
			ArrayList parmList = new ArrayList();
			if(!StringHelper.IsNullOrEmpty(truckNO))
			{
				sb.Append(" AND 车牌号 like @truckNO") ;
				// The trailing % makes this a prefix match: "ABC" matches "ABC123" but not "XABC";
				// the driver name filter works the same way.
				parmList.Add(new SqlParameter("@truckNO", truckNO + "%"));
			}
			if(!StringHelper.IsNullOrEmpty(mainDriverName))
			{
				sb.Append(" AND 主司机名称 like @mainDriverName") ; 
				parmList.Add(new SqlParameter("@mainDriverName", mainDriverName + "%"));
			}

			string sql = @"select v.*,sj.司机名称 as 副司机名称 from (V_SJ_司机工资结算 as v left join 司机信息表 as sj on V.副司机PKID=sj.PKID)";
			// The date range is always applied, after any optional filters, and BETWEEN includes
			// both endpoints.
			sql = sql + sb.ToString() + " AND 结算日期 Between @start AND @end";
			SqlParameter[] parms = 
						{ 
							new SqlParameter("@start",SqlDbType.DateTime),
							new SqlParameter("@end",SqlDbType.DateTime)	
						};
			parms[0].Value = beginDate;
			parms[1].Value = endDate;
			parmList.AddRange(parms);

			return OleDbHelper.ExecuteDataset(CommandType.Text, sql, (SqlParameter[])parmList.ToArray(typeof(SqlParameter)));
		}

		#endregion

		#endregion
	}
}
