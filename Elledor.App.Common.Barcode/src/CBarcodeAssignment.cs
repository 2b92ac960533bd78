/*
 * Recognizes version 1 assignment scans and writes assignment barcodes in the ELLEDOR-prefixed
 * layout, using the parse, validate and generate flow of CBarcodeBase. Handles calls OnHandles
 * with trimmed, non-empty data. A version 1 scan fills the organization fields with the base
 * class's unknown placeholders and takes the rest of the string as the assignment. ValidateData
 * checks the header and the assignment before it measures the full encoded length.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.Common.Validate.Proxy;
using Elledor.App.Common;

namespace Elledor.App.Common.Barcode {
    /// <summary>
    /// Reads version 1 assignment barcodes, which begin with the ASC_ASSIGNMENT marker, and writes
    /// the ELLEDOR-prefixed encoding.
    /// </summary>
    internal class CBarcodeAssignment : CBarcodeBase, IAssignmentBarcode, IBarcodeOrganization, IPassportBarcode, IRawBarcode, ISalID {
        #region Constants
        /// <summary>
        /// Index where the assignment text starts in a version 1 scan, right after the
        /// one-character marker.
        /// </summary>
        protected internal const int V1_ASSIGNMENT_POS = 1;
        #endregion

        private string _assignment = string.Empty;

        #region Properties
        public string Assignment {
            get {
                return _assignment;
            }
            set {
                _assignment = (value != null) ? value.Trim() : string.Empty;
            }
        }
        #endregion

        #region Implementation
        protected override IList<string> OnHandles(string sBarcodeData) {
            // Index 0 is safe because Handles passes only non-empty data. Returning an empty list
            // rather than null tells Handles the scan is recognized with no messages.
            if(sBarcodeData[0] == Convert.ToChar(ASC_ASSIGNMENT)) {
                ParseV1(sBarcodeData);
                return new List<string>();
            }
            return null;
        }

        private void ParseV1(string sBarcodeData) {
            // A version 1 scan carries no organization data, so the placeholders are set; their
            // lengths 2, 2, 1 and 5 pass ValidateHeader's length checks. For the marker followed
            // by "PUMP7 ", Assignment becomes "PUMP7".
            ORGCountry = UNKNOWN_ORGCOUNTRY;
            ORGState = UNKNOWN_ORGSTATE;
            ORGType = UNKNOWN_ORGTYPE;
            ORGID = UNKNOWN_ORGID;
            Assignment = sBarcodeData.Substring(V1_ASSIGNMENT_POS).Trim();
        }
        #endregion

        #region Overrides
        protected override String GenerateBarcodeString(bool bIgnoreLength) {
            // Layout: ELLEDOR, the marker, "02", "0", GS, then country, state, type and ID, then
            // GS, the assignment, and EOT.
            StringBuilder sBarcodeData = new StringBuilder("ELLEDOR");
            sBarcodeData.Append((char)ASC_ASSIGNMENT);
            sBarcodeData.Append("02").Append("0").Append((char)ASC_GS);

            sBarcodeData.Append(this.ORGCountry);
            sBarcodeData.Append(this.ORGState);
            sBarcodeData.Append(this.ORGType);
            sBarcodeData.Append(this.ORGID);
            sBarcodeData.Append((char)ASC_GS);

            sBarcodeData.Append(this.Assignment);
            sBarcodeData.Append((char)ASC_EOT);


            // With a 5-character ID and a 50-character assignment the string is 7 + 1 + 2 + 1 + 1
            // + 10 + 1 + 50 + 1 = 74 characters, within the default 256. BarcodeLength can be set
            // lower, and past it this returns an empty string unless the limit is ignored.
            if(!bIgnoreLength && (sBarcodeData.Length > BarcodeLength)) {
                return string.Empty;
            }

            return sBarcodeData.ToString();
        }

        public override bool ValidateData(out IList<string> sMsg, bool bAdjustData) {
            bool bRet = ValidateHeader(out sMsg, bAdjustData);
            // The assignment is measured after trimming, and adjusting stores it trimmed and
            // upper-cased only when it is in range. Any messages from ValidateHeader come first in
            // sMsg.
            if(Assignment.Trim().Length < 1 || Assignment.Trim().Length > 50) {
                sMsg.Add("Assignment: Assignment Code must be 1-50 chars");
                bRet = false;
            } else if(bAdjustData) {
                Assignment = Assignment.Trim().ToUpper();
            }
            // Runs only when the fields are valid. The barcode is built without the length limit,
            // so an over-long one is measured at its full length and fails here.
            if(bRet && GenerateBarcodeString(true).Length > BarcodeLength) {
                sMsg.Add(string.Format("Barcode Length Exceeds {0} Chars", BarcodeLength.ToString()));
                bRet = false;
            }
            return bRet;
        }
        #endregion

        #region ISalID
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
