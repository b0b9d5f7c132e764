/*
 * Holds one freight rate record for a customer: start and destination, a distance, a time limit
 * and an undertaking corporation, keyed by an int PKID. One constructor fills every field except
 * PKID and the other fills PKID too. The properties write straight through with no validation.
 */
namespace Logistics.Model.InfoManage
{
    public class RateFreightEntity
    {
        #region 构造函数
        public RateFreightEntity()
        {
        }

        /// <summary>
        /// Leaves PKID at 0; use the seven-argument overload when the key is already known.
        /// </summary>
        public RateFreightEntity(int customerPKID, string start, string destination, decimal distance, decimal timeLimit, string undertakeCorporation)
        {
            this._customerPKID = customerPKID;
            this._start = start;
            this._destination = destination;
            // Distance and time limit are decimals copied as given, so zero or negative values are
            // accepted.
            this._distance = distance;
            this._timeLimit = timeLimit;
            this._undertakeCorporation = undertakeCorporation;
        }
        /// <summary>
        /// The arguments follow the order of the six-argument overload with PKID put first, so you
        /// can switch between the two overloads by adding or dropping the first argument.
        /// </summary>
        public RateFreightEntity(int PKID, int customerPKID, string start, string destination, decimal distance, decimal timeLimit, string undertakeCorporation)
        {
            this._PKID = PKID;
            this._customerPKID = customerPKID;
            this._start = start;
            this._destination = destination;
            this._distance = distance;
            this._timeLimit = timeLimit;
            this._undertakeCorporation = undertakeCorporation;
        }

        #endregion

        #region 属性 字段

        public int PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        	private int _PKID;
        public int CustomerPKID
        {
            get { return _customerPKID; }
            set { _customerPKID = value; }
        }
        	private int _customerPKID;
        public string Start
        {
            get { return _start; }
            set { _start = value; }
        }
        	private string _start;
        public string Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }
        	private string _destination;
        public decimal Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }
        	private decimal _distance;
        public decimal TimeLimit
        {
            get { return _timeLimit; }
            set { _timeLimit = value; }
        }
        	private decimal _timeLimit;
        public string UndertakeCorporation
        {
            get { return _undertakeCorporation; }
            set { _undertakeCorporation = value; }
        }
        	private string _undertakeCorporation;

        #endregion
    }
}
