using System;

namespace Logistics.Model.TakeManage
{
	/// <summary>
	/// Serializable, so every field is written out, including the protected _Id, _PF_Name and
	/// _PF_Remark.
	/// </summary>
	[Serializable]
	public class PactLuoDiFeeEntity
    {
		/// <summary>
		/// Simple auto-generated primary key
		/// </summary>
		protected long _Id;

		/// <summary>
		/// Nullable Name
		/// </summary>
        protected string _PF_Name;
		/// <summary>
		/// Backed by a protected field, so subclasses can change the name without going through
		/// this setter.
		/// </summary>
		public virtual string Name
		{
            get { return _PF_Name; }
            set { _PF_Name = value; }
        }
		
		/// <summary>
		/// 付费方式（现付，代收） 	type - String
		/// </summary>
		private string _PF_PaymentMode_CD;
		/// <summary>
		/// Free text. Nothing here restricts it to the modes listed in the field comment.
		/// </summary>
		public virtual string PaymentMode_CD
		{
            get { return _PF_PaymentMode_CD; }
            set { _PF_PaymentMode_CD = value; }
        }
		
		private long _PF_PactPKID;
		public virtual long PactPKID
		{
            get { return _PF_PactPKID; }
            set { _PF_PactPKID = value; }
        }
		
		private long _PF_InceptCityID;
		public virtual long InceptCityID
		{
            get { return _PF_InceptCityID; }
            set { _PF_InceptCityID = value; }
        }
		
		/// <summary>
		/// 线路类型 	type - Int32
		/// </summary>
		private int _PF_LineTypeID;
		public virtual int LineTypeID
		{
            get { return _PF_LineTypeID; }
            set { _PF_LineTypeID = value; }
        }
		
		/// <summary>
		/// TransferFee, DeliveryFee and LuoDiFee are plain decimals, so an unset fee reads 0 and
		/// cannot be told apart from an explicit zero fee.
		/// </summary>
		private decimal _PF_TransferFee;
		public virtual decimal TransferFee
		{
            get { return _PF_TransferFee; }
            set { _PF_TransferFee = value; }
        }
		
		private decimal _PF_DeliveryFee;
		public virtual decimal DeliveryFee
		{
            get { return _PF_DeliveryFee; }
            set { _PF_DeliveryFee = value; }
        }
		
		/// <summary>
		/// 组城市 		type - Int64
		/// </summary>
		private long _PF_GroupCityID;
		public virtual long GroupCityID
		{
            get { return _PF_GroupCityID; }
            set { _PF_GroupCityID = value; }
        }
		
		private decimal _PF_LuoDiFee;
		public virtual decimal LuoDiFee
		{
            get { return _PF_LuoDiFee; }
            set { _PF_LuoDiFee = value; }
        }

		/// <summary>
		/// 操作日期 	type - Date
		/// </summary>
		private Nullable<DateTime> _PF_ModifyDate;
		/// <summary>
		/// Nullable, unlike OperateDate, which reads DateTime.MinValue when unset.
		/// </summary>
		public virtual Nullable<DateTime> ModifyDate
		{
            get { return _PF_ModifyDate; }
            set { _PF_ModifyDate = value; }
        }
		
		/// <summary>
		/// 改动操作员 	type - String
		/// </summary>
		private string _PF_ModifyOperator;
		public virtual string ModifyOperator
		{
            get { return _PF_ModifyOperator; }
            set { _PF_ModifyOperator = value; }
        }
		
		/// <summary>
		/// 操作日期 	type - Date
		/// </summary>
		private DateTime _PF_OperateDate;
		public virtual DateTime OperateDate
		{
            get { return _PF_OperateDate; }
            set { _PF_OperateDate = value; }
        }

		/// <summary>
		/// 操作员 	type - String
		/// </summary>
		/// <exception cref="BusinessException">
		/// If a business rule constraint is violated
		/// </exception>
		private string _PF_Operator;
		public virtual string Operator
		{
            get { return _PF_Operator; }
            // Only null is rejected. An empty string passes. The field itself still starts null,
            // so a freshly constructed entity reads null until this setter is called.
            set
            {
                if (value == null)
                {
                    // BusinessException is internal, so callers outside this assembly can only
                    // catch it as System.Exception. The code argument is not carried on the thrown
                    // object.
                    throw new BusinessException("PF_OperatorRequired",
                                                "PF_Operator must not be null.");
                }
                _PF_Operator = value;
            }
        }

		/// <summary>
		/// 公式 		type - String
		/// </summary>
		private string _PF_FormulaBehind;
		/// <summary>
		/// Each Behind and Display pair is stored separately. Nothing here keeps a pair in step, so
		/// updating one leaves the other as it was.
		/// </summary>
		public virtual string FormulaBehind
		{
            get { return _PF_FormulaBehind; }
            set { _PF_FormulaBehind = value; }
        }
		
		/// <summary>
		/// 公式 		type - String
		/// </summary>
		private string _PF_FormulaDisplay;
		public virtual string FormulaDisplay
		{
            get { return _PF_FormulaDisplay; }
            set { _PF_FormulaDisplay = value; }
        }
		
		/// <summary>
		/// 公式 		type - String
		/// </summary>
		private string _PF_ConditionBehind;
		public virtual string ConditionBehind
		{
            get { return _PF_ConditionBehind; }
            set { _PF_ConditionBehind = value; }
        }

		/// <summary>
		/// 公式 		type - String
		/// </summary>
		private string _PF_ConditionDisplay;
		public virtual string ConditionDisplay
		{
            get { return _PF_ConditionDisplay; }
            set { _PF_ConditionDisplay = value; }
        }

        /// <summary>
        /// 公式 		type - String
        /// </summary>
        private string _PF_TransferFormulaBehind;
        public virtual string TransferFormulaBehind
        {
            get { return _PF_TransferFormulaBehind; }
            set { _PF_TransferFormulaBehind = value; }
        }

        /// <summary>
        /// 公式 		type - String
        /// </summary>
        private string _PF_TransferFormulaDisplay;
        public virtual string TransferFormulaDisplay
        {
            get { return _PF_TransferFormulaDisplay; }
            set { _PF_TransferFormulaDisplay = value; }
        }

        /// <summary>
        /// 公式 		type - String
        /// </summary>
        private string _PF_DeliveryFormulaBehind;
        public virtual string DeliveryFormulaBehind
        {
            get { return _PF_DeliveryFormulaBehind; }
            set { _PF_DeliveryFormulaBehind = value; }
        }

        /// <summary>
        /// 公式 		type - String
        /// </summary>
        private string _PF_DeliveryFormulaDisplay;
        public virtual string DeliveryFormulaDisplay
        {
            get { return _PF_DeliveryFormulaDisplay; }
            set { _PF_DeliveryFormulaDisplay = value; }
        }

        /// <summary>
        /// 备注 	type - String
        /// </summary>
        protected string _PF_Remark;
		/// <summary>
		/// Backed by a protected field, so subclasses can set it directly.
		/// </summary>
		public virtual string Remark
		{
            get { return _PF_Remark; }
            set { _PF_Remark = value; }
        }

        #region Persistent Properties

	    /// <summary>
	    /// Simple auto-generated primary key
	    /// </summary>
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for the PactLuoDiFeeEntity class.
        /// </summary>
        public PactLuoDiFeeEntity()
        {
        }

        #endregion
    }
}
