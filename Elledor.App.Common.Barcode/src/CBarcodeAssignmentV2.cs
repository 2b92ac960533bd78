/*
 * Holds an assignment barcode's description in a single field group that the constructor registers
 * on the base class. Assignment reads and writes that field through the base class's field
 * accessors, and BarcodeIdentity and SalID both build their output from it.
 */
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.Common.Validate.Proxy;
using Elledor.App.Common;

namespace Elledor.App.Common.Barcode {
    /// <summary>
    /// A version 2 assignment barcode with a single 50-character description field after the
    /// organization group.
    /// </summary>
    public class CBarcodeAssignmentV2 : OrganizationalBarcode, IAssignmentBarcode, IBarcodeOrganization, IPassportBarcode, IRawBarcode, ISalID {
        public const string FLDNAME_DESCRIPTION = "AssignmentDescription";

        #region Constructors
        public CBarcodeAssignmentV2()
            : base(BarcodeFactory.BarcodeType.Assignment) {
            string sFieldName = FLDNAME_DESCRIPTION;
            string sFieldDescription = "Assignment Description";
            int iMinLength = 1;
            int iMaxLength = 50;
            bool bMultipleFields = false;
            // The only field is required, takes 1 to 50 characters, keeps its case, has no fixed
            // constants, and passes true for dontTruncateData.
            CBarcodeField[] fields = {
                                         new CBarcodeField("Assignment Description", FLDNAME_DESCRIPTION, string.Empty,
                                                                BarcodeValueType.Alpha, 1, 50, true, false, new string[] {}, true)
                                     };
            AddGroup(new CBarcodeGroup(sFieldDescription, sFieldName, iMinLength, iMaxLength, bMultipleFields, fields));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Unlike the person and equipment versions, this setter is public and stores the value as
        /// given, with no trimming or truncation.
        /// </summary>
        public string Assignment {
            get {
                // Both arguments are FLDNAME_DESCRIPTION because the group and its only field
                // share that name.
                return GetFieldValue(FLDNAME_DESCRIPTION, FLDNAME_DESCRIPTION);
            }
            set {
                SetFieldValue(FLDNAME_DESCRIPTION, FLDNAME_DESCRIPTION, value);
            }
        }
        #endregion

        #region Operations
        public override string BarcodeIdentity() {
            // For example, a description of "Bay 4" gives "Assignment ID: Bay 4".
            return string.Format("Assignment ID: {0}", Assignment);
        }
        #endregion

        #region ISalID
        public SalIdentity SalID {
            get {
                // The description fills both values of the identity, and int.MinValue is passed as
                // the number.
                return new SalIdentityAssignment(this.Assignment, this.Assignment, int.MinValue);
            }
        }
        #endregion
    }
}
