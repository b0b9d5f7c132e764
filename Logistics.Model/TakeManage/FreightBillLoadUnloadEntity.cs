/*
 * Serializable data holder for one load or unload line of a freight bill detail: volume, weight,
 * their prices, an amount and the person involved. Properties are virtual and unchecked, and there
 * is no equality override.
 */
using System;

namespace Logistics.Model.TakeManage
{
	[Serializable]
	public class FreightBillLoadUnloadEntity
	{
		#region Constructors

		public FreightBillLoadUnloadEntity() { }

		#endregion Constructors

		#region Persistent Properties

		/// <summary>
		/// Simple auto-generated primary key
		/// </summary>
		protected long _Id;

		private decimal? _FBL_Cubage;
		
		public virtual decimal? Cubage
		{
            get { return _FBL_Cubage; }
            set { _FBL_Cubage = value; }
        }

        private decimal? _FBL_CubagePrice;
		
		public virtual decimal? CubagePrice
		{
            get { return _FBL_CubagePrice; }
            set { _FBL_CubagePrice = value; }
        }

        private long _FBL_FreightBillDetailPKID;
		
		public virtual long FreightBillDetailPKID
		{
            get { return _FBL_FreightBillDetailPKID; }
            set { _FBL_FreightBillDetailPKID = value; }
        }
		
		/// <summary>
		/// An int, not a bool; the class attaches no meaning to its numbers.
		/// </summary>
		private int _FBL_LoadUnLoad_Lr;
		
		public virtual int LoadUnLoad_Lr
		{
            get { return _FBL_LoadUnLoad_Lr; }
            set { _FBL_LoadUnLoad_Lr = value; }
        }

        /// <summary>
        /// An int, while FreightBillDetailPKID and Id are long.
        /// </summary>
        private int _FBL_PersonPKID;
		
		public virtual int PersonPKID
		{
            get { return _FBL_PersonPKID; }
            set { _FBL_PersonPKID = value; }
        }
		
		private decimal? _FBL_Weight;
		
		public virtual decimal? Weight
		{
            get { return _FBL_Weight; }
            set { _FBL_Weight = value; }
        }
		
		private decimal? _FBL_WeightPrice;
		
		public virtual decimal? WeightPrice
		{
			get { return _FBL_WeightPrice; }
			set { _FBL_WeightPrice = value; }
		}

        /// <summary>
        /// Stored, not computed; it is not set from Weight × WeightPrice or Cubage × CubagePrice,
        /// so with Weight 2 and WeightPrice 10 it stays null until assigned.
        /// </summary>
        private decimal? _FBL_Jine;
		
		public virtual decimal? Jine
		{
            get { return _FBL_Jine; }
            set { _FBL_Jine = value; }
        }

		public virtual long Id
		{
		 	get { return _Id; }
		 	set { _Id = value; }
		}
		#endregion Persistent Properties
	}
}
