/*
 * Data holder for one freight bill: consignor and receiver details, cities, many fee and payment
 * amounts, flag-like strings, and record, modify and audit stamps. Each property reads and writes
 * one private field with no validation and no derived values, so amounts such as AccountReceivable
 * or ActualArrearage are only what a caller stored and are not recomputed when fees change. Most
 * money fields are decimal?, so null stays distinct from 0, while dates, city IDs and the line
 * type are value types that default to DateTime.MinValue or 0. There is no equality override, so
 * instances compare by reference.
 */
using System;
namespace Logistics.Model.TakeManage
{
    public class FreightBillLastEntity
    {
        public FreightBillLastEntity()
        { }
        #region Model
        /// <summary>
        /// Key that is 0 on a new instance; this class never assigns it.
        /// </summary>
        private long _PKID;
        private string _billCode;
        /// <summary>
        /// Nullable unlike the city IDs, so a bill can carry no customer ID while ConsignCityID
        /// still holds a number.
        /// </summary>
        private long? _consignmentCustomerID;
        private string _consignmentCustomerName;
        private string _consignmentCustomerTel;
        private string _consignmentCustomerAddress;
        /// <summary>
        /// Value type, so it reads DateTime.MinValue until a date is set.
        /// </summary>
        private DateTime _consignmentDate;
        private long _consignmentCityID;
        /// <summary>
        /// Exposed as ConsignMobile, while the receiver's counterpart is InceptCustomerMobile, so
        /// public names do not mirror field names.
        /// </summary>
        private string _consignmentMobile;
        private long? _inceptCustomerID;
        /// <summary>
        /// Receiver name stored as given, with no link kept to InceptCustomerID.
        /// </summary>
        private string _inceptCustomerName;
        private string _inceptCustomerTel;
        private string _inceptCustomerAddress;
        /// <summary>
        /// Not nullable, so it holds 0 until a city is set, while InceptCustomerID can be null.
        /// </summary>
        private long _inceptCityID;
        private string _inceptCustomerMobile;
        /// <summary>
        /// Flag kept as a string with no allowed values checked; it is not tied to DaiShouKuan,
        /// which can hold an amount whatever this says.
        /// </summary>
        private string _hasDaiShouKuan;
        private decimal? _daiShouKuan;
        private decimal? _daiShouKuanCommision;
        /// <summary>
        /// Read and written through DaiShouKuanChange, not a property of its own name.
        /// </summary>
        private decimal? _daiShouChange;
        private string _transferStyle;
        /// <summary>
        /// Text, while TransferExpense is a separate nullable amount; neither is checked against
        /// TransferStyle.
        /// </summary>
        private string _transferDot;
        private decimal? _transferExpense;
        private string _paymentMode;
        /// <summary>
        /// Brokerage through JiaJiExpenses are separate nullable fee amounts, and the class holds
        /// no total of them.
        /// </summary>
        private decimal? _brokerage;
        private decimal? _deliverExpense;
        private decimal? _carriage;
        private decimal? _insurance;
        private decimal? _jiaJiExpenses;
        /// <summary>
        /// AlreadyPayment, ActualArrearage and AccountReceivable are stored independently; no
        /// arithmetic links them here, so a caller that changes one must update the others itself.
        /// </summary>
        private decimal? _alreadyPayment;
        private decimal? _actualArrearage;
        private decimal? _accountReceivable;
        private decimal? _huoDaoPayment;
        /// <summary>
        /// Flag as a string like IsTuiHuo, YanHuo, HasQianDan and HasDaiDianKuan; null and an empty
        /// string are different values to any comparison of it.
        /// </summary>
        private string _IfBalanced;
        private decimal? _freightValue;
        /// <summary>
        /// Paired with HasDaiDianKuan and DianDianExpenses by name only; nothing here keeps the
        /// three consistent.
        /// </summary>
        private decimal? _daiDianKuan;
        private decimal? _dianDianExpenses;
        private string _hasDaiDianKuan;
        private string _remark;
        private string _hasQianDan;
        private string _tiFuQianZhang;
        /// <summary>
        /// An int like the LineTypeID of PactEntity and PactLuoDiFeeEntity, and 0 until set.
        /// </summary>
        private int _lineTypeID;
        private string _billType;
        private string _retakeMode;
        private string _isTuiHuo;
        private string _dataState;
        private string _currentEvent;
        /// <summary>
        /// Recorder and Operator are separate strings and EmployeePKID is a nullable key; none is
        /// derived from another.
        /// </summary>
        private string _recorder;
        /// <summary>
        /// Not nullable unlike ModifyDate and AuditDate, so it always has a value,
        /// DateTime.MinValue if never set.
        /// </summary>
        private DateTime _recordDate;
        private long? _employeePKID;
        private string _operator;
        private string _yanHuo;
        private string _modifyMan;
        private DateTime? _modifyDate;
        /// <summary>
        /// AuditMan and AuditDate can be set apart from Audit_Lr; the class does not stamp them
        /// when that value changes.
        /// </summary>
        private string _auditMan;
        private DateTime? _auditDate;
        /// <summary>
        /// An int rather than a bool, like _huiKouUnPaid_lr; the class attaches no meaning to its
        /// values.
        /// </summary>
        private int _audit_Lr;
        private int _huiKouUnPaid_lr;
        /// <summary>
        /// The property name differs in case from its field _huiKouUnPaid_lr.
        /// </summary>
        public int HuiKouUnPaid_Lr
        {
            set { _huiKouUnPaid_lr = value; }
            get { return _huiKouUnPaid_lr; }
        }
        public int Audit_Lr
        {
            set { _audit_Lr = value; }
            get { return _audit_Lr; }
        }
        public string ModifyMan
        {
            set { _modifyMan = value; }
            get { return _modifyMan; }
        }
        public DateTime? ModifyDate
        {
            set { _modifyDate = value; }
            get { return _modifyDate; }
        }
        public string AuditMan
        {
            set { _auditMan = value; }
            get { return _auditMan; }
        }
        public DateTime? AuditDate
        {
            set { _auditDate = value; }
            get { return _auditDate; }
        }
        public string HasDaiShouKuan
        {
            set { _hasDaiShouKuan = value; }
            get { return _hasDaiShouKuan; }
        }
        public string CurrentEvent
        {
            set { _currentEvent = value; }
            get { return _currentEvent; }
        }
        public string DataState
        {
            set { _dataState = value; }
            get { return _dataState; }
        }
        public string TransferStyle
        {
            set { _transferStyle = value; }
            get { return _transferStyle; }
        }
        public string BillType
        {
            set { _billType = value; }
            get { return _billType; }
        }
        public int LineTypeID
        {
            set { _lineTypeID = value; }
            get { return _lineTypeID; }
        }
        /// <summary>
        /// The getter returns the stored value and does not sum any fees.
        /// </summary>
        public decimal? AccountReceivable
        {
            set { _accountReceivable = value; }
            get { return _accountReceivable; }
        }
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }
        public string ConsignMobile
        {
            set { _consignmentMobile = value; }
            get { return _consignmentMobile; }
        }
        public string InceptCustomerMobile
        {
            set { _inceptCustomerMobile = value; }
            get { return _inceptCustomerMobile; }
        }
        public long? EmployeePKID
        {
            set { _employeePKID = value; }
            get { return _employeePKID; }
        }
        public decimal? Insurance
        {
            set { _insurance = value; }
            get { return _insurance; }
        }
        public decimal? Carriage
        {
            set { _carriage = value; }
            get { return _carriage; }
        }
        public decimal? DeliverExpense
        {
            set { _deliverExpense = value; }
            get { return _deliverExpense; }
        }
        public decimal? DaiShouKuanChange
        {
            set { _daiShouChange = value; }
            get { return _daiShouChange; }
        }
        public decimal? Brokerage
        {
            set { _brokerage = value; }
            get { return _brokerage; }
        }
        public decimal? TransferExpense
        {
            set { _transferExpense = value; }
            get { return _transferExpense; }
        }
        public string TransferDot
        {
            set { _transferDot = value; }
            get { return _transferDot; }
        }
        public long PKID
        {
            set { _PKID = value; }
            get { return _PKID; }
        }
        public string BillCode
        {
            set { _billCode = value; }
            get { return _billCode; }
        }
        /// <summary>
        /// Public names use Consign while the fields use consignment, so trace a value by its
        /// property name, not its field name.
        /// </summary>
        public long? ConsignCustomerID
        {
            set { _consignmentCustomerID = value; }
            get { return _consignmentCustomerID; }
        }
        public string ConsignCustomerName
        {
            set { _consignmentCustomerName = value; }
            get { return _consignmentCustomerName; }
        }
        public string ConsignCustomerTel
        {
            set { _consignmentCustomerTel = value; }
            get { return _consignmentCustomerTel; }
        }
        public string ConsignCustomerAddress
        {
            set { _consignmentCustomerAddress = value; }
            get { return _consignmentCustomerAddress; }
        }
        public long? InceptCustomerID
        {
            set { _inceptCustomerID = value; }
            get { return _inceptCustomerID; }
        }
        public string InceptCustomerName
        {
            set { _inceptCustomerName = value; }
            get { return _inceptCustomerName; }
        }
        public string InceptCustomerTel
        {
            set { _inceptCustomerTel = value; }
            get { return _inceptCustomerTel; }
        }
        public string InceptCustomerAddress
        {
            set { _inceptCustomerAddress = value; }
            get { return _inceptCustomerAddress; }
        }
        public DateTime ConsignDate
        {
            set { _consignmentDate = value; }
            get { return _consignmentDate; }
        }
        public long ConsignCityID
        {
            set { _consignmentCityID = value; }
            get { return _consignmentCityID; }
        }
        public long InceptCityID
        {
            set { _inceptCityID = value; }
            get { return _inceptCityID; }
        }
        /// <summary>
        /// Nullable, so null means no amount stored; adding it with lifted operators gives null if
        /// either side is null, so 5m + null is null, not 5.
        /// </summary>
        public decimal? DaiShouKuan
        {
            set { _daiShouKuan = value; }
            get { return _daiShouKuan; }
        }
        public decimal? DaiShouKuanCommision
        {
            set { _daiShouKuanCommision = value; }
            get { return _daiShouKuanCommision; }
        }
        public string PaymentMode
        {
            set { _paymentMode = value; }
            get { return _paymentMode; }
        }
        public string RetakeMode
        {
            set { _retakeMode = value; }
            get { return _retakeMode; }
        }
        public string Recorder
        {
            set { _recorder = value; }
            get { return _recorder; }
        }
        public DateTime RecordDate
        {
            set { _recordDate = value; }
            get { return _recordDate; }
        }
        public string IsTuiHuo
        {
            set { _isTuiHuo = value; }
            get { return _isTuiHuo; }
        }
        public string IfBalanced
        {
            set { _IfBalanced = value; }
            get { return _IfBalanced; }
        }
        public decimal? FreightValue
        {
            set { _freightValue = value; }
            get { return _freightValue; }
        }
        public string YanHuo
        {
            set { _yanHuo = value; }
            get { return _yanHuo; }
        }
        public decimal? HuoDaoPayment
        {
            set { _huoDaoPayment = value; }
            get { return _huoDaoPayment; }
        }
        public string HasQianDan
        {
            set { _hasQianDan = value; }
            get { return _hasQianDan; }
        }
        public decimal? JiaJiExpenses
        {
            set { _jiaJiExpenses = value; }
            get { return _jiaJiExpenses; }
        }
        public decimal? AlreadyPayment
        {
            set { _alreadyPayment = value; }
            get { return _alreadyPayment; }
        }
        public decimal? ActualArrearage
        {
            set { _actualArrearage = value; }
            get { return _actualArrearage; }
        }
        public string TiFuQianZhang
        {
            set { _tiFuQianZhang = value; }
            get { return _tiFuQianZhang; }
        }
        public string HasDaiDianKuan
        {
            set { _hasDaiDianKuan = value; }
            get { return _hasDaiDianKuan; }
        }
        public decimal? DaiDianKuan
        {
            set { _daiDianKuan = value; }
            get { return _daiDianKuan; }
        }
        public decimal? DianDianExpenses
        {
            set { _dianDianExpenses = value; }
            get { return _dianDianExpenses; }
        }
        #endregion Model
    }
}
