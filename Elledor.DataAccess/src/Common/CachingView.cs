/*
 * CachingView wraps the rows of a View's DataTable as typed items. Each item is built once by the
 * subclass's CreateItem and kept in an array indexed like the rows. The indexer, Count and
 * enumeration all read the table's current row count. The array is resized on the next read when
 * its length no longer matches that count, and it is reset by Fill and Clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elledor.DataAccess.Common
{
	public abstract class CachingView<T> : View, IEnumerable<T> where T : Row
	{
		public CachingView( String Model, String Name ) : base( Model, Name )
		{
			_table.Columns.CollectionChanged += new CollectionChangeEventHandler( Columns_CollectionChanged );
		}

		public T this[ Int32 index ]
		{
			get
			{
				if( index < 0 || this.DataTable.Rows.Count <= index ) throw new ArgumentOutOfRangeException( "index" );
				// The cache is rebuilt only when its length differs from the row count, which
				// discards every item built so far.
				if( itemCache == null || itemCache.Length != DataTable.Rows.Count ) itemCache = new T[ DataTable.Rows.Count ];
				T item = default( T );
				if( itemCache[ index ] != null )
				{
					item = itemCache[ index ];
				}
				else
				{
					item = CreateItem( DataTable.Rows[ index ] );
					itemCache[ index ] = item;
				}

				return item;
			}
		}

		public virtual void Clear()
		{
			base.Clear();
			this.itemCache = null;
		}

		public Int32 Count
		{
			get { return this.DataTable.Rows.Count; }
		}

		public virtual void Fill()
		{
			base.Fill();
			this.itemCache = new T[ DataTable.Rows.Count ];
		}

		protected abstract T CreateItem( System.Data.DataRow sourceRow );

		public IEnumerable<T> GetItems()
		{
			return this;
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			// Count is re-read on each pass, so the loop follows the table's row count as it is
			// during enumeration.
			for( int i = 0; i < Count; i++ )
			{
				yield return this[ i ];
			}
		}

		private T[] itemCache;
	}
}
