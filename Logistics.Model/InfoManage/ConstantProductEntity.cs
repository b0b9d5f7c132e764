/*
 * Plain product record with an int PKID, PriceMode, Package, ProductName, DataState and an int
 * ListOrder. Each property reads or writes its own private field without checks. Unlike the other
 * model classes here, its properties are not virtual and the class is not marked Serializable.
 */
namespace Logistics.Model.InfoManage
{
    /// <summary>
    /// 产品信息实体
    /// </summary>
    public class ConstantProductEntity
    {
        #region property

        #region PKID
        private int _PKID;
        public int PKID
        {
            get
            {
                return _PKID;
            }
            set
            {
                _PKID = value;
            }
        }
        #endregion

        #region PriceMode
        private string _priceMode;
        public string PriceMode
        {
            get
            {
                return _priceMode;
            }
            set
            {
                _priceMode = value;
            }
        }
        /// <summary>
        /// Package sits in the PriceMode region but has its own field and property.
        /// </summary>
        private string _package;
        public string Package
        {
            get
            {
                return _package;
            }
            set
            {
                _package = value;
            }
        }
        #endregion

        #region ProductName
        private string _productName;
        public string ProductName
        {
            get
            {
                return _productName;
            }
            set
            {
                _productName = value;
            }
        }
        #endregion

        #region DataState

        /// <summary>
        /// Held as free text; no values are checked here.
        /// </summary>
        private string _dataState;
        public string DataState
        {
            get
            {
                return _dataState;
            }
            set
            {
                _dataState = value;
            }
        }
        #endregion

        #region ListOrder
        /// <summary>
        /// Non-nullable int, so an unset order reads as 0 and sorts with any real 0.
        /// </summary>
        private int _listOrder;
        public int ListOrder
        {
            get
            {
                return _listOrder;
            }
            set
            {
                _listOrder = value;
            }
        }
        #endregion

        #endregion
    }
}
