/*
 * Plain data holder for one truck record, where each property reads and writes its own private
 * field with no checks, so any value, null included, is stored as given. Every size, load and
 * licence value is a string, so callers must parse figures such as Load or Length themselves.
 * There is no Equals or GetHashCode override, so two instances with the same PKID compare as
 * different objects.
 */
namespace Logistics.Model.InfoManage
{
	public class TruckEntity
	{
		public TruckEntity()
		{}
		#region Model
		private long _PKID;
		/// <summary>
		/// No property is named after this field; it is read and written only through TruckNo.
		/// </summary>
		private string _carID;
		/// <summary>
		/// Kept as text like Load, Length, Width and Height, so no unit or number format is
		/// enforced.
		/// </summary>
		private string _cubage;
		private string _load;
		private string _state;
		private string _carType;
		private string _length;
		private string _unit;
		private string _unitTel;
		private string _drivingLicence;
		private string _runningLicence;
		private string _workingLicence;
		private string _safetyLicence;
		private string _width;
		private string _height;
		private string _stand;
		private string _engine;
		private string _remark;
		private string _belongCom;
		private string _dataState;
		public string DataState
		{
			set{ _dataState=value;}
			get{return _dataState;}
		}
		public string BelongCom
		{
			set{ _belongCom=value;}
			get{return _belongCom;}
		}
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		public string Width
		{
			set{ _width=value;}
			get{return _width;}
		}
		public string Height
		{
			set{ _height=value;}
			get{return _height;}
		}
		public string Stand
		{
			set{ _stand=value;}
			get{return _stand;}
		}
		public string Engine
		{
			set{ _engine=value;}
			get{return _engine;}
		}
		/// <summary>
		/// Defaults to 0 on a new instance, and this class never assigns it.
		/// </summary>
		public long PKID
		{
			set{ _PKID=value;}
			get{return _PKID;}
		}
		public string TruckNo
		{
			set{ _carID=value;}
			get{return _carID;}
		}
		public string Cubage
		{
			set{ _cubage=value;}
			get{return _cubage;}
		}
		public string Load
		{
			set{ _load=value;}
			get{return _load;}
		}
		public string State
		{
			set{ _state=value;}
			get{return _state;}
		}
		public string CarType
		{
			set{ _carType=value;}
			get{return _carType;}
		}
		public string Length
		{
			set{ _length=value;}
			get{return _length;}
		}
		public string Unit
		{
			set{ _unit=value;}
			get{return _unit;}
		}
		public string UnitTel
		{
			set{ _unitTel=value;}
			get{return _unitTel;}
		}
		public string DrivingLicence
		{
			set{ _drivingLicence=value;}
			get{return _drivingLicence;}
		}
		public string RunningLicence
		{
			set{ _runningLicence=value;}
			get{return _runningLicence;}
		}
		public string WorkingLicence
		{
			set{ _workingLicence=value;}
			get{return _workingLicence;}
		}
		public string SafetyLicence
		{
			set{ _safetyLicence=value;}
			get{return _safetyLicence;}
		}
		#endregion Model

	}
}
