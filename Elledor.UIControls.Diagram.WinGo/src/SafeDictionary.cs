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
        private readonly object syncRoot = new object();
        private Dictionary<TKey, TValue> d = new Dictionary<TKey, TValue>();

        public void Add(TKey key, TValue value)
        {
            lock (syncRoot)
            {
                d.Add(key, value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            // The result is copied to a local inside the lock and returned after it is released.
            bool temp;
            lock (syncRoot)
            {
                temp = d.ContainsKey(key);
            }
            return temp;
        }

        public bool ContainsValue(TValue value)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = d.ContainsValue(value);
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
                    temp = d.Keys.ToList();
                }
                return temp;
            }
        }

        public bool Remove(TKey key)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = d.Remove(key);
            }
            return temp;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = d.TryGetValue(key, out value);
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
                    temp = d.Values.ToList();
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
                    temp = d[key];
                }
                return temp;
            }
            set
            {
                lock (syncRoot)
                {
                    // The setter adds or overwrites, while Add throws on a duplicate key.
                    d[key] = value;
                }
            }
        }

        #region ICollection<KeyValuePair<TKey,TValue>> Members

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            lock (syncRoot)
            {
                ((ICollection<KeyValuePair<TKey, TValue>>)d).Add(item);
            }
        }

        public void Clear()
        {
            lock (syncRoot)
            {
                d.Clear();
            }
        }


        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = ((ICollection<KeyValuePair<TKey, TValue>>)d).Contains(item);
            }
            return temp;
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            lock (syncRoot)
            {
                ((IDictionary<TKey, TValue>)d).CopyTo(array, arrayIndex);
            }
        }

        public int Count
        {
            // Read without the lock.
            get { return d.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            bool temp;
            lock (syncRoot)
            {
                temp = ((ICollection<KeyValuePair<TKey, TValue>>)d).Remove(item);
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
                temp = d.ToList().GetEnumerator();
            }
            return temp;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            System.Collections.IEnumerator temp;
            lock (syncRoot)
            {
                temp = d.ToList().GetEnumerator();
            }
            return temp;
        }

        #endregion
    }
}
