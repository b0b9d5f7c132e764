/*
 * Front for TruckDaiTanFeeDAO that adds two kinds of preparation. Insert and Modify derive the
 * Month text from JingBanDate before writing. The filtered Find parses its date strings and cleans
 * the truck number. There is no transaction or logging here, and DAO results are returned
 * unchanged.
 */
using System;
using System.Data;
using Logistics.Utility;
using Logistics.DAL;
using Logistics.DAL.Drivers;
using Logistics.Model.Drivers;


namespace Logistics.BusinessFacade.Drivers
{
    public class TruckDaiTanFeeMgr
    {

        /// <summary>
        /// 插入
        /// </summary>
        /// <returns></returns>
        public bool Insert(TruckDaiTanFeeEntity data)
        {
            TruckDaiTanFeeDAO dao = new TruckDaiTanFeeDAO();

            // Month must be derived before the write so it always matches JingBanDate.
            DealMonth(data);

            return dao.Insert(data);

        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <returns></returns>
        public bool Modify(int PKID, TruckDaiTanFeeEntity data)
        {
            TruckDaiTanFeeDAO dao = new TruckDaiTanFeeDAO();

            DealMonth(data);

            return dao.Modify(PKID, data);

        }

        /// <summary>
        /// Builds the Month text as the four-digit year followed by a two-digit month: month 3
        /// appends "03" and month 11 appends "11". This keeps every value the same length, so they
        /// sort in date order as text.
        /// </summary>
        private void DealMonth(TruckDaiTanFeeEntity data)
        {
            int month = data.JingBanDate.Month;
            if (month < 10)
                data.Month = data.JingBanDate.Year + "0" + month;
            else
                data.Month = data.JingBanDate.Year + "" + month;
        }

        /// <summary>
        /// 删除行记录
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public bool Delete(int PKID)
        {
            TruckDaiTanFeeDAO dao = new TruckDaiTanFeeDAO();
            return dao.Delete(PKID);
        }

        /// <summary>
        /// 查询所有
        /// </summary>
        /// <returns></returns>
        public DataSet Find()
        {
            TruckDaiTanFeeDAO dao = new TruckDaiTanFeeDAO();
            return dao.Find();
        }


        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <returns></returns>
        public DataSet Find(string truckNO,int projectId, string start, string end)
        {
            TruckDaiTanFeeDAO dao = new TruckDaiTanFeeDAO();
            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // unreadable text; a null string gives DateTime.MinValue. The result then passes
            // through GetMinTime for the start and GetMaxTime for the end.
            DateTime beginDate = DateTimeHelper.GetMinTime(Convert.ToDateTime(start));
            DateTime endDate = DateTimeHelper.GetMaxTime(Convert.ToDateTime(end));
         

            //输入校验 (车牌号) 
            truckNO = CleanString.CleanInput(truckNO, 100);
            
           

            // After cleaning, an empty truck number stays "" rather than becoming null, unlike
            // BillDispenseMgr.Find.
            return dao.Find(truckNO, projectId, beginDate, endDate);
        }

        /// <summary>
        /// 根据ID查询记录
        /// </summary>
        /// <param name="pkid"></param>
        /// <returns></returns>
        public TruckDaiTanFeeEntity FindById(int pkid)
        {
            TruckDaiTanFeeDAO dao = new TruckDaiTanFeeDAO();
            return dao.FindById(pkid);
        }
    }
}
