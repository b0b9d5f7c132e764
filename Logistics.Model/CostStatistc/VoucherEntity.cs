/*
 * Holds one voucher record: a long Id, the two boolean flags InOut_Lr and Audit_lr, event, create
 * and audit dates, audit and create names, a bill code, a city ID and a remark. Every property is
 * virtual and stores to its field without checks, so nulls and default dates pass through
 * unchanged.
 */
namespace Logistics.Model.CostStatistc
{
    using System;



    /// <summary>
    /// Voucher object for NHibernate mapped table 'T_Voucher'.
    /// </summary>
    [Serializable]
    public class VoucherEntity
    {
        #region Member Variables

        protected long _Id;
        private System.Boolean _VO_Audit_lr;
        private System.Boolean _VO_InOut_Lr;
        /// <summary>
        /// Non-nullable, so an unset event date or create date reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        private System.DateTime _VO_EventDate;
        /// <summary>
        /// Only the audit date is nullable, so it can stay null while Audit_lr is false. This class
        /// does not keep the two in step: setting one leaves the other as it was.
        /// </summary>
        private System.Nullable<System.DateTime> _VO_AuditDate;
        /// <summary>
        /// AuditMan accepts null and is independent of both Audit_lr and AuditDate.
        /// </summary>
        private System.String _VO_AuditMan;
        private System.String _VO_BillCode;
        /// <summary>
        /// CityID is a plain long, and a new instance holds 0 until a city is assigned.
        /// </summary>
        private System.Int64 _VO_CityID;
        private System.DateTime _VO_CreateDate;
        private System.String _VO_CreateMan;
        private System.String _VO_Remark;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both flags false and all strings null.
        /// </summary>
        public VoucherEntity() { }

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
        /// VO_InOut_Lr.
        /// </summary>
        public virtual System.Boolean InOut_Lr
        {
            get { return _VO_InOut_Lr; }
            set { _VO_InOut_Lr = value; }
        }

        /// <summary>
        /// VO_Audit_lr.
        /// </summary>
        public virtual System.Boolean Audit_lr
        {
            get { return _VO_Audit_lr; }
            set { _VO_Audit_lr = value; }
        }

        /// <summary>
        /// VO_EventDate.
        /// </summary>
        public virtual System.DateTime EventDate
        {
            get { return _VO_EventDate; }
            set { _VO_EventDate = value; }
        }

        /// <summary>
        /// VO_AuditDate.
        /// </summary>
        public virtual System.Nullable<System.DateTime> AuditDate
        {
            get { return _VO_AuditDate; }
            set { _VO_AuditDate = value; }
        }

        /// <summary>
        /// VO_AuditMan.
        /// </summary>
        public virtual System.String AuditMan
        {
            get { return _VO_AuditMan; }
            set { _VO_AuditMan = value; }
        }

        /// <summary>
        /// VO_BillCode.
        /// </summary>
        public virtual System.String BillCode
        {
            get { return _VO_BillCode; }
            set { _VO_BillCode = value; }
        }

        /// <summary>
        /// VO_CityID.
        /// </summary>
        public virtual System.Int64 CityID
        {
            get { return _VO_CityID; }
            set { _VO_CityID = value; }
        }

        /// <summary>
        /// VO_CreateDate.
        /// </summary>
        public virtual System.DateTime CreateDate
        {
            get { return _VO_CreateDate; }
            set { _VO_CreateDate = value; }
        }

        /// <summary>
        /// VO_CreateMan.
        /// </summary>
        public virtual System.String CreateMan
        {
            get { return _VO_CreateMan; }
            set { _VO_CreateMan = value; }
        }

        /// <summary>
        /// VO_Remark.
        /// </summary>
        public virtual System.String Remark
        {
            get { return _VO_Remark; }
            set { _VO_Remark = value; }
        }

        #endregion
    }
}
