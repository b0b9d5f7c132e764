/*
 * Holds one salary record for a person in a month, with its city, department, creator and change
 * details and a state code. Every member is a plain virtual get/set pair except Month, whose
 * setter refuses null. The keys are mostly long, but PersonPKID is decimal and CreateMan is int,
 * so callers must convert to those exact types when filling the object.
 */
using System;

namespace Logistics.Model.BalanceManage
{
	/// <summary>
	/// Salary对象
	/// 日期：2007-12-03 11:41:50
	/// </summary>
	[Serializable]
	public class SalaryVO
	{
		protected long _Id;
		/// <summary>
		/// ID
		/// </summary>
		public virtual long Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		
		private long _SL_CityID;
		/// <summary>
		/// 城市ID
		/// </summary>
		public virtual long CityID
		{
			get { return _SL_CityID; }
			set { _SL_CityID = value; }
		}
		private string _SL_CityName;
		/// <summary>
		/// 城市名称
		/// </summary>
		public virtual string CityName
		{
			get { return _SL_CityName; }
			set { _SL_CityName = value; }
		}
	
		private string _SL_PersonName;
		/// <summary>
		/// 工号名称
		/// </summary>
		public virtual string PersonName
		{
			get { return _SL_PersonName; }
			set { _SL_PersonName = value; }
		}
		private DateTime _SL_CreateDate;
		/// <summary>
		/// 创建时间
		/// </summary>
		public virtual DateTime CreateDate
		{
			get { return _SL_CreateDate; }
			set { _SL_CreateDate = value; }
		}
		private int _SL_CreateMan;
		/// <summary>
		/// 创建人
		/// </summary>
		public virtual int CreateMan
		{
			get { return _SL_CreateMan; }
			set { _SL_CreateMan = value; }
		}
		/// <summary>
		/// Jine is a non-nullable decimal, so an amount that was never set reads as 0 rather than
		/// null.
		/// </summary>
		private decimal _SL_Jine;
		/// <summary>
		/// 金额
		/// </summary>
		public virtual decimal Jine
		{
			get { return _SL_Jine; }
			set { _SL_Jine = value; }
		}
		/// <summary>
		/// Stored as int?, unlike CreateDate's DateTime. Null stands for no value, and any value
		/// assigned must be an int.
		/// </summary>
		private int? _SL_ModifyDate;
		/// <summary>
		/// 修改时间
		/// </summary>
		public virtual int? ModifyDate
		{
			get { return _SL_ModifyDate; }
			set { _SL_ModifyDate = value; }
		}
		private string _SL_ModifyOperater;
		/// <summary>
		/// 修改人
		/// </summary>
		public virtual string ModifyOperater
		{
			get { return _SL_ModifyOperater; }
			set { _SL_ModifyOperater = value; }
		}
        private long _SL_DeptID;
        /// <summary>
        /// 部门ID
        /// </summary>
        public virtual long DeptID
        {
            get { return _SL_DeptID; }
            set { _SL_DeptID = value; }
        }

        private string _SL_DeptName;
        /// <summary>
        /// 部门名称
        /// </summary>
        public virtual string DeptName
        {
            get { return _SL_DeptName; }
            set { _SL_DeptName = value; }
        }

        private string _SL_SPName;
        /// <summary>
        /// 速派人带宽中心
        /// </summary>
        public virtual string SPName
        {
            get { return _SL_SPName; }
            set { _SL_SPName = value; }
        }
 
		/// <summary>
		/// Month is a string, not a date, so its format is whatever callers store. The setter
		/// refuses only null, so an empty string still passes.
		/// </summary>
		private string _SL_Month;
		/// <summary>
		/// 月份
		/// </summary>
		public virtual string Month
		{
			get { return _SL_Month; }
			set 
			{
                if (value == null)
				{
					throw new BusinessException("SL_MonthRequired", "SL_Month must not be null.");
				}
				_SL_Month = value; 
			}
		}
		/// <summary>
		/// PersonPKID is decimal while the other keys are long, so a value read from it needs a
		/// cast before it is compared with a long id.
		/// </summary>
		private decimal _SL_PersonPKID;
		/// <summary>
		/// 人员ID
		/// </summary>
		public virtual decimal PersonPKID
		{
			get { return _SL_PersonPKID; }
			set { _SL_PersonPKID = value; }
		}
		private long _SL_SPPKID;
		/// <summary>
		/// 运单号
		/// </summary>
		public virtual long SPPKID
		{
			get { return _SL_SPPKID; }
			set { _SL_SPPKID = value; }
		}
		/// <summary>
		/// State is a bare int code; nothing here checks its value.
		/// </summary>
		private int _SL_State;
		/// <summary>
		/// 状态
		/// </summary>
		public virtual int State
		{
			get { return _SL_State; }
			set { _SL_State = value; }
		}
	}
}
