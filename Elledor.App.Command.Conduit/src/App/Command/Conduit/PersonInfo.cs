namespace Elledor.App.Command.Conduit
{
    #region Imports
    using System;
    using PIV = Elledor.PIV;
    #endregion Imports

    /// <summary>
    /// An implementation of the <see cref="IPersonInfo"/> interface target for the Windows form
    /// presentation layer.
    /// </summary>
    public sealed class PersonInfo : ResourceInfo, IPersonInfo
    {
        #region Declarations
        private bool _IsLeader;
        private string _AssignmentRole;
        private string _SeatPosition;
        private string _LName;
        private string _FName;
        private string _MName;
        private string _Title;
        private string _Suffix;
        private string _Rank;
        private char _Class;
        private TriageInfo _Triage;
        private Elledor.Common.Pii.PersonPii _Pii;
        private ItemType _PersonType;
        #endregion Declarations

        #region Constructors
        public PersonInfo() : base()
        {
            _LName = null;
            _FName = null;
            _MName = null;
            _Title = null;
            _Suffix = null;
            _Rank = null;
            _Class = (char)0;
            _Triage = null;
            _Pii = new Elledor.Common.Pii.PersonPii();
        }

        /// <summary>
        /// Copies the record's fields through the property setters, so string values pass through
        /// ItemInfo.GetStringValue and the person type is checked before any name is set.
        /// </summary>
        public PersonInfo(Elledor.DataAccess.Model.Incident.TraxPerson person, ItemType personType) : this()
        {
            this.PersonType = personType;
            this.FirstName = person.FirstName;
            this.IdentityCode = person.IdentityCode;
            this.LastName = person.LastName;
            this.MiddleName = person.MiddleName;
            this.NameSuffix = person.NameSuffix;
            this.NameTitle = person.NameTitle;
            this.Rank = person.OrgRank;
            this.TraxID = person.TraxID;

            // Only the first character of the class code is kept; a null or empty code leaves
            // Class at (char)0, which ClassString reports as null.
            if (!string.IsNullOrEmpty(person.Class))
            {
                this.Class = person.Class[0];
            }
        }

        /// <summary>
        /// Sets IsLeader only after the base constructor has copied the record, so a leader flag is
        /// never overwritten by it.
        /// </summary>
        public PersonInfo
        (
            Elledor.DataAccess.Model.Incident.TraxPerson traxPerson,
            ItemType itemType,
            bool isLeader
        )
        :
        this(traxPerson, itemType)
        {
            this.IsLeader = isLeader;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets or sets whether the person is a team leader.
        /// </summary>
        public bool IsLeader
        {
            get { return _IsLeader; }
            set { _IsLeader = value; }
        }

        /// <summary>
        /// Gets or sets the assigment role of the person.
        /// </summary>
        public string AssignmentRole
        {
            get { return _AssignmentRole; }
            set { _AssignmentRole = value; }
        }

        /// <summary>
        /// Gets or sets the person's seat position in a vehicle.
        /// </summary>
        public string SeatPosition
        {
            get { return _SeatPosition; }
            set { _SeatPosition = value; }
        }

        /// <summary>
        /// Gets or sets the rank of the person.
        /// </summary>
        public string Rank
        {
            get { return _Rank; }
            set { _Rank = ItemInfo.GetStringValue(value); }
        }

        /// <summary>
        /// Gets or sets the last name of the person.
        /// </summary>
        public string LastName
        {
            get { return _LName; }
            set { _LName = ItemInfo.GetStringValue(value); }
        }

        /// <summary>
        /// Gets or sets the first name of the person.
        /// </summary>
        public string FirstName
        {
            get { return _FName; }
            set { _FName = ItemInfo.GetStringValue(value); }
        }

        /// <summary>
        /// Gets or sets the middle name of the person.
        /// </summary>
        public string MiddleName
        {
            get { return _MName; }
            set { _MName = ItemInfo.GetStringValue(value); }
        }

        /// <summary>
        /// Gets or sets the name title of the person.
        /// </summary>
        public string NameTitle
        {
            get { return _Title; }
            set { _Title = ItemInfo.GetStringValue(value); }
        }

        /// <summary>
        /// Gets or sets the name suffix of the person.
        /// </summary>
        public string NameSuffix
        {
            get { return _Suffix; }
            set { _Suffix = ItemInfo.GetStringValue(value); }
        }

        /// <summary>
        /// Gets or sets the trust level of the person.
        /// </summary>
        public TrustLevel Trust { get; set; }

        /// <summary>
        /// Gets or sets whether the trust was updated from a verification history.
        /// </summary>
        public bool TrustChanged { get; set; }

        /// <summary>
        /// Gets or sets the class code of the person.
        /// </summary>
        public char Class
        {
            get { return _Class; }
            set { _Class = value; }
        }

        /// <summary>
        /// Gets the class code of the person as a string.
        /// </summary>
        public string ClassString
        {
            // (char)0 stands for "no class", so callers get null rather than a string holding a
            // zero character.
            get { return _Class == (char)0 ? null : _Class.ToString(); }
        }

        /// <summary>
        /// Gets or sets the triage result of the person.
        /// </summary>
        public ITriageInfo Triage
        {
            get { return _Triage; }
            set
            {
                // Null clears the triage data instead of copying from it.
                if (value == null)
                {
                    _Triage = null;
                }
                else
                {
                    // The first assignment makes a private TriageInfo copy; later ones copy into
                    // the existing object so that anyone holding a reference to it sees the
                    // update.
                    if (this._Triage == null)
                    {
                        this._Triage = new TriageInfo(value);
                    }
                    else
                    {
                        _Triage.CopyFrom(value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="Elledor.Common.Pii.PersonPii"/> object.
        /// </summary>
        public Elledor.Common.Pii.PersonPii Pii
        {
            get { return _Pii; }
        }

        /// <summary>
        /// Gets or sets the <see cref="ItemType"/> of the person.
        /// </summary>
        /// <exception cref="T:System.ArgumentException" />
        public ItemType PersonType
        {
            get { return _PersonType; }
            set
            {
                // Only responders and victims are people; any other ItemType throws and leaves the
                // current type unchanged.
                switch (value)
                {
                    case ItemType.Responder:
                    case ItemType.Victim:
                        this._PersonType = value;
                        break;

                    default:
                        throw new ArgumentException();
                }
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Initializes the <see cref="Triage"/> property of the person.
        /// </summary>
        public void InitTriage()
        {
            // Replaces any existing triage object rather than resetting it, so references held
            // elsewhere keep the old data.
            this._Triage = new TriageInfo();
        }

        /// <summary>
        /// Initializes the <see cref="Triage"/> property of the person using triage data from the
        /// specified medical history.
        /// </summary>
        public void InitTriage(Elledor.DataAccess.Model.Incident.IncidentTraxMedicalHistory medHist)
        {
            this._Triage = new TriageInfo(medHist);
        }

        /// <summary>
        /// Uses the specified verification history for the validation result to update the
        /// <see cref="Trust"/> property of the person.
        /// </summary>
        /// <param name="verifyHistory">The verification history holding the validation result.</param>
        /// <returns>The result <see cref="TrustLevel"/> of the update operation.</returns>
        public TrustLevel UpdateTrust
        (
            Elledor.DataAccess.Model.Incident.IncidentTraxVerifyHistory verifyHistory
        )
        {
            // With no verification history, trust falls back to Low and TrustChanged is left as it
            // was.
            TrustLevel trust = TrustLevel.Low;

            if (verifyHistory != null)
            {
                // A failed card check gives None, a valid card with or without warnings gives
                // Medium, and any other result gives Low. No card result raises trust above
                // Medium.
                switch ((PIV.CardResult)verifyHistory.VerifyResult)
                {
                    case PIV.CardResult.Invalid: trust = TrustLevel.None; break;
                    case PIV.CardResult.Valid:
                    case PIV.CardResult.ValidWithWarnings: trust = TrustLevel.Medium; break;
                    default: trust = TrustLevel.Low; break;
                }

                // TrustChanged is set whenever a history was given, even if the resulting level
                // equals the old one.
                this.TrustChanged = true;
            }

            this.Trust = trust;
            return trust;
        }

        /// <summary>
        /// Compute the Age in years, months, days or hours based on the current date and the persons
        /// birth date and updates the Age and AgeUnit properties in the person's Triage object.
        /// </summary>
        public void CalculateAgeFromDOB(string units)
        {
            // Age is stored on the triage object, so there is nothing to update until triage has
            // been initialised.
            if (_Triage == null)
            {
                return;
            }

            DateTime dob = this._Pii.BirthDate;
            // DateTime.MinValue means the birth date is unknown. Age is then set to int.MinValue
            // and the unit is cleared.
            if (dob == DateTime.MinValue)
            {
                _Triage.Age = int.MinValue;
                _Triage.AgeUnit = null;
            }
            else
            {
                // An empty units argument keeps the unit already stored on the triage object.
                if (!string.IsNullOrEmpty(units))
                {
                    _Triage.AgeUnit = units;
                }

                // The unit is matched without regard to case. Any value other than YEARS, MONTHS
                // or DAYS, including no unit at all, is treated as hours.
                string age = (_Triage.AgeUnit ?? string.Empty).ToUpper();
                DateTime now = DateTime.Now;

                // Whole years and months are worked out by comparing calendar fields, not by
                // dividing a time span. Example: born on the 20th of month 5 and today is the 10th
                // of month 3, 24 calendar years later. That gives years 24, months -2 and days
                // -10. The birthday has not come yet, so years becomes 23. Days are negative, so
                // months becomes -3, which wraps to 9. The result is 23 years, or 23*12+9 = 285
                // months.
                if (age == "YEARS" || age == "MONTHS")
                {
                    int years = now.Year - dob.Year;
                    int months = now.Month - dob.Month;
                    int days = now.Day - dob.Day;

                    // Takes one year off when this year's birthday (month and day) is still ahead.
                    if (months < 0 || (months == 0 && days < 0))
                    {
                        years--;
                    }

                    // A partial month does not count until the day of the month is reached.
                    if (days < 0)
                    {
                        months--;
                    }

                    if (months < 0)
                    {
                        months = (12 + months);
                    }

                    _Triage.Age = (age == "YEARS") ? years : years * 12 + months;
                }
                else if (age == "DAYS")
                {
                    // Floor counts only complete days or hours that have passed since the birth
                    // date.
                    _Triage.Age = (int)Math.Floor((now - dob).TotalDays);
                }
                else
                {
                    _Triage.Age = (int)Math.Floor((now - dob).TotalHours);
                }
            }
        }
        #endregion Methods
    }
}
