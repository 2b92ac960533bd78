using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Elledor.Tags
{
    /// <summary>
    /// Represents a read-only and discretely changeable collection of items such that it can have multiple 
    /// states of editing and observability. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ReadOnlyCollection<T> : ICollection<T>
    {
        /// <summary>
        /// Once read-only, the collection can never become writable again; only the reverse change
        /// is allowed.
        /// </summary>
        bool m_IsReadOnly;
        ICollection<T> m_Source;

        /// <summary>
        /// Initializes a read-only instance of <see cref="ReadOnlyCollection&lt;T>"/>.
        /// </summary>
        /// <param name="items"></param>
        public ReadOnlyCollection(IEnumerable<T> items)
        {
            // The items are copied at construction, so later changes to the source are not seen.
            // Collections go into an array sized from Count; other sequences go into a linked
            // list.
            if (items is ICollection<T>)
            {
                var arr = new T[((ICollection<T>)items).Count];

                var i = 0;
                foreach (var item in items)
                    arr[i++] = item;

                m_Source = arr;
            }
            else
            {
                m_Source = new LinkedList<T>(items);
            }

            // This constructor always yields a read-only collection. The other constructors start
            // writable.
            m_IsReadOnly = true;
        }

        /// <summary>
        /// Initializes an instance of <see cref="ReadOnlyCollection&lt;T>"/>.
        /// </summary>
        public ReadOnlyCollection(int capacity)
        {
            m_Source = new List<T>(capacity);
        }

        /// <summary>
        /// Initializes an instance of <see cref="ReadOnlyCollection&lt;T>"/>.
        /// </summary>
        public ReadOnlyCollection()
        {
            m_Source = new List<T>();
        }

        /// <summary>
        /// Adds an item.
        /// </summary>
        /// <param name="item"></param>
        /// <exception cref="System.NotSupportedException">The collection is read-only.</exception>
        public void Add(T item)
        {
            this.CheckIsReadOnly();

            m_Source.Add(item);
        }

        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        public int Count
        {
            get { return m_Source.Count; }
        }

        /// <summary>
        /// Causes the collection to become read-only or clears this state. When cleared the collection is marked to remain writable.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Collection is in a read-only state and cannot be set writable.</exception>
        public bool IsReadOnly
        {
            get { return m_IsReadOnly; }
            // Any assignment while read-only throws, even assigning true again. A writable
            // collection may be set to either value.
            set
            {
                if (m_IsReadOnly)
                    throw new InvalidOperationException(Elledor.Tags.Properties.Resources.err_collection_noreset);

                m_IsReadOnly = value;
            }
        }

        private void CheckIsReadOnly()
        {
            if (m_IsReadOnly)
                throw new NotSupportedException(Elledor.Tags.Properties.Resources.err_collection_readonly);
        }

        #region ICollection<T> Members

        void ICollection<T>.Clear()
        {
            this.CheckIsReadOnly();
            m_Source.Clear();
        }

        /// <summary>
        /// Reading members work in both states; only Add, Clear and Remove check the read-only
        /// flag.
        /// </summary>
        bool ICollection<T>.Contains(T item)
        {
            return m_Source.Contains(item);
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            m_Source.CopyTo(array, arrayIndex);
        }
       
        bool ICollection<T>.Remove(T item)
        {
            this.CheckIsReadOnly();
            return m_Source.Remove(item);
        }

        #endregion

        #region IEnumerable<T> Members

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return m_Source.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<T>)m_Source).GetEnumerator();
        }

        #endregion
    }
}
