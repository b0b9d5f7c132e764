/*
 * Holds one freight bill as a flat set of properties over private fields. It covers consignor and
 * consignee details, city and line keys, charge amounts, payment and collection settings, status
 * strings, and who recorded, modified, audited or handled the bill. Every property is a plain
 * get/set with no validation, defaulting or calculation. Totals such as AccountReceivable,
 * ActualArrearage or FreightValue hold only what the caller assigns and are never kept in step
 * with the individual charges. Identity rests on PKID alone: Equals(object) casts and hands off to
 * the protected Equals overload, and GetHashCode derives from the same key.
 */
using System;

namespace Logistics.Model.TakeManage
{
    public class FreightBillEntity 
    {	
        #region 构造函数

        /// <summary>
        /// Leaves every field at its default: 0 for keys and counters, and null for strings,
        /// nullable amounts and nullable dates. ConsignDate and RecordDate start as
        /// DateTime.MinValue.
        /// </summary>
        public FreightBillEntity()
        { }			
        #endregion 构造函数

        #region 字段
        private long _PKID;
        private string _billCode;
        /// <summary>
        /// The customer keys are nullable, so a bill can name a customer by text alone while the ID
        /// stays null. The city keys beside them are plain longs that read as 0 when unset.
        /// </summary>
        private long? _consignmentCustomerID;
        private string _consignmentCustomerName;
        private string _consignmentCustomerTel;
        private string _consignmentCustomerAddress;
        private DateTime _consignmentDate;
        private long _consignmentCityID;
        private string _consignmentMobile;
        private long? _inceptCustomerID;
        private string _inceptCustomerName;
        private string _inceptCustomerTel;
        private string _inceptCustomerAddress;
        private long _inceptCityID;
        private string _inceptCustomerMobile;
        /// <summary>
        /// Members named Has..., Is... or If..., such as HasDaiShouKuan, HasDaiDianKuan,
        /// HasQianDan, IsTuiHuo and IfBalanced, are typed as strings, not bools. Nothing here
        /// restricts their values, so any comparison depends on the exact text callers store.
        /// </summary>
        private string _hasDaiShouKuan;
        private decimal? _daiShouKuan;
        private decimal? _daiShouKuanCommision;
        /// <summary>
        /// Exposed as DaiShouKuanChange, a name that does not match this field; search by the
        /// property name when tracing its use.
        /// </summary>
        private decimal? _daiShouChange;
        private string _transferStyle;
        private string _transferDot;
        private decimal? _transferExpense;
        private string _paymentMode;
        private decimal? _brokerage;
        private decimal? _deliverExpense;
        private decimal? _carriage;
        private decimal? _insurance;
        private decimal? _jiaJiExpenses;
        private decimal? _alreadyPayment;
        private decimal? _actualArrearage;
        private decimal? _accountReceivable;
        private decimal? _huoDaoPayment;
        private string _IfBalanced;
        private decimal? _freightValue;
        private decimal? _daiDianKuan;
        private decimal? _dianDianExpenses;//处理费
        private string _hasDaiDianKuan;
        private string _remark;
        private string _hasQianDan;
        private string _tiFuQianZhang;
        /// <summary>
        /// An int key, unlike the long city and customer keys; it reads as 0 when unset.
        /// </summary>
        private int _lineTypeID;
        private string _billType;
        private string _retakeMode;
        private string _isTuiHuo;
        private string _dataState;
        private string _currentEvent;
        private string _recorder;
        private DateTime _recordDate;
        /// <summary>
        /// Nullable, so a bill with no linked employee holds null rather than 0.
        /// </summary>
        private long? _employeePKID;
        private string _operator;
        private string _yanHuo;
        private string _modifyMan;
        private DateTime? _modifyDate;
        private string _auditMan;
        private DateTime? _auditDate;
        private int _audit_Lr;
        /// <summary>
        /// Audit_Lr and HuiKouUnPaid_Lr are plain ints that read as 0 when unset; this class gives
        /// their values no meaning.
        /// </summary>
        private int _huiKouUnPaid_lr;
        private string _agentOperator;
        private string _goodsno;
        /// <summary>
        /// TaxRate and Tax are independent, so setting one does not recompute the other. For
        /// example, a rate of 0.06 on carriage of 100 leaves Tax unchanged until a caller assigns
        /// 6.
        /// </summary>
        private decimal? _taxRate;
        private decimal? _tax;
        #endregion 字段

        #region 属性

		
        public  decimal?  TaxRate
        {	
            get{ return _taxRate; }	
            set{ _taxRate = value; }
        }
        public  decimal? Tax
        {	
            get{ return _tax; }	
            set{ _tax = value; }
        }
        public string AgentOperator
        {
            get { return _agentOperator; }
            set { _agentOperator = value; }
        }
        public int HuiKouUnPaid_Lr
        {
            get { return _huiKouUnPaid_lr; }
            set { _huiKouUnPaid_lr = value; }
        }
        public int Audit_Lr
        {
            get { return _audit_Lr; }
            set { _audit_Lr = value; }
        }

        public string ModifyMan
        {
            get { return _modifyMan; }
            set { _modifyMan = value; }
        }
        public DateTime? ModifyDate
        {
            // ModifyDate and AuditDate are nullable and stay null until assigned. A null therefore
            // means no value was ever set, not an early date.
            get { return _modifyDate; }
            set { _modifyDate = value; }
        }
        public string AuditMan
        {
            get { return _auditMan; }
            set { _auditMan = value; }
        }
        public DateTime? AuditDate
        {
            get { return _auditDate; }
            set { _auditDate = value; }
        }
        

        public string HasDaiShouKuan
        {
            get { return _hasDaiShouKuan; }
            set { _hasDaiShouKuan = value; }
        }
        public string CurrentEvent
        {
            get { return _currentEvent; }
            set { _currentEvent = value; }
        }
        public string DataState
        {
            get { return _dataState; }
            set { _dataState = value; }
        }
        public string TransferStyle
        {
            get { return _transferStyle; }
            set { _transferStyle = value; }
        }
        public string BillType
        {
            get { return _billType; }
            set { _billType = value; }
        }
        public int LineTypeID
        {
            get { return _lineTypeID; }
            set { _lineTypeID = value; }
        }
        public decimal? AccountReceivable
        {
            // Stored as given and never summed from the charges here. Changing Carriage or any
            // other fee leaves this value untouched until a caller resets it.
            get { return _accountReceivable; }
            set { _accountReceivable = value; }
        }
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// 经办人
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 寄件人手机
        /// </summary>
        public string ConsignMobile
        {
            // Backed by _consignmentMobile. The property uses the shorter Consign prefix, as
            // ConsignCustomerID, ConsignCustomerName and the other consignor members do.
            get { return _consignmentMobile; }
            set { _consignmentMobile = value; }
        }
        /// <summary>
        /// 收件人手机
        /// </summary>
        public string InceptCustomerMobile
        {
            get { return _inceptCustomerMobile; }
            set { _inceptCustomerMobile = value; }
        }
        /// <summary>
        /// 对应司机表主键
        /// </summary>
        public long? EmployeePKID
        {
            get { return _employeePKID; }
            set { _employeePKID = value; }
        }
        

        /// <summary>
        /// 保险费
        /// </summary>
        public  decimal? Insurance
        {	
            get{ return _insurance; }	
            set{ _insurance = value; }
        }        
        /// <summary>
        /// 运费
        /// </summary>
        public  decimal? Carriage
        {	
            get{ return _carriage; }	
            set{ _carriage = value; }
        }        
        /// <summary>
        /// 提(送)货费
        /// </summary>
        public  decimal? DeliverExpense
        {	
            get{ return _deliverExpense; }	
            set{ _deliverExpense = value; }
        }
        
        /// <summary>
        /// 找款
        /// </summary>
        public decimal? DaiShouKuanChange
        {
            // Reads and writes _daiShouChange; despite the extra Kuan in the property name, both
            // names refer to the same amount.
            get { return _daiShouChange; }
            set { _daiShouChange = value; }
        }
        /// <summary>
        /// 装卸费
        /// </summary>
        public  decimal? Brokerage
        {	
            get{ return _brokerage; }	
            set{ _brokerage = value; }
        }
        /// <summary>
        /// 中转费
        /// </summary>
        public  decimal? TransferExpense
        {	
            // Kept apart from TransferStyle and TransferDot, and nothing here clears it when those
            // are empty.
            get{ return _transferExpense; }	
            set{ _transferExpense = value; }
        }
        /// <summary>
        /// 中转网点
        /// </summary>
        public  string TransferDot
        {	
            get{ return _transferDot; }	
            set{ _transferDot = value; }
        }

        public long PKID
        {
            // The only value Equals and GetHashCode use; it is 0 until assigned.
            get { return _PKID; }
            set { _PKID = value; }
        }
        public string BillCode
        {
            get { return _billCode; }
            set { _billCode = value; }
        }
        public long? ConsignCustomerID
        {
            get { return _consignmentCustomerID; }
            set { _consignmentCustomerID = value; }
        }
        public string ConsignCustomerName
        {
            get { return _consignmentCustomerName; }
            set { _consignmentCustomerName = value; }
        }
        public string ConsignCustomerTel
        {
            get { return _consignmentCustomerTel; }
            set { _consignmentCustomerTel = value; }
        }
        public string ConsignCustomerAddress
        {
            get { return _consignmentCustomerAddress; }
            set { _consignmentCustomerAddress = value; }
        }
        public long? InceptCustomerID
        {
            get { return _inceptCustomerID; }
            set { _inceptCustomerID = value; }
        }
        public string InceptCustomerName
        {
            get { return _inceptCustomerName; }
            set { _inceptCustomerName = value; }
        }
        public string InceptCustomerTel
        {
            get { return _inceptCustomerTel; }
            set { _inceptCustomerTel = value; }
        }
        public string InceptCustomerAddress
        {
            get { return _inceptCustomerAddress; }
            set { _inceptCustomerAddress = value; }
        }
        public DateTime ConsignDate
        {
            // A non-nullable DateTime, so an unset consignment date reads as DateTime.MinValue
            // rather than null; RecordDate behaves the same way.
            get { return _consignmentDate; }
            set { _consignmentDate = value; }
        }
        public long ConsignCityID
        {
            get { return _consignmentCityID; }
            set { _consignmentCityID = value; }
        }
        public long InceptCityID
        {
            get { return _inceptCityID; }
            set { _inceptCityID = value; }
        }
        
        public decimal? DaiShouKuan
        {
            // Set separately from HasDaiShouKuan and DaiShouKuanCommision, and nothing ties the
            // amount to the flag's text.
            get { return _daiShouKuan; }
            set { _daiShouKuan = value; }
        }
        public decimal? DaiShouKuanCommision
        {
            get { return _daiShouKuanCommision; }
            set { _daiShouKuanCommision = value; }
        }
        public string PaymentMode
        {
            // Free text that this class does not check against any list of modes; no amount here
            // changes with it.
            get { return _paymentMode; }
            set { _paymentMode = value; }
        }
        
        public string RetakeMode
        {
            get { return _retakeMode; }
            set { _retakeMode = value; }
        }

        public string Recorder
        {
            get { return _recorder; }
            set { _recorder = value; }
        }
        public DateTime RecordDate
        {
            get { return _recordDate; }
            set { _recordDate = value; }
        }
        
        public string IsTuiHuo
        {
            get { return _isTuiHuo; }
            set { _isTuiHuo = value; }
        }

        public string IfBalanced
        {
            get { return _IfBalanced; }
            set { _IfBalanced = value; }
        }
        public decimal? FreightValue
        {
            // Another stored total that is not computed from the charges.
            get { return _freightValue; }
            set { _freightValue = value; }
        }
        /// <summary>
        /// 验货金额
        /// </summary>
        public string YanHuo
        {
            // Typed as a string, so any amount it carries must be parsed before use in arithmetic.
            get { return _yanHuo; }
            set { _yanHuo = value; }
        }

        public decimal? HuoDaoPayment
        {
            get { return _huoDaoPayment; }
            set { _huoDaoPayment = value; }
        }
        public string HasQianDan
        {
            get { return _hasQianDan; }
            set { _hasQianDan = value; }
        }

        

        /// <summary>
        /// 加急运费
        /// </summary>
        public  decimal? JiaJiExpenses
        {	
            get{ return _jiaJiExpenses; }	
            set{ _jiaJiExpenses = value; }
        }
        
        /// <summary>
        /// 已付款
        /// </summary>
        public  decimal? AlreadyPayment
        {	
            get{ return _alreadyPayment; }	
            set{ _alreadyPayment = value; }
        }
        
        /// <summary>
        /// 实际欠款
        /// </summary>
        public  decimal? ActualArrearage
        {	
            // Not derived from AccountReceivable and AlreadyPayment. A receivable of 100 with 30
            // already paid does not make this 70 unless a caller assigns 70.
            get{ return _actualArrearage; }	
            set{ _actualArrearage = value; }
        }

        

        

        /// <summary>
        /// 提付欠账
        /// </summary>
        public  string TiFuQianZhang
        {	
            get{ return _tiFuQianZhang; }	
            set{ _tiFuQianZhang = value; }
        }

        /// <summary>
        /// 是否代垫款
        /// </summary>
        public string HasDaiDianKuan
        {
            get { return _hasDaiDianKuan; }
            set { _hasDaiDianKuan = value; }
        }
        /// <summary>
        ///代垫款
        /// </summary>
        public decimal? DaiDianKuan
        {
            // Independent of HasDaiDianKuan and DianDianExpenses, each of which is set on its own.
            get { return _daiDianKuan; }
            set { _daiDianKuan = value; }
        }

        /// <summary>
        /// 垫点费用
        /// </summary>
        public  decimal? DianDianExpenses
        {	
            get{ return _dianDianExpenses; }	
            set{ _dianDianExpenses = value; }
        }

        public string GoodsNO
        {
            // The field _goodsno and the property GoodsNO differ only in case, which C# treats as
            // different identifiers.
            get { return _goodsno; }
            set { _goodsno = value; }
        }
        #endregion 属性


        #region IEquatable<FreightEntity>

        /// <summary>
        /// Compares PKID only. Two unsaved bills whose PKID is still 0 are equal, and two copies of
        /// a bill with the same key count as the same bill even if their other fields differ.
        /// </summary>
        protected bool Equals(FreightBillEntity entity)
        {
            if (entity == null) return false;
            if (!object.Equals(_PKID, entity._PKID)) return false;
            return true;
        }
        #endregion IEquatable<FreightEntity>

        #region Object Members

        public override bool Equals(object obj)
        {
            // The same reference returns true at once. Otherwise the as-cast yields null for a
            // null or non-FreightBillEntity argument, and the overload above turns that null into
            // false.
            if (object.ReferenceEquals(this, obj))
                return true;
            return Equals(obj as FreightBillEntity);
        }
        public override int GetHashCode()
        {
            int hashCode = 0;
            unchecked
            {
                // Because hashCode starts at 0, this is just the hash of PKID: a PKID of 1000
                // hashes to 1000. Equal keys therefore always hash alike, as Equals requires.
                hashCode = 29 * hashCode + _PKID.GetHashCode();
                return hashCode;
            }
        }
        #endregion Object Members
    }
}
