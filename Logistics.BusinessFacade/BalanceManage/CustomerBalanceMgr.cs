/*
 * Manages customer balance statements and their detail lines. Save writes the header and then each
 * detail in one NHHelper transaction. Each new detail also records an event on its freight bill
 * and marks that bill balanced, so the header, details, events and bill flags are committed or
 * rolled back together. The read methods pass cleaned or adjusted arguments to CustomerBalanceDAO.
 * GetPrintData blanks repeated amount columns, so each statement's totals appear once in a printed
 * list.
 */
using System;
using System.Data;
using Logistics.Model;
using Logistics.Model.BalanceManage;
using Logistics.DAL.BalanceManage;
using Logistics.DAL;
using log4net;
using System.Collections;
using Logistics.DAL.TakeManage;
using Logistics.Model.TakeManage;
using System.Collections.Generic;

namespace Logistics.BusinessFacade.BalanceManage
{
	///<summary>
	///客户支付管理类
	///</summary>
	public class CustomerBalanceMgr
	{
        private ILog log = LogManager.GetLogger(typeof(CustomerBalanceMgr));

		public CustomerBalanceMgr()
		{

		}

        /// <summary>
        /// 根据ＩＤ获得对帐明细
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public Logistics.Model.BalanceManage.CustomerBalanceEntity GetByPKID(long PKID)
        {
            CustomerBalanceDAO customerBalanceDAO = new CustomerBalanceDAO();

            return customerBalanceDAO.GetById(PKID);
        }

        /// <summary>
        /// 根据对帐单ID获得详细
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public IList<Logistics.Model.BalanceManage.CustomerBalanceDetailEntity> GetDetailsByMainID(long PKID)
        {
            CustomerBalanceDetailDAO detailDAO = new CustomerBalanceDetailDAO();
            return detailDAO.GetByMainID(PKID);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="detailEntities"></param>
        public void Save(Logistics.Model.BalanceManage.CustomerBalanceEntity entity, ArrayList detailEntities)
        {
            try
            {
                // Remark is cleaned before the transaction starts; detail entities are handled one
                // by one inside the loop.
                SqlInjection(entity);
                CustomerBalanceDAO dao = new CustomerBalanceDAO();
                CustomerBalanceDetailDAO detailDAO = new CustomerBalanceDetailDAO();
                FreightBillEventDAO eventDao = new FreightBillEventDAO();
                FreightBillDAO freightBillDao = new FreightBillDAO();
                NHHelper.Instance.BeginTransaction();

                //保存新增
                if (entity.Id == 0)
                {
                    // The header is written before the loop because each detail copies entity.Id
                    // into CB_PKID.
                    dao.Save(entity);
                }
                else //保存修改
                {
                    dao.Update(entity);
                }

                // The list is an untyped ArrayList and each element is cast with as, so an element
                // of another type becomes null; the assignment to CB_PKID then throws and the
                // whole save is rolled back.
                foreach (object obj in detailEntities)
                {
                    Logistics.Model.BalanceManage.CustomerBalanceDetailEntity subEntity = obj as Logistics.Model.BalanceManage.CustomerBalanceDetailEntity;
                    SqlInjectionDetail(subEntity);
                    subEntity.CB_PKID = entity.Id;

                    //保存新增
                    if (subEntity.Id == 0)
                    {
                        Logistics.Model.TakeManage.FreightBillEventEntity eventEntity = new Logistics.Model.TakeManage.FreightBillEventEntity();
                       
                        // The event carries the fixed event code "012", the current time and the
                        // detail's freight bill key.
                        eventEntity.EventName = "012";
                        eventEntity.EventDate = DateTime.Now;
                        eventEntity.FreightBillPKID = subEntity.FreightBillPKID;
                        eventDao.Save(eventEntity);

                        //更换运单状态
                        Logistics.Model.TakeManage.FreightBillEntity freightBillEntity = freightBillDao.GetById(subEntity.FreightBillPKID);
                        // The bill's IfBalanced flag is set and the bill updated before the detail
                        // itself is saved, all inside the same transaction.
                        freightBillEntity.IfBalanced = "结帐";
                        freightBillDao.Update(freightBillEntity);
                        
                        detailDAO.Save(subEntity);
                    }
                    else //保存修改
                    {
                        detailDAO.Update(subEntity);
                    }
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                // A failure at any step, whether on the header, a detail, an event or a freight
                // bill, undoes every write of this Save.
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// 清洁数据明细输入参数
        /// </summary>
        /// <param name="detailEntity"></param>
        private void SqlInjectionDetail(Logistics.Model.BalanceManage.CustomerBalanceDetailEntity detailEntity)
        {

        }


        /// <summary>
        /// 清洁输入参数
        /// </summary>
        /// <param name="entity"></param>
        private void SqlInjection(Logistics.Model.BalanceManage.CustomerBalanceEntity entity)
        {
            entity.Remark = CleanString.CleanInput(entity.Remark, 200);
        }

        /// <summary>
        /// 客户账户历史
        /// </summary>
        /// <param name="billID"></param>
        /// <param name="consignmentCustomerName"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="consignmentCityID"></param>
        /// <returns></returns>
        public DataSet GetCustomerBalanceHistory(string billID, string consignmentCustomerName,
           DateTime beginDate, DateTime endDate,
          string consignmentCityID)
        {
            CustomerBalanceDAO acctBalanceDAO = new CustomerBalanceDAO();
            // Only the customer name is cleaned; billID and the city id pass through unchanged,
            // and an empty string is supplied for the DAO's third filter.
            consignmentCustomerName = CleanString.CleanInput(consignmentCustomerName,100);
            return acctBalanceDAO.GetCustomerBalanceHistory(
                billID, consignmentCustomerName, "", beginDate, endDate,
                consignmentCityID);
        }

        /// <summary>
        /// 查找没有对帐客户
        /// </summary>
        /// <param name="consignCityID"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataSet FindNotBalancedCustomers(long consignCityID, DateTime beginDate, DateTime endDate)
        {
            CustomerBalanceDAO dao = new CustomerBalanceDAO();
            // Both bounds go through DateTimeHelper before the query, the same pair of calls that
            // the other date-range searches in these facades use.
            beginDate = Utility.DateTimeHelper.GetMinTime(beginDate);
            endDate = Utility.DateTimeHelper.GetMaxTime(endDate);
            return dao.FindNotBalancedCustomers(consignCityID, beginDate, endDate);
        }

        /// <summary>
        /// 清单打印
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public DataSet GetPrintData(string ids)
        {
            // Tracks which PKIDs have been seen. A row whose PKID has already appeared keeps its
            // other columns, but its three amount columns are set to DBNull. For example, rows
            // with PKID 5, 5, 8 keep amounts on the first 5 and on the 8 only.
            CustomerBalanceDAO dao = new CustomerBalanceDAO();
            List<string> list = new List<string>();
            DataSet ds = dao.GetPrintData(ids);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Appending an empty string turns the PKID into a string key; a DBNull PKID gives
                // an empty string, so all such rows share one key.
                if (list.Contains(row["PKID"] + ""))
                {
                    row["代收货款"] = DBNull.Value;
                    row["实欠金额"] = DBNull.Value;
                    row["代垫款合计"] = DBNull.Value;
                }
                else
                {
                    list.Add(row["PKID"] + "");
                }
            }
            // AcceptChanges marks the blanked rows as unchanged, so the returned DataSet carries
            // no pending edits.
            ds.Tables[0].AcceptChanges();
            return ds;
        }
	}
}
