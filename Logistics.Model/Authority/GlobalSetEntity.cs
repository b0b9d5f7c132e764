/*
 * Carries one record of global settings as virtual properties over private fields, and most of
 * these simply store integers and strings. Two getters do more. PactStyle returns its stored text
 * in upper case. OnlineUserCountInt turns the stored OnlineUserCount string into a number through
 * EncryptionHelper and falls back to 5 when that fails. Identity rests on Id alone: Equals(object)
 * hands off to the protected Equals overload, and GetHashCode derives only from _Id, so the two
 * always agree.
 */
using System;
using Logistics.Utility;

namespace Logistics.Model.Authority
{

    #region GlobalSetEntity

    [Serializable]
    public class GlobalSetEntity
    {
        #region Model
        /// <summary>
        /// The only field that equality and hashing look at; it is protected, so subclasses can
        /// read it as well.
        /// </summary>
        protected int _Id;
        private int _LDFeeByDriver;
        private string _DriverSalaryFomula;
        private string _DriverSalaryFomulaBehind;
        private int _NewPageAfterGroup;
        private int _FBCodeGenStyle;
        private int _FBCodeGenStyleWhenAppend;
        private int _PrintFBCodeWhenAppend;
        private int _SupportAgent;
        private int _PageWidth;
        private int _PageHeight;
        private int _MarginTop;
        private int _MarginLeft;
        private int _MarginBottom;
        private int _MarginRight;
        private int _SendMsgConsignCustomer_Lr;
        private int _SendMsgInceptCustomer_Lr;
        private int _PrintPactCover_Lr;
        /// <summary>
        /// Kept as stored text; OnlineUserCountInt is the only member here that reads it as a
        /// number.
        /// </summary>
        private string _OnlineUserCount;
        private string _PactStyle;
        private string _PactCoverCompanyInfo;
        private int _ShowPactGroupFooter1;
        public virtual int ShowPactGroupFooter1
        {
            get { return _ShowPactGroupFooter1; }
            set { _ShowPactGroupFooter1 = value; }
        }
		/// <summary>
		/// PactCoverCompanyInfo
		/// </summary>		
		public virtual  string PactCoverCompanyInfo
		{
			get{ return _PactCoverCompanyInfo; }
			set{ _PactCoverCompanyInfo=value;}
		}
		/// <summary>
		/// PactStyle
		/// </summary>		
		public virtual  string PactStyle
		{
			// Null reads as an empty string, and anything else comes back upper-cased by the
			// current culture's rules, so a stored "abc" reads as "ABC". The setter keeps the raw
			// value, so the field itself may still be mixed case or null.
			get{ return (_PactStyle??"").ToUpper(); }
			set{ _PactStyle=value;}
		}
        /// <summary>
        /// Read-only, since there is no setter; the value changes only when OnlineUserCount is
        /// assigned.
        /// </summary>
        public virtual int OnlineUserCountInt
        {
            get
            {
                try
                {
                    // Builds a fresh helper on every read, so nothing is cached and each access
                    // repeats the decryption. Both the input string and the key must be set before
                    // DecryptDES runs.
                    Logistics.Utility.EncryptionHelper ncryptHelper = new EncryptionHelper();
                    ncryptHelper.DecryptString = _OnlineUserCount;
                    ncryptHelper.EncryptDecryptKey = "CHANGEME";
                    // If Convert.ToInt32 cannot turn the decrypted result into an Int32, it
                    // throws, and control falls through to the catch.
                    return System.Convert.ToInt32(ncryptHelper.DecryptDES());
                }
                catch
                {
                    // Any exception from decrypting or converting is swallowed and yields 5.
                    // Callers therefore cannot tell a stored value of 5 from a failed read.
                    return 5;
                }
            }
        }
		/// <summary>
		/// OnlineUserCount
		/// </summary>		
		public virtual  string OnlineUserCount
		{
			get{ return _OnlineUserCount; }
			set{ _OnlineUserCount=value;}
		}
		/// <summary>
		/// PrintPactCover_Lr
		/// </summary>		
		public virtual  int PrintPactCover_Lr
		{
			get{ return _PrintPactCover_Lr; }
			set{ _PrintPactCover_Lr=value;}
		}
		/// <summary>
		/// SendMsgConsignCustomer_Lr
		/// </summary>		
		public virtual  int SendMsgConsignCustomer_Lr
		{
			get{ return _SendMsgConsignCustomer_Lr; }
			set{ _SendMsgConsignCustomer_Lr=value;}
		}
		/// <summary>
		/// SendMsgInceptCustomer_Lr
		/// </summary>		
		public virtual  int SendMsgInceptCustomer_Lr
		{
			get{ return _SendMsgInceptCustomer_Lr; }
			set{ _SendMsgInceptCustomer_Lr=value;}
		}
		/// <summary>
		/// MarginTop
		/// </summary>		
		public virtual  int MarginTop
		{
			get{ return _MarginTop; }
			set{ _MarginTop=value;}
		}
		/// <summary>
		/// MarginLeft
		/// </summary>		
		public virtual  int MarginLeft
		{
			get{ return _MarginLeft; }
			set{ _MarginLeft=value;}
		}
		/// <summary>
		/// MarginBottom
		/// </summary>		
		public virtual  int MarginBottom
		{
			get{ return _MarginBottom; }
			set{ _MarginBottom=value;}
		}
		/// <summary>
		/// MarginRight
		/// </summary>		
		public virtual  int MarginRight
		{
			get{ return _MarginRight; }
			set{ _MarginRight=value;}
		}
		/// <summary>
		/// PageWidth
		/// </summary>		
		public virtual  int PageWidth
		{
			get{ return _PageWidth; }
			set{ _PageWidth=value;}
		}
		/// <summary>
		/// PageHeight
		/// </summary>		
		public virtual  int PageHeight
		{
			get{ return _PageHeight; }
			set{ _PageHeight=value;}
		}
		/// <summary>
		/// SupportAgent
		/// </summary>		
		public virtual  int SupportAgent
		{
			get{ return _SupportAgent; }
			set{ _SupportAgent=value;}
		}
		/// <summary>
		/// Id
		/// </summary>		
		public virtual  int Id
		{
			get{ return _Id; }
			set{ _Id=value;}
		}
		/// <summary>
		/// PrintFBCodeWhenAppend
		/// </summary>		
		public virtual  int PrintFBCodeWhenAppend
		{
			get{ return _PrintFBCodeWhenAppend; }
			set{ _PrintFBCodeWhenAppend=value;}
		}
		/// <summary>
		/// FBCodeGenStyle
		/// </summary>		
		public virtual  int FBCodeGenStyle
		{
			get{ return _FBCodeGenStyle; }
			set{ _FBCodeGenStyle=value;}
		}
		/// <summary>
		/// FBCodeGenStyleWhenAppend
		/// </summary>		
		public virtual  int FBCodeGenStyleWhenAppend
		{
			get{ return _FBCodeGenStyleWhenAppend; }
			set{ _FBCodeGenStyleWhenAppend=value;}
		}
		/// <summary>
		/// LDFeeByDriver
		/// </summary>		
		public virtual  int LDFeeByDriver
		{
			get{ return _LDFeeByDriver; }
			set{ _LDFeeByDriver=value;}
		}
		/// <summary>
		/// DriverSalaryFomula
		/// </summary>		
		public virtual  string DriverSalaryFomula
		{
			get{ return _DriverSalaryFomula; }
			set{ _DriverSalaryFomula=value;}
		}
		/// <summary>
		/// DriverSalaryFomulaBehind
		/// </summary>		
		public virtual  string DriverSalaryFomulaBehind
		{
			get{ return _DriverSalaryFomulaBehind; }
			set{ _DriverSalaryFomulaBehind=value;}
		}
		/// <summary>
		/// NewPageAfterGroup
		/// </summary>		
		public virtual  int NewPageAfterGroup
		{
			get{ return _NewPageAfterGroup; }
			set{ _NewPageAfterGroup=value;}
		}
		#endregion Model
				
		#region IEquatable<GlobalSetEntity>
		
		/// <summary>
		/// Reached from Equals(object) after an as-cast, so null here means either a null argument
		/// or an object of another type; both give false. Only Id is compared, so two instances
		/// whose Id is still 0 count as equal.
		/// </summary>
		protected bool Equals(GlobalSetEntity entity)
		{
			if (entity == null) return false;
			if (!(object.Equals(_Id, entity._Id))) return false;
			return true;
		}
		#endregion IEquatable<GlobalSetEntity>

		#region Object	Members

        public override bool Equals(object obj)
		{
			// If both are the same reference, this returns true before any cast is tried.
			if (object.ReferenceEquals(this, obj))
				return true;
			return Equals(obj as GlobalSetEntity);
		}

        public override int GetHashCode()
		{
            int hashCode = 0;
			unchecked
			{
				// Because hashCode starts at 0, this reduces to _Id.GetHashCode(), which for an
				// int is the value itself: Id 42 hashes to 42. Equal Ids therefore always give
				// equal hashes, matching Equals.
				hashCode = 29 * hashCode + _Id.GetHashCode();

				return hashCode;
			}
		}
		#endregion Object	Members
		
    }

    #endregion GlobalSetEntity
}
