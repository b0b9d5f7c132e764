/*
 * Carries one return record for a freight bill: the returned amount, the return date, the operator
 * and the operate date, keyed by a long PKID and tied to a bill by FreightBillPKID. It has no
 * validation and no Serializable attribute.
 */
using System;

namespace Logistics.Model.BalanceManage
{
    public class DaiShouKuanReturnEntity
    {
        /// <summary>
        /// Leaves both dates at DateTime.MinValue and Operator null until they are set.
        /// </summary>
        public DaiShouKuanReturnEntity()
        {
            
        }

        private decimal _returnMoney;
        public decimal ReturnMoney
        {
            get { return _returnMoney; }
            set { _returnMoney = value; }
        }
        private long _PKID;
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        private long _freightBillPKID;
        public long FreightBillPKID
        {
            get { return _freightBillPKID; }
            set { _freightBillPKID = value; }
        }
        private DateTime _operateDate;
        public DateTime OperateDate
        {
            get { return _operateDate; }
            set { _operateDate = value; }
        }
        private string _operator;
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        private DateTime _returnDate;
        public DateTime ReturnDate
        {
            get { return _returnDate; }
            set { _returnDate = value; }
        }
    }
}
