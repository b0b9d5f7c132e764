/*
 * Records one message history entry: content, type, recipient name and mobile phone, operator,
 * send time, an int MasResult, an SMID and the freight bill it belongs to, keyed by a long Id.
 * Properties are virtual. Content, InceptPerson, MobilePhone, Operator and Type throw
 * BusinessException on null and keep their prior value; the numeric and date fields take any
 * value.
 */
using System;

namespace Logistics.Model.SpeechSMS
{
    /// <summary>
    /// MsgHistory object for NHibernate mapped table 'T_MsgHistory_ZY_ZMX'.
    /// </summary>
    public class MsgHistoryEntity
    {
        #region Member Variables

        protected long _Id;
        private System.String _MH_Content;
        /// <summary>
        /// FreightBillPKID is a non-nullable long, so an unset link reads as 0 rather than null.
        /// </summary>
        private long _MH_FreightBillPKID;
        private System.String _MH_InceptPerson;
        private System.String _MH_MobilePhone;
        private System.String _MH_Operator;
        /// <summary>
        /// SendTime is not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        private System.DateTime _MH_SendTime;
        private System.String _MH_Type;
        /// <summary>
        /// MasResult is a plain int whose values this class does not interpret, and a new instance
        /// holds 0.
        /// </summary>
        private int _MH_MasResult;

        #endregion

        /// <summary>
        /// SMID and its field are declared outside the property region but behave like the rest:
        /// virtual, unchecked and 0 until set.
        /// </summary>
        public virtual long SMID
        {
            get { return _MH_SMID; }
            set { _MH_SMID = value; }
        }
        private long _MH_SMID;
        #region Public Properties

        /// <summary>
        /// Id.
        /// </summary>
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// 发送的短信内容
        /// </summary>
        public virtual System.String Content
        {
            get { return _MH_Content; }
            set
            {
                if (value == null)
                    throw new BusinessException("MH_ContentRequired", "MH_Content must not be null.");

                _MH_Content = value;
            }

        }
        public virtual int MasResult
        {
            get { return _MH_MasResult; }
            set { _MH_MasResult = value; }
        }



        /// <summary>
        /// 对应运单（代收货款短信）
        /// </summary>
        public virtual long FreightBillPKID
        {
            get { return _MH_FreightBillPKID; }
            set { _MH_FreightBillPKID = value; }
        }

        /// <summary>
        /// 收信人
        /// </summary>
        public virtual System.String InceptPerson
        {
            get { return _MH_InceptPerson; }
            set
            {
                if (value == null)
                    throw new BusinessException("MH_InceptPersonRequired", "MH_InceptPerson must not be null.");

                _MH_InceptPerson = value;
            }
        }

        /// <summary>
        /// 接收的手机号码
        /// </summary>
        public virtual System.String MobilePhone
        {
            get { return _MH_MobilePhone; }
            set
            {
                // Only null is checked, not the number's format or length, so any non-null string
                // is stored, including an empty one.
                if (value == null)
                    throw new BusinessException("MH_MobilePhoneRequired", "MH_MobilePhone must not be null.");

                _MH_MobilePhone = value;
            }
        }

        /// <summary>
        /// 发送的操作员
        /// </summary>
        public virtual System.String Operator
        {
            get { return _MH_Operator; }
            set
            {
                if (value == null)
                    throw new BusinessException("MH_OperatorRequired", "MH_Operator must not be null.");

                _MH_Operator = value;
            }
        }

        /// <summary>
        /// 发送的日期时间
        /// </summary>
        public virtual System.DateTime SendTime
        {
            get { return _MH_SendTime; }
            set { _MH_SendTime = value; }
        }

        /// <summary>
        /// 短信类型
        /// </summary>
        public virtual System.String Type
        {
            get { return _MH_Type; }
            set
            {
                if (value == null)
                    throw new BusinessException("MH_TypeRequired", "MH_Type must not be null.");

                _MH_Type = value;
            }
        }

        #endregion
    }
}
