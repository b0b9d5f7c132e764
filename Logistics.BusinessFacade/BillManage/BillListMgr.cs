/*
 * Runs the bill list query. Bill type and bill ID are cleaned with a limit of 100 and turned into
 * null when empty, while the state and both dates go to BillListDAO unchanged.
 */
using System;
using System.Data;
using Logistics.DAL.BillManage;
using Logistics.Utility;

namespace Logistics.BusinessFacade.BillManage
{
    /// <summary>
    /// 运输进度
    /// </summary>
    public class BillListMgr
    {
        /// <summary>
        /// 查询转入转出单
        /// </summary>
        public DataSet FindBillList(string BillType, string BillID, string State, DateTime beginDate, DateTime endDate)
        {
            BillListDAO dao = new BillListDAO();
            BillType = CleanString.CleanInput(BillType, 100);
            // An empty string left after cleaning is passed to the DAO as null.
            BillType = BillType.Length <= 0 ? null : BillType;
            BillID = CleanString.CleanInput(BillID, 100);
            BillID = BillID.Length <= 0 ? null : BillID;

            return dao.FindBillList(BillType, BillID, State, beginDate, endDate);
        }
    }
}
