/*
 * Returns the print history of one freight bill as a DataSet, joined to YS_FreightBill so that
 * each row also carries the bill's 货运单编号 as FreightCode.
 */
using System.Data;
using System.Data.SqlClient;

using Logistics.Model.TakeManage;
using Logistics.Model.InfoManage;

using NHibernate.Criterion;
using NHibernate;

namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// 货运单打印历史DAO类。
    /// </summary>
    public class FreightBillPrintHistoryDAO
        : NHDAO<FreightBillPrintHistoryEntity, long>
    {
        public DataSet Find(long freightBillPKID)
        {
            // FP_NotIncludeCarriageDisplay is '否' only when FP_NotIncludeCarriage is '1', and '是'
            // for any other value, NULL included. The inner join drops history rows that have no
            // matching bill.
            string sql = @"SELECT YS_FreightBillPrintHistory.*,FreightCode=货运单编号,
                FP_NotIncludeCarriageDisplay=case FP_NotIncludeCarriage when '1' then '否' else '是' end FROM 
                YS_FreightBillPrintHistory INNER JOIN YS_FreightBill ON FP_FreightBillPKID=YS_FreightBill.PKID";
            sql += " WHERE FP_FreightBillPKID=" + freightBillPKID;
            return OleDbHelper.ExecuteDataset(CommandType.Text, sql);
        }
    }
}
