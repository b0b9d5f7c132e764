/*
 * Stores one JieKuan record for a person, identified by a long Id and linked by PersonPKID, with
 * create and modify stamps, an amount, a cause and a MinusSalary flag. Every property is virtual,
 * so a derived type can override it. CreateOperator and JieKuanCause reject null by throwing
 * BusinessException before the field changes, so those two fields can be null only on an instance
 * where they were never set. Equality and hashing both look only at Id.
 */
namespace Logistics.Model.BalanceManage
{
    using System;


    /// <summary>
    /// PersonJieKuanEntity object for NHibernate mapped table 'T_PersonJieKuan'.
    /// </summary>
    [Serializable]
    public class PersonJieKuanEntity
    {
        #region Member Variables

        protected long _Id;
        private System.DateTime _JK_CreateDate;
        private System.String _JK_CreateOperator;
        private System.String _JK_JieKuanCause;
        private System.DateTime _JK_JieKuanDate;
        /// <summary>
        /// Null is distinct from 0 here, so callers must check HasValue before using the amount in
        /// arithmetic.
        /// </summary>
        private System.Nullable<decimal> _JK_JieKuanMoney;
        private System.Boolean _JK_MinusSalary;
        /// <summary>
        /// Nullable, unlike _JK_CreateDate, so it can be left empty. The create date always holds a
        /// DateTime, which is DateTime.MinValue if it was never set.
        /// </summary>
        private System.Nullable<System.DateTime> _JK_ModifyDate;
        private System.String _JK_ModifyOperator;
        private System.Int64 _JK_PersonPKID;

        #endregion

        #region Constructors

        public PersonJieKuanEntity() { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Id.
        /// </summary>
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// JK_CreateDate.
        /// </summary>
        public virtual System.DateTime CreateDate
        {
            get { return _JK_CreateDate; }
            set { _JK_CreateDate = value; }
        }

        /// <summary>
        /// JK_CreateOperator.
        /// </summary>
        public virtual System.String CreateOperator
        {
            get { return _JK_CreateOperator; }
            set
            {
                // Empty strings pass; only null is refused, and when it is refused the old value
                // is kept.
                if (value == null)
                    throw new BusinessException("JK_CreateOperatorRequired", "JK_CreateOperator must not be null.");

                _JK_CreateOperator = value;
            }
        }

        /// <summary>
        /// JK_JieKuanCause.
        /// </summary>
        public virtual System.String JieKuanCause
        {
            get { return _JK_JieKuanCause; }
            set
            {
                if (value == null)
                    throw new BusinessException("JK_JieKuanCauseRequired", "JK_JieKuanCause must not be null.");

                _JK_JieKuanCause = value;
            }
        }

        /// <summary>
        /// JK_JieKuanDate.
        /// </summary>
        public virtual System.DateTime JieKuanDate
        {
            get { return _JK_JieKuanDate; }
            set { _JK_JieKuanDate = value; }
        }

        /// <summary>
        /// JK_JieKuanMoney.
        /// </summary>
        public virtual System.Nullable<decimal> JieKuanMoney
        {
            get { return _JK_JieKuanMoney; }
            set { _JK_JieKuanMoney = value; }
        }

        /// <summary>
        /// JK_MinusSalary.
        /// </summary>
        public virtual System.Boolean MinusSalary
        {
            get { return _JK_MinusSalary; }
            set { _JK_MinusSalary = value; }
        }

        /// <summary>
        /// JK_ModifyDate.
        /// </summary>
        public virtual System.Nullable<System.DateTime> ModifyDate
        {
            get { return _JK_ModifyDate; }
            set { _JK_ModifyDate = value; }
        }

        /// <summary>
        /// JK_ModifyOperator.
        /// </summary>
        public virtual System.String ModifyOperator
        {
            get { return _JK_ModifyOperator; }
            set { _JK_ModifyOperator = value; }
        }

        /// <summary>
        /// JK_PersonPKID.
        /// </summary>
        public virtual System.Int64 PersonPKID
        {
            get { return _JK_PersonPKID; }
            set { _JK_PersonPKID = value; }
        }

        #endregion

        #region Equals And HashCode

        /// <summary>
        /// Compares only the Id values, boxed through object.Equals. Two instances with Id 7 are
        /// equal even if every other field differs, and two new instances that both still have Id 0
        /// are equal too.
        /// </summary>
        protected bool Equals(PersonJieKuanEntity entity)
        {
            if (entity == null)
                return false;

            if (!object.Equals(this._Id, entity._Id))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
                return true;

            // The as cast gives null for a null argument or one of another type, and the overload
            // turns that null into false. Instances of derived types pass the cast.
            return Equals(obj as PersonJieKuanEntity);
        }

        public override int GetHashCode()
        {
            int result = 0;

            // With result starting at 0, this reduces to _Id.GetHashCode(). For example, Id 5
            // gives 29 * 0 + 5 = 5, so equal Ids always hash alike, as Equals requires.
            result = 29 * result + this._Id.GetHashCode();

            return result;
        }

        #endregion
    }
}
