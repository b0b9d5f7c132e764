/*
 * Holds one flat record that combines a freight bill's main data with one goods detail line. The
 * main data covers the bill code, the sender and receiver, the cities, the transfer and return
 * flags, and the receiving employee. The detail line covers the goods, packing, piece count,
 * weight, volume, value, insurance, charges and dimensions. Every member is a plain get/set pair
 * with no calculation, so Cubage, Carriage and PiecePrice keep whatever value was set. PKID and
 * DetailPKID share one backing field, while BillPKID holds the main bill key. There is no Equals
 * override, so instances compare by reference.
 */
using System;

namespace Logistics.Model.TakeManage
{
    public class FreightBillDetailVO
    {
        /// <summary>
        /// Leaves the keys, PieceNum and Remainder at 0, every nullable field at null and
        /// ConsignDate at DateTime.MinValue.
        /// </summary>
        public FreightBillDetailVO()
        {

        }
        /// <summary>
        /// Backs both PKID and DetailPKID, so writing either property changes what the other
        /// returns. For example, setting PKID to 7 makes DetailPKID read 7.
        /// </summary>
        private long _detailPKID;
        private string _billCode;
        private string _consignmentCustomerName;
        private string _consignmentCustomerTel;
        private string _consignmentCustomerAddress;
        private DateTime _consignmentDate;
        private string _inceptCustomerName;
        private string _inceptCustomerTel;
        private string _inceptCustomerAddress;
        private string _consignmentCityName;
        private string _inceptCityName;
        /// <summary>
        /// This field, _hasQianDan and _isTuiHuo are free strings, so their allowed values come
        /// from whatever writes them.
        /// </summary>
        private string _transferStyle;//中转标志
        private string _transferDot;//中转点
        /// <summary>
        /// Nullable, like the other decimal? fields, so null means no value was given, which
        /// differs from an amount of 0.
        /// </summary>
        private decimal? _transferExpense;//中转费
        private string _remark;//备注
        private string _hasQianDan;//是否有签单
        private string _lineTypeName;//专直
        private string _retakeMode;//回扣方式
        private string _isTuiHuo;//是否退货
        /// <summary>
        /// Nullable, so a bill with no receiving employee holds null instead of 0.
        /// </summary>
        private long? _employeePKID;//接单人
        /// <summary>
        /// Separate from _detailPKID. BillPKID names the main bill, and PKID/DetailPKID name this
        /// detail line.
        /// </summary>
        private long _billPKID;//主单号
        private string _goodsName;
        private string _pack;
        /// <summary>
        /// PieceNum and Remainder are independent ints, and neither setter looks at the other.
        /// </summary>
        private int _pieceNum;
        private decimal? _heft;
        private decimal? _cubage;
        private decimal? _goodsWorth;
        private decimal? _insurance;
        private decimal? _carriage;
        /// <summary>
        /// Stored as text beside Carriage and PiecePrice; nothing here applies it to any amount.
        /// </summary>
        private string _priceMode;
        private int _remainder;
        /// <summary>
        /// Length, Width and Height are stored apart from Cubage, and no volume is worked out from
        /// them. Setting 2, 1 and 0.5 leaves Cubage at whatever value it already had.
        /// </summary>
        private decimal? _length;
        private decimal? _width;
        private decimal? _height;
        private decimal? _piecePrice;//折扣运费
        /// <summary>
        /// 中转标识
        /// </summary>
        public string TransferStyle
        {
            get { return _transferStyle; }
            set { _transferStyle = value; }
        }
        /// <summary>
        /// 运输方式
        /// </summary>
        public string LineTypeName
        {
            get { return _lineTypeName; }
            set { _lineTypeName = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// 接单人
        /// </summary>
        public long? EmployeePKID
        {
            get { return _employeePKID; }
            set { _employeePKID = value; }
        }
        /// <summary>
        /// 中转费
        /// </summary>
        public decimal? TransferExpense
        {
            get { return _transferExpense; }
            set { _transferExpense = value; }
        }
        /// <summary>
        /// 中转点
        /// </summary>
        public string TransferDot
        {
            get { return _transferDot; }
            set { _transferDot = value; }
        }

        /// <summary>
        /// Reads and writes the same field as DetailPKID, so the two are always equal.
        /// </summary>
        public long PKID
        {
            get { return _detailPKID; }
            set { _detailPKID = value; }
        }

        /// <summary>
        /// 单号
        /// </summary>
        public string BillCode
        {
            get { return _billCode; }
            set { _billCode = value; }
        }
        /// <summary>
        /// 发货客户名
        /// </summary>
        public string ConsignCustomerName
        {
            get { return _consignmentCustomerName; }
            set { _consignmentCustomerName = value; }
        }
        /// <summary>
        /// 发货客户电话
        /// </summary>
        public string ConsignCustomerTel
        {
            get { return _consignmentCustomerTel; }
            set { _consignmentCustomerTel = value; }
        }
        /// <summary>
        /// 发货客户地址
        /// </summary>
        public string ConsignCustomerAddress
        {
            get { return _consignmentCustomerAddress; }
            set { _consignmentCustomerAddress = value; }
        }
        /// <summary>
        /// 收货客户名
        /// </summary>
        public string InceptCustomerName
        {
            get { return _inceptCustomerName; }
            set { _inceptCustomerName = value; }
        }
        /// <summary>
        /// 收货客户电话
        /// </summary>
        public string InceptCustomerTel
        {
            get { return _inceptCustomerTel; }
            set { _inceptCustomerTel = value; }
        }
        /// <summary>
        /// 收货客户地址
        /// </summary>
        public string InceptCustomerAddress
        {
            get { return _inceptCustomerAddress; }
            set { _inceptCustomerAddress = value; }
        }
        /// <summary>
        /// 发货时间
        /// </summary>
        public DateTime ConsignDate
        {
            get { return _consignmentDate; }
            set { _consignmentDate = value; }
        }
        /// <summary>
        /// 提货方式
        /// </summary>
        public string RetakeMode
        {
            get { return _retakeMode; }
            set { _retakeMode = value; }
        }
        /// <summary>
        /// 是否退货
        /// </summary>
        public string IsTuiHuo
        {
            get { return _isTuiHuo; }
            set { _isTuiHuo = value; }
        }
        /// <summary>
        /// 回扣标识
        /// </summary>
        public string HasQianDan
        {
            get { return _hasQianDan; }
            set { _hasQianDan = value; }
        }
        /// <summary>
        /// 到达地
        /// </summary>
        public string InceptCityName
        {
            get { return _inceptCityName; }
            set { _inceptCityName = value; }
        }
        /// <summary>
        /// 出发地
        /// </summary>
        public string ConsignCityName
        {
            get { return _consignmentCityName; }
            set { _consignmentCityName = value; }
        }
        /// <summary>
        /// 主单主健
        /// </summary>
        public long BillPKID
        {
            get { return _billPKID; }
            set { _billPKID = value; }
        }
        /// <summary>
        /// 欠件数
        /// </summary>
        public int Remainder
        {
            get { return _remainder; }
            set { _remainder = value; }
        }

        #region 详单属性
        /// <summary>
        /// Another name for PKID over the same backing field.
        /// </summary>
        public long DetailPKID
        {
            get { return _detailPKID; }
            set { _detailPKID = value; }
        }

        /// <summary>
        /// 货物名称
        /// </summary>
        public string GoodsName
        {
            get { return _goodsName; }
            set { _goodsName = value; }
        }
        /// <summary>
        /// 包装
        /// </summary>
        public string Pack
        {
            get { return _pack; }
            set { _pack = value; }
        }
        /// <summary>
        /// 件数
        /// </summary>
        public int PieceNum
        {
            get { return _pieceNum; }
            set { _pieceNum = value; }
        }
        /// <summary>
        /// 重量
        /// </summary>
        public decimal? Heft
        {
            get { return _heft; }
            set { _heft = value; }
        }
        /// <summary>
        /// 体积
        /// </summary>
        public decimal? Cubage
        {
            get { return _cubage; }
            set { _cubage = value; }
        }
        /// <summary>
        /// 货物价值
        /// </summary>
        public decimal? GoodsWorth
        {
            get { return _goodsWorth; }
            set { _goodsWorth = value; }
        }
        /// <summary>
        /// 保险值
        /// </summary>
        public decimal? Insurance
        {
            // Stored apart from GoodsWorth; no premium is worked out from the goods value.
            get { return _insurance; }
            set { _insurance = value; }
        }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal? Carriage
        {
            // Not worked out from PiecePrice and PieceNum. Setting PiecePrice to 10 and PieceNum
            // to 3 leaves Carriage unchanged.
            get { return _carriage; }
            set { _carriage = value; }
        }
        /// <summary>
        /// 价格方式
        /// </summary>
        public string PriceMode
        {
            get { return _priceMode; }
            set { _priceMode = value; }
        }
        /// <summary>
        /// 规格-长
        /// </summary>
        public decimal? Length
        {
            get { return _length; }
            set { _length = value; }
        }
        /// <summary>
        /// 规格-宽
        /// </summary>
        public decimal? Width
        {
            get { return _width; }
            set { _width = value; }
        }
        /// <summary>
        /// 规格-高
        /// </summary>
        public decimal? Height
        {
            get { return _height; }
            set { _height = value; }
        }
        /// <summary>
        /// 单件运费（折扣运费）
        /// </summary>
        public decimal? PiecePrice
        {
            get { return _piecePrice; }
            set { _piecePrice = value; }
        }
        #endregion
    }
}
