/*
 * Holds one customer pick-up record: city, data state, operator and operate date, the pick-up
 * person with card type and card, the pick-up date, a remark, a DriverGot_Lr flag with an optional
 * driver id, and a Send_Lr flag with an optional send fee and truck id. Every property is virtual
 * and unchecked. Only the implicit parameterless constructor exists, so every field starts at its
 * default.
 */
using System;

namespace Logistics.Model.TakeManage
{
    /// <summary>
    /// CustomerPickUp object for NHibernate mapped table 'T_Customer_PickUp_ZY'.
    /// </summary>
    /// 自由代提货单
    [Serializable]
    public class CustomerPickUpEntity
    {
        #region Member Variables

        protected long _Id;
        /// <summary>
        /// CityID is a plain long, so an unset city reads as 0.
        /// </summary>
        private long _CR_CityID;
        /// <summary>
        /// DataState is a free string here, unlike the bool DataState in DriverAccountPrjEntity,
        /// and any value is stored, including null.
        /// </summary>
        private System.String _CR_DataState;
        /// <summary>
        /// DriverGot_DriverId is nullable and independent of DriverGot_Lr: setting the flag neither
        /// requires nor fills in a driver id, and setting the id does not change the flag.
        /// </summary>
        private System.Nullable<long> _CR_DriverGot_DriverId;
        private System.Boolean _CR_DriverGot_Lr;
        /// <summary>
        /// OperateDate and PickUpDate are both nullable, so either may be null while the other is
        /// set.
        /// </summary>
        private System.Nullable<System.DateTime> _CR_OperateDate;
        private System.String _CR_Operator;
        /// <summary>
        /// The property for this field is named PickUpCardType, without the ID suffix, and holds a
        /// string.
        /// </summary>
        private System.String _CR_PickUpCardTypeID;
        private System.Nullable<System.DateTime> _CR_PickUpDate;
        private System.String _CR_PickUpPerson;
        /// <summary>
        /// PickUpPersonCard is stored as given, with no format or length check, and is separate
        /// from the card type string.
        /// </summary>
        private System.String _CR_PickUpPersonCard;
        private System.String _CR_Remark;
        private System.Boolean _CR_Send_Lr;
        /// <summary>
        /// SendFee_Out and SendTruckID are nullable and not tied to Send_Lr, so Send_Lr can be true
        /// while both are still null.
        /// </summary>
        private System.Nullable<decimal> _CR_SendFee_Out;
        private System.Nullable<long> _CR_SendTruckID;

        #endregion

        #region Public Properties

        /// <summary>
        /// CR_CityID.
        /// </summary>
        public virtual long CityID
        {
            get { return _CR_CityID; }
            set { _CR_CityID = value; }
        }

        /// <summary>
        /// CR_DataState.
        /// </summary>
        public virtual System.String DataState
        {
            get { return _CR_DataState; }
            set { _CR_DataState = value; }
        }

        /// <summary>
        /// CR_DriverGot_DriverId.
        /// </summary>
        public virtual System.Nullable<long> DriverGot_DriverId
        {
            get { return _CR_DriverGot_DriverId; }
            set { _CR_DriverGot_DriverId = value; }
        }

        /// <summary>
        /// CR_DriverGot_Lr.
        /// </summary>
        public virtual System.Boolean DriverGot_Lr
        {
            get { return _CR_DriverGot_Lr; }
            set { _CR_DriverGot_Lr = value; }
        }

        /// <summary>
        /// CR_OperateDate.
        /// </summary>
        public virtual System.Nullable<System.DateTime> OperateDate
        {
            get { return _CR_OperateDate; }
            set { _CR_OperateDate = value; }
        }

        /// <summary>
        /// CR_Operator.
        /// </summary>
        public virtual System.String Operator
        {
            get { return _CR_Operator; }
            set { _CR_Operator = value; }
        }

        /// <summary>
        /// CR_PickUpCardTypeID.
        /// </summary>
        public virtual System.String PickUpCardType
        {
            get { return _CR_PickUpCardTypeID; }
            set { _CR_PickUpCardTypeID = value; }
        }

        /// <summary>
        /// CR_PickUpDate.
        /// </summary>
        public virtual System.Nullable<System.DateTime> PickUpDate
        {
            get { return _CR_PickUpDate; }
            set { _CR_PickUpDate = value; }
        }

        /// <summary>
        /// CR_PickUpPerson.
        /// </summary>
        public virtual System.String PickUpPerson
        {
            get { return _CR_PickUpPerson; }
            set { _CR_PickUpPerson = value; }
        }

        /// <summary>
        /// CR_PickUpPersonCard.
        /// </summary>
        public virtual System.String PickUpPersonCard
        {
            get { return _CR_PickUpPersonCard; }
            set { _CR_PickUpPersonCard = value; }
        }

        /// <summary>
        /// CR_Remark.
        /// </summary>
        public virtual System.String Remark
        {
            get { return _CR_Remark; }
            set { _CR_Remark = value; }
        }

        /// <summary>
        /// CR_Send_Lr.
        /// </summary>
        public virtual System.Boolean Send_Lr
        {
            get { return _CR_Send_Lr; }
            set { _CR_Send_Lr = value; }
        }

        /// <summary>
        /// CR_SendFee_Out.
        /// </summary>
        public virtual System.Nullable<decimal> SendFee_Out
        {
            get { return _CR_SendFee_Out; }
            set { _CR_SendFee_Out = value; }
        }

        /// <summary>
        /// CR_SendTruckID.
        /// </summary>
        public virtual System.Nullable<long> SendTruckID
        {
            get { return _CR_SendTruckID; }
            set { _CR_SendTruckID = value; }
        }

        /// <summary>
        /// Id.
        /// </summary>
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        #endregion
    }
}
