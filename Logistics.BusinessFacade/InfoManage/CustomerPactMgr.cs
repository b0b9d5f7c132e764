/*
 * Maintains customer contract records through CustomerPactDAO, with writes inside
 * NHHelper.Instance transactions that roll back, log and rethrow on failure. Save cleans four text
 * fields, then inserts or updates depending on PKID. Lookup is by the customer's key rather than
 * the contract's own key.
 */
using System;
using log4net ;
using Logistics.DAL;
using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage ;


namespace Logistics.BusinessFacade.InfoManage
{
    public class CustomerPactMgr
    {
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(CustomerPactMgr));
        public void Save(CustomerPactEntity customerPactData)
        {
            CustomerPactDAO dao=new CustomerPactDAO() ;
            // CreditStanding, CustomerSignatory, Signatory and PaymentMode are each trimmed,
            // escaped and cut to 100 characters before the transaction opens. Other fields are
            // stored as given.
            customerPactData.CreditStanding = CleanString.CleanInput(customerPactData.CreditStanding, 100);
            customerPactData.CustomerSignatory = CleanString.CleanInput(customerPactData.CustomerSignatory, 100);
            customerPactData.Signatory = CleanString.CleanInput(customerPactData.Signatory, 100);
            customerPactData.PaymentMode = CleanString.CleanInput(customerPactData.PaymentMode, 100);
            try
            {
                NHHelper.Instance.BeginTransaction();
                // A PKID of 0 marks a new contract to insert; any other value updates the existing
                // one.
                if (customerPactData.PKID == 0)
                    dao.Save(customerPactData);
                else
                    dao.Update(customerPactData);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }
        public void Delete(int PKID)
        {
            CustomerPactDAO dao = new CustomerPactDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                CustomerPactEntity entity = new CustomerPactEntity();
                // The new instance above is replaced at once by the lookup result. A key with no
                // record gives null, nothing is deleted and the transaction still commits.
                entity=dao.GetById(PKID);
                if (entity != null)
                    dao.Delete(entity);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        public CustomerPactEntity GetCustomerPact(int CustomerPKID)
        {
            CustomerPactDAO dao = new CustomerPactDAO();
            // The argument is a customer key, and the result is the contract the DAO finds for
            // that customer.
            return dao.GetCustomerPactByCustomerPKID(CustomerPKID);
        }
    }
}
