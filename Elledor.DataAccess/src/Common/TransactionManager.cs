/*
 * Holds one connection and one transaction for a model and hands the transaction to Table objects.
 * The status object serves both as the open flag and as the lock for every state change. Open does
 * nothing if already open. Commit and Rollback do nothing when closed, and Close disposes the
 * transaction and returns the connection to its factory.
 */
using System;
using System.Data.Common;

namespace Elledor.DataAccess.Common
{
	public class TransactionManager : IDisposable
	{
		#region IDisposable Members

		void IDisposable.Dispose()
		{
			lock( status )
			{
				if( status.IsOpen )
				{
					this.transaction.Dispose();
					this.transaction = null;
					this.factory.ReturnConnection( this.connection );
					this.connection = null;
					this.factory = null;
					status.IsOpen = false;
				}
			}
		}

		#endregion

		public T SetTransaction<T>( T t ) where T : Table
		{
			lock( status )
			{
				if( !status.IsOpen ) throw new InvalidOperationException( "The DatabaseTransaction has not been opened." );
				t.Transaction = this.transaction;
			}

			return t;
		}

		public void Commit()
		{
			lock( status )
			{
				if( status.IsOpen ) OnCommit( this.transaction );
			}
		}

		/// <summary>
		/// Subclasses can override this to add work around the commit, which runs while the lock is
		/// held.
		/// </summary>
		protected virtual void OnCommit( DbTransaction transaction )
		{
			transaction.Commit();
		}

		public void Rollback()
		{
			lock( status )
			{
				if( status.IsOpen ) transaction.Rollback();
			}
		}

		public void Open( string modelName )
		{
			lock( status )
			{
				if( status.IsOpen ) return;

				ConnectionFactory factory = null;
				DbConnection connection = null;
				DbTransaction transaction = null;

				try
				{
					factory = new ConnectionFactory( modelName );
					connection = factory.Open();
					transaction = connection.BeginTransaction();
				}
				catch
				{
					if( transaction != null ) transaction.Dispose();
					if( connection != null ) factory.ReturnConnection( connection );
					throw;
				}

				this.factory = factory;
				this.connection = connection;
				this.transaction = transaction;
				status.IsOpen = true;
			}
		}

		public bool IsOpen
		{
			get { return this.status.IsOpen; }
		}

		public DbTransaction Transaction
		{
			get
			{
				lock( status )
				{
					if( status.IsOpen ) return this.transaction;
					throw new InvalidOperationException( "No transaction is available." );
				}
			}
		}

		public void Close()
		{
			( ( IDisposable ) this ).Dispose();
		}

		#region Private Members

		private ConnectionFactory factory;
		private DbConnection connection;
		private DbTransaction transaction;
		private sealed class DBTStatus { public Boolean IsOpen { get; set; } }
		private readonly DBTStatus status = new DBTStatus();

		#endregion
	}
}
