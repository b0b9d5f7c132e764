/*
 * Stores one customer complaint: the freight bill it concerns, the customer, the complaint text
 * and the date it was logged, plus who handled it, when and with what result. There are no checks
 * and no constructor with arguments, so every member starts at its default and is filled through
 * setters.
 */
using System;

namespace Logistics.Model.CustomerService
{
    public class LodgeEntity
    {
        #region 属性
        private long _pkid;
        /// <summary>
        /// 主键
        /// </summary>
        public long PKID
        {
            get { return _pkid; }
            set { _pkid = value; }
        }

        /// <summary>
        /// 处理人
        /// </summary>
        private string _dealPerson;
        public string DealPerson
        {
            get { return _dealPerson; }
            set { _dealPerson = value; }
        }
        /// <summary>
        /// 运单号
        /// </summary>
        private string _freightBillCode;
        public string FreightBillCode
        {
            get { return _freightBillCode; }
            set { _freightBillCode = value; }
        }

        /// <summary>
        /// 用户投诉内容
        /// </summary>
        private string _lodgeContent;
        public string LodgeContent
        {
            get { return _lodgeContent; }
            set { _lodgeContent = value; }
        }

        /// <summary>
        /// 客户名称
        /// </summary>
        private string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        /// <summary>
        /// 登记日期
        /// </summary>
        private DateTime _lodgeDate;
        public DateTime LodgeDate
        {
            get { return _lodgeDate; }
            set { _lodgeDate = value; }
        }

        /// <summary>
        /// 是否已经处理
        /// </summary>
        private int _isDealed;
        /// <summary>
        /// IsDealed is an int flag, not a bool, and nothing here checks which values it takes.
        /// </summary>
        public int IsDealed
        {
            get { return _isDealed; }
            set { _isDealed = value; }
        }

        /// <summary>
        /// 处理日期
        /// </summary>
        private DateTime? _dealDate;
        /// <summary>
        /// DealDate is nullable, unlike LodgeDate. An unhandled complaint can carry null here,
        /// while LodgeDate always holds some DateTime, which is MinValue if it was never set.
        /// </summary>
        public DateTime? DealDate
        {
            get { return _dealDate; }
            set { _dealDate = value; }
        }

        /// <summary>
        /// 处理内容
        /// </summary>
        private string _dealContent;
        public string DealContent
        {
            get { return _dealContent; }
            set { _dealContent = value; }
        }

        #endregion

        /// <summary>
        /// This is the only constructor. It leaves strings null, numbers 0, LodgeDate at
        /// DateTime.MinValue and DealDate null.
        /// </summary>
        public LodgeEntity()
        { }
    }
}
