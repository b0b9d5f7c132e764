/*
 * Holds one settlement of a driver's account: the total freight, truck spending, salary
 * deductions, prepayment, the amount the driver gets and this time's amount, with who worked it
 * out and changed it, and when. The amounts are nullable decimals, so each one can be absent
 * rather than 0. The Accountant and Operater setters refuse null; every other value is stored as
 * given. The entity does no arithmetic, so any relation between the totals has to be kept by the
 * code that fills it.
 */
using System;

namespace Logistics.Model.Drivers
{
	/// <summary>
	/// DriverAccount实体
	/// 日期：2009-03-18
	/// </summary>
	public class DriverAccountEntity
	{
        /// <summary>
        /// Like the other money fields, this is nullable. Adding two of them with + gives null if
        /// either is null; for example, 100 + null is null.
        /// </summary>
        private decimal? _DA_TruckOut;
        /// <summary>
        /// 车辆消费
        /// </summary>
        public virtual decimal? TruckOut
        {
            get { return _DA_TruckOut; }
            set { _DA_TruckOut = value; }
        }

        private decimal? _DA_MinusSalary;
        /// <summary>
        /// 工资扣款
        /// </summary>
        public virtual decimal? MinusSalary
        {
            get { return _DA_MinusSalary; }
            set { _DA_MinusSalary = value; }
        }

        private decimal? _DA_TotalCarriage;
        /// <summary>
        /// 总运费
        /// </summary>
        public virtual decimal? TotalCarriage
        {
            get { return _DA_TotalCarriage; }
            set { _DA_TotalCarriage = value; }
        }

        private decimal? _DA_PreMoney;
        /// <summary>
        /// 预付款
        /// </summary>
        public virtual decimal? PreMoney
        {
            get { return _DA_PreMoney; }
            set { _DA_PreMoney = value; }
        }


		protected long _Id;
		/// <summary>
		/// ID
		/// </summary>
		public virtual long Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
	
		private string _DA_Accountant;
		/// <summary>
		/// 核算人
		/// </summary>
		public virtual string Accountant
		{
            get { return _DA_Accountant; }
            set 
			{
                // Only null is refused, so an empty string passes. A new entity's getter still
                // returns null until a value is set.
                if (value == null)
				{
                    throw new BusinessException("DA_AccountantRequired", "DA_Accountant must not be null.");
				}
                _DA_Accountant = value;
			}
		}
		private decimal? _DA_DriverGot;
		/// <summary>
		/// 司机得到金额
		/// </summary>
		public virtual decimal? DriverGot
		{
            get { return _DA_DriverGot; }
            set { _DA_DriverGot = value; }
		}
		/// <summary>
		/// JieSuanDate and OperaterDate are plain DateTime, so they read as DateTime.MinValue if
		/// never set, while ModifyDate can be null.
		/// </summary>
		private DateTime _DA_JieSuanDate;
		/// <summary>
		/// 结算日期
		/// </summary>
		public virtual DateTime JieSuanDate
		{
            get { return _DA_JieSuanDate; }
            set { _DA_JieSuanDate = value; }
		}
		private DateTime? _DA_ModifyDate;
		/// <summary>
		/// 修改日期
		/// </summary>
		public virtual DateTime? ModifyDate
		{
            get { return _DA_ModifyDate; }
            set { _DA_ModifyDate = value; }
		}
		private string _DA_ModifyOperater;
		/// <summary>
		/// 修改人
		/// </summary>
		public virtual string ModifyOperater
		{
            get { return _DA_ModifyOperater; }
            set { _DA_ModifyOperater = value; }
		}
		private string _DA_Operater;
		/// <summary>
		/// 操作人
		/// </summary>
		public virtual string Operater
		{
            get { return _DA_Operater; }
            set 
			{
                if (value == null)
				{
                    throw new BusinessException("DA_OperaterRequired", "DA_Operater must not be null.");
				}
                _DA_Operater = value;
			}
		}
		private DateTime _DA_OperaterDate;
		/// <summary>
		/// 操作时间
		/// </summary>
		public virtual DateTime OperaterDate
		{
			get { return _DA_OperaterDate; }
			set { _DA_OperaterDate = value; }
		}
		private string _DA_Remark;
		/// <summary>
		/// 备注
		/// </summary>
		public virtual string Remark
		{
            get { return _DA_Remark; }
            set { _DA_Remark = value; }
		}
		private decimal? _DA_ThisJine;
		/// <summary>
		/// 本次金额
		/// </summary>
		public virtual decimal? ThisJine
		{
            get { return _DA_ThisJine; }
            set { _DA_ThisJine = value; }
		}
	}
}
