/*
 * Handles driver price records by delegating each call to a new DriverPriceDAO. Insert and Modify
 * first run BeginPoint and EndPoint through CleanString.CleanInput, which changes the caller's
 * entity. No transaction, logging or exception handling is done here, so the DAO's boolean result
 * or exception reaches the caller.
 */
using Logistics.Model.InfoManage;
using Logistics.DAL.InfoManage;
using System.Data;
namespace Logistics.BusinessFacade.InfoManage
{
    public class DriverPriceMgr
    {
        public bool Insert(DriverPriceEntity driverPriceData)
        {
            DriverPriceDAO dao = new DriverPriceDAO();
            driverPriceData.BeginPoint = CleanString.CleanInput(driverPriceData.BeginPoint, 100);
            driverPriceData.EndPoint = CleanString.CleanInput(driverPriceData.EndPoint, 100);
            return dao.Insert(driverPriceData);
        }

        public bool Modify(DriverPriceEntity driverPriceData)
        {
            DriverPriceDAO dao = new DriverPriceDAO();
            driverPriceData.BeginPoint = CleanString.CleanInput(driverPriceData.BeginPoint, 100);
            driverPriceData.EndPoint = CleanString.CleanInput(driverPriceData.EndPoint, 100);
            return dao.Modify(driverPriceData);
        }

        public bool Delete(int PKID)
        {
            DriverPriceDAO dao = new DriverPriceDAO();
            return dao.Delete(PKID);
        }
        /// <summary>
        /// Find takes a driverPKID, while Delete and Get take a PKID, so callers must pass the
        /// matching key.
        /// </summary>
        public DataSet Find(int driverPKID)
        {
            DriverPriceDAO dao = new DriverPriceDAO();
            return dao.Find(driverPKID);
        }
        public DriverPriceEntity Get(int PKID)
        {
            DriverPriceDAO dao = new DriverPriceDAO();
            return dao.Get(PKID);
        }
    }
}
