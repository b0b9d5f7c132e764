/*
 * Logs one print of a freight bill: the bill's PKID, an int NotIncludeCarriage, the operator and
 * the print date, keyed by a long Id. Properties are virtual. Only Operator refuses null, throwing
 * BusinessException and keeping its old value.
 */
using System;

namespace Logistics.Model.TakeManage
{
    /// <summary>
    /// FreightBillPrintHistory object for NHibernate mapped table 'T_FreightBillPrintHistory'.
    /// </summary>
    public class FreightBillPrintHistoryEntity
    {
        #region Member Variables

        protected long _Id;
        private long _FP_FreightBillPKID;
        /// <summary>
        /// NotIncludeCarriage is an int, not a bool, so any integer is accepted, and this class
        /// gives no meaning to particular values.
        /// </summary>
        private int _FP_NotIncludeCarriage;
        private string _FP_Operator;
        /// <summary>
        /// PrintDate is non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        private System.DateTime _FP_PrintDate;

        #endregion

        #region Public Properties

        /// <summary>
        /// FP_FreightBillPKID.
        /// </summary>
        public virtual long FreightBillPKID
        {
            get { return _FP_FreightBillPKID; }
            set
            {
                // The block setter stores the value without any check, so 0 or a negative PKID is
                // accepted.
                _FP_FreightBillPKID = value;
            }
        }

        /// <summary>
        /// FP_NotIncludeCarriage.
        /// </summary>
        public virtual int NotIncludeCarriage
        {
            get { return _FP_NotIncludeCarriage; }
            set { _FP_NotIncludeCarriage = value; }
        }

        /// <summary>
        /// FP_Operator.
        /// </summary>
        public virtual System.String Operator
        {
            get { return _FP_Operator; }
            set
            {
                if (value == null)
                    throw new BusinessException("FP_OperatorRequired", "FP_Operator must not be null.");

                _FP_Operator = value;
            }
        }

        /// <summary>
        /// FP_PrintDate.
        /// </summary>
        public virtual System.DateTime PrintDate
        {
            get { return _FP_PrintDate; }
            set { _FP_PrintDate = value; }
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
