/*
 * Maintains industry types through IndustryTypeDAO. Save cleans Name and Memo on the passed
 * entity, then inserts or updates inside an NHHelper.Instance transaction. Delete loads the row
 * and removes it under the same pattern. Both roll back, log and rethrow on failure. The lookups
 * hand their arguments to the DAO and clean the name where one is given.
 */
using System;
using System.Data;
using Logistics.DAL;
using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;
using Logistics.Utility;
using log4net;

namespace Logistics.BusinessFacade.InfoManage
{
    public class IndustryTypeMgr
    {
        private ILog log = log4net.LogManager.GetLogger(typeof(IndustryTypeMgr));

        public void Save(IndustryTypeEntity industryTypeData)
        {
            IndustryTypeDAO accessor = new IndustryTypeDAO();
            // The results are assigned back onto the entity, so the caller's object holds the
            // cleaned Name and Memo afterwards. This happens before the try, outside the
            // transaction.
            industryTypeData.Name = CleanString.CleanInput(industryTypeData.Name,100);  
            industryTypeData.Memo = CleanString.CleanInput(industryTypeData.Memo,100);  

            try
            {
                NHHelper.Instance.BeginTransaction();
                // PKID 0 means the type is not yet stored and triggers an insert. Any other key
                // updates.
                if (industryTypeData.PKID == 0)
                {
                    accessor.Save(industryTypeData);
                }
                else
                {
                    accessor.Update(industryTypeData);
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

        public void Delete(int PKID)
        {
            IndustryTypeDAO accessor = new IndustryTypeDAO();
            try
            {
                NHHelper.Instance.BeginTransaction();
                IndustryTypeEntity oldEntity = accessor.GetById(PKID);
                // A missing key is not an error: the transaction commits with nothing deleted.
                if(oldEntity !=null) accessor.Delete(oldEntity);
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
        /// 通过名称找编码。
        /// </summary>
        public int GetIndustryID(String IndustryName)
        {
            IndustryTypeDAO accessor = new IndustryTypeDAO();
            // IndustryName is passed to the DAO without cleaning.
            return accessor.GetIndustryID(IndustryName);
        }
      

        public DataSet Find(string name)
        {
            IndustryTypeDAO accessor = new IndustryTypeDAO();

            name = CleanString.CleanInput(name, 100); 
            // An empty cleaned name becomes null for the DAO. The parameterless Find overload
            // below passes no name at all.
            name = name.Length <=0 ? null : name;
            return accessor.Find(name);
        }

        public DataSet Find()
		{
             IndustryTypeDAO accessor = new IndustryTypeDAO();
            return accessor.Find();
		}


        public IndustryTypeEntity GetIndustryType(int PKID)
        {
            IndustryTypeDAO accessor = new IndustryTypeDAO();
            // Reads by key with no transaction and no session close.
            return accessor.GetById(PKID);
        }
		

        /// <summary>
        /// 是否已经存在
        /// </summary>
        public bool ExitsIndustryType(string name)
        {
            IndustryTypeDAO dao = new IndustryTypeDAO();
            // Unlike Find, an empty cleaned name stays an empty string here rather than becoming
            // null.
            name = CleanString.CleanInput(name, 100);
            return dao.ExitsIndustryType(name);
        }



    }
}
