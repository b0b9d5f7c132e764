/*
 * Holds a department's name, manager, remark and data state as a serializable entity whose members
 * are virtual, so a proxying mapper can override them.
 */
namespace Logistics.Model.InfoManage
{
	using System;

	[Serializable]
	public class DepartmentEntity
	{
		#region 字段列表

		protected long _Id;		//  Id
		/// <summary>
		/// Unlike the setters in LoginLogEntity, none here rejects null, so every field may be
		/// null, and DataState takes any text.
		/// </summary>
		private string _DE_DataState;		//  DE_DataState
		private string _DE_ManagerPerson;		//  DE_ManagerPerson
		private string _DE_Name;		//  DE_Name
		private string _DE_Remark;		//  DE_Remark
		#endregion

		#region 属性列表
		public virtual string DataState
		{
			get { return _DE_DataState; }
			set { _DE_DataState = value; }
		}

		public virtual string ManagerPerson
		{
			get { return _DE_ManagerPerson; }
			set { _DE_ManagerPerson = value; }
		}

		public virtual string Name
		{
			get { return _DE_Name; }
			set { _DE_Name = value; }
		}

		public virtual string Remark
		{
			get { return _DE_Remark; }
			set { _DE_Remark = value; }
		}

		public virtual long Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		#endregion
	}
}
