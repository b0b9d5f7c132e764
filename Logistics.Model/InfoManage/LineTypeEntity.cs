using System;

namespace Logistics.Model.InfoManage
{
	
	/// <summary>
	/// LineTypeEntity object for NHibernate mapped table 'TB_LineType'.
	/// </summary>
	[Serializable]
	public class LineTypeEntity {
		#region Member Variables
		
		/// <summary>
		/// Id is an int here, not a long as on most entities. PactVO.LineTypeID is an int as well,
		/// which matches.
		/// </summary>
		protected int _Id;
		private string _Remark;
		private string _Name;
		private string _DataState;
		
		#endregion
		#region Constructors

		public LineTypeEntity() {}
		
		#endregion

		#region Public Properties

		/// <summary>
		/// PKID 
		/// </summary>		
		public virtual int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
				
		/// <summary>
		/// 备注 
		/// </summary>		
		public virtual string Remark
		{
			get { return _Remark; }
			set { _Remark = value; }
		}
				
		/// <summary>
		/// 名称 
		/// </summary>		
		public virtual string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
				
		/// <summary>
		/// 状态 
		/// </summary>		
		public virtual string DataState
		{
			// DataState is a free string; no set of allowed values is enforced here.
			get { return _DataState; }
			set { _DataState = value; }
		}
				
		#endregion
	}
}
