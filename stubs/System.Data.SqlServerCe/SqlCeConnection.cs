// Stand-in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact cannot be had on Linux/Mono):
// opens the .sdf file named by "Data Source" as a SQLite database through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string connectionString = string.Empty;
        private SqliteConnection inner;

        static SqlCeConnection()
        {
            SqlServerFunctions.Register();
        }

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        internal SqliteConnection Inner
        {
            get { return this.inner; }
        }

        public override string ConnectionString
        {
            get { return this.connectionString; }
            set { this.connectionString = value ?? string.Empty; }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return DataSourceOf(this.connectionString); }
        }

        public override string ServerVersion
        {
            get { return "4.0.0.0"; }
        }

        public override ConnectionState State
        {
            get { return this.inner == null ? ConnectionState.Closed : this.inner.State; }
        }

        /// <summary>The file path after "Data Source=" (SQL Server Compact's only required key).</summary>
        internal static string DataSourceOf(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object value;
            if (builder.TryGetValue("Data Source", out value) || builder.TryGetValue("DataSource", out value))
                return Convert.ToString(value);
            throw new ArgumentException("The connection string has no Data Source.");
        }

        internal static string SqliteConnectionString(string path)
        {
            // Compact's own keys (Password, Max Database Size, ...) have no SQLite counterpart and are dropped.
            // Compact locks rows, not the file: with SQLite's write-ahead log readers go on beside a writer, and a
            // writer waits up to 30 s for another instead of failing at once.
            return new SqliteConnectionStringBuilder { DataSource = path, Version = 3, DefaultTimeout = 30 }.ConnectionString + ";Journal Mode=WAL";
        }

        public override void Open()
        {
            if (this.inner != null && this.inner.State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            string path = this.DataSource;
            // Like SQL Server Compact, a database file is only made by SqlCeEngine.CreateDatabase.
            if (!File.Exists(path))
                throw new FileNotFoundException("The database file cannot be found. Check the path to the database. [ Data Source = " + path + " ]", path);
            this.inner = new SqliteConnection(SqliteConnectionString(path));
            this.inner.Open();
            this.OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (this.inner != null)
            {
                this.inner.Dispose();
                this.inner = null;
                this.OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return (SqlCeTransaction)this.BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (this.inner == null)
                throw new InvalidOperationException("The connection is not open.");
            // Compact's transactions (ReadCommitted) lock nothing when they begin: a deferred SQLite transaction, so a
            // second connection can still write while one has begun (026 FillSubscriptions/UpdateDeviceSubscriptions).
            return new SqlCeTransaction(this, this.inner.BeginTransaction(true));
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override DbCommand CreateDbCommand()
        {
            return this.CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.Close();
            base.Dispose(disposing);
        }
    }
}
