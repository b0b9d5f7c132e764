/*
 * Pricing record for a Job between a BeginPoint and an EndPoint, carrying a Course value, two
 * prices (DeadweightPrice and CubagePrice) and an int PKID. Three constructors build it empty,
 * from the six data values, or from those plus PKID. Every property is a plain accessor, and the
 * class stores these values without computing any charge from them.
 */
namespace Logistics.Model.InfoManage
{
    /// <summary>
    /// 计价活动类
    /// </summary>
    public class InsidePriceEntity
    {
        #region constructors

        #region constructor InsidePriceEntity()

        public InsidePriceEntity()
        {
        }
        #endregion

        #region constructor InsidePriceEntity(string job, string beginPoint, string endPoint, decimal course, decimal deadweightPrice, decimal cubagePrice)

        /// <summary>
        /// Leaves PKID at 0. Argument order matters: job, beginPoint and endPoint are all strings,
        /// and course, deadweightPrice and cubagePrice are all decimals, so swapped arguments
        /// compile without error and are stored in the wrong fields.
        /// </summary>
        public InsidePriceEntity(string job, string beginPoint, string endPoint, decimal course, decimal deadweightPrice, decimal cubagePrice)
        {
            _job = job;
            _beginPoint = beginPoint;
            _endPoint = endPoint;
            _course = course;
            _deadweightPrice = deadweightPrice;
            _cubagePrice = cubagePrice;
        }
        #endregion

        #region constructor InsidePriceEntity(int PKID, string job, string beginPoint, string endPoint, decimal course, decimal deadweightPrice, decimal cubagePrice)

        /// <summary>
        /// The PKID parameter hides the property of the same name inside this body, so _PKID = PKID
        /// takes the argument. The key is set alongside the same six values.
        /// </summary>
        public InsidePriceEntity(int PKID, string job, string beginPoint, string endPoint, decimal course, decimal deadweightPrice, decimal cubagePrice)
        {
            _PKID = PKID;
            _job = job;
            _beginPoint = beginPoint;
            _endPoint = endPoint;
            _course = course;
            _deadweightPrice = deadweightPrice;
            _cubagePrice = cubagePrice;
        }
        #endregion

        #endregion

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

        #region JOB
        private string _job;
        public string Job
        {
            get
            {
                return _job;
            }
            set
            {
                _job = value;
            }
        }
        #endregion

        #region BeginPoint
        private string _beginPoint;
        public string BeginPoint
        {
            get
            {
                return _beginPoint;
            }
            set
            {
                _beginPoint = value;
            }
        }
        #endregion

        #region EndPoint
        private string _endPoint;
        public string EndPoint
        {
            get
            {
                return _endPoint;
            }
            set
            {
                _endPoint = value;
            }
        }
        #endregion

        #region Course
        /// <summary>
        /// Plain decimal, not nullable, so an unset Course or price reads as 0 and can't be told
        /// apart from a real zero.
        /// </summary>
        private decimal _course;
        public decimal Course
        {
            get
            {
                return _course;
            }
            set
            {
                _course = value;
            }
        }
        #endregion

        #region DeadweightPrice
        private decimal _deadweightPrice;
        public decimal DeadweightPrice
        {
            get
            {
                return _deadweightPrice;
            }
            set
            {
                _deadweightPrice = value;
            }
        }
        #endregion

        #region CubagePrice
        private decimal _cubagePrice;
        public decimal CubagePrice
        {
            get
            {
                return _cubagePrice;
            }
            set
            {
                _cubagePrice = value;
            }
        }
        #endregion
        #endregion
    }
}
