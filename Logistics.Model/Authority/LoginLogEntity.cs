/*
 * Holds one login record (user name, password, IP and time) as a serializable entity whose members
 * are virtual so NHibernate can proxy them. The three string setters reject null by throwing
 * BusinessException, while Id and LoginDateTime take any value.
 */
namespace Logistics.Model.Authority
{
	using System;

	/// <summary>
	/// LoginLogEntity object for NHibernate mapped table 'LoginLog'.
	/// </summary>
	[Serializable]
	public class LoginLogEntity
	{
		#region 字段列表
		protected long _Id;		//  Id
		private string _LL_IP;		//  LL_IP
		private DateTime _LL_LoginDateTime;		//  LL_LoginDateTime
		private string _LL_Password;		//  LL_Password
		private string _LL_UserName;		//  LL_UserName
		#endregion

		#region 属性列表
		public virtual long Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		
		public virtual string IP
		{
			get { return _LL_IP; }
			set
			{
				// Only null is refused. An empty string passes and is stored, and the exception's
				// first argument is a code that callers can match on.
				if (value == null)
				{
					throw new BusinessException("LL_IPRequired", "LL_IP must not be null.");
				}
				_LL_IP = value;
			}
		}
		
		public virtual DateTime LoginDateTime
		{
			get { return _LL_LoginDateTime; }
			set { _LL_LoginDateTime = value; }
		}
		
		public virtual string Password
		{
			get { return _LL_Password; }
			set
			{
				if (value == null)
				{
					throw new BusinessException("LL_PasswordRequired", "LL_Password must not be null.");
				}
				_LL_Password = value;
			}
		}
		
		public virtual string UserName
		{
			get { return _LL_UserName; }
			set
			{
				if (value == null)
				{
					throw new BusinessException("LL_UserNameRequired", "LL_UserName must not be null.");
				}
				_LL_UserName = value;
			}
		}
		#endregion
	}
}
