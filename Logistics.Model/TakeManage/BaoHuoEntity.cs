/*
 * Entity for one BaoHuo record: an Id, customer and goods details, a telephone, a TiHuo address
 * and date, a BaoHuo date, quantities (Cubage, Weight, PieceNumber), Price, PriceMode, Jine,
 * PaymentMode, and optional person, driver and truck keys. Apart from Id and TiHuoAddress, every
 * value is nullable and set through a plain accessor; TiHuoAddress alone throws BusinessException
 * on null. Identity is by Id: Equals and GetHashCode use only _Id, so two separate instances with
 * the same Id are equal and hash alike in sets or as dictionary keys.
 */
using System;

namespace Logistics.Model.TakeManage
{
	
	/// <summary>
	/// BaoHuoEntity object for NHibernate mapped table 'TB_BaoHuo'.
	/// </summary>
	public class BaoHuoEntity { 
		#region Member Variables
		
		protected long _Id;
        private DateTime? _BH_BaoHuoDate;
        private decimal? _BH_Cubage;
        private string _BH_CustomerName;
        /// <summary>
        /// Driver, person and truck keys are nullable longs, so a record may lack any of them,
        /// unlike Id, which defaults to 0.
        /// </summary>
        private long? _BH_DriverPKID;
        private string _BH_GoodsName;
        /// <summary>
        /// Stored independently of Price, PieceNumber, Weight and Cubage; no member here derives
        /// one from the others.
        /// </summary>
        private decimal? _BH_Jine;
        private string _BH_PaymentMode;
        private long? _BH_PersonId;
        /// <summary>
        /// Declared decimal? rather than an integer type, so fractional piece counts are not
        /// rejected here.
        /// </summary>
        private decimal? _BH_PieceNumber;
        private decimal? _BH_Price;
        private string _BH_PriceMode;
        private string _BH_Remark;
        private string _BH_Telphone;
        private string _BH_TiHuoAddress;
        private DateTime? _BH_TiHuoDate;
        private long? _BH_TruckPKID;
        private decimal? _BH_Weight;
		
		#endregion
		#region Constructors

		public BaoHuoEntity() { }

        #endregion

        #region Public Properties

        #region BH_BaoHuoDate

        public virtual DateTime? BaoHuoDate
        {
            get { return _BH_BaoHuoDate; }
            set { _BH_BaoHuoDate = value; }
        }

        #endregion
        #region BH_Cubage

        public virtual decimal? Cubage
        {
            get { return _BH_Cubage; }
            set { _BH_Cubage = value; }
        }

        #endregion
        #region BH_CustomerName

        public virtual string CustomerName
        {
            get { return _BH_CustomerName; }
            set { _BH_CustomerName = value; }
        }

        #endregion
        #region BH_DriverPKID

        public virtual long? DriverPKID
        {
            get { return _BH_DriverPKID; }
            set { _BH_DriverPKID = value; }
        }

        #endregion
        #region BH_GoodsName

        public virtual string GoodsName
        {
            get { return _BH_GoodsName; }
            set { _BH_GoodsName = value; }
        }

        #endregion
        #region BH_Jine

        public virtual decimal? Jine
        {
            get { return _BH_Jine; }
            set { _BH_Jine = value; }
        }

        #endregion
        #region BH_PaymentMode

        public virtual string PaymentMode
        {
            get { return _BH_PaymentMode; }
            set { _BH_PaymentMode = value; }
        }

        #endregion
        #region BH_PersonId

        public virtual long? PersonId
        {
            get { return _BH_PersonId; }
            set { _BH_PersonId = value; }
        }

        #endregion
        #region BH_PieceNumber

        public virtual decimal? PieceNumber
        {
            get { return _BH_PieceNumber; }
            set { _BH_PieceNumber = value; }
        }

        #endregion
        #region BH_Price

        public virtual decimal? Price
        {
            get { return _BH_Price; }
            set { _BH_Price = value; }
        }

        #endregion
        #region BH_PriceMode

        public virtual string PriceMode
        {
            get { return _BH_PriceMode; }
            set { _BH_PriceMode = value; }
        }

        #endregion
        #region BH_Remark

        public virtual string Remark
        {
            get { return _BH_Remark; }
            set { _BH_Remark = value; }
        }

        #endregion
        #region BH_Telphone

        public virtual string Telphone
        {
            get { return _BH_Telphone; }
            set { _BH_Telphone = value; }
        }

        #endregion
        #region BH_TiHuoAddress

        public virtual string TiHuoAddress
        {
            get { return _BH_TiHuoAddress; }
            set
            {
                // Only null is rejected, with the BH_TiHuoAddressRequired key. The field still
                // starts null on a new instance until this setter runs.
                if (null == value)
                {
                    throw new BusinessException("BH_TiHuoAddressRequired", "BH_TiHuoAddress must not be null.");
                }
                _BH_TiHuoAddress = value;
            }
        }

        #endregion
        #region BH_TiHuoDate

        public virtual DateTime? TiHuoDate
        {
            get { return _BH_TiHuoDate; }
            set { _BH_TiHuoDate = value; }
        }

        #endregion
        #region BH_TruckPKID

        public virtual long? TruckPKID
        {
            get { return _BH_TruckPKID; }
            set { _BH_TruckPKID = value; }
        }

        #endregion
        #region BH_Weight

        public virtual decimal? Weight
        {
            get { return _BH_Weight; }
            set { _BH_Weight = value; }
        }

        #endregion
        #region Id

        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        } 
			
				
		#endregion

		#region Methods

        /// <summary>
        /// Typed overload reached from the public Equals. It returns false for null and otherwise
        /// compares the two long ids, which Object.Equals boxes and compares by value.
        /// </summary>
        protected bool Equals(BaoHuoEntity entity)
        {
            if (entity == null) return false;

            // Other fields are ignored, so records with different contents but the same Id compare
            // equal, and two new instances both still at Id 0 also compare equal.
            bool pass = Object.Equals(_Id, entity._Id);
            if (!pass) return false;

            return true;
        }
        public override bool Equals(Object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;

            // Overload resolution picks the protected BaoHuoEntity overload for the cast result.
            // An argument of any other type becomes null and yields false.
            return Equals(obj as BaoHuoEntity);
        }

        public override int GetHashCode()
        {
            // Starting from 0 cancels the 29 multiplier: for Id 42 the result is 29*0 +
            // 42L.GetHashCode(), so just the id's hash. Changing Id while the instance sits in a
            // hash-based collection changes its hash.
            int hashCode = 0;

            hashCode = 29 * hashCode + _Id.GetHashCode();

            return hashCode;
        }
		#endregion
		#endregion
	}
}
