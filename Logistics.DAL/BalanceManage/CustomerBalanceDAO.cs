/*
 * Read-only settlement queries that return DataSets: a filtered settlement history from
 * V_CustomerBalance, the customers with unsettled freight bills in a date range, and the freight
 * bill rows for printing. Each method builds SQL text together with a matching set of SqlParameter
 * objects and passes both to OleDbHelper.ExecuteDataset. Filters that are empty are left out of
 * the WHERE clause entirely.
 */
#region using

using System;
using System.Data;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using System.Data.SqlClient;
using Logistics.Model.BalanceManage;
using Logistics.Utility;

#endregion

namespace Logistics.DAL.BalanceManage
{
    /// <summary>
    /// Description of CustomerBalanceDAO.
    /// </summary>
    public class CustomerBalanceDAO:NHDAO<CustomerBalanceEntity ,long>
    {
        /// <summary>
        /// 获取客户结算历史
        /// </summary>
        /// <param name="billID">运单编号</param>
        /// <param name="consignmentCustomerName">发货人</param>
        /// <param name="inceptCustomerName">收货人</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="balanceCityID">结算部门ID</param>
        /// <returns>客户结算历史DataSet</returns>
        public DataSet GetCustomerBalanceHistory(string billID, string consignmentCustomerName,
            string inceptCustomerName,
            DateTime beginDate, DateTime endDate,string balanceCityID)
        {
            // The 1=1 lets each optional filter be appended with a leading "and", whichever
            // filters happen to be present.
            string where = " where 1=1 ";
            List<SqlParameter> whereParms = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(billID))
            {
                where += " and 货运单编号 like @billID";
                // The value is wrapped in % so the bill number matches anywhere in the column,
                // e.g. "123" also finds "A1234".
                whereParms.Add(new SqlParameter("@billID", "%" + billID + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(consignmentCustomerName))
            {
                where += " and 发货客户 like @consignmentCustomerName";
                whereParms.Add(new SqlParameter("@consignmentCustomerName", "%" + consignmentCustomerName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(inceptCustomerName))
            {
                where += " and 收货客户 like @inceptCustomerName";
                whereParms.Add(new SqlParameter("@inceptCustomerName", "%" + inceptCustomerName + "%"));
            }
            if (!StringHelper.IsNullOrEmpty(balanceCityID))
            {
                where += " and CB_CityID =@balanceCityID";
                whereParms.Add(new SqlParameter("@balanceCityID", balanceCityID));
            };

            where += " AND (托运日期 Between @BeginDate AND @EndDate)";

            // The date range is always applied, so both bounds are required even when no other
            // filter is given. BETWEEN includes both ends.
            SqlParameter[] arParms = new SqlParameter[2];
            arParms[0] = new SqlParameter("@BeginDate",SqlDbType.DateTime); 
            arParms[1] = new SqlParameter("@EndDate",SqlDbType.DateTime);

            arParms[0].Value = beginDate;
            arParms[1].Value = endDate;

            String sqlText = "SELECT *   FROM V_CustomerBalance " + where;

            // Parameters bind by name, so the order of the optional and date parameters in the
            // list does not matter.
            whereParms.AddRange(arParms);

            return OleDbHelper.ExecuteDataset(CommandType.Text
                , sqlText, whereParms.ToArray());

        }

        public  DataSet FindNotBalancedCustomers(long consignCityID, DateTime beginDate,DateTime endDate)
        {		
			// Returns each customer who is the sender on at least one freight bill marked 未结 with
			// a consignment date inside the range. The closing parenthesis of the IN subquery is
			// appended after the WHERE text.
			string sqlString=@"SELECT PKID,客户名称 FROM JB_Customer WHERE PKID IN(
                SELECT DISTINCT 发货客户编号 FROM YS_FreightBill ";
            string whereSql="WHERE 是否结帐='未结'";
            
            // A consignCityID of 0 means no city filter. Any other value limits the bills to that
            // consignment city.
            if(consignCityID!=0)
			{
				whereSql=whereSql+" AND ConsignCityID="+consignCityID;
			}

            whereSql=whereSql+" AND (托运日期 BETWEEN @beginDate AND @endDate)";

            sqlString=sqlString+whereSql+")";

            SqlParameter beginDateParam = new SqlParameter("@beginDate",beginDate);
            SqlParameter endDateParam = new SqlParameter("@endDate",endDate);
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.Add(beginDateParam);
            parameters.Add(endDateParam);
            return OleDbHelper.ExecuteDataset(System.Data.CommandType.Text,sqlString,parameters.ToArray());
        }

        /// <summary>
        /// 获取打印的相应的字段的数值
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public DataSet GetPrintData(string ids)
		{
            // An empty id string becomes "-1" so the IN list is never empty.
            if (StringHelper.IsNullOrEmpty(ids))
			{
			    ids = "-1";
			}

            string[] idArray = ids.Split(',');
            string[] idNames = new string[idArray.Length];
            SqlParameter[] parameters = new SqlParameter[idArray.Length];
            // Each comma-separated id gets its own parameter @id0, @id1 and so on, with
            // surrounding spaces and single quotes stripped. For example, "'5', '7'" gives @id0 =
            // "5" and @id1 = "7".
            for (int i = 0; i < idArray.Length; i++)
            {
                idNames[i] = "@id" + i;
                parameters[i] = new SqlParameter(idNames[i], idArray[i].Trim().Trim('\''));
            }
			
			// Each bill is joined to its detail rows, so a bill with three detail lines appears
			// three times.
			string sqlString = @"SELECT hy.*,HYD.件数,HYD.单价,HYD.重量,HYD.体积 
                FROM V_FreightBill AS HY
                INNER JOIN YS_FreightBillDetail AS HYD ON HY.PKID=HYD.货运单PKID
                AND HY.PKID IN("+string.Join(",", idNames)+")";

			return OleDbHelper.ExecuteDataset(CommandType.Text, sqlString, parameters);
		}
    }
}
