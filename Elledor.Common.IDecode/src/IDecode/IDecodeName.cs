using System;
using System.Text;
using IDecode.PC;

namespace Elledor.Common.IDecode
{
    /// <summary>
    /// Represents a name object from the IDecode DLL.
    /// </summary>
    public class IDecodeName : IEquatable<IDecodeName>, IFormattable
    {
        private string _first = string.Empty;
        private string _last = string.Empty;
        private string _middle = string.Empty;
        private string _prefix = string.Empty;
        private string _suffix = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="IDecodeName"/> class from a
        /// <see cref="stCCName"/> object.
        /// </summary>
        /// <param name="name">The <see cref="stCCName"/> object to copy.</param>
        public IDecodeName(stCCName name)
        {
            // Credit card names carry no prefix or suffix, so these are set to empty. All parts
            // stay empty when the status is non-zero.
            Prefix = null;
            Suffix = null;
            if (name.Status == 0)
            {
                First = name.First;
                Middle = name.Middle;
                Last = name.Last;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IDecodeName"/> class from a
        /// <see cref="stName"/> object.
        /// </summary>
        /// <param name="name">The <see cref="stName"/> object to copy.</param>
        public IDecodeName(stName name)
        {
            // Each part is checked on its own status, so a card can yield, for example, a last
            // name with an empty first name.
            First = IDecodeManager.GetTextFromStInfo(name.First);
            Middle = IDecodeManager.GetTextFromStInfo(name.Middle);
            Last = IDecodeManager.GetTextFromStInfo(name.Last);
            Prefix = IDecodeManager.GetTextFromStInfo(name.Prefix);
            Suffix = IDecodeManager.GetTextFromStInfo(name.Suffix);
        }

        /// <summary>
        /// Gets the first name, or <see cref="string.Empty"/> if not set.
        /// </summary>
        /// <value>The first.</value>
        public string First
        {
            get { return _first; }
            private set
            {
                _first = GetValue(value);
            }
        }

        /// <summary>
        /// Gets the last name, or <see cref="string.Empty"/> if not set.
        /// </summary>
        /// <value>The last.</value>
        public string Last
        {
            get { return _last; }
            private set
            {
                _last = GetValue(value);
            }
        }

        /// <summary>
        /// Gets the middle name, or <see cref="string.Empty"/> if not set.
        /// </summary>
        /// <value>The middle.</value>
        public string Middle
        {
            get { return _middle; }
            private set
            {
                _middle = GetValue(value);
            }
        }

        /// <summary>
        /// Gets the prefix/title, or <see cref="string.Empty"/> if not set.
        /// </summary>
        /// <value>The prefix.</value>
        public string Prefix
        {
            get { return _prefix; }
            private set
            {
                _prefix = GetValue(value);
            }
        }

        /// <summary>
        /// Gets the suffix/title, or <see cref="string.Empty"/> if not set.
        /// </summary>
        /// <value>The suffix.</value>
        public string Suffix
        {
            get { return _suffix; }
            private set
            {
                _suffix = GetValue(value);
            }
        }

        #region ToString and equals
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The default layout is "prefix last, first middle suffix", for example "Dr Smith,
            // John A Jr". Empty parts leave their spaces and the comma in place.
            return ToString("P L, F M S", null);
        }

        /// <summary>
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="format">The <see cref="T:System.String" /> specifying the format to use.-or- null to use the default format defined for the type of the <see cref="T:System.IFormattable" /> implementation.</param>
        /// <param name="formatProvider">The <see cref="T:System.IFormatProvider" /> to use to format the value.-or- null to obtain the numeric format information from the current locale setting of the operating system.</param>
        /// <returns>
        /// A <see cref="T:System.String" /> containing the value of the current instance in the specified format.
        /// </returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Format letters: F, L, M, P and S append the whole part; f, m and l append only its
            // first letter; a backslash makes the next character literal; any other character is
            // copied as is.
            if (format == null)
            {
                return ToString();
            }
            StringBuilder builder = new StringBuilder();
            bool skipChar = false;
            foreach (char c in format)
            {
                if (skipChar) { skipChar = false; builder.Append(c); continue; }
                switch (c)
                {
                    case 'F':
                        builder.Append(_first);
                        break;
                    case 'L':
                        builder.Append(_last);
                        break;
                    case 'M':
                        builder.Append(_middle);
                        break;
                    case 'P':
                        builder.Append(_prefix);
                        break;
                    case 'S':
                        builder.Append(_suffix);
                        break;
                    case '\\':
                        skipChar = true;
                        break;
                    case 'f':
                        if (_first.Length > 0) { builder.Append(_first[0]); } break;
                    case 'm':
                        if (_middle.Length > 0) { builder.Append(_middle[0]); } break;
                    case 'l':
                        if (_last.Length > 0) { builder.Append(_last[0]); } break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="name">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="name" /> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IDecodeName name)
        {
            if (name == null)
            {
                return false;
            }

            // The comparison is ordinal and case-sensitive. Missing parts are stored as empty
            // strings, so an absent part and an empty part are equal.
            return string.Equals(this._first, name._first) && string.Equals(this._middle, name._middle) && string.Equals(this._last, name._last)
                && string.Equals(this._prefix, name._prefix) && string.Equals(this._suffix, name._suffix);
        }
        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (!(obj is IDecodeName))
            {
                return false;
            }
            return this.Equals((IDecodeName)obj);
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR of the parts ignores their order, so swapped first and last names hash the same.
            // That stays consistent with Equals, only with more collisions.
            return _prefix.GetHashCode() ^ _first.GetHashCode() ^ _middle.GetHashCode() ^ _last.GetHashCode() ^ _suffix.GetHashCode();
        } 

        #endregion

        /// <summary>
        /// Gets a string value. If the provided value is null, the string will be empty.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <returns>
        /// The string value, or empty.
        /// </returns>
        private static string GetValue(string value)
        {
            // Keeps every name field non-null, which ToString, Equals and GetHashCode depend on.
            return value == null ? string.Empty : value;
        }
    }
}
