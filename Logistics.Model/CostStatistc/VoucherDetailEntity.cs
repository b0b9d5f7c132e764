/*
 * Serializable detail line holding an Id, two long keys (FP_PKID and VO_PKID), an optional
 * TruckID, a nullable Money amount and a Remark. Every property is a plain field accessor with no
 * checks.
 */
using System;

namespace Logistics.Model.CostStatistc
{
	
	/// <summary>
	/// VoucherDetailEntity object for NHibernate mapped table 'TB_VoucherDetail'.
	/// </summary>
	[Serializable]
	public class VoucherDetailEntity {
		#region Member Variables
		
		protected long _Id;
		private long _VOD_FP_PKID;
		/// <summary>
		/// Nullable, so a line with no amount is distinct from one of zero. Adding a null decimal?
		/// to a number yields null, so sums over these values need null handling.
		/// </summary>
		private decimal? _VOD_Money;
		private string _VOD_Remark;
		private long _VOD_VO_PKID;
        /// <summary>
        /// The only nullable key, so a detail may have no truck, whereas FP_PKID and VO_PKID
        /// default to 0.
        /// </summary>
        private long? _VOD_TruckID;
		
		#endregion
		#region Constructors

		public VoucherDetailEntity() {}

		#endregion

		#region Public Properties

		/// <summary>
		/// PKID 
		/// </summary>		
		public virtual long Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

        /// <summary>
        /// 车辆ID
        /// </summary>		
        public virtual long? TruckID
        {
            get { return _VOD_TruckID; }
            set { _VOD_TruckID = value; }
        }
		/// <summary>
		/// FK账目类别ID 
		/// </summary>		
		public virtual long FP_PKID
		{
			get { return _VOD_FP_PKID; }
			set { _VOD_FP_PKID = value; }
		}
				
		/// <summary>
		/// 金额 
		/// </summary>		
		public virtual decimal? Money
		{
			get { return _VOD_Money; }
			set { _VOD_Money = value; }
		}
				
		/// <summary>
		/// 备注 
		/// </summary>		
		public virtual string Remark
		{
			get { return _VOD_Remark; }
			set { _VOD_Remark = value; }
		}
				
		/// <summary>
		/// FK账单ID 
		/// </summary>		
		public virtual long VO_PKID
		{
			get { return _VOD_VO_PKID; }
			set { _VOD_VO_PKID = value; }
		}
				
		#endregion
	}
}
