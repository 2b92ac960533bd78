/*
 * Represents a phone number as its bare decimal digits, one byte per digit, and discards every
 * other character of the source string. Equality compares the digit sequences position by
 * position. The hash is computed once at construction, and no member changes the digits
 * afterwards. Formatting returns either the bare digits or a template whose x characters take
 * successive digits, with P, D and H as shorthand templates.
 */
namespace Elledor.Common.Pii {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public sealed class PhoneNumber : ICloneable, IEnumerable<char>, IEnumerable, IEquatable<PhoneNumber>, IFormattable {
        /// <summary>
        /// A null number converts to a null string rather than throwing.
        /// </summary>
        public static implicit operator string(PhoneNumber number) {
            return ((number == null) ? null : number.ToString());
        }

        /// <summary>
        /// With exactly one null operand, the non-null side's Equals receives null and returns
        /// false; two nulls or the same instance compare equal.
        /// </summary>
        public static bool operator ==(PhoneNumber l, PhoneNumber r) {
            return (((object)l == (object)r) ? true : (((object)l == null) ? r.Equals(l) : l.Equals(r)));
        }

        public static bool operator !=(PhoneNumber l, PhoneNumber r) {
            return (((object)l == (object)r) ? false : (((object)l == null) ? !r.Equals(l) : !l.Equals(r)));
        }

        /// <summary>
        /// Assigning the array copies its reference, so the clone shares the digit storage with the
        /// source.
        /// </summary>
        public PhoneNumber(PhoneNumber number) {
            _digits = number._digits;
            _hashCode = number._hashCode;
        }

        public PhoneNumber(string sourceNumber) {
            if (sourceNumber == null) {
                throw new ArgumentNullException();
            }
            // Strips every non-digit, so "(555) 123-4567" leaves "5551234567"; a string with no
            // digits throws below.
            sourceNumber = _filterDigitsExp.Replace(sourceNumber, string.Empty);
            if (sourceNumber.Length < 1) {
                throw new ArgumentException("The string does not contain any digits.");
            }
            _digits = new byte[sourceNumber.Length];
            for (int i = 0; (i < _digits.Length); i++) {
                // Subtracting 48, the character code of '0', turns each digit character into its
                // value 0 to 9. The indexer, ToString and the enumerators add 48 back.
                _digits[i] = (byte)((byte)sourceNumber[i] - 48);
            }
            MakeHashCode();
        }

        public char this[int index] {
            get {
                if (((index < 0) || (index >= _digits.Length))) {
                    throw new ArgumentOutOfRangeException();
                }
                return (char)(_digits[index] + 48);
            }
        }

        public int Length {
            get {
                return _digits.Length;
            }
        }

        public object Clone() {
            return new PhoneNumber(this);
        }

        public override bool Equals(object o) {
            return ((o is PhoneNumber) ? Equals(((PhoneNumber)(o))) : false);
        }

        public bool Equals(PhoneNumber otherNumber) {
            if (((otherNumber == null) || (otherNumber._digits.Length != _digits.Length))) {
                return false;
            }
            bool hasEqual = true;
            int i = -1;
            // i starts at -1 and is incremented in the condition, so the loop visits each index
            // once and stops at the first mismatch.
            while (((hasEqual && ((i = (i + 1)) < _digits.Length)))) {
                hasEqual = (_digits[i] == otherNumber._digits[i]);
            }
            return hasEqual;
        }

        public override int GetHashCode() {
            return _hashCode;
        }

        public override string ToString() {
            return ToString(null, null);
        }

        public string ToString(string format) {
            return ToString(format, null);
        }

        public string ToString(string format, IFormatProvider formatProvider) {
            if (string.IsNullOrEmpty(format)) {
                char[] numbers = new char[_digits.Length];
                for (int k = 0; (k < numbers.Length); k++) {
                    numbers[k] = (char)(_digits[k] + 48);
                }
                return new string(numbers);
            }
            // Any other format string is used as a custom template as it stands.
            switch (format) {
                case "P":
                    // Pretty format.
                    format = "(xxx)xxx-xxxx";
                    break;
                case "D":
                    // Dot-separated.
                    format = "xxx.xxx.xxxx";
                    break;
                case "H":
                    // Hyphen-separated.
                    format = "xxx-xxx-xxxx";
                    break;
            }
            // i indexes the digits, j the template and count the output. result is sized to the
            // template because each template character yields at most one output character.
            int i = 0;
            int j = -1;
            int count = 0;
            bool esc = false;
            char[] result = new char[format.Length];
            // Stops when either the template or the digits run out. Surplus digits are dropped,
            // and so are literals after the last digit: seven digits under P give "(123)456-7",
            // and eleven give only the first ten.
            while ((((j = (j + 1)) < format.Length) && (i < _digits.Length))) {
                if (esc) {
                    esc = false;
                    result[count++] = format[j];
                    continue;
                }
                // The backslash itself is not output; it makes the next template character
                // literal, even an x.
                if ((format[j] == '\\')) {
                    esc = true;
                    continue;
                }
                if ((format[j] == 'x')) {
                    result[count++] = (char)(_digits[i++] + 48);
                    continue;
                }
                result[count++] = format[j];
            }
            return new string(result, 0, count);
        }

        /// <summary>
        /// XOR ignores digit order, so "12" and "21" share a hash code, and Equals still tells them
        /// apart.
        /// </summary>
        private void MakeHashCode() {
            _hashCode = 0;
            for (int i = 0; (i < _digits.Length); i++) {
                _hashCode ^= _digits[i].GetHashCode();
            }
        }

        private static readonly Regex _filterDigitsExp = new Regex("[^0-9]+", RegexOptions.Compiled);

        private byte[] _digits;

        private int _hashCode;

        IEnumerator<char> IEnumerable<char>.GetEnumerator() {
            foreach (byte digit in _digits) {
                yield return ((char)(digit + 48));
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            foreach (byte digit in _digits) {
                yield return ((char)(digit + 48));
            }
        }
    }
}
