/*
 * Declares the five basic per-entity operations: get by ID, get all, save, update and delete, with
 * Save and Update returning the entity.
 */
using System;
using System.Collections.Generic;

namespace Logistics.DAL
{
    /// <summary>
    /// 数据访问类的接口。
    /// </summary>
    /// <typeparam name="T">实体类</typeparam>
    /// <typeparam name="IdT">ID类型</typeparam>
    public interface IDAO<T, IdT>
    {
        T GetById(IdT id);
        List<T> GetAll();
        T Save(T entity);
        T Update(T entity);
        void Delete(T entity);
    }
}
