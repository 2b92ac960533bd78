/*
 * Adds the organization header to a barcode definition: one group of four required fields for
 * country, state, type and ID. The group is registered in this constructor, which runs before any
 * subclass constructor body adds its own groups. The four properties read and write those fields
 * by group and field name through GetFieldValue and SetFieldValue of CBarcodeDefinition.
 */
using System;
using Elledor.App.Common.Validate;

namespace Elledor.App.Common.Barcode {
    public abstract class OrganizationalBarcode : CBarcodeDefinition {
        private const string GRPNAME_ORG = "Organization";
        private const string FLDNAME_ORGCOUNTRY = "OrganizationCountryCode";
        private const string FLDNAME_ORGSTATE = "OrganizationStateCode";
        private const string FLDNAME_ORGTYPE = "OrganizationTypeCode";
        private const string FLDNAME_ORGID = "OrganizationID";

        #region Constructors
        protected OrganizationalBarcode(BarcodeFactory.BarcodeType barcodeType)
            : base(barcodeType) {
            string sFieldName = GRPNAME_ORG;
            string sFieldDescription = GRPNAME_ORG;
            // The group limits are the sums of its fields' limits: minimums 2 + 2 + 1 + 1 = 6 and
            // maximums 2 + 2 + 1 + 15 = 20.
            int iMinLength = 6;
            int iMaxLength = 20;
            bool bMultipleFields = false;
            // Country, state and type force upper case, and the ID does not. Only the country
            // lists allowed codes: US, CA and ZZ, where ZZ is the same code CBarcodeBase uses for
            // an unknown country.
            CBarcodeField[] fields = {
                                         new CBarcodeField("Organization Country Code", FLDNAME_ORGCOUNTRY, string.Empty,
                                                                BarcodeValueType.Alpha, 2, 2, true, true, new string[] {"US", "CA", "ZZ"}, true),
                                         new CBarcodeField("Organization State Code", FLDNAME_ORGSTATE, string.Empty,
                                                                BarcodeValueType.Alpha, 2, 2, true, true, new string[] { }, true),
                                         new CBarcodeField("Organization Type Code", FLDNAME_ORGTYPE, string.Empty,
                                                                BarcodeValueType.Alpha, 1, 1, true, true, new string[] { }, true),
                                         new CBarcodeField("Organization ID", FLDNAME_ORGID, string.Empty,
                                                                BarcodeValueType.Alpha, 1, 15, true, false, new string[] { }, true)
                                     };
            AddGroup(new CBarcodeGroup(sFieldDescription, sFieldName, iMinLength, iMaxLength, bMultipleFields, fields));
        }
        #endregion

        #region Properties
        /// <summary>
        /// ORGName in the assignment subclasses is separate text and never writes these four
        /// fields.
        /// </summary>
        public string ORGCountry {
            get {
                return GetFieldValue(GRPNAME_ORG, FLDNAME_ORGCOUNTRY);
            }
            set {
                SetFieldValue(GRPNAME_ORG, FLDNAME_ORGCOUNTRY, value);
            }
        }

        public string ORGState {
            get {
                return GetFieldValue(GRPNAME_ORG, FLDNAME_ORGSTATE);
            }
            set {
                SetFieldValue(GRPNAME_ORG, FLDNAME_ORGSTATE, value);
            }
        }

        public string ORGType {
            get {
                return GetFieldValue(GRPNAME_ORG, FLDNAME_ORGTYPE);
            }
            set {
                SetFieldValue(GRPNAME_ORG, FLDNAME_ORGTYPE, value);
            }
        }

        public string ORGID {
            get {
                return GetFieldValue(GRPNAME_ORG, FLDNAME_ORGID);
            }
            set {
                SetFieldValue(GRPNAME_ORG, FLDNAME_ORGID, value);
            }
        }
        #endregion
    }
}
