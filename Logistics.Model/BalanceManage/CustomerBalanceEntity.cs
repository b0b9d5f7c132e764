/*
 * Holds one customer balance entry, keyed by Id, with the column nullability noted beside each
 * field. Equals and GetHashCode use only Id. The Operator setter is the only member that rejects a
 * value.
 */
using System;

namespace Logistics.Model.BalanceManage
{
    [Serializable]
    public class CustomerBalanceEntity 
    {
        #region Fields
        /// <summary>
        /// Starts at 0 until assigned, so two unsaved instances both at 0 compare as equal.
        /// </summary>
        protected long _Id = 0;
        long _CB_CityID = 0;// [CityID] is NOT NULL,
        long _CB_CustomerID = 0;// [CustomerID] is NOT NULL,
        /// <summary>
        /// A DateTime field that is never assigned reads as DateTime.MinValue, because nothing here
        /// sets a default date.
        /// </summary>
        DateTime _CB_GotDate;// [GotDate] is NOT NULL,
        DateTime _CB_OperaterDate;// [OperaterDate] is NOT NULL,
        string _CB_Operator;// [Operator] is NOT NULL,
        string _CB_Remark;// [Remark] is NULL,
        string _CB_DataState;// [DataState] is NULL,
        string _CB_PayPerson;// [PayPerson] is NULL,



        #endregion
        #region Public Methods
        public virtual string PayPerson
        {
            get { return _CB_PayPerson; }
            set { _CB_PayPerson = value; }
        }
        public virtual string DataState
        {
            get { return _CB_DataState; }
            set { _CB_DataState = value; }
        }
        public virtual long CityID
        {
            get { return _CB_CityID; }
            set { _CB_CityID = value; }
        }
        public virtual long CustomerID
        {
            get { return _CB_CustomerID; }
            set { _CB_CustomerID = value; }
        }
        public virtual DateTime GotDate
        {
            get { return _CB_GotDate; }
            set { _CB_GotDate = value; }
        }
        public virtual DateTime OperaterDate
        {
            get { return _CB_OperaterDate; }
            set { _CB_OperaterDate = value; }
        }
        public virtual string Operator
        {
            get { return _CB_Operator; }
            set
            {
                // A null value throws a BusinessException that carries an error key and a message.
                // An empty string is accepted.
                if (value == null) { throw new BusinessException("CB_OperatorRequired", "CB_Operator must not be null."); }
                _CB_Operator = value;
            }
        }
        public virtual string Remark
        {
            get { return _CB_Remark; }
            set { _CB_Remark = value; }
        }
        #endregion
        #region Public Properties
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        #endregion

        #region Rewrite the methods of the class: Object

        /// <summary>
        /// Two instances are equal when their Id values match, whatever their other fields hold.
        /// </summary>
        protected bool Equals(CustomerBalanceEntity entity)
        {
            if (entity == null) return false;
            if (!object.Equals(_Id, entity._Id)) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            // Returns true at once for the same reference. Otherwise the as-cast turns null or any
            // other type into null, and the typed overload then returns false.
            if (object.ReferenceEquals(this, obj)) return true;

            return Equals(obj as CustomerBalanceEntity);
        }

        public override int GetHashCode()
        {
            int result = 0;
            // The seed is 0, so 29 * 0 drops out and the result equals Id.GetHashCode(); for
            // example, Id 5 hashes to 5. Changing Id while the object is in a hash set or is a
            // dictionary key leaves it filed under its old hash.
            result = 29 * result + _Id.GetHashCode();
            return result;
        }

        #endregion

    }


}
