/*
 * Holds one line of a driver account: a fee project id, an amount, the main account record it
 * belongs to and a remark, plus two int flags. No setter checks its input, and none of the numbers
 * are nullable, so values that were never set read as 0.
 */
namespace Logistics.Model.Drivers
{
    /// <summary>
    /// DriverAccountDetail对象
    /// 日期：2007-12-03 11:41:48
    /// </summary>
    public class DriverAccountDetailEntity
    {
        protected long _Id;
        /// <summary>
        /// ID
        /// </summary>
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private long _DAD_FeeProjectId;
        /// <summary>
        /// 收费项目
        /// </summary>
        public virtual long FeeProjectId
        {
            get { return _DAD_FeeProjectId; }
            set { _DAD_FeeProjectId = value; }
        }
        /// <summary>
        /// This is an int flag, not a bool, and nothing here limits it to 0 or 1.
        /// </summary>
        private int _DAD_DriverSalaryReport_Lr;
        /// <summary>
        /// 是否在司机工资单显示
        /// </summary>
        public virtual int DriverSalaryReport_Lr
        {
            get { return _DAD_DriverSalaryReport_Lr; }
            set { _DAD_DriverSalaryReport_Lr = value; }
        }

        private decimal _DAD_Jine;
        /// <summary>
        /// 金额
        /// </summary>
        public virtual decimal Jine
        {
            get { return _DAD_Jine; }
            set { _DAD_Jine = value; }
        }
        /// <summary>
        /// This is also an int flag. The entity only stores it and does not apply any deduction
        /// itself.
        /// </summary>
        private int _DAD_MinusSalary;
        /// <summary>
        /// 是否扣除司机工资
        /// </summary>
        public virtual int MinusSalary
        {
            get { return _DAD_MinusSalary; }
            set { _DAD_MinusSalary = value; }
        }


        /// <summary>
        /// Key of the main account row; it is 0 until set.
        /// </summary>
        private long _DAD_MainPKID;
        /// <summary>
        /// 对应司机账户主表
        /// </summary>
        public virtual long MainPKID
        {
            get { return _DAD_MainPKID; }
            set { _DAD_MainPKID = value; }
        }
        private string _DAD_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public virtual string Remark
        {
            get { return _DAD_Remark; }
            set { _DAD_Remark = value; }
        }
    }
}
