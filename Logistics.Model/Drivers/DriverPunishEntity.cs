/*
 * Holds one fine issued against a driver: when, where and why it was given, by which unit, the
 * bill code, the amount and whether it comes off salary, with creation and change details. Five
 * string setters refuse null: CreateOperator, PunishAddress, PunishCause, PunishiBillCode and
 * PunishPoliceUnit. Equality and hashing use Id alone, so in sets and dictionaries an instance is
 * identified by its key.
 */
using System;

namespace Logistics.Model.Drivers
{
    /// <summary>
    /// 描述：司机罚款实体
    /// 时间：2009-4-20
    /// </summary>
    [Serializable]
    public class DriverPunishEntity 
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
	
		private DateTime _DP_CreateDate;
		/// <summary>
		/// 创建时间
		/// </summary>
		public virtual DateTime CreateDate
		{
			get { return _DP_CreateDate; }
			set { _DP_CreateDate = value; }
		}
		private string _DP_CreateOperator;
		/// <summary>
		/// 创建人
		/// </summary>
		public virtual string CreateOperator
		{
			get { return _DP_CreateOperator; }
			set 
			{
                if (value == null)
				{
					throw new BusinessException("DP_CreateOperatorRequired", "DP_CreateOperator must not be null.");
				}
				_DP_CreateOperator = value; 
			}
		}
		private long _DP_DriverPKID;
		/// <summary>
		/// 对应的司机
		/// </summary>
		public virtual long DriverPKID
		{
			get { return _DP_DriverPKID; }
			set { _DP_DriverPKID = value; }
		}
		/// <summary>
		/// This is a real bool, unlike the int flag of the same name in the driver account detail
		/// entity.
		/// </summary>
		private bool _DP_MinusSalary;
		/// <summary>
		/// 是否扣除工资
		/// </summary>
		public virtual bool MinusSalary
		{
			get { return _DP_MinusSalary; }
			set { _DP_MinusSalary = value; }
		}
		private DateTime? _DP_ModifyDate;
		/// <summary>
		/// 修改时间
		/// </summary>
		public virtual DateTime? ModifyDate
		{
			get { return _DP_ModifyDate; }
			set { _DP_ModifyDate = value; }
		}
		private string _DP_ModifyOperator;
		/// <summary>
		/// 修改人
		/// </summary>
		public virtual string ModifyOperator
		{
			get { return _DP_ModifyOperator; }
			set { _DP_ModifyOperator = value; }
		}
		private string _DP_PunishAddress;
		/// <summary>
		/// 罚款地点
		/// </summary>
		public virtual string PunishAddress
		{
			get { return _DP_PunishAddress; }
			set 
			{
                if (value == null)
				{
					throw new BusinessException("DP_PunishAddressRequired", "DP_PunishAddress must not be null.");
				}
				_DP_PunishAddress = value; 
			}
		}
		private string _DP_PunishCause;
		/// <summary>
		/// 罚款原因
		/// </summary>
		public virtual string PunishCause
		{
			get { return _DP_PunishCause; }
			set 
			{
                if (value == null)
				{
					throw new BusinessException("DP_PunishCauseRequired", "DP_PunishCause must not be null.");
				}
				_DP_PunishCause = value; 
			}
		}
		private DateTime _DP_PunishDate;
		/// <summary>
		/// 罚款时间
		/// </summary>
		public virtual DateTime PunishDate
		{
			get { return _DP_PunishDate; }
			set { _DP_PunishDate = value; }
		}
		private string _DP_PunishiBillCode;
		/// <summary>
		/// 罚款单号
		/// </summary>
		public virtual string PunishiBillCode
		{
			get { return _DP_PunishiBillCode; }
			set 
			{
                if (value == null)
				{
					throw new BusinessException("DP_PunishiBillCodeRequired", "DP_PunishiBillCode must not be null.");
				}
				_DP_PunishiBillCode = value; 
			}
		}
		private decimal _DP_PunishMoney;
		/// <summary>
		/// 罚款金额
		/// </summary>
		public virtual decimal PunishMoney
		{
			get { return _DP_PunishMoney; }
			set { _DP_PunishMoney = value; }
		}
		private string _DP_PunishPoliceUnit;
		/// <summary>
		/// 罚款单位
		/// </summary>
		public virtual string PunishPoliceUnit
		{
			get { return _DP_PunishPoliceUnit; }
			set 
			{
                if (value == null)
				{
					throw new BusinessException("DP_PunishPoliceUnitRequired", "DP_PunishPoliceUnit must not be null.");
				}
				_DP_PunishPoliceUnit = value; 
			}
		}

        #region Equals and GetHashCode implementation
        /// <summary>
        /// The same reference is equal at once. Otherwise the object is cast, and anything that is
        /// not a DriverPunishEntity becomes null and so compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            return this.Equals(obj as DriverPunishEntity);
        }

        /// <summary>
        /// Compares only _Id. Two entities with different fields but the same Id are equal, and so
        /// are two unsaved ones that both have Id 0.
        /// </summary>
        protected bool Equals(DriverPunishEntity entity)
        {
            if (entity == null) return false;
            // object.Equals boxes both longs and compares their values, so an Id of 7 on one
            // instance equals an Id of 7 on another.
            if (!object.Equals(this._Id, entity._Id)) return false;

            return true;
        }

        /// <summary>
        /// The hash is built from _Id only, matching Equals, so equal entities share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 0;
            // hashCode starts at 0, so the result is just _Id's hash; for example, Id 5 gives 29 *
            // 0 + 5 = 5. If Id changes after the entity is put in a hashed collection, the entity
            // stays filed under the old hash.
            hashCode = 29 * hashCode + this._Id.GetHashCode();

            return hashCode;
        }
        #endregion
    }
}
