/*
 * Holds one driver salary settlement: the management fee, main and second driver rates and
 * salaries, the contracts it covers, income and outgoing totals, and the accountant, operator,
 * state and dates. Almost every value, amounts and rates included, is a string, so callers parse
 * and format numbers themselves. Only PKID and BaoZhangID are ints, and the two dates are
 * DateTime. No setter checks its value.
 */
using System;

namespace Logistics.Model.Drivers
{
    /// <summary>
    ///  DriverSalaryEntity实体
    /// 日期：2009-03-18
    /// </summary>
    public class DriverSalaryEntity
    {

        #region  属性

        private int _PKID;
        private string _manageFee;
        private string _mainDriverRate;
        private string _viceDriverRate;
        /// <summary>
        /// Because amounts are kept as text, comparing them as strings puts them in the wrong
        /// order: "900" sorts after "1000".
        /// </summary>
        private string _mainDriverSalary;
        private string _viceDriverSalary;
        private string _driverPercentID;
        /// <summary>
        /// PactId, PactIds and PactNos are all free text. This class does not split or join them,
        /// so any list format inside them is up to the caller.
        /// </summary>
        private string _pactId;
        private string _pactIds;
        private string _pactNos;
        private string _relationPKID;//关联的ID
        private string _totalIn;//进账
        private string _totalBaoZhangOut;//其他支出
        private string _totalSalaryOut;//总支出
        private string _memo;
        private string _accountant;//会计
        private DateTime _jieSuanDate;//结算日期
        private string _operater;
        /// <summary>
        /// State is a string, unlike the int state codes in the other entities, and nothing checks
        /// it.
        /// </summary>
        private string _state;
        private DateTime _operaterDate;
        /// <summary>
        /// BaoZhangID is an int and stays 0 when no link is set.
        /// </summary>
        private int _baoZhangID;

        /// <summary>
        /// This is the only constructor, so every string field starts null until its setter runs.
        /// </summary>
        public DriverSalaryEntity()
        { }

        public string TotalSalaryOut
        {
            get { return _totalSalaryOut; }
            set { _totalSalaryOut = value; }
        }
        public string TotalBaoZhangOut
        {
            get { return _totalBaoZhangOut; }
            set { _totalBaoZhangOut = value; }
        }
        public string TotalIn
        {
            get { return _totalIn; }
            set { _totalIn = value; }
        }
        public string RelationPKID
        {
            get { return _relationPKID; }
            set { _relationPKID = value; }
        }
        public string PactIds
        {
            get { return _pactIds; }
            set { _pactIds = value; }
        }
        public string PactNos
        {
            get { return _pactNos; }
            set { _pactNos = value; }
        }
        public string ManageFee
        {
            get { return _manageFee; }
            set { _manageFee = value; }
        }
        public int BaoZhangID
        {
            get { return _baoZhangID; }
            set { _baoZhangID = value; }
        }
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }
        public string Accountant
        {
            get { return _accountant; }
            set { _accountant = value; }
        }
        public int PKID
        {
            get { return _PKID; }
            set { this._PKID = value; }
        }
        public string MainDriverRate
        {
            get { return _mainDriverRate; }
            set { this._mainDriverRate = value; }
        }
        public string Memo
        {
            get { return _memo; }
            set { this._memo = value; }
        }
        public string MainDriverSalary
        {
            get { return _mainDriverSalary; }
            set { this._mainDriverSalary = value; }
        }
        public string ViceDriverSalary
        {
            get { return _viceDriverSalary; }
            set { this._viceDriverSalary = value; }
        }
        public string ViceDriverRate
        {
            get { return _viceDriverRate; }
            set { this._viceDriverRate = value; }
        }
        public string DriverPercentID
        {
            get { return _driverPercentID; }
            set { this._driverPercentID = value; }
        }
        public string PactId
        {
            get { return _pactId; }
            set { this._pactId = value; }
        }
        public string Operater
        {
            get { return _operater; }
            set { this._operater = value; }
        }
        public DateTime OperaterDate
        {
            get { return _operaterDate; }
            set { this._operaterDate = value; }
        }

        /// <summary>
        /// JieSuanDate is a non-nullable DateTime, so a settlement date that was never set reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime JieSuanDate
        {
            get { return _jieSuanDate; }
            set { _jieSuanDate = value; }
        }

        #endregion
    }
}
