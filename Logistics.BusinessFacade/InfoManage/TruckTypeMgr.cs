/*
 * Maintains truck type entries through TruckTypeDAO. Name is cleaned before inserts and updates.
 * Each DAO call's boolean or DataSet is returned directly, and no transaction is opened here.
 */
using System.Data;

using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;

namespace Logistics.BusinessFacade.InfoManage
{
    public class TruckTypeMgr
    {
         #region 车型信息管理相关

        /// <summary>
        /// 保存车型信息
        /// </summary>
        /// <param name="data"></param>
        public bool Insert(TruckTypeEntity data)
        {
            TruckTypeDAO dao = new TruckTypeDAO();

            data.Name = CleanString.CleanInput(data.Name, 100);

            return dao.Insert(data);
        }

        /// <summary>
        /// 修改车型信息
        /// </summary>
        /// <param name="PKID"></param>
        /// <param name="data"></param>
        public bool Update(int PKID, TruckTypeEntity data)
        {
            TruckTypeDAO dao = new TruckTypeDAO();

            data.Name = CleanString.CleanInput(data.Name, 100);

            // The key is passed separately from the entity, so the row to modify is chosen by PKID
            // and not by any key inside data.
            return dao.Modify(PKID, data);
        }

        public bool Delete(int PKID)
        {
            TruckTypeDAO dao = new TruckTypeDAO();

            return dao.Delete(PKID);
        }

        public DataSet Find()
        {
            TruckTypeDAO dao = new TruckTypeDAO();

            return dao.Find();
        }

         #endregion
    }
}
