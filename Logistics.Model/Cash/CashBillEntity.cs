using System;

namespace Logistics.Model.Cash
{
	[Serializable]
	public class CashBillEntity
	{
		#region Constructors

		public CashBillEntity() { }

		#endregion Constructors

		#region Persistent Properties

		/// <summary>
		/// Simple auto-generated primary key
		/// </summary>
		protected long _Id;

		/// <summary>
		/// False until set.
		/// </summary>
		private bool _CB_Auditing_Lr;
		
		public virtual bool Auditing_Lr
		{
            get { return _CB_Auditing_Lr; }
            set { _CB_Auditing_Lr = value; }
        }
		
		private string _CB_BillCode;
		
		/// <exception cref="BusinessException">
		/// If a business rule constraint is violated
		/// </exception>
		public virtual string BillCode
		{
            // Null is refused with BusinessException and an empty string passes. CreateMan and
            // InOutType follow the same rule, and all three start out null.
            get { return _CB_BillCode; }
            set
            {
                if (value == null)
                {
                    throw new BusinessException("CB_BillCodeRequired",
                                                "CB_BillCode must not be null.");
                }
                _CB_BillCode = value;
            }
        }
		
		private long _CB_CityID;
		
		public virtual long CityID
		{
            get { return _CB_CityID; }
            set { _CB_CityID = value; }
        }
		
		private DateTime _CB_CreateDate;
		
		public virtual DateTime CreateDate
		{
            get { return _CB_CreateDate; }
            set { _CB_CreateDate = value; }
        }
		
		private string _CB_CreateMan;
		
		/// <exception cref="BusinessException">
		/// If a business rule constraint is violated
		/// </exception>
		public virtual string CreateMan
		{
            get { return _CB_CreateMan; }
            set
            {
                if (value == null)
                {
                    throw new BusinessException("CB_CreateManRequired",
                                                "CB_CreateMan must not be null.");
                }
                _CB_CreateMan = value;
            }
        }
		
		private DateTime _CB_EventDate;
		
		public virtual DateTime EventDate
		{
            get { return _CB_EventDate; }
            set { _CB_EventDate = value; }
        }
		
		private string _CB_InOutType;
		
		/// <exception cref="BusinessException">
		/// If a business rule constraint is violated
		/// </exception>
		public virtual string InOutType
		{
            get { return _CB_InOutType; }
            set
            {
                if (value == null)
                {
                    throw new BusinessException("CB_InOutTypeRequired",
                                                "CB_InOutType must not be null.");
                }
                _CB_InOutType = value;
            }
        }
		
		/// <summary>
		/// Not nullable, so an unset amount reads as 0 and cannot be told apart from a real zero.
		/// </summary>
		private decimal _CB_Jine;
		
		public virtual decimal Jine
		{
            get { return _CB_Jine; }
            set { _CB_Jine = value; }
        }
		
		/// <summary>
		/// Null until the bill is modified, whereas CreateDate and EventDate hold DateTime.MinValue
		/// until assigned.
		/// </summary>
		private DateTime? _CB_ModifyDate;
		
		public virtual DateTime? ModifyDate
		{
            get { return _CB_ModifyDate; }
            set { _CB_ModifyDate = value; }
        }
		
		private string _CB_ModifyMan;
		
		public virtual string ModifyMan
		{
            get { return _CB_ModifyMan; }
            set { _CB_ModifyMan = value; }
        }
		
		private string _CB_Remark;
		
		public virtual string Remark
		{
            get { return _CB_Remark; }
            set { _CB_Remark = value; }
        }
		
		/// <summary>
		/// AuditMan and AuditDate are set independently of each other and of Auditing_Lr. Nothing
		/// here keeps the three consistent.
		/// </summary>
		private string _CB_AuditMan;
		
		public virtual string AuditMan
		{
            get { return _CB_AuditMan; }
            set { _CB_AuditMan = value; }
        }
		
		private DateTime? _CB_AuditDate;
		
		public virtual DateTime? AuditDate
		{
            get { return _CB_AuditDate; }
            set { _CB_AuditDate = value; }
        }

		public virtual long Id
		{
		 	get { return _Id; }
		 	set { _Id = value; }
		}
		#endregion Persistent Properties


		#region Hashing

		/// <summary>
		/// Local identity comparison getter for use by external code.
		/// </summary>
		/// <param name="entity">An entity of the same type to be compared to this instance.</param>
		/// <returns>true if the ids match and the entities are of the same type, otherwise false.</returns>
		protected bool Equals(CashBillEntity entity)
		{
			if (entity == null)
				return false;
			// With two arguments this call binds to the static object.Equals, which boxes both
			// longs and compares their values, not to the one-argument overload above.
			if (!Equals(_Id, entity._Id))
				return false;
			return true;
		}

		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>true if the local values are equal; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
	        if (ReferenceEquals(this, obj))
	            return true;
		    // Only a CashBillEntity or a subclass survives the as-cast, so every other type
		    // compares unequal.
		    return Equals(obj as CashBillEntity);
		}

		/// <summary>
		/// Hash function based on the effective identity of the entity instance.
		/// </summary>
		/// <returns>A hash code representative of the identity of this instance.</returns>
		public override int GetHashCode()
		{
			// Equals _Id.GetHashCode(); Id 3 gives 3. Changing Id after insertion into a hashed
			// collection strands the entry.
			int result = 0;
			result = 29 * result + _Id.GetHashCode();
			return result;
		}
		#endregion Hashing
	}
}
