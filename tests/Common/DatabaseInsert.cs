using System;
using System.IO;
using Mono.Data.Sqlite;

/// <summary>Insert puts a row into the test database straight with SQL, stamps included, in the write-ahead log mode
/// that the data layer's connections use.</summary>
internal static partial class Database
{
    /// <summary>Inserts one row: columns and values in pairs; the row stamps are added. Returns the new row's id.</summary>
    internal static int Insert(string table, params object[] columnsAndValues)
    {
        using (var connection = new SqliteConnection("Data Source=" + Path.Combine(Dir, "Incident.sdf") + ";Journal Mode=WAL"))
        using (var command = connection.CreateCommand())
        {
            connection.Open();
            string columns = "RowID, RowCreated, RowVersion, RowStatus", values = "@RowID, @Now, @Now, 'C'";
            command.Parameters.AddWithValue("@RowID", Guid.NewGuid());
            command.Parameters.AddWithValue("@Now", DateTime.UtcNow);
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                columns += ", " + columnsAndValues[i];
                values += ", @p" + i;
                command.Parameters.AddWithValue("@p" + i, columnsAndValues[i + 1]);
            }
            command.CommandText = "INSERT INTO " + table + " (" + columns + ") VALUES (" + values + "); SELECT last_insert_rowid();";
            return Convert.ToInt32(command.ExecuteScalar());
        }
    }
}
