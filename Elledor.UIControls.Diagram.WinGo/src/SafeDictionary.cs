/*
 * Wraps a Dictionary behind IDictionary so that each member except Count runs its call on the
 * inner dictionary inside a lock on one private object. Reads copy their result into a local
 * inside the lock and return it after release. Keys, Values and both enumerators return list
 * copies taken under the lock, so later changes do not show in them and iterating never holds the
 * lock. No lock spans two calls, so a ContainsKey followed by Add is two separate locked steps;
 * TryGetValue and the indexer setter each finish in one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elledor.UIControls.Diagram.WinGo
{
    /// <summary>
    /// SafeDictionary wrapper class for locking the Dictionary.
    /// </summary>
    public class SafeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Private, so no outside code can lock on it; each locked member uses this one object, so
        /// only one of those inner calls runs at a time.
        /// </summary>
        private readonly object syncRoot = new object();
        private Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Throws on a duplicate key, as Dictionary.Add does, and leaves the existing entry
        /// unchanged.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            lock (syncRoot)
            {
                dictionary.Add(key, value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            // The result is copied to a local inside the lock and returned after it is released.
            bool temp;
            lock (syncRoot)
            {
                temp = dictionary.ContainsKey(key);
            }
            return temp;
        }

        /// <summary>
        /// The lock is held for the whole linear scan over the values.
        /// </summary>
        public bool ContainsValue(TValue value)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = dictionary.ContainsValue(value);
            }
            return temp;
        }

        public ICollection<TKey> Keys
        {
            get
            {
                ICollection<TKey> temp;
                lock (syncRoot)
                {
                    // Returns a snapshot of the keys taken under the lock.
                    temp = dictionary.Keys.ToList();
                }
                return temp;
            }
        }

        public bool Remove(TKey key)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = dictionary.Remove(key);
            }
            return temp;
        }

        /// <summary>
        /// The out value is assigned inside the lock; for a missing key it is default(TValue) and
        /// the result is false.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = dictionary.TryGetValue(key, out value);
            }
            return temp;
        }

        public ICollection<TValue> Values
        {
            get
            {
                ICollection<TValue> temp;
                lock (syncRoot)
                {
                    // Copied under the lock in the same way as Keys.
                    temp = dictionary.Values.ToList();
                }
                return temp;
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue temp;
                lock (syncRoot)
                {
                    // Throws KeyNotFoundException for a missing key, as Dictionary does; use
                    // TryGetValue to avoid that.
                    temp = dictionary[key];
                }
                return temp;
            }
            set
            {
                lock (syncRoot)
                {
                    // The setter adds or overwrites, while Add throws on a duplicate key.
                    dictionary[key] = value;
                }
            }
        }

        #region ICollection<KeyValuePair<TKey,TValue>> Members

        /// <summary>
        /// The cast reaches Dictionary's explicit ICollection implementation, which adds the pair
        /// like Add(key, value) and so also throws on a duplicate key.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            lock (syncRoot)
            {
                ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Add(item);
            }
        }

        public void Clear()
        {
            lock (syncRoot)
            {
                dictionary.Clear();
            }
        }


        /// <summary>
        /// Matches only when the key exists and its stored value equals item.Value under the
        /// default equality comparer.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Contains(item);
            }
            return temp;
        }

        /// <summary>
        /// Throws if the array has too little room from arrayIndex for every entry.
        /// </summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            lock (syncRoot)
            {
                ((IDictionary<TKey, TValue>)dictionary).CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            // Read without the lock.
            get { return dictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the entry only when both key and value match, e.g. key 1 holding "a" is kept for
        /// the pair (1, "b").
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = ((ICollection<KeyValuePair<TKey, TValue>>)dictionary).Remove(item);
            }
            return temp;
        }

        #endregion

        #region IEnumerable<KeyValuePair<TKey,TValue>> Members

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            IEnumerator<KeyValuePair<TKey, TValue>> temp;
            lock (syncRoot)
            {
                // A snapshot is taken under the lock; enumeration runs over that copy.
                temp = dictionary.ToList().GetEnumerator();
            }
            return temp;
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// The non-generic enumerator walks the same kind of snapshot as the generic one.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            System.Collections.IEnumerator temp;
            lock (syncRoot)
            {
                temp = dictionary.ToList().GetEnumerator();
            }
            return temp;
        }

        #endregion
    }
}
