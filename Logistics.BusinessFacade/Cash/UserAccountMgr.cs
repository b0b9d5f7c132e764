/*
 * Records user cash accounts, each saved with its detail lines in one NHHelper transaction. Save
 * clears the IsLastTime flag on the user's previous latest account before storing the new one.
 * GenUserAccount returns the DAO's generated DataSet together with the user's latest account.
 * FindCurrenCash builds from the same generation a single filtered table of current cash rows.
 */
using System;
using System.Collections.Generic;
using Logistics.Model;
using Logistics.Model.Cash;
using Logistics.DAL.Cash;
using Logistics.DAL;
using System.Data;
using System.Collections;
using log4net;

namespace Logistics.BusinessFacade.Cash
{
    /// <summary>
    /// 用户登帐管理类。
    /// </summary>
    public class UserAccountMgr
    {

        private ILog log = LogManager.GetLogger(typeof(UserAccountMgr));

        public void Save(UserAccountEntity entity, IList<UserAccountDetailEntity> detailList)
        {
            UserAccountDAO mainDao = new UserAccountDAO();
            UserAccountDetailDAO detailDAO = new UserAccountDetailDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();

                // Id is read directly, so the DAO must return an object here; an Id of 0 means the
                // user has no earlier account and nothing is cleared.
                UserAccountEntity lastAccount = mainDao.GetLastUserAccount(entity.UserName);
                if (lastAccount.Id != 0)
                {
                    lastAccount.IsLastTime = false;
                    mainDao.Update(lastAccount);
                }

                if (entity.Id == 0)
                {
                    mainDao.Save(entity);
                }
                else
                {
                    mainDao.Update(entity);
                }

                foreach (UserAccountDetailEntity detailEntity in detailList)
                {
                    // Each detail is linked to the header's Id only after the header has been
                    // saved or updated above.
                    detailEntity.MainPKID = entity.Id;

                    if (detailEntity.Id == 0)
                    {
                        detailDAO.Save(detailEntity);
                    }
                    else
                    {
                        detailDAO.Update(detailEntity);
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
        /// 生成登台
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public DataSet GenUserAccount(string userName, out UserAccountEntity entity)
        {
            // ds starts as null to satisfy definite assignment; the out entity is set inside try,
            // and on failure the method rethrows, so no caller sees it unset.
            DataSet ds = null;
            UserAccountDAO userAccountDao = new UserAccountDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // The latest account is read before the generation, inside the same transaction,
                // so both values returned come from one unit of work.
                entity = userAccountDao.GetLastUserAccount(userName);
                ds = userAccountDao.GenUserAccount(userName);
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
                // Closes the session after either the commit or the rollback.
                NHHelper.Instance.CloseSession();
            }

            return ds;
        }

        public DataSet Find(string cityId, string employeeName, DateTime beginDate, DateTime endDate)
        {
            UserAccountDAO dao = new UserAccountDAO();
            
            beginDate = Utility.DateTimeHelper.GetMinTime(beginDate);
            endDate = Utility.DateTimeHelper.GetMaxTime(endDate);
            
            return dao.Find(cityId, employeeName, beginDate, endDate);
        }

        public UserAccountEntity GetEntity(long pkid)
        {
            UserAccountDAO dao = new UserAccountDAO();

            return dao.GetById(pkid);
        }

        public DataSet GetUADetail(long pkid)
        {
            UserAccountDAO dao = new UserAccountDAO();
            
            return dao.GetUADetail(pkid);
        }

        #region 获取现金余额

        /// <summary>
        /// 查询现金余额
        /// </summary>
        /// <returns></returns>
        public DataSet FindCurrenCash(string cityId)
        {
            DataSet result = null;
            UserAccountDAO dao = new UserAccountDAO();
            // The base filter keeps rows whose UAP_PKID is '100'; a city condition may be appended
            // below.
            string rowFilter = "UAP_PKID='100'";
            try
            {
                NHHelper.Instance.BeginTransaction();

                // GenUserAccount is called with a null user name, and only table index 2 of its
                // result is used afterwards.
                result = dao.GenUserAccount(null);
                if (!Utility.StringHelper.IsNullOrEmpty(cityId))
                {
                    long cityPkid;
                    // Parsing keeps raw text out of the filter expression. "12" appends " AND
                    // PE_CityID=12", while "abc" appends " AND PE_CityID=-1".
                    rowFilter = rowFilter + " AND PE_CityID=" + (long.TryParse(cityId, out cityPkid) ? cityPkid.ToString() : "-1");
                }

                DataView dvResult = result.Tables[2].DefaultView;
                dvResult.RowFilter = rowFilter;
                // Clearing detaches the tables from the DataSet, but the view still refers to
                // table 2, so ToTable can still copy its filtered rows; the result then holds just
                // that one table.
                result.Tables.Clear();
                result.Tables.Add(dvResult.ToTable());
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            return result;
        }

        #endregion

    }
}
