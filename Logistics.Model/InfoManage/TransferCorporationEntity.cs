/*
 * Holds one transfer company entry: the city, the company name, a phone and an address, keyed by
 * an int PKID. The constructors only copy their arguments, and no setter checks values.
 */
namespace Logistics.Model.InfoManage
{
    /// <summary>
    /// TransferCorporationEntity实体
    /// 日期：2007-07-19
    /// </summary>
    public class TransferCorporationEntity
    {
        #region 构造
        public TransferCorporationEntity()
        { }
        /// <summary>
        /// PKID is not set here and stays 0.
        /// </summary>
        public TransferCorporationEntity(string city, string corporation, string phone, string address)
        {
            _city = city;
            _corporation = corporation;
            _phone = phone;
            _address = address;
        }
        /// <summary>
        /// Makes the same assignments as the four-argument constructor, and also sets PKID.
        /// </summary>
        public TransferCorporationEntity(int PKID, string city, string corporation, string phone, string address)
        {
            _PKID = PKID;
            _city = city;
            _corporation = corporation;
            _phone = phone;
            _address = address;
        }
        #endregion

        #region 属性
        private int _PKID;
        /// <summary>
        /// City is free text here, not a city id as in other entities, so lookups go by the string.
        /// </summary>
        private string _city;
        private string _corporation;
        private string _phone;
        private string _address;
        public int PKID
        {
            get { return _PKID; }
            set { this._PKID = value; }
        }
        public string City
        {
            get { return _city; }
            set { this._city = value; }
        }
        public string Corporation
        {
            get { return _corporation; }
            set { this._corporation = value; }
        }
        public string Phone
        {
            get { return _phone; }
            set { this._phone = value; }
        }
        public string Address
        {
            get { return _address; }
            set { this._address = value; }
        }
        #endregion
    }

}
