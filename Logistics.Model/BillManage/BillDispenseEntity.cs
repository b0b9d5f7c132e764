/*
 * Records the hand-out of a run of bills of one type: the first and last numbers of the run, who
 * drew them, the receiving point, when they were drawn and who dispensed them. The two filled
 * constructors differ only in whether they set PKID. Every property is a plain get/set with no
 * checks.
 */
using System;

namespace Logistics.Model.BillManage
{
    /// <summary>
    /// BillDispenseEntity实体
    /// 日期：2010-03-26
    /// </summary>
    public class BillDispenseEntity
    {
        #region 构造
        public BillDispenseEntity()
        { }
        /// <summary>
        /// PKID keeps its default 0 with this constructor.
        /// </summary>
        public BillDispenseEntity(string billType, string beginNumber, string endNumber, string drawMan, string inceptDot, DateTime drawTime, string dispenseMan)
        {
            _billType = billType;
            _beginNumber = beginNumber;
            _endNumber = endNumber;
            _drawMan = drawMan;
            _inceptDot = inceptDot;
            _drawTime = drawTime;
            _dispenseMan = dispenseMan;
        }
        /// <summary>
        /// Makes the same assignments as the seven-argument constructor, and also sets PKID.
        /// </summary>
        public BillDispenseEntity(int PKID, string billType, string beginNumber, string endNumber, string drawMan, string inceptDot, DateTime drawTime, string dispenseMan)
        {
            _PKID = PKID;
            _billType = billType;
            _beginNumber = beginNumber;
            _endNumber = endNumber;
            _drawMan = drawMan;
            _inceptDot = inceptDot;
            _drawTime = drawTime;
            _dispenseMan = dispenseMan;
        }
        #endregion

        #region 属性
        private int _PKID;
        private string _billType;
        /// <summary>
        /// The begin and end numbers are strings, so any range arithmetic or ordering has to parse
        /// them first; compared as text, "100" sorts before "99".
        /// </summary>
        private string _beginNumber;
        private string _endNumber;
        private string _drawMan;
        private string _inceptDot;
        /// <summary>
        /// DrawTime is a DateTime struct, so it reads as DateTime.MinValue if the parameterless
        /// constructor is used and the time is never set.
        /// </summary>
        private DateTime _drawTime;
        private string _dispenseMan;
        public int PKID
        {
            get { return _PKID; }
            set { this._PKID = value; }
        }
        public string BillType
        {
            get { return _billType; }
            set { this._billType = value; }
        }
        public string BeginNumber
        {
            get { return _beginNumber; }
            set { this._beginNumber = value; }
        }
        public string EndNumber
        {
            get { return _endNumber; }
            set { this._endNumber = value; }
        }
        public string DrawMan
        {
            get { return _drawMan; }
            set { this._drawMan = value; }
        }
        public string InceptDot
        {
            get { return _inceptDot; }
            set { this._inceptDot = value; }
        }
        public DateTime DrawTime
        {
            get { return _drawTime; }
            set { this._drawTime = value; }
        }
        public string DispenseMan
        {
            get { return _dispenseMan; }
            set { this._dispenseMan = value; }
        }

        #endregion
    }

}
