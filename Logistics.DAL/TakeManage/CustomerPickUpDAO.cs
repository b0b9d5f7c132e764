/*
 * Queries customer pickup records in two ways. One is a filtered pickup history read from the
 * V_CustomerPickUp view. The other is a cash total that sums the driver-collected pickup amounts
 * over the freight bills linked to a list of pacts. Both build their SQL text from optional or
 * list conditions and run it through OleDbHelper.
 */
using System;
using System.Collections.Generic;
using Logistics.Model.TakeManage;
using System.Data.SqlClient;
using System.Data;
using Logistics.Utility;

namespace Logistics.DAL.TakeManage
{
    public class CustomerPickUpDAO : NHDAO<CustomerPickUpEntity, long>
    {
        /// <summary>
        ///  提货须知查询
        /// </summary>
        /// <param name="billID">货运单编号</param>
        /// <param name="consignmentCustomerName">发货客户名称</param>
        /// <param name="inceptCustomerName">收货客户名称</param>
        /// <param name="beginDate">提货起始日</param>
        /// <param name="endDate">提货截止日</param>
        /// <param name="inceptCityID"></param>
        /// <returns></returns>
        public DataSet GetCustomerPickUpHistory(string billID, string consignmentCustomerName,
            string inceptCustomerName, DateTime beginDate, DateTime endDate,string inceptCityID)
        {
            string searchWhere = " where 1=1 ";

            List<SqlParameter> pars = new List<SqlParameter>();
            // The two date parameters take indexes 0 and 1 before any optional ones. The pickup
            // date range always applies and includes both ends. Each non-empty text filter adds a
            // %value% LIKE, while the city id must match exactly.
            pars.Add(new SqlParameter("@BeginDate", SqlDbType.DateTime));
            pars.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
            pars[0].Value = beginDate;
            pars[1].Value = endDate;
            if (!StringHelper.IsNullOrEmpty(billID))
            {
                searchWhere += " and 货运单编号 like @BillID";
                pars.Add(new SqlParameter("@BillID", "%" + billID + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(consignmentCustomerName))
            {
                searchWhere += " and 发货客户 like @ConsignmentCustomerName";
                pars.Add(new SqlParameter("@ConsignmentCustomerName", "%" + consignmentCustomerName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(inceptCustomerName))
            {
                searchWhere += " and 收货客户 like @InceptCustomerName";
                pars.Add(new SqlParameter("@InceptCustomerName", "%" + inceptCustomerName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(inceptCityID))
            {
                searchWhere += " AND CP_CityID=@InceptCityID";
                pars.Add(new SqlParameter("@InceptCityID", inceptCityID));
            }
            searchWhere += " AND (CP_PickUpDate Between @BeginDate AND @EndDate)" ;

            string sql = "SELECT * FROM V_CustomerPickUp    " + searchWhere;

            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, pars.ToArray());
        }

        /// <summary>
        /// 给物流配板 -> 配板登记 用的,将配板明细里的实付金额汇总到配板主表的实付金额里.
        /// </summary>
        /// <param name="pactIds"></param>
        /// <returns></returns>
        public decimal GetSiJiShouXianSum(string pactIds) {
            // Adds CPD_ActTiFu, CPD_ActDaiDianKuan and CPD_ActDaiShouKuan for pickup details whose
            // pickup has Cp_DriverGot_Lr = 1, counting nulls as 0, and the outer ISNULL gives 0
            // when nothing matches. The subquery reaches freight bills through pact details; it is
            // left open here and closed by the IN list appended below.
            string sql = @"SELECT ISNULL(SUM(ISNULL(CPD_ActTiFu,0))+SUM(ISNULL(CPD_ActDaiDianKuan,0))+SUM(ISNULL(CPD_ActDaiShouKuan,0)),0) " +
            " FROM YS_CustomerPickUp CP,YS_CustomerPickUpDetail CPD " +
            " Where CP.CP_PKID=CPD.CPD_CP_PKID " +
            " AND Cp_DriverGot_Lr=1" +
            " AND CPD.CPD_FreightBillPKId IN (SELECT FBD.货运单PKID FROM " +
            " YS_Pact P,YS_PactDetail PD,YS_FreightBillDetail FBD " +
            " Where P.PKID=PD.货运回执单PKID " +
            " AND PD.货运单详表PKID=FBD.PKID";

            // Only tokens that parse as long are kept, so "12,abc,,7" becomes "12,7". When no
            // token is valid, the list becomes "0".
            string[] ids = pactIds.Split(',');
            long temp = 0;
            string id = "";
            foreach (string pactid in ids)
            {
                if (StringHelper.IsNullOrEmpty(pactid) || !long.TryParse(pactid, out temp))
                {
                }
                else
                {
                    if (id == "") id = pactid;
                    else id = id + "," + pactid;
                }
            }
            if (StringHelper.IsNullOrEmpty(id))
            {
                id = "0";
            }
            sql += " AND P.PKID IN(" + id + "))";
            // string.Concat turns a null scalar into an empty string, and a failed parse leaves
            // coinValue at 0.
            string dec = string.Concat(OleDbHelper.ExecuteScalar(CommandType.Text, sql));
            decimal coinValue = new decimal(0);
            decimal.TryParse(dec, out coinValue);
            return coinValue;
        }
    }
}
