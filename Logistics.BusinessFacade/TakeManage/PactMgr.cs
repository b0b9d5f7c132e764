/*
 * Handles 运输合同 records that load freight-bill goods onto a truck. Save writes the header.
 * AddCarryingGoods adds or adjusts one goods line, updates the freight-bill detail remainder and
 * writes a freight-bill event. SendCarryingGoods sets the contract to state 002 and stamps each of
 * its freight bills with event 002. Delete sets state 004 and adds the loaded pieces back to the
 * detail remainders. Each write runs in one transaction on the shared NHHelper.Instance and on
 * failure rolls back, logs and rethrows; the remaining methods clean their text filters and
 * forward queries to PactDAO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logistics.DAL;
using log4net;
using Logistics.Utility;
using Logistics.DAL.TakeManage;
using Logistics.Model;
using Logistics.Model.TakeManage;
using NHibernate;
using System.Data;
using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;

namespace Logistics.BusinessFacade.TakeManage
{
    public class PactMgr
    {
        public PactMgr()
        {
        }

        /// <summary>
        /// Logger used by every write path to record the exception before rethrowing.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(PactMgr));

        public IList<CityEntity> GetEndCityInPact(long PKID)
        {
            PactDAO pactDAO = new PactDAO();
            return pactDAO.GetEndCityInPact(PKID);
        }

        public PactFreightFeeSummaryVO GetPactPactFreightFeeSummaryVO(string pactIds, DataSet freightDetails)
        {
            PactDAO pactDAO = new PactDAO();
            long pactPKID = 0;
            // pactIds is a comma-separated list; only the pieces that parse as long are kept and
            // rejoined. For example, "12,abc,,34" gives "12,34", because "abc" and the empty piece
            // fail TryParse.
            string[] pactIDArray = pactIds.Split(',');
            string pactIDs="";
            foreach (string pactID in pactIDArray)
            {
                // pactPKID only receives the parse result; the original text of the piece, not the
                // parsed number, is what gets appended.
                if (long.TryParse(pactID, out pactPKID))
                {
                    if (pactIDs == "")
                    {
                        pactIDs = pactID;
                    }
                    else
                    {
                        pactIDs += "," + pactID;
                    }
                }
            }
            // If no piece parsed, an empty summary object is returned and the DAO is never
            // queried.
            if (StringHelper.IsNullOrEmpty(pactIDs))
            {
                return new PactFreightFeeSummaryVO();
            }

            return pactDAO.GetPactFreightFeeSummaryVO(pactIDs, freightDetails);
        }

        /// <summary>
        /// 返回某提货单的明细
        /// </summary>
        /// <param name="returnBillPKID">提货单PKID</param>
        /// <returns></returns>
        public DataSet FindReturnBillDetails(long returnBillPKID)
        {
            PactDAO pactDAO = new PactDAO();
            // The one-argument overload passes an empty state to FindPactDetails.
            return pactDAO.FindPactDetails(returnBillPKID,"");
        }
        
         /// <summary>
        /// 返回某文件的明细
        /// </summary>
        /// <param name="returnBillPKID">提货单PKID</param>
        /// <returns></returns>
        public DataSet FindReturnBillDetails(long returnBillPKID, string state)
        {
            PactDAO pactDAO = new PactDAO();
            return pactDAO.FindPactDetails(returnBillPKID, state);
        }

        /// <summary>
        /// 获取目的地
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public IList<CityEntity> GetEndCityInPact(long PKID,string SendMode,string state)
        {
            PactDAO pactDAO = new PactDAO();
            return pactDAO.GetEndCityInPact(PKID,SendMode,state);
        }

        /// <summary>
        /// 获取运输合同
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public PactEntity GetPact(long PKID)
        {
            PactDAO pactDAO = new PactDAO();
            return pactDAO.GetById(PKID);
        }

        /// <summary>
        /// 保存运输合同单
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>运输合同主键</returns>
        public long Save(PactEntity entity)
        {
            PactDAO pactDAO = new PactDAO();
            // SubscribeTime is always copied from GoTime, so whatever the caller put in
            // SubscribeTime is discarded.
            entity.SubscribeTime = entity.GoTime;

            //增加Sql注入处理
            entity.BillID = CleanString.CleanInput(entity.BillID, 100);
            // These fields are cleaned before the transaction starts, so they are rewritten on the
            // caller's entity even if the save fails.
            entity.DriverMobile = CleanString.CleanInput(entity.DriverMobile, 100);
            entity.Remark = CleanString.CleanInput(entity.Remark, 100);
            entity.State = CleanString.CleanInput(entity.State, 100);

            try
            {
                // These two values are set on every save, new or existing, so an update also puts
                // State back to 001 and IsBaoZhang back to 否, whatever they held before.
                entity.State = "001";
                entity.IsBaoZhang = "否";
                NHHelper.Instance.BeginTransaction();
                // PKID 0 inserts a new contract and any other value updates it; the PKID returned
                // below is read from the entity after the write.
                if (entity.PKID == 0)
                {
                    pactDAO.Save(entity);
                }
                else
                {
                    pactDAO.Update(entity);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
          
            return entity.PKID;
        }

        /// <summary>
        /// 删除一个运输合同
        /// </summary>
        /// <param name="PKID"></param>
        public void Delete(int PKID)
        {
            PactDAO pactDAO = new PactDAO();
            FreightBillDetailDAO freightBillDetailDAO = new FreightBillDetailDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                //逻辑强制删除
                PactEntity entity = pactDAO.GetById(PKID);
                // The contract row stays in place and only its State changes to 004. This happens
                // in the same transaction as the remainder restores below.
                entity.State = "004";
                pactDAO.Update(entity);

                //恢复明细页的到货数
                
                IList<PactDetailEntity> details = pactDAO.FindPactDetail(PKID);
                FreightBillDetailEntity detailEntity;
                foreach (PactDetailEntity detail in details)
                {
                    detailEntity=freightBillDetailDAO.GetById(detail.FreightBillDetailPKID);
                    // Each line's pieces go back to the freight-bill detail they came from; for
                    // example, a Remainder of 3 with a line of 5 pieces becomes 8. Because all of
                    // this is one transaction, a failure on any line also undoes the state change.
                    detailEntity.Remainder = detailEntity.Remainder + detail.PieceNum;
                    freightBillDetailDAO.Update(detailEntity);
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
        /// 增加运输合同中的一行
        /// </summary>
        /// <param name="pactDetailEntity">运输合同明细</param>
        /// <param name="pactPKID">运输合同主键</param>
        /// <param name="eventName">货运单事件</param>
        /// <param name="userName">用户名</param>
        /// <returns>true表示受到制约，不可以添加，false表示可以添加</returns>
        public bool AddCarryingGoods(PactDetailEntity pactDetailEntity, long pactPKID, string eventName,string userName)
        {
            PactDAO pactDAO = new PactDAO();
            PactDetailDAO pactDetailDAO = new PactDetailDAO();
            FreightBillDetailDAO freightBillDetailDAO = new FreightBillDetailDAO();

            //增加Sql注入处理
            pactDetailEntity.PriceMode = CleanString.CleanInput(pactDetailEntity.PriceMode, 100);
            pactDetailEntity.CalculateStandard = CleanString.CleanInput(pactDetailEntity.CalculateStandard, 100);

            bool receiptPieceOverFlag = false;
            try
            {
                NHHelper.Instance.BeginTransaction();

                // The freight-bill detail is loaded first because its BillPKID is needed later for
                // the event and for the CurrentEvent update.
                FreightBillDetailEntity data = freightBillDetailDAO.GetById(pactDetailEntity.FreightBillDetailPKID);

                // An existing line is matched by freight-bill detail and ReturnReceiptPKID, so
                // repeated adds for the same goods accumulate in one row instead of creating
                // duplicates.
                PactDetailEntity detail = pactDetailDAO.GetPactDetailEntity(pactDetailEntity.FreightBillDetailPKID, pactDetailEntity.ReturnReceiptPKID);
                if (detail == null)
                {
                    pactDetailDAO.Save(pactDetailEntity);
                }
                else
                {
                    //更新件数
                    detail.PieceNum = pactDetailEntity.PieceNum + detail.PieceNum;
                    // PieceNum is added to the stored count, so a negative count removes pieces.
                    // For example, an existing 5 plus an incoming -5 gives 0 and the row is
                    // deleted, while an incoming 3 gives 8 and the row is updated.
                    if (detail.PieceNum == 0)
                    {
                        pactDetailDAO.Delete(detail);
                    }
                    else
                    {
                        pactDetailDAO.Update(detail);
                    }
                }
                //更新货运单货物余数
                freightBillDetailDAO.ModifyRemainder(pactDetailEntity.FreightBillDetailPKID);


                // The contract's freight-bill relation is written for pactPKID after the remainder
                // recalculation. It shares the transaction with the line change, so they commit or
                // roll back together.
                pactDAO.InsertPactFreightBillRelate(pactPKID);




                //写货运单事件明细
                PactVO vo = pactDAO.GetPactVOById(pactPKID);
                // An event row is written on every call, whatever eventName is. Its remark joins
                // the contract's BillID, DriverName and TruckName from the PactVO loaded just
                // above.
                FreightBillEventEntity billEvent = new FreightBillEventEntity();
                billEvent.FreightBillPKID = pactDetailEntity == null ? 0 : data.BillPKID;
                billEvent.EventName = eventName;
                billEvent.Remark = "运输合同编号:" + vo.BillID + "|司机:" + vo.DriverName + "|车号:" + vo.TruckName;
                billEvent.EventDate = System.DateTime.Now;
                new FreightBillEventDAO().Save(billEvent);


                // Only event 002 also moves the freight bill's CurrentEvent to 002; other event
                // names leave the bill itself unchanged.
                if (!StringHelper.IsNullOrEmpty(eventName) && eventName == "002")
                {
                    FreightBillDAO freightBillDAO = new FreightBillDAO();
                    FreightBillEntity billEntity = freightBillDAO.GetById(data.BillPKID);
                    billEntity.CurrentEvent = "002";
                    freightBillDAO.Update(billEntity);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            return receiptPieceOverFlag;
        }

        /// <summary>
        /// 返回运输合同的所有明细
        /// </summary>
        /// <param name="BillPKID">贷运合同主键</param>
        /// <returns></returns>
        public IList<PactDetailEntity> FindPactDetails(int BillPKID)
        {
            PactDAO pactDAO = new PactDAO();
            return pactDAO.FindPactDetail(BillPKID);
        }

        /// <summary>
        /// 返回运输合同
        /// </summary>
        /// <param name="driverName">司机姓名</param>
        /// <param name="returnBillID">货运单ID</param>
        /// <param name="state">运输合同状态</param>
        /// <param name="bigDepartmentID">营业部门主键</param>
        /// <returns></returns>
        public DataSet FindPact(string driverName, string returnBillID, string state, string bigDepartmentID)
        {
            PactDAO pactDAO = new PactDAO();
            returnBillID = CleanString.CleanInput(returnBillID, 100);
            // The cleaned result is read for Length, and an empty value is replaced by null before
            // reaching FindPact; bigDepartmentID is forwarded as given.
            returnBillID = returnBillID.Length == 0 ? null : returnBillID;
            driverName = CleanString.CleanInput(driverName, 100);
            driverName = driverName.Length == 0 ? null : driverName;
            state = CleanString.CleanInput(state, 100);
            state = state.Length == 0 ? null : state;
            return pactDAO.FindPact(driverName, returnBillID, state, bigDepartmentID);
        }

        /// <summary>
        /// 返回运输合同
        /// </summary>
        /// <param name="driverName">司机姓名</param>
        /// <param name="returnBillID">货运单ID</param>
        /// <param name="state">运输合同状态</param>
        /// <param name="bigDepartmentID">营业部门主键</param>
        /// <returns></returns>
        public DataSet FindPact(string driverName, string returnBillID, string state, DateTime beginDate, DateTime endDate, string bigDepartmentID, string truckName)
        {
            // Forwards to the nine-argument overload with empty BillID and InceptCustomer.
            return FindPact(driverName, returnBillID, state, beginDate, endDate, bigDepartmentID, truckName, "","");
        }
        /// <summary>
        /// 返回运输合同
        /// </summary>
        /// <param name="driverName">司机姓名</param>
        /// <param name="returnBillID">货运单ID</param>
        /// <param name="state">运输合同状态</param>
        /// <param name="bigDepartmentID">营业部门主键</param>
        /// <returns></returns>
        public DataSet FindPact(string driverName, string returnBillID, string state, DateTime beginDate, DateTime endDate, string bigDepartmentID, string truckName,string BillID,string InceptCustomer)
        {
            PactDAO pactDAO = new PactDAO();
            returnBillID = CleanString.CleanInput(returnBillID, 100);
            returnBillID = returnBillID.Length == 0 ? null : returnBillID;
            driverName = CleanString.CleanInput(driverName, 100);
            driverName = driverName.Length == 0 ? null : driverName;
            // truckName is cleaned but, unlike driverName, returnBillID and state, an empty value
            // stays empty rather than becoming null. BillID and InceptCustomer are passed on as
            // given.
            truckName = CleanString.CleanInput(truckName, 100);
            state = CleanString.CleanInput(state, 100);
            state = state.Length == 0 ? null : state;
            // Both bounds are adjusted copies, passed through GetMinTime and GetMaxTime before the
            // search.
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            return pactDAO.FindPact(driverName, returnBillID, state, beginDate, endDate, bigDepartmentID, truckName, BillID, InceptCustomer);
        }

        public DataSet FindPactPreMoney(DateTime beginDate, DateTime endDate)
        {
            PactDAO dao = new PactDAO();
            // The dates go to the DAO as given, without the GetMinTime/GetMaxTime adjustment the
            // other searches apply.
            return dao.FindPactPreMoney(beginDate, endDate);
        }

        /// <summary>
        /// 检查运输合同是否已经存在
        /// </summary>
        /// <param name="billID">运输合同ID</param>
        /// <returns></returns>
        public bool CheckExistBill(string billID)
        {
            PactDAO dao = new PactDAO();
            return dao.CheckExistBill(billID);
        }

        /// <summary>
        /// 通过提货单查询运输合同
        /// </summary>
        /// <param name="returnBillID">提货单ID</param>
        /// <returns></returns>
        public PactEntity GetPact(string returnBillID)
        {
            try {
                PactDAO dao = new PactDAO();
                returnBillID = CleanString.CleanInput(returnBillID, 100);
                return dao.GetPact(returnBillID);
            }
            finally {
                // The session on NHHelper.Instance is closed in finally, both after a successful
                // return and when the lookup throws. A caller therefore gets the contract back
                // with the session already closed.
                NHHelper.Instance.CloseSession();
            }
        }

        /// <summary>
        /// 寻找可配载的货物
        /// </summary>
        /// <param name="SectionStart">区间起始地</param>
        /// <param name="Terminus">区间目的地</param>
        /// <param name="freightOrderNO">货运单ID</param>
        /// <param name="TruckID">车牌</param>
        /// <param name="beginDate">受理日期起始日期</param>
        /// <param name="endDate">受理日期截止日期</param>
        /// <returns></returns>
        public DataSet FindUnboundGoods(string SectionStart, string Terminus, string freightOrderNO, string TruckID, DateTime beginDate, DateTime endDate)
        {
            // Forwards with an empty linetypeId; the dates are adjusted in the seven-argument
            // overload.
            return FindUnboundGoods("", SectionStart, Terminus, freightOrderNO, TruckID, beginDate, endDate);
        }
        /// <summary>
        /// 寻找可配载的货物
        /// </summary>
        /// <param name="SectionStart">区间起始地</param>
        /// <param name="Terminus">区间目的地</param>
        /// <param name="freightOrderNO">货运单ID</param>
        /// <param name="TruckID">车牌</param>
        /// <param name="beginDate">受理日期起始日期</param>
        /// <param name="endDate">受理日期截止日期</param>
        /// <returns></returns>
        public DataSet FindUnboundGoods(string linetypeId,string SectionStart, string Terminus, string freightOrderNO, string TruckID, DateTime beginDate, DateTime endDate)
        {
            // Only the dates are adjusted here; linetypeId and the text filters go to the DAO as
            // given.
            PactDAO dao = new PactDAO();
            beginDate = DateTimeHelper.GetMinTime(beginDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);

            return dao.FindUnboundGoods(linetypeId,SectionStart, Terminus, freightOrderNO, TruckID, beginDate, endDate);
        }

        /// <summary>
        /// 查询运输合同是否存在
        /// </summary>
        /// <param name="ReturnReceiptBillID">提货单号</param>
        /// <param name="FreightBillID">货运单号</param>
        public bool ExistPact(string ReturnReceiptBillID, string FreightBillID)
        {
            PactDAO dao = new PactDAO();

            ReturnReceiptBillID = CleanString.CleanInput(ReturnReceiptBillID, 100);
            FreightBillID = CleanString.CleanInput(FreightBillID, 100);

            // Both numbers are cleaned with 100 and then checked through the DAO's
            // ExistFreightBill.
            return dao.ExistFreightBill(ReturnReceiptBillID, FreightBillID);
        }

        /// <summary>
        /// 合同发车
        /// </summary>
        /// <param name="PKID">合同主键</param>
        public void SendCarryingGoods(long PKID)
        {
            PactDAO pactDAO = new PactDAO();
            // Everything needed is read up front, outside the transaction: the detail rows, the
            // contract, its driver (by DriverID) and its truck (by TruckID).
            DataSet Details = pactDAO.FindPactDetails(PKID, "");
            PactEntity entity = pactDAO.GetById(PKID);
            EmployeeEntity employee = new EmployeeDAO().GetById(entity.DriverID);
            TruckEntity truck = new TruckDAO().GetById(entity.TruckID);
            // State is changed before CloseSession; the entity is written back only by the Update
            // after the loop, inside the new transaction.
            entity.State = "002";
            try
            {
                //必须关闭Session，否则NHibernate会更新运输合同的来源
                NHHelper.Instance.CloseSession();

                NHHelper.Instance.BeginTransaction();
                bool flag = true;
                // ExcludeIDs holds the freight-bill keys already handled, so a bill with several
                // lines in this contract gets one event and one CurrentEvent update. For example,
                // rows for bills 7, 7 and 9 produce events for 7 and 9 only.
                List<string> ExcludeIDs = new List<string>();
                // One FreightBillEventDAO is reused for every event, while a FreightBillDAO is
                // created for each handled row.
                FreightBillEventDAO Event = new FreightBillEventDAO();
                foreach (DataRow Detail in Details.Tables[0].Rows)
                {
                    if (ExcludeIDs.Contains(Detail["货运单PKID"].ToString()))
                    {
                        flag = false;
                    }
                    // flag is reset to true after each row, so it only marks whether the current
                    // row's bill has already been seen.
                    if (flag)
                    {
                        // The remark is the truck number, driver name and contract BillID joined
                        // by |, and it is the same for every bill of this contract.
                        string remark = truck.TruckNo + "|" + employee.Name + "|" + entity.BillID;
                        ExcludeIDs.Add(Convert.ToString(Detail["货运单PKID"]));
                        FreightBillEventEntity freightBillEvent = new FreightBillEventEntity();
                        freightBillEvent.FreightBillPKID = Convert.ToInt32(Detail["货运单PKID"]);
                        freightBillEvent.EventName = "002";
                        freightBillEvent.Remark = remark;
                        freightBillEvent.EventDate = System.DateTime.Now;
                        Event.Save(freightBillEvent);
                        FreightBillDAO helper = new FreightBillDAO();
                        FreightBillEntity bill = helper.GetById(Convert.ToInt64(Detail["货运单PKID"]));
                        bill.CurrentEvent = "002";
                        new FreightBillDAO().Update(bill);
                    }
                    flag = true;
                }

                // The contract read before the session close is written here in the new
                // transaction, so the state change and every bill's event commit or roll back
                // together.
                pactDAO.Update(entity);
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
        /// 合同可用线路类型
        /// </summary>
        /// <param name="pactPKID">合同主键</param>
        public IList<LineTypeEntity> GetLineTypesInPact(int pactPKID)
        {
            PactDAO pactDAO = new PactDAO();
            return pactDAO.GetLineTypesInPact(pactPKID);           
        }
    }
}
