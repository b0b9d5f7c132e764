using System;

namespace Logistics.Model.InfoManage
{
    /// <summary>
    /// Hashing uses Id only. CityPKID and CityName are ordinary data.
    /// </summary>
    public class TransferDotEntity
    {
		#region Constructors

        public TransferDotEntity()
	    {
	    }
		
        /// <summary>
        /// Simple auto-generated primary key
        /// </summary>
        protected long _Id;

        private long _cityPKID;
        public virtual long CityPKID
        {
            get { return _cityPKID; }
            set { _cityPKID = value; }
        }

        private string _cityName;
        public virtual string CityName
        {
            get { return _cityName; }
            set { _cityName = value; }
        }

		public virtual long Id
		{
		 	get { return _Id; }
		 	set { _Id = value; }
		}
		#endregion Persistent Properties

		#region Object Identifier

		/// <summary>
		/// Local identity comparison getter for use by external code.
		/// </summary>
		/// <param name="entity">An entity of the same type to be compared to this instance.</param>
		/// <returns>true if the ids match and the entities are of the same type, otherwise false.</returns>
		public bool Equals(TransferDotEntity entity)
		{
			// This overload is chosen only when the argument's static type is TransferDotEntity. A
			// call made through object reaches Object.Equals instead.
			if (entity == null)
				return false;
			// Inside this class, the two-argument Equals resolves to the static object.Equals,
			// which boxes both longs and compares their values.
			if (!Equals(_Id, entity._Id))
                return false;
		    return true;

		}

        /// <summary>
        /// Hash function based on the effective identity of the entity instance.
        /// </summary>
        /// <returns>A hash code representative of the identity of this instance.</returns>
        public override int GetHashCode()
		{
			// Starting from 0 gives Id's own hash, so Id 12 gives 12.
			int result = 0;
			result = 29 * result + _Id.GetHashCode();
	    	return result;
		}
		#endregion Object Identifier
	}
}
