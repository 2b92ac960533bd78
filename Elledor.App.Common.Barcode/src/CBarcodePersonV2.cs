/*
 * Holds the same personnel data as CBarcodePerson, but as typed groups registered with the
 * inherited field definition. Every property reads and writes through GetFieldValue or
 * SetFieldValue, and the class keeps no fields of its own. Qualifications are stored as one value
 * joined by a record separator and read back as records through GetFieldRecords. The extra
 * ValidateData overload calls the inherited check. When that check's only complaint is a length
 * error, it removes qualifications from the end, validates again and reports what it removed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Elledor.App.Common.Barcode
{
    public class CBarcodePersonV2 : OrganizationalBarcode, IPersonnelBarcode, Elledor.App.Common.Validate.Interfaces.ISalID
    {

        public const string FLDNAME_ORGNAME = "OrganizationName";
        public const string FLDNAME_PID = "PersonnelID";
        public const string FLDNAME_LASTNAME = "LastName";
        public const string FLDNAME_FIRSTNAME = "FirstName";
        public const string FLDNAME_RANK = "Rank";
        public const string FLDNAME_BIRTHDATE = "BirthDate";
        public const string FLDNAME_QUALS = "Qualifications";

        private const char RECORD_SEPARATOR = '\u001E';
        
        public CBarcodePersonV2()
            : base(BarcodeFactory.BarcodeType.Personnel)
        {
            // Each field here passes an empty allowed-values array and true as its trailing
            // arguments. Organization name alone passes three numbers, 1, 35 and 50, while its
            // group spans 1 to 50.
            AddGroup(new CBarcodeGroup("Organization Name", FLDNAME_ORGNAME, 1, 50, false, new CBarcodeField("Organization Name", FLDNAME_ORGNAME, string.Empty, BarcodeValueType.Alpha, 1, 35, 50, true, false, new string[0], true)));
            AddGroup(new CBarcodeGroup("Personnel ID", FLDNAME_PID, 1, 15, false, new CBarcodeField("Personnel ID", FLDNAME_PID, string.Empty, BarcodeValueType.Alpha, 1, 15, true, false, new string[0], true)));
            AddGroup(new CBarcodeGroup("Last Name", FLDNAME_LASTNAME, 1, 25, false, new CBarcodeField("Last Name", FLDNAME_LASTNAME, string.Empty, BarcodeValueType.Alpha, 1, 25, true, false, new string[0], true)));
            AddGroup(new CBarcodeGroup("First Name", FLDNAME_FIRSTNAME, 1, 25, false, new CBarcodeField("First Name", FLDNAME_FIRSTNAME, string.Empty, BarcodeValueType.Alpha, 1, 25, true, false, new string[0], true)));
            AddGroup(new CBarcodeGroup(FLDNAME_RANK, FLDNAME_RANK, 1, 25, false, new CBarcodeField(FLDNAME_RANK, FLDNAME_RANK, string.Empty, BarcodeValueType.Alpha, 1, 25, false, false, new string[0], true)));
            // Birth date needs 6 to 10 characters, unlike the patient birth date, which starts at
            // 0.
            AddGroup(new CBarcodeGroup("Birth Date", FLDNAME_BIRTHDATE, 6, 10, false, new CBarcodeField("Birth Date", FLDNAME_BIRTHDATE, string.Empty, BarcodeValueType.Date, 6, 10, false, false, new string[0], true)));
            // Qualifications form the one repeating group, up to MAX_LENGTH in total, with each
            // record up to 10 characters.
            AddGroup(new CBarcodeGroup(FLDNAME_QUALS, FLDNAME_QUALS, 0, MAX_LENGTH, true, new CBarcodeField(FLDNAME_QUALS, FLDNAME_QUALS, string.Empty, BarcodeValueType.Alpha, 0, 10, false, true, new string[0], true)));
        }

        #region FIELD ACCESS ----------------------------------------------------------------------------

        public string ORGName
        {
            get { return GetFieldValue(FLDNAME_ORGNAME, FLDNAME_ORGNAME); }
            set { SetFieldValue(FLDNAME_ORGNAME, FLDNAME_ORGNAME, value); }
        }
        public string PID
        {
            get { return GetFieldValue(FLDNAME_PID, FLDNAME_PID); }
            set { SetFieldValue(FLDNAME_PID, FLDNAME_PID, value); }
        }
        public string LastName
        {
            get { return GetFieldValue(FLDNAME_LASTNAME, FLDNAME_LASTNAME); }
            set { SetFieldValue(FLDNAME_LASTNAME, FLDNAME_LASTNAME, value); }
        }
        public string FirstName
        {
            get { return GetFieldValue(FLDNAME_FIRSTNAME, FLDNAME_FIRSTNAME); }
            set { SetFieldValue(FLDNAME_FIRSTNAME, FLDNAME_FIRSTNAME, value); }
        }
        public string Rank
        {
            get { return GetFieldValue(FLDNAME_RANK, FLDNAME_RANK); }
            set { SetFieldValue(FLDNAME_RANK, FLDNAME_RANK, value); }
        }
        public DateTime DOB
        {
            get { return (DateTime)GetFieldValue(FLDNAME_BIRTHDATE, FLDNAME_BIRTHDATE, typeof(DateTime)); }
            set { SetFieldValue(FLDNAME_BIRTHDATE, FLDNAME_BIRTHDATE, value); }
        }
        /// <summary>
        /// This explicit IPersonnelBarcode member returns the typed DOB, whereas CBarcodePerson
        /// parses DOB text.
        /// </summary>
        DateTime Elledor.App.Common.Barcode.IPersonnelBarcode.ParsedDOB
        {
            get { return DOB; }
        }

        public List<string> Quals
        {
            get { return GetFieldRecords(FLDNAME_QUALS, FLDNAME_QUALS); }
            // Packs the list with RECORD_SEPARATOR between entries, as the patient special needs
            // setter does. Empty leading entries add no separator and vanish.
            set
            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in value)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(RECORD_SEPARATOR);
                    }
                    sb.Append(s);
                }

                SetFieldValue(FLDNAME_QUALS, FLDNAME_QUALS, sb.ToString());
            }
        }

        /// <summary>
        /// Returns true at once when plain validation passes, leaving truncatedQuals empty.
        /// Otherwise it tries to recover only when the single message starts with "Length Error",
        /// ignoring case. Any other failure returns false without touching the qualifications.
        /// </summary>
        public bool ValidateData(bool truncateQuals, out IList<string> truncatedQuals, out IList<string> messages)
        {
            truncatedQuals = new List<string>();
            if (ValidateData(out messages))
            {
                return true;
            }
            else
            {
                if (messages.Count == 1 && messages[0].StartsWith("Length Error", StringComparison.InvariantCultureIgnoreCase))
                {                // loop backward through the quals until barcode is small enough or no quals left
                    // The shrink is estimated rather than regenerated: each removed qualification
                    // counts its length plus one separator. With BarcodeData at 210 characters,
                    // BarcodeLength at 200 and last entries "PALS" then "ACLS", two removals
                    // subtract 10 and stop the loop. truncatedQuals then lists ACLS and PALS, last
                    // entry first.
                    int bytesRemoved = 0;
                    while (Quals.Count > 0 && BarcodeData.Length - bytesRemoved > BarcodeLength)
                    {                    // remove last qual and try again
                        int index = Quals.Count - 1;
                        string stringRemoved = Quals[index];
                        Quals.RemoveAt(index);
                        truncatedQuals.Add(stringRemoved);
                        bytesRemoved += stringRemoved.Length + 1;          // +1 for the separator added
                    }

                    // Validation runs again only when the estimate fits, and its result is
                    // returned. If the qualifications run out first, false is returned and the
                    // removed entries stay listed.
                    if (BarcodeData.Length - bytesRemoved <= BarcodeLength)
                    {             // once removed all bytes check again and return
                        return ValidateData(out messages);
                    }
                }

                return false;
            }
        }
        #endregion
        #region ICBarcodeBase -------------------------------------------------------------------------------

        public override string BarcodeIdentity()
        {
            // Gives the same identity text as CBarcodePerson, using the inherited organization
            // code parts.
            return string.Format("Person: {0}.{1}.{2}.{3}\t ID: {4}", ORGCountry, ORGState, ORGType, ORGID, PID);
        }
        #endregion
        #region ISalId implements -----------------------------------------------------------------------
        public Elledor.App.Common.Validate.Proxy.SalIdentity SalID
        {
            get { return new Elledor.App.Common.Validate.Proxy.SalIdentityResponder(ORGCountry, ORGState, ORGType, ORGID, PID, LastName, FirstName, int.MinValue); }
        }

        #endregion
    }
}
