/*
 * Serializable detail row tied to a CP_PKID and a FreightBillPKID. It records several actual
 * amounts (ActBadMoney, ActTiFu, ActDaiDianKuan, ActSendMoney, ActDaiShouKuan, ActTransferMoney),
 * a HuiKou_OutMoney amount and a JuFu_Lr flag. All members are plain accessors with no checks, and
 * with only a parameterless constructor, the row is filled property by property. No total over the
 * amounts is kept; each is stored separately and may be null.
 */
using System;

namespace Logistics.Model.TakeManage
{
	
	/// <summary>
	/// CustomerPickUpDetailEntity object for NHibernate mapped table 'TB_CustomerPickUpDetail'.
	/// </summary>
	[Serializable]
	public class CustomerPickUpDetailEntity {
		#region Member Variables
		
		protected long _Id;
        /// <summary>
        /// Each amount is decimal?, so null marks an amount not given. Summing with + yields null
        /// if any operand is null (5m + null gives null), so totals need ?? 0 or similar.
        /// </summary>
        private decimal? _CRD_ActBadMoney;
        private decimal? _CRD_ActTiFu;
        private decimal? _CRD_ActDaiDianKuan;
        private decimal? _CRD_ActSendMoney;
        private decimal? _CRD_ActDaiShouKuan;
        private decimal? _CRD_ActTransferMoney;
        /// <summary>
        /// Both keys are non-nullable longs and start at 0 on a new instance.
        /// </summary>
        private long _CRD_CP_PKID;
		/// <summary>
		/// The field is spelled PKId while its property is FreightBillPKID, so any lookup by member
		/// name must match the exact casing of the member it targets.
		/// </summary>
		private long _CRD_FreightBillPKId;
        private decimal? _CRD_HuiKou_OutMoney;
        /// <summary>
        /// Defaults to false on a new instance.
        /// </summary>
        private bool _CRD_JuFu_Lr;
		
		#endregion
        #region Public Properties

        #region CRD_ActBadMoney

        public virtual decimal? ActBadMoney
        {
            get { return _CRD_ActBadMoney; }
            set { _CRD_ActBadMoney = value; }
        }

        #endregion
        #region CRD_ActTiFu

        public virtual decimal? ActTiFu
        {
            get { return _CRD_ActTiFu; }
            set { _CRD_ActTiFu = value; }
        }

        #endregion
        #region CRD_ActDaiDianKuan

        public virtual decimal? ActDaiDianKuan
        {
            get { return _CRD_ActDaiDianKuan; }
            set { _CRD_ActDaiDianKuan = value; }
        }

        #endregion
        #region CRD_ActSendMoney

        public virtual decimal? ActSendMoney
        {
            get { return _CRD_ActSendMoney; }
            set { _CRD_ActSendMoney = value; }
        }

        #endregion
        #region CRD_ActDaiShouKuan

        public virtual decimal? ActDaiShouKuan
        {
            get { return _CRD_ActDaiShouKuan; }
            set { _CRD_ActDaiShouKuan = value; }
        }

        #endregion
        #region CRD_ActTransferMoney

        public virtual decimal? ActTransferMoney
        {
            get { return _CRD_ActTransferMoney; }
            set { _CRD_ActTransferMoney = value; }
        }

        #endregion
        #region CRD_CP_PKID

        public virtual long CP_PKID
        {
            get { return _CRD_CP_PKID; }
            set { _CRD_CP_PKID = value; }
        }

        #endregion
        #region CRD_FreightBillPKId

        public virtual long FreightBillPKID
        {
            get { return _CRD_FreightBillPKId; }
            set { _CRD_FreightBillPKId = value; }
        }

        #endregion
        #region CRD_HuiKou_OutMoney

        public virtual decimal? HuiKou_OutMoney
        {
            get { return _CRD_HuiKou_OutMoney; }
            set { _CRD_HuiKou_OutMoney = value; }
        }

        #endregion
        #region CRD_JuFu_Lr

        public virtual bool JuFu_Lr
        {
            get { return _CRD_JuFu_Lr; }
            set { _CRD_JuFu_Lr = value; }
        }

        #endregion
        #region Id

        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only constructor. Fields keep their defaults (null amounts, 0 keys, false flag) until
        /// set.
        /// </summary>
        public CustomerPickUpDetailEntity() { }

        #endregion

        #endregion
	}
}
