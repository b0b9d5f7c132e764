/*
 * Value object holding fee totals: Carriage, Insurance, HuiKou, LuoDiFeeCash, LuoDiFeeMonth,
 * ZhuangCheFee, TruckFixTotalIn, TransferFee, PreMoney and PeiHuo, plus load totals for heft,
 * cubage and pieces. Every member is a plain get/set pair; the class computes nothing, so each
 * value is whatever was assigned.
 */
namespace Logistics.Model.TakeManage
{
    public class PactFreightFeeSummaryVO
    {
        /// <summary>
        /// Amounts are non-nullable decimals, so a fee never assigned reads as 0. Filling one from
        /// a decimal? needs ??, .Value or a cast, and the last two throw InvalidOperationException
        /// when the source is null.
        /// </summary>
        private decimal _Carriage;

        public decimal Carriage
        {
            get { return _Carriage; }
            set { _Carriage = value; }
        }
        private decimal _Insurance;

        public decimal Insurance
        {
            get { return _Insurance; }
            set { _Insurance = value; }
        }
        private decimal _HuiKou;

        public decimal HuiKou
        {
            get { return _HuiKou; }
            set { _HuiKou = value; }
        }
        /// <summary>
        /// LuoDiFeeCash and LuoDiFeeMonth are kept as two separate totals; no combined figure
        /// exists here.
        /// </summary>
        private decimal _LuoDiFeeCash;

        public decimal LuoDiFeeCash
        {
            get { return _LuoDiFeeCash; }
            set { _LuoDiFeeCash = value; }
        }
        private decimal _LuoDiFeeMonth;

        public decimal LuoDiFeeMonth
        {
            get { return _LuoDiFeeMonth; }
            set { _LuoDiFeeMonth = value; }
        }
        private decimal _ZhuangCheFee;

        public decimal ZhuangCheFee
        {
            get { return _ZhuangCheFee; }
            set { _ZhuangCheFee = value; }
        }
        private decimal _TruckFixTotalIn;

        public decimal TruckFixTotalIn
        {
            get { return _TruckFixTotalIn; }
            set { _TruckFixTotalIn = value; }
        }
        private decimal _TransferFee;

        public decimal TransferFee
        {
            get { return _TransferFee; }
            set { _TransferFee = value; }
        }
        private decimal _PreMoney;

        public decimal PreMoney
        {
            get { return _PreMoney; }
            set { _PreMoney = value; }
        }
        private decimal _PeiHuo;

        public decimal PeiHuo
        {
            get { return _PeiHuo; }
            set { _PeiHuo = value; }
        }

        private decimal _totalHeftLoad;

        public decimal TotalHeftLoad
        {
            get { return _totalHeftLoad; }
            set { _totalHeftLoad = value; }
        }
        private decimal _totalCubageLoad;

        public decimal TotalCubageLoad
        {
            get { return _totalCubageLoad; }
            set { _totalCubageLoad = value; }
        }
        /// <summary>
        /// Piece total is an int while the heft and cubage totals are decimals, so piece counts
        /// carry no fraction.
        /// </summary>
        private int _totalPieceLoad;

        public int TotalPieceLoad
        {
            get { return _totalPieceLoad; }
            set { _totalPieceLoad = value; }
        }
    }
}
