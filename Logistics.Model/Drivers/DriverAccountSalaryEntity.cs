/*
 * Stores one salary row that ties a driver, by DriverPKID, to a main record, by MainPKID, with a
 * decimal Salary and an optional decimal Rate. Properties are virtual and unchecked, and the Id
 * property comes after the others.
 */
namespace Logistics.Model.Drivers
{
    using System;


    /// <summary>
    /// DriverAccountSalary object for NHibernate mapped table 'T_DriverAccountSalary'.
    /// </summary>
    [Serializable]
    public class DriverAccountSalaryEntity
    {
        #region Member Variables

        protected long _Id;
        private System.Int64 _DAS_DriverPKID;
        private System.Int64 _DAS_MainPKID;
        /// <summary>
        /// Rate is nullable while Salary is not, so an unset Rate reads as null but an unset Salary
        /// reads as 0. Callers need HasValue before using Rate, because a null Rate times a Salary
        /// under lifted operators gives null.
        /// </summary>
        private System.Nullable<decimal> _DAS_Rate;
        private decimal _DAS_Salary;

        #endregion

        #region Constructors

        public DriverAccountSalaryEntity() { }

        #endregion

        #region Public Properties

        /// <summary>
        /// DAS_DriverPKID.
        /// </summary>
        public virtual System.Int64 DriverPKID
        {
            get { return _DAS_DriverPKID; }
            set { _DAS_DriverPKID = value; }
        }

        /// <summary>
        /// DAS_MainPKID.
        /// </summary>
        public virtual System.Int64 MainPKID
        {
            get { return _DAS_MainPKID; }
            set { _DAS_MainPKID = value; }
        }

        /// <summary>
        /// DAS_Rate.
        /// </summary>
        public virtual System.Nullable<decimal> Rate
        {
            get { return _DAS_Rate; }
            set { _DAS_Rate = value; }
        }

        /// <summary>
        /// DAS_Salary.
        /// </summary>
        public virtual decimal Salary
        {
            get { return _DAS_Salary; }
            set { _DAS_Salary = value; }
        }

        /// <summary>
        /// Id.
        /// </summary>
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion
    }
}
