/*
 * Saves batches of freight bill load/unload records and runs two searches over them. Save inserts
 * or updates every entity in the list in one transaction on the shared NHHelper session, so a
 * failure on any item rolls back the whole batch before it logs and rethrows. Find cleans its text
 * filters and normalizes the date range. FindFreightBill parses string dates with fallbacks and
 * returns the DAO's list together with a total count.
 */
using System;
using System.Collections.Generic;
using Logistics.Model.TakeManage;
using log4net;
using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.Utility;

namespace Logistics.BusinessFacade.TakeManage
{
    public class FreightBillLoadUnloadMgr
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FreightBillLoadUnloadMgr));

        public void Save(IList<FreightBillLoadUnloadEntity> list)
        {
            try
            {
                FreightBillLoadUnloadDAO dao = new FreightBillLoadUnloadDAO();
                NHHelper.Instance.BeginTransaction();

                // Each entity is routed by its own Id: 0 inserts and any other value updates, so
                // one list may mix new and existing rows.
                foreach (FreightBillLoadUnloadEntity entity in list)
                {
                    if (entity.Id == 0)
                    {
                        dao.Save(entity);
                    }
                    else
                    {
                        dao.Update(entity);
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

        public System.Data.DataSet Find(string BillID, string consignmentCustomerName, string inceptCustomerName, string state, string sectionStart, string terminus, DateTime beginDate, DateTime endDate, string personName)
        {
            FreightBillLoadUnloadDAO dao = new FreightBillLoadUnloadDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            // Blank filters are turned into null after cleaning. personName is cleaned but may
            // stay an empty string, and state passes through untouched.
            BillID = (BillID.Length == 0 ? null : BillID);
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            consignmentCustomerName = (consignmentCustomerName.Length == 0 ? null : consignmentCustomerName);
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            inceptCustomerName = (inceptCustomerName.Length == 0 ? null : inceptCustomerName);
            sectionStart = CleanString.CleanInput(sectionStart, 100);
            sectionStart = (sectionStart.Length == 0 ? null : sectionStart);
            terminus = CleanString.CleanInput(terminus, 100);
            terminus = (terminus.Length == 0 ? null : terminus);
            personName = CleanString.CleanInput(personName, 20);
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);

            return dao.Find(BillID, consignmentCustomerName, inceptCustomerName, state, sectionStart, terminus, beginDate, endDate, personName);
        }

        public IList<FreightBillDetailVO> FindFreightBill(string consignCityID, string consignCustomerName, string beginDate, string endDate, int startRecordIndex, out int totalCount)
        {
            FreightBillLoadUnloadDAO dao = new FreightBillLoadUnloadDAO();
            IList<FreightBillDetailVO> list = new List<FreightBillDetailVO>();
            DateTime curDate = DateTime.Now;
            // TryParse only chooses the branch; the text is then parsed again by
            // Convert.ToDateTime. Example: an unparseable beginDate falls back to one month before
            // now, and an unparseable endDate falls back to now, each passed through GetMinTime or
            // GetMaxTime.
            DateTime beginDateTemp = (DateTime.TryParse(beginDate, out curDate) == true ? Logistics.Utility.DateTimeHelper.GetMinTime(Convert.ToDateTime(beginDate)) : Logistics.Utility.DateTimeHelper.GetMinTime(DateTime.Now.AddMonths(-1)));
            DateTime endDateTemp = (DateTime.TryParse(endDate, out curDate) == true ? Logistics.Utility.DateTimeHelper.GetMaxTime(Convert.ToDateTime(endDate)) : Logistics.Utility.DateTimeHelper.GetMaxTime(DateTime.Now));
            try
            {
                // startRecordIndex goes to the DAO unchanged, and the DAO fills totalCount.
                list = dao.FindFreightBill(consignCityID, consignCustomerName, beginDateTemp, endDateTemp, startRecordIndex, out totalCount);
            }
            catch (Exception ex)
            {

                log.Error(ex);
                throw;
            }
            finally
            {
                // The session is closed whether the query succeeds or fails.
                NHHelper.Instance.CloseSession();
            }


            return list;
        }

    }

}
