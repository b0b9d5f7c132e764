/*
 * Data holder for one pact: route cities and times, truck and drivers, fee amounts such as
 * Imprest, Deposit and Carriage, settlement fields and operator stamps. Every property reads and
 * writes its own field with no checks, and nothing is computed, so averages such as
 * AvgDriverSalary hold only what a caller stored. There is no equality override.
 */
using System;
namespace Logistics.Model.TakeManage
{
	public class PactEntity
	{
		public PactEntity()
		{}
		#region Model
		private long _PKID;
		private string _billID;
		/// <summary>
		/// City IDs are non-nullable longs, so an unset start or end city reads as 0.
		/// </summary>
		private long _startCityID;
		/// <summary>
		/// GoTime, ArriveTime, SubscribeTime and OperaterDate are non-nullable, so unset values
		/// read as DateTime.MinValue, and no check keeps ArriveTime after GoTime.
		/// </summary>
		private DateTime _goTime;
		private long _endCityID;
		private DateTime _arriveTime;
		private string _driverMobile;
		private string _remark;
		/// <summary>
		/// DriverID, ViceDriverID and TruckID are plain longs, so a missing vice driver cannot be
		/// null and reads as 0.
		/// </summary>
		private long _driverID;
		private string _state;
		/// <summary>
		/// Money fields are decimal?, so null and 0 differ; lifted addition such as 100m + null
		/// yields null.
		/// </summary>
		private decimal? _imprest;
		private decimal? _luoDiFee;
		private decimal? _deposit;
		private decimal? _zhuangCheFee;
		private decimal? _carriage;
		private DateTime _subscribeTime;
		private string _operater;
		private DateTime _operaterDate;
		private long _viceDriverID;
		private long _truckID;
		/// <summary>
		/// IsBaoZhang and IsBelongCom are flags kept as strings, with no allowed values checked.
		/// </summary>
		private string _isBaoZhang;
		private decimal? _fixTotalInJine;
		private decimal? _huiDanJine;
		private decimal? _arriveJine;
		private string _salaryStyle;
		private string _isBelongCom;
		private string _jingBanRen;
		/// <summary>
		/// Stored as given and not derived from FixTotalInJine or any other amount.
		/// </summary>
		private decimal? _avgBaoZhangOut;
		private decimal? _avgDriverSalary;
        /// <summary>
        /// An int, like LineTypeID on the freight bill entity.
        /// </summary>
        private int _lineTypeID;
        /// <summary>
        /// Backs TruckOrder; its lowercase name differs from the property's casing.
        /// </summary>
        private int _truckorder;
        public int LineTypeID
        {
            set { _lineTypeID = value; }
            get { return _lineTypeID; }
        }
		public string JingBanRen
		{
			set{ _jingBanRen=value;}
			get{return _jingBanRen;}
		}
		public DateTime SubscribeTime
		{
			set{ _subscribeTime=value;}
			get{return _subscribeTime;}
		}
		public decimal? Carriage
		{
			set{ _carriage=value;}
			get{return _carriage;}
		}
		public decimal? ZhuangCheFee
		{
			set{ _zhuangCheFee=value;}
			get{return _zhuangCheFee;}
		}
		public decimal? Deposit
		{
			set{ _deposit=value;}
			get{return _deposit;}
		}
		public decimal? LuoDiFee
		{
			set{ _luoDiFee=value;}
			get{return _luoDiFee;}
		}
		public decimal? Imprest
		{
			set{ _imprest=value;}
			get{return _imprest;}
		}
		public string BillID
		{
			set{ _billID=value;}
			get{return _billID;}
		}
		public long StartCityID
		{
			set{ _startCityID=value;}
			get{return _startCityID;}
		}
		public DateTime GoTime
		{
			set{ _goTime=value;}
			get{return _goTime;}
		}
		public long EndCityID
		{
			set{ _endCityID=value;}
			get{return _endCityID;}
		}
		public DateTime ArriveTime
		{
			set{ _arriveTime=value;}
			get{return _arriveTime;}
		}
		public long TruckID
		{
			set{ _truckID=value;}
			get{return _truckID;}
		}
		public string DriverMobile
		{
			set{ _driverMobile=value;}
			get{return _driverMobile;}
		}
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		public long DriverID
		{
			set{ _driverID=value;}
			get{return _driverID;}
		}
		public long ViceDriverID
		{
			set{ _viceDriverID=value;}
			get{return _viceDriverID;}
		}
		public string State
		{
			set{ _state=value;}
			get{return _state;}
		}
		public long PKID
		{
			set{ _PKID=value;}
			get{return _PKID;}
		}
		public string Operater
		{
			set{ _operater=value;}
			get{return _operater;}
		}
		public DateTime OperaterDate
		{
			set{ _operaterDate=value;}
			get{return _operaterDate;}
		}
		public string IsBaoZhang
		{
			set{ _isBaoZhang=value;}
			get{return _isBaoZhang;}
		}
		public decimal? FixTotalInJine
		{
			set{ _fixTotalInJine=value;}
			get{return _fixTotalInJine;}
		}
		public decimal? HuiDanJine
		{
			set{ _huiDanJine=value;}
			get{return _huiDanJine;}
		}
		public decimal? ArriveJine
		{
			set{ _arriveJine=value;}
			get{return _arriveJine;}
		}
		public string SalaryStyle
		{
			set{ _salaryStyle=value;}
			get{return _salaryStyle;}
		}
		public string IsBelongCom
		{
			set{ _isBelongCom=value;}
			get{return _isBelongCom;}
		}
		public decimal? AvgBaoZhangOut
		{
			set{ _avgBaoZhangOut=value;}
			get{return _avgBaoZhangOut;}
		}
		public decimal? AvgDriverSalary
		{
			set{ _avgDriverSalary=value;}
			get{return _avgDriverSalary;}
		}
        public int TruckOrder
        {
            set { _truckorder= value; }
            get { return _truckorder; }
        }
		#endregion Model

	}
}
