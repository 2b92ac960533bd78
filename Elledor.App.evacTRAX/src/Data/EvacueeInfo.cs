using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Elledor.Common.Pii;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.evacTRAX.Data {
    /// <summary>
    /// Represents a processed evacuee.
    /// </summary>
    public class EvacueeInfo {
        /// <summary>
        /// Time-based codes have tenth-of-a-second resolution; a code generated within the same
        /// tenth as the previous one is advanced so that each generated code stays unique.
        /// </summary>
        public static string GeneratedIDFormat = "yyyyMMddHHmmssf";
        private static readonly object _generatedIDLock = new object();
        private static DateTime _lastGeneratedIDTime = DateTime.MinValue;
        private static string _lastGeneratedID;
        public static string DefaultAgeUnits = "Years";
        private string _ageUnits = DefaultAgeUnits;
        private readonly NamedID _class = new NamedID();
        private readonly Dictionary<string, EvacueeInfo> _family = new Dictionary<string, EvacueeInfo>();
        private string _identityCode = NextGeneratedID();
        /// <summary>
        /// int.MinValue is the "unassigned" marker here, as it is for Age.
        /// </summary>
        private int _incAsgnID = int.MinValue;
        private DateTime _lastTriageTime = DateTime.MinValue;
        private readonly NamedID _location = new NamedID();
        private readonly PersonName _name = new PersonName();
        private readonly NamedID _needs = new NamedID();
        private EvacueeInfo _parent;
        private PersonPii _piiObj;
        private readonly NamedID _priority = new NamedID();
        private readonly Dictionary<string, object> _srcTriageVals = new Dictionary<string, object>();
        private int _traxID = -1;

        /// <summary>
        /// Default constructor.  This generates a time-based identity code for the evacuee.
        /// </summary>
        public EvacueeInfo() {
            // int.MinValue marks an unknown age; Save skips the age columns of the triage row when
            // it holds this value.
            Age = int.MinValue;
        }

        private static string NextGeneratedID() {
            lock (_generatedIDLock) {
                DateTime t = DateTime.UtcNow;
                string code = t.ToString(GeneratedIDFormat);

                if (_lastGeneratedID != null && string.CompareOrdinal(code, _lastGeneratedID) <= 0) {
                    t = _lastGeneratedIDTime.AddMilliseconds(100);
                    code = t.ToString(GeneratedIDFormat);
                }

                _lastGeneratedIDTime = t;
                _lastGeneratedID = code;
                return code;
            }
        }

        /// <summary>
        /// Secondary constructor.  The identity code is not changeable.
        /// </summary>
        /// <param name="identityCode">identity code for this evacuee.</param>
        public EvacueeInfo(string identityCode) {
            Age = int.MinValue;
            IdentityCode = identityCode;
            IsIdentityCodeReadOnly = true;
        }

        /// <summary>
        /// Age (a reference to the age portion of the triage).
        /// </summary>
        public int Age { get; set; }

        /// <summary>
        /// Age units (a reference to the age units portion of the triage).
        /// </summary>
        public string AgeUnits {
            get {
                return _ageUnits;
            }

            set {
                // Any unrecognised value, including an empty string, falls back to "Years"; null
                // throws a null reference.
                if (value.Equals("Months", StringComparison.InvariantCultureIgnoreCase)) {
                    _ageUnits = "Months";
                }
                else if (value.Equals("Days", StringComparison.InvariantCultureIgnoreCase)) {
                    _ageUnits = "Days";
                }
                else if (value.Equals("Hours", StringComparison.InvariantCultureIgnoreCase)) {
                    _ageUnits = "Hours";
                }
                else {
                    _ageUnits = "Years";
                }
            }
        }

        /// <summary>
        /// Gets the evacuee's organizational class (if available).
        /// </summary>
        public NamedID Class {
            get {
                return _class;
            }
        }

        /// <summary>
        /// Gets the people connected with this evacuee.
        /// </summary>
        public Dictionary<string, EvacueeInfo> FamilyMembers {
            get {
                return _family;
            }
        }

        /// <summary>
        /// Gets or sets the evacuee's ELLEDOR control number (identity code).
        /// </summary>
        public string IdentityCode {
            get {
                return _identityCode;
            }

            set {
                // Once read-only, later assignments are silently ignored rather than rejected.
                if (_identityCode == value || IsIdentityCodeReadOnly) {
                    return;
                }

                string prevIdentityCode = _identityCode;
                _identityCode = value;

                // Keeps the parent's family dictionary keyed by the current code; without this the
                // parent would still hold this member under the old key.
                if (Parent != null && Parent.FamilyMembers.ContainsKey(prevIdentityCode)) {
                    Parent.FamilyMembers.Remove(prevIdentityCode);
                    Parent.FamilyMembers.Add(_identityCode, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the incident assignment ID for the evacuee.
        /// </summary>
        public int IncidentAssignmentID {
            get {
                return _incAsgnID;
            }

            set {
                // Zero and negatives are stored as int.MinValue, so a caller cannot tell them
                // apart afterwards.
                _incAsgnID = value < 1 ? int.MinValue : value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the identity code is read only.
        /// </summary>
        public bool IsIdentityCodeReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the evacuee info is being initialized as a family, preventing the IsParentChanged flag from
        /// being set before proper initialization.
        /// </summary>
        public bool IsInitializingFamily { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the evacuee was machine-read, writing respetively to the IsMachineRead property
        /// of the TRAX table.
        /// </summary>
        public bool IsMachineRead { get; set; }

        /// <summary>
        /// Gets a value indicating whether the parent reference changed.  The value returned represents the operation only of re-assigning
        /// the parent reference.
        /// </summary>
        public bool IsParentChanged { get; private set; }

        /// <summary>
        /// Determines whether a different triage code was specified relative to the time the local data file was opened.
        /// </summary>
        public bool IsTriageChanged {
            get {
                // With no saved snapshot every evacuee counts as changed, so Save writes a triage
                // history row on first save.
                return _srcTriageVals.Count < 1 ||
                    (int) _srcTriageVals["Priority.ID"] != Priority.ID ||
                    (string) _srcTriageVals["Priority.Code"] != Priority.Code ||
                    (string) _srcTriageVals["Priority.Name"] != Priority.Name ||
                    (int) _srcTriageVals["SpecialNeeds.ID"] != SpecialNeeds.ID ||
                    (string) _srcTriageVals["SpecialNeeds.Code"] != SpecialNeeds.Code ||
                    (string) _srcTriageVals["SpecialNeeds.Name"] != SpecialNeeds.Name ||
                    (string) _srcTriageVals["AgeUnits"] != AgeUnits ||
                    (int) _srcTriageVals["Age"] != Age ||
                    (PersonPii != null && (DateTime) _srcTriageVals["DOB"] != PersonPii.BirthDate);
            }
        }

        /// <summary>
        /// Gets or sets the last triage change as <see cref="DateTime"/>.  
        /// The <see cref="DateTime"/> is set based off UTC time.  
        /// The <see cref="DateTime"/> is stored in the database as UTC.
        /// </summary>
        public DateTime LastTriageTime {
            get {
                return _lastTriageTime;
            }

            set {
                // Local and Unspecified values are converted on the way in; Save assigns the
                // backing field directly with a UTC time.
                _lastTriageTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Gets a reference to the evacuee's location information.
        /// </summary>
        public NamedID Location {
            get {
                return _location;
            }
        }

        /// <summary>
        /// Gets a reference to the evacuee's name information.
        /// </summary>
        public PersonName Name {
            get {
                return _name;
            }
        }

        /// <summary>
        /// Gets or sets a reference to the evacuee's parent evacuee.
        /// </summary>
        public EvacueeInfo Parent {
            get {
                return _parent;
            }

            set {
                // Assigning the same parent or itself is a no-op, so the change flag only turns on
                // for a real re-assignment.
                if (value != this && value != _parent) {
                    _parent = value;

                    if (!IsInitializingFamily) {
                        IsParentChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the personally identifiable information for this evacuee, if applicable.
        /// </summary>
        public IPersonPii PersonPii {
            get {
                return _piiObj;
            }
        }

        /// <summary>
        /// Gets a reference to the evacuee's priority triage code information in namedID format.
        /// </summary>
        public NamedID Priority {
            get {
                return _priority;
            }
        }

        /// <summary>
        /// Gets or sets a reference to the evacuee's rank (if available).
        /// </summary>
        public string Rank { get; set; }

        /// <summary>
        /// Gets a reference to the evacuee's special needs triage code information in namedID format.
        /// </summary>
        public NamedID SpecialNeeds {
            get {
                return _needs;
            }
        }

        /// <summary>
        /// Gets or sets the TRAX entity unique ID (primary key).
        /// </summary>
        public int TraxID {
            get {
                return _traxID;
            }

            set {
                _traxID = value;
            }
        }

        /// <summary>
        /// Initializes the <see cref="EvacueeInfo"/> reference of <see cref="PersonPii"/> based on the specified <see cref="TraxPII"/> data record.
        /// </summary>
        /// <param name="piiRecord">null (initializes to an empty <see cref="PersonPii"/> instance) or the TraxPII record from which the PII instance is built (only when
        /// the TraxPII.EncryptedData field data corresponds to PersonPii).</param>
        public void InitializePii(TraxPII piiRecord) {
            if (piiRecord == null) {
                _piiObj = new PersonPii();
                return;
            }

            PiiObject pObj = piiRecord.ReadPiiObject();
            // A record holding some other kind of PII leaves PersonPii null rather than failing.
            _piiObj = pObj.PiiObjectType == PiiType.Person ? (PersonPii) pObj : null;
        }

        /// <summary>
        /// Caculates the evacuee age based on the date of birth as recorded in the described <see cref="Pii.PersonPii"/> instance (if any).
        /// </summary>
        /// <remarks>If no PII, Age is set forcefully to 0 (zero), and AgeUnits set forcefully to years.</remarks>
        public void SetAgeFromDOB() {
            // Had no date of birth information
            if (PersonPii == null) {
                // Without PII, age becomes 0 Years, not the unknown marker used when PII has no
                // birth date.
                Age = 0;
                _ageUnits = "Years";
                return;
            }

            DateTime dob = PersonPii.BirthDate;

            if (dob == DateTime.MinValue) {
                Age = int.MinValue;
                return;
            }

            DateTime now = DateTime.Now;

            if (_ageUnits == "Years" || _ageUnits == "Months") {
                // Example: born 15 Aug 2000, now 10 Mar 2024 gives iY 24, iM -5, iD -5, so iY
                // becomes 23 and iM becomes -6, then 6, for 282 months.
                int iY = now.Year - dob.Year;
                int iM = now.Month - dob.Month;
                int iD = now.Day - dob.Day;

                if (iM < 0 || (iM == 0 && iD < 0)) {
                    iY--;
                }

                if (iD < 0) {
                    // The current month is not yet complete, so it is not counted.
                    iM--;
                }

                if (iM < 0) {
                    iM = 12 + iM;
                }

                Age = _ageUnits == "Years" ? iY : iY * 12 + iM;
            }
            else {
                // Days and Hours use elapsed time floored, so a partial day or hour is not
                // counted.
                TimeSpan sp = now - dob;
                Age = (int) Math.Floor(_ageUnits == "Days" ? sp.TotalDays : sp.TotalHours);
            }
        }

        /// <summary>
        /// Saves the source triage values into memory, which may later be used to determine the <see cref="IsTriageChanged"/> property's value.
        /// </summary>
        public void SaveSourceTriageValues() {
            // Call after loading from the data file; IsTriageChanged compares the current values
            // against this snapshot.
            _srcTriageVals["SpecialNeeds.ID"] = SpecialNeeds.ID;
            _srcTriageVals["SpecialNeeds.Code"] = SpecialNeeds.Code;
            _srcTriageVals["SpecialNeeds.Name"] = SpecialNeeds.Name;
            _srcTriageVals["Priority.ID"] = Priority.ID;
            _srcTriageVals["Priority.Code"] = Priority.Code;
            _srcTriageVals["Priority.Name"] = Priority.Name;
            _srcTriageVals["DOB"] = PersonPii == null ? DateTime.MinValue : PersonPii.BirthDate;
            _srcTriageVals["AgeUnits"] = AgeUnits;
            _srcTriageVals["Age"] = Age;
        }

        /// <summary>
        /// Determines whether the requested identity code matches with this evacuee or any family member.
        /// </summary>
        /// <param name="identityCode">the identity code to find.</param>
        /// <returns>true if found.</returns>
        public bool CheckForID(string identityCode) {
            return IdentityCode == identityCode || FamilyMembers.ContainsKey(identityCode);
        }

        /// <summary>
        /// Saves this evacuee and associated family members into the data layer contained in the specified transaction.
        /// </summary>
        /// <param name="incidentId">the incident to which this evacuee is associated.</param>
        /// <param name="incidentDeviceId">the incident device to which this evacuee is associated.</param>
        /// <param name="t">the database transaction.</param>
        public void Save(int incidentId, int incidentDeviceId, DbTransaction t) {
            if (t == null) {
                throw new ArgumentNullException("t");
            }

            var trTx = new TraxTable { Transaction = t };
            var trPer = new TraxPersonTable { Transaction = t };
            // The lookup is by identity code only, so the code is the key that decides between
            // inserting and updating a person.
            trPer.FillByUniqueID(int.MinValue, IdentityCode);
            TraxPerson per = null;
            Trax tr = null;

            if (trPer.DataTable.Rows.Count < 1) {
                // New.
                per = trPer.AddNewRow();
                per.IdentityCode = IdentityCode;

                tr = trTx.AddNewRow();
                // for now, this data access layer assumes the evacuee is the referenced type, given the current data collection capabilities.
                tr.ReferenceTraxTypeID = (int) TraxType.Evacuee;
                tr.IsMachineRead = IsMachineRead;
                // The TRAX row is saved first so its generated TraxID can be copied onto the new
                // person row.
                trTx.Update();
            }
            else {
                // Existing.
                per = trPer[0];
                trTx.FillByPk(per.TraxID);
                tr = trTx[0];
            }

            bool perChange = Update(per);

            if (perChange) {
                // Only a new person row has no TraxID yet; an existing one keeps its link.
                if (per.TraxID < 1) {
                    per.TraxID = tr.TraxID;
                }

                trPer.Update();
            }

            if (TraxID != per.TraxID) {
                TraxID = per.TraxID;
            }

            TraxPIITable trPii = new TraxPIITable { Transaction = t };
            trPii.FillByPk(TraxID);
            TraxPII trP = null;

            if (trPii.DataTable.Rows.Count < 1) {
                trP = trPii.AddNewRow();
                trP.TraxID = TraxID;
            }
            else {
                trP = trPii[0];
            }

            // Handle PII.
            bool hasPii = false;

            if (_piiObj != null) {
                string piiString = PiiHelper.GetPiiString(_piiObj);

                // The PII row is only written when the serialised string differs, and the
                // subscription then uses the PII row's version.
                if (trP.EncryptedData != piiString) {
                    trP.EncryptedData = piiString;
                    trPii.Update();
                    hasPii = true;
                }
            }
            
            SubscribeTraxTable trSub = new SubscribeTraxTable { Transaction = t };

            if (hasPii) {
                trSub.AddSubscription(incidentDeviceId, TraxID, false, trP.RowVersion);
            }
            else if (perChange) {
                trSub.AddSubscription(incidentDeviceId, TraxID, false, per.RowVersion);
            }

            // Check if this incident trax is new.
            IncidentTraxTable trInT = new IncidentTraxTable { Transaction = t };

            // Location.ID is passed on every save; the returned row reports whether that counted
            // as a movement.
            IncidentTrax tri = trInT.AddUpdateIncidentTrax(per.TraxID, incidentId, incidentDeviceId,
                IncidentAssignmentID, null, Location.ID, null, null, null);

            DateTime tNow = DateTime.UtcNow;

            if (tri.IsMovementUpdated) {
                IncidentTraxHistoryTable trHist = new IncidentTraxHistoryTable { Transaction = t };
                trHist.AddMove(tri, incidentDeviceId, tNow, IsMachineRead);
                trHist.Update();
            }

            if (IsTriageChanged) {
                // The triage time is stamped here with the same UTC time as the history rows.
                _lastTriageTime = tNow;
                IncidentTraxMedicalHistoryTable trHist = new IncidentTraxMedicalHistoryTable { Transaction = t };
                IncidentTraxMedicalHistory mHist = trHist.AddNewRow();
                mHist.ActivityDate = tNow;
                mHist.IncidentTraxID = tri.IncidentTraxID;
                mHist.TypeCode = IncidentTraxMedicalHistory.TYPE_TRIAGE;
                mHist.IncidentDeviceID = incidentDeviceId;

                // An unknown age leaves both age columns unset instead of storing the marker
                // value.
                if (Age != int.MinValue) {
                    mHist.TriageAge = Age;
                    mHist.TriageAgeUnit = AgeUnits;
                }

                mHist.TriagePriorityCode = _priority.Code;
                mHist.TriagePriority = _priority.Name;
                mHist.TriageSpecialNeeds = _needs.Name;
                mHist.TriageSpecialNeedsCode = _needs.Code;
                trHist.Update();
            }

            if (IsParentChanged) {
                // Clears any subscription rows queued above before link subscriptions are added.
                trSub.Clear();

                TraxLinkTable trLink = new TraxLinkTable { Transaction = t };

                if (Parent != null) {
                    // First, mark all other parents inactive, removing this entity from the previous parent hierarchy.
                    trLink.FillByTraxID(TraxID, TraxLinkType.Family, true);

                    // Links to the new parent stay untouched here; they are reactivated or created
                    // below.
                    foreach (TraxLink l in trLink.Rows.Where(x => x.ParentTraxID != Parent.TraxID)) {
                        l.IsActive = false;
                    }

                    trLink.Update();
                    trLink.Clear();

                    // Assign new parent link
                    trLink.FillByUniqueID(TraxID, Parent.TraxID, TraxLinkType.Family);
                    TraxLink par = trLink.DataTable.Rows.Count > 0 ? trLink[0] : null;

                    if (par == null) {
                        par = trLink.AddNewRow();
                        par.TraxID = TraxID;
                        par.ParentTraxID = Parent.TraxID;
                        par.LinkTypeRefID = (int) TraxLinkType.Family;
                    }

                    // Reactivates an existing link as well as marking a new one.
                    par.IsActive = true;
                    trLink.Update();

                    trSub.AddSubscription(incidentDeviceId, par.TraxLinkID, true, par.RowVersion);
                }
                else {
                    // First, mark all parents inactive, removing this entity from the parent hierarchy.
                    trLink.FillByTraxID(TraxID, null, true);

                    // With no parent, every link for this evacuee is deactivated and each
                    // deactivation queued for the device.
                    foreach (TraxLink l in trLink.Rows) {
                        l.IsActive = false;
                        trSub.AddSubscription(incidentDeviceId, l.TraxLinkID, true, l.RowVersion);
                    }

                    trLink.Update();
                }
            }
        }

        /// <summary>
        /// Finds the specified evacuee info resource in this evacuee.
        /// </summary>
        /// <param name="identityCode">the identity code of the evacuee information resource.</param>
        /// <returns>null or the requested resource.</returns>
        public EvacueeInfo LocateMember(string identityCode) {
            if (IdentityCode == identityCode) {
                return this;
            }
            if (FamilyMembers.ContainsKey(identityCode)) {
                return FamilyMembers[identityCode];
            }

            return null;
        }

        /// <summary>
        /// Adds a member to this evacuee family.
        /// </summary>
        /// <param name="member">the evacuee member to add.</param>
        /// <returns>true if added.  If the specified evacuee reference is already in the family, it will return false.</returns>
        public bool AddFamilyMember(EvacueeInfo member) {
            // Rejects null, this evacuee's own code and codes already present, so keys stay
            // unique.
            if (member == null || member.IdentityCode == IdentityCode || FamilyMembers.ContainsKey(member.IdentityCode)) {
                return false;
            }

            // Setting Parent turns on IsParentChanged unless IsInitializingFamily is set.
            member.Parent = this;
            FamilyMembers[member.IdentityCode] = member;
            return true;
        }

        /// <summary>
        /// Removes a member from this evacuee family.
        /// </summary>
        /// <param name="identityCode">the identity code (primary ID key) in the family information reosurce.</param>
        /// <returns>null or the removed family member.</returns>
        public EvacueeInfo RemoveFamilyMember(string identityCode) {
            if (identityCode == IdentityCode || !FamilyMembers.ContainsKey(identityCode)) {
                return null;
            }

            EvacueeInfo e = FamilyMembers[identityCode];
            FamilyMembers.Remove(identityCode);
            // Clearing Parent marks the removed member as parent-changed, so its next Save
            // deactivates its links.
            e.Parent = null;

            return e;
        }

        /// <summary>
        /// For the specified person (<see cref="TraxPerson"/> record), updates the underlying field data based on this evacuee.
        /// </summary>
        /// <param name="person">the person to update.</param>
        /// <returns>true if updated, false if unchanged.</returns>
        public bool Update(TraxPerson person) {
            bool changed = false;
            // The stored name is rebuilt as a PersonName so the whole name is compared in one step
            // against the in-memory name.
            PersonName n = new PersonName {
                First = person.FirstName,
                Middle = person.MiddleName,
                Last = person.LastName
            };

            // Detect change in name, this is applied for now, future expansion on this model 
            // will translate name from the given driver's license, assuming for now that the 
            // operator is confirming with the evacuee that the name presented is correct, and therefore
            // have that name as "official."
            //
            if (n != _name) {
                // The in-memory name replaces the stored one; the record is overwritten, not
                // merged.
                person.FirstName = _name.First;
                person.MiddleName = _name.Middle;
                person.LastName = _name.Last;
                changed = true;
            }

            if (person.OrgRank != Rank) {
                person.OrgRank = Rank;
                changed = true;
            }

            if (person.Class != _class.Code) {
                // An empty class code is stored as null, but the test above still counts empty
                // against null as a change.
                person.Class = _class.Code == string.Empty ? null : _class.Code;
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Gets a string representation of this evacuee.
        /// </summary>
        /// <returns>the evacuee name {Last,First} and identity code in parenthesis.</returns>
        public override string ToString() {
            return string.Format("{0} ({1})", Name, IdentityCode);
        }
    }
}
