/*
 * Stores two int flags for one freight bill, telling whether the sender and the receiver get a
 * prompt. FreightBillPKID refers to the bill.
 */
namespace Logistics.Model.TakeManage
{
	/// <summary>
	/// FreightBillMsgSet对象
	/// 日期：2007-12-03 11:41:43
	/// </summary>
	public class FreightBillMsgSetEntity
	{
		/// <summary>
		/// The flags are ints, not bools, and nothing limits their values.
		/// </summary>
		private int _FBM_ConsignCustomer_Lr;
		/// <summary>
		/// 发货方提示
		/// </summary>
		public virtual int ConsignCustomer_Lr
		{
			get { return _FBM_ConsignCustomer_Lr; }
			set { _FBM_ConsignCustomer_Lr = value; }
		}
		private long _FBM_FreightBillPKID;
		/// <summary>
		/// 对应的运单
		/// </summary>
		public virtual long FreightBillPKID
		{
			get { return _FBM_FreightBillPKID; }
			set { _FBM_FreightBillPKID = value; }
		}
		private int _FBM_InceptCustomer_Lr;
		/// <summary>
		/// 收货方提示
		/// </summary>
		public virtual int InceptCustomer_Lr
		{
			get { return _FBM_InceptCustomer_Lr; }
			set { _FBM_InceptCustomer_Lr = value; }
		}
	}
}
