/*
 * Exposes the business operations for cash-on-delivery balances and sits between callers and
 * GatheringBalanceDAO. Each query method runs its text arguments through CleanString.CleanInput
 * and, in most cases, turns an empty result into null before passing everything to a newly created
 * DAO. Balance is the only writing path. It loads a stored record by key, recomputes that record's
 * payment and commission fields in memory, and passes it to Insert inside an ADO.NET transaction
 * on its own SqlConnection. No state is kept between calls, so the methods can be called in any
 * order.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Logistics.Model.BalanceManage;
using Logistics.DAL.BalanceManage;
using Logistics.Utility;

namespace Logistics.BusinessFacade.BalanceManage
{
    public class GatheringBalanceMgr
    {
        public GatheringBalanceMgr()
        { }

        #region 获取到付余额集[此方法逻辑业务已变无需做调整]
         /// <summary>
        /// 获取到付余额集
        /// </summary>
        /// <param name="customerName">客户名称</param>
        /// <param name="phone">电话</param>
        /// <param name="mobile">手机</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">截止时间</param>
        /// <returns>DataSet</returns>
        public DataSet FindGatheringBalance(string customerName, string phone, string mobile, DateTime beginDate, DateTime endDate)
        {
            GatheringBalanceDAO gatheringBalanceDAO = new GatheringBalanceDAO();

            // Blank name, phone or mobile filters reach the DAO as null rather than as empty
            // strings. The two dates go through DateTimeHelper.GetMinTime and GetMaxTime before
            // the query.
            customerName = CleanString.CleanInput(customerName, 100);
            customerName = customerName.Length == 0 ? null : customerName;
            phone = CleanString.CleanInput(phone, 100);
            phone = phone.Length == 0 ? null : phone;
            mobile = CleanString.CleanInput(mobile, 100);
            mobile = mobile.Length == 0 ? null : mobile;    
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);           
            return gatheringBalanceDAO.FindGatheringBalance(customerName, phone, mobile, beginDate, endDate);
        }
        #endregion
        
        #region 获取到付历史集
        /// <summary>
        /// 获取到付历史集
        /// </summary>
        /// <param name="customerName">客户名称</param>
        /// <param name="freightBillID">运单ID</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">截止时间</param>
        /// <returns>DataSet</returns>
        public DataSet GatheringBalanceHistory(string customerName, string freightBillID, DateTime beginDate, DateTime endDate)
        {
            GatheringBalanceDAO gatheringBalanceDAO = new GatheringBalanceDAO();
            // Uses the same blank-to-null rule as FindGatheringBalance for the name and freight
            // bill filters. Unlike that method, beginDate and endDate go to the DAO exactly as
            // received.
            customerName = CleanString.CleanInput(customerName, 100);
            customerName = customerName.Length == 0 ? null : customerName;
            freightBillID = CleanString.CleanInput(freightBillID, 100);
            freightBillID = freightBillID.Length == 0 ? null : freightBillID;
            return gatheringBalanceDAO.GatheringBalanceHistory(customerName, freightBillID, beginDate, endDate);
        }
        #endregion

        #region 根据运单号获取到付历史信息
        /// <summary>
        /// 根据运单号获取到付历史信息
        /// </summary>
        /// <param name="freightBillID">运单ID</param>
        /// <returns>到付历史信息集</returns>
        public DataSet GetGatheringBalanceDetails(string freightBillID)
        {
            GatheringBalanceDAO gatheringBalanceDAO = new GatheringBalanceDAO();

            // Unlike the other lookups here, an empty cleaned freight bill number is passed on as
            // an empty string, not as null.
            freightBillID = CleanString.CleanInput(freightBillID, 100);

            return gatheringBalanceDAO.GetGatheringBalanceDetails(freightBillID);
        }
        #endregion

        #region 到付结算
        /// <summary>
        /// 到付结算
        /// </summary>
        /// <param name="PKID">PKID</param>
        /// <param name="changingPayment">变更费用</param>
        /// <param name="gathering">提成</param>
        /// <param name="alreadyPayment">已付费用</param>
        /// <returns>bool</returns>
        public bool Balance(int PKID, decimal changingPayment, decimal gathering, decimal alreadyPayment)
        {
            GatheringBalanceDAO gatheringBalanceDAO = new GatheringBalanceDAO();
            // The stored record is read first because the flag and the commission totals below are
            // computed from its current values.
            GatheringBalanceEntity gatheringBalance = gatheringBalanceDAO.GetGatheringBalance(PKID);

            bool result = false;

            //如果新的已付款不等于旧的已付款,且收款不为0
            if (StringHelper.ConvertToDecimal(gatheringBalance.AlreadyPayment) != alreadyPayment
                && alreadyPayment != 0)
                result = true; 

            gatheringBalance.ChangingPayment = changingPayment.ToString();
            gatheringBalance.AlreadyPayment = alreadyPayment.ToString();
            // AlreadyCommision must be updated before AccountCommision, because AccountCommision
            // subtracts the new total. Example: stored commission 10, gathering 5, rate 0.1 and
            // alreadyPayment 200 make AlreadyCommision 15 and AccountCommision 200 × 0.1 − 15 = 5.
            gatheringBalance.AlreadyCommision = Convert.ToString(StringHelper.ConvertToDecimal(gatheringBalance.AlreadyCommision) + gathering);
            gatheringBalance.AccountCommision = Convert.ToString(alreadyPayment * StringHelper.ConvertToDecimal(gatheringBalance.CommisionRate) - StringHelper.ConvertToDecimal(gatheringBalance.AlreadyCommision));
            // Only the date part of the current time is kept.
            gatheringBalance.BalanceTime = DateTime.Now.Date;
            
            bool ok = false;
            using(SqlConnection conn=new SqlConnection(Logistics.DAL.OleDbHelper.ConnectionStringOA))
            {
                conn.Open();
                // Insert runs on this transaction. Any exception rolls the transaction back and is
                // rethrown. A false return from Insert is still committed and is returned as
                // false.
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    try
                    {
                        ok= gatheringBalanceDAO.Insert( gatheringBalance, result,trans);
                        trans.Commit();
                    }
                    catch
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
            return ok;
        }
        #endregion

        #region 根据运单号获取有效的到付余额的最大记录
        /// <summary>
        /// 根据运单号获取有效的到付余额的最大记录用于到付结算[2007-12-07]
        /// </summary>
        /// <param name="freightBillID">运单ID</param>
        /// <returns>到付余额实体</returns>
        public GatheringBalanceEntity GetMaxPKIDInfo( string freightBillID )
        {
            // A blank freight bill number is sent to the DAO as null.
            freightBillID = CleanString.CleanInput(freightBillID, 100);
            freightBillID = freightBillID.Length == 0 ? null : freightBillID;
            GatheringBalanceDAO gatheringBalanceDAO = new GatheringBalanceDAO();
            return gatheringBalanceDAO.GetMaxPKIDInfo( freightBillID );
        }
        #endregion
    }
}
