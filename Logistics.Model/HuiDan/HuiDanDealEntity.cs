/*
 * Records one handling event for a freight bill. It is keyed by a long Id and holds the bill's
 * PKID, a city id, the deal and operate dates, a deal type, operator, person name and remark.
 * Members are virtual, as NHibernate needs for its proxies. The DealType, Operator and PersonName
 * setters throw BusinessException on null, while Remark accepts null.
 */
namespace Logistics.Model.HuiDan
{
	using System;

	/// <summary>
	/// HuiDanDealEntity object for NHibernate mapped table 'HuiDanDeal'.
	/// </summary>
	public class HuiDanDealEntity
	{
		#region 字段列表
		/// <summary>
		/// Protected rather than private, so a subclass can assign the key directly.
		/// </summary>
		protected long _Id;		//  Id
		private long _HDD_CityID;		//  HDD_CityID
		/// <summary>
		/// DealDate and OperateDate are separate values, and neither is set from the other or from
		/// the clock.
		/// </summary>
		private DateTime _HDD_DealDate;		//  HDD_DealDate
		private string _HDD_DealType;		//  HDD_DealType
		/// <summary>
		/// A long, matching the type of FreightBillVO.PKID; nothing here checks that such a bill
		/// exists.
		/// </summary>
		private long _HDD_FreightBillPKID;		//  HDD_FreightBillPKID
		private DateTime _HDD_OperateDate;		//  HDD_OperateDate
		private string _HDD_Operator;		//  HDD_Operator
		private string _HDD_PersonName;		//  HDD_PersonName
		private string _HDD_Remark;		//  HDD_Remark
		#endregion

		#region Public Properties
		public virtual long CityID
		{
			get { return _HDD_CityID; }
			set { _HDD_CityID = value; }
		}
		
		public virtual DateTime DealDate
		{
			get { return _HDD_DealDate; }
			set { _HDD_DealDate = value; }
		}
		
		public virtual string DealType
		{
			get { return _HDD_DealType; }
			set
			{
				if (value == null)
				{
					throw new BusinessException("HDD_DealTypeRequired", "HDD_DealType must not be null.");
				}
				_HDD_DealType = value;
			}
		}
		
		public virtual long FreightBillPKID
		{
			get { return _HDD_FreightBillPKID; }
			set { _HDD_FreightBillPKID = value; }
		}
		
		public virtual DateTime OperateDate
		{
			get { return _HDD_OperateDate; }
			set { _HDD_OperateDate = value; }
		}
		
		public virtual string Operator
		{
			get { return _HDD_Operator; }
			set
			{
				if (value == null)
				{
					throw new BusinessException("HDD_OperatorRequired", "HDD_Operator must not be null.");
				}
				_HDD_Operator = value;
			}
		}
		
		public virtual string PersonName
		{
			get { return _HDD_PersonName; }
			set
			{
				if (value == null)
				{
					throw new BusinessException("HDD_PersonNameRequired", "HDD_PersonName must not be null.");
				}
				_HDD_PersonName = value;
			}
		}
		
		public virtual string Remark
		{
			get { return _HDD_Remark; }
			set { _HDD_Remark = value; }
		}
		
		public virtual long Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		#endregion
	}
}
