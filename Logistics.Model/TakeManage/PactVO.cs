/*
 * View object for a pact that pairs stored columns with display values: start and end city ids and
 * names, truck id and name, main and vice driver ids and names, a state and its name, a line type
 * id and a JingBanRen string. It also carries times (SubscribeTime, GoTime, ArriveTime,
 * OperaterDate), amounts (Carriage, ZhuangCheFee, Deposit, LuoDiFee, Imprest, FixTotalInJine,
 * HuiDanJine, ArriveJine), text flags and two average values. Every member is a plain accessor, so
 * each id and its name are set independently and nothing keeps them in step. A new instance has 0
 * ids, DateTime.MinValue times, null strings and null amounts.
 */
using System;

namespace Logistics.Model.TakeManage
{
    public class PactVO
    {
        /// <summary>
        /// Leaves every field at its default; _PKID is also initialised to 0 explicitly.
        /// </summary>
        public PactVO()
        { }

        #region 添加属性

        /// <summary>
        /// Each name field is filled separately from its id (StartCityID, EndCityID, TruckID,
        /// DriverID, ViceDriverID, State), so changing an id does not update its name.
        /// </summary>
        private string _startCityName;

        public string StartCityName
        {
            get { return _startCityName; }
            set { _startCityName = value; }
        }

        private string _endCityName;

        public string EndCityName
        {
            get { return _endCityName; }
            set { _endCityName = value; }
        }


        private string _truckName;

        public string TruckName
        {
            get { return _truckName; }
            set { _truckName = value; }
        }

        private string _stateName;

        public string StateName
        {
            get { return _stateName; }
            set { _stateName = value; }
        }

        private string _viceDriverName;

        public string ViceDriverName
        {
            get { return _viceDriverName; }
            set { _viceDriverName = value; }
        }

        private string _driverName;

        public string DriverName
        {
            get { return _driverName; }
            set { _driverName = value; }
        }

        /// <summary>
        /// An int, while the other ids in this class are long.
        /// </summary>
        private int _lineTypeID;

        public int LineTypeID
        {
            get { return _lineTypeID; }
            set { _lineTypeID = value; }
        }

        private string _jingBanRen;

        public string JingBanRen
        {
            get { return _jingBanRen; }
            set { _jingBanRen = value; }
        }
        #endregion

         #region  主表

        //预约时间
        private DateTime _subscribeTime;
        /// <summary>
        /// Non-nullable, so an unset time is DateTime.MinValue rather than null; the same holds for
        /// GoTime, ArriveTime and OperaterDate.
        /// </summary>
        public DateTime SubscribeTime
        {
            get
            {
                return _subscribeTime;

            }
            set
            {
                _subscribeTime = value;
            }
        }
         /// <summary>
         /// Amounts here are decimal?, unlike the plain decimals of the fee summary object. Null
         /// means not given, and moving a value into a plain decimal needs ?? or a null check.
         /// </summary>
         private decimal? _carriage;
        public decimal? Carriage
        {
            get
            {
                return _carriage;
            }
            set
            {
                _carriage = value;
            }
        }

        private decimal? _zhuangCheFee;
        public decimal? ZhuangCheFee
        {
            get
            {
                return _zhuangCheFee;
            }
            set
            {
                _zhuangCheFee = value;
            }
        }

        private decimal? _deposit;
        public decimal? Deposit
        {
            get
            {
                return _deposit;
            }
            set
            {
                _deposit = value;
            }
        }

        private decimal? _luoDiFee;
        public decimal? LuoDiFee
        {
            get
            {
                return _luoDiFee;
            }
            set
            {
                _luoDiFee = value;
            }
        }

        private decimal? _imprest;
        public decimal? Imprest
        {
            get
            {
                return _imprest;
            }
            set
            {
                _imprest = value;
            }
        }
        #endregion

        #region 运单号ID

        /// <summary>
        /// A string, not a numeric key like the other ids.
        /// </summary>
        private string _billID;
        public string BillID
        {
            get
            {
                return _billID;
            }
            set
            {
                _billID = value;
            }
        }
        #endregion

        #region 出发城市ID

        private long _startCityID;
        public long StartCityID
        {
            get
            {
                return _startCityID;
            }
            set
            {
                _startCityID = value;
            }
        }
        #endregion

        #region	发车时间
        private DateTime _goTime;
        public DateTime GoTime
        {
            get
            {
                return _goTime;

            }
            set
            {
                _goTime = value;
            }
        }
        #endregion

        #region 到达城市ID

        private long _endCityID;
        public long EndCityID
        {
            get
            {
                return _endCityID;
            }
            set
            {
                _endCityID = value;
            }
        }
        #endregion

        #region	到达时间
        /// <summary>
        /// No check is made that ArriveTime follows GoTime.
        /// </summary>
        private DateTime _arriveTime;
        public DateTime ArriveTime
        {
            get
            {
                return _arriveTime;

            }
            set
            {
                _arriveTime = value;
            }
        }
        #endregion

        #region 车辆管理设备ID

        private long _truckID;
        public long TruckID
        {
            get
            {
                return _truckID;
            }
            set
            {
                _truckID = value;
            }
        }
        #endregion

        #region 车辆管理联系电话
        private string _driverMobile;
        public string DriverMobile
        {
            get
            {
                return _driverMobile;
            }
            set
            {
                _driverMobile = value;
            }
        }
        #endregion

        #region 备注
        private string _remark;
        public string Remark
        {
            get
            {
                return _remark;
            }
            set
            {
                _remark = value;
            }
        }
        #endregion

        #region 主驾驶ID
        private long _driverID;
        public long DriverID
        {
            get
            {
                return _driverID;
            }
            set
            {
                _driverID = value;
            }
        }
        #endregion

        #region 副驾驶ID
        private long _viceDriverID;
        public long ViceDriverID
        {
            get
            {
                return _viceDriverID;
            }
            set
            {
                _viceDriverID = value;
            }
        }
        #endregion

        #region 订单状态
        /// <summary>
        /// A string code displayed through StateName; this class defines no allowed values.
        /// </summary>
        private string _state;
        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
        #endregion

        #region PKID
        /// <summary>
        /// The explicit 0 equals the default for long, so a freshly built instance carries PKID 0.
        /// </summary>
        private long _PKID=0;
        public long PKID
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

        #region 操作员

        private string _operater;
        public string Operater
        {
            get
            {
                return _operater;
            }
            set
            {
                _operater = value;
            }
        }
        #endregion

        #region 记录操作时间

        private DateTime _operaterDate;
        public DateTime OperaterDate
        {
            get
            {
                return _operaterDate;
            }
            set
            {
                _operaterDate = value;
            }
        }
        #endregion

        #region 是否报账

        /// <summary>
        /// A string flag rather than a bool, as is IsBelongCom; no set of values is enforced here.
        /// </summary>
        private string _isBaoZhang;
        public string IsBaoZhang
        {
            get { return _isBaoZhang; }
            set { _isBaoZhang = value; }
        }

        #endregion

        #region 报账最大费用数
        /// <summary>
        /// Nullable like the other amounts, so null and 0 stay distinct.
        /// </summary>
        private decimal? _fixTotalInJine;
        public decimal? FixTotalInJine
        {
            get { return _fixTotalInJine; }
            set { _fixTotalInJine = value; }
        }
        #endregion

        #region 回单押金

        private decimal? _huiDanJine;

        public decimal? HuiDanJine
        {
            get { return _huiDanJine; }
            set { _huiDanJine = value; }
        }

        #endregion

        #region 到达押金

        private decimal? _arriveJine;

        public decimal? ArriveJine
        {
            get { return _arriveJine; }
            set { _arriveJine = value; }
        }

        #endregion

        #region 工资模式

        /// <summary>
        /// Free text; no values are checked here.
        /// </summary>
        private string _salaryStyle;

        public string SalaryStyle
        {
            get { return _salaryStyle; }
            set { _salaryStyle = value; }
        }
        #endregion

        #region 是否本公司车辆

        private string _isBelongCom;

        public string IsBelongCom
        {
            get { return _isBelongCom; }
            set { _isBelongCom = value; }
        }


        #endregion

        #region 平均报账收入

        /// <summary>
        /// AvgBaoZhangOut and AvgDriverSalary are stored values; no average is computed in this
        /// class, so they hold whatever was assigned.
        /// </summary>
        private decimal? _avgBaoZhangOut;

        public decimal? AvgBaoZhangOut
        {
            get { return _avgBaoZhangOut; }
            set { _avgBaoZhangOut = value; }
        }

        #endregion

        #region 司机平均工资

        private decimal? _avgDriverSalary;

        public decimal? AvgDriverSalary
        {
            get { return _avgDriverSalary; }
            set { _avgDriverSalary = value; }
        }

        #endregion
    }
}
