/*
 * Models a version 2 person assignment barcode whose own data is one assignment text field, kept
 * in the field-definition framework of OrganizationalBarcode next to the inherited organization
 * fields. Setting FirstName, LastName or ORGName rebuilds that field from all three values.
 * Assignment has only a private setter, so these three setters are how callers change it. SalID
 * and BarcodeIdentity read the stored, possibly shortened text.
 */
using System;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.Common.Validate.Proxy;
using Elledor.App.Common;

namespace Elledor.App.Common.Barcode {
    public class CAssignmentPersonV2 : OrganizationalBarcode, IAssignmentBarcode, IBarcodeOrganization, IPassportBarcode, IRawBarcode, ISalID {
        public const string FLDNAME_ASSIGNMENTDESCRIPTION = "AssignmentDescription";
        public const string FLDNAME_ORGNAME = "OrganizationName";
        public const string FLDNAME_LASTNAME = "LastName";
        public const string FLDNAME_FIRSTNAME = "FirstName";

        #region Member Variables
        private string _ORGName = string.Empty;
        private string _LastName = string.Empty;
        private string _FirstName = string.Empty;
        #endregion

        #region Constructors
        public CAssignmentPersonV2()
            : base(BarcodeFactory.BarcodeType.Assignment) {
            // Group and field share one name, so the Assignment property addresses the field with
            // FLDNAME_ASSIGNMENTDESCRIPTION twice.
            string sFieldName = FLDNAME_ASSIGNMENTDESCRIPTION;
            string sFieldDescription = "Assignment Description";
            int iMinLength = 1;
            int iMaxLength = 50;
            bool bMultipleFields = false;
            CBarcodeField[] fields = {
                                         new CBarcodeField("Assignment Description", FLDNAME_ASSIGNMENTDESCRIPTION, string.Empty,
                                                                BarcodeValueType.Alpha, 1, 50, true, false, new string[] {}, true)
                                     };
            AddGroup(new CBarcodeGroup(sFieldDescription, sFieldName, iMinLength, iMaxLength, bMultipleFields, fields));
        }
        #endregion

        #region Properties
        public string Assignment {
            get {
                return GetFieldValue(FLDNAME_ASSIGNMENTDESCRIPTION, FLDNAME_ASSIGNMENTDESCRIPTION);
            }
            private set {
                SetFieldValue(FLDNAME_ASSIGNMENTDESCRIPTION, FLDNAME_ASSIGNMENTDESCRIPTION, value);
            }
        }

        public string ORGName {
            get {
                return _ORGName;
            }
            set {
                _ORGName = value;
                SetAssignment();
            }
        }

        public string LastName {
            get { return _LastName; }
            set {
                _LastName = value;
                SetAssignment();
            }
        }
        public string FirstName {
            get { return _FirstName; }
            set {
                _FirstName = value;
                SetAssignment();
            }
        }

        /// <summary>
        /// Builds the names first and then adds the organization, trimming after each join so a
        /// missing part leaves no double or edge space. FirstName "A", LastName "B" and ORGName
        /// "Unit 4" give "A B Unit 4". With FirstName empty, the names collapse to "B", giving "B
        /// Unit 4". The result is cut to 50 characters to fit the field's maximum, and none of the
        /// three values may be null, since each is trimmed.
        /// </summary>
        private void SetAssignment() {
            string sNames = string.Format("{0} {1}", FirstName.Trim(), LastName.Trim()).Trim();
            string sAssignment = string.Format("{0} {1}", sNames, ORGName.Trim()).Trim();
            if (sAssignment.Length > 50) {
                Assignment = sAssignment.Substring(0, 50);
            } else {
                Assignment = sAssignment;
            }
        }
        #endregion

        #region Operations
        public SalIdentity SalID {
            get {
                return new SalIdentityAssignment(this.Assignment, this.Assignment, int.MinValue);
            }
        }

        public override string BarcodeIdentity() {
            return string.Format("Assignment ID: {0}", Assignment);
        }
        #endregion
    }
}
