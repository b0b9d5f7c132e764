/*
 * Defines three plain entities: a fee record for a truck, a gas card with a decimal balance, and a
 * project that carries an IsGasCard flag. A fee record points at other records only through its
 * ProjectID, TruckID and GasCardId values. Nothing in these classes loads, checks or updates what
 * those values point to, so recording a fee leaves any GasCardEntity.CurrentJine unchanged.
 * Status, month and flag fields are free text with no fixed set of values.
 */
namespace Logistics.Model.Drivers{
	using System;

	/// <summary>
	/// 车辆代探费用(TruckDaiTanFee)实体类。
	/// </summary>
	public class TruckDaiTanFeeEntity
	{
		private int _PKID;
		/// <summary>
		/// The amount is text here, while GasCardEntity.CurrentJine is a decimal, so applying a fee
		/// to a card balance needs parsing.
		/// </summary>
		private string _jine;
		private int _truckId;
		private int _projectID;
		private string _memo;
		private string _accountant;
		private string _jingBanRen;
		/// <summary>
		/// Both dates default to DateTime.MinValue when never set.
		/// </summary>
		private DateTime _jingBanDate;
		private string _operater;
		/// <summary>
		/// Free text; the class defines no allowed states and no transitions.
		/// </summary>
		private string _state;
		private string _month;
		/// <summary>
		/// Kept as a string, unlike the int PKID of GasCardEntity, so comparing the two needs a
		/// conversion.
		/// </summary>
		private string _gasCardId;
		private DateTime _operaterDate;
		
		#region Constructors

		public TruckDaiTanFeeEntity()
		{ 
		}
		#endregion

		public int ProjectID
		{
			get
			{
				return _projectID;
			}
			set
			{
				_projectID = value;
			}
		}

		public string GasCardId
		{
			get
			{
				return _gasCardId;
			}
			set
			{
				_gasCardId = value;
			}
		}

		public string JingBanRen
		{
			get
			{
				return _jingBanRen;
			}
			set
			{
				_jingBanRen = value;
			}
		}

		public string Month
		{
			get
			{
				return _month;
			}
			set
			{
				_month = value;
			}
		}

		public string Jine
		{
			get
			{
				return _jine;
			}
			set
			{
				_jine = value;
			}
		}

		public int TruckID
		{
			get
			{
				return _truckId;
			}
			set
			{
				_truckId = value;
			}
		}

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

		public string Accountant
		{
			get
			{
				return _accountant;
			}
			set
			{
				_accountant = value;
			}
		}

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
		public string Memo
		{
			get
			{
				return _memo;
			}
			set
			{
				_memo = value;
			}
		}
		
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

		public DateTime JingBanDate
		{
			get
			{
				return _jingBanDate;
			}
			set
			{
				_jingBanDate = value;
			}
		}
	}

	public class GasCardEntity
	{
		private int _PKID;
		private string _cardNo;
		private string _holder;
		private string _memo;
		/// <summary>
		/// Decimal, so it holds money values without binary rounding. Nothing in this class adds to
		/// or subtracts from it.
		/// </summary>
		private decimal _currentJine;
		
		#region Constructors

		public GasCardEntity()
		{ 
		}
		#endregion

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
	
		public string CardNo
		{
			get
			{
				return _cardNo;
			}
			set
			{
				_cardNo = value;
			}
		}
	
		public string Holder
		{
			get
			{
				return _holder;
			}
			set
			{
				_holder = value;
			}
		}

		public string Memo
		{
			get
			{
				return _memo;
			}
			set
			{
				_memo = value;
			}
		}

		public decimal CurrentJine
		{
			get
			{
				return _currentJine;
			}
			set
			{
				_currentJine = value;
			}
		}
	}

	public class DaiTanProjectEntity
	{
		private int _PKID;
		private string _name;
		private string _memo;
		/// <summary>
		/// A string flag, not a bool. Any text is accepted, and no value is treated specially here.
		/// </summary>
		private string _isGasCard;
		private string _state;
		
		#region Constructors

		public DaiTanProjectEntity()
		{ 
		}
		#endregion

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

		public string IsGasCard
		{
			get
			{
				return _isGasCard;
			}
			set
			{
				_isGasCard = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string Memo
		{
			get
			{
				return _memo;
			}
			set
			{
				_memo = value;
			}
		}
	}
}
