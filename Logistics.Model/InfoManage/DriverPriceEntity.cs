/*
 * Holds one price line for a driver on a route from a start point to an end point: a course value
 * and prices by weight and by volume. Both filled constructors set every price field, and one of
 * them also sets PKID. The class does no pricing maths itself.
 */
namespace Logistics.Model.InfoManage
{
    /// <summary>
    /// DriverPriceEntity实体
    /// 日期：2010-07-26
    /// </summary>
    public class DriverPriceEntity
    {
        public DriverPriceEntity()
        { }

        /// <summary>
        /// PKID stays 0 here.
        /// </summary>
        public DriverPriceEntity(int driverPKID, string beginPoint, string endPoint, decimal course, decimal deadweightPrice, decimal cubagePrice)
        { 
            _driverPKID = driverPKID; 
            _beginPoint = beginPoint; 
            _endPoint = endPoint; 
            _course = course; 
            _deadweightPrice = deadweightPrice; 
            _cubagePrice = cubagePrice; 
        }

        public DriverPriceEntity(int PKID, int driverPKID, string beginPoint, string endPoint, decimal course, decimal deadweightPrice, decimal cubagePrice)
        {
            _PKID = PKID; 
            _driverPKID = driverPKID; 
            _beginPoint = beginPoint; 
            _endPoint = endPoint; 
            _course = course; 
            _deadweightPrice = deadweightPrice; 
            _cubagePrice = cubagePrice; 
        }

        #region 属性
        private int _PKID;
        /// <summary>
        /// The driver key is an int, matching the int PKID.
        /// </summary>
        private int _driverPKID;
        private string _beginPoint;
        private string _endPoint;
        /// <summary>
        /// All three numbers are non-nullable decimals. A price that was never set reads as 0, not
        /// null, and cannot be told apart from a real zero price.
        /// </summary>
        private decimal _course;
        /// <summary>
        /// The deadweight and cubage prices are kept separately; nothing here chooses between them
        /// or combines them, so the caller does that.
        /// </summary>
        private decimal _deadweightPrice;
        private decimal _cubagePrice;

        public int PKID
        {
            get{return _PKID;}
            set
            {this._PKID = value;}
        }
        public int DriverPKID
        {
            get{return _driverPKID;}
            set
            {this._driverPKID = value;}
        }
        public string BeginPoint
        {
            get{return _beginPoint;}
            set
            {this._beginPoint = value;}
        }
        public string EndPoint
        {
            get{return _endPoint;}
            set
            {this._endPoint = value;}
        }
        public decimal Course
        {
            get{return _course;}
            set
            {this._course = value;}
        }
        public decimal DeadweightPrice
        {
            get{return _deadweightPrice;}
            set
            {this._deadweightPrice = value;}
        }
        public decimal CubagePrice
        {
            get{return _cubagePrice;}
            set
            {this._cubagePrice = value;}
        }
   
        #endregion
    }
}
