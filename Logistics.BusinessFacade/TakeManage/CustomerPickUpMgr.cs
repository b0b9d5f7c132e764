/*
 * Records customer pickups as a header entity and its detail lines, saved together in one
 * transaction on the shared NHHelper session. Save persists the header first and links every
 * detail to it. For each new detail, it also writes a freight bill event with code '006' and sets
 * that freight bill's CurrentEvent to the same code. Any failure rolls back the header, details
 * and events together, then logs and rethrows. The readers load a pickup by key, its details by
 * header key, or a history DataSet after cleaning the customer name filters.
 */
using System;
using System.Collections.Generic;
using log4net;
using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.Model.TakeManage;
using Logistics.Utility;
using System.Collections;
namespace Logistics.BusinessFacade.TakeManage
{
    public class CustomerPickUpMgr
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CustomerPickUpMgr));
        public CustomerPickUpEntity GetByPKID(long PKID)
        {
            CustomerPickUpDAO dao = new CustomerPickUpDAO();
            return dao.GetById(PKID);
        }

        public IList<CustomerPickUpDetailEntity> GetDetailsByMainID(long PKID)
        {
            CustomerPickUpDetailDAO dao = new CustomerPickUpDetailDAO();
            return dao.GetByMainID(PKID);
        }
        public void Save(CustomerPickUpEntity entity, ArrayList detailEntities)
        {
            try
            {
                // Cleaning happens before the transaction and changes the caller's header entity
                // even if the save fails.
                SqlInjection(entity);
                CustomerPickUpDAO dao = new CustomerPickUpDAO();
                CustomerPickUpDetailDAO detailDAO = new CustomerPickUpDetailDAO();
                FreightBillEventDAO eventDAO = new FreightBillEventDAO();
                FreightBillDAO FBillDAO = new FreightBillDAO();
               
                NHHelper.Instance.BeginTransaction();
                // The loop below reads entity.Id after this step, so for a new header it depends
                // on the save having set the key that becomes each detail's CP_PKID.
                if (entity.Id == 0)
                {
                    dao.Save(entity);
                }
                else
                {
                    dao.Update(entity);
                }
                foreach (object obj in detailEntities)
                {
                    CustomerPickUpDetailEntity detailEntity = obj as CustomerPickUpDetailEntity;
                    SqlInjectionDetail(detailEntity);
                    detailEntity.CP_PKID = entity.Id;
                    // Only new details (Id 0) produce the pickup event and move the bill's
                    // CurrentEvent. An existing detail, for example one with Id 15, is just
                    // written back with no new event.
                    if (detailEntity.Id == 0)
                    {
                        //客户自提事件
                        FreightBillEventEntity eventEntity = new FreightBillEventEntity();
                        eventEntity.EventName = "006";
                        eventEntity.EventDate = DateTime.Now;
                        eventEntity.FreightBillPKID = detailEntity.FreightBillPKID;
                        eventDAO.Save(eventEntity);
                     
                        // The freight bill is loaded and updated in the same transaction, so its
                        // state change and the event row commit or roll back together with the
                        // detail.
                        FreightBillEntity freightBillEntity = FBillDAO.GetById(detailEntity.FreightBillPKID);                      
                        freightBillEntity.CurrentEvent = "006";
                        FBillDAO.Update(freightBillEntity);
                      

                        detailDAO.Save(detailEntity);
                    }
                    else
                    {
                        detailDAO.Update(detailEntity);
                    }
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }


        private void SqlInjectionDetail(CustomerPickUpDetailEntity detailEntity)
        {
           
        }

        private void SqlInjection(CustomerPickUpEntity entity)
        {
            entity.Remark = CleanString.CleanInput(entity.Remark, 200);
            entity.PickUpPerson = CleanString.CleanInput(entity.PickUpPerson, 20);
            entity.PickUpPersonCard = CleanString.CleanInput(entity.PickUpPersonCard, 20);
        }
        public System.Data.DataSet GetCustomerPickUpHistory(string billID, string consignmentCustomerName, string inceptCustomerName, DateTime beginDate, DateTime endDate,string inceptCityID)
        {
            CustomerPickUpDAO dao = new CustomerPickUpDAO();

            // billID and inceptCityID reach the DAO uncleaned. The dates are passed without the
            // DateTimeHelper normalization that other history queries apply.
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);

            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            
            
            return dao.GetCustomerPickUpHistory(billID, consignmentCustomerName, inceptCustomerName, beginDate, endDate,inceptCityID);
        }
    }
}
