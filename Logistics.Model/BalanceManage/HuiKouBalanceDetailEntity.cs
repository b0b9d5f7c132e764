/*
 * Holds one HuiKou balance detail line: a FreightBillPKID, a MainPKID and a nullable Jine amount,
 * keyed by Id. Equals and GetHashCode use only Id.
 */
using System;

namespace Logistics.Model.BalanceManage
{
    [Serializable]
    public class HuiKouBalanceDetailEntity 
    {
        #region Fields
        protected long _Id = 0;
        /// <summary>
        /// The column note allows NULL, but a long cannot hold null, so an unset FreightBillPKID or
        /// MainPKID reads as 0.
        /// </summary>
        long _HKBD_FreightBillPKID = 0;// [FreightBillPKID] is NULL,
        /// <summary>
        /// Nullable, so a missing amount stays separate from an amount of 0.
        /// </summary>
        decimal? _HKBD_Jine = null;// [Jine] is NULL,
        long _HKBD_MainPKID = 0;// [MainPKID] is NULL,



        #endregion
        #region Public Methods
        public virtual long FreightBillPKID
        {
            get { return _HKBD_FreightBillPKID; }
            set { _HKBD_FreightBillPKID = value; }
        }
        public virtual decimal? Jine
        {
            get { return _HKBD_Jine; }
            set { _HKBD_Jine = value; }
        }
        public virtual long MainPKID
        {
            get { return _HKBD_MainPKID; }
            set { _HKBD_MainPKID = value; }
        }
        #endregion
        #region Public Properties
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        #endregion

        #region Rewrite the methods of the class: Object

        /// <summary>
        /// Equal when the Id values match, and false for null. The hash equals Id.GetHashCode(), so
        /// Id must not change while the object is used as a hash key.
        /// </summary>
        protected bool Equals(HuiKouBalanceDetailEntity entity)
        {
            if (entity == null) return false;
            if (!object.Equals(_Id, entity._Id)) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;

            return Equals(obj as HuiKouBalanceDetailEntity);
        }

        public override int GetHashCode()
        {
            int result = 0;
            result = 29 * result + _Id.GetHashCode();
            return result;
        }

        #endregion

    }


}
