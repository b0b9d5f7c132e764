/*
 * Wraps PersonPunishDAO for the UI layer. Saves and deletes run inside an NHHelper transaction; on
 * any exception that transaction is rolled back, the error is logged and then rethrown. The
 * single-record lookup and the history query call the DAO directly, with no transaction. Each
 * method creates its own PersonPunishDAO, so the only state kept on the instance is the logger
 * field.
 */
using System;
using System.Data;
using Logistics.DAL;
using Logistics.DAL.BalanceManage;
using Logistics.Model.BalanceManage;
using Logistics.Utility;
using log4net;

namespace Logistics.BusinessFacade.BalanceManage
{
    /// <summary>
    /// 人员扣款的用户接口
    /// </summary>
    public class PersonPunishMgr
    {
        /// <summary>
        /// Logger for this class; each catch block writes the exception here before rethrowing it.
        /// </summary>
        ILog log = LogManager.GetLogger(typeof(PersonPunishMgr));
        /// <summary>
        /// 保存人员扣款
        /// </summary>
        /// <param name="entity"></param>
        public void Save(PersonPunishEntity entity)
        {
            try
            {
                PersonPunishDAO dao=new PersonPunishDAO();
                NHHelper.Instance.BeginTransaction();
                // An Id of 0 marks an entity that has not been stored yet, so it is inserted; any
                // other Id updates the existing row.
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
                // A bare throw keeps the original stack trace for the caller after the rollback
                // and logging.
                throw;
            }
        }

        /// <summary>
        /// 删除人员扣款
        /// </summary>
        /// <param name="PKID"></param>
        public void Delete(long PKID)
        {
            try
            {
                PersonPunishDAO dao = new PersonPunishDAO();
                NHHelper.Instance.BeginTransaction();
                PersonPunishEntity entity = dao.GetById(PKID);
                // An unknown PKID finds nothing and the transaction commits with no change, so
                // deleting the same PKID a second time does nothing.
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

        /// <summary>
        /// 根据ID取得人员扣款
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public PersonPunishEntity GetById(long PKID)
        {
            PersonPunishDAO dao = new PersonPunishDAO();
            return dao.GetById(PKID);
        }

        /// <summary>
        /// 查找历史记录
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="personName"></param>
        /// <returns></returns>
        public DataSet FindHistroy(DateTime startDate, DateTime endDate, string personName)
        {
            PersonPunishDAO dao = new PersonPunishDAO();
            startDate = DateTimeHelper.GetMinTime(startDate);
            endDate = DateTimeHelper.GetMaxTime(endDate);
            // The person name goes through CleanString.CleanInput with a limit of 12, and the two
            // dates through DateTimeHelper's min and max helpers, before the DAO query.
            personName = CleanString.CleanInput(personName, 12);
            return dao.FindHistroy(startDate, endDate, personName);
        }
    }
}
