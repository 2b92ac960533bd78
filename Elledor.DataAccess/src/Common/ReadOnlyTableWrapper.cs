/*
 * Presents the rows of a Table's DataTable as a read-only IList<T>, where a subclass supplies the
 * indexer that turns a row position into a T. Count reads the live row count, and enumeration,
 * IndexOf, Contains and CopyTo all go through that indexer on every call. Add, Insert, Remove,
 * RemoveAt and Clear throw NotSupportedException.
 */
using System.Collections;
using System.Collections.Generic;
namespace Elledor.DataAccess.Common
{
	internal abstract class ReadOnlyTableWrapper<T> : IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
	{
		protected Table Table;
		public abstract T this[int index] { get; set; }
		protected ReadOnlyTableWrapper(Table table)
		{
			this.Table = table;
		}
		protected static void NotSupported()
		{
			 throw new System.NotSupportedException("The method or operation is not implemented.");
		}
		public void Insert(int index, T item)
		{
			ReadOnlyTableWrapper<T>.NotSupported();
		}
		public void RemoveAt(int index)
		{
			ReadOnlyTableWrapper<T>.NotSupported();
		}
		public void Add(T item)
		{
			ReadOnlyTableWrapper<T>.NotSupported();
		}
		public void Clear()
		{
			ReadOnlyTableWrapper<T>.NotSupported();
		}
		public bool Remove(T item)
		{
			ReadOnlyTableWrapper<T>.NotSupported();
			// NotSupported always throws, so this return is never reached and exists only because
			// the method must yield a bool.
			return false;
		}
		public int Count
		{
			get
			{
				return this.Table.DataTable.Rows.Count;
			}
		}
		public IEnumerator<T> GetEnumerator()
		{
			// Count is read again on each pass, so the loop follows the current row count rather
			// than a snapshot.
			for (int i = 0; i < this.Count; i++)
			{
				yield return this[i];
			}
		}
		public bool IsReadOnly
		{
			get
			{
				return true;
			}
		}
		public void CopyTo(T[] array, int arrayIndex)
		{
			foreach (T t in this)
			{
				array[arrayIndex++] = t;
			}
		}
		public int IndexOf(T item)
		{
			for (int i = 0; i != this.Count; i++)
			{
				// The match depends on T's own equality, since the indexer may build a new T for
				// each call.
				if (EqualityComparer<T>.Default.Equals(item, this[i]))
				{
					return i;
				}
			}
			return -1;
		}
		public bool Contains(T item)
		{
			return this.IndexOf(item) != -1;
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
