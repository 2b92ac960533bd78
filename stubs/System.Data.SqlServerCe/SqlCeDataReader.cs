// Stand-in for System.Data.SqlServerCe.SqlCeDataReader: reads a Mono.Data.Sqlite result. SQLite gives 64-bit
// integers for identity and expression columns (e.g. count(*)) where SQL Server Compact gives int, so 64-bit
// integer columns are reported as Int32.
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader inner;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader inner)
        {
            this.command = command;
            this.inner = inner;
        }

        internal static object ToInt32(long value)
        {
            return value >= int.MinValue && value <= int.MaxValue ? (object)(int)value : value;
        }

        public override object this[int ordinal] { get { return this.GetValue(ordinal); } }
        public override object this[string name] { get { return this.GetValue(this.GetOrdinal(name)); } }
        public override int Depth { get { return this.inner.Depth; } }
        public override int FieldCount { get { return this.inner.FieldCount; } }
        public override bool HasRows { get { return this.inner.HasRows; } }
        public override bool IsClosed { get { return this.inner.IsClosed; } }
        public override int RecordsAffected { get { return this.inner.RecordsAffected; } }

        public override Type GetFieldType(int ordinal)
        {
            Type type = this.inner.GetFieldType(ordinal);
            // Every 64-bit column is reported as Int32 here, including columns declared bigint,
            // which SQL Server Compact reports as Int64.
            return type == typeof(long) ? typeof(int) : type;
        }

        public override object GetValue(int ordinal)
        {
            object value = this.inner.GetValue(ordinal);
            return value is long ? ToInt32((long)value) : value;
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, this.FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = this.GetValue(i);
            return count;
        }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = this.inner.GetSchemaTable();
            if (schema != null && schema.Columns.Contains("DataType"))
            {
                foreach (DataRow row in schema.Rows)
                {
                    if ((row["DataType"] as Type) == typeof(long))
                        row["DataType"] = typeof(int);
                }
            }
            return schema;
        }

        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(this.GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(this.GetValue(ordinal)); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return this.inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return this.inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return this.inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return this.inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return this.inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(this.GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(this.GetValue(ordinal)); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(this.GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return this.inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(this.GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(this.GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(this.inner.GetValue(ordinal)); }
        public override string GetName(int ordinal) { return this.inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return this.inner.GetOrdinal(name); }
        public override string GetString(int ordinal) { return this.inner.GetString(ordinal); }
        public override bool IsDBNull(int ordinal) { return this.inner.IsDBNull(ordinal); }
        public override bool NextResult() { return this.inner.NextResult(); }
        public override bool Read() { return this.inner.Read(); }

        /// <summary>
        /// Closing also disposes the command that made this reader, which SQL Server Compact's
        /// reader does not do.
        /// </summary>
        public override void Close()
        {
            this.inner.Close();
            this.command.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.Close();
            base.Dispose(disposing);
        }
    }
}
