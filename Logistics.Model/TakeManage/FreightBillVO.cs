/*
 * Carries every field of one freight bill: consignor and receiver details, city ids and names, the
 * charges, payment and handling flags, and record-keeping data. Money fields are
 * Nullable<decimal>, so an amount that was never entered reads null rather than 0, while yes/no
 * markers such as HasDaiShouKuan, IfBalanced and IsTuiHuo are free strings. Every property only
 * stores and returns its field. No total is computed, no flag is tied to its amount and no city
 * name is looked up from its id, so whatever fills the object must keep these consistent.
 */
namespace Logistics.Model.TakeManage{
	public class FreightBillVO{
		private long _PKID;
		private string _billCode;
		private string _goodsno;

		/// <summary>
		/// Customer ids are strings here, while the city ids below are longs, and nothing checks
		/// that either refers to an existing record.
		/// </summary>
		private string _consignmentCustomerID;
		private string _consignmentCustomerName;
		private string _consignmentCustomerTel;
		private string _consignmentCustomerAddress;
		/// <summary>
		/// Not nullable, so an unset ConsignDate reads DateTime.MinValue, unlike the nullable
		/// amounts.
		/// </summary>
		private System.DateTime _consignmentDate;
		private long _consignmentCityID;
		

		/// <summary>
		/// Exposed as ConsignMobile, while the receiver's counterpart is InceptCustomerMobile; the
		/// names differ only at the property level.
		/// </summary>
		private string _consignmentMobile;
		private string _inceptCustomerID;
		private string _inceptCustomerName;
		private string _inceptCustomerTel;
		private string _inceptCustomerAddress;
		private long _inceptCityID;
	
		private string _inceptCustomerMobile;
		
		private string _hasDaiShouKuan;
		/// <summary>
		/// Nullable so that "no amount" differs from 0. HasDaiShouKuan is a separate string, and
		/// setting one never changes the other.
		/// </summary>
		private System.Nullable<decimal> _daiShouKuan;
		private System.Nullable<decimal> _daiShouKuanCommision;

		/// <summary>
		/// Exposed through the DaiShouKuanChange property rather than a property named after the
		/// field.
		/// </summary>
		private System.Nullable<decimal> _daiShouChange;
		private string _transferStyle;
		private string _transferDot;
		private System.Nullable<decimal> _transferExpense;
		private string _paymentMode;
		private System.Nullable<decimal> _brokerage;
		private System.Nullable<decimal> _deliverExpense;
		private System.Nullable<decimal> _carriage;
		private System.Nullable<decimal> _insurance;
		private System.Nullable<decimal> _jiaJiExpenses;
		private System.Nullable<decimal> _alreadyPayment;
		private System.Nullable<decimal> _actualArrearage;
		/// <summary>
		/// Not derived from the charges. Adding the charges with C# lifted operators gives null if
		/// any of them is null: Carriage 100 plus Insurance null yields null, so use
		/// GetValueOrDefault() where an absent amount should count as 0.
		/// </summary>
		private System.Nullable<decimal> _accountReceivable;
		private System.Nullable<decimal> _huoDaoPayment;
		private string _IfBalanced;
		private System.Nullable<decimal> _freightValue;

		private System.Nullable<decimal> _daiDianKuan;
		private System.Nullable<decimal> _dianDianExpenses;
		private string _hasDaiDianKuan;
		private string _remark;
		private string _hasQianDan;
		private string _tiFuQianZhang;
		private int _lineTypeID;
		private string _billType;
		
		private string _retakeMode;
		private string _isTuiHuo;
		private string _dataState;
		private string _currentEvent;

		private string _recorder;		
		private System.DateTime _recordDate;
		/// <summary>
		/// Nullable, so a bill with no employee reads null rather than 0.
		/// </summary>
		private System.Nullable<long> _employeePKID;
		private string _operator;
		private string _yanHuo;

		/// <summary>
		/// A display string kept apart from the decimal Brokerage; it is not formatted from
		/// Brokerage here.
		/// </summary>
		private string _brokerageUnPaidDisplay;
		/// <summary>
		/// Both city names are stored beside ConsignCityID and InceptCityID but are never looked up
		/// from them, so changing an id leaves the matching name stale.
		/// </summary>
		private string _consignmentCityName;
		private string _inceptCityName;


		public string BrokerageUnPaidDisplay
		{
			get{	
				return  _brokerageUnPaidDisplay;
			}
			set{	
				_brokerageUnPaidDisplay=value;
			}
		}


		public string HasDaiShouKuan
		{
			get{	
				return  _hasDaiShouKuan;
			}
			set{	
				_hasDaiShouKuan=value;
			}
		}

		public string CurrentEvent
		{
			get{	
				return  _currentEvent;
			}
			set{	
				_currentEvent=value;
			}
		}
		public string DataState
		{
			get{	
				return  _dataState;
			}
			set{	
				_dataState=value;
			}
		}
		
		
		public string TransferStyle
		{
			get{	
				return  _transferStyle;
			}
			set{	
				_transferStyle=value;
			}
		}
		
		public string BillType
		{
			// Any text is stored, and no bill types are defined here.
			get{			
				return  _billType;
			}
			set{	
				
				_billType=value;
			}
		}
		
		public int LineTypeID
		{
			get{			
				return  _lineTypeID;
			}
			set{			
				
				// Any int is stored, and 0 is also what an unset LineTypeID reads.
				_lineTypeID=value;
			}
		}
		
		public System.Nullable<decimal> AccountReceivable
		{
			get{		

				// Returns the stored receivable as is. It does not change when Carriage, Insurance
				// or other charges are set.
				return  _accountReceivable;
			}
			set{	

				_accountReceivable=value;
			}
		}
		
		public string Remark
		{
			get{			
				return  _remark;
			}
			set{	
				
				_remark=value;
			}
		}
		
		public string Operator
		{
			get{			
				return  _operator;
			}
			set{			
				
				_operator=value;
			}
		}
		
		
		public string ConsignMobile
		{
			get{			
				return  _consignmentMobile;
			}
			set{	
				
				_consignmentMobile=value;
			}
		}
		
		public string InceptCustomerMobile
		{
			get{		
				
				return  _inceptCustomerMobile;
			}
			set{	
				
				_inceptCustomerMobile=value;
			}
		}
		
		public System.Nullable<long> EmployeePKID
		{
			get{			
				
				return  _employeePKID;
			}
			set{			

				_employeePKID=value;
			}
		}
		
		public System.Nullable<decimal> Insurance
		{
			get{		

				return  _insurance;
			}
			set{	

				_insurance=value;
			}
		}
		
		public System.Nullable<decimal> Carriage
		{
			get{		

					return  _carriage;
			}
			set{	

					_carriage=value;
			}
		}
		
		public System.Nullable<decimal> DeliverExpense
		{
			get{		

				return  _deliverExpense;
			}
			set{	

				_deliverExpense=value;
			}
		}
		
		public System.Nullable<decimal> DaiShouKuanChange
		{
			get{		

				return  _daiShouChange;
			}
			set{	

				_daiShouChange=value;
			}
		}

		public System.Nullable<decimal> Brokerage
		{
			get{					
				return  _brokerage;
			}
			set{	
				
				_brokerage=value;
			}
		}

		public System.Nullable<decimal> TransferExpense
		{
			get{		

				return  _transferExpense;
			}
			set{	

				_transferExpense=value;
			}
		}
		
		public string TransferDot
		{
			get{		
				
				return  _transferDot;
			}
			set{	
				
				
				_transferDot=value;
			}
		}
		
		
		public long PKID
		{
			get{			

				// Reads 0 until set; the class never assigns it.
				return  _PKID;
			}
			set{			

				_PKID=value;
			}
		}
		
		public string BillCode
		{
			get{		

				return  _billCode;
			}
			set{	

				_billCode=value;
			}
		}


		public string GoodsNO
		{
			get{		

				return  _goodsno;
			}
			set{	

				_goodsno=value;
			}
		}
		
		public string ConsignCustomerID
		{
			get{			

				return  _consignmentCustomerID;
			}
			set{			

				_consignmentCustomerID=value;
			}
		}
		
		public string ConsignCustomerName
		{
			get{			
				return  _consignmentCustomerName;
			}
			set{	

				_consignmentCustomerName=value;
			}
		}
		
		public string ConsignCustomerTel
		{
			get{			
				return  _consignmentCustomerTel;
			}
			set{	

				_consignmentCustomerTel=value;
			}
		}
		
		public string ConsignCustomerAddress
		{
			get{			
			
				
				return  _consignmentCustomerAddress;
			}
			set{	

				_consignmentCustomerAddress=value;
			}
		}
		
		
		
		
		
		public string InceptCustomerID
		{
			get{		

				return  _inceptCustomerID;
			}
			set{	

				_inceptCustomerID=value;
			}
		}
		
		public string InceptCustomerName
		{
			get{			

				return  _inceptCustomerName;
			}
			set{			

				_inceptCustomerName=value;
			}
		}
		
		public string InceptCustomerTel
		{
			get{			

				return  _inceptCustomerTel;
			}
			set{			

				_inceptCustomerTel=value;
			}
		}
		
		public string InceptCustomerAddress
		{
			get{		

				return  _inceptCustomerAddress;
			}
			set{	

				_inceptCustomerAddress=value;
			}
		}
		
		
		
		
		public System.DateTime ConsignDate
		{
			get{			
				return  _consignmentDate;
			}
			set{			

				_consignmentDate=value;
			}
		}
		
		public long ConsignCityID
		{
			get{			

				return  _consignmentCityID;
			}
			set{			

				_consignmentCityID=value;
			}
		}

		public long InceptCityID
		{
			get{			

				return  _inceptCityID;
			}
			set{			

				_inceptCityID=value;
			}
		}
		
	
		public System.Nullable<decimal> DaiShouKuan
		{
			get{		

				return  _daiShouKuan;
			}
			set{	

				// Setting the amount leaves DaiShouKuanCommision unchanged, because the commission
				// is not computed from it.
				_daiShouKuan=value;
			}
		}
		
		public System.Nullable<decimal> DaiShouKuanCommision
		{
			get{		

				return  _daiShouKuanCommision;
			}
			set{	

				_daiShouKuanCommision=value;
			}
		}

	public string PaymentMode
	{
		get{			

			return  _paymentMode;
		}
		set{			

			_paymentMode=value;
		}
	}
	
	public string RetakeMode
	{
		get{		

			return  _retakeMode;
		}
		set{	

			_retakeMode=value;
		}
	}	
		
	

	
	
	
	public string Recorder
	{
		get{			

			return  _recorder;
		}
		set{			

			_recorder=value;
		}
	}
		
	
	public System.DateTime RecordDate
	{
		get{			

			return  _recordDate;
		}
		set{			

			// Set only by callers; the object never stamps the current time itself.
			_recordDate=value;
		}
	}
	
	
	
	
	/// <summary>
	/// Free text, like the other yes/no markers, so code comparing it must use the exact string
	/// that was stored.
	/// </summary>
	public string IsTuiHuo
	{
		get{		

			return  _isTuiHuo;
		}
		set{	

			_isTuiHuo=value;
		}
	}
	
	
	
	
	
	public string IfBalanced
	{
		get{		

			// A string marker, not a bool. No value is defined or checked here, and setting it
			// does not touch AlreadyPayment or ActualArrearage.
			return  _IfBalanced;
		}
		set{	

			_IfBalanced=value;
		}
	}
	
	
	public System.Nullable<decimal> FreightValue
	{
		get{		

			return  _freightValue;
		}
		set{	

			_freightValue=value;
		}
	}
	
	
	public string YanHuo
	{
		get{		

			return  _yanHuo;
		}
		set{	

			_yanHuo=value;
		}
	}
	
	
	public System.Nullable<decimal> HuoDaoPayment
	{
		get{			
			
			
		
			// Returned as stored, not recomputed from AccountReceivable or AlreadyPayment.
			return  _huoDaoPayment;
		}
		set{			
			
			_huoDaoPayment=value;
		}
	}
		
	
	public string HasQianDan
	{
		get{		

			return  _hasQianDan;
		}
		set{	

			_hasQianDan=value;
		}
	}	
		
	
	
	

	
	
	
	public System.Nullable<decimal> JiaJiExpenses
	{
		get{			
		
			return  _jiaJiExpenses;
		}
		set{			
			
			_jiaJiExpenses=value;
		}
	}
	
	
	
	
	public System.Nullable<decimal> AlreadyPayment
	{
		get{		

			return  _alreadyPayment;
		}
		set{	

			_alreadyPayment=value;
		}
	}
	
	public System.Nullable<decimal> ActualArrearage
	{
		get{		

			// Null, 0 and a positive amount are three distinct states, so a caller reading this as
			// a number must decide what null means.
			return  _actualArrearage;
		}
		set{	

			_actualArrearage=value;
		}
	}
		
	
	
	
	public string TiFuQianZhang
	{
		get{		

			return  _tiFuQianZhang;
		}
		set{	

			_tiFuQianZhang=value;
		}
	}	
		
		
		
		
		
		
		
		
		
		
		

	
	
	
	public string HasDaiDianKuan
	{
		get{			
			// Independent of DaiDianKuan: setting this string flag to any text neither requires
			// nor clears the amount.
			return  _hasDaiDianKuan;
		}
		set{	

			_hasDaiDianKuan=value;
		}
	}
		
	public System.Nullable<decimal> DaiDianKuan
	{
		get{		

			return  _daiDianKuan;
		}
		set{	

			_daiDianKuan=value;
		}
	}
	
	
	public System.Nullable<decimal> DianDianExpenses
	{
		get{		
			
			// An amount separate from DaiDianKuan, and neither is derived from the other.
			return  _dianDianExpenses;
		}
		set{	

			_dianDianExpenses=value;
		}
	}
	
		public string InceptCityName
		{
			get{			
				return  _inceptCityName;
			}
			set{			
				
				_inceptCityName=value;
			}
		}
		
		public string ConsignCityName
		{
			get{			
				return _consignmentCityName;
			}
			set{			
				
				_consignmentCityName=value;
			}
		}
	}
}
