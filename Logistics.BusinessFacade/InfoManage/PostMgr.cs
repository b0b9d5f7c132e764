/*
 * Maintains posts through PostDAO, with writes inside NHHelper.Instance transactions that roll
 * back, log and rethrow on failure. Insert sets fixed DataState and PostType values and cleans
 * Name to 20 characters. Modify does not store the entity it receives. It reloads the stored
 * record and copies only Name and Remark onto it, so PostType and any other stored fields are
 * kept.
 */
using System;
using System.Data;
using log4net ;
using Logistics.Utility;
using Logistics.DAL;
using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;



namespace Logistics.BusinessFacade.InfoManage
{
    public class PostMgr
    {
        private ILog log = log4net.LogManager.GetLogger(typeof(PostMgr));

        private void SqlInjection(PostEntity entity)
        {
            entity.Name = CleanString.CleanInput(entity.Name, 20);
        }
        /// <summary>
        /// 新增
        /// </summary>
        public bool Insert(PostEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                PostDAO dao = new PostDAO();

                // New posts always get these two fixed values, whatever the caller set.
                entity.DataState = "正常";
                entity.PostType = "U";
                SqlInjection(entity);
                dao.Save(entity);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            return true;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public bool Modify(PostEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                PostDAO dao = new PostDAO();

                // Name is cleaned before it is copied to the stored record; Remark is copied as
                // given.
                SqlInjection(entity);
                entity.DataState = "正常";
                // A key with no stored record gives null, and the next line throws, which rolls
                // the transaction back.
                PostEntity sourceEntity = dao.GetById(entity.Id);
                // The stored PostType is also written back to the caller's object, so after Modify
                // returns the caller sees the value that was kept.
                entity.PostType = sourceEntity.PostType;
                
                sourceEntity.DataState = "正常";
                sourceEntity.Name = entity.Name;
                sourceEntity.Remark = entity.Remark;
                // The reloaded record is the one updated, so only DataState, Name and Remark can
                // change through Modify.
                dao.Update(sourceEntity);

                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
            return true;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(PostEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();

                PostDAO dao = new PostDAO();
                // Only entity.Id is used for the delete.
                dao.Delete(entity.Id);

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
        public DataSet Find()
        {
            PostDAO dao = new PostDAO();
            return dao.Find();
        }

        /// <summary>
        /// 按主键获取
        /// </summary>
        public PostEntity GetByPKID(long PKID)
        {
            PostDAO dao = new PostDAO();
            return dao.GetById(PKID);
        }

        /// <summary>
        /// 按名称获取
        /// </summary>
        public long GetPostID(string postName)
        {
            PostDAO dao=new PostDAO();
            // Resolves a post name to its key; the name is passed to the DAO without cleaning.
            return dao.GetPostID(postName);
        }

        /// <summary>
        /// 判断是否存在重复的名称
        /// </summary>
        public bool ExistPostName(string name)
        { 
            PostDAO dao=new PostDAO();
            return dao.ExistPostName(name);
        }
    }
}
