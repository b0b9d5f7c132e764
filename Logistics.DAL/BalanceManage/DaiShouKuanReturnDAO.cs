/*
 * Queries freight bills that carry collect-on-delivery money, split into bills not yet paid back
 * and bills already paid back. Both public queries share the BILL_COLUMNS select list and the
 * BILL_JOINS city joins, then add the same optional filters from BillConditions, which writes the
 * WHERE text and fills the given parameter list in one step. AddDates adds the two date parameters
 * last. The unreturned query filters by consignment date, and the history query by return date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.BalanceManage;
using Logistics.Utility;

namespace Logistics.DAL.BalanceManage
{
    /// <summary>
    /// 代收款返还（FI_DaiShouKuanReturn）的数据访问。
    /// 代收欠条 = 有代收货款（代收货款&gt;0）的未作废货运单；返还后在 FI_DaiShouKuanReturn 中有一行。
    /// </summary>
    public class DaiShouKuanReturnDAO : NHDAO<DaiShouKuanReturnEntity, long>
    {
        /// <summary>
        /// The aliases are fixed: both queries alias YS_FreightBill as FB, and CityCondition
        /// filters names on c1.CI_Name and c2.CI_Name, so renaming a join alias here breaks the
        /// name filters.
        /// </summary>
        private const string BILL_COLUMNS = @"FB.PKID AS FreightBillPKID,FB.货运单编号,FB.托运日期,
                FB.发货客户编号,FB.发货客户,FB.发货客户电话,FB.收货客户编号,FB.收货客户,FB.收货客户电话,
                FB.ConsignCityID,c1.CI_Name AS ConsignCityName,FB.InceptCityID,c2.CI_Name AS InceptCityName,
                FB.付款方式,FB.代收货款,FB.代收货款变更后金额,FB.代收手续费,FB.事件名称,
                dbo.f_GetDecodeText(FB.事件名称,'FBE') AS EventName";

        private const string BILL_JOINS = @" LEFT JOIN JB_City AS c1 ON c1.PKID=FB.ConsignCityID
                LEFT JOIN JB_City AS c2 ON c2.PKID=FB.InceptCityID";

        /// <summary>
        /// 未返还的代收欠条：托运日期在期间内、有代收货款、尚无返还记录的货运单
        /// </summary>
        /// <param name="billID">货运单编号（模糊）</param>
        /// <param name="consignmentCustomerName">发货客户（模糊）</param>
        /// <param name="inceptCustomerName">收货客户（模糊）</param>
        /// <param name="sectionStart">发货城市（JB_City.PKID；非数字时按城市名称模糊查询）</param>
        /// <param name="terminus">到达城市（同上）</param>
        /// <param name="beginDate">托运日期起</param>
        /// <param name="endDate">托运日期止</param>
        public DataSet GetUnReturned(string billID, string consignmentCustomerName, string inceptCustomerName,
            string sectionStart, string terminus, DateTime beginDate, DateTime endDate)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            // A bill counts as unreturned while no FI_DaiShouKuanReturn row points at it. Void
            // bills and bills with a null or zero collect amount are left out, and ISNULL treats a
            // null state as not void.
            string sql = "SELECT " + BILL_COLUMNS + " FROM YS_FreightBill AS FB" + BILL_JOINS +
                " WHERE ISNULL(FB.数据状态,'')<>'作废' AND ISNULL(FB.代收货款,0)>0" +
                " AND NOT EXISTS (SELECT 1 FROM FI_DaiShouKuanReturn AS R WHERE R.FreightBillPKID=FB.PKID)" +
                " AND (FB.托运日期 BETWEEN @BeginDate AND @EndDate)" +
                BillConditions(parms, billID, consignmentCustomerName, inceptCustomerName, sectionStart, terminus) +
                " ORDER BY FB.托运日期,FB.货运单编号";
            // Parameters are bound by name, so adding the dates after the filter parameters works
            // as long as the sql text and the list stay paired.
            AddDates(parms, beginDate, endDate);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }

        /// <summary>
        /// 已返还的代收欠条：返还日期在期间内的返还记录及其货运单
        /// </summary>
        /// <param name="billID">货运单编号（模糊）</param>
        /// <param name="consignmentCustomerName">发货客户（模糊）</param>
        /// <param name="inceptCustomerName">收货客户（模糊）</param>
        /// <param name="sectionStart">发货城市（JB_City.PKID；非数字时按城市名称模糊查询）</param>
        /// <param name="terminus">到达城市（同上）</param>
        /// <param name="beginDate">返还日期起</param>
        /// <param name="endDate">返还日期止</param>
        public DataSet GetHistory(string billID, string consignmentCustomerName, string inceptCustomerName,
            string sectionStart, string terminus, DateTime beginDate, DateTime endDate)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            // The inner join keeps only return rows whose freight bill exists. No void-state test
            // is applied here, so a returned bill shows whatever its state.
            string sql = "SELECT R.PKID,R.ReturnMoney,R.ReturnDate,R.Operator,R.OperateDate," + BILL_COLUMNS +
                " FROM FI_DaiShouKuanReturn AS R INNER JOIN YS_FreightBill AS FB ON FB.PKID=R.FreightBillPKID" + BILL_JOINS +
                " WHERE (R.ReturnDate BETWEEN @BeginDate AND @EndDate)" +
                BillConditions(parms, billID, consignmentCustomerName, inceptCustomerName, sectionStart, terminus) +
                " ORDER BY R.ReturnDate,FB.货运单编号";
            AddDates(parms, beginDate, endDate);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }

        private static void AddDates(List<SqlParameter> parms, DateTime beginDate, DateTime endDate)
        {
            // BETWEEN includes both ends; rows timed after the end value on the same day are
            // excluded.
            SqlParameter begin = new SqlParameter("@BeginDate", SqlDbType.DateTime);
            begin.Value = beginDate;
            SqlParameter end = new SqlParameter("@EndDate", SqlDbType.DateTime);
            end.Value = endDate;
            parms.Add(begin);
            parms.Add(end);
        }

        private static string BillConditions(List<SqlParameter> parms, string billID, string consignmentCustomerName,
            string inceptCustomerName, string sectionStart, string terminus)
        {
            // Each non-empty text filter becomes a LIKE '%value%' substring match with its own
            // named parameter, so the value never enters the SQL text. An empty filter adds
            // nothing.
            string where = "";
            if (!StringHelper.IsNullOrEmpty(billID))
            {
                where += " AND FB.货运单编号 like '%' + @BillID + '%'";
                parms.Add(new SqlParameter("@BillID", billID));
            }
            if (!StringHelper.IsNullOrEmpty(consignmentCustomerName))
            {
                where += " AND FB.发货客户 like '%' + @ConsignmentCustomerName + '%'";
                parms.Add(new SqlParameter("@ConsignmentCustomerName", consignmentCustomerName));
            }
            if (!StringHelper.IsNullOrEmpty(inceptCustomerName))
            {
                where += " AND FB.收货客户 like '%' + @InceptCustomerName + '%'";
                parms.Add(new SqlParameter("@InceptCustomerName", inceptCustomerName));
            }
            where += CityCondition(parms, "FB.ConsignCityID", "c1.CI_Name", "@SectionStart", sectionStart);
            where += CityCondition(parms, "FB.InceptCityID", "c2.CI_Name", "@Terminus", terminus);
            return where;
        }

        private static string CityCondition(List<SqlParameter> parms, string idColumn, string nameColumn,
            string parmName, string city)
        {
            // A blank city adds neither a condition nor a parameter.
            if (string.IsNullOrWhiteSpace(city))
            {
                return "";
            }
            long cityID;
            // Text that parses as a whole number is taken as a JB_City key: " 12 " becomes an ID
            // match on 12 as BigInt, while "上海" becomes a substring match on the city name.
            if (long.TryParse(city.Trim(), out cityID))
            {
                SqlParameter p = new SqlParameter(parmName, SqlDbType.BigInt);
                p.Value = cityID;
                parms.Add(p);
                return " AND " + idColumn + "=" + parmName;
            }
            parms.Add(new SqlParameter(parmName, city.Trim()));
            return " AND " + nameColumn + " like '%' + " + parmName + " + '%'";
        }
    }
}
