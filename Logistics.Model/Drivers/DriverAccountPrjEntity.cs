/*
 * Describes one driver account project: an int PKID, a name, a DataState flag, a memo and two int
 * settings, DriverSalaryReport_Lr and MinusSalary, all set without checks.
 */
namespace Logistics.Model.Drivers
{
    public class DriverAccountPrjEntity
    {
        private int _PKID;
        public int PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private bool _dataState;
        public bool DataState
        {
            get { return _dataState; }
            set { _dataState = value; }
        }
        private int _driverSalaryReport_Lr;
        public int DriverSalaryReport_Lr
        {
            get { return _driverSalaryReport_Lr; }
            set { _driverSalaryReport_Lr = value; }
        }
        /// <summary>
        /// MinusSalary is an int here, while PersonJieKuanEntity stores a property of the same name
        /// as a bool, so the two cannot be assigned to each other directly.
        /// </summary>
        private int _minusSalary;
        public int MinusSalary
        {
            get { return _minusSalary; }
            set { _minusSalary = value; }
        }
        private string _memo;
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }
    }
}
