using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Elledor.Common.Pii {
    /// <summary>
    ///     Represents a collection of unique, trimmed strings.
    /// </summary>
    public sealed class PiiStringCollection : ICollection<string> {
        /// <summary>
        /// Set from the constructor argument; when true, strings are folded to lower case before comparison and lookup.
        /// </summary>
        private bool _isCaseInsensitive;
        private Dictionary<string, string> _strings;
        /// <summary>
        /// Off by default, so null or blank strings are silently ignored by Add.
        /// </summary>
        private bool _throwOnEmptyOrNull = false;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PiiStringCollection"/> class.
        /// </summary>
        /// <param name="capacity">The initial capacity of the collection.</param>
        /// <param name="isCaseInsensitive">
        ///     <see langword="true"/> to match strings case-insensitively; otherwise, <see langword="false"/>.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     Thrown when <paramref name="capacity"/> is less than zero.
        /// </exception>
        public PiiStringCollection(int capacity, bool isCaseInsensitive) {
            // A negative capacity makes the Dictionary constructor throw
            // ArgumentOutOfRangeException.
            _strings = new Dictionary<string, string>(capacity);
            // The argument selects case-insensitive or case-sensitive matching.
            _isCaseInsensitive = isCaseInsensitive;
        }


        /// <summary>
        ///     Specifies whether to throw an exception if the string is null, empty, or
        ///     consists entirely of white space.
        /// </summary>
        /// <value>
        ///     <see langword="true"/> to throw an exception;
        ///     otherwise, <see langword="false"/> to simply ignore the string.
        /// </value>
        public bool ThrowOnEmptyOrNull {
            get { return _throwOnEmptyOrNull; }
            set { _throwOnEmptyOrNull = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is case insensitive.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is case insensitive; otherwise, <c>false</c>.
        /// </value>
        public bool IsCaseInsensitive {
            get { return _isCaseInsensitive; }
        }


        /// <summary>
        ///     Appends a range of strings to the end of the collection.
        /// </summary>
        /// <param name="items">The strings.</param>
        /// <exception cref="ArgumentNullException">
        ///     Thrown when the <paramref name="items"/> is <see langword="null"/>.
        /// </exception>
        public void AddRange(IEnumerable<string> items) {
            // A null items sequence throws on enumeration; null and blank entries are skipped even
            // when ThrowOnEmptyOrNull is set.
            foreach (string item in items) {
                string toAdd = FormatElement(item);
                // Each string is stored as both key and value, so duplicates after trimming
                // collapse into one entry.
                if (!String.IsNullOrEmpty(toAdd) && !_strings.ContainsKey(toAdd))
                    _strings[toAdd] = toAdd;
            }
        }


        /// <summary>
        ///     Appends a string to the end of the collection.
        /// </summary>
        /// <param name="item">
        ///     The string or <see langword="null"/> to append.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     Thrown when the <see cref="ThrowOnEmptyOrNull"/> property value is
        ///     <see langword="true"/> and the string is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///     Thrown when the <see cref="ThrowOnEmptyOrNull"/> property value is
        ///     <see langword="true"/> and the string is empty or consists entirely of
        ///     white space.
        /// </exception>
        public void Add(string item) {
            // The string is trimmed first, so "  a " and "a" are one entry and white space alone
            // counts as empty.
            string toAdd = FormatElement(item);

            if (toAdd == null) {
                if (_throwOnEmptyOrNull) throw new ArgumentNullException(); }
            else if (toAdd.Length < 1) {
                if (_throwOnEmptyOrNull)
                    throw new ArgumentException("The string is emtpy or contains only white space.");
            }
            else
            if (!_strings.ContainsKey(toAdd))
                _strings[toAdd] = toAdd;
        }


        /// <summary>
        ///     Removes all strings from the collection.
        /// </summary>
        public void Clear() { _strings.Clear(); }


        /// <summary>
        ///     Determines whether the collection contains a specific value.
        /// </summary>
        /// <param name="item">The string.</param>
        /// <value>
        ///     <see langword="true"/> if the string is at least in one case matching the collection; otherwise, <see langword="false"/>.
        /// </value>
        public bool Contains(string item) {
            // The lookup uses the same trimming as Add, so " a" is found when "a" was stored.
            string toFind = FormatElement(item);
            return toFind != null && _strings.ContainsKey(toFind);
        }


        /// <summary>
        ///     Copies the elements of the collection to a one-dimensional array of
        ///     strings starting at the specified array index.
        /// </summary>
        /// <param name="array">The one-dimensional array.</param>
        /// <param name="arrayIndex">
        ///     The starting array index for the destination of the elements.
        /// </param>
        public void CopyTo(string[] array, int arrayIndex) {
            if (array == null) throw new ArgumentNullException();
            // An index equal to the length is rejected even for an empty collection, so copying
            // zero items into an empty array throws.
            if (arrayIndex < 0 || arrayIndex >= array.Length) throw new ArgumentOutOfRangeException();
            if (!(arrayIndex + _strings.Count <= array.Length)) throw new ArgumentException("The array is not large enought.", "array");

            _strings.Values.CopyTo(array, arrayIndex);
        }


        /// <summary>
        ///     Gets the number of strings in the collection.
        /// </summary>
        public int Count { get { return _strings.Count; } }

        /// <summary>
        /// Gets a value indicating whether this instance is ready only.
        /// </summary>
        /// <value><c>true</c> if this instance is ready only; otherwise, <c>false</c>.</value>
        bool ICollection<string>.IsReadOnly { get { return false; } }


        /// <summary>
        ///     Removes the first occurrence of a specified value from the collection.
        /// </summary>
        /// <param name="item">The value.</param>
        /// <returns>
        ///     <see langword="true"/> if the value is successfully removed from the collection, otherwise <see langword="false"/>.
        /// </returns>
        public bool Remove(string item) {
            string toRemove = FormatElement(item);
            // Null and blank inputs return false without touching the dictionary.
            return !String.IsNullOrEmpty(toRemove) && _strings.Remove(toRemove);
        }

        /// <summary>
        /// Gets the strings.
        /// </summary>
        /// <returns>An array of the strings.</returns>
        public string[] GetStrings() {
            string[] returnstrings = new string[this._strings.Count];
            int i = 0;
            // The returned array is a snapshot; later changes to the collection do not affect it.
            foreach (string s in _strings.Keys)
                returnstrings[i++] = s;

            return returnstrings;
        }

        #region IEnumerable<string> Members
        /// <summary>
        ///     Returns an enumerator of all the strings in the collection.
        /// </summary>
        /// <returns>The <see cref="IEnumerable&lt;string>"/> enumerator.</returns>
        IEnumerator<string> IEnumerable<string>.GetEnumerator() { foreach (string s in _strings.Values) yield return s; }
        #endregion

        #region IEnumerable Members
        /// <summary>
        ///     Returns an enumerator of all the strings in the collection.
        /// </summary>
        /// <returns>The <see cref="IEnumerable"/> enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator() { foreach (object o in _strings.Values) yield return o; }
        #endregion

        /// <summary>
        ///     Writes the contents of this object to an XML node.
        /// </summary>
        /// <param name="xWriter">
        ///     The <see cref="XmlWriter"/> to write the XML representation to.
        /// </param>
        /// <param name="collectionName">The name of the collection node.</param>
        /// <param name="itemName">The name of the item node.</param>
        internal void WriteXml(XmlWriter xWriter, string collectionName, string itemName) {
            // An empty collection writes no wrapper element, so the reader sees the collection as
            // absent.
            if (_strings.Count < 1) return; // don't write anything for empty collections

            if (!String.IsNullOrEmpty(collectionName))
                xWriter.WriteStartElement(collectionName);
            else
                xWriter.WriteStartElement("StringCollection");

            if (String.IsNullOrEmpty(itemName))
                itemName = "Item";

            // Items are written in the dictionary's enumeration order, which is not guaranteed to
            // be insertion order.
            foreach (string s in _strings.Values)
                xWriter.WriteElementString(itemName, s);

            xWriter.WriteEndElement();
        }

        /// <summary>
        ///     Reads this object state from an XML node.
        /// </summary>
        /// <param name="xReader">
        ///     The <see cref="XmlReader"/> to read the XML representation from.
        /// </param>
        /// <param name="itemName">The name of the item node.</param>
        internal void ReadXml(XmlReader xReader, string itemName) {
            if (String.IsNullOrEmpty(itemName))
                itemName = "Item";

            bool read;
            do {
                if (xReader.IsStartElement(itemName)) {
                    // Values read from XML are stored as read, without the trimming and
                    // blank-string checks that Add applies.
                    string usageDefault = xReader.ReadString();
                    if (!_strings.ContainsKey(usageDefault))
                        _strings[usageDefault] = usageDefault;
                }
                else
                    xReader.Skip();

                // The loop stops only when the reader reaches a point with no start element and
                // cannot advance, e.g. the end of the input; it does not stop at the end of the
                // parent element.
                read = xReader.IsStartElement() || xReader.Read();
            } while (read);
        }

        /// <summary>
        ///     Strips out the whitespaces from both ends of the string and
        ///     converts it to lower case if <see cref="PiiStringCollection.IsCaseInsensitive"/>
        ///     is set to <see langword="true"/>.
        /// </summary>
        /// <param name="s">The string to format.</param>
        /// <returns>Formatted string.</returns>
        private string FormatElement(string s)
		{
			if (s == null)
				return null;
			else
			{
				// Trim comes before any case folding so that white space never makes two otherwise
				// equal strings distinct.
				string returnstring = s.Trim();
				if (_isCaseInsensitive)
					returnstring = returnstring.ToLower();
				return returnstring;
			}
        }
    }
}
