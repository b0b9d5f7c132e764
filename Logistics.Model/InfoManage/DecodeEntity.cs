/*
 * Code table entry holding an Id, a Code, a CodeType, a Name, an optional ListOrder and a Remark.
 * The Code, CodeType and Name setters each throw BusinessException on null, each with its own key,
 * while ListOrder and Remark accept any value. No uniqueness of Code within a CodeType is checked
 * here.
 */
namespace Logistics.Model.InfoManage
{
	/// <summary>
	/// DecodeEntity object for NHibernate mapped table 'TB_DecodeCode'.
	/// </summary>
	public class DecodeEntity {
		#region Member Variables
		
		protected long _Id;
        private string _DC_Code;
        private string _DC_CodeType;
        /// <summary>
        /// Nullable int, so an entry may carry no position at all, distinct from position 0.
        /// </summary>
        private int? _DC_ListOrder;
        private string _DC_Name;
        private string _DC_Remark;
		
		#endregion
		#region Constructors

		public DecodeEntity() { }

        #endregion

        #region Public Properties

        #region DC_Code

        public virtual string Code
        {
            get { return _DC_Code; }
            set
            {
                // Empty strings pass and only null is refused. The field can't be set to null
                // through this property, though a new instance starts with it null.
                if (null == value)
                {
                    throw new BusinessException("DC_CodeRequired", "DC_Code must not be null.");
                }
                _DC_Code = value;
            }
        }

        #endregion
        #region DC_CodeType

        public virtual string CodeType
        {
            get { return _DC_CodeType; }
            set
            {
                // Same null rule as Code, reported under the DC_CodeTypeRequired key.
                if (null == value)
                {
                    throw new BusinessException("DC_CodeTypeRequired", "DC_CodeType must not be null.");
                }
                _DC_CodeType = value;
            }
        }

        #endregion
        #region DC_ListOrder

        public virtual int? ListOrder
        {
            get { return _DC_ListOrder; }
            set { _DC_ListOrder = value; }
        }

        #endregion DC_ListOrder
        #region DC_Name

        public virtual string Name
        {
            get { return _DC_Name; }
            set
            {
                if (null == value)
                {
                    throw new BusinessException("DC_NameRequired", "DC_Name must not be null.");
                }
                _DC_Name = value;
            }
        }

        #endregion DC_Name
        #region DC_Remark

        public virtual string Remark
        {
            get { return _DC_Remark; }
            set { _DC_Remark = value; }
        }

        #endregion DC_Remark
        #region Id

        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion Id
        #endregion
    }
}
