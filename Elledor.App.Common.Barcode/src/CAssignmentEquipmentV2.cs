/*
 * Models a version 2 equipment assignment barcode whose only own data is one assignment text
 * field, kept in the field-definition framework of OrganizationalBarcode beside the inherited
 * organization fields. Setting Description or ORGName rebuilds that field from both values.
 * Assignment has only a private setter, so these two setters are how callers change it. SalID and
 * BarcodeIdentity both read the stored field, so they see the text after its 50-character cut.
 */
using System;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.Common.Validate.Proxy;
using Elledor.App.Common;

namespace Elledor.App.Common.Barcode {
    public class CAssignmentEquipmentV2 : OrganizationalBarcode, IAssignmentBarcode, IBarcodeOrganization, IPassportBarcode, IRawBarcode, ISalID {
        public const string FLDNAME_ASSIGNMENTDESCRIPTION = "AssignmentDescription";
        public const string FLDNAME_ORGNAME = "OrganizationName";
        public const string FLDNAME_DESCRIPTION = "Description";

        #region Member Variables
        private string _ORGName = string.Empty;
        private string _Description = string.Empty;
        #endregion

        #region Constructors
        public CAssignmentEquipmentV2()
            : base(BarcodeFactory.BarcodeType.Assignment) {
            // The group takes the same name as its single field, which is why the Assignment
            // property passes FLDNAME_ASSIGNMENTDESCRIPTION as both group and field name.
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

        public string Description {
            get { return _Description; }
            set {
                _Description = value;
                SetAssignment();
            }
        }

        /// <summary>
        /// Joins the trimmed Description and ORGName with one space and trims the result, so an
        /// empty part leaves no stray space: Description "Pump 3" with ORGName " Unit 4 " gives
        /// "Pump 3 Unit 4", and an empty Description gives "Unit 4". Text over 50 characters is cut
        /// to its first 50, matching the field's 50-character maximum. Neither property may be
        /// null, since both are trimmed here.
        /// </summary>
        private void SetAssignment() {
            string sAssignment = string.Format("{0} {1}", Description.Trim(), ORGName.Trim()).Trim();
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
