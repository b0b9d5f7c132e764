/*
 * Maintains internal price entries through InsidePriceDAO without opening any transaction here.
 * Insert and Modify clean the Job, BeginPoint and EndPoint text. Each write returns the DAO's
 * boolean result.
 */
using System.Data;

using Logistics.DAL.InfoManage;
using Logistics.Model.InfoManage;

namespace Logistics.BusinessFacade.InfoManage
{
    public class InsidePriceMgr
    {
        #region 内部价格维护相关

        /// <summary>
        /// 供保存或修改内部价格用
        /// </summary>
        /// <param name="insidePriceData"></param>
        public bool Insert(InsidePriceEntity insidePriceData)
        {
            InsidePriceDAO dao = new InsidePriceDAO();

            // Each of the three text fields goes through CleanInput with 100 as the second
            // argument before the DAO sees the entity.
            insidePriceData.Job = CleanString.CleanInput(insidePriceData.Job, 100);
            insidePriceData.BeginPoint = CleanString.CleanInput(insidePriceData.BeginPoint, 100);
            insidePriceData.EndPoint = CleanString.CleanInput(insidePriceData.EndPoint, 100);

            return dao.Insert(insidePriceData);
        }

        /// <summary>
        /// 供保存或修改内部价格用
        /// </summary>
        /// <param name="insidePriceData"></param>
        public bool Modify(InsidePriceEntity insidePriceData)
        {
            InsidePriceDAO dao = new InsidePriceDAO();

            insidePriceData.Job = CleanString.CleanInput(insidePriceData.Job, 100);
            insidePriceData.BeginPoint = CleanString.CleanInput(insidePriceData.BeginPoint, 100);
            insidePriceData.EndPoint = CleanString.CleanInput(insidePriceData.EndPoint, 100);

            // Cleaning matches Insert. No key is passed separately, so the DAO's Modify works from
            // the entity itself.
            return dao.Modify(insidePriceData);
        }

        public bool Delete(int PKID)
        {
            InsidePriceDAO dao = new InsidePriceDAO();

            return dao.Delete(PKID);
        }

        public DataSet Find(string job)
        {
            InsidePriceDAO dao = new InsidePriceDAO();
            job = CleanString.CleanInput(job, 100);
            // A job that is empty after cleaning becomes null, so an empty search reaches the DAO
            // as null rather than an empty string.
            job = job.Length <= 0 ? null : job;
            return dao.Find(job);
        }


        public InsidePriceEntity Get(int PKID)
        {
            InsidePriceDAO dao = new InsidePriceDAO();

            return dao.Get(PKID);
        }

        public DataSet GetJobs()
        {
            InsidePriceDAO dao = new InsidePriceDAO();

            // Returns whatever the DAO's GetJobs yields, with no arguments or filtering here.
            return dao.GetJobs();
        }

        #endregion
    }
}
