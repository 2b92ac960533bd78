using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Elledor.Common.Pii
{
    /// <summary>
    /// Represents a collection of phone numbers.
    /// </summary>
    public class PhoneNumberCollection : IPhoneNumberCollection
    {
        /// <summary>
        /// Gets a list of phone numbers of the specified category.
        /// </summary>
        /// <param name="category">The category of phone numbers.</param>
        /// <returns></returns>
        public IList<PhoneNumber> this[PhoneNumberCategory category]
        {
            get { return this.GetList(category); }
        }


        /// <summary>
        /// Gets the number of phone numbers in this collection.
        /// </summary>
        public int Count
        {
            get { return this._numbers.Count; }
        }

        #region Validation Methods

        /// <summary>
        /// Finds the locator for the specified phone number.
        /// </summary>
        /// <param name="number">Phone number to look for.</param>
        /// <returns></returns>
        public IPhoneNumberLocator Find(PhoneNumber number)
        {
            PhoneNumberLocator locator = this.GetLocator(number);
            if (locator == null) return new PhoneNumberLocator(number);

            return (IPhoneNumberLocator)locator.Clone();
        }


        /// <summary>
        /// Finds the locators for the specified phone numbers.
        /// </summary>
        /// <param name="numbers">Phone numbers to look for.</param>
        /// <returns></returns>
        public IPhoneNumberLocator[] Find(params PhoneNumber[] numbers)
        {
            if (numbers == null)
                return new IPhoneNumberLocator[0];

            var locators = new IPhoneNumberLocator[numbers.Length];
            for (int i = 0; i < locators.Length; i++)
            {
                if (numbers[i] == null)
                    locators[i] = new PhoneNumberLocator();
                else
                    locators[i] = this.Find(numbers[i]);
            }

            return locators;
        }

        #endregion


        #region Manipulation Methods

        #region Mass Set Methods

        /// <summary>
        /// Sets the contents of the list with the specified category.
        /// </summary>
        /// <param name="category">Category of the list to change.</param>
        /// <param name="numbers">Phone numbers that will be assigned to the list.</param>
        public void SetList(PhoneNumberCategory category, IEnumerable<PhoneNumber> numbers)
        {
            // Assigning a list to its own collection would clear the source while it is being
            // read, leaving it empty, so such a list is rejected.
            if (numbers != null && (numbers is PhoneNumberList) && ((PhoneNumberList)numbers).Parent == this)
                throw new ArgumentException("The specified numbers already belong to this collection.", "numbers");

            // A null sequence empties the category's list if one exists and creates no new list.
            if (numbers == null)
            {
                if (this._byCat.ContainsKey(category))
                    this._byCat[category].Clear();

                return;
            }

            // Every number is checked before the list is cleared, so a duplicate leaves the
            // existing list untouched. The sequence is enumerated twice, so it must yield the same
            // items both times.
            int count = 0;
            var seen = new HashSet<PhoneNumber>();
            foreach (PhoneNumber number in numbers)
            {
                count++;
                // A number already in this category is rejected even if the incoming sequence
                // would also contain it, so re-setting a category to a list that overlaps its
                // current contents throws.
                if (this._numbers.ContainsKey(number) && this._numbers[number].GetLevel(category) >= 0)
                    throw new ArgumentException(string.Format("The phone number '{0}' already belongs to this collection.", number));
                if (!seen.Add(number))
                    throw new ArgumentException(string.Format("The phone number '{0}' appears more than once in the specified numbers.", number), "numbers");
            }

            var list = this.GetList(category);
            list.Clear();
            // Growing the array once up front avoids repeated half-again growth during the adds; a
            // smaller count keeps the existing capacity.
            if (count > list.Capacity) list.Capacity = count;

            foreach (PhoneNumber number in numbers)
                list.Add(number);
        }

        /// <summary>
        /// Clears the phone numbers.
        /// </summary>
        public void Clear()
        {
            // Each list clear also removes its locators, so the final dictionary clear only
            // catches entries no list still refers to.
            foreach (PhoneNumberList list in this._byCat.Values)
                list.Clear();
            this._numbers.Clear();
        }

        #endregion


        #region Helper Manipulation Methods

        /// <summary>
        /// Adds/updates a locator in to the collection.
        /// If the phone number is present in the collection already, updates the level of the number in the correspondent category,
        /// otherwise creates a new locator with the specified parameters and adds it to the collection.
        /// </summary>
        /// <param name="number">Phone number that the locator determines.</param>
        /// <param name="category">Category of the locator.</param>
        /// <param name="level">The level value of the locator.</param>
        private PhoneNumberLocator UpdateLocator(PhoneNumber number, PhoneNumberCategory category, int level)
        {
            // One locator per number holds its index in every category it belongs to, so the same
            // number can appear in several categories at different positions.
            PhoneNumberLocator locator = this.GetLocator(number);
            if (locator != null)
                locator.SetLevel(category, level);
            else
            {
                locator = new PhoneNumberLocator(number, category, level);
                this._numbers[number] = locator;
            }

            return locator;
        }

        /// <summary>
        /// Sets the level of the locator for the specified category to -1 and removes the locator
        /// from the collection if no other category is associated with it.
        /// </summary>
        /// <param name="number">Phone number that the locator represents.</param>
        /// <param name="category">Category which needs to be removed.</param>
        private PhoneNumberLocator RemoveLocator(PhoneNumber number, PhoneNumberCategory category)
        {
            PhoneNumberLocator locator = this.GetLocator(number);
            if (locator != null && locator.GetLevel(category) >= 0)
            {
                locator.SetLevel(category, -1);
                // A locator with no remaining category is dropped, which keeps Count equal to the
                // number of distinct numbers across all categories.
                if (locator.CategoryCount < 1) this._numbers.Remove(number);
                return locator;
            }

            return null;
        }

        /// <summary>
        /// Gets the default locator of the specified phone number.
        /// </summary>
        /// <param name="number">Number to look for.</param>
        /// <returns></returns>
        private PhoneNumberLocator GetLocator(PhoneNumber number)
        {
            return this._numbers.ContainsKey(number) ? this._numbers[number] : null;
        }

        /// <summary>
        /// Gets the phone number list associated with the specified category.
        /// </summary>
        /// <param name="category">Category of the list to look for.</param>
        /// <returns></returns>
        private PhoneNumberList GetList(PhoneNumberCategory category)
        {
            // Lists are created on first access, so reading an unused category through the indexer
            // adds an empty list to the collection.
            if(!this._byCat.ContainsKey(category))
                this._byCat[category] = new PhoneNumberList(this, category, 4);

            return this._byCat[category];
        }

        #endregion

        #endregion


        #region Interface Implementation

        #region IPhoneNumberCollection Members

        /// <summary>
        /// Gets the enumerator of the locators.
        /// </summary>
        /// <returns></returns>
        IEnumerator<IPhoneNumberLocator> IEnumerable<IPhoneNumberLocator>.GetEnumerator()
        {
            // Clones are returned so callers cannot change the levels the lists depend on.
            foreach (var locator in this._numbers.Values)
                yield return (IPhoneNumberLocator)locator.Clone();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Gets the enumerator of the locators.
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (var locator in this._numbers.Values)
                yield return (IPhoneNumberLocator)locator.Clone();
        }

        #endregion

        #endregion


        #region Supporting Data Structures

        /// <summary>
        /// Represents information about phone number location and its level for each category it belongs to.
        /// </summary>
        private class PhoneNumberLocator : IPhoneNumberLocator
        {
            /// <summary>
            /// Initializes a new instance of the PhoneNumberLocator class.
            /// </summary>
            public PhoneNumberLocator()
            {
                // Counts the enum's named members to presize the level dictionary; flag
                // combinations or unnamed values still fit, the dictionary just grows.
                var type = typeof(PhoneNumberCategory);
                int cc = 0;
                foreach (var info in type.GetFields())
                {
                    if (info.IsLiteral)
                        cc++;
                }

                this._levels = new Dictionary<PhoneNumberCategory, int>(cc);
            }

            /// <summary>
            /// Initializes a new instance of the PhoneNumberLocator class with the specified phone number.
            /// </summary>
            /// <param name="number">Phone number that this locator determines.</param>
            public PhoneNumberLocator(PhoneNumber number) : this()
            {
                this._number = number;
            }

            /// <summary>
            /// Initializes a new instance of the PhoneNumberLocator class with the specified parameters.
            /// </summary>
            /// <param name="number">Phone number that this locator determines.</param>
            /// <param name="category">Category of the locator.</param>
            /// <param name="level">Level of the locator in the specified category.</param>
            public PhoneNumberLocator(PhoneNumber number, PhoneNumberCategory category, int level) : this(number)
            {
                this._levels[category] = level;
            }

            /// <summary>
            /// Initializes a new instance of the PhoneNumberLocator class as copy of the specified locator.
            /// </summary>
            /// <param name="locator">Locator to copy.</param>
            public PhoneNumberLocator(PhoneNumberLocator locator)
            {
                this._levels = new Dictionary<PhoneNumberCategory, int>(locator._levels);
                this._number = locator._number;
            }


            /// <summary>
            /// Gets or sets the phone number.
            /// </summary>
            public PhoneNumber Number
            {
                get { return this._number; }
                set { this._number = value; }
            }

            /// <summary>
            /// Gets the number of categories the phone number belongs to.
            /// </summary>
            public int CategoryCount
            {
                get { return this._levels.Keys.Count; }
            }


            /// <summary>
            /// Gets the categories of the locator.
            /// </summary>
            /// <returns></returns>
            public IEnumerable<PhoneNumberCategory> GetCategories()
            {
                foreach(var key in this._levels.Keys)
                    yield return key;
            }

            /// <summary>
            /// Clones the locator.
            /// </summary>
            /// <returns></returns>
            public object Clone()
            {
                return new PhoneNumberLocator(this);
            }

            /// <summary>
            /// Gets the level of the locator in the specified category.
            /// </summary>
            /// <param name="category">Category for which the level is to be fetched.</param>
            /// <returns></returns>
            public int GetLevel(PhoneNumberCategory category)
            {
                // -1 means the number is not in that category; every caller treats any negative
                // level as absent.
                return this._levels.ContainsKey(category) ? this._levels[category] : -1;
            }

            /// <summary>
            /// Sets the level of the locator in the specified category.
            /// Returns the previous value of the level.
            /// </summary>
            /// <param name="category">Category for which the level is to be set.</param>
            /// <param name="level">The level that will be assigned to the category.</param>
            public int SetLevel(PhoneNumberCategory category, int level)
            {
                int old = -1;
                if (this._levels.ContainsKey(category))
                    old = this._levels[category];

                // A negative level removes the category entry, so CategoryCount only counts
                // categories the number is really in.
                if (level < 0)
                    this._levels.Remove(category);
                else
                    this._levels[category] = level;

                return old;
            }


            private Dictionary<PhoneNumberCategory, int> _levels;
            private PhoneNumber _number;
        }

        /// <summary>
        /// Represents a list of phone numbers belonging to the specified category.
        /// </summary>
        private class PhoneNumberList : IList<PhoneNumber>
        {
            /// <summary>
            /// Initializes a new instance of the PhoneNumberList class with the specified parameters.
            /// </summary>
            /// <param name="parent">Phone number collection to which the list belongs.</param>
            /// <param name="category">Category of the list.</param>
            /// <param name="capacity">Size of the internal array of the list.</param>
            public PhoneNumberList(PhoneNumberCollection parent, PhoneNumberCategory category, int capacity)
            {
                this._numbers = new PhoneNumber[capacity];
                this._parent = parent;
                this._category = category;
            }


            /// <summary>
            /// Gets or sets the phone number at the specified index.
            /// </summary>
            /// <exception cref="ArgumentOutOfRangeException">The index is out of bounds.</exception>
            /// <exception cref="ArgumentNullException">The phone number is null.</exception>
            /// <exception cref="ArgumentException">The specified phone number is already a part of the collection.</exception>
            public PhoneNumber this[int index]
            {
                get
                {
                    if (index < 0 || index >= this._length)
                        throw new ArgumentOutOfRangeException();

                    return this._numbers[index];
                }
                set
                {
                    if (index < 0 || index >= this._length)
                        throw new ArgumentOutOfRangeException();
                    if (value == null)
                        throw new ArgumentNullException();
                    // Reassigning the same number at its own index is a no-op; otherwise Contains
                    // would reject it as a duplicate.
                    if (value == this._numbers[index])
                        return;
                    if (this.Contains(value))
                        throw new ArgumentException("The specified value is already a part of this collection.");

                    // The old number's locator is removed before the new one is recorded, and the
                    // new level is the slot index, keeping level equal to array position.
                    this._parent.RemoveLocator(this._numbers[index], this._category);
                    this._parent.UpdateLocator(value, this._category, index);
                    this._numbers[index] = value;
                }
            }


            /// <summary>
            /// Gets or sets the capacity of the internal list of the collection.
            /// </summary>
            public int Capacity
            {
                get { return this._numbers.Length; }
                set
                {
                    // A negative value grows by half, e.g. 4 becomes 6 and 6 becomes 9. Zero trims
                    // the array to the current length.
                    if (value < 0)
                        value = this._numbers.Length + this._numbers.Length / 2;
                    else if (value == 0)
                        value = this._length;

                    var temp = new PhoneNumber[value];
                    int min = Math.Min(value, this._length);

                    int i = 0;
                    for (; i < min; i++)
                        temp[i] = this._numbers[i];

                    // Shrinking below the length drops the trailing numbers, and their locators
                    // must go too or they would keep pointing past the end.
                    for (i = min; i < this._length; i++)
                    {
                        this._parent.RemoveLocator(this._numbers[i], this._category);
                        this._numbers[i] = null;
                    }

                    this._numbers = temp;
                    this._length = min;
                }
            }

            /// <summary>
            /// Gets the category of the list.
            /// </summary>
            public PhoneNumberCategory Category
            {
                get { return this._category; }
            }

            /// <summary>
            /// Gets the lenghth of the list.
            /// </summary>
            public int Count
            {
                get { return this._length; }
            }

            /// <summary>
            /// Gets the collection that the list belongs to.
            /// </summary>
            public PhoneNumberCollection Parent
            {
                get { return this._parent; }
            }


            /// <summary>
            /// Gets a value indicating whether the list is read-only.
            /// </summary>
            bool ICollection<PhoneNumber>.IsReadOnly
            {
                get { return false; }
            }


            #region Supporting Enumerators

            /// <summary>
            /// Supports a simple iteration over the phone number list.
            /// </summary>
            IEnumerator<PhoneNumber> IEnumerable<PhoneNumber>.GetEnumerator()
            {
                for (int i = 0; i < this._length; i++)
                    yield return this._numbers[i];
            }

            /// <summary>
            /// Supports a simple iteration over the phone number list.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < this._length; i++)
                    yield return this._numbers[i];
            }

            #endregion


            #region Manipulation Methods

            #region Accessors

            /// <summary>
            /// Adds a phone number to the end of the list.
            /// If the list has enough space it will be added to the last reserved index,
            /// otherwise the list will be resized and all the items will be recopied.
            /// </summary>
            /// <param name="number">Number to add to the end of the list.</param>
            /// <exception cref="ArgumentNullException">The phone number is null.</exception>
            /// <exception cref="ArgumentException">The specified phone number is already present in the collection.</exception>
            public void Add(PhoneNumber number)
            {
                if (number == null)
                    throw new ArgumentNullException();
                if(this.Contains(number))
                    throw new ArgumentException("The specified phone number is already present in the collection.");

                // A full array is grown before writing, so the slot at index _length always
                // exists.
                if (this._numbers.Length <= this._length) this.Capacity = -1;
                // The stored reference comes from the locator, so if an equal number already
                // exists in another category, that existing instance is shared.
                this._numbers[this._length] = this._parent.UpdateLocator(number, this._category, this._length).Number;
                this._length++;
            }

            /// <summary>
            /// Clears the list of all the phone numbers.
            /// </summary>
            public void Clear()
            {
                for (int i = 0; i < this._length; i++)
                {
                    this._parent.RemoveLocator(this._numbers[i], this._category);
                    this._numbers[i] = null;
                }
                
                this._length = 0;
            }


            /// <summary>
            /// Checks if the phone number is present in the list.
            /// </summary>
            /// <param name="number">Number to locate.</param>
            /// <returns></returns>
            public bool Contains(PhoneNumber number)
            {
                var locator = this._parent.GetLocator(number);
                return locator != null && locator.GetLevel(this._category) >= 0;
            }

            /// <summary>
            /// Copies the contents of the list to the specified array.
            /// </summary>
            /// <param name="array">Array to copy the collection to.</param>
            /// <param name="arrayIndex">Starting index.</param>
            public void CopyTo(PhoneNumber[] array, int arrayIndex)
            {
                if (array == null)
                    throw new ArgumentNullException();
                // An empty list still needs arrayIndex inside the array, so copying into a
                // zero-length array always throws.
                if (arrayIndex < 0 || arrayIndex >= array.Length)
                    throw new ArgumentOutOfRangeException();
                if (arrayIndex + this._length > array.Length)
                    throw new ArgumentException("The array is not large enought.", "array");

                for (int i = 0; i < this._length; i++)
                    array[arrayIndex + i] = this._numbers[i];
            }

            /// <summary>
            /// Finds the index of the specified phone number.
            /// </summary>
            /// <param name="number">Phone number to look for.</param>
            /// <returns></returns>
            public int IndexOf(PhoneNumber number)
            {
                var locator = this._parent.GetLocator(number);
                return locator != null ? locator.GetLevel(this._category) : -1;
            }

            /// <summary>
            /// Inserts the specified phone number at the specified index of the list, moving all the phone
            /// numbers at or after the specified index to the right one index down.
            /// </summary>
            /// <param name="index">Index at which the phone number is to be inserted.</param>
            /// <param name="number">A phone number to insert.</param>
            /// <exception cref="ArgumentOutOfRangeException">The index is out of bounds.</exception>
            /// <exception cref="ArgumentNullException">The phone number is null.</exception>
            /// <exception cref="ArgumentException">The specified phone number is already present in the collection.</exception>
            public void Insert(int index, PhoneNumber number)
            {
                if (index < 0 || index >= this._length)
                    throw new ArgumentOutOfRangeException();
                if (number == null)
                    throw new ArgumentNullException();
                // Inserting only accepts an index below the length, so this cannot append to the
                // end; Add does that.
                if (this._numbers[index] == number)
                    return;

                if(this.Contains(number))
                    throw new ArgumentException("The phone number already exists in the collection.", "number");
                if(this._numbers.Length == this._length) this.Capacity = -1;

                // Walks from the end so each slot is moved before it is overwritten, and each
                // moved number's level is raised by one to match its new slot.
                for (int i = this._length; i > index; i--)
                {
                    var locator = this._parent.GetLocator(this._numbers[i - 1]);
                    locator.SetLevel(this._category, locator.GetLevel(this._category) + 1);
                    this._numbers[i] = this._numbers[i - 1];
                }

                this._parent.UpdateLocator(number, this._category, index);
                this._numbers[index] = number;
                this._length++;
            }

            /// <summary>
            /// Removes the specified number from the list, if it is found in the collection.
            /// </summary>
            /// <param name="number">Phone number to locate.</param>
            public bool Remove(PhoneNumber number)
            {
                var locator = this._parent.GetLocator(number);
                if (locator == null) return false;

                int index = locator.GetLevel(this._category);
                if (index < 0) return false;

                // After the locator is removed, later numbers shift left one slot and have their
                // levels lowered to match, e.g. removing index 1 of 4 moves indexes 2 and 3 to 1
                // and 2.
                this._parent.RemoveLocator(locator.Number, this._category);
                for(int i = index + 1; i < this._length; i++)
                {
                    this._numbers[i - 1] = this._numbers[i];
                    this._parent.GetLocator(this._numbers[i]).SetLevel(this._category, i - 1);
                }
                // The old last slot still holds a reference after the shift; only _length hides
                // it.
                this._length--;
                
                return true;
            }

            /// <summary>
            /// Removes the phone number from the specified index in the list, moving all the remaining
            /// phone numbers one index up.
            /// </summary>
            /// <param name="index">Index of the phone number to remove.</param>
            /// <exception cref="ArgumentOutOfRangeException">The index is out of bounds.</exception>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= this._length)
                    throw new ArgumentOutOfRangeException();

                var locator = this._parent.RemoveLocator(this._numbers[index], this._category);
                for(int i = index + 1; i < this._length; i++)
                {
                    this._numbers[i - 1] = this._numbers[i];
                    this._parent.GetLocator(this._numbers[i]).SetLevel(this._category, i - 1);
                }
                this._length--;
            }

            #endregion

            #endregion


            private int _length = 0;
            private PhoneNumberCollection _parent;
            private PhoneNumberCategory _category;
            private PhoneNumber[] _numbers;
        }

        #endregion


        #region XML Support Methods

        /// <summary>
        /// Writes the contents of this object to the specified writer.
        /// </summary>
        /// <param name="xWriter">Xml writer to use to write the contents.</param>
        /// <param name="elementName">XML element name that will be used to encapsulate the write.</param>
        internal void WriteXml(XmlWriter xWriter, string elementName)
        {
            // An empty collection writes nothing, not even the wrapping element.
            if (this._numbers.Count < 1) return;

            if (!string.IsNullOrEmpty(elementName))
                xWriter.WriteStartElement(elementName);
            else
                xWriter.WriteStartElement("PhoneNumbers");

            foreach (var locator in this._numbers.Values)
            {
                // One element is written per category membership, so a number in two categories
                // appears twice with different levels.
                foreach (var category in locator.GetCategories())
                {
                    xWriter.WriteStartElement("Number");
                    xWriter.WriteAttributeString("Category", category.ToString());
                    xWriter.WriteStartAttribute("Level");
                    xWriter.WriteValue(locator.GetLevel(category));
                    xWriter.WriteEndAttribute();
                    xWriter.WriteValue((string)locator.Number);
                    xWriter.WriteEndElement();
                }
            }

            xWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the contents of this object from the specified reader.
        /// </summary>
        /// <param name="xReader">Xml reader to use to read the contents.</param>
        internal void ReadXml(XmlReader xReader)
        {
            //create a temporary dictionary to group all the data
            var byCategory = new Dictionary<PhoneNumberCategory, SortedList<int, PhoneNumber>>();

            // IsStartElement moves past whitespace to content; when it finds no element, Read
            // moves on, so the loop ends at end of input.
            do
            {
                if (xReader.IsStartElement("Number"))
                {
                    if (xReader.IsEmptyElement)
                        xReader.Skip();
                    else
                    {
                        string cString = xReader.GetAttribute("Category");
                        string lString = xReader.GetAttribute("Level");
                        // ReadString leaves the reader after the element, which is why the loop
                        // tests IsStartElement before calling Read.
                        string nString = xReader.ReadString();

                        // A bad category or level, or a missing attribute, throws here and nothing
                        // read so far is added to the collection.
                        var category = (PhoneNumberCategory)Enum.Parse(typeof(PhoneNumberCategory), cString, true);
                        int level = int.Parse(lString);
                        var number = new PhoneNumber(nString);

                        SortedList<int, PhoneNumber> list;
                        if(byCategory.ContainsKey(category))
                            list = byCategory[category];
                        else
                        {
                            list = new SortedList<int, PhoneNumber>();
                            byCategory[category] = list;
                        }
                        // Levels are used only for ordering; gaps are closed when the numbers are
                        // appended, and a repeated level keeps the last number read.
                        list[level] = number;
                    }
                }
                else
                    xReader.Skip();
            } while (xReader.IsStartElement() || xReader.Read());

            //load the information into this collection now based on the fed data and their order
            foreach (var kvp in byCategory)
            {
                foreach(var pn in kvp.Value.Values)
                    this[kvp.Key].Add(pn);
            }
        }

        #endregion


        #region Helper Methods

        /// <summary>
        /// Copies the contents of the collection to the specified collection without copying the reference to this collection.
        /// </summary>
        /// <param name="collection">Collection to copy to.</param>
        internal void CopyTo(PhoneNumberCollection collection)
        {
            foreach (var list in this._byCat.Values)
            {
                // The indexer creates the target list if needed; numbers are appended, skipping
                // those already there, so existing contents are kept.
                var destList = collection[list.Category] as PhoneNumberList;
                foreach (var number in list)
                {
                    if (!destList.Contains(number))
                        destList.Add(number);
                }
            }
        }

        #endregion


        private Dictionary<PhoneNumber, PhoneNumberLocator> _numbers = new Dictionary<PhoneNumber, PhoneNumberLocator>();
        private Dictionary<PhoneNumberCategory, PhoneNumberList> _byCat = new Dictionary<PhoneNumberCategory, PhoneNumberList>();
    }
}
