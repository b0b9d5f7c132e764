/*
 * Records a driver's return for a contract and then notifies customers. Add saves the return
 * record, marks the contract with state '003', and for each contract line writes a freight bill
 * event and adjusts the bill's CurrentEvent, all in one transaction on the shared NHHelper
 * session. After commit, it collects the bills whose message settings allow it and makes one
 * SendMsg call. Add and Delete log failures and return false instead of throwing, and Add always
 * closes the session.
 */
using System;
using System.Collections.Generic;
using Logistics.Model.TakeManage;
using Logistics.DAL;
using Logistics.DAL.TakeManage;
using Logistics.Utility;
using System.Data;
using log4net;
using Logistics.BusinessFacade.SpeechSMS;

namespace Logistics.BusinessFacade.TakeManage
{
    public class DriverReturnMgr
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DriverReturnMgr));

        public bool Add(DriverReturnInfoEntity drEntity, string userName)
        {
            PactDAO pactDAO = new PactDAO();
            DriverReturnInfoDAO drDAO = new DriverReturnInfoDAO();
            FreightBillEventDAO eventDAO = new FreightBillEventDAO();
            FreightBillDAO freightDAO = new FreightBillDAO();
            FreightBillDetailDAO freightDetailDAO = new FreightBillDetailDAO();
            IList<FreightBillEntity> freightBillList = new List<FreightBillEntity>();
            // These fields are cleaned before the try block, so an exception during cleaning
            // propagates to the caller instead of returning false.
            drEntity.RecordContent= CleanString.CleanInput(drEntity.RecordContent, 100);
            drEntity.Consignee= CleanString.CleanInput(drEntity.Consignee, 100);
            drEntity.PactBillCode= CleanString.CleanInput(drEntity.PactBillCode, 100);
            drEntity.DriverName= CleanString.CleanInput(drEntity.DriverName, 100);
            try
            {
                PactEntity pactEntity = pactDAO.GetById(drEntity.PactPKID);
                IList<PactDetailEntity> pactDetailList = pactDAO.FindPactDetail(drEntity.PactPKID);

                #region 添加自动返回及返回反馈账单事件
                NHHelper.Instance.BeginTransaction();
                drDAO.Save(drEntity);
                pactEntity.State = "003";//修改合同状态:已返回
                
                pactDAO.Update(pactEntity);
                FreightBillDetailEntity freightDetailEntity;
                FreightBillEntity freightEntity;

                foreach (PactDetailEntity pactDetailEntity in pactDetailList)
                {
                    // Each contract line points at a freight bill detail, and the detail's
                    // BillPKID gives the bill, so several lines may lead to the same bill.
                    freightDetailEntity = freightDetailDAO.GetById(pactDetailEntity.FreightBillDetailPKID);
                    freightEntity = freightDAO.GetById(freightDetailEntity.BillPKID);
                    FreightBillEventEntity eventEntity = new FreightBillEventEntity();
                    eventEntity.FreightBillPKID = freightDetailEntity.BillPKID;
                    
                    // Bills with TransferStyle '002' get event '005' and that CurrentEvent. Any
                    // other non-empty style leaves EventName unset and CurrentEvent unchanged, yet
                    // the event row is still saved with the bill key and date.
                    if (!StringHelper.IsNullOrEmpty(freightEntity.TransferStyle))
                    {
                        //中转账单分发回场及返回事件
                        if (freightEntity.TransferStyle == "002")
                        {
                            eventEntity.EventName = "005";
                            freightEntity.CurrentEvent = "005";
                        }

                    }
                    //普通账单自动返回事件
                    else
                    {
                        eventEntity.EventName = "004";
                        //当状态为操作2 操作3时不修改当前事件
                        if (freightEntity.CurrentEvent != "006" && freightEntity.CurrentEvent != "005")
                        {
                            freightEntity.CurrentEvent = "004";
                        }
                    }
                    eventEntity.EventDate = DateTime.Now;
                    eventDAO.Save(eventEntity);
                    freightDAO.Update(freightEntity);
                    // Contains relies on the entity's equality, so a bill reached through several
                    // lines is queued only once when the lookups return equal objects.
                    if (!freightBillList.Contains(freightEntity))
                        freightBillList.Add(freightEntity);
                }
                #endregion

                // Messaging runs after commit, so the return, contract and event changes stay
                // saved even if sending fails; such a failure still makes Add return false.
                NHHelper.Instance.CommitTransaction();
                //发送司机回单消息
                string freightBillPKIDs = "";
                FreightBillMsgSetMgr fbMsgSetMgr  = new FreightBillMsgSetMgr();
                foreach (FreightBillEntity freightBill in freightBillList)
                {
                    FreightBillMsgSetEntity mEntity = fbMsgSetMgr.GetByFreightBillPKId(freightBill.PKID);
                    // Bills whose InceptCustomer_Lr setting is 0 are skipped. The keys are joined
                    // with commas, so bills 7 and 9 give "7,9". If no bill qualifies, SendMsg is
                    // still called with an empty string.
                    if (mEntity.InceptCustomer_Lr == 0)
                        continue;
                    if (freightBillPKIDs == "")
                    {
                        freightBillPKIDs = freightBill.PKID + "";
                    }
                    else
                    {
                        freightBillPKIDs = freightBillPKIDs + "," + freightBill.PKID;
                    }
                }

               
                MsgHistoryMgr msgHistoryMgr = new MsgHistoryMgr();
                string msgResult = "";
                msgHistoryMgr.SendMsg(freightBillPKIDs, userName, "002", out msgResult);
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                return false;
            }
            finally
            {
                NHHelper.Instance.CloseSession();
            }
            return true;
        }
        public bool Delete(long PKID)
        {            
            DriverReturnInfoDAO dao = new DriverReturnInfoDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                DriverReturnInfoEntity entity = dao.GetById(PKID);
                // A missing record is not an error: the transaction commits with nothing deleted,
                // and the method returns true.
                if (entity!=null)
                    dao.Delete(entity);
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

        public System.Data.DataSet FindReturnInfo(string TruckName,string driverName, string returnBillID, DateTime beginDate,DateTime endDate)
        {
            driverName = CleanString.CleanInput(driverName, 100);
            // Blank filters become null after cleaning, and the Length check expects CleanInput to
            // return a string. TruckName is passed on without cleaning.
            driverName = (driverName.Length == 0 ? null : driverName);
            returnBillID = CleanString.CleanInput(returnBillID, 100);
            returnBillID = (returnBillID.Length == 0 ? null : returnBillID);                   

            DriverReturnInfoDAO dao = new DriverReturnInfoDAO();
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            return dao.FindReturnInfo(TruckName,driverName,returnBillID, beginDate, endDate);
            
        }


        public DriverReturnInfoEntity GetReturnInfo(long PKID)
        {
            DriverReturnInfoDAO dao = new DriverReturnInfoDAO();
            return dao.GetById(PKID);
        }

        /// <summary>
        /// This overload finds the return by contract key and city instead of by the record's own
        /// key.
        /// </summary>
        public DriverReturnInfoEntity GetReturnInfo(long pactPKID, long cityId)
        {
            DriverReturnInfoDAO dao = new DriverReturnInfoDAO();
            return dao.GetReturnInfo(pactPKID, cityId);
        }
    }
}
