/*
 * Provides the common state and flow for barcode types: raw data, version, expiry, four
 * organization header fields and a length limit. Parsing goes through Handles, which trims the
 * input and asks the subclass's OnHandles whether it recognizes it. Generation goes through
 * GenerateBarcode, which validates, lets validation normalize the data, and then asks the
 * subclass's GenerateBarcodeString for the text. Static helpers read and save settings through two
 * delegates shared by every instance, and ValidateHeader gives subclasses the organization checks
 * and their messages.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Elledor.App.Common.Validate;

namespace Elledor.App.Common.Barcode {
    public abstract class CBarcodeBase : ICBarcodeBase {
        #region Constants
        /// <summary>
        /// Default and ceiling of BarcodeLength; a subclass can raise the ceiling by overriding
        /// BarcodeLengthMax.
        /// </summary>
        protected internal const int V2_MAX_LENGTH = 256;

        /// <summary>
        /// Marker values 240 to 244 are above 127 but below 256, so they survive the
        /// one-byte-per-character conversion in BarcodeDataBytes. ASC_ASSIGNMENT is the first
        /// character CBarcodeAssignment looks for.
        /// </summary>
        protected const int ASC_ORIG_SEP = 240;
        protected const int ASC_PERSON = 241;
        protected const int ASC_EQUIPMENT = 242;
        protected const int ASC_ASSIGNMENT = 243;
        protected const int ASC_MEDICAL = 244;
        protected const int ASC_FS = 28;        //Field Seperator
        protected const int ASC_GS = 29;        //Group Seperator
        protected const int ASC_RS = 30;        //Record Seperator
        protected const int ASC_US = 31;        //Unit Seperator
        protected const int ASC_EOT = 4;        //End of Transmission

        /// <summary>
        /// The unknown placeholders have lengths 2, 2, 1 and 5, each within the limits
        /// ValidateHeader enforces, so a header filled with them passes its length checks.
        /// </summary>
        protected const string UNKNOWN_ORGCOUNTRY = "ZZ";
        protected const string UNKNOWN_ORGSTATE = "ZZ";
        protected const string UNKNOWN_ORGTYPE = "Z";
        protected const string UNKNOWN_ORGID = "ZZZZZ";
        /// <summary>
        /// BuildRecords drops any entry equal to this text.
        /// </summary>
        protected const string EMPTY_FIELD = "None";

        // function definitions used to retrieve and hold information that may be used in this barcode encoding
        public static ExternalDataProvider GetSetting_Provider;
        /// <summary>
        /// Static and shared by every instance; when it is null, SaveSetting does nothing.
        /// </summary>
        public static ExternalDataProvider SaveSetting_Provider;
        #endregion

        // barcode version and expiration
        private string _barcodeData;  // retain the barcode data we are decoding
        private string _bcVersion = string.Empty;
        private DateTime _bcExpires = DateTime.MinValue;
        private string _orgCountry = string.Empty;
        private string _orgState = string.Empty;
        private string _orgType = string.Empty;
        private string _orgId = string.Empty;

        // length of barcode
        private int _barcodeLength = V2_MAX_LENGTH;

        #region Interface Definitions
        public abstract bool ValidateData(out IList<string> sMsg, bool bAdjustData);
        protected abstract IList<string> OnHandles(string sBarcodeData);

        protected abstract string GenerateBarcodeString(bool bIgnoreLength);
        public abstract string BarcodeIdentity();
        #endregion


        #region Properties
        /// <summary>
        /// The setter ignores values outside 1 to BarcodeLengthMax instead of throwing, so setting
        /// 0 or 300 keeps the previous length, which is 256 by default.
        /// </summary>
        public virtual int BarcodeLength {
            get {
                return _barcodeLength;
            }
            set {
                if(0 < value && value <= BarcodeLengthMax) {
                    _barcodeLength = value;
                }
            }
        }

        public virtual int BarcodeLengthMax {
            get {
                return V2_MAX_LENGTH;
            }
        }

        // barcode data - the raw barcode string
        public string BarcodeData {
            get {
                return _barcodeData;
            }

            set {
                _barcodeData = value;
            }
        }

        public byte[] BarcodeDataBytes {
            get {
                byte[] ba = null;
                // Returns null rather than an empty array when there is no data. Each character is
                // cast to a byte, keeping only its low 8 bits, so a character above 255 does not
                // come back unchanged.
                if (!string.IsNullOrEmpty(_barcodeData)) {
                    ba = new byte[_barcodeData.Length];
                    for (int i = 0; i < _barcodeData.Length; i++) {
                        ba[i] = (byte)(_barcodeData[i]);
                    }
                }
                return ba;
            }
        }

        // barcode version and expiration
        public string BCVersion {
            get {
                return _bcVersion;
            }
            set {
                _bcVersion = (value != null) ? value.Trim() : string.Empty;
            }
        }

        public DateTime BCExpires {
            get {
                return _bcExpires;
            }

            set {
                _bcExpires = value;
            }
        }

        // Country code e.g. US = USA
        public string ORGCountry {
            get {
                return _orgCountry;
            }
            set {
                _orgCountry = (value != null) ? value.Trim() : string.Empty;
            }
        }

        // State code e.g. VA = Viginia
        public string ORGState {
            get {
                return _orgState;
            }
            set {
                _orgState = (value != null) ? value.Trim() : string.Empty;
            }
        }

        public string ORGType {
            get {
                return _orgType;
            }
            set {
                _orgType = (value != null) ? value.Trim() : string.Empty;
            }
        }

        public string ORGID {
            get {
                return _orgId;
            }
            set {
                _orgId = (value != null) ? value.Trim() : string.Empty;
            }
        }

        #endregion

        #region Operations
        // Primary interface method to apply barcode parsing (that this barcode type supports parsing)
        public bool Handles(string sBarcodeData, out IList<string> sbMsg, out bool RecognizedBarcode) {
            // The input must not be null. After trimming, whitespace-only input counts as empty
            // and returns false with an empty message list.
            sBarcodeData = sBarcodeData.Trim();
            if(string.IsNullOrEmpty(sBarcodeData)) {
                RecognizedBarcode = false;
                sbMsg = new List<string>();
                return false;
            } else {
                // OnHandles returns null for data this type does not recognize and a message list,
                // possibly empty, when it does. The trimmed data is stored only on recognition, so
                // a rejected scan leaves earlier BarcodeData in place.
                IList<string> sResultMSG = OnHandles(sBarcodeData);
                if(null == sResultMSG) {
                    RecognizedBarcode = false;
                    sbMsg = new List<string>();
                } else {
                    RecognizedBarcode = true;
                    sbMsg = sResultMSG;
                    _barcodeData = sBarcodeData;
                }
                return RecognizedBarcode;
            }
        }

        /* use default GenerateBarcode to create barcode string;  this is the primary method to call to create a barcode */
        public string GenerateBarcode() {
            // Validates first without changing data, so invalid data is left as it was and an
            // empty string comes back. Only then does a second pass normalize the data. The text
            // is then built under the length limit, which also gives an empty string if it is too
            // long.
            if(!ValidateData()) {
                return string.Empty;
            }
            ValidateData(true);
            return GenerateBarcodeString(false);
        }

        /* this method allows validation to be skipped */
        public string GenerateBarcode(bool validate) {
            if(!validate) {
                // Skips both validation passes and the length limit, so the data is encoded
                // exactly as set.
                return GenerateBarcodeString(true);
            }
            return GenerateBarcode();
        }

        /* use default ValidateData to validate data without adjusting data */
        public bool ValidateData() {
            IList<string> sMsg;
            return ValidateData(out sMsg, false);
        }

        /* use ValidateData to validate/adjust data */
        public bool ValidateData(bool bAdjustData) {
            IList<string> sMsg;
            return ValidateData(out sMsg, bAdjustData);
        }

        /* use ValidateData to validate data and receive messages indicating what's wrong with them - does not adjust data */
        public bool ValidateData(out IList<string> sMsg) {
            return ValidateData(out sMsg, false);
        }
        #endregion
        #region Static Worker Methods
        /// <summary>
        /// With no provider or a null result the answer is an empty string; any non-string value
        /// comes back as its ToString text.
        /// </summary>
        public static string GetStringSetting(string sFieldName) {
            object oValue = string.Empty;

            if(GetSetting_Provider != null) {
                oValue = GetSetting_Provider(sFieldName,null);

                if(oValue == null) {
                    oValue = string.Empty;
                } else if(oValue is string) {
                } else {
                    oValue = oValue.ToString();
                }
            }
            return (string)oValue;
        }

        /// <summary>
        /// A missing provider gives 0, and so does a value of any other type than int, long or
        /// short, such as a string "5" or a double.
        /// </summary>
        public static int GetIntSetting(string sFieldName) {
            object oValue = 0;
            if(GetSetting_Provider != null) {
                oValue = GetSetting_Provider(sFieldName,null);
                // Accepts int, long and short. The value is converted to int below, so a long
                // outside the int range throws OverflowException.
                if ((null == oValue) || ((!(oValue is int)) && (!(oValue is long)) && (!(oValue is short)))) {
                    oValue = 0;
                }
            }
            return Convert.ToInt32(oValue);
        }

        /// <summary>
        /// Stricter than GetIntSetting: a missing provider, or a value that is not int, long or
        /// short, throws. A null value yields 1, not 0.
        /// </summary>
        public static int GetIntSettingTrue(string sFieldName) {
            object oValue = null;
            if(GetSetting_Provider == null) {
                throw new Exception("No external data provider specified.");
            }

            oValue = GetSetting_Provider(sFieldName,null);
            if(null == oValue) {
                return 1;
            } else if((!(oValue is int)) && (!(oValue is long)) && (!(oValue is short))) {
                throw new Exception("Unable to retrieve integer value through external data feed for field " + sFieldName);
            }
            return Convert.ToInt32(oValue);
        }

        public static void SaveSetting(string sFieldName, object oValue) {
            if(SaveSetting_Provider != null) {
                SaveSetting_Provider(sFieldName, oValue);
            }
        }

        /// <summary>
        /// Joins the entries with the record separator, skipping empty ones and EMPTY_FIELD, so
        /// "A", "", "None", "B" gives "A", RS, "B". Neither the list nor any entry may be null.
        /// </summary>
        public string BuildRecords(List<string> lEntries) {
            StringBuilder sb = new StringBuilder();

            if(lEntries.Count > 0) {
                foreach(string sEntry in lEntries) {
                    if(sEntry.Length > 0 && sEntry != EMPTY_FIELD) {
                        if(sb.Length > 0) {
                            sb.Append(((char)ASC_RS).ToString());
                        }
                        sb.Append(sEntry);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Starts a fresh message list on each call and checks every header field in turn without
        /// stopping, so one call reports all failing fields. Lengths are measured after trimming,
        /// so " us " passes as a country. Adjusting stores a passing country, state or type code as
        /// trimmed upper case.
        /// </summary>
        public bool ValidateHeader(out IList<string> sMsg, bool bAdjustData) {
            bool bRet = true;
            sMsg = new List<string>();

            if(ORGCountry.Trim().Length != 2) {
                sMsg.Add("ORGCountry: Organization Country code must be 2 chars");
                bRet = false;
            } else if(!ValidateCountryCode(ORGCountry.Trim().ToUpper())) {
                sMsg.Add("ORGCountry: Organization Country code is invalid");
                bRet = false;
            } else if(bAdjustData) {
                ORGCountry = ORGCountry.Trim().ToUpper();
            }

            if(ORGState.Trim().Length != 2) {
                sMsg.Add("ORGState: Organization State/Province code must be 2 chars");
                bRet = false;
            } else if(!ValidateStateCode(ORGCountry.Trim().ToUpper(), ORGState.Trim().ToUpper())) {
                sMsg.Add("ORGState: Organization State/Province code is invalid");
                bRet = false;
            } else if(bAdjustData) {
                ORGState = ORGState.Trim().ToUpper();
            }

            if(ORGType.Trim().Length != 1) {
                sMsg.Add("ORGType: Organization Type code must be 1 char");
                bRet = false;
            } else if(!ValidateTypeCode(ORGType.Trim().ToUpper())) {
                sMsg.Add("ORGType: Organization Type code is invalid");
                bRet = false;
            } else if(bAdjustData) {
                ORGType = ORGType.Trim().ToUpper();
            }

            if(ORGID.Trim().Length < 1 || ORGID.Trim().Length > 15) {
                sMsg.Add("ORGID: Organization ID must be 1-15 chars");
                bRet = false;
            } else if(bAdjustData) {
                ORGType = ORGType.Trim().ToUpper();
            }
            return bRet;
        }

        /// <summary>
        /// Accepts every code, as do ValidateStateCode and ValidateTypeCode, so ValidateHeader
        /// rejects header codes only on length.
        /// </summary>
        public bool ValidateCountryCode(string sCountry) {
            return true;
        }

        public bool ValidateStateCode(string sCountry, string sState) {
            return true;
        }

        public bool ValidateTypeCode(string sTypeCode) {
            return true;
        }

        public bool ValidateDate(string sDate) {
            // The parsed date is discarded; only whether CValidate.DateSafe accepts the text is
            // returned.
            DateTime dValue;
            return CValidate.DateSafe(sDate, out dValue);
        }
        #endregion
    }
}
