/*
 * Holds one medical record for a barcode: it reads the values from scanned text, checks and
 * normalizes them, and writes them out as a barcode string. OnHandles decides whether scanned text
 * is in the V1 medical layout; if it is, ParseV1 splits it into the backing fields and fills the
 * organization header from the base class with placeholders. ValidateData checks lengths, can trim
 * and upper-case values in place, and calls GenerateBarcodeString to measure the total length. The
 * layout written is not the V1 layout read: it uses the group separator, carries an organization
 * header, and puts medications and allergies last.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Elledor.App.Common.Barcode
{
    /// <summary>
    /// Class to contain data and methods to create, or accept, Medical Barcodes
    /// </summary>
    internal class CBarcodeMedical : CBarcodeBase, 
        IMedicalBarcode
    {
        #region Properties - contains allowed values & defaults



        #region Private Members

        /// <summary>
        /// Scalar values start as empty strings and both lists start empty. ParseV1 fills these
        /// fields, ValidateData may rewrite them trimmed and upper-cased, and GenerateBarcodeString
        /// writes them out in its own order.
        /// </summary>
        private string _pid = string.Empty;
        private string _physicianName = string.Empty;
        private string _physicianPhone = string.Empty;
        private string _insuranceCarrier = string.Empty;
        private string _policyNumber = string.Empty;
        private string _emergencyContact = string.Empty;
        private string _emergencyContactPhone = string.Empty;
        private string _organDonor = string.Empty;
        private string _pulseResting = string.Empty;
        private string _bloodPressure = string.Empty;
        private string _bloodType = string.Empty;
        private string _gender = string.Empty;
        private string _religion = string.Empty;
        private List<string> _medication = new List<string>();
        private List<string> _allergy = new List<string>();

        #endregion

        #region Parsing Offsets

        /// <summary>
        /// Indexes into the field array that ParseV1 gets by splitting on the original separator.
        /// Each position is one past the previous, so PID is 0 and religion is 16, giving 17
        /// fields. Allergies and medications each have exactly two slots.
        /// </summary>
        protected internal const int V1_PID_POS = 0;
        protected internal const int V1_PHYSICIAN_NAME_POS = 1 + V1_PID_POS;
        protected internal const int V1_PHYSICIAN_PHONE_POS = 1 + V1_PHYSICIAN_NAME_POS;
        protected internal const int V1_INSURANCE_CARRIER_POS = 1 + V1_PHYSICIAN_PHONE_POS;
        protected internal const int V1_POLICY_NUMBER_POS = 1 + V1_INSURANCE_CARRIER_POS;
        protected internal const int V1_EMERGENCY_CONTACT_POS = 1 + V1_POLICY_NUMBER_POS;
        protected internal const int V1_EMERGENCY_CONTACT_PHONE_POS = 1 + V1_EMERGENCY_CONTACT_POS;
        protected internal const int V1_ALLERGY_1_POS = 1 + V1_EMERGENCY_CONTACT_PHONE_POS;
        protected internal const int V1_ALLERGY_2_POS = 1 + V1_ALLERGY_1_POS;
        protected internal const int V1_MEDICATION_1_POS = 1 + V1_ALLERGY_2_POS;
        protected internal const int V1_MEDICATION_2_POS = 1 + V1_MEDICATION_1_POS;
        protected internal const int V1_ORGAN_DONOR_POS = 1 + V1_MEDICATION_2_POS;
        protected internal const int V1_PULSE_RESTING_POS = 1 + V1_ORGAN_DONOR_POS;
        protected internal const int V1_BLOOD_PRESSURE_POS = 1 + V1_PULSE_RESTING_POS;
        protected internal const int V1_BLOOD_TYPE_POS = 1 + V1_BLOOD_PRESSURE_POS;
        protected internal const int V1_GENDER_POS = 1 + V1_BLOOD_TYPE_POS;
        protected internal const int V1_RELIGION_POS = 1 + V1_GENDER_POS;

        #endregion

        /// <summary>
        /// The getter returns the live list, so items a caller adds here are validated and
        /// generated. The setter replaces the list object itself.
        /// </summary>
        public List<string> Allergy
        {
            get { return _allergy; }
            set { _allergy = value; }
        }
        public string BloodPressure
        {
            get { return _bloodPressure; }
            set { _bloodPressure = value; }
        }
        public string BloodType
        {
            get { return _bloodType; }
            set { _bloodType = value; }
        }
        public string EmergencyContact
        {
            get { return _emergencyContact; }
            set { _emergencyContact = value; }
        }
        public string EmergencyContactPhone
        {
            get { return _emergencyContactPhone; }
            set { _emergencyContactPhone = value; }
        }
        public string Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }
        public string InsuranceCarrier
        {
            get { return _insuranceCarrier; }
            set { _insuranceCarrier = value; }
        }
        public List<string> Medication
        {
            get { return _medication; }
            set { _medication = value; }
        }
        public string OrganDonor
        {
            get { return _organDonor; }
            set { _organDonor = value; }
        }
        public string PhysicianName
        {
            get { return _physicianName; }
            set { _physicianName = value; }
        }
        public string PhysicianPhone
        {
            get { return _physicianPhone; }
            set { _physicianPhone = value; }
        }
        public string PID
        {
            get { return _pid; }
            set { _pid = value; }
        }
        public string PolicyNumber
        {
            get { return _policyNumber; }
            set { _policyNumber = value; }
        }
        public string PulseResting
        {
            get { return _pulseResting; }
            set { _pulseResting = value; }
        }
        public string Religion
        {
            get { return _religion; }
            set { _religion = value; }
        }

        #endregion

        #region Overrides of CBarcodeBase
        /// <summary>
        /// Accepts only text whose first character is the medical type character and whose first
        /// original separator appears at index 26 or earlier. It returns an empty list after
        /// parsing and null when the text is not this format.
        /// </summary>
        protected override IList<string> OnHandles(string sBarcodeData)
        {
            int iPos = sBarcodeData.IndexOf(Convert.ToChar(ASC_ORIG_SEP));  //END of Version #
            // The separator index is checked, so a separator at index 9 passes, while one at index
            // 30 or none at all (IndexOf gives -1) gives null. The text between the leading
            // character and the first separator can therefore be at most 25 characters long.
            if (sBarcodeData[0] == Convert.ToChar(ASC_MEDICAL) && 0 <= iPos && iPos <= 26) //V1 Parsing
            {
                ParseV1(sBarcodeData);
                return new List<string>();
            }
            return null;
        }
        /// <summary>
        /// Overwrites the scalar fields and the base-class organization header, but only adds to
        /// the allergy and medication lists, which keeps any entries they already hold.
        /// </summary>
        private void ParseV1(string sBarcodeData)
        {
            string[] sFields;
            string sAddition = string.Empty;

            // Substring(1) drops the leading type character before splitting on the single
            // separator character. Two separators in a row give an empty field, so positions stay
            // aligned when a value is blank.
            sFields = sBarcodeData.Substring(1).Split(
                    Convert.ToChar(ASC_ORIG_SEP).ToString().ToCharArray());

            if (null != sFields && 0 < sFields.Length)
            {
                sAddition = string.Empty;
                // The V1 layout carries no organization data, so fixed placeholder codes and
                // UNKNOWN_ORGID stand in for it.
                base.ORGCountry = "ZZ";
                base.ORGState = "ZZ";
                base.ORGType = "Z";
                base.ORGID = UNKNOWN_ORGID;

                // Every read is guarded by the array length, so a short barcode leaves its
                // trailing fields empty. For example, text with only two fields sets PID and
                // physician name and clears everything from physician phone onward.
                _pid = (sFields.Length > V1_PID_POS) ? sFields[V1_PID_POS].Trim() : string.Empty;
                _physicianName = (sFields.Length > V1_PHYSICIAN_NAME_POS) ? sFields[V1_PHYSICIAN_NAME_POS].Trim() : string.Empty;
                _physicianPhone = (sFields.Length > V1_PHYSICIAN_PHONE_POS) ? sFields[V1_PHYSICIAN_PHONE_POS].Trim() : string.Empty;
                _insuranceCarrier = (sFields.Length > V1_INSURANCE_CARRIER_POS) ? sFields[V1_INSURANCE_CARRIER_POS].Trim() : string.Empty;
                _policyNumber = (sFields.Length > V1_POLICY_NUMBER_POS) ? sFields[V1_POLICY_NUMBER_POS].Trim() : string.Empty;
                _emergencyContact = (sFields.Length > V1_EMERGENCY_CONTACT_POS) ? sFields[V1_EMERGENCY_CONTACT_POS].Trim() : string.Empty;
                _emergencyContactPhone = (sFields.Length > V1_EMERGENCY_CONTACT_PHONE_POS) ? sFields[V1_EMERGENCY_CONTACT_PHONE_POS].Trim() : string.Empty;
                // Blank allergy and medication slots are skipped, so a barcode with one allergy
                // adds one list entry, not two.
                sAddition = (sFields.Length > V1_ALLERGY_1_POS) ? sFields[V1_ALLERGY_1_POS].Trim() : string.Empty;
                if (sAddition != string.Empty)
                    _allergy.Add(sAddition);
                sAddition = (sFields.Length > V1_ALLERGY_2_POS) ? sFields[V1_ALLERGY_2_POS].Trim() : string.Empty;
                if (sAddition != string.Empty)
                    _allergy.Add(sAddition);
                sAddition = (sFields.Length > V1_MEDICATION_1_POS) ? sFields[V1_MEDICATION_1_POS].Trim() : string.Empty;
                if (sAddition != string.Empty)
                    _medication.Add(sAddition);
                sAddition = (sFields.Length > V1_MEDICATION_2_POS) ? sFields[V1_MEDICATION_2_POS].Trim() : string.Empty;
                if (sAddition != string.Empty)
                    _medication.Add(sAddition);
                _organDonor = (sFields.Length > V1_ORGAN_DONOR_POS) ? sFields[V1_ORGAN_DONOR_POS].Trim() : string.Empty;
                _pulseResting = (sFields.Length > V1_PULSE_RESTING_POS) ? sFields[V1_PULSE_RESTING_POS].Trim() : string.Empty;
                _bloodPressure = (sFields.Length > V1_BLOOD_PRESSURE_POS) ? sFields[V1_BLOOD_PRESSURE_POS].Trim() : string.Empty;
                _bloodType = (sFields.Length > V1_BLOOD_TYPE_POS) ? sFields[V1_BLOOD_TYPE_POS].Trim() : string.Empty;
                _gender = (sFields.Length > V1_GENDER_POS) ? sFields[V1_GENDER_POS].Trim() : string.Empty;
                _religion = (sFields.Length > V1_RELIGION_POS) ? sFields[V1_RELIGION_POS].Trim() : string.Empty;
            }
        }


        /// <summary>
        /// Generate a string based on Barcode Data
        /// </summary>
        /// <param name="bIgnoreLength"></param>
        /// <returns>'string' containing barcode data</returns>
        protected override string GenerateBarcodeString(bool bIgnoreLength)
        {
            // The output starts with the literal prefix, the medical type character and two fixed
            // literals, followed by the organization header section.
            StringBuilder sb = new StringBuilder("ELLEDOR");
            sb.Append(Convert.ToChar(ASC_MEDICAL));
            sb.Append("02");
            sb.Append("0");

            // Country, state, type and ID are joined with no separator between them, so their
            // lengths alone mark where each part ends.
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(this.ORGCountry);
            sb.Append(this.ORGState);
            sb.Append(this.ORGType);
            sb.Append(this.ORGID);

            // The scalar fields follow, each preceded by a group separator, in this order: PID,
            // physician, insurance, emergency contact, then the clinical fields and religion.
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_pid);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_physicianName);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_physicianPhone);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_insuranceCarrier);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_policyNumber);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_emergencyContact);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_emergencyContactPhone);

            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_organDonor);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_pulseResting);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_bloodPressure);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_bloodType);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_gender);
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(_religion);

            // Medications come before allergies here, the reverse of the V1 slot order.
            // BuildRecords turns each list into one section.
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(this.BuildRecords(_medication));
            sb.Append(Convert.ToChar(ASC_GS));
            sb.Append(this.BuildRecords(_allergy));

            // The end-of-transmission character closes the string and counts toward its length.
            sb.Append(Convert.ToChar(ASC_EOT));

            // An empty string is returned when the result is too long, unless bIgnoreLength is
            // set. ValidateData passes true so that it can measure the full length and report it.
            if (!bIgnoreLength && sb.Length > BarcodeLength)
                return string.Empty;

            return sb.ToString();
        }

        /// <summary>
        /// Same as ValiateData but return a List of Strings
        /// </summary>
        /// <param name="sMsg"></param>
        /// <param name="bAdjustData"></param>
        /// <returns></returns>
        public override bool ValidateData(out IList<string> sMsg, bool bAdjustData)
        {
            // Header checks run first and create the message list that every later check adds to.
            // Each failed check adds its own message and clears bOk, and checking continues, so
            // one call reports every problem found.
            bool bOk = ValidateHeader(out sMsg, bAdjustData);

            // The upper bound is V1_GENDER_POS, which evaluates to 15 and matches the message. PID
            // is the only field that must not be blank.
            if (_pid.Trim().Length < 1 || _pid.Trim().Length > CBarcodeMedical.V1_GENDER_POS)
            {
                sMsg.Add("PID: Personnel ID must be 1-15 chars");
                bOk = false;
            }
            else if (bAdjustData)
                _pid = _pid.Trim().ToUpper();

            if (_physicianName.Trim().Length > 50)
            {
                sMsg.Add("PhysicianName: Physician Name must 0-50 chars");
                bOk = false;
            }
            else if (bAdjustData)
                _physicianName = _physicianName.Trim().ToUpper();

            // Physician phone, resting pulse and blood pressure are checked for length but never
            // trimmed or upper-cased, even when bAdjustData is set.
            if (_physicianPhone.Trim().Length > 20)
            {
                sMsg.Add("PhysicianPhone: Physician Phone Number must 0-20 chars");
                bOk = false;
            }

            if (_insuranceCarrier.Trim().Length > 35)
            {
                sMsg.Add("InsuranceCarrier: Insurance Carrier must 0-35 chars");
                bOk = false;
            }
            else if (bAdjustData)
                _insuranceCarrier = _insuranceCarrier.Trim().ToUpper();

            if (_policyNumber.Trim().Length > 25)
            {
                sMsg.Add("PolicyNumber: Policy Number must 0-25 chars");
                bOk = false;
            }
            else if (bAdjustData)
                _policyNumber = _policyNumber.Trim().ToUpper();

            if (_emergencyContact.Trim().Length > 35)
            {
                sMsg.Add("EmergencyContact: Emergency Contact must 0-35 chars");
                bOk = false;
            }
            else if (bAdjustData)
                _emergencyContact = _emergencyContact.Trim().ToUpper();

            if (_emergencyContactPhone.Trim().Length > 20)
            {
                sMsg.Add("EmergencyContactPhone: Emergency Contact Phone must 0-20 chars");
                bOk = false;
            }
            else if (bAdjustData)
                _emergencyContactPhone = _emergencyContactPhone.Trim().ToUpper();

            // Empty passes, so only a value of two or more characters fails here.
            if (_organDonor.Trim().Length > 1)
            {
                sMsg.Add("OrganDonor: Organ Donor must 1 char");
                bOk = false;
            }
            else if (bAdjustData)
                _organDonor = _organDonor.Trim().ToUpper();

            if (_pulseResting.Trim().Length > 3)
            {
                sMsg.Add("PulseResting: Pulse Resting must 0-3 chars");
                bOk = false;
            }

            if (_bloodPressure.Trim().Length > 7)
            {
                sMsg.Add("BloodPressure: Blood Pressure must 0-7 chars");
                bOk = false;
            }

            if (_bloodType.Trim().Length > 3)
            {
                sMsg.Add("BloodType: Blood Type must 0-3 chars");
                bOk = false;
            }
            else if (bAdjustData)
                _bloodType = _bloodType.Trim().ToUpper();

            // A trimmed value longer than one character always fails, because it can never equal a
            // one-letter string. An empty value or any single character passes, and is upper-cased
            // when bAdjustData is set; for example, "m" becomes "M" and "MALE" fails.
            if (_gender.Trim().Length > 1)
            {
                if (_gender.Trim().ToUpper() != "F" && _gender.Trim().ToUpper() != "M")
                {
                    sMsg.Add("Gender: Gender must be 'M' or 'F'");
                    bOk = false;
                }
                else if (bAdjustData)
                    _gender = _gender.Trim().ToUpper();
            }
            else if (bAdjustData)
                _gender = _gender.Trim().ToUpper();

            if (_religion.Trim().Length > 25)
            {
                sMsg.Add("Religion: Religion must 0-25 chars");
                bOk = false;
            }
            else if (bAdjustData)
                _religion = _religion.Trim().ToUpper();

            // Each entry longer than 25 characters adds its own message, so two long medications
            // give two identical messages. List entries are never adjusted.
            foreach (string sAddition in _medication)
            {
                if (sAddition.Trim().Length > 25)
                {
                    sMsg.Add("Medication: Medication must 0-25 chars");
                    bOk = false;
                }
            }

            foreach (string sAddition in _allergy)
            {
                if (sAddition.Trim().Length > 25)
                {
                    sMsg.Add("Allergy: Allergy must 0-25 chars");
                    bOk = false;
                }
            }


            // The length check runs only when every earlier check passed.
            // GenerateBarcodeString(true) returns the full string, and its length is compared
            // against BarcodeLength.
            if (bOk && this.GenerateBarcodeString(true).Length > BarcodeLength)
            {
                sMsg.Add(string.Format("Barcode Length Exceeds {0} Chars", BarcodeLength.ToString()));
                bOk = false;
            }


            // A record with nothing but a PID and header is rejected: every optional field blank,
            // gender blank or "U", and both lists empty. No message is added in this case, so the
            // caller can get false together with an empty message list.
            if (_physicianName.Trim().Length == 0
                && _physicianPhone.Trim().Length == 0
                && _insuranceCarrier.Trim().Length == 0
                && _policyNumber.Trim().Length == 0
                && _emergencyContact.Trim().Length == 0
                && _emergencyContactPhone.Trim().Length == 0
                && _organDonor.Trim().Length == 0
                && _pulseResting.Trim().Length == 0
                && _bloodPressure.Trim().Length == 0
                && _bloodType.Trim().Length == 0
               )
                if (_gender.Trim().Length == 0
                    || _gender.Trim() == "U"
                    )
                    if (_religion.Trim().Length == 0
                         && _medication.Count == 0
                         && _allergy.Count == 0
                        )
                        bOk = false;

            return bOk;
        }

        #endregion

        #region Interface ISalID, IRawBarcode, ICustomerBarcode

        /// <summary>
        /// A new identity object is built on each read from the current header values, with PID
        /// passed for both identifier arguments.
        /// </summary>
        public Elledor.App.Common.Validate.Proxy.SalIdentity SalID
        {
            get
            {
                return new Elledor.App.Common.Validate.Proxy.SalIdentityMedical(
                        this.ORGCountry, this.ORGState, this.ORGType, this.ORGID,
                        this.PID, this.PID, int.MinValue);
            }
        }


        /// <summary>
        /// After ParseV1 this gives "Medical: ZZ.ZZ.Z." followed by UNKNOWN_ORGID, a tab, and " ID:
        /// " with the PID.
        /// </summary>
        public override string BarcodeIdentity()
        {
            return string.Format("Medical: {0}.{1}.{2}.{3}\t ID: {4}",
                this.ORGCountry, this.ORGState, this.ORGType, this.ORGID, this.PID);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CBarcodeMedical()
        {
        }

        #endregion
    }
}
