/*
 * Holds one post record with an Id, name, type, remark and data state. Apart from the Id, all are
 * strings, and every value is stored as given through virtual properties.
 */
namespace Logistics.Model.InfoManage
{
    #region PostEntity

    public class PostEntity
    {
        #region Model
        /// <summary>
        /// Protected, so subclasses may read it. The class does not override Equals or GetHashCode,
        /// so two posts with the same Id are still different objects to a dictionary or list
        /// lookup.
        /// </summary>
        protected long _Id;
        private string _Name;
        private string _PostType;
        private string _Remark;
        /// <summary>
        /// Kept as free text; no set of allowed states is enforced here.
        /// </summary>
        private string _DataState;
        /// <summary>
        /// Id
        /// </summary>		
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Remark
        /// </summary>		
        public virtual string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        /// <summary>
        /// Name
        /// </summary>		
        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// PostType
        /// </summary>		
        public virtual string PostType
        {
            get { return _PostType; }
            set { _PostType = value; }
        }
        /// <summary>
        /// DataState
        /// </summary>		
        public virtual string DataState
        {
            get { return _DataState; }
            set { _DataState = value; }
        }
        #endregion Model
    }

    #endregion PostEntity
}
