/*
 * Holds one driver return record: a key, a PactPKID link, a bill code, a city, the driver name,
 * the record text, the consignee and the record date. Two constructors fill the core fields.
 * CityId and PactBillCode can be filled only through their setters. There is no Equals override,
 * so instances compare by reference.
 */
using System;

namespace Logistics.Model.TakeManage
{
    public class DriverReturnInfoEntity
    {
        public DriverReturnInfoEntity() { }
        /// <summary>
        /// The returnBillID argument is stored in PactPKID; there is no separate return bill
        /// property.
        /// </summary>
        public DriverReturnInfoEntity(long returnBillID, string driverName, string recordContent, string consignee, DateTime recordDate)
        {
            _pactPKID = returnBillID;
            _driverName = driverName;
            _recordContent = recordContent;
            _consignee = consignee;
            _recordDate = recordDate;
        }
       
        /// <summary>
        /// PKID arrives as an int and widens to long without loss. Otherwise this matches the
        /// five-argument form.
        /// </summary>
        public DriverReturnInfoEntity(int PKID, long returnBillID, string driverName, string recordContent, string consignee, DateTime recordDate)
        {
            _PKID = PKID;
            _pactPKID = returnBillID;
            _driverName = driverName;
            _recordContent = recordContent;
            _consignee = consignee;
            _recordDate = recordDate;
        }

        private long _PKID;
        private long _pactPKID;
        /// <summary>
        /// Neither constructor sets this, so it stays 0 until CityId is assigned.
        /// </summary>
        private long _cityId;
        /// <summary>
        /// Neither constructor sets this either, so it stays null until PactBillCode is assigned.
        /// </summary>
        private string _pactBillCode;
        private string _driverName;
        private string _recordContent;
        private string _consignee;
        /// <summary>
        /// Not nullable, so the parameterless constructor leaves it at DateTime.MinValue.
        /// </summary>
        private DateTime _recordDate;

        public long CityId
        {
            get { return _cityId; }
            set { _cityId = value; }
        }
        /// <summary>
        /// 单号
        /// </summary>
        public string PactBillCode
        {
            get { return _pactBillCode; }
            set { _pactBillCode = value; }
        }
        /// <summary>
        /// 司机姓名
        /// </summary>
        public string DriverName
        {
            get { return _driverName; }
            set { _driverName = value; }
        }
        /// <summary>
        /// 主键
        /// </summary>
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        /// <summary>
        /// 合同外键
        /// </summary>
        public long PactPKID
        {
            get { return _pactPKID; }
            set { _pactPKID = value; }
        }
        /// <summary>
        /// 回单记录
        /// </summary>
        public string RecordContent
        {
            get { return _recordContent; }
            set { _recordContent = value; }
        }
        /// <summary>
        /// 收件人
        /// </summary>
        public string Consignee
        {
            get { return _consignee; }
            set { _consignee = value; }
        }
        /// <summary>
        /// 记录日期
        /// </summary>
        public DateTime RecordDate
        {
            get { return _recordDate; }
            set { _recordDate = value; }
        }
    }
}
