/*
 * Holds a medical barcode as named groups of fields on top of OrganizationalBarcode, in place of
 * the hand-built positional text of the older medical class. The constructor registers one group
 * per value, each holding a single field with its own length range and value type. Every property
 * then reads or writes the stored text by passing the matching name constant twice, as group and
 * field name, to GetFieldValue or SetFieldValue. Medications and allergies are each kept as one
 * string, with entries joined by U+001E when set and split on it again when read. No parse, build
 * or validate method is overridden here, so those steps follow the base class.
 */
using System.Collections.Generic;
using System.Text;
using Elledor.App.Common.Validate.Proxy;

namespace Elledor.App.Common.Barcode
{
    /// <summary>
    /// Class to contain data and methods to create, or accept, Medical Barcodes
    /// </summary>
    public class CBarcodeMedicalV2 :
        OrganizationalBarcode,
        IMedicalBarcode
    {
        /// <summary>
        /// Each field is added as its own group, in this order, with the same length limits that
        /// the older class checks. The group and field names come from the constants below, and the
        /// properties look values up by these names, so they must stay in step.
        /// </summary>
        public CBarcodeMedicalV2()
            : base(BarcodeFactory.BarcodeType.Medical)
        {

            // The PID is the only required field, with a length of 1 to 15 characters.
            AddGroup(new CBarcodeGroup(FLDNAME_PID, FLDNAME_PID,
                 1, 15, false,
                new CBarcodeField(FLDNAME_PID, FLDNAME_PID, string.Empty
                    , BarcodeValueType.Alpha, 1, 15, true, false, new string[0], true)));

            // The physician name allows 0 to 50 characters, and, like every group after the PID,
            // an empty value is accepted.
            AddGroup(new CBarcodeGroup(FLDNAME_PHYSICIANNAME, FLDNAME_PHYSICIANNAME,
                 0, 50, false,
                new CBarcodeField(FLDNAME_PHYSICIANNAME, FLDNAME_PHYSICIANNAME, string.Empty
                    , BarcodeValueType.Alpha, 0, 50, false, false, new string[0], true)));


            // The physician phone allows 0 to 20 characters, the same range as the emergency
            // contact phone below.
            AddGroup(new CBarcodeGroup(FLDNAME_PHYSICIANPHONE, FLDNAME_PHYSICIANPHONE,
                 0, 20, false,
                new CBarcodeField(FLDNAME_PHYSICIANPHONE, FLDNAME_PHYSICIANPHONE, string.Empty
                    , BarcodeValueType.Alpha, 0, 20, false, false, new string[0], true)));

            // The insurance carrier allows 0 to 35 characters, the same range as the emergency
            // contact name.
            AddGroup(new CBarcodeGroup(FLDNAME_INSURANCECARRIER, FLDNAME_INSURANCECARRIER,
                 0, 35, false,
                new CBarcodeField(FLDNAME_INSURANCECARRIER, FLDNAME_INSURANCECARRIER, string.Empty
                    , BarcodeValueType.Alpha, 0, 35, false, false, new string[0], true)));


            // The constant's name is shortened, but its text is "PolicyNumber", and that text is
            // the key used for lookups.
            AddGroup(new CBarcodeGroup(FLDNAME_POLICYNUM, FLDNAME_POLICYNUM,
                0, 25, false,
               new CBarcodeField(FLDNAME_POLICYNUM, FLDNAME_POLICYNUM, string.Empty
                   , BarcodeValueType.Alpha, 0, 25, false, false, new string[0], true)));

            AddGroup(new CBarcodeGroup(FLDNAME_EMERGENCYCONTACT, FLDNAME_EMERGENCYCONTACT,
                 0, 35, false,
                new CBarcodeField(FLDNAME_EMERGENCYCONTACT, FLDNAME_EMERGENCYCONTACT, string.Empty
                    , BarcodeValueType.Alpha, 0, 35, false, false, new string[0], true)));


            AddGroup(new CBarcodeGroup(FLDNAME_EMERGENCYCONTACTPHONE, FLDNAME_EMERGENCYCONTACTPHONE,
                 0, 20, false,
                new CBarcodeField(FLDNAME_EMERGENCYCONTACTPHONE, FLDNAME_EMERGENCYCONTACTPHONE, string.Empty
                    , BarcodeValueType.Alpha, 0, 20, false, false, new string[0], true)));


            // The organ donor value is at most one character, and its minimum of 0 lets it stay
            // empty.
            AddGroup(new CBarcodeGroup(FLDNAME_ORGANDONOR, FLDNAME_ORGANDONOR,
                 0, 1, false,
                new CBarcodeField(FLDNAME_ORGANDONOR, FLDNAME_ORGANDONOR, string.Empty
                    , BarcodeValueType.Alpha, 0, 1, false, false, new string[0], true)));

            // The pulse is the only numeric field. All other fields are alpha.
            AddGroup(new CBarcodeGroup(FLDNAME_PULSE, FLDNAME_PULSE,
                 0, 3, false,
                new CBarcodeField(FLDNAME_PULSE, FLDNAME_PULSE, string.Empty
                    , BarcodeValueType.Numeric, 0, 3, false, false, new string[0], true)));

            // Blood pressure allows up to 7 characters: "120/80" uses 6 and "140/100" uses all 7.
            AddGroup(new CBarcodeGroup(FLDNAME_BLOODPRESSURE, FLDNAME_BLOODPRESSURE,
                 0, 7, false,
                new CBarcodeField(FLDNAME_BLOODPRESSURE, FLDNAME_BLOODPRESSURE, string.Empty
                    , BarcodeValueType.Alpha, 0, 7, false, false, new string[0], true)));
            // Blood type allows up to 3 characters, so a value such as "AB+" fills the whole
            // range.
            AddGroup(new CBarcodeGroup(FLDNAME_BLOODTYPE, FLDNAME_BLOODTYPE,
                 0, 3, false,
                new CBarcodeField(FLDNAME_BLOODTYPE, FLDNAME_BLOODTYPE, string.Empty
                    , BarcodeValueType.Alpha, 0, 3, false, false, new string[0], true)));
            // Gender is given only a length range of 0 to 1 characters here. There is no separate
            // M or F comparison like the one in the older class.
            AddGroup(new CBarcodeGroup(FLDNAME_GENDER, FLDNAME_GENDER,
                0, 1, false,
               new CBarcodeField(FLDNAME_GENDER, FLDNAME_GENDER, string.Empty
                   , BarcodeValueType.Alpha, 0, 1, false, false, new string[0], true)));
            // Religion allows 0 to 25 characters, the same limit as the policy number.
            AddGroup(new CBarcodeGroup(FLDNAME_RELIGION, FLDNAME_RELIGION,
                 0, 25, false,
                new CBarcodeField(FLDNAME_RELIGION, FLDNAME_RELIGION, string.Empty
                    , BarcodeValueType.Alpha, 0, 25, false, false, new string[0], true)));


            // Medications and allergies are repeatable groups limited to MAX_LENGTH in total. Each
            // item is limited to 25 characters, which matches the per-entry check in the older
            // class.
            AddGroup(new CBarcodeGroup("Medications", FLDNAME_MEDICATION,
                0, CBarcodeMedicalV2.MAX_LENGTH, true,
                new CBarcodeField("Medications", FLDNAME_MEDICATION, string.Empty
                    , BarcodeValueType.Alpha, 0, 25, false, false, new string[0], true)));


            // Allergies use the same setup as medications: the same total limit and the same
            // 25-character limit for each item.
            AddGroup(new CBarcodeGroup("Allergies", FLDNAME_ALLERGY,
                0, CBarcodeMedicalV2.MAX_LENGTH, true,
                new CBarcodeField("Allergies", FLDNAME_ALLERGY, string.Empty
                    , BarcodeValueType.Alpha, 0, 25, false, false, new string[0], true)));

        }

        /// <summary>
        /// Each text is the key for both the group and its field, and it equals the name of the
        /// property that uses it. For example, FLDNAME_PULSE holds "PulseResting".
        /// </summary>
        public const string FLDNAME_PID = "PID";
        public const string FLDNAME_PHYSICIANNAME = "PhysicianName";
        public const string FLDNAME_PHYSICIANPHONE = "PhysicianPhone";
        public const string FLDNAME_INSURANCECARRIER = "InsuranceCarrier";
        public const string FLDNAME_POLICYNUM = "PolicyNumber";
        public const string FLDNAME_EMERGENCYCONTACT = "EmergencyContact";
        public const string FLDNAME_EMERGENCYCONTACTPHONE = "EmergencyContactPhone";
        public const string FLDNAME_ORGANDONOR = "OrganDonor";
        public const string FLDNAME_PULSE = "PulseResting";
        public const string FLDNAME_BLOODPRESSURE = "BloodPressure";
        public const string FLDNAME_BLOODTYPE = "BloodType";
        public const string FLDNAME_GENDER = "Gender";
        public const string FLDNAME_RELIGION = "Religion";
        public const string FLDNAME_MEDICATION = "Medication";
        public const string FLDNAME_ALLERGY = "Allergy";



        /// <summary>
        /// This reads and writes through the group and field named by the constant. Changing a
        /// constant's text changes which stored value is used.
        /// </summary>
        public string PID
        {
            // The stored text is returned as it is, with no trimming or change of case.
            get { return base.GetFieldValue(FLDNAME_PID, FLDNAME_PID); }
            // The value is passed through unchanged, so any trimming or upper-casing has to happen
            // before it is assigned.
            set { base.SetFieldValue(FLDNAME_PID, FLDNAME_PID, value); }
        }

        public string PhysicianName
        {
            get { return base.GetFieldValue(FLDNAME_PHYSICIANNAME, FLDNAME_PHYSICIANNAME); }
            set { base.SetFieldValue(FLDNAME_PHYSICIANNAME, FLDNAME_PHYSICIANNAME, value); }
        }

        public string PhysicianPhone
        {
            get { return base.GetFieldValue(FLDNAME_PHYSICIANPHONE, FLDNAME_PHYSICIANPHONE); }
            set { base.SetFieldValue(FLDNAME_PHYSICIANPHONE, FLDNAME_PHYSICIANPHONE, value); }
        }

        public string InsuranceCarrier
        {
            get { return base.GetFieldValue(FLDNAME_INSURANCECARRIER, FLDNAME_INSURANCECARRIER); }
            set { base.SetFieldValue(FLDNAME_INSURANCECARRIER, FLDNAME_INSURANCECARRIER, value); }
        }

        public string PolicyNumber
        {
            get { return base.GetFieldValue(FLDNAME_POLICYNUM, FLDNAME_POLICYNUM); }
            set { base.SetFieldValue(FLDNAME_POLICYNUM, FLDNAME_POLICYNUM, value); }
        }
        public string EmergencyContact
        {
            get { return base.GetFieldValue(FLDNAME_EMERGENCYCONTACT, FLDNAME_EMERGENCYCONTACT); }
            set { base.SetFieldValue(FLDNAME_EMERGENCYCONTACT, FLDNAME_EMERGENCYCONTACT, value); }
        }
        public string EmergencyContactPhone
        {
            get { return base.GetFieldValue(FLDNAME_EMERGENCYCONTACTPHONE, FLDNAME_EMERGENCYCONTACTPHONE); }
            set { base.SetFieldValue(FLDNAME_EMERGENCYCONTACTPHONE, FLDNAME_EMERGENCYCONTACTPHONE, value); }
        }
        public string OrganDonor
        {
            get { return base.GetFieldValue(FLDNAME_ORGANDONOR, FLDNAME_ORGANDONOR); }
            set { base.SetFieldValue(FLDNAME_ORGANDONOR, FLDNAME_ORGANDONOR, value); }
        }
        public string PulseResting
        {
            get { return base.GetFieldValue(FLDNAME_PULSE, FLDNAME_PULSE); }
            set { base.SetFieldValue(FLDNAME_PULSE, FLDNAME_PULSE, value); }
        }
        public string BloodPressure
        {
            get { return base.GetFieldValue(FLDNAME_BLOODPRESSURE, FLDNAME_BLOODPRESSURE); }
            set { base.SetFieldValue(FLDNAME_BLOODPRESSURE, FLDNAME_BLOODPRESSURE, value); }
        }
        public string BloodType
        {
            get { return base.GetFieldValue(FLDNAME_BLOODTYPE, FLDNAME_BLOODTYPE); }
            set { base.SetFieldValue(FLDNAME_BLOODTYPE, FLDNAME_BLOODTYPE, value); }
        }
        public string Gender
        {
            get { return base.GetFieldValue(FLDNAME_GENDER, FLDNAME_GENDER); }
            set { base.SetFieldValue(FLDNAME_GENDER, FLDNAME_GENDER, value); }
        }
        public string Religion
        {
            get { return base.GetFieldValue(FLDNAME_RELIGION, FLDNAME_RELIGION); }
            set { base.SetFieldValue(FLDNAME_RELIGION, FLDNAME_RELIGION, value); }
        }
        public List<string> Medication
        {
            get
            {
                List<string> Medication = new List<string>();
                // Splitting an empty stored value yields one empty string, so the list always has
                // at least one element, even when nothing was set. The list is a fresh copy, so
                // changes to it are not stored until it is assigned back.
                string[] szMed = base.GetFieldValue(FLDNAME_MEDICATION, FLDNAME_MEDICATION).Split('\u001E');
                foreach (string med in szMed)
                    Medication.Add(med);
                return Medication;
            }
            set
            {
                StringBuilder sb = new StringBuilder();
                foreach (string med in value)
                {
                    if (sb.Length > 0)
                        sb.Append('\u001E');
                    sb.Append(med);
                }
                base.SetFieldValue(FLDNAME_MEDICATION, FLDNAME_MEDICATION, sb.ToString());
            }
        }
        public List<string> Allergy
        {
            get
            {
                List<string> Allergy = new List<string>();
                // As with medications, an empty stored value comes back as a list holding one
                // empty string.
                string[] szAlr = base.GetFieldValue(FLDNAME_ALLERGY, FLDNAME_ALLERGY).Split('\u001E');
                foreach (string alr in szAlr)
                    Allergy.Add(alr);
                return Allergy;
            }
            set
            {
                StringBuilder sb = new StringBuilder();
                // Allergies are joined in the same way as medications, so leading empty entries
                // are dropped here as well.
                foreach (string alr in value)
                {
                    if (sb.Length > 0)
                        sb.Append('\u001E');
                    sb.Append(alr);
                }
                base.SetFieldValue(FLDNAME_ALLERGY, FLDNAME_ALLERGY, sb.ToString());
            }
        }




        #region Interface ISalID, IRawBarcode, ICustomerBarcode

        /// <summary>
        /// As in the older class, the PID is passed twice, with int.MinValue as the numeric
        /// argument.
        /// </summary>
        public SalIdentity SalID
        {
            get
            {
                // A new identity object is built on every read, so two reads give separate
                // instances that hold the same values.
                return new SalIdentityMedical(
                        this.ORGCountry, this.ORGState, this.ORGType, this.ORGID,
                        this.PID, this.PID, int.MinValue);
            }
        }


        /// <summary>
        /// The format matches the older medical class, so both classes print the same identity text
        /// for the same origin and PID.
        /// </summary>
        public override string BarcodeIdentity()
        {
            return string.Format("Medical: {0}.{1}.{2}.{3}\t ID: {4}",
                this.ORGCountry, this.ORGState, this.ORGType, this.ORGID, this.PID);
        }
        #endregion
    }
}
