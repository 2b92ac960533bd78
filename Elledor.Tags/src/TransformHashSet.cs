/*
 * Stores items after passing them through an optional transform, using a HashSet with the caller's
 * comparer for uniqueness. Add, Contains and Remove all transform their argument first, so a
 * lookup matches whatever the stored transformed form equals. Enumeration and CopyTo yield the
 * transformed items, not the originals, and every member is reached only through ICollection<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elledor.Tags
{
    /// <summary>
    /// Describes a linear collection of unique items. Allows items to be transformed when evaluating equality.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class TransformHashSet<T>
        : ICollection<T>
    {
        readonly HashSet<T> m_Source;
        readonly Func<T, T> m_Transform;

        public TransformHashSet(IEqualityComparer<T> comparer, Func<T, T> transform)
        {
            m_Source = new HashSet<T>(comparer);
            m_Transform = transform;
        }

        public TransformHashSet(TransformHashSet<T> other)
        {
            m_Transform = other.m_Transform;
            m_Source = new HashSet<T>(other.m_Source, other.m_Source.Comparer);
        }

        private T Transform(T item)
        {
            // A null transform stores and looks up items unchanged.
            if (m_Transform != null)
                return m_Transform(item);

            return item;
        }

        #region ICollection<T> Members

        void ICollection<T>.Add(T item)
        {
            // With an upper-casing transform, adding "ab" stores "AB", and a later Add of "Ab" is
            // ignored as a duplicate.
            m_Source.Add(this.Transform(item));
        }

        void ICollection<T>.Clear()
        {
            m_Source.Clear();
        }

        bool ICollection<T>.Contains(T item)
        {
            return m_Source.Contains(this.Transform(item));
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            m_Source.CopyTo(array, arrayIndex);
        }

        int ICollection<T>.Count
        {
            get { return m_Source.Count; }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<T>.Remove(T item)
        {
            return m_Source.Remove(this.Transform(item));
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
