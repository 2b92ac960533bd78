/*
 * Describes a named group of barcode fields with group-level length limits and a multiple-fields
 * flag, keeping its field definitions in a dictionary keyed by field name. The constructor adds
 * each given field through AddFieldDefinition, so the same key rules apply both at construction
 * and later.
 */
using System.Collections.Generic;
using Elledor.App.Common.Validate;

namespace Elledor.App.Common.Barcode {
    public class CBarcodeGroup {
        #region Member Variables
        private string _GroupDescription = string.Empty;
        private string _GroupName = string.Empty;

        /// <summary>
        /// int.MinValue leaves both limits unset when the parameterless constructor is used.
        /// </summary>
        private int _MinLength = int.MinValue;
        private int _MaxLength = int.MinValue;

        private bool _MultipleFields = false;
        /// <summary>
        /// Keys are the field names at the time of adding, compared case-sensitively, and renaming
        /// a field afterwards does not change its key. Fields are stored by reference, not cloned.
        /// </summary>
        private Dictionary<string, CBarcodeField> _GroupFields = new Dictionary<string, CBarcodeField>();
        #endregion

        #region Constructors
        public CBarcodeGroup() {
        }

        public CBarcodeGroup(string groupDescription, string groupName,
                            int minLength, int maxLength, bool multipleFields, params CBarcodeField[] groupFields) {
            _GroupDescription = groupDescription;
            _GroupName = groupName;

            _MinLength = minLength;
            _MaxLength = maxLength;

            _MultipleFields = multipleFields;

            _GroupFields.Clear();
            foreach(CBarcodeField bf in groupFields) {
                AddFieldDefinition(bf);
            }
        }
        #endregion

        #region Properties
        public string GroupDescription {
            get {
                return _GroupDescription;
            }

            set {
                _GroupDescription = value;
            }
        }

        public string GroupName {
            get {
                return _GroupName;
            }

            set {
                _GroupName = value;
            }
        }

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

        public bool MultipleFields {
            get {
                return _MultipleFields;
            }

            set {
                _MultipleFields = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole dictionary, so its keys need not follow
        /// AddFieldDefinition's rule.
        /// </summary>
        public Dictionary<string, CBarcodeField> GroupFields {
            get {
                return _GroupFields;
            }

            set {
                _GroupFields = value;
            }
        }
        #endregion

        #region Operations
        /// <summary>
        /// A second field with an existing name makes Dictionary.Add throw ArgumentException. A
        /// null field throws on reading its FieldName, and a null FieldName is rejected as a key.
        /// </summary>
        public void AddFieldDefinition(CBarcodeField bf) {
            _GroupFields.Add(bf.FieldName, bf);
        }
        #endregion
    }
}
