/*
 * Holds one posting of money received against a freight bill: customer name, bill id, receivable,
 * paid and changing amounts, commission rate and amounts, and the time of posting. Every amount
 * and the bill id are strings, so the class does no arithmetic and no validation and only keeps
 * what constructors or setters give it. The empty constructor leaves all fields at their defaults,
 * the nine-argument one leaves PKID at 0, and the ten-argument one also sets PKID.
 */
using System;

namespace Logistics.Model.BalanceManage
{
	/// <summary>
	/// 收款过账(GatheringBalance)实体类。
	/// </summary>
	public class GatheringBalanceEntity
	{
		#region Private Members
		
		private int _PKID;
		private string _customerName;
		private string _freightBillID;
		private string _accountReceivable;
		private string _alreadyPayment;
		private string _changingPayment;
		private string _commisionRate;
		private string _accountCommision;
		private string _alreadyCommision;
		private DateTime _balanceTime;
		
		#endregion

		#region Public Properties
		#endregion
		
		#region Constructors

		/// <summary>
		/// BalanceTime stays DateTime.MinValue and every string stays null until set.
		/// </summary>
		public GatheringBalanceEntity()
		{ 
		}

        /// <summary>
        /// Eight of the nine parameters are strings, so two amounts passed in the wrong order still
        /// compile and are stored swapped. PKID is left at 0.
        /// </summary>
        public GatheringBalanceEntity(string customerName, string freightBillID, string accountReceivable, string alreadyPayment, string changingPayment, string commisionRate, string accountCommision, string alreadyCommision, DateTime balanceTime)
        {
            this._customerName = customerName;
            this._freightBillID = freightBillID;
            this._accountReceivable = accountReceivable;
            this._alreadyPayment = alreadyPayment;
            this._changingPayment = changingPayment;
            this._commisionRate = commisionRate;
            this._accountCommision = accountCommision;
            this._alreadyCommision = alreadyCommision;
            this._balanceTime = balanceTime;
        }

        /// <summary>
        /// Makes the same assignments as the nine-argument constructor, with PKID set first. When a
        /// field is added, both constructors must be kept in step.
        /// </summary>
        public GatheringBalanceEntity(int PKID, string customerName, string freightBillID, string accountReceivable, string alreadyPayment, string changingPayment, string commisionRate, string accountCommision, string alreadyCommision, DateTime balanceTime)
        {
            this._PKID = PKID;
            this._customerName = customerName;
            this._freightBillID = freightBillID;
            this._accountReceivable = accountReceivable;
            this._alreadyPayment = alreadyPayment;
            this._changingPayment = changingPayment;
            this._commisionRate = commisionRate;
            this._accountCommision = accountCommision;
            this._alreadyCommision = alreadyCommision;
            this._balanceTime = balanceTime;
        }
		
		#endregion

        /// <summary>
        /// Reads 0 after the empty or nine-argument constructor, and nothing here assigns a key.
        /// </summary>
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

        public string CustomerName
        {
            get
            {
                return this._customerName;
            }
            set
            {
                this._customerName = value;
            }
        }

        /// <summary>
        /// A string here, while FreightBillFinanceEntity.FreightBillID is an int, so linking the
        /// two needs a conversion that can fail on non-numeric text.
        /// </summary>
        public string FreightBillID
        {
            get
            {
                return this._freightBillID;
            }
            set
            {
                this._freightBillID = value;
            }
        }

        /// <summary>
        /// AccountReceivable, AlreadyPayment and ChangingPayment are independent strings, and no
        /// setter checks them against each other.
        /// </summary>
        public string AccountReceivable
        {
            get
            {
                return this._accountReceivable;
            }
            set
            {
                this._accountReceivable = value;
            }
        }

        public string AlreadyPayment
        {
            get
            {
                return this._alreadyPayment;
            }
            set
            {
                this._alreadyPayment = value;
            }
        }

        public string ChangingPayment
        {
            get
            {
                return this._changingPayment;
            }
            set
            {
                this._changingPayment = value;
            }
        }

        /// <summary>
        /// The rate is stored as text beside AccountCommision and AlreadyCommision, and neither
        /// commission is derived from it here.
        /// </summary>
        public string CommisionRate
        {
            get
            {
                return this._commisionRate;
            }
            set
            {
                this._commisionRate = value;
            }
        }

        public string AccountCommision
        {
            get
            {
                return this._accountCommision;
            }
            set
            {
                this._accountCommision = value;
            }
        }

        public string AlreadyCommision
        {
            get
            {
                return this._alreadyCommision;
            }
            set
            {
                this._alreadyCommision = value;
            }
        }

        public DateTime BalanceTime
        {
            get
            {
                return this._balanceTime;
            }
            set
            {
                this._balanceTime = value;
            }
        }
    }
}
