/*
 * Holds one barcode field's name, description and current value, along with the rules other code
 * applies to it: value type, length limits, required and upper-case flags, allowed constants, a
 * no-truncate flag and an identifier flag. The constructors differ only in how many of these they
 * set, and CloneMe copies a field through the widest one. Length limits use int.MinValue to mean
 * unset, and MaxParsingLength falls back to MaxLength in that case.
 */
using System;
using Elledor.App.Common.Validate;

namespace Elledor.App.Common.Barcode {
    public class CBarcodeField : ICloneable {
        #region Member Variables
        private string _FieldDescription = string.Empty;
        private string _FieldName = string.Empty;
        private string _FieldValue = string.Empty;
        private BarcodeValueType _ValueType = BarcodeValueType.Alpha;

        /// <summary>
        /// int.MinValue marks a limit as unset. The parameterless constructor leaves all three
        /// unset, so MaxParsingLength then returns int.MinValue too.
        /// </summary>
        private int _MinLength = int.MinValue;
        private int _MaxLength = int.MinValue;
        private int _MaxParsingLength = int.MinValue;

        private bool _Required = false;
        private bool _ForceUpperCase = false;
        private bool _DontTruncateData = false;
        private bool _BarcodeIdentifier = false;

        /// <summary>
        /// Defaults to an empty array rather than null.
        /// </summary>
        private string[] _ValidConstants = new string[0];
        #endregion

        #region Constructors
        public CBarcodeField() {
        }

        /// <summary>
        /// Required and ForceUpperCase stay false here. Every constructor sets the parsing length
        /// equal to maxLength, except the one that takes it separately.
        /// </summary>
        public CBarcodeField(string fieldDescription, string fieldName, string fieldValue, BarcodeValueType valueType,
                                int minLength, int maxLength, params string[] validConstants) {
            _FieldDescription = fieldDescription;
            _FieldName = fieldName;
            _FieldValue = fieldValue;
            _ValueType = valueType;
            _MinLength = minLength;
            _MaxLength = maxLength;
            _MaxParsingLength = maxLength;

            _Required = false;
            // The array is stored by reference, so later changes to the caller's array show
            // through ValidConstants.
            _ValidConstants = validConstants;
        }

        public CBarcodeField(string fieldDescription, string fieldName, string fieldValue, BarcodeValueType valueType,
                                int minLength, int maxLength, bool required, bool forceUpperCase, params string[] validConstants) {
            _FieldDescription = fieldDescription;
            _FieldName = fieldName;
            _FieldValue = fieldValue;
            _ValueType = valueType;
            _MinLength = minLength;
            _MaxLength = maxLength;
            _MaxParsingLength = maxLength;

            _Required = required;
            _ForceUpperCase = forceUpperCase;
            _ValidConstants = validConstants;
        }

        /// <summary>
        /// Takes validConstants as a plain array, so it is chosen when a call passes an array
        /// followed by a bool. A call ending in the array alone binds to the params overload above.
        /// </summary>
        public CBarcodeField(string fieldDescription, string fieldName, string fieldValue, BarcodeValueType valueType,
                                int minLength, int maxLength, bool required, bool forceUpperCase, string[] validConstants, bool dontTruncateData) {
            _FieldDescription = fieldDescription;
            _FieldName = fieldName;
            _FieldValue = fieldValue;
            _ValueType = valueType;
            _MinLength = minLength;
            _MaxLength = maxLength;
            _MaxParsingLength = maxLength;

            _Required = required;
            _ForceUpperCase = forceUpperCase;
            _ValidConstants = validConstants;
            _DontTruncateData = dontTruncateData;
        }

        /// <summary>
        /// The only constructor with a separate maxParsingLength; CloneMe uses it to carry that
        /// limit over.
        /// </summary>
        public CBarcodeField(string fieldDescription, string fieldName, string fieldValue, BarcodeValueType valueType,
                                int minLength, int maxLength, int maxParsingLength, bool required, bool forceUpperCase, string[] validConstants, bool dontTruncateData) {
            _FieldDescription = fieldDescription;
            _FieldName = fieldName;
            _FieldValue = fieldValue;
            _ValueType = valueType;
            _MinLength = minLength;
            _MaxLength = maxLength;
            _MaxParsingLength = maxParsingLength;

            _Required = required;
            _ForceUpperCase = forceUpperCase;
            _ValidConstants = validConstants;
            _DontTruncateData = dontTruncateData;
        }

        /// <summary>
        /// Same as the dontTruncateData overload, plus the identifier flag.
        /// </summary>
        public CBarcodeField(string fieldDescription, string fieldName, string fieldValue, BarcodeValueType valueType,
                                int minLength, int maxLength, bool required, bool forceUpperCase, string[] validConstants,
                                bool dontTruncateData, bool barcodeIdentifier) {
            _FieldDescription = fieldDescription;
            _FieldName = fieldName;
            _FieldValue = fieldValue;
            _ValueType = valueType;
            _MinLength = minLength;
            _MaxLength = maxLength;
            _MaxParsingLength = maxLength;

            _Required = required;
            _ForceUpperCase = forceUpperCase;
            _ValidConstants = validConstants;
            _DontTruncateData = dontTruncateData;
            _BarcodeIdentifier = barcodeIdentifier;
        }
        #endregion

        #region Properties
        public string FieldDescription {
            get {
                return _FieldDescription;
            }

            set {
                _FieldDescription = value;
            }
        }

        public string FieldName {
            get {
                return _FieldName;
            }

            set {
                _FieldName = value;
            }
        }

        public string FieldValue {
            get {
                return _FieldValue;
            }

            set {
                _FieldValue = value;
            }
        }

        public BarcodeValueType ValueType {
            get {
                return _ValueType;
            }

            set {
                _ValueType = value;
            }
        }

        /// <summary>
        /// These setters store values as given, with no range check and no check that MinLength is
        /// at most MaxLength.
        /// </summary>
        public int MinLength {
            get {
                return _MinLength;
            }

            set {
                _MinLength = value;
            }
        }

        public int MaxLength {
            get {
                return _MaxLength;
            }

            set {
                _MaxLength = value;
            }
        }

        public int MaxParsingLength {
            get {
                // Falls back to MaxLength while unset. With MaxLength 50 and no parsing length
                // this returns 50, and it follows later MaxLength changes until a parsing length
                // is set. Setting it back to int.MinValue restores the fallback.
                if(_MaxParsingLength != int.MinValue) {
                    return _MaxParsingLength;
                }
                return _MaxLength;
            }

            set {
                _MaxParsingLength = value;
            }
        }

        public bool Required {
            get {
                return _Required;
            }

            set {
                _Required = value;
            }
        }

        public bool ForceUpperCase {
            get {
                return _ForceUpperCase;
            }

            set {
                _ForceUpperCase = value;
            }
        }

        public String[] ValidConstants {
            get {
                return _ValidConstants;
            }

            set {
                _ValidConstants = value;
            }
        }

        public bool DontTruncateData {
            get {
                return _DontTruncateData;
            }

            set {
                _DontTruncateData = value;
            }
        }

        public bool BarcodeIdentifier {
            get {
                return _BarcodeIdentifier;
            }

            set {
                _BarcodeIdentifier = value;
            }
        }
        #endregion

        #region Operations
        /// <summary>
        /// Returns the same copy as CloneMe, typed as object for ICloneable.
        /// </summary>
        public object Clone() {
            return CloneMe();
        }

        /// <summary>
        /// Passes the MaxParsingLength getter's result, so a fallback value is frozen in the copy.
        /// A source with MaxLength 20 and no parsing length yields a clone whose parsing limit
        /// stays 20 even if its MaxLength later changes. The ValidConstants array is shared, not
        /// copied, and BarcodeIdentifier is set afterwards because this constructor has no
        /// parameter for it.
        /// </summary>
        public CBarcodeField CloneMe() {
            CBarcodeField field = new CBarcodeField(this.FieldDescription, this.FieldName, this.FieldValue, this.ValueType,
                                                    this.MinLength, this.MaxLength, this.MaxParsingLength, this.Required, this.ForceUpperCase, this.ValidConstants, this.DontTruncateData);
            field.BarcodeIdentifier = this.BarcodeIdentifier;
            return field;
        }
        #endregion
    }
}
