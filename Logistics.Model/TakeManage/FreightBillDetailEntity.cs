/*
 * Holds one goods line: its own key, a BillPKID key, goods name and packing, piece count, weight,
 * volume, size, value, insurance, carriage and piece price. All members are plain properties, and
 * none computes one value from another. Totals such as Carriage or Cubage therefore hold whatever
 * is set; they are not derived from Length, Width, Height, PieceNum or PiecePrice.
 */
namespace Logistics.Model.TakeManage
{
    public class FreightBillDetailEntity
    {
        #region 构造函数

        public FreightBillDetailEntity()
        { }		
        #endregion

        #region 字段
        private long _PKID;
        /// <summary>
        /// A plain long that nothing in this class checks or resolves; it reads as 0 until set.
        /// </summary>
        private long _billPKID;
        private string _goodsName;
        private string _pack;
        /// <summary>
        /// PieceNum and Remainder are non-nullable ints that read as 0 when unset. Every
        /// measurement and amount is a nullable decimal that reads as null. So a zero can be told
        /// apart from a missing value only for the decimals.
        /// </summary>
        private int _pieceNum;
        private decimal? _heft;
        private decimal? _cubage;
        private decimal? _goodsWorth;
        private decimal? _insurance;
        private decimal? _carriage;
        private string _priceMode;
        /// <summary>
        /// Held as a string, unlike the decimal amounts, so any rate must be parsed before it can
        /// be used in arithmetic.
        /// </summary>
        private string _insuranceRate;
        private int _remainder;

        private decimal? _length;
        private decimal? _width;
        private decimal? _height;
        #endregion

        #region 属性
        public int Remainder
        {
            get { return _remainder; }
            set { _remainder = value; }
        }
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        public long BillPKID
        {
            get { return _billPKID; }
            set { _billPKID = value; }
        }
        public string GoodsName
        {
            get { return _goodsName; }
            set { _goodsName = value; }
        }
        public string Pack
        {
            get { return _pack; }
            set { _pack = value; }
        }
        public int PieceNum
        {
            get { return _pieceNum; }
            set { _pieceNum = value; }
        }
        public decimal? Heft
        {
            get { return _heft; }
            set { _heft = value; }
        }

        public decimal? Cubage
        {
            get { return _cubage; }
            set { _cubage = value; }
        }
        public decimal? GoodsWorth
        {
            get { return _goodsWorth; }
            set { _goodsWorth = value; }
        }
        public decimal? Insurance
        {
            get { return _insurance; }
            set { _insurance = value; }
        }
        public decimal? Carriage
        {
            get { return _carriage; }
            set { _carriage = value; }
        }
        public string PriceMode
        {
            get { return _priceMode; }
            set { _priceMode = value; }
        }
        public string InsuranceRate
        {
            get { return _insuranceRate; }
            set { _insuranceRate = value; }
        }
        public decimal? Length
        {
            get { return _length; }
            set { _length = value; }
        }
        public decimal? Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public decimal? Height
        {
            get { return _height; }
            set { _height = value; }
        }
        /// <summary>
        /// Declared beside its property rather than with the other fields, but it behaves like them
        /// and starts as null.
        /// </summary>
        private decimal? _piecePrice;
        public decimal? PiecePrice
        {
            get { return _piecePrice; }
            set { _piecePrice = value; }
        }
        #endregion
    }
}
