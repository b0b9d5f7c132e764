/*
 * Holds one customer's master data: code, name, phone, fax, address, postcode, contact, mobile,
 * type, property, scale and e-mail, plus a big department, a city and an industry. Two
 * constructors set the twelve descriptive strings, and one of them also sets PKID. No constructor
 * sets BigDepartmentID, CityID or Industry, so they stay 0 until assigned. No setter checks its
 * value.
 */
namespace Logistics.Model.InfoManage
{
    /// <summary>
    /// CustomerEntity实体类
    /// 日期：2007-06-10
    /// </summary>
    public class CustomerEntity
    {
        #region 构造
        public CustomerEntity()
        { }
        /// <summary>
        /// PKID stays 0 here, along with the three numeric fields that the constructors skip.
        /// </summary>
        public CustomerEntity(string customerID, string customerName, string tel, string fax, string address, string postalcode, string linkman, string mobile, string customerType, string property, string scale, string eMail)
        {
            _customerID = customerID;
            _customerName = customerName;
            _tel = tel;
            _fax = fax;
            _address = address;
            _postalcode = postalcode;
            _linkman = linkman;
            _mobile = mobile;
            _customerType = customerType;
            _property = property;
            _scale = scale;
            _eMail = eMail;
        }
        /// <summary>
        /// PKID is passed as an int but stored in a long field; the widening loses nothing.
        /// </summary>
        public CustomerEntity(int PKID, string customerID, string customerName, string tel, string fax, string address, string postalcode, string linkman, string mobile, string customerType, string property, string scale, string eMail)
        {
            _PKID = PKID;
            _customerID = customerID;
            _customerName = customerName;
            _tel = tel;
            _fax = fax;
            _address = address;
            _postalcode = postalcode;
            _linkman = linkman;
            _mobile = mobile;
            _customerType = customerType;
            _property = property;
            _scale = scale;
            _eMail = eMail;
        }
        #endregion

        #region 属性
        /// <summary>
        /// These two are declared apart from the other fields and are filled only through their
        /// setters.
        /// </summary>
        private int _bigDepartmentID;
        private long _cityID;

        public int BigDepartmentID
        {
            get { return _bigDepartmentID; }
            set { _bigDepartmentID = value; }
        }
        public long CityID
        {
            get { return _cityID; }
            set { _cityID = value; }
        }


        /// <summary>
        /// PKID is long while BigDepartmentID and Industry are int, so key types differ within this
        /// entity.
        /// </summary>
        private long _PKID;
        /// <summary>
        /// CustomerID is a string code, separate from the numeric PKID key.
        /// </summary>
        private string _customerID;
        private string _customerName;
        private string _tel;
        private string _fax;
        private string _address;
        private string _postalcode;
        private string _linkman;
        private string _mobile;
        private string _customerType;
        /// <summary>
        /// Property and Scale are free strings, not enums, so any value is accepted.
        /// </summary>
        private string _property;
        private string _scale;
        private string _eMail;

        //行业类型
        private int _industry;

        /// <summary>
        /// The long PKID can hold keys beyond the int range, but the constructor that sets it only
        /// takes an int.
        /// </summary>
        public long PKID
        {
            get { return _PKID; }
            set { this._PKID = value; }
        }
        public string CustomerID
        {
            get { return _customerID; }
            set { this._customerID = value; }
        }
        public string CustomerName
        {
            get { return _customerName; }
            set { this._customerName = value; }
        }
        public string Tel
        {
            get { return _tel; }
            set { this._tel = value; }
        }
        public string Fax
        {
            get { return _fax; }
            set { this._fax = value; }
        }
        public string Address
        {
            get { return _address; }
            set { this._address = value; }
        }
        public string Postalcode
        {
            get { return _postalcode; }
            set { this._postalcode = value; }
        }
        public string Linkman
        {
            get { return _linkman; }
            set { this._linkman = value; }
        }
        public string Mobile
        {
            get { return _mobile; }
            set { this._mobile = value; }
        }
        public string CustomerType
        {
            get { return _customerType; }
            set { this._customerType = value; }
        }
        public string Property
        {
            get { return _property; }
            set { this._property = value; }
        }
        public string Scale
        {
            get { return _scale; }
            set { this._scale = value; }
        }
        public string EMail
        {
            get { return _eMail; }
            set { this._eMail = value; }
        }

        public int Industry
        {
            get { return _industry; }
            set { _industry = value; }
        }
       
        #endregion
    }
}
