/*
 * Holds one row of a bill list as four strings and an integer key. The values are filled through
 * either of two constructors or through the properties, and nothing is validated or converted.
 */
namespace Logistics.Model.BillManage
{
    public class BillListEntity
    {
        #region 构造函数

        /// <summary>
        /// Leaves PKID at 0 and all four strings null.
        /// </summary>
        public BillListEntity()
		{
		}
		/// <summary>
		/// Leaves PKID at 0; use the five-argument overload when the key is already known.
		/// </summary>
		public BillListEntity(string billType,string billNumber,string billState,string fillDate)
		{
            _billType = billType;
            _billNumber = billNumber;
            _billState = billState;
            _fillDate = fillDate;
        }
        public BillListEntity(int PKID, string billType, string billNumber, string billState, string fillDate)
		{
            _PKID = PKID;
            _billType = billType;
            _billNumber = billNumber;
            _billState = billState;
            _fillDate = fillDate;
        }

		#endregion

        #region 字段
        private int _PKID;
        private string _billType;
        private string _billNumber;
        private string _billState;
        /// <summary>
        /// The fill date is kept as a string, so its format is whatever the caller supplied.
        /// Ordering two values therefore compares text, not points in time.
        /// </summary>
        private string _fillDate;
        #endregion

        #region 属性
        public int PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        
        public string BillType
        {
            get { return _billType; }
            set { _billType = value; }
        }
        public string BillNumber
        {
            get { return _billNumber; }
            set { _billNumber = value; }
        }
        public string BillState
        {
            get { return _billState; }
            set { _billState = value; }
        }
        public string FillDate
        {
            get { return _fillDate; }
            set { _fillDate = value; }
        }
        #endregion
    }
}
