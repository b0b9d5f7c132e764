/*
 * Holds one function record as a plain serializable data holder. Three constructors fill some of
 * the key, function name and page name. ParentPKID, Path, Icon and ListOrder are set only through
 * their properties. No method here links one record to another.
 */
using System;

namespace Logistics.Model.Authority
{
	[Serializable]
	public class FunctionEntity
	{
		#region 构造函数
        /// <summary>
        /// Leaves every field at its default: 0 for the integers and null for the strings.
        /// </summary>
        public FunctionEntity()
		{
		}

        /// <summary>
        /// Leaves PKID at 0, so the record has no key until one is assigned through the property.
        /// </summary>
        public FunctionEntity(string functionName, string pageName)
		{
			_functionName=functionName;
			_pageName=pageName;
		}
        /// <summary>
        /// Fills PKID as well, but ParentPKID, Path, Icon and ListOrder still stay at 0 or null.
        /// </summary>
        public FunctionEntity(int PKID, string functionName, string pageName)
		{
			_PKID=PKID;
			_functionName=functionName;
			_pageName=pageName;
		}
        #endregion

        #region 字段
        private int _PKID;
        private string _functionName;
        private string _pageName;
        private int _parentPKID;
        private string _path;
        private string _icon;
        private int _listOrder;
		#endregion

        #region 属性
        public int PKID
        {
            get { return _PKID;	}
            set { _PKID=value; }
		}
        public string Path
        {
            get { return _path;	}
            set { _path=value; }
		}
        public int ParentPKID
        {
            get { return _parentPKID;	}
            set { _parentPKID=value; }
		}
        public int ListOrder
        {
            get { return _listOrder;	}
            set { _listOrder=value; }
        }
		public string FunctionName
		{
			get { return _functionName;	}
			set { _functionName=value; }
		}
		public string PageName
		{
			get { return _pageName; }
			set { _pageName=value; }
        }
        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
		#endregion
	}
}
