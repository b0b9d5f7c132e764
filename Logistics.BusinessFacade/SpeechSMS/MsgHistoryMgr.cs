/*
 * Sends freight bill SMS messages through the ImApiDotNet APIClient and keeps their history and
 * delivery reports. SendMsg checks the EnableMsg setting and initialises the client from
 * LogisticsConfiguration. For each freight bill id it then sends one message and saves a history
 * row in its own transaction. Afterwards it fetches delivery reports, saves them in one further
 * transaction and releases the client in finally. The Find overloads clean their text arguments
 * before querying MsgHistoryDAO.
 */
using System;
using System.Collections.Generic;
using Logistics.Model;
using Logistics.DAL;
using System.Data;
using Logistics.SystemFramework;
using log4net;
using ImApiDotNet;
using Logistics.Model.SpeechSMS;
using Logistics.DAL.SpeechSMS;
using Logistics.DAL.TakeManage;

namespace Logistics.BusinessFacade.SpeechSMS
{
    /// <summary>
    /// 短信费历史Mgr。
    /// </summary>
    public class MsgHistoryMgr
    {

        private ILog log = LogManager.GetLogger(typeof(MsgHistoryMgr));

        public MsgHistoryMgr()
        {
        }

        public DataSet Find(string freightBillCode, string mobilePhone, string type,
            DateTime begin, DateTime end, string rptCode)
        {
            // The three text filters are cleaned with a limit of 100, and the dates go through
            // DateTimeHelper; rptCode is passed unchanged.
            mobilePhone = CleanString.CleanInput(mobilePhone, 100);
            freightBillCode = CleanString.CleanInput(freightBillCode, 100);
            type = CleanString.CleanInput(type, 100);
            begin = Utility.DateTimeHelper.GetMinTime(begin);
            end = Utility.DateTimeHelper.GetMaxTime(end);
            MsgHistoryDAO dao = new MsgHistoryDAO();
            return dao.Find(freightBillCode, mobilePhone, type,
            begin, end, rptCode);
        }

        /// <summary>
        /// tip carries a message for the user. A true result means the loop and the report saving
        /// finished, not that every message was delivered, since each send result is only stored in
        /// MasResult.
        /// </summary>
        public bool SendMsg(string freightBillIds, string userName, string msgType, out string tip)
        {
            if (!LogisticsConfiguration.EnableMsg)
            {
                tip = "没有启用短信功能!";
                return false;
            }

            APIClient api = null;
            try
            {
                MsgHistoryDAO msgHistoryDao = new MsgHistoryDAO();
                FreightBillDAO freightBillDao = new FreightBillDAO();
                FreightBillDetailDAO freightBillDetailDao = new FreightBillDetailDAO();

                api = new APIClient();
                // Only a return value of 0 is treated as success; any other code sets the tip and
                // returns false, and the finally still releases the client.
                int result = api.init(LogisticsConfiguration.MsgIp, LogisticsConfiguration.MsgUserName,
                        LogisticsConfiguration.MsgPassword, LogisticsConfiguration.MsgAPICode, LogisticsConfiguration.MsgDatabase);
                
                //这里要先验证message是否初始化成功
                if (result != 0)
                {
                    tip = "发送失败!无法初始化移动信息机!";
                    return false;
                }

                // Ids arrive as a comma-separated list, and entries that do not parse or that
                // parse to 0 are skipped. For example, "12,,x,0,15" processes only 12 and 15.
                string[] ids = freightBillIds.Split(new char[] { ',' });
                long freightBillPkId = 0;
                foreach (string freightBillId in ids)
                {
                    if (!long.TryParse(freightBillId, out freightBillPkId))
                    {
                        continue;
                    }

                    if (freightBillPkId == 0)
                    {
                        continue;
                    }

                    // Each bill gets its own transaction, so a failure on a later bill rolls back
                    // only that bill and leaves earlier histories committed.
                    NHHelper.Instance.BeginTransaction();
                    IList<Logistics.Model.TakeManage.FreightBillDetailEntity> details = freightBillDetailDao.GetFreightBillDetails(freightBillPkId);

                    Logistics.Model.TakeManage.FreightBillEntity freightBill = freightBillDao.GetById(freightBillPkId);
                    //根据短信的内容类型，选择哪个是收货人
                    MsgHistoryEntity msgHistory = new MsgHistoryEntity();
                    // msgType "001" sends to the consigning customer's mobile and "002" to the
                    // incept customer's; a bill whose chosen number fails IsValidMobile is
                    // skipped.
                    if (msgType == "001")
                    {
                        if (!Utility.StringHelper.IsValidMobile(freightBill.ConsignMobile))
                        {
                            continue;
                        }

                        msgHistory.InceptPerson = freightBill.ConsignCustomerName;
                        msgHistory.MobilePhone = freightBill.ConsignMobile;
                    }
                    else if (msgType == "002")
                    {
                        if (!Utility.StringHelper.IsValidMobile(freightBill.InceptCustomerMobile))
                        {
                            continue;
                        }
                        msgHistory.InceptPerson = freightBill.InceptCustomerName;
                        msgHistory.MobilePhone = freightBill.InceptCustomerMobile;
                    }

                    
                    // Content comes from the DAO for this bill and type; the history's SMID is set
                    // to the freight bill PKID, the same value handed to sendSM.
                    msgHistory.Content = msgHistoryDao.GetMsgContent(freightBillPkId, msgType);
                    msgHistory.FreightBillPKID = freightBillPkId;
                    msgHistory.Operator = userName;
                    msgHistory.SendTime = DateTime.Now;
                    msgHistory.Type = msgType;
                    msgHistory.SMID = freightBillPkId;
                    int sendResult = api.sendSM(
                                msgHistory.MobilePhone,
                                msgHistory.Content,
                                msgHistory.FreightBillPKID);
                    // The client's return code is stored as it comes; a non-zero value does not
                    // stop the loop or change the method's result.
                    msgHistory.MasResult = sendResult;

                    //保存成功
                    msgHistoryDao.Save(msgHistory);
                    

                    //发送短信，保存        
                    NHHelper.Instance.CommitTransaction();

                }

                // Delivery reports are pulled once, after all sends, and saved together in one
                // transaction.
                RPTItem[] rptItems = api.receiveRPT();
                //保存
                NHHelper.Instance.BeginTransaction();
                DateTime rptTime;
                foreach (RPTItem rptItem in rptItems)
                {
                    MsgRptItemEntity item = new MsgRptItemEntity();
                    item.Code = rptItem.getCode();
                    item.Mobile = rptItem.getMobile();
                    item.Desc = rptItem.getDesc();
                    item.SMID = rptItem.getSmID();
                    // A report time that does not parse is replaced by the current time.
                    item.Time = DateTime.TryParse(rptItem.getRptTime(), out rptTime) ? rptTime : DateTime.Now;

                    MsgRptDAO dao = new MsgRptDAO();
                    dao.Save(item);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            finally
            {
                // Release errors are logged and swallowed, so they neither replace an exception
                // already thrown nor change the returned result.
                if (null != api)
                {
                    try
                    {
                        api.release();
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                }
            }
            
            tip = "";
            return true;
        }

        public DataSet Find(long freightBillPKID, string msgType)
        {
            // msgType is cleaned with a limit of 100; the freight bill key is passed as is.
            msgType = CleanString.CleanInput(msgType, 100);
            MsgHistoryDAO dao = new MsgHistoryDAO();
            return dao.Find(freightBillPKID, msgType);
        }
    }
}
