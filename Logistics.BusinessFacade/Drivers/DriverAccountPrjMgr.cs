/*
 * Maintains driver account project records through DriverAccountPrjDAO. Delete and Save each run
 * inside a transaction on NHHelper.Instance, rolling back, logging and rethrowing on failure. The
 * three read methods go straight to the DAO. Save cleans Name to 100 characters and Memo to 200
 * before the transaction begins.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using log4net ;
using Logistics.DAL;
using Logistics.DAL.Drivers;
using Logistics.Model.Drivers;
using System.Collections.Generic;


namespace Logistics.BusinessFacade.Drivers
{
    public class DriverAccountPrjMgr
    {
        private ILog log = log4net.LogManager.GetLogger(typeof(DriverAccountPrjMgr));
        /// <summary>
        /// Only the key is passed to the DAO. What happens for a key with no record is left to
        /// DriverAccountPrjDAO.
        /// </summary>
        public void Delete(int PKID)
        {
            DriverAccountPrjDAO dao = new DriverAccountPrjDAO();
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

        public void Save(DriverAccountPrjEntity entity)
        {
            DriverAccountPrjDAO dao= new DriverAccountPrjDAO() ;
            // Cleaning runs outside the try block, so a null entity throws here before any
            // transaction is opened. Null fields become "".
            entity.Name=CleanString.CleanInput(entity.Name,100 ) ;
            entity.Memo=CleanString.CleanInput(entity.Memo,200 ) ;
            try
            {
                NHHelper.Instance.BeginTransaction();
                // A PKID of 0 marks a new record to insert; any other value updates the existing
                // record.
                if (entity.PKID == 0)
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
                throw;
            }
        }


        public DataSet Find()
        { 
            DriverAccountPrjDAO dao=new DriverAccountPrjDAO() ;
            return dao.Find() ;
        }

        /// <summary>
        /// Returns entities from FindAll, whereas Find returns the DAO's DataSet form.
        /// </summary>
        public IList<DriverAccountPrjEntity> GetDriverFeeProjects()
        {
            DriverAccountPrjDAO dao = new DriverAccountPrjDAO();
            return dao.FindAll();
        }

        public DriverAccountPrjEntity GetById(int PKID)
        { 
            DriverAccountPrjDAO dao=new DriverAccountPrjDAO() ;
            return dao.GetById(PKID) ;
        }
    }
}
