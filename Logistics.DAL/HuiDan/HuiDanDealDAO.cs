using System.Collections.Generic;
using NHibernate.Criterion;

using Logistics.Model.HuiDan;

namespace Logistics.DAL.HuiDan
{
	/// <summary>
	/// 回单处理数据层操作类
    /// DAO objects are responsible for reading, persisting and searching objects. 
    /// They essentially contain all the various NHibernate calls.
	/// </summary>
	public class HuiDanDealDAO : NHDAO<HuiDanDealEntity, long>
	{
        /// <summary>
        /// 按照回单处理主表PKID进行查询条件   
        /// </summary>
        /// <param name="freightBillPKID"></param>
        /// <returns></returns>
        public IList<HuiDanDealEntity> FindByFreightBillPKID(long freightBillPKID)
        {
            // "FreightBillPKID" is the mapped property name on HuiDanDealEntity, and this is an
            // equality match on it.
            return GetByCriteria(Restrictions.Eq("FreightBillPKID", freightBillPKID));
        }

        /// <summary>
        /// 按照回单处理主表PKID查询  
        /// </summary>
        /// <param name="freightBillPKID"></param>
        /// <returns></returns>
        public System.Data.DataSet Find(long freightBillPKID)
        {
            // The LEFT JOIN keeps deal rows even when no freight bill matches; 货运单编号 is then NULL.
            // freightBillPKID is a long, so only digits are appended.
            string sql = @"SELECT 货运单编号,dbo.f_GetDecodeText(HDD_DealType,'HDT')  AS HDD_DealTypeDisplay,
                HDD_DealDate,HDD_PersonName,dbo.f_GetCityName(HDD_CityID) AS HDD_CityName,HDD_Remark,HDD_Operator,HDD_OperateDate
                FROM YS_HuiDanDeal 
                LEFT JOIN YS_FreightBill ON
                HDD_FreightBillPKID=YS_FreightBill.PKID
                WHERE HDD_FreightBillPKID=" + freightBillPKID;
            // No parameters are passed because the id is already in the SQL text.
            return OleDbHelper.ExecuteDataset(System.Data.CommandType.Text, sql);
        }
	}
}
