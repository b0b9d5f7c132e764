/*
 * Describes one salary project record: a long Id, a code, a name, a list order, two formula
 * strings, a calculation type code, a data source type code and a DateState flag. Properties are
 * virtual. Code, DataFromType_CD and Name throw BusinessException on null and keep their old
 * value; the other setters store whatever they are given.
 */
namespace Logistics.Model.BalanceManage
{
    using System;


    /// <summary>
    /// SalaryProject object for NHibernate mapped table 'T_SalaryProject'.
    /// </summary>
    [Serializable]
    public class SalaryProjectEntity
    {
        #region Member Variables

        protected long _Id;
        private System.String _SP_CalcType_CD;
        private System.String _SP_Code;
        private System.String _SP_DataFromType_CD;
        private System.Boolean _SP_DateState;
        /// <summary>
        /// Formula and FormulaTwo are independent strings with no checks, and nothing in this class
        /// evaluates them.
        /// </summary>
        private System.String _SP_Formula;
        private System.String _SP_FormulaTwo;
        private System.String _SP_Name;
        /// <summary>
        /// Defaults to 0, so instances whose ListOrder was never set tie at 0 under any ordering
        /// that uses it.
        /// </summary>
        private System.Int32 _SP_ListOrder;

        #endregion

        public virtual System.Int32 ListOrder
        {
            get { return _SP_ListOrder; }
            set { _SP_ListOrder = value; }
        }

        #region Constructors

        /// <summary>
        /// Leaves Code, Name and DataFromType_CD null even though their setters refuse null, so a
        /// new instance holds values those setters would reject.
        /// </summary>
        public SalaryProjectEntity() { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Id.
        /// </summary>
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }



        /// <summary>
        /// SP_CalcType_CD.
        /// </summary>
        public virtual System.String CalcType_CD
        {
            get { return _SP_CalcType_CD; }
            set
            {
                if (value == null)
                {
                }
                _SP_CalcType_CD = value;
            }
        }

        /// <summary>
        /// SP_Code.
        /// </summary>
        public virtual System.String Code
        {
            get { return _SP_Code; }
            set
            {
                // Only null is refused; an empty code is stored as it is.
                if (value == null)
                    throw new BusinessException("SP_CodeRequired", "SP_Code must not be null.");

                _SP_Code = value;
            }
        }

        /// <summary>
        /// SP_DataFromType_CD.
        /// </summary>
        public virtual System.String DataFromType_CD
        {
            get { return _SP_DataFromType_CD; }
            set
            {
                if (value == null)
                    throw new BusinessException("SP_DataFromType_CDRequired", "SP_DataFromType_CD must not be null.");

                _SP_DataFromType_CD = value;
            }
        }

        /// <summary>
        /// SP_DateState.
        /// </summary>
        public virtual System.Boolean DateState
        {
            get { return _SP_DateState; }
            set { _SP_DateState = value; }
        }

        /// <summary>
        /// SP_Formula.
        /// </summary>
        public virtual System.String Formula
        {
            get { return _SP_Formula; }
            set { _SP_Formula = value; }
        }

        /// <summary>
        /// SP_FormulaTwo.
        /// </summary>
        public virtual System.String FormulaTwo
        {
            get { return _SP_FormulaTwo; }
            set { _SP_FormulaTwo = value; }
        }

        /// <summary>
        /// SP_Name.
        /// </summary>
        public virtual System.String Name
        {
            get { return _SP_Name; }
            set
            {
                if (value == null)
                    throw new BusinessException("SP_NameRequired", "SP_Name must not be null.");

                _SP_Name = value;
            }
        }



        #endregion
    }
}
