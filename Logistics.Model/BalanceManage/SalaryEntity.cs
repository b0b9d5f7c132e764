/*
 * Serializable record of one salary entry: a long Id, city, person and SPPKID keys, a nullable
 * Jine amount, a Month string, an int State, and create, modify and send stamps. Every property
 * reads or writes its backing field directly, except Month, whose setter throws BusinessException
 * on null. No member checks one value against another, so State and the send fields are not kept
 * in step by this class.
 */
using System;

namespace Logistics.Model.BalanceManage
{
    /// <summary>
    /// SalaryEntity object for NHibernate mapped table 'TB_Salary'.
    /// </summary>
	[Serializable]
	public class SalaryEntity {
		#region Member Variables
		
		protected long _Id;
        /// <summary>
        /// Non-nullable, so an unset creation date reads as DateTime.MinValue rather than null,
        /// unlike the nullable modify and send dates.
        /// </summary>
        private DateTime _SL_CreateDate;
        private string _SL_CreateMan;
        /// <summary>
        /// Nullable, so a missing amount stays distinct from an amount of zero.
        /// </summary>
        private decimal? _SL_Jine;
        private DateTime? _SL_ModifyDate;
        private string _SL_ModifyOperater;
        private string _SL_Month;
        private long _SL_CityID;
        private long _SL_PersonPKID;
        private long _SL_SPPKID;
        /// <summary>
        /// Kept as a raw int. This class gives its values no meaning, and a new instance starts at
        /// 0.
        /// </summary>
        private int _SL_State;
        private string _SL_SendMan;
        private DateTime? _SL_SendDate;
		
		#endregion
		#region Constructors

		public SalaryEntity() { }

		#endregion

		#region Public Properties


        #region Id

        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion

        #region SL_CityID
        public virtual long CityID
		{
            get { return _SL_CityID; }
            set { _SL_CityID = value; }
		}
		#endregion
		#region SL_CreateDate
		public virtual DateTime CreateDate
		{
            get { return _SL_CreateDate; }
            set { _SL_CreateDate = value; }
		}
		#endregion
		#region SL_CreateMan
		public virtual string CreateMan
		{
            get { return _SL_CreateMan; }
            set { _SL_CreateMan = value; }
		}
		#endregion
		#region SL_Jine
		public virtual decimal? Jine
		{
            get { return _SL_Jine; }
            set { _SL_Jine = value; }
		}
		#endregion
		#region SL_ModifyDate
		public virtual DateTime? ModifyDate
		{
            get { return _SL_ModifyDate; }
            set { _SL_ModifyDate = value; }
		}
		#endregion
		#region SL_ModifyOperater
		public virtual string ModifyOperater
		{
            get { return _SL_ModifyOperater; }
            set { _SL_ModifyOperater = value; }
		}
		#endregion
		#region SL_Month
		public virtual string Month
		{
            get { return _SL_Month; }
		    set
		    {
		        // Only null is refused. Any other string, including an empty one, is stored
		        // unchanged, and no month format is checked.
		        if (null == value)
		        {
                    throw new BusinessException("SL_MonthRequired", "SL_Month must not be null.");
		        }
                _SL_Month = value;
		    }
		}
		#endregion
		#region SL_PersonPKID
		public virtual long PersonPKID
		{
            get { return _SL_PersonPKID; }
            set { _SL_PersonPKID = value; }
		}
		#endregion
		#region SL_SPPKID
		public virtual long SPPKID
		{
            get { return _SL_SPPKID; }
            set { _SL_SPPKID = value; }
		}
		#endregion	
		#region SL_State
		public virtual int State
		{
            get { return _SL_State; }
            set { _SL_State = value; }
		}
		#endregion
        #region SL_SendMan
        public virtual string SendMan
        {
            get { return _SL_SendMan; }
            set { _SL_SendMan = value; }
        }
        #endregion
        #region SL_SendDate

        /// <summary>
        /// SendDate and SendMan are set independently; nothing ties one to the other.
        /// </summary>
        public virtual DateTime? SendDate
        {
            get { return _SL_SendDate; }
            set { _SL_SendDate = value; }
        }
        #endregion
		#endregion
	}
}
