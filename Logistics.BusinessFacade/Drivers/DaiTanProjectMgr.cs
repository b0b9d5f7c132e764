/*
 * Thin facade over DaiTanProjectDAO for 贷摊 project records: each method creates its own DAO and
 * forwards one call, with no transaction or logging of its own. Insert and Modify first rewrite
 * Name and Memo through CleanString.CleanInput. The values that reach the DAO, and that remain on
 * the passed entity, are therefore the cleaned ones.
 */
using System.Data;
using Logistics.DAL.Drivers;
using Logistics.Model.Drivers;
using Logistics.DAL;
using Logistics.Utility;

namespace Logistics.BusinessFacade.Drivers
{
    /// <summary>
    /// 贷摊项目
    /// </summary>
    public class DaiTanProjectMgr
    {
        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool Delete(int PKID)
        {
            // Deletion is by key only, and the bool from the DAO is returned as it comes.
            DaiTanProjectDAO dao = new DaiTanProjectDAO();
            return dao.Delete(PKID);
        }

        /// <summary>
        /// 插入一数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Insert(DaiTanProjectEntity data)
        {
            DaiTanProjectDAO dao = new DaiTanProjectDAO();
            // Name is cleaned with 100 and Memo with 200. Modify applies the same pair through
            // SqlInjection, so a change to either argument belongs in both places.
            data.Name = CleanString.CleanInput(data.Name, 100);
            data.Memo = CleanString.CleanInput(data.Memo, 200);
            return dao.Insert(data);
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        /// <param name="PKID"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Modify(int PKID, DaiTanProjectEntity data)
        {
            DaiTanProjectDAO dao = new DaiTanProjectDAO();

            SqlInjection(data);

            return dao.Modify(PKID, data);
        }

        private void SqlInjection(DaiTanProjectEntity data) {
            data.Name = CleanString.CleanInput(data.Name, 100);
            data.Memo = CleanString.CleanInput(data.Memo, 200);
        }

        /// <summary>
        /// 查询所有数据
        /// </summary>
        /// <returns></returns>
        public DataSet Find()
        {
            DaiTanProjectDAO dao = new DaiTanProjectDAO();
            return dao.Find();
        }

        /// <summary>
        /// 根据主键查询数据
        /// </summary>
        /// <param name="pkid"></param>
        /// <returns></returns>
        public DaiTanProjectEntity FindById(int pkid)
        {
            DaiTanProjectDAO dao = new DaiTanProjectDAO();
            return dao.FindById(pkid);
        }
    }
}
