/*
 * Serializable record of a user account entry: an Id, a CityId, a user name, a start and an end
 * time, audit details and an IsLastTime flag. All properties are plain field accessors except
 * UserName, which throws BusinessException when given null. Nothing checks that StartDateTime
 * precedes EndDateTime or that the audit fields agree with Audit_Lr.
 */
using System;

namespace Logistics.Model.Cash
{
	
	/// <summary>
	/// UserAccountEntity object for NHibernate mapped table 'TB_UserAccount'.
	/// </summary>
	[Serializable]
	public class UserAccountEntity { 
		#region Member Variables

        protected long _Id;
        /// <summary>
        /// Protected like _Id, so subclasses can reach it directly, unlike the private UA_ fields.
        /// </summary>
        protected long _cityId;
        private bool _UA_Audit_Lr;
        /// <summary>
        /// Nullable, so an unaudited record can carry no audit time. The start and end times are
        /// non-nullable and default to DateTime.MinValue.
        /// </summary>
        private DateTime? _UA_AuditDateTime;
        private string _UA_AuditMan;
        private DateTime _UA_EndDateTime;
        private string _UA_Remark;
        private DateTime _UA_StartDateTime;
        private string _UA_UserName;
        /// <summary>
        /// This flag and _UA_Audit_Lr both default to false on a new instance.
        /// </summary>
        private bool _IsLastTime;
		
		#endregion
		#region Constructors

		public UserAccountEntity() { }

		#endregion

		#region Public Properties

        #region Id

        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion

        #region IsLastTime
        public virtual bool IsLastTime
        {
            get { return _IsLastTime; }
            set { _IsLastTime = value; }
        }
        #endregion

        #region CityId

        public virtual long CityId
        {
            get { return _cityId; }
            set { _cityId = value; }
        }

        #endregion CityId
        #region UA_Audit_Lr
		public virtual bool Audit_Lr
		{
            get { return _UA_Audit_Lr; }
            set { _UA_Audit_Lr = value; }
		}
		#endregion
		#region UA_AuditDateTime
		public virtual DateTime? AuditDateTime
		{
            get { return _UA_AuditDateTime; }
            set { _UA_AuditDateTime = value; }
		}
		#endregion
		#region UA_AuditMan
		public virtual string AuditMan
		{
            get { return _UA_AuditMan; }
            set { _UA_AuditMan = value; }
		}
		#endregion
		#region UA_EndDateTime
		public virtual DateTime EndDateTime
		{
            get { return _UA_EndDateTime; }
            set { _UA_EndDateTime = value; }
		}
		#endregion
		#region UA_Remark
		public virtual string Remark
		{
            get { return _UA_Remark; }
            set { _UA_Remark = value; }
		}
		#endregion
		#region UA_StartDateTime
		public virtual DateTime StartDateTime
		{
            get { return _UA_StartDateTime; }
            set { _UA_StartDateTime = value; }
		}
		#endregion
		#region UA_UserName
		public virtual string UserName
		{
            get { return _UA_UserName; }
            set
            {
                // Null is refused with a BusinessException; an empty name is accepted. A new
                // instance still starts with a null name until this setter runs.
                if (null == value)
                {
                    throw new BusinessException("UA_UserNameRequired", "UA_UserName must not be null.");
                }
                _UA_UserName = value;
            }
		}
				
		#endregion
		#endregion
	}
}
