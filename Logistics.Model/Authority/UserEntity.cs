/*
 * Holds a user's account data and session state, and works out how long the user has been logged
 * in from LoginDateTime.
 */
using System;

namespace Logistics.Model.Authority
{
	public class UserEntity 
	{
        public UserEntity() { }
        
        /// <summary>
        /// Gives the whole minutes since LoginDateTime, worked out on every read, or 0 when no
        /// login time is set. Integer division truncates, so 90.5 minutes reads as 90. A login time
        /// later than now gives a negative value.
        /// </summary>
        public long OnlineMinutes { get {
            if (!this._loginDateTime.HasValue) return 0;
            // Ticks are compared against the local DateTime.Now, and the Kind of the stored value
            // is not taken into account.
            return (DateTime.Now.Ticks - _loginDateTime.Value.Ticks) / TimeSpan.TicksPerMinute;} }


        #region private fields
        private long _PKID;
        private long _EmployeeID;
        private string _userID;
        private string _password;
        private string _cashUserName;

        private bool _online;
        private DateTime? _lastAccessDateTime;
        private DateTime? _loginDateTime;
        private long _onlineMinutes;
        #endregion


        #region public properties
        public string CashUserName
        {
            get { return _cashUserName; }
            set { _cashUserName = value; }
        }

        public DateTime? LoginDateTime
        {
            get { return _loginDateTime; }
            set { _loginDateTime = value; }
        }

        public DateTime? LastAccessDateTime
        {
            get { return _lastAccessDateTime; }
            set { _lastAccessDateTime = value; }
        }

        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        public long EmployeeID
        {
            get { return _EmployeeID; }
            set { _EmployeeID = value; }
        }
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Online is a flag that callers set. It is not worked out from LoginDateTime or
        /// LastAccessDateTime.
        /// </summary>
        public bool Online
        {
            get { return _online; }
            set { _online = value; }
        }

        #endregion

	}
}
