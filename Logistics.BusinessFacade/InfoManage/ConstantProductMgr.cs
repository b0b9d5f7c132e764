/*
 * Manages 常运品名 records through ConstantProductDAO. Writes (Save, Delete) run inside a transaction
 * on the shared NHHelper.Instance; on any exception the transaction is rolled back, the error is
 * logged and it is rethrown. Reads go straight to the DAO. FindAll reuses the DataSet from Find
 * and maps its first table into a list of entities, so both return the same rows in two shapes.
 */
using System;
using System.Collections;
using System.Data;
using log4net;
using Logistics.Model.InfoManage;
using Logistics.DAL.InfoManage;
using Logistics.DAL;
using Logistics.Utility;
using Logistics.Model;
using NHibernate;

namespace Logistics.BusinessFacade.InfoManage
{
    /// <summary>
    /// 常运品名
    /// </summary>
    public class ConstantProductMgr
    {
        /// <summary>
        /// One logger per class; it records the exception before each rollback is rethrown.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(ConstantProductMgr));

        public  ConstantProductMgr()
        {
        }

        /// <summary>
        /// 保存常运品名
        /// </summary>
        /// <param name="constantProData">常运品名数据</param>
        public void Save(ConstantProductEntity constantProData)
        {
            // Cleaning happens before the transaction opens, so ProductName is already rewritten
            // on the caller's entity even if the save later fails.
            SqlInjection(constantProData);
            ConstantProductDAO constantProDAO = new ConstantProductDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                // A PKID of 0 marks a new record and is inserted; any other value updates the
                // existing row with that key.
                if (constantProData.PKID == 0)
                {
                    constantProDAO.Save(constantProData);
                }
                else
                {
                    constantProDAO.Update(constantProData);
                }
                NHHelper.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                // Rollback runs before the rethrow, so the transaction begun above is ended even
                // on failure; the bare throw keeps the original stack trace.
                NHHelper.Instance.RollbackTransaction();
                log.Error(ex);
                throw;
            }
        }

        //SQL注入,防止非法操作
        private void SqlInjection(ConstantProductEntity data) {
            data.ProductName = CleanString.CleanInput(data.ProductName, 100);
        }
       
        /// <summary>
        /// 删除常运品名
        /// </summary>
        /// <param name="PKID">常运品名主键</param>
        public void Delete(int PKID)
        {
            ConstantProductDAO constantProDAO = new ConstantProductDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                ConstantProductEntity constantProData = constantProDAO.GetById(PKID);
                // An unknown PKID is not an error: nothing is deleted and the empty transaction
                // still commits.
                if (constantProData != null)
                {
                    constantProDAO.Delete(constantProData);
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
        /// 是否存在同名的常运品名
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ExistConstantProductName(string name)
        {
            ConstantProductDAO constantProDAO = new ConstantProductDAO();
            return constantProDAO.ExistConstantProductName(name);
        }

        /// <summary>
        /// 查找
        /// </summary>
        /// <returns></returns>
        public DataSet Find()
        {
            ConstantProductDAO constantProDAO = new ConstantProductDAO();
            return constantProDAO.Find();
        }
        
        /// <summary>
        /// 得到常运品名数据
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public ConstantProductEntity GetByPKID(int PKID)
        {
            ConstantProductDAO constantProDAO = new ConstantProductDAO();
            return constantProDAO.GetConstantProduct(PKID);
        }
        
        /// <summary>
        /// 根据品名查询
        /// </summary>
        /// <param name="ProductName"></param>
        /// <returns></returns>
        public DataSet FindByProductName(string ProductName)
        {
            ConstantProductDAO constantProDAO = new ConstantProductDAO();

            // The search text is cleaned with 100, the same argument Save uses for ProductName.
            ProductName = CleanString.CleanInput(ProductName, 100);

            return constantProDAO.FindByProductName(ProductName);
        }

        

        /// <summary>
        /// 查找所有常运的货物信息
        /// </summary>
        /// <returns></returns>
        public ArrayList FindAll()
        {
            ConstantProductDAO constantProDAO = new ConstantProductDAO();
            DataSet ds = constantProDAO.Find();
            ArrayList result = new ArrayList();
            // Rows are read from Tables[0] by column name, so PKID, DataState, Package, PriceMode
            // and ProductName must all be in the result set; an absent column makes the DataRow
            // indexer throw ArgumentException.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ConstantProductEntity constantEntity = new ConstantProductEntity();
                // Convert.ToString turns a DBNull column into an empty string, but Convert.ToInt32
                // on a DBNull PKID throws InvalidCastException. Entity fields not listed here keep
                // their defaults.
                constantEntity.PKID = Convert.ToInt32(dr["PKID"]);
                constantEntity.DataState =Convert.ToString(dr["DataState"]);
                constantEntity.Package = Convert.ToString(dr["Package"]);
                constantEntity.PriceMode = Convert.ToString(dr["PriceMode"]);
                constantEntity.ProductName = Convert.ToString(dr["ProductName"]);
                result.Add(constantEntity);
            }
            return result;

        }
    }
}
