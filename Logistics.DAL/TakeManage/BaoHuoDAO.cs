/*
 * Lists YS_BaoHuo records whose BH_BaoHuoDate falls in the given range, inclusive at both ends.
 * The conditions string starts with the date range and gains a LIKE clause for each non-empty
 * customer or goods name. It is then appended after the FROM and LEFT JOIN of the main query.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;
using NHibernate;
using Logistics.Utility;
using Logistics.Model.TakeManage;

namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// BaoHuoDAO 对象的摘要说明
    /// </summary>
    public class BaoHuoDAO : NHDAO<BaoHuoEntity, long>
    {
        public DataSet FindBaoHuo(DateTime startDate, DateTime endDate, string customerName, string goodsName, string hasBaoHuo)
        {
            string conditions = " where (BH_BaoHuoDate Between @start AND @end) ";
            string cmdText = null;
            List<SqlParameter> param = new List<SqlParameter>();
            param.Add(new SqlParameter("@start",startDate));
            param.Add(new SqlParameter("@end",endDate));

            if (!StringHelper.IsNullOrEmpty(customerName))
            {
                conditions += " AND BH_CustomerName like '%' + @customerName + '%'";
                param.Add(new SqlParameter("@customerName", customerName));
            }

            if (!StringHelper.IsNullOrEmpty(goodsName))
            {
                conditions += " AND BH_GoodsName like '%' + @goodsName + '%'";
                param.Add(new SqlParameter("@goodsName", goodsName));
            }

            // hasBaoHuo "1" keeps records that have a truck assigned, any other non-empty value
            // keeps those without one, and null or empty applies no truck filter.
            if (!String.IsNullOrEmpty(hasBaoHuo))
            {
                if (hasBaoHuo == "1")
                    conditions += " AND BH_TruckPKID IS NOT NULL";
                else
                    conditions += " AND BH_TruckPKID IS NULL";
            }

            // The LEFT JOIN keeps records without a truck; for those, BH_TruckName is null and
            // BH_HasTiHuo is 否. The person name and payment-mode display columns come from
            // database functions.
            cmdText = @"SELECT YS_BaoHuo.*,BH_PaymentModeDisplay=dbo.f_GetDecodeText(BH_PaymentMode,'FK'),
                    dbo.f_GetPersonName(BH_PersonId) AS BH_PersonName,
                    JB_Truck.车号 AS BH_TruckName,
                    dbo.f_GetPersonName(BH_DriverPKID) AS BH_DriverName,
                    (CASE  WHEN (BH_TruckPKID IS NULL) THEN '否' ELSE '是'  END) AS BH_HasTiHuo
                    FROM YS_BaoHuo 
                    LEFT JOIN  JB_Truck ON JB_Truck.PKID=BH_TruckPKID ";
            cmdText += conditions;

            return OleDbHelper.ExecuteDataset(CommandType.Text, cmdText, param.ToArray());
        }
    }
}
