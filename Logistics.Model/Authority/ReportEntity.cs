/*
 * Holds one report record: an int Id, the report's raw content bytes, its name and the module type
 * name it belongs to. Only TypeName checks its input; the other setters store whatever they are
 * given.
 */
using System;

namespace Logistics.Model.Authority
{
    /// <summary>
    /// 描述：报表实体
    /// 时间：2009-11-25
    /// </summary>
    [Serializable]
    public class ReportEntity
    {
		protected int _Id;
		/// <summary>
		/// ID
		/// </summary>
		public virtual int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
	
		private byte[] _Rep_Content;
		/// <summary>
		/// 报表内容
		/// </summary>
		public virtual byte[] Content
		{
			// The getter returns the stored array itself, not a copy, so changing the returned
			// bytes changes this entity's content.
			get { return _Rep_Content; }
			set { _Rep_Content = value; }
		}
		private string _Rep_Name;
		/// <summary>
		/// 报表名称
		/// </summary>
		public virtual string Name
		{
			get { return _Rep_Name; }
			set { _Rep_Name = value; }
		}
		private string _Rep_TypeName;
		/// <summary>
		/// 报表模块名称
		/// </summary>
		public virtual string TypeName
		{
			get { return _Rep_TypeName; }
			set 
			{
                // Only null is refused; an empty string passes. A new object still returns null
                // here until a value is assigned.
                if (value == null)
				{
					throw new BusinessException("Rep_TypeRequired", "Rep_Type must not be null.");
				}
				_Rep_TypeName = value; 
			}
		}

    }
}
