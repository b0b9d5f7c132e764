/*
 * Links one user to one group by their integer keys, and gives the link its own PKID. The
 * constructors only fill fields, and any key that is not passed stays 0.
 */
namespace Logistics.Model.Authority
{
    /// <summary>
    /// UserGroupEntity实体
    /// 日期：2007-07-05
    /// </summary>
    public class UserGroupEntity
    {
        #region 构造
        public UserGroupEntity()
        { }
        /// <summary>
        /// PKID keeps its default 0 here; use the three-argument constructor when the link's own
        /// key is known.
        /// </summary>
        public UserGroupEntity(int userPKID, int groupPKID)
        {
            _userPKID = userPKID;
            _groupPKID = groupPKID;
        }
        public UserGroupEntity(int PKID, int userPKID, int groupPKID)
        {
            _PKID = PKID;
            _userPKID = userPKID;
            _groupPKID = groupPKID;
        }
        #endregion

        #region 属性
        private int _PKID;
        private int _userPKID;
        private int _groupPKID;
        public int PKID
        {
            get { return _PKID; }
            set { this._PKID = value; }
        }
        public int UserPKID
        {
            get { return _userPKID; }
            set { this._userPKID = value; }
        }
        public int GroupPKID
        {
            get { return _groupPKID; }
            set { this._groupPKID = value; }
        }
        #endregion
    }

}
