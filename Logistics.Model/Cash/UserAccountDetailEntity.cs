/*
 * Holds one line of an account: an amount, the key of the main record it belongs to, a project id
 * and a remark. Only ProjectID validates its input, and it refuses null.
 */
using System;

namespace Logistics.Model.Cash
{
	/// <summary>
	/// UserAccountDetail对象
	/// 日期：2007-12-03 11:41:49
	/// </summary>
	[Serializable]
	public class UserAccountDetailEntity
	{
		protected long _Id;
		/// <summary>
		/// ID
		/// </summary>
		public virtual long Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
	
		/// <summary>
		/// Jine is nullable, so an amount that is missing reads as null, not 0.
		/// </summary>
		private decimal? _UAD_Jine;
		/// <summary>
		/// 金额
		/// </summary>
		public virtual decimal? Jine
		{
			get { return _UAD_Jine; }
			set { _UAD_Jine = value; }
		}
		/// <summary>
		/// MainPKID defaults to 0 until it is set; 0 is not a null marker.
		/// </summary>
		private long _UAD_MainPKID;
		/// <summary>
		/// 联系UserAccountMain主表
		/// </summary>
		public virtual long MainPKID
		{
			get { return _UAD_MainPKID; }
			set { _UAD_MainPKID = value; }
		}
		private string _UAD_ProjectID;
		/// <summary>
		/// 项目ID
		/// </summary>
		public virtual string ProjectID
		{
			get { return _UAD_ProjectID; }
			set 
			{
                if (value == null)
				{
					throw new BusinessException("UAD_ProjectIDRequired", "UAD_ProjectID must not be null.");
				}
				_UAD_ProjectID = value; 
			}
		}
		private string _UAD_Remark;
		/// <summary>
		/// 备注
		/// </summary>
		public virtual string Remark
		{
			get { return _UAD_Remark; }
			set { _UAD_Remark = value; }
		}
	}
}
