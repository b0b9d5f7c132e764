/*
 * Reads and updates YS_FreightBillDetail rows, using NHibernate criteria and session calls
 * alongside a raw SQL sum. ModifyRemainder sets a detail's remaining pieces to its piece count
 * minus the pieces on YS_PactDetail rows whose YS_Pact is not in state '004'. Pending session
 * changes are flushed first so the raw SQL sum can see them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using NHibernate.Criterion;
using Logistics.Model.TakeManage;

namespace Logistics.DAL.TakeManage
{
    /// <summary>
    /// 货运单明细（YS_FreightBillDetail）的数据访问
    /// </summary>
    public class FreightBillDetailDAO : NHDAO<FreightBillDetailEntity, long>
    {
        /// <summary>
        /// 明细已装入未作废的运输合同的件数
        /// </summary>
        private const string SQL_LOADED_PIECES = @"SELECT ISNULL(SUM(PD.件数),0) FROM YS_PactDetail AS PD
            INNER JOIN YS_Pact AS P ON P.PKID=PD.货运回执单PKID
            WHERE PD.货运单详表PKID=@DetailPKID AND ISNULL(P.回执单状态,'')<>'004'";

        /// <summary>
        /// 一张货运单的所有明细，按录入顺序
        /// </summary>
        /// <param name="billPKID">货运单主键</param>
        public List<FreightBillDetailEntity> GetFreightBillDetails(long billPKID)
        {
            IList<FreightBillDetailEntity> details = NHHelper.Instance.GetSession()
                .CreateCriteria(typeof(FreightBillDetailEntity))
                .Add(Restrictions.Eq("BillPKID", billPKID))
                .AddOrder(Order.Asc("PKID"))
                .List<FreightBillDetailEntity>();
            // Copied into a List<T> because the method returns the concrete list type rather than
            // the IList from the session.
            return new List<FreightBillDetailEntity>(details);
        }

        /// <summary>
        /// 重算明细的剩余件数：件数减去已装入未作废（回执单状态&lt;&gt;'004'）运输合同的件数。
        /// 先把会话中未写入的修改写入数据库，在调用方的事务中执行。
        /// </summary>
        /// <param name="freightBillDetailPKID">货运单明细主键</param>
        public void ModifyRemainder(long freightBillDetailPKID)
        {
            // Flush writes pending session changes so that the pieces counted below reflect them.
            NHHelper.Instance.GetSession().Flush();
            FreightBillDetailEntity detail = GetById(freightBillDetailPKID);
            if (detail == null)
            {
                return;
            }
            SqlParameter[] parms = { new SqlParameter("@DetailPKID", SqlDbType.BigInt) };
            parms[0].Value = freightBillDetailPKID;
            // ISNULL in the query turns the SUM over no rows into 0.
            int loaded = Convert.ToInt32(OleDbHelper.ExecuteScalar(CommandType.Text, SQL_LOADED_PIECES, parms));
            // Example: 10 pieces, with 3 and 4 on live pacts and 2 on a pact in state '004', gives
            // 10 - 7 = 3; the result is not clamped and goes negative if more is loaded than the
            // detail holds.
            detail.Remainder = detail.PieceNum - loaded;
            Update(detail);
        }
    }
}
