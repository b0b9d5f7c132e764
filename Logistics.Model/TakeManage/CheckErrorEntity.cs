/*
 * Carries one check error row for a freight bill, holding both the bill's PKID and its ID string,
 * plus customer and goods names and an error type. The piece count, spec, goods worth and OutJine
 * are all kept as strings. Only OperateDate, CityID and Operator are virtual, and the first two
 * are nullable; the rest are plain non-virtual properties.
 */
using System;

namespace Logistics.Model.TakeManage
{
    public class CheckErrorEntity
    {
        public CheckErrorEntity()
        {
            
        }

        public virtual DateTime? OperateDate
        {
            get { return _OperateDate; }
            set { _OperateDate = value; }
        }
        private DateTime? _OperateDate;

        /// <summary>
        /// The property is declared as long? and its field as Int64?; these are the same type.
        /// </summary>
        public virtual long? CityID
        {
            get { return _CityID; }
            set { _CityID = value; }
        }
        private Int64? _CityID;

        public virtual string Operator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }
        private string _Operator;

        private long _PKID;
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        private string _outJine;
        public string OutJine
        {
            get { return _outJine; }
            set { _outJine = value; }
        }
        private long _freightBillPKID;
        public long FreightBillPKID
        {
            get { return _freightBillPKID; }
            set { _freightBillPKID = value; }
        }
        private string _freightBillID;
        public string FreightBillID
        {
            get { return _freightBillID; }
            set { _freightBillID = value; }
        }
        private string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }
        private string _goodsName;
        public string GoodsName
        {
            get { return _goodsName; }
            set { _goodsName = value; }
        }
        private string _errorType;
        public string ErrorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }
        /// <summary>
        /// PieceNum, Spec, GoodsWorth and OutJine are strings, so no numeric parsing or range check
        /// happens here. Callers that convert them must handle empty or non-numeric text.
        /// </summary>
        private string _pieceNum;
        public string PieceNum
        {
            get { return _pieceNum; }
            set { _pieceNum = value; }
        }
        private string _spec;
        public string Spec
        {
            get { return _spec; }
            set { _spec = value; }
        }
        private string _goodsWorth;
        public string GoodsWorth
        {
            get { return _goodsWorth; }
            set { _goodsWorth = value; }
        }
    }
}
