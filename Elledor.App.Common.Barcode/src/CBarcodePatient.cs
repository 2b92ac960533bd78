/*
 * Describes the patient barcode as a list of named groups, each holding one or more typed fields,
 * which the constructor registers with the base definition in a fixed sequence. Every property
 * reads or writes its value through GetFieldValue and SetFieldValue, addressed first by a group
 * name and then by a field name. The base definition therefore owns all storage, and the class
 * keeps no state of its own. Triage priority and gender are the groups that hold a code field
 * beside a text field. Special needs keeps several entries in one field, joined by a record
 * separator. BarcodeIdentity and SalID build summaries from the identity code and the names.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Elledor.App.Common.Barcode
{
    public class CBarcodePatient : CBarcodeDefinition, IPatientBarcode, Elledor.App.Common.Validate.Interfaces.ISalID
    {

        /// <summary>
        /// These are the group and field keys. A group holding one field uses the same constant as
        /// both its group name and its field name, so the accessors for such fields pass one
        /// constant twice. The priority and gender groups share their group string with their text
        /// field.
        /// </summary>
        private const string GRPNAME_PRIORITY = "TriagePriority";
        private const string FLDNAME_PRIORITYCODE = "TriagePriorityCode";
        private const string FLDNAME_PRIORITY = "TriagePriority";
        private const string GRPNAME_GENDER = "Gender";
        private const string FLDNAME_GENDERCODE = "GenderCode";
        private const string FLDNAME_GENDER = "Gender";
        private const string GRPNAME_ADDRESS = "Address";
        private const string FLDNAME_ADDRESSLINE = "AddressLine";
        private const string FLDNAME_BIRTHDATE = "BirthDate";
        private const string FLDNAME_CITY = "AddressCity";
        private const string FLDNAME_CLASS = "Class";
        private const string FLDNAME_FIRSTNAME = "FirstName";
        private const string FLDNAME_IDENTITYCODE = "IdentityCode";
        private const string FLDNAME_LASTNAME = "LastName";
        private const string FLDNAME_PARENTIDENTITYCODE = "ParentIdentityCode";
        private const string FLDNAME_POSTALCODE = "PostalCode";
        private const string FLDNAME_SPECIALNEEDS = "SpecialNeeds";
        private const string FLDNAME_STATE = "StateTerritoryCode";
        private const string FLDNAME_TRIAGETIMEUTC = "TriageUniversalTime";

        /// <summary>
        /// This separator is placed between special needs entries when they are packed into one
        /// field value, and the stored text is split on it when read back.
        /// </summary>
        private const char RECORD_SEPARATOR = '\u001E';

        public CBarcodePatient()
            : base(BarcodeFactory.BarcodeType.Patient)
        {
            // Identity code passes 1 as its lower number, where the name and address groups pass
            // 0. It also passes true, false as trailing flags, the same pattern the triage groups
            // use.
            AddGroup(new CBarcodeGroup("Identity Code", FLDNAME_IDENTITYCODE, 1, 15, false, new CBarcodeField("Identity Code", FLDNAME_IDENTITYCODE, string.Empty, BarcodeValueType.Alpha, 1, 15, true, false)));

            // The priority code accepts only the listed values 0 through 4, given as trailing
            // arguments. The text field next to it takes up to 15 characters.
            AddGroup(new CBarcodeGroup("Triage Priority", GRPNAME_PRIORITY, 2, 11, false,
                new CBarcodeField("Triage Priority Code", FLDNAME_PRIORITYCODE, string.Empty, BarcodeValueType.Numeric, 1, 1, true, false, "0", "1", "2", "3", "4"),
                new CBarcodeField("Triage Priority", FLDNAME_PRIORITY, string.Empty, BarcodeValueType.Alpha, 1, 15, true, false)
                ));

            // Lower and upper numbers are both 14, which fixes the width at 14 characters, the
            // length of a yyyyMMddHHmmss timestamp.
            AddGroup(new CBarcodeGroup("Triage Universal Time", FLDNAME_TRIAGETIMEUTC, 14, 14, false, new CBarcodeField("Triage Universal Time", FLDNAME_TRIAGETIMEUTC, string.Empty, BarcodeValueType.DateTime, 14, 14, true, false)));

            AddGroup(new CBarcodeGroup("First Name", FLDNAME_FIRSTNAME, 0, 25, false, new CBarcodeField("First Name", FLDNAME_FIRSTNAME, string.Empty, BarcodeValueType.Alpha, 0, 25)));
            AddGroup(new CBarcodeGroup("Last Name", FLDNAME_LASTNAME, 0, 25, false, new CBarcodeField("Last Name", FLDNAME_LASTNAME, string.Empty, BarcodeValueType.Alpha, 0, 25)));

            // Gender code allows only F, M or U, and the text field beside it is capped at 10
            // characters.
            AddGroup(new CBarcodeGroup(GRPNAME_GENDER, GRPNAME_GENDER, 0, 11, false,
                new CBarcodeField("Gender Code", FLDNAME_GENDERCODE, string.Empty, BarcodeValueType.Numeric, 0, 1, "F", "M", "U"),
                new CBarcodeField("Gender", FLDNAME_GENDER, string.Empty, BarcodeValueType.Alpha, 0, 10)
                ));
            AddGroup(new CBarcodeGroup("Birth Date", FLDNAME_BIRTHDATE, 0, 10, false, new CBarcodeField("Birth Date", FLDNAME_BIRTHDATE, string.Empty, BarcodeValueType.Date, 0, 10)));
            // Class accepts a single character from A, C or P.
            AddGroup(new CBarcodeGroup(FLDNAME_CLASS, FLDNAME_CLASS, 0, 1, false, new CBarcodeField(FLDNAME_CLASS, FLDNAME_CLASS, string.Empty, BarcodeValueType.Alpha, 0, 1, "A", "C", "P")));

            AddGroup(new CBarcodeGroup(GRPNAME_ADDRESS, GRPNAME_ADDRESS, 0, 35, false, new CBarcodeField("Address Line", FLDNAME_ADDRESSLINE, string.Empty, BarcodeValueType.Alpha, 0, 35)));
            AddGroup(new CBarcodeGroup("Address City", FLDNAME_CITY, 0, 25, false, new CBarcodeField("Address City", FLDNAME_CITY, string.Empty, BarcodeValueType.Alpha, 0, 25)));
            AddGroup(new CBarcodeGroup("State Territory Code", FLDNAME_STATE, 0, 2, false, new CBarcodeField("State Territory Code", FLDNAME_STATE, string.Empty, BarcodeValueType.Alpha, 0, 2)));

            AddGroup(new CBarcodeGroup("Postal Code", FLDNAME_POSTALCODE, 0, 10, false, new CBarcodeField("Postal Code", FLDNAME_POSTALCODE, string.Empty, BarcodeValueType.Alpha, 0, 10)));
            AddGroup(new CBarcodeGroup("Parent Identity Code", FLDNAME_PARENTIDENTITYCODE, 0, 15, false, new CBarcodeField("Parent Identity Code", FLDNAME_PARENTIDENTITYCODE, string.Empty, BarcodeValueType.Alpha, 0, 15)));
            // Special needs is the only group here passing MAX_LENGTH as its upper number and true
            // as the fifth argument, while each entry stays within 0 to 3 characters. The
            // SpecialNeeds property stores all its entries joined in this one field.
            AddGroup(new CBarcodeGroup("Special Needs", FLDNAME_SPECIALNEEDS, 0, MAX_LENGTH, true, new CBarcodeField("Special Needs", FLDNAME_SPECIALNEEDS, string.Empty, BarcodeValueType.Alpha, 0, 3, false, false)));
        }

        #region FIELD ACCESS ----------------------------------------------------------------------------

        public string IdentityCode
        {
            get { return GetFieldValue(FLDNAME_IDENTITYCODE, FLDNAME_IDENTITYCODE); }
            set { SetFieldValue(FLDNAME_IDENTITYCODE, FLDNAME_IDENTITYCODE, value); }
        }

        public string TriagePriorityCode
        {
            get { return GetFieldValue(GRPNAME_PRIORITY, FLDNAME_PRIORITYCODE); }
            set { SetFieldValue(GRPNAME_PRIORITY, FLDNAME_PRIORITYCODE, value); }
        }

        public string TriagePriority
        {
            get { return GetFieldValue(GRPNAME_PRIORITY, FLDNAME_PRIORITY); }
            set { SetFieldValue(GRPNAME_PRIORITY, FLDNAME_PRIORITY, value); }
        }

        public DateTime TriageUniversalTime
        {
            // The typed overload's result is unboxed to DateTime, so it must yield a boxed
            // DateTime for this getter to succeed. The setter hands over the DateTime unconverted.
            get { return (DateTime)GetFieldValue(FLDNAME_TRIAGETIMEUTC, FLDNAME_TRIAGETIMEUTC, typeof(DateTime)); }
            set { SetFieldValue(FLDNAME_TRIAGETIMEUTC, FLDNAME_TRIAGETIMEUTC, value); }
        }

        /// <summary>
        /// Wraps the stored UTC value: reading converts it with ToLocalTime, and writing converts
        /// it with ToUniversalTime before storing. ToUniversalTime treats a value of Unspecified
        /// kind as local, so 14:00 given on a machine at UTC+2 is stored as 12:00.
        /// </summary>
        public DateTime TriageLocalTime
        {
            get { return TriageUniversalTime.ToLocalTime(); }
            set { TriageUniversalTime = value.ToUniversalTime(); }
        }

        public string FirstName
        {
            get { return GetFieldValue(FLDNAME_FIRSTNAME, FLDNAME_FIRSTNAME); }
            set { SetFieldValue(FLDNAME_FIRSTNAME, FLDNAME_FIRSTNAME, value); }
        }

        public string LastName
        {
            get { return GetFieldValue(FLDNAME_LASTNAME, FLDNAME_LASTNAME); }
            set { SetFieldValue(FLDNAME_LASTNAME, FLDNAME_LASTNAME, value); }
        }

        public string GenderCode
        {
            get { return GetFieldValue(GRPNAME_GENDER, FLDNAME_GENDERCODE); }
            set { SetFieldValue(GRPNAME_GENDER, FLDNAME_GENDERCODE, value); }
        }

        public string Gender
        {
            get { return GetFieldValue(GRPNAME_GENDER, FLDNAME_GENDER); }
            set { SetFieldValue(GRPNAME_GENDER, FLDNAME_GENDER, value); }
        }     
        
        public DateTime BirthDate
        {
            // Uses the same unboxing as TriageUniversalTime, so the typed overload must yield a
            // boxed DateTime here too.
            get { return (DateTime)GetFieldValue(FLDNAME_BIRTHDATE, FLDNAME_BIRTHDATE, typeof(DateTime)); }
            set { SetFieldValue(FLDNAME_BIRTHDATE, FLDNAME_BIRTHDATE, value); }
        }

        public string Class
        {
            get { return GetFieldValue(FLDNAME_CLASS, FLDNAME_CLASS); }
            set { SetFieldValue(FLDNAME_CLASS, FLDNAME_CLASS, value); }
        }

        public string AddressLine
        {
            get { return GetFieldValue(GRPNAME_ADDRESS, FLDNAME_ADDRESSLINE); }
            set { SetFieldValue(GRPNAME_ADDRESS, FLDNAME_ADDRESSLINE, value); }
        }

        public string AddressCity
        {
            get { return GetFieldValue(FLDNAME_CITY, FLDNAME_CITY); }
            set { SetFieldValue(FLDNAME_CITY, FLDNAME_CITY, value); }
        }

        public string StateTerritoryCode
        {
            get { return GetFieldValue(FLDNAME_STATE, FLDNAME_STATE); }
            set { SetFieldValue(FLDNAME_STATE, FLDNAME_STATE, value); }
        }

        public string PostalCode
        {
            get { return GetFieldValue(FLDNAME_POSTALCODE, FLDNAME_POSTALCODE); }
            set { SetFieldValue(FLDNAME_POSTALCODE, FLDNAME_POSTALCODE, value); }
        }

        public string ParentIdentityCode
        {
            get { return GetFieldValue(FLDNAME_PARENTIDENTITYCODE, FLDNAME_PARENTIDENTITYCODE); }
            set { SetFieldValue(FLDNAME_PARENTIDENTITYCODE, FLDNAME_PARENTIDENTITYCODE, value); }
        }

        public List<string> SpecialNeeds
        {
            // Splits the stored text into a new list on each read, so editing the returned list
            // does not change the barcode; assign the property to store changes. An empty stored
            // value gives a list holding one empty string rather than an empty list, because Split
            // always returns at least one element.
            get
            {
                string[] dataRecords = GetFieldValue(FLDNAME_SPECIALNEEDS, FLDNAME_SPECIALNEEDS).Split(RECORD_SEPARATOR);

                List<string> specialNeeds = new List<string>();

                foreach (string specialNeed in dataRecords)
                {
                    specialNeeds.Add(specialNeed);
                }

                return specialNeeds;
            }
            // A separator is added only once the builder already holds text, so empty leading
            // entries leave no trace: "", "A" is stored as "A" and reads back as one entry. A list
            // of "A", "B" becomes A, separator, B. A null list throws in the foreach.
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

                SetFieldValue(FLDNAME_SPECIALNEEDS, FLDNAME_SPECIALNEEDS, sb.ToString());
            }
        }

        #endregion 

        #region ICBarcodeBase -------------------------------------------------------------------------------

        /// <summary>
        /// Gives a display string such as "Patient ID: 12345", built from the identity code alone.
        /// </summary>
        public override string BarcodeIdentity()
        {
            return string.Format("Patient ID: {0}",IdentityCode);
        }

        #region ISalID Members

        public Elledor.App.Common.Validate.Proxy.SalIdentity SalID
        {
            // Builds a new identity object on each read. The name is last name, comma, space,
            // first name, so two empty names give ", ". The final int.MinValue is passed the same
            // way as in the personnel classes.
            get { return new Elledor.App.Common.Validate.Proxy.SalIdentityPatient(IdentityCode, LastName + ", " + FirstName, int.MinValue); }
        }

        #endregion

        #endregion
    }

}
