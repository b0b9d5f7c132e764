using System;
namespace Logistics.Model.InfoManage {
    public class CityEntity {
		#region Constructors
        private string _Type;
        public string Type {
            get { return _Type; }
            set { _Type = value; }
        }
		#endregion Constructors

		#region Persistent Properties

	    /// <summary>
	    /// Leaves every field at its default: Id 0, Order 0, null strings.
	    /// </summary>
	    public CityEntity()
	    {
	    }
		
        /// <summary>
        /// Simple auto-generated primary key
        /// </summary>
        protected long _Id;

        private int _Order;
        public virtual int Order {
            get { return _Order; }
            set { _Order = value; }
        }

        private string _Address;
        public virtual string Address {
            get { return _Address; }
            set { _Address = value; }
        }

        private string _DataState;
        public virtual string DataState {
            get { return _DataState; }
            set { _DataState = value; }
        }

        private string _ManagerPerson;
        public virtual string ManagerPerson {
            get { return _ManagerPerson; }
            set { _ManagerPerson = value; }
        }

        private string _Name;
        public virtual string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _PY;
        public virtual string PY {
            get { return _PY; }
            set { _PY = value; }
        }

        private string _Remark;
        public virtual string Remark {
            get { return _Remark; }
            set { _Remark = value; }
        }

        private string _Telephone;

        public virtual string Telephone {
            get { return _Telephone; }
            set { _Telephone = value; }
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
		public bool Equals(CityEntity entity)
		{
			if (entity == null)
				return false;
			// With two arguments this binds to the static object.Equals, which compares the boxed
			// long values.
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
			int result = 0;
			result = 29 * result + _Id.GetHashCode();
	    	return result;
		}
		#endregion Object Identifier
	}
}
