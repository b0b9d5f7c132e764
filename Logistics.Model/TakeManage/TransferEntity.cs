/*
 * Holds one transfer record for a freight bill: the original bill ID and PKID, a new bill ID, the
 * transfer address, dot and expenses, the consignee, a check date, a remark, a corporation's name,
 * address and phone, and the city and creator. Both constructors fill the same ten values, and one
 * of them also sets PKID. The properties are plain, non-virtual and unchecked.
 */
namespace Logistics.Model.TakeManage
{
    using System;
 
    public class TransferEntity
    {
        #region 构造函数
        public TransferEntity()
        {
        }

        /// <summary>
        /// Sets ten values but not TransferDot, CityID, CreateMan or FreightBillPKID, which stay
        /// null or 0 until they are set through their properties.
        /// </summary>
        public TransferEntity(string freightBillID, string transferAddress, string consignee, DateTime checkDate, string remark, string corporation, string corporationAddress, string corporationTel, decimal transferExpenses, string newFreightBillID)
        {
            this._freightBillID = freightBillID;
            this._transferAddress = transferAddress;
            this._consignee = consignee;
            // CheckDate is a non-nullable DateTime, so it always holds a value. It is
            // DateTime.MinValue when the parameterless constructor is used and the property is
            // never set.
            this._checkDate = checkDate;
            this._remark = remark;
            this._corporation = corporation;
            this._corporationAddress = corporationAddress;
            this._corporationTel = corporationTel;
            // TransferExpenses is copied as given, and zero or negative amounts are not rejected.
            this._transferExpenses = transferExpenses;
            this._newFreightBillID = newFreightBillID;
        }
        /// <summary>
        /// The int PKID argument widens implicitly to the long field, so keys above int.MaxValue
        /// can be set only through the PKID property.
        /// </summary>
        public TransferEntity(int PKID, string freightBillID, string transferAddress, string consignee, DateTime checkDate, string remark, string corporation, string corporationAddress, string corporationTel, decimal transferExpenses, string newFreightBillID)
        {
            this._PKID = PKID;
            this._freightBillID = freightBillID;
            this._transferAddress = transferAddress;
            this._consignee = consignee;
            this._checkDate = checkDate;
            this._remark = remark;
            this._corporation = corporation;
            this._corporationAddress = corporationAddress;
            this._corporationTel = corporationTel;
            this._transferExpenses = transferExpenses;
            this._newFreightBillID = newFreightBillID;
        }

        #endregion

        #region 属性 字段

        	private long _PKID;

        public string TransferDot
        {
            get { return _transferDot; }
            set { _transferDot = value; }
        }
        	private string _transferDot;

        /// <summary>
        /// CityID is a non-nullable long, so an unset city reads as 0.
        /// </summary>
        public long CityID
        {
            get { return _cityID; }
            set { _cityID = value; }
        }
        	private long _cityID;

        public string CreateMan
        {
            get { return _createMan; }
            set { _createMan = value; }
        }
        	private string _createMan;
        /// <summary>
        /// FreightBillPKID and FreightBillID are stored independently, and nothing keeps them
        /// referring to the same bill. NewFreightBillID is a third, separate string.
        /// </summary>
        public long FreightBillPKID
        {
            get { return _freightBillPKID; }
            set { _freightBillPKID = value; }
        }
        	private long _freightBillPKID;
        public string NewFreightBillID
        {
            get { return _newFreightBillID; }
            set { _newFreightBillID = value; }
        }
        	private string _newFreightBillID;
        public string CorporationAddress
        {
            get { return _corporationAddress; }
            set { _corporationAddress = value; }
        }
        	private string _corporationAddress;
        public decimal TransferExpenses
        {
            get { return _transferExpenses; }
            set { _transferExpenses = value; }
        }
        	private decimal _transferExpenses;
        public string CorporationTel
        {
            get { return _corporationTel; }
            set { _corporationTel = value; }
        }
        	private string _corporationTel;
        public string Corporation
        {
            get { return _corporation; }
            set { _corporation = value; }
        }
        	private string _corporation;
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        public string FreightBillID
        {
            get { return _freightBillID; }
            set { _freightBillID = value; }
        }
        	private string _freightBillID;
        public string TransferAddress
        {
            get { return _transferAddress; }
            set { _transferAddress = value; }
        }
        	private string _transferAddress;
        public string Consignee
        {
            get { return _consignee; }
            set { _consignee = value; }
        }
        	private string _consignee;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        	private string _remark;
        public DateTime CheckDate
        {
            get { return _checkDate; }
            set { _checkDate = value; }
        }
        	private DateTime _checkDate;
        #endregion
    }
}
