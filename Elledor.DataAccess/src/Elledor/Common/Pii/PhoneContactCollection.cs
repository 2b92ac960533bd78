/*
 * Keeps phone contacts in a dictionary keyed by each contact's Name, so it holds at most one
 * contact per name, and every lookup, containment test and removal goes by name rather than by
 * instance. WriteXml emits the contacts as Contact children of one wrapper element. ReadXml
 * rebuilds contacts from sibling Contact elements and keeps only those with at least one phone
 * number.
 */
namespace Elledor.Common.Pii {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    internal class PhoneContactCollection : IContactCollection, ICollection<PhoneContact> {
        public PhoneContactCollection() {
            _phoneContacts = new Dictionary<string, PhoneContact>();
        }

        private Dictionary<string, PhoneContact> _phoneContacts;

        public bool Contains(string name) {
            return _phoneContacts.ContainsKey(name);
        }

        /// <summary>
        /// A contact whose name is already present is ignored, not replaced, so the first one added
        /// wins.
        /// </summary>
        public void Add(PhoneContact contact) {
            if (!_phoneContacts.ContainsKey(contact.Name)) {
                _phoneContacts[contact.Name] = contact;
            }
        }

        /// <summary>
        /// Returns the removed contact, or null when no contact has that name.
        /// </summary>
        public PhoneContact Remove(string name) {
            PhoneContact removedContact = null;
            if (_phoneContacts.ContainsKey(name)) {
                removedContact = _phoneContacts[name];
                _phoneContacts.Remove(name);
            }
            return removedContact;
        }

        public string[] GetNames() {
            string[] names = new string[_phoneContacts.Keys.Count];
            _phoneContacts.Keys.CopyTo(names, 0);
            return names;
        }

        public void Clear() {
            _phoneContacts.Clear();
        }

        /// <summary>
        /// Matches by name only, so another instance sharing a stored contact's name counts as
        /// contained.
        /// </summary>
        public bool Contains(PhoneContact item) {
            return _phoneContacts.ContainsKey(item.Name);
        }

        public void CopyTo(PhoneContact[] array, int arrayIndex) {
            if (array == null) {
                throw new ArgumentNullException();
            }
            if (((arrayIndex < 0) || (arrayIndex >= array.Length))) {
                throw new ArgumentOutOfRangeException();
            }
            // Three contacts at index 8 of a 10-slot array would run past the end and throw here.
            if (((arrayIndex + _phoneContacts.Count) > array.Length)) {
                throw new ArgumentException("The specified array is not large enought.", "array");
            }
            _phoneContacts.Values.CopyTo(array, arrayIndex);
        }

        public int Count {
            get {
                return _phoneContacts.Count;
            }
        }

        bool ICollection<PhoneContact>.IsReadOnly {
            get {
                return false;
            }
        }

        /// <summary>
        /// Removes whatever contact is stored under item's name, even another instance, and returns
        /// false when the name is absent.
        /// </summary>
        public bool Remove(PhoneContact item) {
            return _phoneContacts.ContainsKey(item.Name) ? _phoneContacts.Remove(item.Name) : false;
        }

        IEnumerator<PhoneContact> IEnumerable<PhoneContact>.GetEnumerator() {
            foreach (PhoneContact value in _phoneContacts.Values) {
                yield return value;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            foreach (PhoneContact value in _phoneContacts.Values) {
                yield return value;
            }
        }

        internal void WriteXml(XmlWriter xWriter, string elementName) {
            // An empty collection writes nothing, not even an empty wrapper element.
            if (_phoneContacts.Count < 1) {
                return;
            }
            if (!string.IsNullOrEmpty(elementName)) {
                xWriter.WriteStartElement(elementName);
            } else {
                xWriter.WriteStartElement("Contacts");
            }
            foreach (PhoneContact phoneContact in _phoneContacts.Values) {
                phoneContact.WriteXml(xWriter, "Contact");
            }
            xWriter.WriteEndElement();
        }

        internal void ReadXml(XmlReader xReader) {
            // Walks sibling elements from the current position. Contact elements are parsed and
            // anything else is skipped whole. The loop ends once the reader is neither on a start
            // element nor able to advance.
            do {
                if (xReader.IsStartElement("Contact")) {
                    // An empty Contact has nothing to parse; continue jumps to the loop condition
                    // after Skip has moved past it.
                    if (xReader.IsEmptyElement) {
                        xReader.Skip();
                        continue;
                    }
                    PhoneContact contact = new PhoneContact(string.Empty);
                    // The subtree reader confines contact.ReadXml to this element. Read puts it on
                    // Contact, and ReadStartElement steps into the children. Disposing it leaves
                    // the outer reader on the end tag, which the loop condition reads past.
                    using (XmlReader subTreeReader = xReader.ReadSubtree()) {
                        subTreeReader.Read();
                        subTreeReader.ReadStartElement();
                        contact.ReadXml(subTreeReader);
                    }
                    // Contacts without a phone number are dropped, and Add drops one whose name
                    // was already read.
                    if (contact.PhoneNumbers.Count > 0) {
                        Add(contact);
                    }
                } else {
                    xReader.Skip();
                }
            } while ((xReader.IsStartElement() || xReader.Read()));
        }
    }
}
