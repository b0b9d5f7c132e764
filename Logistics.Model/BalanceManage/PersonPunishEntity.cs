/*
 * Holds one punishment record for a person: who created and modified it and when, the punishment
 * date, cause and optional amount, and whether it reduces salary. Two setters, CreateOperator and
 * PunishCause, refuse null by throwing BusinessException. Every other property stores whatever it
 * is given. Equality and hashing rely on Id only.
 */
using System;

namespace Logistics.Model.BalanceManage
{

    #region PersonPunishEntity

    [Serializable]
    public class PersonPunishEntity
    {
        #region Model
        protected long _Id;
        /// <summary>
        /// CreateDate and PunishDate are non-nullable, so they read as DateTime.MinValue until set.
        /// ModifyDate is nullable and stays null until it is assigned.
        /// </summary>
        private DateTime _PP_CreateDate;
        private string _PP_CreateOperator;
        private bool _PP_MinusSalary;
        private DateTime? _PP_ModifyDate;
        private string _PP_ModifyOperator;
        private long _PP_PersonPKID;
        private string _PP_PunishCause;
        private DateTime _PP_PunishDate;
        /// <summary>
        /// The amount is nullable, so a punishment with no money value reads as null, distinct from
        /// an amount of 0.
        /// </summary>
        private decimal? _PP_PunishMoney;		
		/// <summary>
		/// Id
		/// </summary>		
		public virtual  long Id
		{
			get{ return _Id; }
			set{ _Id=value; }
		}
		/// <summary>
		/// CreateDate
		/// </summary>		
		public virtual  DateTime CreateDate
		{
			get{ return _PP_CreateDate; }
			set{ _PP_CreateDate=value; }
		}
		/// <summary>
		/// CreateOperator
		/// </summary>		
		public virtual  string CreateOperator
		{
			get{ return _PP_CreateOperator; }
			set { 
                // Only null is rejected, so an empty or blank string passes. A new instance still
                // holds null here, because the check guards assignment only.
                if(value==null)
                {
                    // Throwing leaves the previous value in place, since the assignment below is
                    // never reached.
                    throw new BusinessException("PP_CreateOperatorRequired", "PP_CreateOperator must not be null.");
                }
                _PP_CreateOperator=value;
             }
		}
		/// <summary>
		/// MinusSalary
		/// </summary>		
		public virtual  bool MinusSalary
		{
			get{ return _PP_MinusSalary; }
			set{ _PP_MinusSalary=value;}
		}
		/// <summary>
		/// ModifyDate
		/// </summary>		
		public virtual  DateTime? ModifyDate
		{
			get{ return _PP_ModifyDate; }
			set{ _PP_ModifyDate=value;}
		}
		/// <summary>
		/// ModifyOperator
		/// </summary>		
		public virtual  string ModifyOperator
		{
			get{ return _PP_ModifyOperator; }
			set{ _PP_ModifyOperator=value;}
		}
		/// <summary>
		/// PersonPKID
		/// </summary>		
		public virtual  long PersonPKID
		{
			get{ return _PP_PersonPKID; }
			set{ _PP_PersonPKID=value;}
		}
		/// <summary>
		/// PunishCause
		/// </summary>		
		public virtual  string PunishCause
		{
			get{ return _PP_PunishCause; }
			set { 
                // Follows the same rule as CreateOperator: null throws before the field changes,
                // and empty text is accepted.
                if(value==null)
                {
                    throw new BusinessException("PP_PunishCauseRequired", "PP_PunishCause must not be null.");
                }
                _PP_PunishCause=value;
             }
		}
		/// <summary>
		/// PunishDate
		/// </summary>		
		public virtual  DateTime PunishDate
		{
			get{ return _PP_PunishDate; }
			set{ _PP_PunishDate=value; }
		}
		/// <summary>
		/// PunishMoney
		/// </summary>		
		public virtual  decimal? PunishMoney
		{
			get{ return _PP_PunishMoney; }
			set{ _PP_PunishMoney=value;}
		}
		#endregion Model
				
		#region IEquatable<PersonPunishEntity>
		
		protected bool Equals(PersonPunishEntity entity)
		{
			if (entity == null) return false;
			// Id alone decides equality. A subclass instance also passes the as-cast in
			// Equals(object) and is compared by Id.
			if (!(object.Equals(_Id, entity._Id))) return false;
			return true;
		}
		#endregion IEquatable<PersonPunishEntity>

		#region Object	Members

        public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(this, obj))
				return true;
			return Equals(obj as PersonPunishEntity);
		}

        public override int GetHashCode()
		{
            int hashCode = 0;
			unchecked
			{
				// This is just the hash of the long Id, so equal Ids give equal hashes, as Equals
				// requires.
				hashCode = 29 * hashCode + _Id.GetHashCode();

				return hashCode;
			}
		}
		#endregion Object	Members
		
    }

    #endregion PersonPunishEntity
}
