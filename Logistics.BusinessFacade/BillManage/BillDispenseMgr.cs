/*
 * Cleans and forwards bill dispense records to BillDispenseDAO. Before any text field reaches the
 * DAO it goes through CleanString.CleanInput, which trims it, cuts it to 100 characters and
 * escapes quotes and angle brackets. Add checks both the begin and end numbers for duplicates
 * within the bill type and returns a message instead of inserting. Every other method passes the
 * DAO result straight back. This class opens no transactions of its own.
 */
using System.Data;
using Logistics.Utility;
using Logistics.DAL.BillManage;
using Logistics.Model.BillManage;

namespace Logistics.BusinessFacade.BillManage
{
    public class BillDispenseMgr
    {
        /// <summary>
        /// 添加单据发放
        /// </summary>
        /// <param name="billDispense"></param>
        public string Add(BillDispenseEntity billDispense)
        {
            BillDispenseDAO dao = new BillDispenseDAO();
            billDispense.BillType = CleanString.CleanInput(billDispense.BillType, 100);
            billDispense.BeginNumber = CleanString.CleanInput(billDispense.BeginNumber, 100);
            // These three fields are cleaned before CheckBill runs, so the duplicate check
            // compares the same text form that Insert will store.
            billDispense.EndNumber = CleanString.CleanInput(billDispense.EndNumber, 100);
            //查询重复编号
            if (dao.CheckBill(billDispense.BeginNumber, billDispense.BillType))
                return "单据开始编号已经存在。";
            else if (dao.CheckBill(billDispense.EndNumber, billDispense.BillType))
                return "单据结束编号已经存在。";

            // The remaining fields are cleaned only after both duplicate checks have passed.
            billDispense.DrawMan = CleanString.CleanInput(billDispense.DrawMan, 100);
            billDispense.InceptDot = CleanString.CleanInput(billDispense.InceptDot, 100);
            billDispense.DispenseMan = CleanString.CleanInput(billDispense.DispenseMan, 100);
            // The return value is either one of the two duplicate messages above or the Insert
            // result as text, and callers must tell them apart by content.
            return dao.Insert(billDispense).ToString();
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="billDispense"></param>
        /// <returns></returns>
        public bool Modify(BillDispenseEntity billDispense)
        {
            BillDispenseDAO dao = new BillDispenseDAO();

            // Modify cleans the same six fields as Add but runs no duplicate-number check.
            billDispense.BillType = CleanString.CleanInput(billDispense.BillType, 100);
            billDispense.BeginNumber = CleanString.CleanInput(billDispense.BeginNumber, 100);
            billDispense.EndNumber = CleanString.CleanInput(billDispense.EndNumber, 100);
            billDispense.DrawMan = CleanString.CleanInput(billDispense.DrawMan, 100);
            billDispense.InceptDot = CleanString.CleanInput(billDispense.InceptDot, 100);
            billDispense.DispenseMan = CleanString.CleanInput(billDispense.DispenseMan, 100);
            return dao.Modify(billDispense);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool Delete(int PKID)
        {
            BillDispenseDAO dao = new BillDispenseDAO();
            return dao.Delete(PKID);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="billType"></param>
        /// <param name="drawMan"></param>
        /// <returns></returns>
        public DataSet Find(string billType, string drawMan)
        {
            BillDispenseDAO dao = new BillDispenseDAO();

            billType = CleanString.CleanInput(billType, 100);
            // CleanInput returns "" and never null, so Length is safe here. Blank or
            // whitespace-only input, such as "  ", becomes "" and is then turned into null to mark
            // the filter as unused.
            billType = billType.Length == 0 ? null : billType;
            drawMan = CleanString.CleanInput(drawMan, 100);
            drawMan = drawMan.Length == 0 ? null : drawMan;

            return dao.Find(billType, drawMan);
        }

        /// <summary>
        /// 按主键获取
        /// </summary>
        public BillDispenseEntity Get(int PKID)
        {
            BillDispenseDAO dao = new BillDispenseDAO();
            return dao.Get(PKID);
        }
    }
}
