/*
 * Queries for rebate (回扣) settlement of freight bills. Optional filters are built as SQL text, and
 * their values go in separate named SqlParameters. FindNotBalancedCustomers and
 * FindNotBalancedHuiKou share GetWhere, which writes the clause for unpaid, unsettled bills in
 * either SqlClient (@name) or NHibernate (:name) placeholder style. FindNotBalancedHuiKou pages
 * its rows through an NHibernate native SQL query and counts the total with
 * OleDbHelper.GetTotalCount on the same SQL text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Logistics.Model.BalanceManage;
using Logistics.Model.TakeManage;
using System.Collections.Generic;
using Logistics.Model;
using NHibernate;
using Logistics.Utility;

namespace Logistics.DAL.BalanceManage
{
    public class HuiKouBalanceDAO : NHDAO<HuiKouBalanceEntity, long>
    {
        /// <summary>
        /// 查询客户回扣结帐历史查询
        /// </summary>
        /// <param name="billID">货运单编号</param>
        /// <param name="consignmentCustomerName">发货客户名称</param>
        /// <param name="inceptCustomerName">收货客户名称</param>
        /// <param name="beginDate">日期起</param>
        /// <param name="endDate">日期止</param>
        /// <param name="balanceCityID">结帐城市</param>
        /// <returns></returns>
        public DataSet GetHuiKouBalanceHistory(String billID, string consignmentCustomerName, string inceptCustomerName, DateTime beginDate, DateTime endDate, string balanceCityID)
        {
            // Starting with 1=1 lets each optional filter below be appended with " and …" no
            // matter which filters come before it.
            string condition = " where 1=1 ";
            SqlParameter[] param;
            List<SqlParameter> conditionParams = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(billID))
            {
                condition += " and 货运单编号 like @billID";
                // Wrapping the value in % makes a substring match, so billID "123" also matches
                // "A1234".
                conditionParams.Add(new SqlParameter("@billID", "%" + billID + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(consignmentCustomerName))
            {
                condition += " and 发货客户 like @consignmentCustomerName";
                conditionParams.Add(new SqlParameter("@consignmentCustomerName", "%" + consignmentCustomerName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(inceptCustomerName))
            {
                condition += " and 收货客户 like @inceptCustomerName";
                conditionParams.Add(new SqlParameter("@inceptCustomerName", "%" + inceptCustomerName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(balanceCityID))
            {
                // The city filter is an exact match, unlike the three LIKE filters above.
                condition += " and HKB_CityID =@balanceCityID";
                conditionParams.Add(new SqlParameter("@balanceCityID", balanceCityID));
            }
            // The date range is always applied, even when no other filter is given, and BETWEEN
            // includes both end dates.
            condition += " AND (托运日期 Between @BeginDate AND @EndDate)";
            param = new SqlParameter[] {
                                          new SqlParameter("@BeginDate", SqlDbType.DateTime),
                                          new SqlParameter("@EndDate", SqlDbType.DateTime),};

            param[0].Value = beginDate;
            param[1].Value = endDate;
            // The date parameters are added after the optional ones. The order in the array does
            // not matter because SqlClient binds parameters by name.
            conditionParams.AddRange(param);
            string cmdText ="SELECT *   FROM V_HuiKouBalance " + condition;
            return OleDbHelper.ExecuteDataset(CommandType.Text, cmdText, conditionParams.ToArray());
        }

        /// <summary>
        /// 查询某个城市时间段内尚未结帐的所有客户
        /// </summary>
        /// <param name="consignCityID"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataSet FindNotBalancedCustomers(long consignCityID,DateTime beginDate, DateTime endDate)
        {
            string sql = @"SELECT PKID,客户名称 FROM JB_Customer WHERE PKID IN(
                        SELECT 发货客户编号
                        FROM YS_FreightBill
                        LEFT JOIN FI_HuiKouBalanceDetail AS HKB ON YS_FreightBill.PKID=HKB.HKBD_FreightBillPKID
                        LEFT JOIN FI_CustomerBalanceDetail AS CB ON YS_FreightBill.PKID=CB.CBD_FreightBillPKID";

            // The "sql" style gives @beginDate/@endDate placeholders that match the SqlParameters
            // below. The returned WHERE sits inside the IN subquery, which is closed by the ")" on
            // the next line.
            string where = GetWhere(consignCityID, beginDate, endDate, "sql");
            sql += where + ")";
            // Only the two date parameters are needed, because the city ID is written into the SQL
            // text by GetWhere.
            SqlParameter bdate = new SqlParameter("@beginDate", beginDate);
            SqlParameter edate = new SqlParameter("@endDate", endDate);
            List<SqlParameter> list = new List<SqlParameter>();
            list.Add(bdate);
            list.Add(edate);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, list.ToArray());
        }

        /// <summary>
        /// Returns one page of at most 20 unsettled freight bills. totalCount receives the number
        /// of all matching rows, independent of paging.
        /// </summary>
        public IList<FreightBillVO> FindNotBalancedHuiKou(long consignCityID, long consignCustomerID, DateTime beginDate, DateTime endDate,int startRecordIndex,out int totalCount)
        {
            #region sql语句
            string sql = @"SELECT YS_FreightBill.*,c1.CI_Name AS ConsignCityName,
            c2.CI_Name AS  InceptCityName,
            BrokerageUnPaidDisplay=dbo.f_GetDecodeText(HuiKouUnpaid_lr,'YN')
            FROM YS_FreightBill  
            LEFT JOIN JB_City as c1 ON ConsignCityID=c1.PKID 
            LEFT JOIN JB_City as c2 ON c2.PKID=InceptCityID";
            // The left join leaves HKBD_FreightBillPKID null for bills with no rebate detail row;
            // GetWhere relies on that null to pick bills not yet settled.
            sql += " LEFT JOIN FI_HuiKouBalanceDetail AS HKB ON YS_FreightBill.PKID=HKB.HKBD_FreightBillPKID";
            #endregion

            // The "nh" style is needed here because NHibernate's CreateSQLQuery binds named
            // parameters written as :beginDate and :endDate.
            string where = GetWhere(consignCityID, beginDate, endDate, "nh");
            // A customer ID of 0 means no customer filter. Otherwise the numeric ID is
            // concatenated straight into the SQL.
            if (consignCustomerID != 0)
            {
                where += " AND YS_FreightBill.发货客户编号=" + consignCustomerID;
            }
            where += " AND 数据状态='正常'";
            where += " AND 是否结帐='未结'";

            SqlParameter bdate = new SqlParameter("@beginDate", beginDate);
            SqlParameter edate = new SqlParameter("@endDate", endDate);

            // GetTotalCount strips the "@" from each name before setting it on an NHibernate
            // query. So these names must match the :beginDate/:endDate placeholders once the @ is
            // removed.
            List<SqlParameter> list = new List<SqlParameter>();//用作计算总数的参数

            list.Add(bdate);
            list.Add(edate);

            ISQLQuery query = NHHelper.Instance.GetSession().CreateSQLQuery(sql + where);

            // AddEntity maps the selected columns onto FreightBillVO, so the SELECT list must
            // supply the columns that mapping expects.
            query.AddEntity("t", typeof(FreightBillVO));
            // startRecordIndex is a zero-based row offset with a fixed page size of 20; for
            // example, 40 returns rows 41 to 60 of the result.
            query.SetFirstResult(startRecordIndex).SetMaxResults(20);
            query.SetParameter("beginDate", beginDate).SetParameter("endDate", endDate);

            // The count wraps the same unpaged sql + where in SELECT COUNT(*) FROM (…) AS
            // tmpTable, so it agrees with the filter used for the page.
            totalCount = OleDbHelper.GetTotalCount(sql + where, list); 

            return query.List<FreightBillVO>();

        }
        /// <summary>
        /// 拼写起始城市、起始日期及终止日期对应的where子句
        /// </summary>
        /// <param name="consignCityID"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="style">样式  sql 传统的sql语句  nh NHibernate语句</param>
        /// <returns></returns>
        private string GetWhere(long consignCityID,DateTime beginDate,DateTime endDate,string style)
        {
            // Keeps bills whose HuiKouUnpaid_lr is 1 and that have no rebate-detail row; both
            // callers join FI_HuiKouBalanceDetail as HKB for this test.
            string where = @"   WHERE HuiKouUnpaid_lr=1 AND 
                    (HKBD_FreightBillPKID  IS NULL)
                   AND HuiKouUnpaid_lr=" + 1;
            // A consignCityID of 0 leaves every consignment city in the result.
            if (consignCityID != 0)
            {
                where += " AND YS_FreightBill.ConsignCityID=" + consignCityID;
            }
            // Any style other than "sql" gets the colon placeholders, so a misspelled style
            // silently produces NHibernate syntax.
            if (style== "sql")
                where += " AND (YS_FreightBill.托运日期 BETWEEN @beginDate AND @endDate) ";
            else
                where += " AND (YS_FreightBill.托运日期 BETWEEN :beginDate AND :endDate) ";
            return where;

        }
    }
}
