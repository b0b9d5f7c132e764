/*
 * Carries the finance figures of one freight bill. Each charge has a planned value and an
 * Act-prefixed actual value, and there are totals as well, all stored as strings. The class only
 * stores what it is given: it parses nothing, computes no totals and checks no field, so
 * YingShouSum and ActSum match their parts only if the code that fills them makes them match.
 * After the empty constructor, every string is null and PKID and FreightBillID are 0.
 */
namespace Logistics.Model.BalanceManage
{
	/// <summary>
	/// 运单财务费用(FreightBillFinance)实体类。
	/// </summary>
	public class FreightBillFinanceEntity
	{
		#region Private Members
		
		/// <summary>
		/// Starts at 0, and the class never assigns it itself.
		/// </summary>
		private int _pkid;
		/// <summary>
		/// Plain int link to a freight bill, and nothing here loads or checks that bill.
		/// GatheringBalanceEntity keeps its FreightBillID as a string, so joining the two needs a
		/// conversion.
		/// </summary>
		private int _freightBillID;
		/// <summary>
		/// All amounts below are text. A value such as "12.50", an empty string and a non-numeric
		/// string are stored alike, so summing them requires parsing first.
		/// </summary>
		private string _carriage;
		private string _commissionFund;
		private string _commissionFee;
		private string _transferExpense;
		private string _deliverExpense;
		private string _daiDianKuan;
		private string _yingShouSum;
		private string _huiKou;
		private string _jiaJiFee;
		private string _baoXianFee;
		/// <summary>
		/// Each Act field mirrors the planned field of the same name, and setting one side never
		/// touches the other.
		/// </summary>
		private string _actCarriage;
		private string _actCommissionFund;
		private string _actCommissionFee;
		private string _actTransferExpense;
		private string _actDeliverExpense;
		private string _actDaiDianKuan;
		private string _actJiaJiFee;
		private string _actBaoXianFee;
		private string _daiZhang;
		private string _actSum;
	

		#endregion

		#region Public Properties
		#endregion
		
		#region Constructors

		/// <summary>
		/// Leaves every field at its default, so an object built this way reads null for each
		/// amount until it is set.
		/// </summary>
		public FreightBillFinanceEntity()
		{ 
		}
		
		#endregion

		#region PKID
		/// <summary>
		/// _
		/// </summary>
		public int PKID
		{
			get
			{
				return _pkid;
			}
			set
			{
				// Any int is accepted, including 0 and negatives, and nothing here enforces
				// uniqueness.
				_pkid = value;
			}
		}
		#endregion

		#region FreightBillID
		/// <summary>
		/// FreightBillID
		/// </summary>
		public int FreightBillID
		{
			get
			{
				return _freightBillID;
			}
			set
			{
				_freightBillID = value;
			}
		}
		#endregion

		#region Carriage
		/// <summary>
		/// 里程价格(Carriage)
		/// </summary>
		public string Carriage
		{
			get
			{
				return _carriage;
			}
			set
			{
				// Assigned as is, with no trimming, no null check and no number format check.
				_carriage = value;
			}
		}
		#endregion

		#region CommissionFund
		/// <summary>
		/// 代收基金金额(CommissionFund)
		/// </summary>
		public string CommissionFund
		{
			get
			{
				return _commissionFund;
			}
			set
			{
				_commissionFund = value;
			}
		}
		#endregion

		#region CommissionFee
		/// <summary>
		/// 代收手续费(CommissionFee)
		/// </summary>
		public string CommissionFee
		{
			get
			{
				return _commissionFee;
			}
			set
			{
				_commissionFee = value;
			}
		}
		#endregion

		#region TransferExpense
		/// <summary>
		/// 搬运费用(TransferExpense)
		/// </summary>
		public string TransferExpense
		{
			get
			{
				return _transferExpense;
			}
			set
			{
				_transferExpense = value;
			}
		}
		#endregion

		#region DeliverExpense
		/// <summary>
		/// 送货费用(DeliverExpense)
		/// </summary>
		public string DeliverExpense
		{
			get
			{
				return _deliverExpense;
			}
			set
			{
				_deliverExpense = value;
			}
		}
		#endregion

		#region DaiDianKuan
		/// <summary>
		/// 代垫款(DaiDianKuan)
		/// </summary>
		public string DaiDianKuan
		{
			get
			{
				return _daiDianKuan;
			}
			set
			{
				_daiDianKuan = value;
			}
		}
		#endregion

		#region YingShouSum
		/// <summary>
		/// 应收合计(YingShouSum)
		/// </summary>
		public string YingShouSum
		{
			// Returns the stored text only. It is not recomputed from Carriage, CommissionFee and
			// the other charges when those change.
			get
			{
				return _yingShouSum;
			}
			set
			{
				_yingShouSum = value;
			}
		}
		#endregion

		#region HuiKou
		/// <summary>
		/// 会员扣除(HuiKou)
		/// </summary>
		public string HuiKou
		{
			get
			{
				return _huiKou;
			}
			set
			{
				_huiKou = value;
			}
		}
		#endregion

		#region JiaJiFee
		/// <summary>
		/// 加急费(JiaJiFee)
		/// </summary>
		public string JiaJiFee
		{
			get
			{
				return _jiaJiFee;
			}
			set
			{
				_jiaJiFee = value;
			}
		}
		#endregion

		#region BaoXianFee
		/// <summary>
		/// 保险(BaoXianFee)
		/// </summary>
		public string BaoXianFee
		{
			get
			{
				return _baoXianFee;
			}
			set
			{
				_baoXianFee = value;
			}
		}
		#endregion

		#region ActCarriage
		/// <summary>
		/// 实际里程(ActCarriage)
		/// </summary>
		public string ActCarriage
		{
			get
			{
				return _actCarriage;
			}
			set
			{
				_actCarriage = value;
			}
		}
		#endregion

		#region ActCommissionFund
		/// <summary>
		/// 实际代收基金(ActCommissionFund)
		/// </summary>
		public string ActCommissionFund
		{
			get
			{
				return _actCommissionFund;
			}
			set
			{
				_actCommissionFund = value;
			}
		}
		#endregion

		#region ActCommissionFee
		/// <summary>
		/// 实际代收手续费(ActCommissionFee)
		/// </summary>
		public string ActCommissionFee
		{
			get
			{
				return _actCommissionFee;
			}
			set
			{
				_actCommissionFee = value;
			}
		}
		#endregion

		#region ActTransferExpense
		/// <summary>
		/// 实际搬运费(ActTransferExpense)
		/// </summary>
		public string ActTransferExpense
		{
			get
			{
				return _actTransferExpense;
			}
			set
			{
				_actTransferExpense = value;
			}
		}
		#endregion

		#region ActDeliverExpense
		/// <summary>
		/// 实际送货费(ActDeliverExpense)
		/// </summary>
		public string ActDeliverExpense
		{
			get
			{
				return _actDeliverExpense;
			}
			set
			{
				_actDeliverExpense = value;
			}
		}
		#endregion

		#region ActDaiDianKuan
		/// <summary>
		/// 实际代垫款(ActDaiDianKuan)
		/// </summary>
		public string ActDaiDianKuan
		{
			get
			{
				return _actDaiDianKuan;
			}
			set
			{
				_actDaiDianKuan = value;
			}
		}
		#endregion
		#region DaiZhang
		/// <summary>
		/// 代垫款(DaiZhang)
		/// </summary>
		public string DaiZhang
		{
			// A field of its own, separate from DaiDianKuan and ActDaiDianKuan; setting one leaves
			// the others unchanged.
			get
			{
				return _daiZhang;
			}
			set
			{
				_daiZhang = value;
			}
		}
		#endregion

		#region ActSum
		/// <summary>
		/// 实到合计(ActSum)
		/// </summary>
		public string ActSum
		{
			// Like YingShouSum, this returns the value as last set, and changing an Act field does
			// not update it.
			get
			{
				return _actSum;
			}
			set
			{
				_actSum = value;
			}
		}
		#endregion

		#region ActJiaJiFee
		/// <summary>
		/// 实际加急费(ActJiaJiFee)
		/// </summary>
		public string ActJiaJiFee
		{
			get
			{
				return _actJiaJiFee;
			}
			set
			{
				// Pairs with JiaJiFee. The two may differ, and nothing compares them.
				_actJiaJiFee = value;
			}
		}
		#endregion

		#region ActBaoXianFee
		/// <summary>
		/// 实际保险费(ActBaoXianFee)
		/// </summary>
		public string ActBaoXianFee
		{
			get
			{
				return _actBaoXianFee;
			}
			set
			{
				_actBaoXianFee = value;
			}
		}
		#endregion


	}
}
