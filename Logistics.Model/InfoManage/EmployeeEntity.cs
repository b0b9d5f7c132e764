/*
 * Holds one employee: the keys PKID, CityID, DepartmentID and PostID, personal and contact
 * details, and driver fields. Apart from the Object overrides, every member is a plain get/set
 * pair, and no setter checks or reformats its value. Two instances are equal exactly when their
 * PKID values match, and the hash uses PKID alone.
 */
using System;

namespace Logistics.Model.InfoManage
{
    public class EmployeeEntity
    {
        private long     _PKID;
        private string   _personCode;
        private string   _name;
        /// <summary>
        /// Backs DepartmentID and holds a long id, not a department name.
        /// </summary>
        private long _department;
        private long     _PostID;
        private long     _CityID;
        private string   _sex;
        /// <summary>
        /// Nullable, like _comeInDate, so an unknown date stays null instead of DateTime.MinValue.
        /// </summary>
        private DateTime? _birthday;
        private string _tel;
        private string _familyTel;
        private string _familyAddress;
        private string _email;
        private string _marriage;
        private DateTime? _comeInDate;
        private string _iDNumber;
        private string _national;
        private string _jiGuan;
        private string _school;
        private string _profession;
        /// <summary>
        /// A string rather than a bool, so its values are whatever callers store.
        /// </summary>
        private string _isWorking;
        private string _driverCard;
        /// <summary>
        /// Starts false until OutDriver_Lr is set.
        /// </summary>
        private bool _outDriver_Lr;
        private string _mobile;
        private string _xiaoLingTong;
        public string XiaoLingTong
        {
            get { return _xiaoLingTong; }
            set { _xiaoLingTong = value; }
        }
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }

        }
        public string DriverCard
        {
            get { return _driverCard; }
            set { _driverCard = value; }

        }
        public bool OutDriver_Lr
        {
            get { return _outDriver_Lr; }
            set { _outDriver_Lr = value; }

        }
        public string IsWorking
        {
            get { return _isWorking; }
            set { _isWorking = value; }

        }
        public string Tel
        {
            get { return _tel; }
            set { _tel = value; }

        }
        public string FamilyTel
        {
            get { return _familyTel; }
            set { _familyTel = value; }

        }
        public string FamilyAddress
        {
            get { return _familyAddress; }
            set { _familyAddress = value; }

        }
        public string Email
        {
            get { return _email; }
            set { _email = value; }

        }
        public string Marriage
        {
            get { return _marriage; }
            set { _marriage = value; }

        }
        public DateTime? ComeInDate
        {
            get { return _comeInDate; }
            set { _comeInDate = value; }

        }
        public string IDNumber
        {
            get { return _iDNumber; }
            set { _iDNumber = value; }

        }
        public string National
        {
            get { return _national; }
            set { _national = value; }

        }
        public string JiGuan
        {
            get { return _jiGuan; }
            set { _jiGuan = value; }

        }
        public string School
        {
            get { return _school; }
            set { _school = value; }

        }
        public string Profession
        {
            get { return _profession; }
            set { _profession = value; }

        }
        #region Constructors
        /// <summary>
        /// Leaves every key at 0, every string null and both dates null.
        /// </summary>
        public EmployeeEntity()
        {
        }
        #endregion
        #region Properties
        public long PKID
        {
            get { return _PKID; }
            set { _PKID = value; }
        }
        public long CityID
        {
            get { return _CityID; }
            set { _CityID = value; }
        }
        public string PersonCode
        {
            get { return _personCode; }
            set { _personCode = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public long DepartmentID
        {
            get { return _department; }
            set { _department = value; }
        }
        public long PostID
        {
            get { return _PostID; }
            set { _PostID = value; }
        }
        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        public DateTime? BirthDay
        {
            get { return _birthday; }
            set { _birthday = value; }
        }
        #endregion


        #region Rewrite the methods of the class: Object

        /// <summary>
        /// Only PKID counts. For example, two objects with PKID 12 and different names are equal.
        /// </summary>
        protected bool Equals(EmployeeEntity entity)
        {
            if (entity == null) return false;
            if (!object.Equals(_PKID, entity._PKID)) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            // Returns true at once for the same reference. Otherwise the as-cast turns null or
            // another type into null, which gives false.
            if (object.ReferenceEquals(this, obj)) return true;

            return Equals(obj as EmployeeEntity);
        }

        public override int GetHashCode()
        {
            int result = 0;
            // The result equals PKID.GetHashCode(). PKID must not change while the object is a
            // hash set member or a dictionary key.
            result = 29 * result + _PKID.GetHashCode();
            return result;
        }

        #endregion
    }
}
