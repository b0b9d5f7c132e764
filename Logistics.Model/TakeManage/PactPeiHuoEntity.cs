/*
 * Holds one amount for a product under a contract and a line type, keyed by Id. Only Product
 * checks its input.
 */
using System;

namespace Logistics.Model.TakeManage
{
	/// <summary>
	/// PactPeiHuo对象
	/// 日期：2007-12-03 11:41:45
	/// </summary>
    [Serializable]
	public class PactPeiHuoEntity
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
		/// Jine is non-nullable, so it reads 0 until it is set.
		/// </summary>
		private decimal _Jine;
		/// <summary>
		/// 金额
		/// </summary>
		public virtual decimal Jine
		{
			get { return _Jine; }
			set { _Jine = value; }
		}
		private long _PactPKID;
		/// <summary>
		/// 对应合同
		/// </summary>
		public virtual long PactPKID
		{
			get { return _PactPKID; }
			set { _PactPKID = value; }
		}
		private int _LineTypeID;
		/// <summary>
		/// 线路类型
		/// </summary>
		public virtual int LineTypeID
		{
			get { return _LineTypeID; }
			set { _LineTypeID = value; }
		}
		private string _Product;
		/// <summary>
		/// 产品
		/// </summary>
		public virtual string Product
		{
			get { return _Product; }
			set 
			{
                // Null is refused with a BusinessException, but an empty string still passes. On a
                // new object the field stays null until a value is assigned.
                if (value == null)
				{
					throw new BusinessException("ProductRequired", "Product must not be null.");
				}
				_Product = value; 
			}
		}
	}
}
