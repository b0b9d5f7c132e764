/*
 * Holds one salary percent rule: a long Id, a name and a remark, an optional DriverID, LineID and
 * TruckTypeID, and optional main and vice percentages. Every property is virtual, and no setter
 * checks its value.
 */
namespace Logistics.Model.Drivers
{
    using System;


    /// <summary>
    /// DriverSalaryPercent object for NHibernate mapped table 'T_DriverSalaryPercent'.
    /// </summary>
    [Serializable]
    public class DriverSalaryPercentEntity
    {
        #region Member Variables

        protected long _Id;
        /// <summary>
        /// Each of the three ID fields is nullable and set independently, so any combination of
        /// them can be stored, including all three null.
        /// </summary>
        private System.Nullable<long> _SP_DriverID;
        private System.Nullable<long> _SP_LineID;
        /// <summary>
        /// The two percentages are independent nullable decimals. Nothing here checks their range
        /// or their sum, so values such as 60 and 50, or a negative value, are stored as given.
        /// </summary>
        private System.Nullable<decimal> _SP_MainSalaryPercent;
        private System.String _SP_Name;
        private System.String _SP_Remark;
        private System.Nullable<long> _SP_TruckTypeID;
        private System.Nullable<decimal> _SP_ViceSalaryPercent;

        #endregion

        #region Constructors

        /// <summary>
        /// A new instance has every nullable field null, both strings null and Id 0.
        /// </summary>
        public DriverSalaryPercentEntity() { }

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
        /// SP_DriverID.
        /// </summary>
        public virtual System.Nullable<long> DriverID
        {
            get { return _SP_DriverID; }
            set { _SP_DriverID = value; }
        }

        /// <summary>
        /// SP_LineID.
        /// </summary>
        public virtual System.Nullable<long> LineID
        {
            get { return _SP_LineID; }
            set { _SP_LineID = value; }
        }

        /// <summary>
        /// SP_MainSalaryPercent.
        /// </summary>
        public virtual System.Nullable<decimal> MainSalaryPercent
        {
            get { return _SP_MainSalaryPercent; }
            set { _SP_MainSalaryPercent = value; }
        }

        /// <summary>
        /// SP_Name.
        /// </summary>
        public virtual System.String Name
        {
            get { return _SP_Name; }
            set { _SP_Name = value; }
        }

        /// <summary>
        /// SP_Remark.
        /// </summary>
        public virtual System.String Remark
        {
            get { return _SP_Remark; }
            set { _SP_Remark = value; }
        }

        /// <summary>
        /// SP_TruckTypeID.
        /// </summary>
        public virtual System.Nullable<long> TruckTypeID
        {
            get { return _SP_TruckTypeID; }
            set { _SP_TruckTypeID = value; }
        }

        /// <summary>
        /// SP_ViceSalaryPercent.
        /// </summary>
        public virtual System.Nullable<decimal> ViceSalaryPercent
        {
            get { return _SP_ViceSalaryPercent; }
            set { _SP_ViceSalaryPercent = value; }
        }

        #endregion
    }
}
