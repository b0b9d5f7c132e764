/*
 * Generic base for the NHibernate DAOs, binding an entity type T and an id type IdT to the session
 * that NHHelper provides. It offers load by id, criteria and example queries, and save, update and
 * delete. Each call obtains the session again through the NHibernateSession property, so changes
 * wait in that session until CommitChanges commits the open NHHelper transaction or flushes it.
 * The DataTable helpers bypass NHibernate and use DbHelper with a select-all on a named table.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using System.Data;

namespace Logistics.DAL
{
    /// <summary>
    /// Nhibernate的数据访问类的基类。
    /// </summary>
    /// <typeparam name="T">实体类</typeparam>
    /// <typeparam name="IdT">ID类型</typeparam>
    public abstract class NHDAO<T, IdT> :
        IDAO<T, IdT>
    {
        #region GetById
        /// <summary>
        /// With shouldLock set, LockMode.Upgrade makes NHibernate load the row with a database lock
        /// for update. In both cases Get returns null when no row has the id.
        /// </summary>
        public T GetById(IdT id, bool shouldLock)
        {
            T entity;
            if (shouldLock)
            {
                entity = (T)NHibernateSession.Get(persistentType, id, LockMode.Upgrade);
            }
            else
            {
                entity = (T)NHibernateSession.Get(persistentType, id);
            }
            return entity;
        }

        public T GetById(IdT id)
        {
            return GetById(id, false);
        }
        #endregion

        #region GetAll
        public List<T> GetAll()
        {
            // An empty criterion array adds no restrictions, so every persisted T is returned.
            return GetByCriteria(new ICriterion[0]);
        }
        #endregion

        #region GetByCriteria
        public List<T> GetByCriteria(params ICriterion[] criterion)
        {
            // All criteria go into one query and therefore combine with AND. For example,
            // DataState = '正常' and InOut_lr = true must both hold.
            ICriteria crit = NHibernateSession.CreateCriteria(persistentType);
            foreach (ICriterion criteria in criterion)
            {
                crit.Add(criteria);
            }
            return crit.List<T>() as List<T>;
        }
        #endregion

        #region GetByExample
        public List<T> GetByExample
            (T exampleInstance, params string[] propertiesToExclude)
        {
            ICriteria crit = NHibernateSession.CreateCriteria(persistentType);
            // Example.Create matches on the instance's property values, and by default it skips
            // null-valued properties, the identifier and associations. The listed properties are
            // excluded on top of that.
            Example example = Example.Create(exampleInstance);

            foreach (string propertyToExclude in propertiesToExclude)
            {
                example.ExcludeProperty(propertyToExclude);
            }
            crit.Add(example);
            return crit.List<T>() as List<T>;
        }
        #endregion

        #region GetUniqueByExample
        public T GetUniqueByExample
            (T exampleInstance, params string[] propertiesToExclude)
        {
            List<T> results = GetByExample(exampleInstance, propertiesToExclude);
            // More than one match throws NonUniqueResultException carrying the count. No match
            // returns default(T), which is null for entity classes, and exactly one match returns
            // that entity.
            if (results.Count > 1)
            {
                throw new NonUniqueResultException(results.Count);
            }
            if (results.Count > 0)
            {
                return results[0];
            }
            return default(T);
        }
        #endregion

        #region Save
        public T Save(T entity)
        {
            // Save makes the entity persistent in the session and returns the same instance; the
            // SQL insert may wait until a flush or commit.
            NHibernateSession.Save(entity);
            return entity;
        }
        #endregion

        #region SaveOrUpdate
        /// <summary>
        /// NHibernate chooses between insert and update from the entity's identifier state.
        /// </summary>
        public T SaveOrUpdate(T entity)
        {
            NHibernateSession.SaveOrUpdate(entity);
            return entity;
        }
        #endregion

        #region Update
        public T Update(T entity)
        {
            NHibernateSession.Update(entity);
            return entity;
        }
        #endregion

        #region Delete
        public void Delete(T entity)
        {
            NHibernateSession.Delete(entity);
        }
        #endregion

        #region Private members

        private ISession NHibernateSession
        {
            get
            {
                // Looked up on every access, so the DAO holds no session of its own and uses
                // whichever one NHHelper.Instance returns.
                return NHHelper.Instance.GetSession();
            }
        }

        //这一段是判断类型的关键
        private System.Type persistentType = typeof(T);
        #endregion

        /// <summary>
        /// 提交修改
        /// </summary>
        public void CommitChanges()
        {/*刷新会话状态与数据库的一致*/
            // Inside an open transaction, committing it writes the pending changes; otherwise
            // Flush sends them to the database without a commit of its own.
            if (NHHelper.Instance.HasOpenTransaction())
            {
                NHHelper.Instance.CommitTransaction();
            }
            else
            {
                NHHelper.Instance.GetSession().Flush();
            }
        }

        #region 读写DataTable


        public DataTable GetAllDataTable(string tableName)
        {
            DbHelper dataAccess = new DbHelper();
            string sql = "Select * from " + tableName;
            ///获取数据
            return dataAccess.GetDataTable(sql);
        }

        public void SaveDataTable(DataTable dataTable, string tableName)
        {
            DbHelper dataAccess = new DbHelper();
            string sql = "select * from " + tableName;
            // The edited DataTable is passed together with the same select-all statement that
            // GetAllDataTable reads with.
            dataAccess.UpdateDataTable(dataTable, sql);
        }
        #endregion
    }
}
