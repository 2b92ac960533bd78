/*
 * Keeps personnel data in private strings, and the string setters trim input and replace null with
 * empty. OnHandles recognises the older V1 layout: a leading control character, then fields split
 * on a separator character. ParseV1 then fills the properties from fixed positions.
 * GenerateBarcodeString writes a separate layout with a text prefix, an expiry stamp and groups
 * split by GROUP_SEPARATOR. ValidateData checks header and field lengths and can trim and
 * upper-case values. When everything else passes, it drops trailing qualifications so that the
 * generated text fits BarcodeLength.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Elledor.App.Common.Barcode
{
    public class CBarcodePerson : CBarcodeBase, IPersonnelBarcode, Elledor.App.Common.Validate.Interfaces.ISalID
    {

        #region member variables -------------------------------------------------------------------------

        /// <summary>
        /// These backing fields start empty and are written only through the property setters,
        /// which turn null into an empty string and trim. The string properties therefore never
        /// return null.
        /// </summary>
        string _orgName = string.Empty;
        string _pid = string.Empty ;
        string _lastName = string.Empty;
        string _firstName = string.Empty;
        string _rank = string.Empty;
        string _dob = string.Empty;
        string _emsNum = string.Empty;
        List<string> _quals = new List<string>();
        #endregion
        #region Public Properties ------------------------------------------------------------------------

        public string ORGName
        {
            get
            {
                return _orgName;
            }
            set
            {
                _orgName = (value == null) ? string.Empty : value.Trim();
            }
        }
        /// <summary>
        /// Returns and replaces the live list with no copy. A caller that adds or removes entries
        /// changes what GenerateBarcodeString writes and what ValidateData checks.
        /// </summary>
        public List<string> Quals
        {
            get
            {
                return _quals;
            }
            set
            {
                _quals = value;
            }
        }
        public string PID
        {
            get
            {
                return _pid;
            }
            set
            {
                _pid = (value == null) ? string.Empty : value.Trim();
            }
        }

        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = (value == null) ? string.Empty : value.Trim();
            }
        }

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = (value == null) ? string.Empty : value.Trim();
            }
        }

        public string Rank
        {
            get
            {
                return _rank;
            }
            set
            {
                _rank = (value == null) ? string.Empty : value.Trim();
            }
        }

        public string DOB
        {
            get
            {
                return _dob;
            }
            set
            {
                _dob = (value == null) ? string.Empty : value.Trim();
            }
        }

        public DateTime ParsedDOB
        {
            get
            {
                // Converts the stored DOB text on each read through CValidate.DateFromString,
                // passing DateTime.MinValue as the second argument. DOB itself stays text.
                return Elledor.App.Common.Validate.CValidate.DateFromString(_dob, DateTime.MinValue);
            }
        }

        public string EMSNum
        {
            get
            {
                return _emsNum;
            }
            set
            {
                _emsNum = (value == null) ? string.Empty : value.Trim();
            }
        }


        #endregion Public Properties

        #region CBarcodeBase Implementation --------------------------------------------------------------

        public override string BarcodeIdentity()
        {
            // After ParseV1, an ORGID of "123" and a PID of "A1" give "Person: ZZ.ZZ.Z.123\t ID:
            // A1".
            return string.Format("Person: {0}.{1}.{2}.{3}\t ID: {4}", ORGCountry, ORGState, ORGType, ORGID, PID);
        }

        /// <summary>
        /// These are field positions in the V1 layout, counted after the leading control character
        /// is removed. PID comes first, then ORGID, and every position from 7 onward holds a
        /// qualification.
        /// </summary>
        protected internal const int V1_PID_POS = 0;
        protected internal const int V1_ORGID_POS = 1;
        protected internal const int V1_EMSNUM_POS = 2;
        protected internal const int V1_LASTNAME_POS = 3;
        protected internal const int V1_FIRSTNAME_POS = 4;
        protected internal const int V1_RANK_POS = 5;
        protected internal const int V1_ORGNAME_POS = 6;
        protected internal const int V1_QUAL_POS = 7;

        /// <summary>
        /// Character codes for the V1 field separator and the leading control character, turned
        /// into chars with Convert.ToChar. The written layout uses GROUP_SEPARATOR between groups
        /// instead.
        /// </summary>
        private const int V1_FIELD_SEPARATOR = 240;
        private const int V1_CONTROL_CHAR = 241;
        private const char GROUP_SEPARATOR = '\u001D';

        protected override IList<string> OnHandles(string sBarcodeData)
        {
            // Input is accepted only when the first character is the control character and the
            // first separator sits at index 1 to 16, which limits the PID between them to 0 to 15
            // characters. For example, a control character, "ABC" and a separator put the
            // separator at index 4. On a match the data is parsed into this instance and an empty
            // list is returned. Otherwise null is returned and the fields stay untouched. An empty
            // string throws at the index 0 check.
            int fieldSep = sBarcodeData.IndexOf(Convert.ToChar(V1_FIELD_SEPARATOR));
            //  char at 0 must be the control code and the field separator must be within 16 characters 
            if (sBarcodeData[0] == Convert.ToChar(V1_CONTROL_CHAR)  
                && fieldSep > 0 && fieldSep <= 16)
            {
                ParseV1(sBarcodeData);
                return new List<string>();
            }
            else
            {
                return null;
            }
        }
        
        private void ParseV1(string sBarcodeData)
        {
            // Drops the control character so that positions start at 0 for the PID.
            string workingString = sBarcodeData.Substring(1);
            
            // Fields missing at the end come out as empty strings through the Count checks below,
            // so a short record still parses.
            IList<string> rawData = workingString.Split(Convert.ToChar(V1_FIELD_SEPARATOR));

            if (rawData != null && rawData.Count > 0)
            {
                string strField = string.Empty;

                strField = (rawData.Count > V1_PID_POS) ? rawData[V1_PID_POS].Trim() : string.Empty;
                PID = strField;

                strField = (rawData.Count > V1_ORGID_POS) ? rawData[V1_ORGID_POS].Trim() : string.Empty;
                ORGID = strField;

                // V1 carries only the organization ID, so country, state and type get fixed
                // placeholders, which BarcodeIdentity and SalID then report.
                this.ORGCountry = "ZZ";
                this.ORGState = "ZZ";
                this.ORGType = "Z";

                // V1 has no date of birth position, so DOB is not set here and keeps its prior
                // value.
                strField = (rawData.Count > V1_EMSNUM_POS) ? rawData[V1_EMSNUM_POS].Trim() : string.Empty;
                EMSNum = strField;

                strField = (rawData.Count > V1_LASTNAME_POS) ? rawData[V1_LASTNAME_POS].Trim() : string.Empty;
                LastName = strField;

                strField = (rawData.Count > V1_FIRSTNAME_POS) ? rawData[V1_FIRSTNAME_POS].Trim() : string.Empty;
                FirstName = strField;

                strField = (rawData.Count > V1_RANK_POS) ? rawData[V1_RANK_POS].Trim() : string.Empty;
                Rank = strField;

                strField = (rawData.Count > V1_ORGNAME_POS) ? rawData[V1_ORGNAME_POS].Trim() : string.Empty;
                ORGName = strField;

                // Every field from position 7 on is a qualification, trimmed and upper-cased.
                // Empty fields and duplicates are skipped, and entries already in _quals stay
                // ahead of the new ones. The fields "cpr", " CPR " and "als" yield CPR and ALS.
                if (rawData.Count > V1_QUAL_POS)
                {
                    for (int i = V1_QUAL_POS; i < rawData.Count; i++)
                    {
                        strField = rawData[i].Trim().ToUpper();
                        if (strField != string.Empty && !_quals.Contains(strField))
                            _quals.Add(strField);
                    }
                }

                // A record with no qualifications still gets one EMPTY_FIELD entry, so the list is
                // never empty after parsing.
                if (_quals.Count == 0)
                {
                    _quals.Add(EMPTY_FIELD);
                }
            }
        }

        protected override string GenerateBarcodeString(bool ignoreLength)
        {
            // The output is the text prefix, the control character and "02", then the expiry as 14
            // digits, or a single "0" when BCExpires is at either extreme. Groups follow, split by
            // GROUP_SEPARATOR. Country, state, type and ID run together in the first group,
            // followed by organization name, PID, last name, first name, rank, DOB and the records
            // from BuildRecords. EOT ends the output.
            StringBuilder sbBarcode = new StringBuilder("ELLEDOR");
            sbBarcode.Append(Convert.ToChar(V1_CONTROL_CHAR));
            sbBarcode.Append("02");

            if (BCExpires > DateTime.MinValue
                &&  BCExpires < DateTime.MaxValue)
            {
                sbBarcode.Append(BCExpires.ToString("yyyyMMddHHmmss"));
            }
            else
            {
                sbBarcode.Append("0");
            }

            sbBarcode.Append(GROUP_SEPARATOR);
            sbBarcode.Append(this.ORGCountry);
            sbBarcode.Append(this.ORGState);
            sbBarcode.Append(this.ORGType);
            sbBarcode.Append(this.ORGID);
            sbBarcode.Append(GROUP_SEPARATOR);
            sbBarcode.Append(ORGName);

            sbBarcode.Append(GROUP_SEPARATOR);
            sbBarcode.Append(PID);
            sbBarcode.Append(GROUP_SEPARATOR);
            sbBarcode.Append(LastName);
            sbBarcode.Append(GROUP_SEPARATOR);
            sbBarcode.Append(FirstName);
            sbBarcode.Append(GROUP_SEPARATOR);
            sbBarcode.Append(Rank);

            sbBarcode.Append(GROUP_SEPARATOR);
            sbBarcode.Append(DOB);

            sbBarcode.Append(GROUP_SEPARATOR);
            sbBarcode.Append(BuildRecords(_quals));
            sbBarcode.Append('\u0004');  // EOT

            // An overlong result gives an empty string, not a truncated one, unless ignoreLength
            // is set. ValidateData passes true so it can measure the full length.
            if (!ignoreLength && sbBarcode.Length > BarcodeLength)
            {
                return string.Empty;
            }
            else
            {
                return sbBarcode.ToString();
            }
        }

        public override bool ValidateData(out IList<string> sMsg, bool bAdjustData)
        {
            // ValidateHeader creates sMsg, so header messages come first and field messages are
            // appended after them.
            bool isValid = ValidateHeader(out sMsg, bAdjustData);

            // Each text field is checked on its trimmed length. Only a field that passes is
            // rewritten, trimmed and upper-cased, and only when bAdjustData is set, so a failing
            // field keeps its original text.
            if (ORGName.Trim().Length < 1 || ORGName.Trim().Length > 35)
            {
                sMsg.Add("ORGName: Organization Name must be 1-35 chars");
                isValid = false;
            }
            else if (bAdjustData)
            {
                ORGName = ORGName.Trim().ToUpper();
            }
            if (PID.Trim().Length < 1 || PID.Trim().Length > 15)
            {
                sMsg.Add("PID: Personnel ID must be 1-15 chars");
                isValid = false;
            }
            else if (bAdjustData)
            {
                PID = PID.Trim().ToUpper();
            }
            if (LastName.Trim().Length < 1 || LastName.Trim().Length > 25)
            {
                sMsg.Add("LastName: Last Name must be 1-25 chars");
                isValid = false;
            }
            else if (bAdjustData)
            {
                LastName = LastName.Trim().ToUpper();
            }
            if (FirstName.Trim().Length < 1 || FirstName.Trim().Length > 25)
            {
                sMsg.Add("FirstName: First Name must be 1-25 chars");
                isValid = false;
            }
            else if (bAdjustData)
            {
                FirstName = FirstName.Trim().ToUpper();
            }
            if (Rank.Trim().Length < 1 || Rank.Trim().Length > 25)
            {
                sMsg.Add("Rank: Rank must be 1-25 chars");
                isValid = false;
            }
            else if (bAdjustData)
            {
                Rank = Rank.Trim().ToUpper();
            }
            // DOB is checked for length and then with ValidateDate, but it is never rewritten,
            // even with bAdjustData set.
            if (DOB.Trim().Length < 1 || DOB.Trim().Length > 10)
            {
                sMsg.Add("DOB: Date of Birth must be 1-10 chars in a date format");
                isValid = false;
            }
            else if (!ValidateDate(DOB))
            {
                sMsg.Add("DOB: Date of Birth is invalid");
                isValid = false;
            }

            // even if isValid fails above we can still verify Quals
            foreach (string s in _quals)
            {
                if (s.Trim().Length < 1 || s.Trim().Length > 10)
                {
                    sMsg.Add("Quals: Qualification must be 1-10 chars");
                    isValid = false;
                }
            }
  
            // if Quals forces us over size: drop quals until we don't
            if (isValid)
            {
                // This step runs only when every check passed. With bAdjustData set,
                // qualifications are removed from the end, regenerating each time, until the text
                // fits BarcodeLength or the list is empty. Without bAdjustData nothing is removed,
                // and an overlong result just adds the length message.
                string barcodeData = GenerateBarcodeString(true);
                while (barcodeData.Length > BarcodeLength
                    && _quals.Count > 0
                    && bAdjustData)
                {
                    _quals.RemoveAt(_quals.Count - 1);
                    barcodeData = GenerateBarcodeString(true);
                }
                // Removing every qualification can still leave the text too long, for example when
                // the names alone exceed BarcodeLength. In that case the data is reported invalid.
                if (barcodeData.Length > BarcodeLength)
                {
                    sMsg.Add(String.Format("Barcode length exceeds {0} characters", BarcodeLength));
                    isValid = false;
                }
            }
            
            return isValid;
        }
        #endregion
        #region ISalId implements -----------------------------------------------------------------------

        public Elledor.App.Common.Validate.Proxy.SalIdentity SalID
        {
            // Built fresh on each read from the organization code parts, PID and names. The ZZ
            // placeholders set by ParseV1 pass through unchanged.
            get { return new Elledor.App.Common.Validate.Proxy.SalIdentityResponder(ORGCountry, ORGState, ORGType, ORGID, PID, LastName, FirstName, int.MinValue); }
        }


        #endregion
    }
}
