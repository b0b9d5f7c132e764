/*
 * Holds one event logged against a freight bill and linked by FreightBillPKID, with a name,
 * remark, date and creator. It has no Equals override, so instances compare by reference.
 */
using System;

namespace Logistics.Model.TakeManage
{
    public class FreightBillEventEntity
    {
        public FreightBillEventEntity() { }

        private long _PKID;
        /// <summary>
        /// Stays 0 until it is assigned; this class does not check the value.
        /// </summary>
        private long _freightBillPKID;
        private string _eventName;
        private string _remark;
        /// <summary>
        /// Not nullable, so a new instance reads DateTime.MinValue until EventDate is set.
        /// </summary>
        private DateTime _eventDate;
        private string _createMan;
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        public long FreightBillPKID
        {
            get { return _freightBillPKID; }
            set { _freightBillPKID = value; }
        }
        public string EventName
        {
            get { return _eventName; }
            set { _eventName = value; }
        }
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public DateTime EventDate
        {
            get { return _eventDate; }
            set { _eventDate = value; }
        }
        public string CreateMan
        {
            get { return _createMan; }
            set { _createMan = value; }
        }
    }
}
