// Stand-in for System.Data.SqlServerCe.SqlCeTransaction: wraps a Mono.Data.Sqlite transaction.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            this.Inner = inner;
        }

        internal SqliteTransaction Inner { get; private set; }

        protected override DbConnection DbConnection
        {
            get { return this.connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            // This stub always reports ReadCommitted, whatever level was asked for, because
            // BeginDbTransaction ignores the level. SQL Server Compact reports the level the
            // transaction was begun with.
            get { return IsolationLevel.ReadCommitted; }
        }

        private bool completed;

        public override void Commit()
        {
            this.Inner.Commit();
            this.completed = true;
        }

        public override void Rollback()
        {
            this.Inner.Rollback();
            this.completed = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // As in SQL Server Compact, a transaction disposed without Commit is rolled back, which also
                // ends SQLite's lock on the database file.
                if (!this.completed)
                {
                    this.completed = true;
                    this.Inner.Rollback();
                }
                this.Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
