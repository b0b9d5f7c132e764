/*
 * Passes a freight bill's PKID straight to FreightBillEventDAO and returns its DataSet of events
 * for that bill, with no cleaning or transaction.
 */
using System.Data;
using Logistics.DAL.TakeManage;


namespace Logistics.BusinessFacade.TakeManage
{
    public class FreightBillEventMgr
    {
        /// <summary>
        /// 查找出发货单中发生保险的情况
        /// </summary>
        /// <param name="billPKID"></param>
        /// <returns></returns>
        public DataSet FindEventByFreightBillID(long billPKID)
        {
            FreightBillEventDAO dao = new FreightBillEventDAO();
            return dao.FindEventByFreightBillID(billPKID);
        }
    }
}
