/*
 * Holds one fee-rate rule as virtual properties over LDS_-prefixed fields: a name, a line type,
 * four city keys, a payment-mode code, a remark, and four pairs of formula or condition strings.
 * Each pair is stored once as a Behind value and once as a Display value. Nothing here parses,
 * checks or evaluates those strings. The two halves of a pair are set independently, so whoever
 * fills the object must keep them in step. Equals and GetHashCode are not overridden, so two
 * instances with the same Id are still different objects to collections and comparisons.
 */
using System;

namespace Logistics.Model.BalanceManage
{

    #region LuoDiFeeRateSetEntity

    [Serializable]
    public class LuoDiFeeRateSetEntity
    {
        #region Model
        protected long _Id;
        private string _LDS_Name;
        /// <summary>
        /// LineTypeID is an int while the city keys are longs; all of them read as 0 when not set.
        /// </summary>
        private int _LDS_LineTypeID;
        /// <summary>
        /// The four city keys are plain longs with no nullable form, so a city that was never given
        /// reads as 0, not null.
        /// </summary>
        private long _LDS_InceptCityID;
        private long _LDS_GroupCityID;
        private long _LDS_ConsignCityID;
        private long _LDS_FeeGetCityID;
        /// <summary>
        /// Kept as a string code rather than an enum, so no set of allowed values is enforced here.
        /// </summary>
        private string _LDS_PaymentMode_CD;
        /// <summary>
        /// Stored verbatim. An unset formula or condition is null rather than an empty string, so
        /// readers must test for null before using it.
        /// </summary>
        private string _LDS_FormulaBehind;
        private string _LDS_FormulaDisplay;
        private string _LDS_ConditionBehind;
        private string _LDS_ConditionDisplay;
        private string _LDS_TransferFormulaBehind;
        private string _LDS_TransferFormulaDisplay;
        private string _LDS_DeliveryFormulaBehind;
        private string _LDS_DeliveryFormulaDisplay;
        private string _LDS_Remark;
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public virtual string Name
        {
            get { return _LDS_Name; }
            set { _LDS_Name = value; }
        }
        public virtual string PaymentMode_CD
        {
            get { return _LDS_PaymentMode_CD; }
            set { _LDS_PaymentMode_CD = value; }
        }
        public virtual int LineTypeID
        {
            get { return _LDS_LineTypeID; }
            set { _LDS_LineTypeID = value; }
        }
        public virtual long InceptCityID
        {
            get { return _LDS_InceptCityID; }
            set { _LDS_InceptCityID = value; }
        }
        public virtual long GroupCityID
        {
            get { return _LDS_GroupCityID; }
            set { _LDS_GroupCityID = value; }
        }
        public virtual long ConsignCityID
        {
            get { return _LDS_ConsignCityID; }
            set { _LDS_ConsignCityID = value; }
        }
        public virtual long FeeGetCityID
        {
            get { return _LDS_FeeGetCityID; }
            set { _LDS_FeeGetCityID = value; }
        }
        public virtual string FormulaBehind
        {
            get { return _LDS_FormulaBehind; }
            set { _LDS_FormulaBehind = value; }
        }
        public virtual string FormulaDisplay
        {
            get { return _LDS_FormulaDisplay; }
            set { _LDS_FormulaDisplay = value; }
        }
        public virtual string ConditionBehind
        {
            get { return _LDS_ConditionBehind; }
            set { _LDS_ConditionBehind = value; }
        }
        public virtual string ConditionDisplay
        {
            get { return _LDS_ConditionDisplay; }
            set { _LDS_ConditionDisplay = value; }
        }
        public virtual string TransferFormulaBehind
        {
            get { return _LDS_TransferFormulaBehind; }
            set { _LDS_TransferFormulaBehind = value; }
        }
        public virtual string TransferFormulaDisplay
        {
            get { return _LDS_TransferFormulaDisplay; }
            set { _LDS_TransferFormulaDisplay = value; }
        }
        public virtual string DeliveryFormulaBehind
        {
            get { return _LDS_DeliveryFormulaBehind; }
            set { _LDS_DeliveryFormulaBehind = value; }
        }
        public virtual string DeliveryFormulaDisplay
        {
            get { return _LDS_DeliveryFormulaDisplay; }
            set { _LDS_DeliveryFormulaDisplay = value; }
        }
        public virtual string Remark
        {
            get { return _LDS_Remark; }
            set { _LDS_Remark = value; }
        }
        #endregion Model

    }

    #endregion LuoDiFeeRateSetEntity
}
