/*
 * Serves the driver account screens. It finds transport pacts for a driver account; reads an
 * account's main record, fee details, pact links and salary deductions; and saves or deletes them.
 * SaveDriverBaoZhang is the main write path. Inside one NHHelper transaction it stores the main
 * record, rebuilds its pact links from a comma-separated ID string and flags each linked pact. It
 * then inserts or updates the fee detail and salary rows, all keyed to the main record's Id.
 * Writes roll back, log and rethrow on any exception; reads call their DAO directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Logistics.DAL;
using Logistics.DAL.Drivers;
using Logistics.DAL.TakeManage;
using Logistics.Model.Drivers;
using Logistics.Model.TakeManage;
using Logistics.Utility;
using log4net;

namespace Logistics.BusinessFacade.Drivers
{
    public class DriverAccountMgr
    {
        ILog log = LogManager.GetLogger(typeof(DriverAccountMgr));

        /// <summary>
        /// 取得某些运输合同的所有订单的司机的运费总和
        /// </summary>
        /// <param name="pactIds"></param>
        /// <returns></returns>
        public decimal GetSiJiShouXianSum(string pactIds)
        {
            // The sum comes from CustomerPickUpDAO for the pact ID string exactly as given; the
            // string is not cleaned here.
            CustomerPickUpDAO dao = new CustomerPickUpDAO();
            return dao.GetSiJiShouXianSum(pactIds);
        }

        /// <summary>
        /// 查找司机账户录入订单时需要的合同
        /// </summary>
        /// <param name="startDate">合同开始日期</param>
        /// <param name="endDate">合同结束日期</param>
        /// <param name="driverName">司机姓名</param>
        /// <param name="pactNo">合同编号</param>
        /// <param name="isBelongCom">是否属于本公司</param>
        /// <returns></returns>
        public IList<PactVO> FindForBaoZhang(DateTime startDate,
                                DateTime endDate, string driverName, string pactNo
                                , string isBelongCom, string hasBaoZhang)
        {
            PactDAO dao = new PactDAO();
            // Dates go through DateTimeHelper, and the driver name and pact number are cleaned
            // with a limit of 100; the belongs-to-company and has-account flags pass through
            // unchanged.
            startDate = DateTimeHelper.GetMinTime(startDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            driverName = CleanString.CleanInput(driverName, 100);
            pactNo = CleanString.CleanInput(pactNo, 100);

            IList<PactVO> list = new List<PactVO>();
            try
            {
                // Exceptions from the DAO are logged and rethrown unchanged.
                list = dao.FindForDriverAccount(startDate, endDate, driverName, pactNo, isBelongCom, hasBaoZhang);
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }
            return list;
        }

        /// <summary>
        /// 删除账单
        /// </summary>
        /// <param name="PKID">主键号</param>
        public void Delete(long PKID)
        {
            DriverAccountDAO dao = new DriverAccountDAO();
            // Only the Id is set on a new entity before it is passed to the DAO's Delete; unlike
            // the other deletes here, the record is not loaded or checked for existence first.
            DriverAccountEntity data = new DriverAccountEntity();
            data.Id = PKID;
            try
            {
                NHHelper.Instance.BeginTransaction();
                dao.Delete(data);
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        #region 数据注入防止
        /// <summary>
        /// 数据注入防止
        /// </summary>
        /// <param name="data">Entity</param>
        private void SqlInjection(DriverAccountEntity data)
        {
            // Only Operater and Remark are cleaned, each with a limit of 100; SaveDriverBaoZhang
            // calls this before writing the main record.
            data.Operater = CleanString.CleanInput(data.Operater, 100);
            data.Remark = CleanString.CleanInput(data.Remark, 100);
        }
        #endregion 数据注入防止


        #region 查看删除明细

        /// <summary>
        /// 查看历史记录
        /// </summary>
        /// <param name="start">发生的开始时间</param>
        /// <param name="end">发生的结束时间</param>
        /// <param name="driverName">司机姓名</param>
        /// <param name="truckNO">车牌号</param>
        /// <returns>历史记录dataset</returns>
        public DataSet FindDriverAccountHistory(DateTime start, DateTime end, string pactNO, string driverName, string truckNO)
        {
            DriverAccountDAO dao = new DriverAccountDAO();
            start = DateTimeHelper.GetMinTime(start);
            end = DateTimeHelper.GetMaxTime(end);
            // The limits differ per field: 25 for the pact number, 20 for the driver name and the
            // truck number.
            pactNO = CleanString.CleanInput(pactNO, 25);
            driverName = CleanString.CleanInput(driverName, 20);
            truckNO = CleanString.CleanInput(truckNO, 20);
            return dao.FindDriverAccountHistory(start, end, pactNO, driverName, truckNO);
        }
        #endregion 查看删除明细
        #region 司机账户的相应操作
        /// <summary>
        /// 根据pkid查找司机账户的主表信息
        /// </summary>
        /// <param name="pkid">主键</param>
        /// <returns>主表实体</returns>
        public DriverAccountEntity FindById(long pkid)
        {
            DriverAccountDAO dao = new DriverAccountDAO();
            return dao.GetById(pkid);
        }
        /// <summary>
        /// 根据主表ID查找相应的表的明细
        /// </summary>
        /// <param name="mainPKID">主表的PKID</param>
        public IList<DriverAccountDetailEntity> FindDriverDetailFee(long mainPKID)
        {
            DriverAccountDetailDAO dao = new DriverAccountDetailDAO();
            return dao.FindDriverFeeDetail(mainPKID);
        }
        /// <summary>
        /// 根据主表的PKID查找包装合同表
        /// </summary>
        /// <param name="mainPKID">主表的pkid</param>
        /// <returns>包装表i</returns>
        public IList<DriverAccountPactEntity> FindDriverAccountPact(long mainPKID)
        {
            DriverAccountPactDAO dao = new DriverAccountPactDAO();
            return dao.GetByMainPKID(mainPKID);
        }

        /// <summary>
        /// 根据主表的PKID查找相应的运输合同信息
        /// </summary>
        /// <param name="mainPKID"></param>
        /// <returns></returns>
        public IList<PactVO> FindDriverAccountPactVO(long mainPKID)
        {
            DriverAccountPactDAO dao = new DriverAccountPactDAO();
            // Returns pact view objects for the main record, while FindDriverAccountPact returns
            // the link entities themselves.
            return dao.GetPactVOByMainPKID(mainPKID);
        }

        /// <summary>
        /// 保存司机账户的相关信息
        /// </summary>
        /// <param name="data">司机账户主表实体</param>
        /// <param name="list">司机账户明细</param>
        /// <param name="salaryList">工资扣除清单</param>
        /// <param name="pactIds">合同的主键组成的字符串</param>
        public void SaveDriverBaoZhang(DriverAccountEntity data, ArrayList list, ArrayList salaryList, string pactIds)
        {
            DriverAccountDAO dao = new DriverAccountDAO();
            DriverAccountDetailDAO driverAccountDetailDAO = new DriverAccountDetailDAO();
            DriverAccountPactDAO driverAccountPactDAO = new DriverAccountPactDAO();
            PactDAO pactDao = new PactDAO();
            try
            {
                long pactId = 0;
                NHHelper.Instance.BeginTransaction();

                // The main record's text fields are cleaned before it is written.
                SqlInjection(data);

                // A null pactIds is treated as empty; Split then yields one empty element, which
                // the loop below skips. For example, "12,,x,15" gives links to pacts 12 and 15
                // only, while "12,12" saves two links to pact 12.
                string[] ids = (pactIds ?? "").Split(',');
                bool isNew = (data.Id == 0);

                NHHelper.Instance.BeginTransaction();
                // Id 0 means a new driver account. The pact links, details and salary rows below
                // take their MainPKID from data.Id after this save or update.
                if (isNew)
                {
                    dao.Save(data);
                }
                else
                {
                    dao.Update(data);
                }
                //删合同表
                IList<DriverAccountPactEntity> pactTableList = driverAccountPactDAO.GetByMainPKID(data.Id);
                // Every existing pact link for this account is deleted first, so the ID string
                // replaces the previous set of links instead of adding to it.
                foreach (DriverAccountPactEntity p in pactTableList)
                {
                    driverAccountPactDAO.Delete(p);
                }
                foreach (string s in ids)
                {
                    if (StringHelper.IsNullOrEmpty(s))
                    {
                        continue;
                    }
                    // Elements that are not valid longs are skipped instead of failing the save.
                    if (!long.TryParse(s, out pactId))
                    {
                        continue;
                    }
                    DriverAccountPactEntity entity = new DriverAccountPactEntity();
                    entity.MainPKID = data.Id;
                    entity.PactID = Convert.ToInt64(s);
                    driverAccountPactDAO.Save(entity);
                    //更改到合同中的相应的是不是包装的信息为是。
                    PactEntity pactEntity = pactDao.GetById(Convert.ToInt64(s));
                    // Each linked pact is set to "是" in its IsBaoZhang field. This loop only sets
                    // the flag; pacts whose links were deleted above are not touched.
                    pactEntity.IsBaoZhang = "是";
                    pactDao.Update(pactEntity);
                }
                // foreach casts each ArrayList element to DriverAccountDetailEntity, so an element
                // of another type throws and rolls back the whole save. Details with Id 0 are
                // inserted and the rest updated. Stored details missing from the list are left in
                // place.
                foreach (DriverAccountDetailEntity item in list)
                {
                    item.MainPKID = data.Id;
                    if (item.Id == 0)
                    {
                        driverAccountDetailDAO.Save(item);
                    }
                    else
                    {
                        driverAccountDetailDAO.Update(item);
                    }
                }
                DriverAccountSalaryDAO driverAccountSalaryDao = new DriverAccountSalaryDAO();
                // Salary deductions follow the same rule as the details: each one is tied to the
                // main record, inserted when its Id is 0 and updated otherwise.
                foreach (DriverAccountSalaryEntity item in salaryList)
                {
                    item.MainPKID = data.Id;
                    if (item.Id == 0)
                    {
                        driverAccountSalaryDao.Save(item);
                    }
                    else
                    {
                        driverAccountSalaryDao.Update(item);
                    }
                }
                // One commit covers the main record, pact links, pact flags, details and salary
                // rows, so a failure in any of them rolls back all of them.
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
        /// 查找司机账户的工资扣除清单
        /// </summary>
        /// <param name="mainPKID">对账单据PKID</param>
        /// <returns>工资扣除清单</returns>
        public IList<DriverAccountSalaryEntity> FindDrvierSalary(long mainPKID)
        {
            DriverAccountSalaryDAO dao = new DriverAccountSalaryDAO();
            return dao.FindByMainPKID(mainPKID);
        }


        /// <summary>
        /// 删除司机账户的工资扣除清单
        /// </summary>
        /// <param name="PKID"></param>
        public void DeleteSalaryEntity(long PKID)
        {
            DriverAccountSalaryDAO dao = new DriverAccountSalaryDAO();
            DriverAccountSalaryEntity entity = new DriverAccountSalaryEntity();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // The salary row is loaded first and deleted only if found; an unknown PKID
                // commits with no change.
                entity = dao.GetById(PKID);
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
        #endregion 司机账户的相应操作

    }
}
