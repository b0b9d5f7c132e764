/*
 * Holds one customer balance detail line: two key values (CB_PKID and FreightBillPKID), three
 * optional money amounts and a JuFu_Lr flag. These are exposed through virtual properties whose
 * names drop the CBD_ prefix of their fields. Equality and hashing depend on Id alone.
 */
using System;

namespace Logistics.Model.BalanceManage
{

    #region CustomerBalanceDetailEntity

    [Serializable]
    public class CustomerBalanceDetailEntity
    {
        #region Model
        protected long _Id;
        private long _CBD_CB_PKID;
        /// <summary>
        /// The money fields are nullable, so an amount that was never set reads as null rather than
        /// 0. Any sum over them has to handle null.
        /// </summary>
        private decimal? _CBD_BadMoney;
        private long _CBD_FreightBillPKID;
        private decimal? _CBD_GetMoney;
        private decimal? _CBD_HuiKou;
        /// <summary>
        /// A plain bool that reads as false until it is set.
        /// </summary>
        private bool _CBD_JuFu_Lr;
		/// <summary>
		/// HuiKou
		/// </summary>		
		public virtual  decimal? HuiKou
		{
			get{ return _CBD_HuiKou; }
			set{ _CBD_HuiKou=value;}
		}
		/// <summary>
		/// CB_PKID
		/// </summary>		
		public virtual  long CB_PKID
		{
			get{ return _CBD_CB_PKID; }
			set{ _CBD_CB_PKID=value;}
		}
		/// <summary>
		/// BadMoney
		/// </summary>		
		public virtual  decimal? BadMoney
		{
			get{ return _CBD_BadMoney; }
			set{ _CBD_BadMoney=value;}
		}
		/// <summary>
		/// FreightBillPKID
		/// </summary>		
		public virtual  long FreightBillPKID
		{
			get{ return _CBD_FreightBillPKID; }
			set{ _CBD_FreightBillPKID=value;}
		}
		/// <summary>
		/// GetMoney
		/// </summary>		
		public virtual  decimal? GetMoney
		{
			get{ return _CBD_GetMoney; }
			set{ _CBD_GetMoney=value;}
		}
		/// <summary>
		/// JuFu_Lr
		/// </summary>		
		public virtual  bool JuFu_Lr
		{
			get{ return _CBD_JuFu_Lr; }
			set{ _CBD_JuFu_Lr=value;}
		}
		/// <summary>
		/// Id
		/// </summary>		
		public virtual  long Id
		{
			get{ return _Id; }
			set{ _Id=value;}
		}
		#endregion Model
				
		#region IEquatable<CustomerBalanceDetailEntity>
		
		protected bool Equals(CustomerBalanceDetailEntity entity)
		{
			if (entity == null) return false;
			// Id alone decides equality, so two new instances whose Id is still 0 are equal even
			// if every amount differs.
			if (!(object.Equals(_Id, entity._Id))) return false;
			return true;
		}
		#endregion IEquatable<CustomerBalanceDetailEntity>

		#region Object	Members

        public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(this, obj))
				return true;
			return Equals(obj as CustomerBalanceDetailEntity);
		}

        public override int GetHashCode()
		{
            int hashCode = 0;
			unchecked
			{
				// Reduces to _Id.GetHashCode(). For a long, this XORs the high 32 bits into the
				// low ones, so Id 5 hashes to 5.
				hashCode = 29 * hashCode + _Id.GetHashCode();

				return hashCode;
			}
		}
		#endregion Object	Members
		
    }

    #endregion CustomerBalanceDetailEntity
}
