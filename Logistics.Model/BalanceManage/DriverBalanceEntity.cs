/*
 * Holds one driver settlement: the driver name, settlement type, return bill reference, several
 * money amounts and a settlement time. It is filled through either of two constructors or through
 * the setters. Each amount is stored as given; nothing here works out Balance from the other
 * amounts or checks that they agree. There is no Equals or GetHashCode override, so two instances
 * compare by reference.
 */
using System;

namespace Logistics.Model.BalanceManage
{
    public class DriverBalanceEntity
    {
        /// <summary>
        /// Stays 0 when the parameterless or the twelve-argument constructor is used, until PKID is
        /// set.
        /// </summary>
        private int _PKID;
        private string _driverName;
        private string _balanceType;
        private string _returnBillID;
        private decimal _accountPayable;
        private decimal _transportCosts;
        private decimal _prepaid;
        private decimal _recognizance;
        private decimal _addMoney;
        private decimal _paidUp;
        private decimal _balance;
        private DateTime _balanceTime;
        private decimal _serviceCharge;//服务费

        /// <summary>
        /// Leaves every decimal amount at 0 and every string null.
        /// </summary>
        public DriverBalanceEntity()
        {
        }
        /// <summary>
        /// Fills every field except PKID, which stays 0.
        /// </summary>
        public DriverBalanceEntity(string driverName, string balanceType, string returnBillID, decimal accountPayable, decimal transportCosts, decimal prepaid, decimal recognizance, decimal addMoney, decimal paidUp, decimal balance, DateTime balanceTime, decimal serviceCharge)
        {
          _driverName = driverName;
          _balanceType= balanceType;
          _returnBillID= returnBillID;
          _accountPayable = accountPayable;
          _transportCosts = transportCosts;
          _prepaid = prepaid;
          _recognizance= recognizance;
          _addMoney = addMoney;
          _paidUp = paidUp;
          _balance = balance;
          _balanceTime = balanceTime;
          _serviceCharge = serviceCharge;
        }
        /// <summary>
        /// Makes the same assignments as the twelve-argument form, plus PKID. The arguments are
        /// positional and many are decimals, so swapping two of them still compiles and stores the
        /// values in the wrong fields.
        /// </summary>
        public DriverBalanceEntity(int PKID, string driverName, string balanceType, string returnBillID, decimal accountPayable, decimal transportCosts, decimal prepaid, decimal recognizance, decimal addMoney, decimal paidUp, decimal balance, DateTime balanceTime, decimal serviceCharge)
        {
            _PKID = PKID;
            _driverName = driverName;
            _balanceType = balanceType;
            _returnBillID = returnBillID;
            _accountPayable = accountPayable;
            _transportCosts = transportCosts;
            _prepaid = prepaid;
            _recognizance = recognizance;
            _addMoney = addMoney;
            _paidUp = paidUp;
            _balance = balance;
            _balanceTime = balanceTime;
            _serviceCharge = serviceCharge;
        }
        /// <summary>
        /// 服务费
        /// </summary>
        public decimal ServiceCharge
        {
            get { return _serviceCharge; }
            set { _serviceCharge = value; }
        }
        /// <summary>
        /// 司机名
        /// </summary>
        public string DriverName
        {
            get { return _driverName; }
            set { _driverName = value; }
        }
        /// <summary>
        /// 结算类型
        /// </summary>
        public string BalanceType
        {
            get { return _balanceType; }
            set { _balanceType = value; }
        }
        /// <summary>
        /// 返单主键
        /// </summary>
        public string ReturnBillID
        {
            // Held as a string, whereas the DriverReturnInfoEntity constructors take their
            // returnBillID as a long.
            get { return _returnBillID; }
            set { _returnBillID = value; }
        }
        /// <summary>
        /// 应付款
        /// </summary>
        public decimal AccountPayable
        {
            get { return _accountPayable; }
            set { _accountPayable = value; }
        }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal TransportCosts
        {
            get { return _transportCosts; }
            set { _transportCosts = value; }
        }
        /// <summary>
        /// 提前备款
        /// </summary>
        public decimal Prepaid
        {
            get { return _prepaid; }
            set { _prepaid = value; }
        }
        /// <summary>
        /// 保证金
        /// </summary>
        public decimal Recognizance
        {
            get { return _recognizance; }
            set { _recognizance = value; }
        }
        /// <summary>
        /// 滞留费
        /// </summary>
        public decimal AddMoney
        {
            get { return _addMoney; }
            set { _addMoney = value; }
        }
        /// <summary>
        /// 已付款
        /// </summary>
        public decimal PaidUp
        {
            get { return _paidUp; }
            set { _paidUp = value; }
        }
        /// <summary>
        /// 余额
        /// </summary>
        public decimal Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }
        /// <summary>
        /// 结算时间
        /// </summary>
        public DateTime BalanceTime
        {
            // Not nullable, so a settlement time that was never set reads as DateTime.MinValue
            // rather than null.
            get { return _balanceTime; }
            set { _balanceTime = value; }
        }
        public int PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
    }
}
