/*
 * Looks up code and decode entries through DecodeDAO by type, by type with a set of codes, by
 * primary key, or by type with one code. Each call creates a new DAO and passes its arguments
 * through unchanged.
 */
using log4net;
using System.Data;

using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;
using Logistics.DAL;

namespace Logistics.BusinessFacade.InfoManage
{
    /// <summary>
    /// Summary description for DecodeMgr.
    /// </summary>
    public class DecodeMgr
    {
        public DataSet FindDecode(string type)
        {
            DecodeDAO dao = new DecodeDAO();
            return dao.FindDecode(type);
        }
        /// <summary>
        /// With params, FindDecode(type, "a", "b") lands here, while a call with only a type still
        /// binds to the single-argument overload above.
        /// </summary>
        public DataSet FindDecode(string type,params string[] codes)
        {
            DecodeDAO dao = new DecodeDAO();
            return dao.FindDecode(type,codes);
        }

        /// <summary>
        /// 按主键查找
        /// </summary>
        public DecodeEntity GetById(long id)
        {
            DecodeDAO dao = new DecodeDAO();
            return dao.GetById(id);
        }

        /// <summary>
        /// 按类型和代码查找
        /// </summary>
        public DecodeEntity GetByTypeAndCode(string type, string code)
        {
            DecodeDAO dao = new DecodeDAO();
            return dao.GetByTypeAndCode(type, code);
        }
    }
}
