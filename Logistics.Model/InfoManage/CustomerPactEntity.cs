/*
 * Holds one customer contract: the customer's PKID, a validity range from BeginDate to EndDate,
 * payment mode and payment date, credit standing, both signatories and the signing date. It is
 * built with an empty constructor, a nine-argument one that leaves PKID at 0, or a ten-argument
 * one that also sets it. Properties then read and write the fields with no checks, and nothing
 * here relates BeginDate to EndDate or to SignatoryDate.
 */
namespace Logistics.Model.InfoManage
{
    using System;

    public class CustomerPactEntity
    {
        private int _PKID;
        private int _customerPKID;
        /// <summary>
        /// No ordering is enforced: an EndDate earlier than BeginDate is stored as given, and unset
        /// dates read DateTime.MinValue.
        /// </summary>
        private DateTime _beginDate;
        private DateTime _endDate;
        private string _paymentMode;
        /// <summary>
        /// An int, not a DateTime. Any value, including 0 or a negative, is stored without a range
        /// check.
        /// </summary>
        private int _paymentDate;
        private string _creditStanding;
        private string _customerSignatory;
        private string _signatory;
        private DateTime _signatoryDate;

        /// <summary>
        /// Leaves every date at DateTime.MinValue, every string null and both ids at 0.
        /// </summary>
        public CustomerPactEntity()
        {
        }

        /// <summary>
        /// Three parameters are DateTime and four are strings, so swapping beginDate and endDate,
        /// or two of the signatory names, still compiles and stores them crossed.
        /// </summary>
        public CustomerPactEntity(int customerPKID, DateTime beginDate, DateTime endDate, string paymentMode, int paymentDate, string creditStanding, string customerSignatory, string signatory, DateTime signatoryDate)
        {
            this._customerPKID = customerPKID;
            this._beginDate = beginDate;
            this._endDate = endDate;
            this._paymentMode = paymentMode;
            this._paymentDate = paymentDate;
            this._creditStanding = creditStanding;
            this._customerSignatory = customerSignatory;
            this._signatory = signatory;
            this._signatoryDate = signatoryDate;
        }

        /// <summary>
        /// Mirrors the nine-argument constructor with PKID set first, so a field added to one needs
        /// adding to the other.
        /// </summary>
        public CustomerPactEntity(int PKID, int customerPKID, DateTime beginDate, DateTime endDate, string paymentMode, int paymentDate, string creditStanding, string customerSignatory, string signatory, DateTime signatoryDate)
        {
            this._PKID = PKID;
            this._customerPKID = customerPKID;
            this._beginDate = beginDate;
            this._endDate = endDate;
            this._paymentMode = paymentMode;
            this._paymentDate = paymentDate;
            this._creditStanding = creditStanding;
            this._customerSignatory = customerSignatory;
            this._signatory = signatory;
            this._signatoryDate = signatoryDate;
        }

        public DateTime SignatoryDate
        {
            get
            {
                return this._signatoryDate;
            }
            set
            {
                this._signatoryDate = value;
            }
        }

        public string Signatory
        {
            get
            {
                return this._signatory;
            }
            set
            {
                this._signatory = value;
            }
        }

        public string CustomerSignatory
        {
            get
            {
                return this._customerSignatory;
            }
            set
            {
                this._customerSignatory = value;
            }
        }

        /// <summary>
        /// Free text; no fixed set of credit values is defined here.
        /// </summary>
        public string CreditStanding
        {
            get
            {
                return this._creditStanding;
            }
            set
            {
                this._creditStanding = value;
            }
        }

        public int PaymentDate
        {
            get
            {
                return this._paymentDate;
            }
            set
            {
                this._paymentDate = value;
            }
        }

        public string PaymentMode
        {
            get
            {
                return this._paymentMode;
            }
            set
            {
                this._paymentMode = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return this._endDate;
            }
            set
            {
                this._endDate = value;
            }
        }

        public DateTime BeginDate
        {
            get
            {
                return this._beginDate;
            }
            set
            {
                this._beginDate = value;
            }
        }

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

        /// <summary>
        /// A plain int reference to a customer; the class does not load or check the customer it
        /// names.
        /// </summary>
        public int CustomerPKID
        {
            get
            {
                return this._customerPKID;
            }
            set
            {
                this._customerPKID = value;
            }
        }
    }
}
