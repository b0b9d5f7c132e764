/*
 * Holds one detail row under a primary record, linked by PrimaryPKID, with an account mode string,
 * Min and Max bounds and a Price, all unchecked.
 */
namespace Logistics.Model.InfoManage
{
    public class RateFreightDetailsEntity
    {
        private int _PKID;
        public int PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        private int _PrimaryPKID;
        public int PrimaryPKID
        {
            get { return _PrimaryPKID; }
            set { _PrimaryPKID = value; }
        }
        private string _accountMode;
        public string AccountMode
        {
            get { return _accountMode; }
            set { _accountMode = value; }
        }
        /// <summary>
        /// Nothing keeps Min at or below Max: a row with Min 10 and Max 5 is stored as given.
        /// </summary>
        private decimal _max;
        public decimal Max
        {
            get { return _max; }
            set { _max = value; }
        }
        private decimal _min;
        public decimal Min
        {
            get { return _min; }
            set { _min = value; }
        }
        private decimal _price;
        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }
    }
}
