/*
 * Builds freight bill codes and writes, deletes, marks arrival on and audits freight bills, and
 * passes the rest of its calls on to the data access objects. Every write goes through the shared
 * NHHelper.Instance in the same pattern: begin a transaction, make the DAO calls, then commit. On
 * an exception it rolls back, logs, and rethrows, except DeleteDetails, which returns false
 * instead. Before data reaches a DAO, most text inputs go through CleanString.CleanInput, and the
 * search methods turn an empty result into null. Save runs its two cleaning helpers before it
 * opens its transaction. The two paged lookups close the NHibernate session when they finish.
 */
using log4net;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Logistics.Model.TakeManage;
using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.BusinessFacade.InfoManage;
using Logistics.Model.InfoManage;
using Logistics.DAL.InfoManage;
using Logistics.Utility;
using Logistics.Model;

namespace Logistics.BusinessFacade.TakeManage
{
    /// <summary>
    /// Each method creates its own DAO objects. The only instance state is the logger, and
    /// transactions and sessions live in NHHelper.Instance.
    /// </summary>
    public class FreightBillMgr
    {
        /// <summary>
        /// The write and lookup methods use this logger to record an exception before they rethrow
        /// it, or before DeleteDetails turns it into a false result.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(FreightBillMgr));

        /// <summary>
        /// Builds the code as the origin city's CI_PY, then a six-digit date part, then a
        /// four-digit sequence, then the destination city's CI_PY.
        /// </summary>
        public string GetFreightBillCode(string start, string end)
        {
            // Prefixing "0" makes an empty or null id parse as 0 instead of throwing, so ""
            // becomes "0" and "12" becomes "012", which is 12.
            int startCityId = Convert.ToInt32(0 + start);
            int endCityId = Convert.ToInt32(0 + end);
            string StartPY = null;
            string EndPY = null;
            string BillCode = null;
            string firstCode = null;
            CityMgr cityMgr = new CityMgr();
            // All cities are loaded and both ids are resolved in one pass. If no row matches an
            // id, its letter part stays null and adds nothing when concatenated.
            DataTable dt = cityMgr.Find().Tables[0];
            try
            {
                foreach (DataRow datarow in dt.Rows)
                {

                    if (Convert.ToInt32(datarow["PKID"]) == startCityId)
                    {
                        StartPY = "" + datarow["CI_PY"];


                    }
                    if (Convert.ToInt32(datarow["PKID"]) == endCityId)
                    {
                        EndPY = "" + datarow["CI_PY"];

                    }
                }
            }
            catch (Exception ex)
            {
                // The message goes to the console, and the bare throw keeps the original stack
                // trace.
                Console.Write(ex.Message);
                throw;
            }
            DateTime now = DateTime.Now;
            string TimeCode = null;
            // The date part is yymmdd: the year text from index 2 on, then the month and day
            // zero-padded, so month 3 becomes "03" and day 9 becomes "09".
            TimeCode = ("" + now.Year).Substring(2);
            TimeCode = TimeCode + (now.Month < 10 ? "0" + now.Month : "" + now.Month);
            TimeCode = TimeCode + (now.Day < 10 ? "0" + now.Day : "" + now.Day);

            firstCode = StartPY + TimeCode;

            // Fetches the highest existing code that starts with this origin-and-date prefix, with
            // single quotes in the prefix doubled. Because the destination letters follow the
            // sequence, bills from one origin on one day share one sequence across all
            // destinations.
            string sql = "select top 1 货运单编号 from YS_FreightBill where  货运单编号 like '" + firstCode.Replace("'", "''") + "%' order by 货运单编号  DESC";

            // Prefixing "" turns a null or DBNull result into text, so the case of no earlier bill
            // reaches the empty check.
            string lastbillCode = "" + OleDbHelper.ExecuteScalar(CommandType.Text,sql);
            if (StringHelper.IsNullOrEmpty(lastbillCode))
            {
                // The first bill of the day for this origin gets sequence 0001.
                BillCode = firstCode + "0001";
            }
            else
            {


                string numStr = null;
                // Only the digits of the last code are kept, which drops the letters of both city
                // parts. For a last code of "AB" + yymmdd + "0012" + "XY", the digits end in
                // "0012", which gives 13 and the suffix "0013".
                foreach (char c in lastbillCode)
                {
                    if (char.IsDigit(c))
                    {
                        numStr = numStr + c;
                    }
                }
                int num = Convert.ToInt32(numStr.Substring(numStr.Length - 4)) + 1;

                // PadLeft only pads and never truncates, so after 9999 the sequence becomes 10000,
                // with five digits.
                BillCode = firstCode + ("" + num).PadLeft(4, '0');

            }
            BillCode = BillCode + EndPY;
            return BillCode;
        }


        /// <summary>
        /// 保存货运单
        /// </summary>
        /// <param name="freightBill"></param>
        /// <param name="list"></param>
        public void Save(FreightBillEntity freightBill, FreightBillMsgSetEntity msgEntity, ArrayList list, string userName)
        {
            // Both cleaning steps run before the transaction. Inside one transaction the method
            // then writes the bill, its message settings, a first event row for a new bill, and
            // then each detail line. Any exception rolls all of it back and is logged and
            // rethrown.
            FreightBillDAO freightBillDAO = new FreightBillDAO();
            FreightBillDetailDAO detailDAO = new FreightBillDetailDAO();
            FreightBillMsgSetDAO msgDAO = new FreightBillMsgSetDAO();
            SqlInjection(freightBill);
            SqlInjectionForDetailAndCalculateTotalPiece(list, freightBill);
            // These defaults are set on every call. For an existing bill, though, CurrentEvent and
            // IfBalanced are later replaced with the stored values, so "001" and "未结" only take
            // effect on insert.
            freightBill.DataState = "正常";
            freightBill.CurrentEvent = "001";
            try
            {
                NHHelper.Instance.BeginTransaction();

                freightBill.IfBalanced = "未结";
                // A PKID of 0 marks a bill that is not stored yet. A new bill starts with Audit_Lr
                // 0, and AuditBills is the method that later sets it to 1.
                if (freightBill.PKID == 0)
                {
                    freightBill.Audit_Lr = 0;
                    freightBillDAO.Save(freightBill);
                    //将消息开关保存到相应表
                    msgEntity.FreightBillPKID = freightBill.PKID;
                    // The settings row and the event row both use the PKID that freightBill holds
                    // after its Save, so they have to be written after the bill.
                    msgDAO.Save(msgEntity);
                    //产生初始化的目前状态
                    FreightBillEventDAO eventDAO = new FreightBillEventDAO();
                    FreightBillEventEntity eventEntity = new FreightBillEventEntity();
                    eventEntity.FreightBillPKID = freightBill.PKID;
                    eventEntity.EventName = "001";
                    eventEntity.EventDate = DateTime.Now;
                    eventEntity.Remark = "";
                    eventEntity.CreateMan = userName;
                    eventDAO.Save(eventEntity);
                }
                else
                {
                    // The update path keeps the caller's field values but restores the audit,
                    // event and settlement fields from the stored row.
                    freightBill.ModifyMan = userName;
                    freightBill.ModifyDate = DateTime.Now;

                    // The stored copy is loaded only to read back the protected fields. It is then
                    // evicted, so the session holds no second object with this PKID when
                    // freightBill is passed to Update, because NHibernate rejects two instances
                    // with one identifier in a session.
                    FreightBillEntity fb = freightBillDAO.GetById(freightBill.PKID);
                    NHHelper.Instance.GetSession().Evict(fb);
                    freightBill.Audit_Lr = fb.Audit_Lr; //审核的值不能改变，要读取原来的
                    freightBill.AuditDate = fb.AuditDate;
                    freightBill.AuditMan = fb.AuditMan;
                    freightBill.CurrentEvent = fb.CurrentEvent;
                    freightBill.IfBalanced = fb.IfBalanced;
                    freightBillDAO.Update(freightBill);

                    //更新消息开关表
                    FreightBillMsgSetEntity msgOld = msgDAO.GetById(freightBill.PKID);
                    if (msgOld != null)
                    {
                        msgOld.ConsignCustomer_Lr = msgEntity.ConsignCustomer_Lr;
                        msgOld.InceptCustomer_Lr = msgEntity.InceptCustomer_Lr;
                        msgDAO.Update(msgOld);
                    }
                    else
                    {
                        msgEntity.FreightBillPKID = freightBill.PKID;
                        msgDAO.Save(msgEntity);
                    }
                }

                // Every detail, new or old, is linked to this bill's PKID before it is written. A
                // list element that is not a FreightBillDetailEntity throws on the cast.
                foreach (FreightBillDetailEntity item in list)
                {
                    item.BillPKID = freightBill.PKID;
                    if (item.PKID == 0)
                    {
                        // A new line starts with its whole piece count as its remainder.
                        item.Remainder = item.PieceNum;
                        detailDAO.Save(item); //保存
                    }
                    else
                    {
                        detailDAO.Update(item);  //更新
                        // Flush sends the pending detail update to the database before
                        // ModifyRemainder runs, so anything it reads from the database already has
                        // the new values.
                        NHHelper.Instance.GetSession().Flush();
                        detailDAO.ModifyRemainder(item.PKID); //更新余量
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

        /// <summary>
        /// Passes the PKID and flag to the DAO unchanged, with no transaction.
        /// </summary>
        public FreightBillVO GetFreightBillEntity(long PKID,int flag)
        {
            FreightBillDAO dao = new FreightBillDAO();
           return  dao.GetFreightBillEntity(PKID, flag);
        }


        /// <summary>
        /// 将所有字符串清洗过滤，防止sql注入
        /// </summary>
        /// <param name="freightBill"></param>
        private void SqlInjection(FreightBillEntity freightBill)
        {
            // Each text field is cleaned with a length argument: 100 for most fields, 11 for both
            // mobile numbers, and 250 for the remark.
            freightBill.BillCode = CleanString.CleanInput(freightBill.BillCode, 100);
            freightBill.ConsignCustomerName = CleanString.CleanInput(freightBill.ConsignCustomerName, 100);
            freightBill.ConsignCustomerTel = CleanString.CleanInput(freightBill.ConsignCustomerTel, 100);
            freightBill.ConsignCustomerAddress = CleanString.CleanInput(freightBill.ConsignCustomerAddress, 100);
            freightBill.InceptCustomerName = CleanString.CleanInput(freightBill.InceptCustomerName, 100);
            freightBill.InceptCustomerTel = CleanString.CleanInput(freightBill.InceptCustomerTel, 100);
            freightBill.InceptCustomerAddress = CleanString.CleanInput(freightBill.InceptCustomerAddress, 100);

            freightBill.PaymentMode = CleanString.CleanInput(freightBill.PaymentMode, 100);
            freightBill.RetakeMode = CleanString.CleanInput(freightBill.RetakeMode, 100);
            freightBill.Recorder = CleanString.CleanInput(freightBill.Recorder, 100);
            freightBill.InceptCustomerAddress = CleanString.CleanInput(freightBill.InceptCustomerAddress, 100);
            freightBill.IsTuiHuo = CleanString.CleanInput(freightBill.IsTuiHuo, 100);
            freightBill.IfBalanced = CleanString.CleanInput(freightBill.IfBalanced, 100);
            freightBill.TransferDot = CleanString.CleanInput(freightBill.TransferDot, 100);
            freightBill.ConsignMobile = CleanString.CleanInput(freightBill.ConsignMobile, 11);
            freightBill.InceptCustomerMobile = CleanString.CleanInput(freightBill.InceptCustomerMobile, 11);
            freightBill.Remark = CleanString.CleanInput(freightBill.Remark, 250);
        }

        /// <summary>
        /// 对所有的明细字符串进行过滤,并且计算总件数
        /// </summary>
        private void SqlInjectionForDetailAndCalculateTotalPiece(ArrayList list, FreightBillEntity freightBill)
        {
            // Each detail's goods name, pack and price mode are cleaned with limit 100. An element
            // of another type throws InvalidCastException before Save opens its transaction.
            int totalPiece = 0;
            foreach (FreightBillDetailEntity item in list)
            {
                item.GoodsName = CleanString.CleanInput(item.GoodsName, 100);
                item.Pack = CleanString.CleanInput(item.Pack, 100);
                item.PriceMode = CleanString.CleanInput(item.PriceMode, 100);
                totalPiece += Convert.ToInt32("0" + item.PieceNum);
            }

        }

        /// <summary>
        /// The delete and the "014" event row for the same PKID share one transaction, so neither
        /// is kept unless both succeed. Errors are logged and rethrown.
        /// </summary>
        public void Delete(long PKID,string userName)
        {
            FreightBillDAO dao = new FreightBillDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                dao.Delete(PKID);
                FreightBillEventEntity feventEntity = new FreightBillEventEntity();
                feventEntity.CreateMan = userName;
                feventEntity.EventDate = DateTime.Now;
                feventEntity.EventName = "014"; //删除单据
                feventEntity.FreightBillPKID = PKID;
                FreightBillEventDAO eventDAO = new FreightBillEventDAO();
                eventDAO.Save(feventEntity);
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
        /// 查询货运单[查询]
        /// </summary>
        /// <returns></returns>
        public DataSet FindFreightBill(string BillID, string consignmentCustomerName, string inceptCustomerName)
        {
            // Each filter is cleaned and an empty result becomes null before the DAO query.
            FreightBillDAO dao = new FreightBillDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            BillID = BillID.Length == 0 ? null : BillID;
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            consignmentCustomerName = consignmentCustomerName.Length == 0 ? null : consignmentCustomerName;
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            inceptCustomerName = inceptCustomerName.Length == 0 ? null : inceptCustomerName;
            return dao.FindFreightBill(BillID, consignmentCustomerName, inceptCustomerName);
        }

        /// <summary>
        /// 查询未结的货运单[查询]
        /// </summary>
        /// <returns></returns>
        public DataSet FindNotBalanceFreightBill(string BillID, string consignmentCustomerName, string inceptCustomerName)
        {
            // Handles its filters the same way as the three-argument FindFreightBill; only the DAO
            // query differs.
            FreightBillDAO dao = new FreightBillDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            BillID = BillID.Length == 0 ? null : BillID;
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            consignmentCustomerName = consignmentCustomerName.Length == 0 ? null : consignmentCustomerName;
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            inceptCustomerName = inceptCustomerName.Length == 0 ? null : inceptCustomerName;
            return dao.FindNotBalanceFreightBill(BillID, consignmentCustomerName, inceptCustomerName);
        }




        /// <summary>
        /// 查询货运单[查询]
        /// </summary>
        /// <returns></returns>
        public DataSet FindFreightBill(string BillID, string consignmentCustomerName, 
            string inceptCustomerName, string state, string sectionStart, string terminus,
            DateTime beginDate, DateTime endDate,string billType,bool onlyXianFuHuiDan,string audit_lr)
        {
            // billType is cleaned but, unlike the other text filters, is not turned into null when
            // empty. state and audit_lr reach the DAO uncleaned. Goods number and name are sent as
            // empty strings, and the last two DAO arguments are fixed at false and "".
            FreightBillDAO dao = new FreightBillDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            BillID = BillID.Length == 0 ? null : BillID;
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            consignmentCustomerName = consignmentCustomerName.Length == 0 ? null : consignmentCustomerName;
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            inceptCustomerName = inceptCustomerName.Length == 0 ? null : inceptCustomerName;
            sectionStart = CleanString.CleanInput(sectionStart, 100);
            sectionStart = sectionStart.Length == 0 ? null : sectionStart;
            terminus = CleanString.CleanInput(terminus, 100);
            terminus = terminus.Length == 0 ? null : terminus;
            // The date range goes through GetMinTime and GetMaxTime before the query.
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            billType = CleanString.CleanInput(billType, 100);
            return dao.FindFreightBill(BillID,"","", consignmentCustomerName, inceptCustomerName, 
                state, sectionStart, terminus, beginDate, endDate,billType,onlyXianFuHuiDan,audit_lr, false, "");
        }

        /// <summary>
        /// 查询货运单[查询]
        /// </summary>
        /// <returns></returns>
        public DataSet FindFreightBill(string BillID, string GoodsNO, string GoodsName, string consignmentCustomerName,
            string inceptCustomerName, string state, string sectionStart, string terminus,
            DateTime beginDate, DateTime endDate, string billType, bool onlyXianFuHuiDan, string audit_lr)
        {
            // Works like the overload above, except that goods number and name come from the
            // caller and reach the DAO without cleaning.
            FreightBillDAO dao = new FreightBillDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            BillID = BillID.Length == 0 ? null : BillID;
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            consignmentCustomerName = consignmentCustomerName.Length == 0 ? null : consignmentCustomerName;
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            inceptCustomerName = inceptCustomerName.Length == 0 ? null : inceptCustomerName;
            sectionStart = CleanString.CleanInput(sectionStart, 100);
            sectionStart = sectionStart.Length == 0 ? null : sectionStart;
            terminus = CleanString.CleanInput(terminus, 100);
            terminus = terminus.Length == 0 ? null : terminus;
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            billType = CleanString.CleanInput(billType, 100);
            return dao.FindFreightBill(BillID, GoodsNO, GoodsName, consignmentCustomerName, inceptCustomerName,
                state, sectionStart, terminus, beginDate, endDate, billType, onlyXianFuHuiDan, audit_lr, false, "");
        }


        /// <summary>
        /// 查询货运单（给签收管理下的回单查询用）[查询]
        /// </summary>
        /// <returns></returns>
        public DataSet FindFreightBillForHuiDan(string BillID, string consignmentCustomerName,
            string inceptCustomerName, string state, string sectionStart, string terminus,
            DateTime beginDate, DateTime endDate, string billType, bool onlyXianFuHuiDan, string audit_lr, string hasGetHuiDan)
        {
            // hasGetHuiDan reaches the DAO uncleaned, as do state and audit_lr.
            FreightBillDAO dao = new FreightBillDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            BillID = BillID.Length == 0 ? null : BillID;
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            consignmentCustomerName = consignmentCustomerName.Length == 0 ? null : consignmentCustomerName;
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            inceptCustomerName = inceptCustomerName.Length == 0 ? null : inceptCustomerName;
            sectionStart = CleanString.CleanInput(sectionStart, 100);
            sectionStart = sectionStart.Length == 0 ? null : sectionStart;
            terminus = CleanString.CleanInput(terminus, 100);
            terminus = terminus.Length == 0 ? null : terminus;
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            billType = CleanString.CleanInput(billType, 100);
            return dao.FindFreightBillForHuiDan(BillID, consignmentCustomerName, inceptCustomerName,
                state, sectionStart, terminus, beginDate, endDate, billType, onlyXianFuHuiDan, audit_lr, hasGetHuiDan);
        }


        /// <summary>
        /// 查询货运单[查询]
        /// </summary>
        /// <returns></returns>
        public DataSet FindFreightBillByPage(string carDriverPKID, 
            string BillID, string GoodsNO, string GoodsName, string LineTypeID, string consignmentCustomerName,
            string inceptCustomerName, string state, string sectionStart, string terminus,
            DateTime beginDate, DateTime endDate, string billType, bool onlyXianFuHuiDan,
            string audit_lr, int pageSize, int pageIndex)
        {
            // carDriverPKID, GoodsNO, GoodsName and LineTypeID pass through unchanged, together
            // with pageSize and pageIndex. The other filters are handled as in FindFreightBill.
            FreightBillDAO dao = new FreightBillDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            BillID = BillID.Length == 0 ? null : BillID;
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            consignmentCustomerName = consignmentCustomerName.Length == 0 ? null : consignmentCustomerName;
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            inceptCustomerName = inceptCustomerName.Length == 0 ? null : inceptCustomerName;
            sectionStart = CleanString.CleanInput(sectionStart, 100);
            sectionStart = sectionStart.Length == 0 ? null : sectionStart;
            terminus = CleanString.CleanInput(terminus, 100);
            terminus = terminus.Length == 0 ? null : terminus;
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            billType = CleanString.CleanInput(billType, 100);
            return dao.FindFreightBillByPage(carDriverPKID, BillID, GoodsNO, GoodsName, LineTypeID, consignmentCustomerName,
                inceptCustomerName, state, sectionStart, terminus, beginDate, endDate, billType,
                onlyXianFuHuiDan, audit_lr, false, "", pageSize, pageIndex);
        }

        /// <summary>
        /// 货运单统计列表(同时查询结算和不结算,这个查询是按公司分组和装车点分组的查询)
        /// </summary>
        /// <returns></returns>
        public DataSet FreightBillTotal(string carDriverPKID,
            string BillID, string GoodsNO, string GoodsName, string LineTypeID, string consignmentCustomerName,
            string inceptCustomerName, string state, string sectionStart, string terminus,
            DateTime beginDate, DateTime endDate, string billType, bool onlyXianFuHuiDan, string audit_lr)
        {
            // Takes the same filters and cleaning as FindFreightBillByPage, with no paging
            // arguments.
            FreightBillDAO dao = new FreightBillDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            BillID = BillID.Length == 0 ? null : BillID;
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName, 100);
            consignmentCustomerName = consignmentCustomerName.Length == 0 ? null : consignmentCustomerName;
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 100);
            inceptCustomerName = inceptCustomerName.Length == 0 ? null : inceptCustomerName;
            sectionStart = CleanString.CleanInput(sectionStart, 100);
            sectionStart = sectionStart.Length == 0 ? null : sectionStart;
            terminus = CleanString.CleanInput(terminus, 100);
            terminus = terminus.Length == 0 ? null : terminus;
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            billType = CleanString.CleanInput(billType, 100);
            return dao.FreightBillTotal(carDriverPKID, BillID, GoodsNO, GoodsName, LineTypeID, consignmentCustomerName,
                inceptCustomerName, state, sectionStart, terminus, beginDate, endDate, billType, 
                onlyXianFuHuiDan, audit_lr, false, "");
        }


        /// <summary>
        /// 获得货运单 by pkid
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public FreightBillEntity GetFreightBill(long PKID)
        {
            // Looks the bill up by key directly, without a transaction.
            FreightBillDAO dao = new FreightBillDAO();
            return dao.GetById(PKID);
        }


        /// <summary>
        /// 删除从表货运单明细数据
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool DeleteDetails(long PKID)
        {
            // Unlike the other write methods, this one logs a failure and reports it as false
            // rather than rethrowing it. If GetById yields null, nothing is deleted and the method
            // still returns true.
            FreightBillDetailDAO dao = new FreightBillDetailDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                FreightBillDetailEntity model = new FreightBillDetailEntity();
                model = dao.GetById(PKID);
                if (model != null)
                    dao.Delete(model);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                return false;
            }
            return true;
        }


        /// <summary>
        /// 查询货运单从表
        /// </summary>
        /// <returns></returns>
        public DataSet FindFreightBillDetails(long BillPKID)
        {
            // Passes the numeric key straight to the DAO.
            FreightBillDAO dao = new FreightBillDAO();
            return dao.FindFreightBillDetails(BillPKID);
        }

        /// <summary>
        /// 查询货运单从表
        /// </summary>
        /// <returns></returns>
        public DataSet FindFreightBillDetails(string BillID)
        {
            // The bill code is cleaned, but an empty result stays empty rather than becoming null.
            FreightBillDAO dao = new FreightBillDAO();
            BillID = CleanString.CleanInput(BillID, 100);
            return dao.FindFreightBillDetails(BillID);
        }


        /// <summary>
        /// 获得运单明细
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public FreightBillDetailEntity GetFreightBillDetail(long PKID)
        {
            // Wraps GetById so that a failed lookup is logged before it is rethrown.
            FreightBillDetailDAO dao = new FreightBillDetailDAO();
            FreightBillDetailEntity pEntity = null;
            try
            {
                pEntity = dao.GetById(PKID);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
            return pEntity;
        }

        /// <summary>
        /// On failure the exception is logged and rethrown, so the empty list created first is
        /// returned only if the DAO call replaces it.
        /// </summary>
        public List<FreightBillDetailEntity> GetFreightBillDetails(long PKID)
        {
            FreightBillDetailDAO dao = new FreightBillDetailDAO();
            List<FreightBillDetailEntity> ls = new List<FreightBillDetailEntity>();
            try
            {
                ls = dao.GetFreightBillDetails(PKID);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
            return ls;
        }

        /// <summary>
        /// 检查运单在调度里使用的情况
        /// </summary>
        /// <param name="billID"></param>
        /// <returns></returns>
        public string CheckBill(string billID)
        {
            // Like CheckExistBill and GetFreightBill(string), this method cleans the code with
            // limit 100 before the DAO call.
            FreightBillDAO dao = new FreightBillDAO();
            billID = CleanString.CleanInput(billID, 100);
            return dao.CheckBill(billID);
        }

        /// <summary>
        /// 检查是否存在相同的记录
        /// </summary>
        /// <param name="billID"></param>
        /// <returns></returns>
        public bool CheckExistBill(string billID)
        {
            FreightBillDAO dao = new FreightBillDAO();
            billID = CleanString.CleanInput(billID, 100);
            return dao.CheckExistBill(billID);
        }

        /// <summary>
        /// [用运单号获取货运单：调度段中使用]
        /// </summary>
        /// <param name="billID"></param>
        /// <returns></returns>
        public FreightBillEntity GetFreightBill(string billID)
        {
            FreightBillDAO dao = new FreightBillDAO();
            billID = CleanString.CleanInput(billID, 100);
            return dao.GetFreightBill(billID);
        }

        /// <summary>
        /// The goods number is cleaned with limit 100, and the lookup then goes by that number.
        /// </summary>
        public FreightBillEntity GetFreightBillGoods(string GoodsNO)
        {
            FreightBillDAO dao = new FreightBillDAO();
            GoodsNO = CleanString.CleanInput(GoodsNO, 100);
            return dao.GetFreightBillGoods(GoodsNO);
        }

        /// <summary>
        /// Both Can... checks go straight to the DAO, with no cleaning and no transaction.
        /// </summary>
        public bool CanFreightBillDelete(long PKID)
        {
            FreightBillDAO dao = new FreightBillDAO();
            return dao.CanFreightBillDelete(PKID);
        }

        public bool CanFreightBillDetailDelete(long PKID)
        {
            FreightBillDAO dao = new FreightBillDAO();
            return dao.CanFreightBillDetailDelete(PKID);
        }

        /// <summary>
        /// Sets the bill's current event to "004" and adds a matching event row in one transaction.
        /// If GetById gives null, setting CurrentEvent throws, and the exception is rolled back,
        /// logged and rethrown.
        /// </summary>
        public void Arrive(long PKID, string userName)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();

                FreightBillDAO f_dao = new FreightBillDAO();
                FreightBillEntity entity = f_dao.GetById(PKID);
                entity.CurrentEvent = "004";
                f_dao.Save(entity);

                FreightBillEventEntity eventEntity = new FreightBillEventEntity();
                eventEntity.FreightBillPKID = PKID;
                eventEntity.EventName = "004";
                eventEntity.EventDate = DateTime.Now;
                eventEntity.CreateMan = userName;
                FreightBillEventDAO eventDao = new FreightBillEventDAO();
                eventDao.Save(eventEntity);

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
        ///[获得未提货的货物]
        /// </summary>
        /// <param name="inceptCityID"></param>
        /// <param name="freightOrderNO"></param>
        /// <param name="inceptCustomerName"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public IList<FreightBillVO> GetUnPickUpedBill(string inceptCityID, string freightOrderNO,
            string inceptCustomerName, string beginDate, string endDate, int start, out int totalCount)
        {
            // Returns one page of results starting at record start, and reports the full match
            // count through totalCount.
            FreightBillDAO dao = new FreightBillDAO();
            IList<FreightBillVO> ls = new List<FreightBillVO>();

            DateTime dt = DateTime.Now;
            // A begin date that does not parse falls back to one month before now, and an end date
            // falls back to now. Each goes through GetMinTime or GetMaxTime, so passing "" for
            // both covers the past month up to the present.
            DateTime NBeginDate = DateTime.TryParse(beginDate, out dt) ? DateTimeHelper.GetMinTime(Convert.ToDateTime(beginDate))
                : DateTimeHelper.GetMinTime(System.DateTime.Now.AddMonths(-1));
            DateTime NEndDate = DateTime.TryParse(endDate, out dt) ? DateTimeHelper.GetMaxTime(Convert.ToDateTime(endDate))
              : DateTimeHelper.GetMaxTime(System.DateTime.Now);

            // Only the customer name is cleaned, with limit 50; the city id and order number reach
            // the DAO as given.
            inceptCustomerName = CleanString.CleanInput(inceptCustomerName, 50);
            try
            {
                ls = dao.GetUnPickUpedBill(inceptCityID, freightOrderNO, inceptCustomerName,
                    NBeginDate, NEndDate, start, out totalCount);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
            finally
            {
                // The session is closed whether or not the query throws.
                NHHelper.Instance.CloseSession();
            }
            return ls;
        }


        /// <summary>
        ///[获得未结的账单]
        /// </summary>
        /// <param name="consignCityID"></param>
        /// <param name="consignCustomerID"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public IList<FreightBillVO> GetUnBalancedBill(string consignCityID, string consignCustomerID,
            string beginDate, string endDate, int startRecordIndex, out int totalCount)
        {
            // Uses the same date fallbacks and session closing as GetUnPickUpedBill. It filters by
            // consign city and customer, pages from startRecordIndex, and cleans none of its
            // inputs.
            FreightBillDAO dao = new FreightBillDAO();
            IList<FreightBillVO> ls = new List<FreightBillVO>();

            DateTime dt = DateTime.Now;
            DateTime NBeginDate = DateTime.TryParse(beginDate, out dt) ? DateTimeHelper.GetMinTime(Convert.ToDateTime(beginDate))
                : DateTimeHelper.GetMinTime(System.DateTime.Now.AddMonths(-1));
            DateTime NEndDate = DateTime.TryParse(endDate, out dt) ? DateTimeHelper.GetMaxTime(Convert.ToDateTime(endDate))
              : DateTimeHelper.GetMaxTime(System.DateTime.Now);

            try
            {
                ls = dao.GetUnBalancedBill(consignCityID, consignCustomerID, NBeginDate, NEndDate,
                    startRecordIndex, out totalCount);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }
            finally
            {
                NHHelper.Instance.CloseSession();
            }
            return ls;
        }

        /// <summary>
        /// 审核多张单据
        /// </summary>
        /// <param name="pkids"></param>
        /// <param name="userName"></param>
        public void AuditBills(IList<string> pkids, string userName)
        {
            // Marks each listed bill as audited with the user and the current time, all in one
            // transaction. Ids that do not parse as long and ids with no bill are skipped, so
            // ["12", "x", "15"] audits 12 and 15, while any exception rolls back the whole batch.
            long billPKID = 0;
            FreightBillDAO dao = new FreightBillDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                foreach (string pkid in pkids)
                {
                    if (!long.TryParse(pkid, out billPKID)) continue;
                    FreightBillEntity entity = dao.GetById(billPKID);
                    if (entity != null)
                    {
                        entity.AuditMan = userName;
                        entity.AuditDate = DateTime.Now;
                        entity.Audit_Lr = 1;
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

    }
}
