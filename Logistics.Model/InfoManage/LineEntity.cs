/*
 * Describes one route: a start, a terminus, a distance and a time limit, plus an int PKID. The
 * three constructors build an empty object, a new route without PKID (which stays 0), or a route
 * with PKID. Properties then read and write the fields without checks.
 */
namespace Logistics.Model.InfoManage
{
	/// <summary>
	/// 线路(Line)实体类。
	/// </summary>
	public class LineEntity
	{
		#region Private Members
		
		private int _PKID;
		private string _sectionStart;
		private string _terminus;
		/// <summary>
		/// A decimal with no stored unit and no sign check, so a distance of 0 or a negative
		/// distance is kept as given. The same holds for _timeLimit.
		/// </summary>
		private decimal _distance;
		private decimal _timeLimit;
		
		#endregion

		#region Public Properties
		#endregion
		
		#region Constructors

		public LineEntity()
		{ 
		}
		
		/// <summary>
		/// sectionStart and terminus are both strings, so passing them in reverse still compiles
		/// and stores the route backwards.
		/// </summary>
		public LineEntity(string sectionStart, string terminus, decimal distance, decimal timeLimit)
		{
			_sectionStart = sectionStart;
			_terminus = terminus;
			_distance = distance;
			_timeLimit = timeLimit;
		}
		
		public LineEntity(int PKID, string sectionStart, string terminus, decimal distance, decimal timeLimit)
		{
			_PKID = PKID;
			_sectionStart = sectionStart;
			_terminus = terminus;
			_distance = distance;
			_timeLimit = timeLimit;
		}
		
		#endregion

        public int PKID
        {
            get
            {
                return this._PKID;
            }
            set
            {
                this._PKID = value;
            }
        }

        public string SectionStart
        {
            get
            {
                return this._sectionStart;
            }
            set
            {
                this._sectionStart = value;
            }
        }

        public string Terminus
        {
            get
            {
                return this._terminus;
            }
            set
            {
                this._terminus = value;
            }
        }

        public decimal Distance
        {
            get
            {
                return this._distance;
            }
            set
            {
                this._distance = value;
            }
        }

        public decimal TimeLimit
        {
            get
            {
                return this._timeLimit;
            }
            set
            {
                this._timeLimit = value;
            }
        }
    }
}
