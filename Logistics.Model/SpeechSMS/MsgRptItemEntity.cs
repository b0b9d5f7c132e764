/*
 * Data holder for one message report item: a code, a description, a mobile number, an optional
 * SMID and a time, each kept in its own field with no checks. It has no equality override, so
 * instances compare by reference.
 */
using System;

namespace Logistics.Model.SpeechSMS
{
    public class MsgRptItemEntity
    {
        #region Constructors

        public MsgRptItemEntity()
        {
        }

        #endregion Constructors

        #region Persistent Properties

        /// <summary>
        /// Simple auto-generated primary key
        /// </summary>
        protected long _Id;

        /// <summary>
        /// Nullable, so a missing code stays null rather than reading as 0.
        /// </summary>
        private Nullable<int> _RPT_Code;

        public virtual Nullable<int> Code
        {
            get { return _RPT_Code; }
            set { _RPT_Code = value; }
        }

        private string _RPT_Desc;

        public virtual string Desc
        {
            get { return _RPT_Desc; }
            set { _RPT_Desc = value; }
        }

        private string _RPT_Mobile;

        public virtual string Mobile
        {
            get { return _RPT_Mobile; }
            set { _RPT_Mobile = value; }
        }

        /// <summary>
        /// Nullable long, which stays null when no SMID was set.
        /// </summary>
        private Nullable<long> _RPT_SMID;

        public virtual Nullable<long> SMID
        {
            get { return _RPT_SMID; }
            set { _RPT_SMID = value; }
        }

        private DateTime _RPT_Time;

        /// <summary>
        /// Not nullable, so an unset time reads as DateTime.MinValue.
        /// </summary>
        public virtual DateTime Time
        {
            get { return _RPT_Time; }
            set { _RPT_Time = value; }
        }

        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion Persistent Properties
    }
}
