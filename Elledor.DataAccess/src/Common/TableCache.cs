/*
 * Keeps a single instance of each Table type, bound to one TransactionManager's transaction when
 * it is first requested. The manager must already be open, because SetTransaction throws
 * otherwise. Remove and Dispose detach the transaction and dispose the underlying DataTable.
 */
using System;
using System.Collections.Generic;

namespace Elledor.DataAccess.Common
{
	public sealed class TableCache : IDisposable
	{
		public TableCache( TransactionManager manager )
		{
			if( manager == null ) throw new ArgumentNullException( "manager" );
			this.manager = manager;
		}

		#region IDisposable Members

		public void Dispose()
		{
			foreach( Table table in cache.Values )
			{
				table.Transaction = null;
				table.DataTable.Dispose();
			}
			cache.Clear();
		}

		#endregion

		public T GetTable<T>( bool clearTable = false ) where T : Table, new()
		{
			Table table;
			if( !cache.TryGetValue( typeof( T ), out table ) )
			{
				table = manager.SetTransaction<T>( new T() );
				cache[ typeof( T ) ] = table;
			}
			else if( clearTable )
			{
				// A cached table is reused as is; its rows are cleared only when clearTable is
				// true.
				table.Clear( true );
			}

			return ( T ) table;
		}

		public bool Remove<T>() where T : Table
		{
			Table table;
			if( cache.TryGetValue( typeof( T ), out table ) )
			{
				cache.Remove( typeof( T ) );
				table.Transaction = null;
				table.DataTable.Dispose();
				return true;
			}

			return false;
		}

		#region Private Members

		private readonly TransactionManager manager;
		private readonly Dictionary<Type, Table> cache = new Dictionary<Type, Table>();

		#endregion
	}
}
