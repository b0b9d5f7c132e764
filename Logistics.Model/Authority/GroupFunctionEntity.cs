/*
 * Holds one serializable link record that pairs a function PKID with a group PKID, plus its own
 * PKID. All three are plain ints, set through the constructors or the properties without
 * validation.
 */
namespace Logistics.Model.Authority
{
    using System;
 
    [Serializable]
    public class GroupFunctionEntity
    {
        #region 构造函数
        public GroupFunctionEntity()
        {
        }

        /// <summary>
        /// Sets only the two link keys, so PKID stays 0 until it is assigned. The function PKID
        /// comes before the group PKID, and swapping them still compiles.
        /// </summary>
        public GroupFunctionEntity(int functionPKID, int groupPKID)
        {
            this._functionPKID = functionPKID;
            this._groupPKID = groupPKID;
        }
        public GroupFunctionEntity(int PKID, int functionPKID, int groupPKID)
        {
            this._PKID = PKID;
            this._functionPKID = functionPKID;
            this._groupPKID = groupPKID;
        }

        #endregion

        #region 属性 字段

        public int PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        	private int _PKID;
        public int FunctionPKID
        {
            get { return _functionPKID; }
            set { _functionPKID = value; }
        }
        	private int _functionPKID;
        public int GroupPKID
        {
            get { return _groupPKID; }
            set { _groupPKID = value; }
        }
        	private int _groupPKID;
        #endregion
    }
}
