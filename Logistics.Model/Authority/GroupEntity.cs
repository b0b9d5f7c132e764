/*
 * Holds one group record as a plain serializable value: a numeric PKID plus a group name and a
 * remark. Each property reads and writes its backing field directly, with no checks.
 */
using System;

namespace Logistics.Model.Authority
{
    [Serializable]
    public class GroupEntity
    {
        #region 构造函数
        public GroupEntity()
        {
        }

        public GroupEntity(string groupName, string remark)
        {
            this._groupName = groupName;
            this._remark = remark;
        }
        /// <summary>
        /// Use this overload when the PKID is already known; the two-argument overload leaves PKID
        /// at 0.
        /// </summary>
        public GroupEntity(int PKID, string groupName, string remark)
        {
            this._PKID = PKID;
            this._groupName = groupName;
            this._remark = remark;
        }

        #endregion

        #region 属性 字段

        public int PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        	private int _PKID;
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        private string _groupName;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        private string _remark;

        #endregion
    }
}
