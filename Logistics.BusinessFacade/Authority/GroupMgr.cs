/*
 * Wraps group persistence in a facade: Save and Delete each run one GroupDAO call inside an
 * NHHelper transaction, committing on success and rolling back, logging and rethrowing on failure.
 * The two GetUserGroup overloads read without opening a transaction. Save passes GroupName and
 * Remark through CleanString before any write and chooses between insert and update from PKID.
 */
using System;
using System.Data;
using Logistics.DAL;
using Logistics.Model.Authority;
using Logistics.Model;
using Logistics.DAL.Authority;
using log4net;

namespace Logistics.BusinessFacade.Authority
{
    public class GroupMgr
    {
        /// <summary>
        /// Logger used by both write methods, and only in their failure paths.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(GroupMgr));
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="groupData"></param>
        public void Save(GroupEntity groupData)
        {

            GroupDAO dao = new GroupDAO();
            // Both text fields are cleaned with a limit of 100 before BeginTransaction, so an
            // exception from cleaning leaves no transaction open.
            groupData.GroupName = CleanString.CleanInput(groupData.GroupName, 100);
            groupData.Remark = CleanString.CleanInput(groupData.Remark, 100);

            try
            {
                NHHelper.Instance.BeginTransaction();
                // A PKID of 0 marks a group not yet stored and leads to an insert; any other value
                // updates the stored row, e.g. PKID 7 goes to dao.Update.
                if (groupData.PKID == 0)
                {
                    dao.Save(groupData);
                }
                else
                {
                    dao.Update(groupData);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                // The bare throw keeps the original stack trace for the caller after the rollback
                // has run.
                throw;
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="PKID"></param>
        public void Delete(int PKID)
        {

            GroupDAO dao = new GroupDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                dao.Delete(PKID);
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
        /// 得到用户组
        /// </summary>
        /// <returns></returns>
        public DataSet GetUserGroup()
        {

          Logistics.DAL.Authority.GroupDAO dao  
            =new Logistics.DAL.Authority.GroupDAO();
				
                  // Returns the DAO's DataSet as it comes, with no transaction or session handling
                  // here.
                  return dao.GetUserGroup();
        }

        /// <summary>
        /// 获取用户组
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public GroupEntity GetUserGroup(int PKID)
        {
            Logistics.DAL.Authority.GroupDAO dao = new GroupDAO();
            return dao.GetById(PKID);
        }

    }
}
