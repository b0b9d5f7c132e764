/*
 * Holds one HuiKou balance entry: a city, a customer, a got date, an operator date, the operator,
 * the payer and a remark, keyed by Id. Equals and GetHashCode use only Id. The Operator setter is
 * the only member that rejects a value.
 */
using System;

namespace Logistics.Model.BalanceManage
{
    [Serializable]
    public class HuiKouBalanceEntity 
    {

        #region Fields
        /// <summary>
        /// Starts at 0, so two unsaved instances compare as equal.
        /// </summary>
        protected long _Id = 0;
        long _HKB_CityID = 0;// [CityID] is NOT NULL,
        long _HKB_CustomerID = 0;// [CustomerID] is NOT NULL,
        /// <summary>
        /// Both DateTime fields read as DateTime.MinValue until they are assigned.
        /// </summary>
        DateTime _HKB_GotDate;// [GotDate] is NOT NULL,
        DateTime _HKB_OperaterDate;// [OperaterDate] is NOT NULL,
        string _HKB_Operator;// [Operator] is NOT NULL,
        string _HKB_PayPerson;// [PayPerson] is NULL,
        string _HKB_Remark;// [Remark] is NULL,



        #endregion
        #region Public Methods
        public virtual long CityID
        {
            get { return _HKB_CityID; }
            set { _HKB_CityID = value; }
        }
        public virtual long CustomerID
        {
            get { return _HKB_CustomerID; }
            set { _HKB_CustomerID = value; }
        }
        public virtual DateTime GotDate
        {
            get { return _HKB_GotDate; }
            set { _HKB_GotDate = value; }
        }
        public virtual DateTime OperaterDate
        {
            get { return _HKB_OperaterDate; }
            set { _HKB_OperaterDate = value; }
        }
        public virtual string Operator
        {
            get { return _HKB_Operator; }
            set
            {
                // A null value throws a BusinessException with an error key and a message. An
                // empty string passes.
                if (value == null) { throw new BusinessException("HKB_OperatorRequired", "HKB_Operator must not be null."); }
                _HKB_Operator = value;
            }
        }
        public virtual string PayPerson
        {
            get { return _HKB_PayPerson; }
            set { _HKB_PayPerson = value; }
        }
        public virtual string Remark
        {
            get { return _HKB_Remark; }
            set { _HKB_Remark = value; }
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

        protected bool Equals(HuiKouBalanceEntity entity)
        {
            if (entity == null) return false;
            if (!object.Equals(_Id, entity._Id)) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            // Returns true at once for the same reference. Otherwise the as-cast turns null or
            // another type into null, which gives false.
            if (object.ReferenceEquals(this, obj)) return true;

            return Equals(obj as HuiKouBalanceEntity);
        }

        public override int GetHashCode()
        {
            int result = 0;
            // Adding 29 * 0 changes nothing, so the hash is just Id.GetHashCode(). Changing Id
            // after the object is stored in a hash-based collection leaves it under its old hash.
            result = 29 * result + _Id.GetHashCode();
            return result;
        }

        #endregion

    }


}
