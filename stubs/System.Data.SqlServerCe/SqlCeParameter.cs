// Stand-in for System.Data.SqlServerCe.SqlCeParameter and SqlCeParameterCollection: hold name, type and value
// until SqlCeCommand hands them to SQLite.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter : DbParameter
    {
        private SqlDbType sqlDbType = SqlDbType.NVarChar;
        private DbType dbType = DbType.String;

        public SqlDbType SqlDbType
        {
            get { return this.sqlDbType; }
            set
            {
                this.sqlDbType = value;
                this.dbType = ToDbType(value);
            }
        }

        public override DbType DbType
        {
            get { return this.dbType; }
            // Setting DbType here leaves SqlDbType as it was, unlike the library's SqlCeParameter,
            // where setting either property keeps the other in step.
            set { this.dbType = value; }
        }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = string.Empty;
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = string.Empty;
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            this.SqlDbType = SqlDbType.NVarChar;
        }

        private static DbType ToDbType(SqlDbType type)
        {
            switch (type)
            {
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp: return DbType.Binary;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.DateTime: return DbType.DateTime;
                case SqlDbType.Decimal:
                case SqlDbType.Money: return DbType.Decimal;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                default: return DbType.String;
            }
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public override int Count { get { return this.items.Count; } }
        public override object SyncRoot { get { return ((ICollection)this.items).SyncRoot; } }

        public SqlCeParameter Add(SqlCeParameter value)
        {
            this.items.Add(value);
            return value;
        }

        public override int Add(object value)
        {
            this.items.Add((SqlCeParameter)value);
            return this.items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                this.Add(value);
        }

        public override void Clear() { this.items.Clear(); }
        public override bool Contains(object value) { return this.items.Contains(value as SqlCeParameter); }
        public override bool Contains(string value) { return this.IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)this.items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return this.items.GetEnumerator(); }
        public override int IndexOf(object value) { return this.items.IndexOf(value as SqlCeParameter); }

        public override int IndexOf(string parameterName)
        {
            return this.items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { this.items.Insert(index, (SqlCeParameter)value); }
        public override void Remove(object value) { this.items.Remove((SqlCeParameter)value); }
        public override void RemoveAt(int index) { this.items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { this.items.RemoveAt(this.IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return this.items[index]; }

        protected override DbParameter GetParameter(string parameterName)
        {
            return this.items[this.IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value) { this.items[index] = (SqlCeParameter)value; }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            this.items[this.IndexOf(parameterName)] = (SqlCeParameter)value;
        }
    }
}
