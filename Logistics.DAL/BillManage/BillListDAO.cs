/*
 * Searches the bill detail table by a fill-in date range and an optional type, number and state,
 * newest first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Logistics.Utility;

namespace Logistics.DAL.BillManage
{
    /// <summary>
    /// 单据明细（单据明细表）的查询
    /// </summary>
    public class BillListDAO
    {
        /// <summary>
        /// 按单据类型、单据编号（模糊）、单据状态和填写日期查询单据
        /// </summary>
        /// <param name="BillType">单据类型，如'货运单'、'回执单'；空则不限</param>
        /// <param name="BillID">单据编号的一部分；空则不限</param>
        /// <param name="State">单据状态，如'正常'、'作废'、'结帐'；空则不限</param>
        /// <param name="beginDate">填写日期起</param>
        /// <param name="endDate">填写日期止</param>
        public DataSet FindBillList(string BillType, string BillID, string State, DateTime beginDate, DateTime endDate)
        {
            // Both dates are always applied, and BETWEEN includes both ends.
            string sql = "SELECT PKID,单据编号,单据类型,单据状态,填写日期 FROM 单据明细表 WHERE (填写日期 BETWEEN @BeginDate AND @EndDate)";
            List<SqlParameter> parms = new List<SqlParameter>();
            SqlParameter begin = new SqlParameter("@BeginDate", SqlDbType.DateTime);
            begin.Value = beginDate;
            SqlParameter end = new SqlParameter("@EndDate", SqlDbType.DateTime);
            end.Value = endDate;
            parms.Add(begin);
            parms.Add(end);

            if (!StringHelper.IsNullOrEmpty(BillType))
            {
                // Type and state match exactly, while the bill number is a substring match, so
                // "123" finds both "A1234" and "123".
                sql += " AND 单据类型=@BillType";
                parms.Add(new SqlParameter("@BillType", BillType));
            }
            if (!StringHelper.IsNullOrEmpty(BillID))
            {
                sql += " AND 单据编号 like '%' + @BillID + '%'";
                parms.Add(new SqlParameter("@BillID", BillID));
            }
            if (!StringHelper.IsNullOrEmpty(State))
            {
                sql += " AND 单据状态=@State";
                parms.Add(new SqlParameter("@State", State));
            }
            // Bills with the same date fall back to bill-number order, which keeps the listing
            // stable.
            sql += " ORDER BY 填写日期 DESC,单据编号";
            // Every filter value travels as a named parameter; the SQL text only gains fixed
            // fragments.
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parms.ToArray());
        }
    }
}
