/*
 * A thin layer over GasCardDAO for gas cards. Insert and Modify clean the card number, holder and
 * memo before writing, while Delete and the two finds pass straight through. No NHHelper
 * transaction is used here. Each call creates its own DAO and returns the DAO's result, including
 * its bool success flags.
 */
using System.Data;
using Logistics.DAL.Drivers;
using Logistics.Model.Drivers;
using Logistics.Utility;


namespace Logistics.BusinessFacade.Drivers
{
    public class GasCardMgr
    {
        #region Delete
        /// <summary>
        /// 删除汽油卡
        /// </summary>
        /// <param name="PKID">汽油卡主键。</param>
        public bool Delete(int PKID)
        {
            GasCardDAO oDAL = new GasCardDAO();
            // The DAO's bool result is returned to the caller unchanged.
            return oDAL.Delete(PKID);
        }
        #endregion Delete
        #region Insert
        /// <summary>
        /// 添加汽油卡。
        /// </summary>
        /// <param name="data">汽油卡。</param>
        public bool Insert(GasCardEntity data)
        {
            GasCardDAO oDAL = new GasCardDAO();
            // These are the same fields and limits (100, 100 and 200) as in SqlInjection below;
            // change both together.
            data.CardNo = CleanString.CleanInput( data.CardNo,100);
            data.Holder = CleanString.CleanInput(data.Holder, 100);
            data.Memo = CleanString.CleanInput(data.Memo, 200);
            return oDAL.Insert(data);
        }
        #endregion Insert
        #region Modify
        /// <summary>
        /// 修改汽油卡
        /// </summary>
        /// <param name="PKID">要修改的汽油卡的主键。</param>
        /// <param name="data">要修改的信息。</param>
        public bool Modify(int PKID, GasCardEntity data)
        {
            GasCardDAO oDAL = new GasCardDAO();
            // The same three fields are cleaned through the shared helper instead of inline as in
            // Insert, so the written values are the same.
            SqlInjection(data);
            return oDAL.Modify(PKID, data);
        }
        /// <summary>
        /// 数据注入防止
        /// </summary>
        /// <param name="data">Entity</param>
        private void SqlInjection(GasCardEntity data)
        {
            // CardNo and Holder are limited to 100 and Memo to 200.
            data.CardNo = CleanString.CleanInput(data.CardNo, 100);
            data.Holder = CleanString.CleanInput(data.Holder, 100);
            data.Memo = CleanString.CleanInput(data.Memo, 200);
        }
        #endregion Modify
        #region Find
        /// <summary>
        /// 查询汽油卡信息列表
        /// </summary>
        public DataSet Find()
        {
            GasCardDAO oDAL = new GasCardDAO();
            // No filter arguments are passed; the DataSet comes back from the DAO as it is.
            return oDAL.Find();
        }
        #endregion Find
        #region Find by pkid
        /// <summary>
        /// 根据PKID查询汽油卡实体
        /// </summary>
        /// <param name="pkid"></param>
        /// <returns></returns>
        public GasCardEntity FindById(int pkid)
        {
            GasCardDAO oDAL = new GasCardDAO();
            return oDAL.FindById(pkid);
        }

        #endregion Find by pkid
    }
}
