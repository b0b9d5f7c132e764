/*
 * Runs a freight bill search through FreightBillQueryDAO after cleaning billID and truckNO and
 * adjusting both date bounds.
 */
using System;
using System.Data;
using Logistics.DAL.TakeManage;
using Logistics.DAL;
using Logistics.Model.TakeManage;
using Logistics.Utility;

namespace Logistics.BusinessFacade.TakeManage
{
    public class FreightBillQueryMgr
    {
        public FreightBillQueryMgr()
        {
        }

        public DataSet Find(string billID,string truckNO, DateTime begin, DateTime end)
        {
            FreightBillQueryDAO accessor = new FreightBillQueryDAO();
            billID = CleanString.CleanInput(billID, 100);
            truckNO  = CleanString.CleanInput(truckNO, 100);
            // Both bounds go through DateTimeHelper before the query. Empty text filters stay
            // empty strings, not null.
            begin = DateTimeHelper.GetMinTime(begin);
            end = DateTimeHelper.GetMaxTime(end);            
            return accessor.Find(billID,truckNO,begin,end);
        }
    }
}
