/*
 * Handles truck records. Delete is a soft delete that marks a row 作废. It also checks for duplicate
 * truck numbers, lists active numbers, and searches by number with the model name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using Logistics.Model.InfoManage;
using Logistics.Model;
using Logistics.Utility;
namespace Logistics.DAL.InfoManage
{
	/// <summary>
	/// 描述：车辆信息增删改查工具类
	/// 创建时间：2006年5月27日
	/// </summary>
	public class TruckDAO : NHDAO<TruckEntity, long>
	{
		#region 基本增删改查方法
		/// <summary>
		/// The row is not removed: State becomes "作废" and the entity is saved. The method returns
		/// true even when PKID matches no truck.
		/// </summary>
		public bool Delete(int PKID)//删除数据
		{
			TruckEntity t=GetById(PKID);
			if(t!=null){
				t.State = "作废";
				Update(t);
			}

			return true;
		}
		public bool ExistTruckID(string TruckId)   //判断车辆ID是否存在
		{
			// Voided trucks are ignored, so a voided number no longer counts as existing.
			string strsql = "select count(*) from JB_Truck where 数据状态<>'作废' and [车号]=@TruckId";
			// A null TruckId is replaced by an empty string, so the parameter always carries a
			// value.
			SqlParameter[] param = { new SqlParameter("@TruckId", TruckId == null ? string.Empty : TruckId) };
			int n = int.Parse(OleDbHelper.ExecuteScalar(CommandType.Text,strsql,param).ToString()); 
			return n > 0;
		}
		public DataSet AllTruckName()  //得到车辆表所有车辆号
		{
			string strSql = "select PKID,车号 from JB_Truck where  数据状态<>'作废'";
			return OleDbHelper.ExecuteDataset(CommandType.Text,strSql);
		}
		#endregion

		public DataSet Find(string truckNo)//查找数据
		{
			string strWhere=null;
			List<SqlParameter> listParam = new List<SqlParameter>();
			if(!StringHelper.IsNullOrEmpty(truckNo)){
				// strWhere is always null at this point, so only the first branch runs.
				if(StringHelper.IsNullOrEmpty(strWhere)){
					strWhere=" AND CL.车号 like '%'+@TruckNo+'%'";
				}else{
					strWhere=strWhere+" and CL.车号 like '%'+@TruckNo+'%'";
				}
				listParam.Add(new SqlParameter("@TruckNo", truckNo));
			}
			// Find shows rows whose 数据状态 is '正常' or null. In SQL, <>'作废' is not true for a null
			// status, so AllTruckName and ExistTruckID skip null-status rows that Find includes.
			strWhere="select CL.*,XH.型号名称 from (JB_Truck as CL left Join JB_车辆型号表 as XH On CL.车型=XH.PKID) where (CL.数据状态='正常' OR CL.数据状态 is null) "+strWhere+" Order By 车号";
			return OleDbHelper.ExecuteDataset(CommandType.Text,strWhere,listParam.ToArray());
		}
	}
}
