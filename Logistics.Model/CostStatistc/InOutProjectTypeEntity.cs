/*
 * Holds a named project type with an InOut_lr flag, a DataState and a Remark. Equality and hashing
 * use Id alone.
 */
using System;

namespace Logistics.Model.CostStatistc
{
    [Serializable]
    public class InOutProjectTypeEntity
    {
        #region Fields
        protected long _Id = 0;
        /// <summary>
        /// No setter in this class checks for null. The NOT NULL notes describe the columns only.
        /// </summary>
        string _FP_DataState;// [DataState] is NOT NULL,
        /// <summary>
        /// Starts false, so a new instance reads false until InOut_lr is set.
        /// </summary>
        bool _FP_InOut_lr = false;// [InOut_lr] is NOT NULL,
        string _FP_Name;// [Name] is NOT NULL,
        string _FP_Remark;// [Remark] is NULL,



        #endregion
        #region Public Methods
        public virtual string Remark
        {
            get { return _FP_Remark; }
            set { _FP_Remark = value; }
        }
        public virtual string DataState
        {
            get { return _FP_DataState; }
            set { _FP_DataState = value; }
        }
        public virtual bool InOut_lr
        {
            get { return _FP_InOut_lr; }
            set { _FP_InOut_lr = value; }
        }
        public virtual string Name
        {
            get { return _FP_Name; }
            set { _FP_Name = value; }
        }
        #endregion
        #region Public Properties
        public virtual long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        #endregion

        #region Rewrite the methods of the class: Object

        /// <summary>
        /// Equal when the Id values match. Two unsaved instances with Id 0 count as equal.
        /// </summary>
        protected bool Equals(InOutProjectTypeEntity entity)
        {
            if (entity == null) return false;
            if (!object.Equals(_Id, entity._Id)) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;

            return Equals(obj as InOutProjectTypeEntity);
        }

        public override int GetHashCode()
        {
            int result = 0;
            // The result equals Id.GetHashCode(), so Id must not change while the object is a hash
            // key.
            result = 29 * result + _Id.GetHashCode();
            return result;
        }

        #endregion

    }


}
