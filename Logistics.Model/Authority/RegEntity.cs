/*
 * Entity with three string fields, Id, Remark and Value, exposed through virtual properties; only
 * Value rejects null, by throwing BusinessException. The public Equals passes through a typed
 * overload, and GetHashCode mixes the same inputs, so equal instances hash alike.
 */
using System;

namespace Logistics.Model.Authority
{
	
	/// <summary>
	/// RegEntity object for NHibernate mapped table 'TB_Reg'.
	/// </summary>
	public class RegEntity { 
		#region Member Variables
		
        protected string _Id;
        private string _Remark;
        private string _Value;
		
		#endregion
		#region Constructors

		public RegEntity() { }

        #endregion

        #region Public Properties

        #region Id

        public virtual string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion

        #region Remark

        public virtual string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        #endregion

        #region Value

        public virtual string Value
        {
            get { return _Value; }
            set
            {
                // Only null is refused; an empty string is stored. Id and Remark have no such
                // check.
                if (null == value)
                {
                    throw new BusinessException("值Required", "值 must not be null.");
                }
                _Value = value;
            }
        }

        #endregion


        #endregion

        #region Methods

        /// <summary>
        /// Returns true only if the base equality check succeeds and the two _Id values match under
        /// Object.Equals, which also counts two null ids as equal. A null argument gives false.
        /// </summary>
        protected bool Equals(RegEntity entity)
        {
            if (entity == null) return false;

            bool pass = base.Equals(entity);
            if (!pass) return false;

            pass = Object.Equals(_Id, entity._Id);
            if (!pass) return false;

            return true;
        }
        public override bool Equals(Object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;

            // The as cast yields null for an argument that is not a RegEntity, so the typed
            // overload then returns false.
            return Equals(obj as RegEntity);
        }

        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();

            // Uses a multiplier of 29 on the base hash. With a base hash of 2 and an id hash of 7,
            // the result is 29*2+7 = 65. A null id adds 0.
            hashCode = 29 * hashCode + (_Id == null ? 0 : _Id.GetHashCode());

            return hashCode;
        }

        #endregion
	}
}
