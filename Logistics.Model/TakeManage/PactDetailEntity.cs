/*
 * Detail line linking a ReturnReceiptPKID to a FreightBillDetailPKID, with a PieceNum count, Heft,
 * Cubage, PriceMode, CalculateStandard, GoodsWorth and a long PKID. The two value constructors
 * take int ids and plain decimals and widen them into the long and nullable fields; the
 * parameterless one leaves everything at defaults. Properties are non-virtual accessors with no
 * validation.
 */
namespace Logistics.Model.TakeManage
{
    /// <summary>
    /// PactDetailEntity object for NHibernate mapped table 'TB_PactDetail'.
    /// </summary>
    public class PactDetailEntity
    {
        #region Member Variables

        private long _PKID;
        private long _returnReceiptPKID;
        private long _freightBillDetailPKID;
        private int _pieceNum;
        /// <summary>
        /// Heft, Cubage and GoodsWorth are nullable, yet PieceNum is a plain int. A detail built
        /// through either value constructor has all three amounts set, since those constructors
        /// take non-nullable decimals.
        /// </summary>
        private decimal? _heft;
        private decimal? _cubage;
        private string _priceMode;
        private string _calculateStandard;
        private decimal? _goodsWorth;
        #endregion
        #region Constructors

        public PactDetailEntity() { }
        /// <summary>
        /// Ids arrive as int and widen implicitly to the long fields, so keys above int.MaxValue
        /// (2147483647) can't be passed through this constructor. PKID stays 0.
        /// </summary>
        public PactDetailEntity(int returnReceiptPKID, int freightBillDetailsPKID, int pieceNum, decimal heft, decimal cubage, string priceMode, string calculateStandard, decimal goodsWorth)
        {
            this._returnReceiptPKID = returnReceiptPKID;
            this._freightBillDetailPKID = freightBillDetailsPKID;
            this._pieceNum = pieceNum;
            // Assigning a decimal to a decimal? wraps the value, so Heft reads non-null after this
            // constructor even when 0 was passed.
            this._heft = heft;
            this._cubage = cubage;
            this._priceMode = priceMode;
            this._calculateStandard = calculateStandard;
            this._goodsWorth = goodsWorth;
        }
        /// <summary>
        /// Same as the previous constructor but also sets PKID, from an int parameter that hides
        /// the property of the same name.
        /// </summary>
        public PactDetailEntity(int PKID, int returnReceiptPKID, int freightBillDetailsPKID, int pieceNum, decimal heft, decimal cubage, string priceMode, string calculateStandard, decimal goodsWorth)
        {
            this._PKID = PKID;
            this._returnReceiptPKID = returnReceiptPKID;
            this._freightBillDetailPKID = freightBillDetailsPKID;
            this._pieceNum = pieceNum;
            this._heft = heft;
            this._cubage = cubage;
            this._priceMode = priceMode;
            this._calculateStandard = calculateStandard;
            this._goodsWorth = goodsWorth;
        }
        #endregion

        #region Public Properties


        /// <summary>
        /// 对回单PK
        /// </summary>		
        public long ReturnReceiptPKID
        {
            get { return _returnReceiptPKID; }
            set { _returnReceiptPKID = value; }
        }
        /// <summary>
        /// 运单明细PK
        /// </summary>		
        public long FreightBillDetailPKID
        {
            get { return _freightBillDetailPKID; }
            set { _freightBillDetailPKID = value; }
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
        /// 计价方式
        /// </summary>		
        public string PriceMode
        {
            get { return _priceMode; }
            set { _priceMode = value; }
        }

        /// <summary>
        /// 计算标准
        /// </summary>		
        public string CalculateStandard
        {
            get { return _calculateStandard; }
            set { _calculateStandard = value; }
        }

        /// <summary>
        /// 货物现金价值
        /// </summary>		
        public decimal? GoodsWorth
        {
            get { return _goodsWorth; }
            set { _goodsWorth = value; }
        }

        #region PKID

        /// <summary>
        /// Declared last but serves as the record key. It is a long, matching the fields, while the
        /// constructors accept only int.
        /// </summary>
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }

        #endregion
        #endregion
    }
}
