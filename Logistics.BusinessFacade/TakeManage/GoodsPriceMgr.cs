/*
 * Looks up and saves goods prices between cities. GetGoodsPriceEntity cleans the goods name and
 * price mode and asks GoodsPriceDAO for matching prices on the route. It returns the first match,
 * or a new empty entity rather than null when the list is empty. Save inserts when Id is 0 and
 * updates otherwise, inside an NHHelper transaction that rolls back, logs and rethrows on error.
 */
using System;
using System.Collections.Generic;
using Logistics.DAL.TakeManage;
using Logistics.Model.TakeManage;
using Logistics.DAL;
using log4net;
using System.Data;

namespace Logistics.BusinessFacade.TakeManage
{
    /// <summary>
    /// 货物价格管理
    /// </summary>
    public class GoodsPriceMgr
    {
        private ILog log = LogManager.GetLogger(typeof(GoodsPriceMgr));

        /// <summary>
        /// 获取货物价格
        /// </summary>
        /// <param name="startCityId"></param>
        /// <param name="endCityId"></param>
        /// <param name="goodsName"></param>
        /// <param name="priceMode"></param>
        /// <returns></returns>
        public GoodsPriceEntity GetGoodsPriceEntity(long startCityId, long endCityId, string goodsName, string priceMode)
        {
            goodsName = CleanString.CleanInput(goodsName, 50);
            priceMode = CleanString.CleanInput(priceMode, 50);

            GoodsPriceDAO goodsPriceDao = new GoodsPriceDAO();
            IList<GoodsPriceEntity> GoodsPriceList = goodsPriceDao.GetGoodsPrice(startCityId, endCityId, goodsName, priceMode);

            // With several matches only index 0 is used, so the DAO's ordering decides which price
            // is returned.
            if (GoodsPriceList.Count > 0)
            {
                return GoodsPriceList[0];
            }

            // A fresh entity is returned when nothing matches, so callers can read its fields
            // without a null check.
            return new GoodsPriceEntity();
        }

        /// <summary>
        /// 货物价格信息查询
        /// </summary>
        /// <param name="PKID"></param>
        /// <returns></returns>
        public GoodsPriceEntity GetEntity(long PKID)
        {
            GoodsPriceDAO dao = new GoodsPriceDAO();
            return dao.GetById(PKID);
        }

        public void Save(GoodsPriceEntity entity)
        {
            try
            {
                NHHelper.Instance.BeginTransaction();
                GoodsPriceDAO dao = new GoodsPriceDAO();
                //保存新增
                if (entity.Id == 0)
                {
                    dao.Save(entity);
                }
                else //保存修改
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

        /// <summary>
        /// City ids are taken as strings here, unlike in GetGoodsPriceEntity, and reach the DAO
        /// without cleaning.
        /// </summary>
        public DataSet Find(string startCityId, string endCityId)
        {
            GoodsPriceDAO dao = new GoodsPriceDAO();
            return dao.Find(startCityId, endCityId);
        }

        /// <summary>
        /// Returns every stored price through GetAll.
        /// </summary>
        public List<GoodsPriceEntity> Find()
        {
            GoodsPriceDAO dao = new GoodsPriceDAO();
            return dao.GetAll();
        }
    }
}
