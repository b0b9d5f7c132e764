/*
 * Record with an int PKID, a Name and a Memo. It can be built empty, from a name and memo, or from
 * all three, and its properties are plain unchecked accessors.
 */
namespace Logistics.Model.InfoManage
{
    /// <summary>
    /// 行业类别类
    /// </summary>
    public class IndustryTypeEntity
    {
        #region constructors

        #region constructor IndustryTypeEntity()

        public IndustryTypeEntity()
        {
        }
        #endregion

        #region constructor IndustryTypeEntity(string name, string memo)

        /// <summary>
        /// Leaves PKID at its default of 0. The arguments come as name then memo; assigning them in
        /// the reverse order has no effect on the result.
        /// </summary>
        public IndustryTypeEntity(string name, string memo)
        {
            _memo = memo;
            _name = name;
        }
        #endregion

        #region constructor IndustryTypeEntity(int pkid, string name, string memo)

        /// <summary>
        /// Same as the two-argument form but also sets PKID. No argument is validated, so a null
        /// name or memo is stored as given.
        /// </summary>
        public IndustryTypeEntity(int pkid, string name, string memo)
        {
            _PKID = pkid;
            _memo = memo;
            _name = name;
        }
        #endregion

        #endregion

        #region property

        #region PKID
        /// <summary>
        /// 表自动增加的PKID
        /// </summary>
        private int _PKID;
        public int PKID
        {
            get
            {
                return _PKID;
            }
            set
            {
                _PKID = value;
            }
        }
        #endregion

        #region Name
        /// <summary>
        /// 行业的名称
        /// </summary>
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        #endregion

        #region Memo
        /// <summary>
        /// 备注
        /// </summary>
        private string _memo;
        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                _memo = value;
            }
        }
        #endregion

        #endregion
    }
}
