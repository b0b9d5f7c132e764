/*
 * Manages cash bills. Saving, deleting and switching audit state run inside NHHelper transactions
 * that roll back, log and rethrow on failure, while lookup, search and the initialization check go
 * straight to CashBillDAO. Auditing also checks UserAccountDAO. A bill whose creating operator has
 * already closed accounts for that city and event date can be neither audited nor un-audited.
 */
using System;
using System.Data;
using Logistics.DAL;
using Logistics.DAL.Cash;

using Logistics.Model.Cash;
using log4net;
using Logistics.Utility;
using System.Collections;
using System.Collections.Generic;

namespace Logistics.BusinessFacade.Cash
{
    public class CashBillMgr
    {
        ILog log = LogManager.GetLogger(typeof(CashBillMgr));

        public void Save(CashBillEntity entity)
        {
            CashBillDAO dao = new CashBillDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();

                // Id 0 means a new bill, so it is inserted; otherwise the stored bill is updated.
                if (entity.Id == 0)
                {
                    dao.Save(entity);
                }
                else
                {
                    dao.Update(entity);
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

        /// <summary>
        /// 检查此人有没有初始化过
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public bool ExitsInit(string userName)
        {
            CashBillDAO dao = new CashBillDAO();
            IList<CashBillEntity> list = dao.GetCashInitEntity(userName);
            // True as soon as the DAO returns at least one initialization entry for the user; an
            // empty list means the user has not been initialized.
            return list.Count > 0;

        }

        public CashBillEntity GetById(long id)
        {
            CashBillDAO dao = new CashBillDAO();
            return dao.GetById(id);
        }

        public DataSet Find(string cityId, string billCode, DateTime startDate, DateTime endDate, string type, string audited)
        {
            CashBillDAO dao = new CashBillDAO();
            // Dates are normalized by DateTimeHelper and only the bill code is cleaned, with a
            // limit of 30; city, type and the audited flag reach the DAO as given.
            startDate = DateTimeHelper.GetMinTime(startDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            billCode = CleanString.CleanInput(billCode, 30);
            return dao.Find(cityId, billCode, startDate, endDate, type, audited);
        }

        /// <summary>
        /// 审核操作
        /// </summary>
        /// <param name="PKID"></param>
        /// <param name="auditMan"></param>
        /// <param name="success"></param>
        /// <returns></returns>
        public string AuditOrAudit(long PKID, string auditMan, out bool success)
        {
            CashBillDAO dao = new CashBillDAO();
            UserAccountDAO userAccountDao = new UserAccountDAO();
          
            string msg = "";
            try
            {
                NHHelper.Instance.BeginTransaction();
                // The account check uses the bill's CityID turned into a string by concatenating
                // it with "", together with its creator and its event date; a match stops the call
                // before anything changes.
                CashBillEntity entity = dao.GetById(PKID);
                //看看操作员是否已结账，如果已结账则不让审核操作
                if (userAccountDao.ExistsUserAccount(entity.CityID + "", entity.CreateMan, entity.EventDate))
                {
                    msg = "操作员已经结账，不能审核或者反审核!";
                    success = false;
                    // Nothing was changed, so the transaction is committed rather than rolled
                    // back, and the refusal message is returned with success set to false.
                    NHHelper.Instance.CommitTransaction();
                    return msg;
                }
                // Each call flips the state. An unaudited bill becomes audited, stamped with the
                // current time and the given auditor. An already audited bill has its flag, date
                // and auditor cleared.
                if (!entity.Auditing_Lr)
                {
                    entity.Auditing_Lr = true;
                    entity.AuditDate = DateTime.Now;
                    entity.AuditMan = auditMan;
                    dao.Update(entity);
                    msg = "审核成功!";
                }
                else
                {
                    entity.Auditing_Lr = false;
                    entity.AuditDate = null;
                    entity.AuditMan = null;
                    dao.Update(entity);
                    msg = "反审核成功!";
                }

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            // success becomes true only after the commit; if an exception was thrown, control
            // never reaches this line.
            success = true;
            return msg;

        }

        public void Delete(string PKID)
        {
            long id = 0;
            // A PKID that does not parse leaves id at 0, and the lookup runs with 0; if no bill is
            // found, the delete is skipped and the transaction commits with no change.
            long.TryParse(PKID, out id);
            try
            {
                NHHelper.Instance.BeginTransaction();
                CashBillDAO dao = new CashBillDAO();
                CashBillEntity entity = dao.GetById(id);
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

    }
}
