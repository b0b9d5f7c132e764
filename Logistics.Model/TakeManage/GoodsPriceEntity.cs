/*
 * Holds one goods price row for a route from StartCityId to EndCityID: a goods name, a decimal
 * price and a price mode string, keyed by a long Id. GoodsName and PriceMode throw
 * BusinessException on null and keep their previous value; the city IDs and the price are
 * unchecked.
 */
using System;

namespace Logistics.Model.TakeManage
{
    /// <summary>
    /// GoodsPrice object for NHibernate mapped table 'T_GoodsPrice_ls'.
    /// </summary>
    public class GoodsPriceEntity
    {
        #region Member Variables

        protected long _Id;
        /// <summary>
        /// Start and end city IDs are independent longs, so a row whose start equals its end, or
        /// with 0 for either, is accepted.
        /// </summary>
        private long _GP_EndCityID;
        private System.String _GP_GoodsName;
        /// <summary>
        /// Price is a non-nullable decimal, so an unset price reads as 0, and negative prices are
        /// stored as given.
        /// </summary>
        private decimal _GP_Price;
        /// <summary>
        /// PriceMode is a free string: nothing here limits it to a fixed set of modes, and only
        /// null is refused.
        /// </summary>
        private System.String _GP_PriceMode;
        private long _GP_StartCityId;

        #endregion

        #region Public Properties

        /// <summary>
        /// GP_EndCityID.
        /// </summary>
        public virtual long EndCityID
        {
            get { return _GP_EndCityID; }
            set { _GP_EndCityID = value; }
        }

        /// <summary>
        /// GP_GoodsName.
        /// </summary>
        public virtual System.String GoodsName
        {
            get { return _GP_GoodsName; }
            set
            {
                if (value == null)
                    throw new BusinessException("GP_GoodsNameRequired", "GP_GoodsName must not be null.");

                _GP_GoodsName = value;
            }
        }

        /// <summary>
        /// 报价
        /// </summary>
        public virtual decimal Price
        {
            get { return _GP_Price; }
            set { _GP_Price = value; }
        }

        /// <summary>
        /// 报价方式：开单，发车
        /// </summary>
        public virtual System.String PriceMode
        {
            get { return _GP_PriceMode; }
            set
            {
                if (value == null)
                    throw new BusinessException("GP_PriceModeRequired", "GP_PriceMode must not be null.");

                _GP_PriceMode = value;
            }
        }

        /// <summary>
        /// GP_StartCityId.
        /// </summary>
        public virtual long StartCityId
        {
            get { return _GP_StartCityId; }
            set { _GP_StartCityId = value; }
        }

        /// <summary>
        /// Id.
        /// </summary>
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion
    }
}
