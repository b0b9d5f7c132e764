/*
 * Manages vouchers, each made of a VoucherEntity header and VoucherDetailEntity lines, through
 * VoucherDAO and VoucherDetailDAO. Writes run inside NHHelper.Instance transactions that roll
 * back, log and rethrow on failure. Save writes the header before its details so each detail can
 * be linked to the header Id. AuditUnAudit flips the audit state unless UserAccountDAO reports an
 * account record for the voucher's city, creator and creation date. Delete works on an
 * InOutProjectTypeEntity through InOutProjectDAO, not on a voucher. Text fields are cleaned with
 * CleanString before they are stored or searched.
 */
using System;
using System.Collections.Generic;
using log4net ;

using Logistics.DAL.CostStatistc;
using Logistics.DAL;
using Logistics.Model.CostStatistc;
using System.Data;
using Logistics.DAL.Drivers;
using Logistics.DAL.Cash ;
using Logistics.Utility;

namespace Logistics.BusinessFacade.CostStatistc
{
    public class VoucherMgr
    {
        private ILog log = log4net.LogManager.GetLogger(typeof(VoucherMgr));

        /// <summary>
        /// Detail remarks are capped at 150 characters.
        /// </summary>
        private void SqlInjectionDetail(VoucherDetailEntity detailEntity)
        { 
            detailEntity.Remark = CleanString.CleanInput(detailEntity.Remark, 150);
        }
        /// <summary>
        /// Header BillCode is capped at 20 characters and Remark at 200. Find cuts its billCode to
        /// the same 20 characters.
        /// </summary>
        private void SqlInjection(VoucherEntity entity)
        {
            entity.BillCode = CleanString.CleanInput(entity.BillCode, 20);
            entity.Remark = CleanString.CleanInput(entity.Remark, 200);
        }
        /// <summary>
        /// 保存
        /// </summary>
        public bool Save(VoucherEntity entity, List<VoucherDetailEntity> details)
        {
            try
            {
                // Cleaning happens before the transaction starts, so a null entity fails here with
                // nothing to roll back.
                SqlInjection(entity);
                VoucherDAO dao = new VoucherDAO();
                VoucherDetailDAO detailDao = new VoucherDetailDAO();

                NHHelper.Instance.BeginTransaction();

                // An Id of 0 means a new header, which is inserted; any other Id is updated.
                if (entity.Id == 0)
                {
                    dao.Save(entity);
                }
                else
                {
                    dao.Update(entity);
                }

                // Each detail, including existing ones, is linked again to this header's Id after
                // the header is written. A failure on any detail rolls back the header as well. A
                // null details list throws here and also causes a rollback.
                foreach (VoucherDetailEntity detail in details)
                {
                    SqlInjectionDetail(detail);
                    detail.VO_PKID = entity.Id;
                    if (detail.Id == 0)
                    {
                        detailDao.Save(detail);
                    }
                    else
                    {
                        detailDao.Update(detail);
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
            // The only return value is true; every failure leaves the method through the rethrow
            // instead.
            return true;
        }

        /// <summary>
        /// 作废
        /// </summary>
        public void Delete(InOutProjectTypeEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();

                InOutProjectDAO dao = new InOutProjectDAO();
                // The record is reloaded by Id and only its DataState is set on the loaded
                // instance; the commit is the only write step that follows. A missing record gives
                // null, so this line throws and the transaction is rolled back.
                entity = dao.GetById(entity.Id);
                entity.DataState = "作废";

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
        /// 查找
        /// </summary>
        public DataSet Find(string cityId, string billCode, DateTime beginDate, DateTime endDate, bool IO, string audited)
        {
            VoucherDAO dao = new VoucherDAO();
            // billCode is cut to 20 characters, the same limit SqlInjection applies when saving.
            billCode = CleanString.CleanInput(billCode, 20);
            beginDate = Utility.DateTimeHelper.GetMinTime(beginDate);
            endDate = Utility.DateTimeHelper.GetMaxTime(endDate);
            return dao.Find(cityId, billCode, beginDate, endDate, IO, audited);
        }

        /// <summary>
        /// 按主键获取
        /// </summary>
        public VoucherEntity GetByPKID(long PKID)
        {
            VoucherDAO dao = new VoucherDAO();
            return dao.GetById(PKID);
        }

        /// <summary>
        /// 按主表主键获取明细
        /// </summary>
        public IList<VoucherDetailEntity> GetDetailsByPKID(long PKID)
        {
            VoucherDetailDAO detailDao = new VoucherDetailDAO();
            return detailDao.FindByMainPKID(PKID);
        }

        public void DeleteDetail(long detailPKID)
        {
            VoucherDetailDAO detailDao = new VoucherDetailDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // An unknown detail key is ignored, and the transaction commits without an error.
                VoucherDetailEntity detail = detailDao.GetById(detailPKID);

                if (detail != null)
                {
                    detailDao.Delete(detail);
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
        /// 按主键获取
        /// </summary>
        public VoucherDetailEntity GetDetail(long PKID)
        {
            VoucherDetailDAO detailDao = new VoucherDetailDAO();
            return detailDao.GetById(PKID);
        }


        /// <summary>
        /// 审核反审核
        /// </summary>
        public string AuditUnAudit(long PKID, string auditMan, out bool success)
        {
            VoucherDAO dao = new VoucherDAO();
            UserAccountDAO uaDao = new UserAccountDAO();
            string message = "";
            try
            {
                NHHelper.Instance.BeginTransaction();
                // A missing voucher leaves entity null, so the account check throws and the
                // transaction is rolled back.
                VoucherEntity entity = dao.GetById(PKID);

                // The city ID is turned into a string by concatenation. When an account record
                // exists for the creator on the creation date, the transaction is committed with
                // no changes, success is false and the refusal message is returned.
                if (uaDao.ExistsUserAccount(entity.CityID + "", entity.CreateMan, entity.CreateDate))
                {
                    message = "操作员已经结账，不能审核或者反审核!";
                    success = false;
                    NHHelper.Instance.CommitTransaction();
                    return message;
                }
                // Flips the audit state. An unaudited voucher gets audited with the current time
                // and the given auditor; an audited one has both fields cleared. Calling this
                // twice therefore audits and then unaudits, returning the matching message each
                // time.
                if (!entity.Audit_lr)
                {
                    entity.Audit_lr = true;
                    entity.AuditDate = DateTime.Now;
                    entity.AuditMan = auditMan;
                    dao.Update(entity);
                    message = "审核成功!";
                }
                else
                {
                    entity.Audit_lr = false;
                    entity.AuditDate = null;
                    entity.AuditMan = null;
                    dao.Update(entity);
                    message = "反审核成功!";
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);

                throw;
            }
            // success is set to true only on the path that changed the audit state. The
            // early-return path has already set it to false, and the exception path rethrows.
            success = true;
            return message;
        }

    }
}
