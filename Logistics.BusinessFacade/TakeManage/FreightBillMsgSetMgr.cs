/*
 * Loads a freight bill's message settings through FreightBillMsgSetDAO.GetById, keyed by the
 * freight bill's primary key.
 */
using Logistics.DAL.TakeManage;
using Logistics.Model.TakeManage;
namespace Logistics.BusinessFacade.TakeManage
{
    public class FreightBillMsgSetMgr
    {
        public FreightBillMsgSetEntity GetByFreightBillPKId(long freightBillPKID)
        {
            FreightBillMsgSetDAO dao = new FreightBillMsgSetDAO();
            return dao.GetById (freightBillPKID);
        }
    }
}
