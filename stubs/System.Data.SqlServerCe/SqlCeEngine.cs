// Stand-in for System.Data.SqlServerCe.SqlCeEngine: creates, compacts and shrinks the database file, here a
// SQLite file made through Mono.Data.Sqlite.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void CreateDatabase()
        {
            string path = SqlCeConnection.DataSourceOf(this.connectionString);
            if (File.Exists(path))
                throw new IOException("The database file already exists. [ Data Source = " + path + " ]");
            using (var conn = new SqliteConnection(SqlCeConnection.SqliteConnectionString(path)))
            {
                conn.Open();
                // SQLite writes the file lazily; this gives it its header now, as Compact writes an empty database.
                using (var cmd = new SqliteCommand("PRAGMA user_version = 0", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        /// <summary>An empty destination compacts in place; otherwise the compacted copy goes to the destination.</summary>
        public void Compact(string destinationConnectionString)
        {
            string sql = "VACUUM";
            SqliteParameter target = null;
            if (!string.IsNullOrEmpty(destinationConnectionString))
            {
                sql = "VACUUM INTO @target";
                target = new SqliteParameter("@target", SqlCeConnection.DataSourceOf(destinationConnectionString));
            }
            this.Run(sql, target);
        }

        public void Shrink()
        {
            this.Run("VACUUM", null);
        }

        private void Run(string sql, SqliteParameter parameter)
        {
            string path = SqlCeConnection.DataSourceOf(this.connectionString);
            if (!File.Exists(path))
                throw new FileNotFoundException("The database file cannot be found. [ Data Source = " + path + " ]", path);
            using (var conn = new SqliteConnection(SqlCeConnection.SqliteConnectionString(path)))
            {
                conn.Open();
                using (var cmd = new SqliteCommand(sql, conn))
                {
                    if (parameter != null)
                        cmd.Parameters.Add(parameter);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
