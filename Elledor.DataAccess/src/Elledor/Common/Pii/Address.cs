/*
 * Models a postal address whose scalar fields live in the inherited string-keyed property
 * dictionary, while its street lines live in a separate growable string list, and moves both to
 * and from XML. Writing goes through the base WriteXml. That method asks IsSet, which trims
 * trailing empty lines first. It then calls OnBeginWriteXml to emit numbered AddressLine elements
 * and writes the dictionary entries, except the two name fields marked excluded. ReadXml walks an
 * XmlReader node by node, placing lines by their number and scalar fields by element name. Copies
 * are made through the IAddress constructor, CopyFrom or Clone.
 */
namespace Elledor.Common.Pii
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Provides methods for accessing the properties of an address. 
    /// </summary>
    internal class Address : PropertyCollection, IAddress
    {
        /// <summary>
        /// Holds the address lines apart from the property dictionary, so they are written by
        /// OnBeginWriteXml rather than the base loop, and IsSet counts them separately.
        /// </summary>
        private AddressLineList _lines;

        #region Constructors

        /// <summary>
        /// Initializes an instance of the Address class.
        /// </summary>
        public Address()
            : base(4)
        {
            _lines = new AddressLineList(4);
            // CountryName and StateTerritoryName stay readable and settable but are left out of
            // WriteXml output; ReadXml also has no branch for them, so they do not round-trip
            // through XML.
            ExcludeFromXml(SERIALIZED_NAME_STATETERRITORYNAME, true);
            ExcludeFromXml(SERIALIZED_NAME_COUNTRYNAME, true);
        }

        /// <summary>
        /// Initializes an instance of the Address class.
        /// </summary>
        /// <param name="address">The source object used to initialize the new instance.</param>
        public Address(IAddress address)
            : base(4)
        {
            ExcludeFromXml(SERIALIZED_NAME_STATETERRITORYNAME, true);
            ExcludeFromXml(SERIALIZED_NAME_COUNTRYNAME, true);
            // Each setter goes through SetString, so empty source values leave no dictionary
            // entry; the setters do not touch _lines, which is assigned last.
            AddressType = address.AddressType;
            City = address.City;
            CountryCode = address.CountryCode;
            CountryName = address.CountryName;
            PostalCode = address.PostalCode;
            StateTerritoryCode = address.StateTerritoryCode;
            StateTerritoryName = address.StateTerritoryName;
            // The source lines are copied into an array sized exactly to the source count, or of
            // capacity 4 when the source has no lines.
            _lines = new AddressLineList(address.Lines);
        }

        /// <summary>
        /// Initializes an instance of the Address class.
        /// </summary>
        /// <param name="address">The source object used to initialize the new instance.</param>
        internal Address(Address address)
            : base(address)
        {
            // The base constructor clones ICloneable property values and copies the exclusion set,
            // so the two excluded names need no re-registering here.
            _lines = new AddressLineList(address._lines);
        }

        #endregion

        #region Serialized Element and Attribute Names

        private const string SERIALIZED_NAME_ADDRESS = "Address";
        private const string SERIALIZED_NAME_ADDRESSLINE = "AddressLine";
        private const string SERIALIZED_NAME_TYPE = "Type";
        private const string SERIALIZED_NAME_CITY = "City";
        private const string SERIALIZED_NAME_COUNTRYCODE = "CountryCode";
        private const string SERIALIZED_NAME_COUNTRYNAME = "CountryName";
        private const string SERIALIZED_NAME_POSTALCODE = "PostalCode";
        private const string SERIALIZED_NAME_STATETERRITORYCODE = "StateTerritoryCode";
        private const string SERIALIZED_NAME_STATETERRITORYNAME = "StateTerritoryName";

        protected override string ElementName
        {
            get
            {
                return SERIALIZED_NAME_ADDRESS;
            }
        }

        #endregion

        #region Public Properties
        public override bool IsSet
        {
            get
            {
                // Trailing empty lines are removed before counting, so this getter changes the
                // list. For example, lines ["Main St", "", ""] drop to a count of 1, and an
                // address whose only lines are empty reports unset, so WriteXml writes nothing for
                // it.
                _lines.TrimTail();
                return base.IsSet || _lines.Count > 0;
            }
        }

        /// <summary>
        /// Like the other string properties, reads return string.Empty when no value is stored, and
        /// writing null or an empty string removes the entry, so unset and empty cannot be told
        /// apart.
        /// </summary>
        public string AddressType
        {
            get
            {
                return GetString(SERIALIZED_NAME_TYPE);
            }

            set
            {
                SetString(SERIALIZED_NAME_TYPE, value);
            }
        }

        public string City
        {
            get
            {
                return GetString(SERIALIZED_NAME_CITY);
            }

            set
            {
                SetString(SERIALIZED_NAME_CITY, value);
            }
        }

        public string CountryCode
        {
            get
            {
                return GetString(SERIALIZED_NAME_COUNTRYCODE);
            }

            set
            {
                SetString(SERIALIZED_NAME_COUNTRYCODE, value);
            }
        }

        public string CountryName
        {
            get
            {
                return GetString(SERIALIZED_NAME_COUNTRYNAME);
            }

            set
            {
                SetString(SERIALIZED_NAME_COUNTRYNAME, value);
            }
        }
        public string PostalCode
        {
            get
            {
                return GetString(SERIALIZED_NAME_POSTALCODE);
            }

            set
            {
                SetString(SERIALIZED_NAME_POSTALCODE, value);
            }
        }

        public string StateTerritoryCode
        {
            get
            {
                return GetString(SERIALIZED_NAME_STATETERRITORYCODE);
            }

            set
            {
                SetString(SERIALIZED_NAME_STATETERRITORYCODE, value);
            }
        }

        public string StateTerritoryName
        {
            get
            {
                return GetString(SERIALIZED_NAME_STATETERRITORYNAME);
            }

            set
            {
                SetString(SERIALIZED_NAME_STATETERRITORYNAME, value);
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so edits made by callers change this address
        /// directly.
        /// </summary>
        public IAddressLineList Lines
        {
            get
            {
                return _lines;
            }
        }
        #endregion

        #region Class Methods

        /// <summary>
        /// Overwrites every field, including the two excluded from XML, then rebuilds the lines
        /// through Add, which stores a null line as string.Empty.
        /// </summary>
        public void CopyFrom(IAddress address)
        {
            AddressType = address.AddressType;
            City = address.City;
            CountryCode = address.CountryCode;
            CountryName = address.CountryName;
            PostalCode = address.PostalCode;
            StateTerritoryCode = address.StateTerritoryCode;
            StateTerritoryName = address.StateTerritoryName;
            // Clearing first stops lines from a longer earlier address from surviving past the
            // source's count.
            Lines.Clear();
            foreach (string line in address.Lines)
                Lines.Add(line);
        }

        public override object Clone()
        {
            // Goes through the internal copy constructor, so the line list and any ICloneable
            // property values are cloned rather than shared.
            return new Address(this);
        }

        /// <summary>
        /// Runs after the start element and before the dictionary entries, so lines come first in
        /// the output. Element names use the 1-based position, and empty lines are skipped without
        /// renumbering. For example, ["A", "", "C"] produces AddressLine1 and AddressLine3, which
        /// ReadXml maps back to indices 0 and 2.
        /// </summary>
        protected override void OnBeginWriteXml(XmlWriter xWriter)
        {
            for (int i = 0; i < _lines.Count; i++) if (!string.IsNullOrEmpty(_lines[i]))
                        xWriter.WriteElementString(
                            SERIALIZED_NAME_ADDRESSLINE + (i + 1).ToString(),
                            _lines[i]);
        }

        /// <summary>
        /// Reads into the current instance without clearing it, so lines and fields absent from the
        /// XML keep their earlier values.
        /// </summary>
        internal void ReadXml(XmlReader xReader)
        {
            // The lookbehind matches one digit from 1 to 4 directly after "AddressLine". Match
            // searches anywhere in the element name, and the digit becomes the zero-based line
            // index.
            System.Text.RegularExpressions.Regex addrLine =
                new System.Text.RegularExpressions.Regex(
                "(?<=" + SERIALIZED_NAME_ADDRESSLINE + ")[1-4]",
                System.Text.RegularExpressions.RegexOptions.Compiled |
                System.Text.RegularExpressions.RegexOptions.Singleline
                );
            // The condition first tests IsStartElement, which moves to content and keeps a reader
            // already sitting on the next start tag from being advanced past it; otherwise Read
            // advances one node. There is no end-tag check, so the loop runs until Read returns
            // false at the end of the input.
            do
            {
                System.Text.RegularExpressions.Match match;
                if (XmlNodeType.Element == xReader.NodeType && (match = addrLine.Match(xReader.Name)).Success)
                {
                    // With the digit limited to 1–4, lineNo falls in 0–3.
                    int lineNo = int.Parse(match.Value) - 1;
                    if (0 <= lineNo)
                    {
                        string value = xReader.ReadString();
                        // Lines may arrive in any order. A number equal to Count appends, a lower
                        // one overwrites, and a higher one pads. For example, with Count 1,
                        // AddressLine4 gives lineNo 3, so Expand(4) fills indices 1 and 2 with
                        // string.Empty and the value goes to index 3.
                        if (lineNo == _lines.Count)
                            _lines.Add(value);
                        else if (lineNo < _lines.Count)
                            _lines[lineNo] = value;
                        else
                        {
                            _lines.Expand(lineNo + 1);
                            _lines[lineNo] = value;
                        }
                    }
                }
                else if (xReader.IsStartElement(SERIALIZED_NAME_CITY))
                    City = xReader.ReadString();
                else if (xReader.IsStartElement(SERIALIZED_NAME_COUNTRYCODE))
                    CountryCode = xReader.ReadString();
                else if (xReader.IsStartElement(SERIALIZED_NAME_POSTALCODE))
                    PostalCode = xReader.ReadString();
                else if (xReader.IsStartElement(SERIALIZED_NAME_STATETERRITORYCODE))
                    StateTerritoryCode = xReader.ReadString();
                else if (xReader.IsStartElement(SERIALIZED_NAME_TYPE))
                    AddressType = xReader.ReadString();
                else
                {
                    // Anything unmatched is skipped, including CountryName, StateTerritoryName,
                    // end tags and text. The continue jumps straight to the loop condition,
                    // bypassing the empty-element check.
                    xReader.Skip();
                    continue;
                }
                // ReadString returns an empty string for a self-closing element without moving off
                // it, so Skip is needed to advance past such elements.
                if (xReader.IsEmptyElement) xReader.Skip();
            } while (xReader.IsStartElement() || xReader.Read());
        }

        #region class AddressLineList
        /// <summary>
        /// Keeps the lines in an array plus a separate count; slots at or past _count are not part
        /// of the list. Add, Insert, the indexer setter and Expand store string.Empty in place of
        /// null, which is what TrimTail and TrimEmptyLines compare against.
        /// </summary>
        private class AddressLineList : IAddressLineList
        {
            public AddressLineList(int capacity)
            {
                // Matches the lower bound enforced by the Capacity setter.
                if (capacity < 1) throw new ArgumentOutOfRangeException();
                _lines = new string[capacity];
            }

            public AddressLineList(IAddressLineList list)
            {
                if (null == list) throw new ArgumentNullException("list");
                // A non-empty source gets an array of exactly its count, so the first Add
                // afterwards grows it; an empty source gets capacity 4.
                if (list.Count > 0)
                {
                    _lines = new string[list.Count];
                    for (int i = 0; i < _lines.Length; i++)
                        _lines[i] = list[i];
                    _count = list.Count;
                }
                else
                {
                    _lines = new string[4];
                }
            }

            public AddressLineList(AddressLineList list)
            {
                if (null == list) throw new ArgumentNullException("list");
                // Mirrors the interface-based constructor but reads the source's array and count
                // fields directly.
                if (list.Count > 0)
                {
                    _lines = new string[list.Count];
                    for (int i = 0; i < _lines.Length; i++)
                        _lines[i] = list._lines[i];
                    _count = list._count;
                }
                else
                {
                    _lines = new string[4];
                }
            }

            /// <summary>
            /// Gets or sets the number of lines that the AddressLineList can contain.
            /// </summary>
            /// <value>
            /// The number of lines that the AddressLineList can contain.
            /// </value>
            public int Capacity
            {
                get
                {
                    return _lines.Length;
                }
                set
                {
                    // A capacity below the current count would drop lines, so it is rejected. Only
                    // the first _count entries are copied, and the rest of the new array stays
                    // null.
                    if (value < 1 || value < _count) throw new ArgumentOutOfRangeException();
                    string[] lines = new string[value];
                    for (int i = 0; i < _count; i++) lines[i] = _lines[i];
                    _lines = lines;
                }
            }

            public object Clone()
            {
                return new AddressLineList(this);
            }

            /// <summary>
            /// Expand the list so it has at least specified number of lines. If the list has already met this requirement,
            /// does nothing. Otherwise, this method adds empty lines at the end.
            /// </summary>
            /// <param name="count">Minimum number of lines the AddressLineList will contain</param>
            public void Expand(int count)
            {
                if (count <= _count) return;
                if (count > _lines.Length) Capacity = count;
                // Padding uses string.Empty rather than null, so TrimTail and TrimEmptyLines can
                // later remove it.
                for (int i = _count; i < count; i++) _lines[i] = string.Empty;
                _count = count;
            }

            public void TrimEmptyLines()
            {
                // Removes empty lines from both ends and shifts the rest down to index 0. For ["",
                // "A", "", "B", ""], the forward scan stops at 1 and the backward scan at 3. "A",
                // "", "B" then move to indices 0–2, indices 3 and 4 are nulled, and the count
                // becomes 3.
                int iFirstLine, iLastLine, i = -1;
                while (++i < _count && _lines[i] == string.Empty) ;
                if (i == _count) Clear();
                else
                {
                    iFirstLine = i;
                    i = _count;
                    while (_lines[--i] == string.Empty) ;
                    iLastLine = i;
                    for (i = iFirstLine; i <= iLastLine; i++) _lines[i - iFirstLine] = _lines[i];
                    int n = iLastLine - iFirstLine + 1;
                    for (i = n; i < _count; i++) _lines[i] = null;
                    _count = n;
                }
            }

            public void TrimTail()
            {
                int n = _count;
                // Walks back from the end, nulling empty lines. n ends on the last non-empty
                // index, or -1, and the count becomes n + 1. For ["A", "", ""], the count drops
                // from 3 to 1; when all lines are empty it becomes 0.
                while (0 <= --n && _lines[n] == string.Empty)
                    _lines[n] = null;
                _count = n + 1;
            }

            #region IList Members

            public int IndexOf(string item)
            {
                int i = 0;
                while (i < _count && _lines[i] != item) i++;
                return i < _count ? i : -1;
            }

            public void Insert(int index, string item)
            {
                // The index must already hold a line, so Count itself is rejected; appending goes
                // through Add.
                if (index < 0 || index >= _count) throw new ArgumentOutOfRangeException();
                if (_lines.Length == _count) CalculateNewCapacity();
                // Shifting from the end toward index moves each line before it can be overwritten.
                // Slot _count is free because the array was grown when full.
                for (int i = _count; i > index; i--) _lines[i] = _lines[i - 1];
                _lines[index] = item == null ? string.Empty : item;
                _count++;
            }

            public void RemoveAt(int index)
            {
                if (index < 0 || index >= _count) throw new ArgumentOutOfRangeException();
                // Decrementing first makes _count the index of the slot vacated by the shift,
                // which is then nulled.
                _count--;
                for (int i = index; i < _count; i++) _lines[i] = _lines[i + 1];
                _lines[_count] = null;
            }

            public string this[int index]
            {
                get
                {
                    if (index < 0 || index >= _count) throw new ArgumentOutOfRangeException();
                    return _lines[index];
                }
                set
                {
                    // Only existing positions can be written, which is why ReadXml calls Expand
                    // before writing past the end.
                    if (index < 0 || index >= _count) throw new ArgumentOutOfRangeException();
                    _lines[index] = value == null ? string.Empty : value;
                }
            }

            #endregion

            #region ICollection Members

            public void Add(string item)
            {
                if (_lines.Length == _count) CalculateNewCapacity();
                _lines[_count++] = item == null ? string.Empty : item;
            }

            public void Clear()
            {
                // Vacated slots are nulled while the array keeps its capacity.
                for (int i = 0; i < _count; i++) _lines[i] = null;
                _count = 0;
            }

            public bool Contains(string item)
            {
                int i = 0;
                while (i < _count && _lines[i] != item) i++;
                return i < _count;
            }

            public void CopyTo(string[] array, int arrayIndex)
            {
                if (array == null) throw new ArgumentNullException();
                // arrayIndex must point inside the array even when the list is empty, and the
                // whole list must fit from that index.
                if (arrayIndex < 0 || arrayIndex >= array.Length) throw new ArgumentOutOfRangeException();
                if (arrayIndex + _count > array.Length) throw new ArgumentException("The specified array is not large enough.", "array");
                for (int i = 0; i < _count; i++) array[i + arrayIndex] = _lines[i];
            }

            public int Count
            {
                get
                {
                    return _count;
                }
            }

            bool ICollection<string>.IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public bool Remove(string item)
            {
                int index = IndexOf(item);
                if (0 <= index)
                {
                    RemoveAt(index);
                    return true;
                }
                else return false;
            }

            #endregion

            #region IEnumerable<string> Members

            IEnumerator<string> IEnumerable<string>.GetEnumerator()
            {
                for (int i = 0; i < _count; i++)
                    yield return _lines[i];
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < _count; i++)
                    yield return _lines[i];
            }

            #endregion

            private void CalculateNewCapacity()
            {
                // Grows by half plus one: 4 becomes 7 and 7 becomes 11. The + 1 still grows
                // capacity 1, since 1 / 2 is 0, giving 2.
                Capacity = _lines.Length / 2 + _lines.Length + 1;
            }

            private string[] _lines;

            int _count = 0;
        }
        #endregion
        #endregion
    }
}
