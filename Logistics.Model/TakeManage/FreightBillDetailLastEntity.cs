/*
 * Holds one goods line of a freight bill: name, packing, piece count, weight, volume, value,
 * insurance, freight charge, pricing mode, insurance rate, remainder, size and per-piece price.
 * BillPKID ties the line to its bill. Only the parameterless constructor exists, so everything is
 * filled through setters, and no setter checks its value.
 */
namespace Logistics.Model.TakeManage
{
    /// <summary>
    /// FreightBillDetailLastEntity实体
    /// 日期：2009-11-16
    /// </summary>
    public class FreightBillDetailLastEntity
    {
        #region 属性
        private long _PKID;

        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        private long _billPKID;

        public long BillPKID
        {
            get { return _billPKID; }
            set { _billPKID = value; }
        }
        private string _goodsName;

        public string GoodsName
        {
            get { return _goodsName; }
            set { _goodsName = value; }
        }
        private string _pack;

        public string Pack
        {
            get { return _pack; }
            set { _pack = value; }
        }
        /// <summary>
        /// PieceNum and Remainder are plain ints and read 0 when unset, while most money and size
        /// fields are nullable.
        /// </summary>
        private int _pieceNum;

        public int PieceNum
        {
            get { return _pieceNum; }
            set { _pieceNum = value; }
        }
        /// <summary>
        /// Nullable decimals use null for a value that was not given. A total built with + becomes
        /// null if any line lacks the value; for example, 2.5 + null is null.
        /// </summary>
        private decimal? _heft;

        public decimal? Heft
        {
            get { return _heft; }
            set { _heft = value; }
        }
        private decimal? _cubage;

        public decimal? Cubage
        {
            get { return _cubage; }
            set { _cubage = value; }
        }
        private decimal? _goodsWorth;

        public decimal? GoodsWorth
        {
            get { return _goodsWorth; }
            set { _goodsWorth = value; }
        }
        private decimal? _insurance;

        public decimal? Insurance
        {
            get { return _insurance; }
            set { _insurance = value; }
        }
        private decimal? _carriage;

        public decimal? Carriage
        {
            get { return _carriage; }
            set { _carriage = value; }
        }
        /// <summary>
        /// PriceMode is free text, and this class does not use it to choose between weight, volume
        /// or piece pricing.
        /// </summary>
        private string _priceMode;

        public string PriceMode
        {
            get { return _priceMode; }
            set { _priceMode = value; }
        }
        /// <summary>
        /// InsuranceRate is a string while Insurance is a decimal, so working one out from the
        /// other needs parsing first.
        /// </summary>
        private string _insuranceRate;

        public string InsuranceRate
        {
            get { return _insuranceRate; }
            set { _insuranceRate = value; }
        }
        private int _remainder;

        public int Remainder
        {
            get { return _remainder; }
            set { _remainder = value; }
        }
        /// <summary>
        /// Length, width and height are stored apart from Cubage, and nothing keeps them in step:
        /// setting 2 x 1 x 1 does not set Cubage to 2.
        /// </summary>
        private decimal? _length;

        public decimal? Length
        {
            get { return _length; }
            set { _length = value; }
        }

        private decimal? _width;

        public decimal? Width
        {
            get { return _width; }
            set { _width = value; }
        }

        private decimal? _height;

        public decimal? Height
        {
            get { return _height; }
            set { _height = value; }
        }

        private decimal? _piecePrice;

        public decimal? PiecePrice
        {
            get { return _piecePrice; }
            set { _piecePrice = value; }
        }
        #endregion


        public FreightBillDetailLastEntity()
        { }
    }
}
