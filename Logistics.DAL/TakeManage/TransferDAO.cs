/*
 * Queries transfer records for freight bills. FindTransfer lists existing transfers joined to
 * their bills, filtered by acceptance time and optional substrings. FindNewTransfer lists bills
 * with transfer style '001' or '002' that have no transfer row yet.
 */
namespace Logistics.DAL.TakeManage
{
    using Logistics.Model.TakeManage;
    using Logistics.Utility;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    public class TransferDAO : NHDAO<TransferEntity, long>
    {
        /// <summary>
        /// 验收时间 must fall between beginDate and endDate, both ends included. Bill number and
        /// transfer address match as substrings when given. The inner join on 货运单编号 drops transfers
        /// whose bill number has no row in YS_FreightBill.
        /// </summary>
        public DataSet FindTransfer(string freightBillID, string transferAddress, DateTime beginDate, DateTime endDate)
        {
            string sql = "SELECT a.PKID,a.货运单编号,a.中转地,a.中转验收人,a.验收时间,a.描述,a.中转公司名,\r\n                a.中转地址,a.中转地电话,a.中转费,a.中转后单号,a.TransferDot\r\n                FROM YS_Transfer a,YS_FreightBill b WHERE \r\n                a.货运单编号=b.货运单编号 AND (a.验收时间 BETWEEN @beginDate and @endDate)";
            List<SqlParameter> parameters = new List<SqlParameter>();
            if (!StringHelper.IsNullOrEmpty(freightBillID))
            {
                sql = sql + " and a.货运单编号 like '%' + @freightBillID + '%'";
                parameters.Add(new SqlParameter("@freightBillID", freightBillID));
            }
            if (!StringHelper.IsNullOrEmpty(transferAddress))
            {
                sql = sql + " and a.中转地 like '%' + @transferAddress + '%'";
                parameters.Add(new SqlParameter("@transferAddress", transferAddress));
            }
            SqlParameter beginDateParameter = new SqlParameter("@beginDate", SqlDbType.DateTime);
            SqlParameter endDateParameter = new SqlParameter("@endDate", SqlDbType.DateTime);
            beginDateParameter.Value = beginDate;
            endDateParameter.Value = endDate;
            parameters.Add(beginDateParameter);
            parameters.Add(endDateParameter);
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql, parameters.ToArray());
        }

        /// <summary>
        /// A terminus of zero or less applies no destination filter; a positive value such as 12
        /// appends " and InceptCityID = 12".
        /// </summary>
        public DataSet FindNewTransfer(int terminus)
        {
            string str = null;
            if (terminus > 0)
            {
                str = str + " and InceptCityID = " + terminus;
            }
            // The LEFT JOIN combined with FreightBillPKID IS NULL keeps only bills that have no
            // transfer row. Bills whose 数据状态 is '作废' are excluded, and the destination condition
            // built above is appended last.
            str = "SELECT FB.PKID,FB.货运单编号,TransferStyle=dbo.f_GetDecodeText(TransferStyle,'TS '),FB.发货客户,FB.中转地, FB.发货客户电话,FB.收货客户,FB.收货客户电话,FB.发货客户手机,FB.收货客户手机,FB.收货客户地址  FROM YS_FreightBill AS FB LEFT JOIN YS_Transfer AS TR ON TR.FreightBillPKID=FB.PKID WHERE (FreightBillPKID IS NULL)  AND  (数据状态<>'作废') AND (FB.TransferStyle ='001' OR FB.TransferStyle='002') " + str;
            return OleDbHelper.ExecuteDataset(CommandType.Text, str);
        }
    }
}
