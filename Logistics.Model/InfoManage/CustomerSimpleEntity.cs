/*
 * Holds a short customer record: key, name, phone, mobile, address and city key. All of these are
 * plain properties set after the parameterless constructor. Nothing here validates or formats the
 * values, and equality is by reference.
 */
namespace Logistics.Model.InfoManage
{
    public class CustomerSimpleEntity
    {
        #region 构造函数
        public CustomerSimpleEntity()
        {
        }

        #endregion Constructor
        private long _PKID;
        private string _customerName;
        private string _tel;
        private string _address;
        private string _mobile;
        /// <summary>
        /// Both keys are longs and read as 0 until set; the strings read as null.
        /// </summary>
        private long _cityID;
        
        public long CityID
        {
            get { return _cityID; }
            set { _cityID = value; }
        }
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }
        }
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }
    }
}
