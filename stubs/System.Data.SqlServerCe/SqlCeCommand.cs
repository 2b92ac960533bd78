// Stand-in for System.Data.SqlServerCe.SqlCeCommand: runs its text on the connection's SQLite database through
// Mono.Data.Sqlite, after turning the SQL Server Compact forms the project sends into SQLite's (SELECT @@IDENTITY,
// TOP n, ISNULL), and SQL Server's (xml, CONVERT, DATEDIFF, GETDATE) that 026's patient views send it.
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private static readonly Regex Identity = new Regex(@"@@IDENTITY", RegexOptions.IgnoreCase);
        private static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
        // T-SQL reads a number run into a keyword ("1union", "1inner", "1and") and the "alias = ROW_NUMBER() OVER (...)" column form;
        // SQLite needs "1 union" and "ROW_NUMBER() OVER (...) AS alias".
        private static readonly Regex NumberKeyword = new Regex(@"(?<=\b\d+)(?=(?:union|inner|and)\b)", RegexOptions.IgnoreCase);
        private static readonly Regex RowNumberAlias = new Regex(@"(\w+)\s*=\s*(ROW_NUMBER\(\)\s*OVER\s*\([^)]*\))", RegexOptions.IgnoreCase);
        // A chain of columns and string literals joined by + that holds a literal or is matched with LIKE is string
        // concatenation in SQL Server Compact (NULL yields NULL there, as with SQLite's ||).
        private static readonly Regex Concat = new Regex(@"(?<![\w.@])(?:[A-Za-z_][\w.]*|'(?:[^']|'')*')(?:\s*\+\s*(?:[A-Za-z_][\w.]*|'(?:[^']|'')*'))+", RegexOptions.IgnoreCase);
        // SET options are SQL Server session settings; SQLite has none of them.
        private static readonly Regex SetOption = new Regex(@"\bSET\s+CONCAT_NULL_YIELDS_NULL\s+(?:ON|OFF)\s*;?", RegexOptions.IgnoreCase);
        // SQL Server's xml type and methods, CONVERT and DATEDIFF (as in 026's patient views): the XML stays text, its
        // value() and these functions are the SQLite functions of SqlServerFunctions, given type and date-part names as strings.
        private static readonly Regex XmlCast = new Regex(@"\bcast\s*\(\s*([\w.]+)\s+as\s+xml\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex XmlValue = new Regex(@"\b([\w.]+)\.value\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex TypeArgument = new Regex(@"\b(CONVERT|DATEDIFF)\s*\(\s*(\w+(?:\s*\(\s*\d+\s*\))?)\s*,", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?\s", RegexOptions.IgnoreCase);

        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();
        private SqlCeConnection connection;
        private SqlCeTransaction transaction;

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            this.CommandText = commandText;
            this.connection = connection;
        }

        public override string CommandText { get; set; } = string.Empty;
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.None;

        public new SqlCeConnection Connection
        {
            get { return this.connection; }
            set { this.connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return this.connection; }
            set { this.connection = (SqlCeConnection)value; }
        }

        public new SqlCeParameterCollection Parameters
        {
            get { return this.parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return this.parameters; }
        }

        public new SqlCeTransaction Transaction
        {
            get { return this.transaction; }
            set { this.transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return this.transaction; }
            set { this.transaction = (SqlCeTransaction)value; }
        }

        public new SqlCeParameter CreateParameter()
        {
            return new SqlCeParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return this.CreateParameter();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        /// <summary>The command text in SQLite's dialect.</summary>
        internal static string ToSqlite(string text)
        {
            // SQLite's last_insert_rowid() is per connection, as @@IDENTITY is in SQL Server Compact.
            text = SetOption.Replace(text, "").Trim();
            text = Identity.Replace(text, "last_insert_rowid()");
            text = IsNull.Replace(text, "IFNULL(");
            text = NumberKeyword.Replace(text, " ");
            text = RowNumberAlias.Replace(text, "$2 AS $1");
            text = XmlCast.Replace(text, "$1");
            text = XmlValue.Replace(text, "xml_value($1, ");
            text = TypeArgument.Replace(text, "$1('$2',");
            text = Concat.Replace(text, m => m.Value.Contains("'") || Regex.IsMatch(text.Substring(m.Index + m.Length), @"^\s+LIKE\b", RegexOptions.IgnoreCase) ? Regex.Replace(m.Value, @"\s*\+\s*(?=(?:[^']*'[^']*')*[^']*$)", " || ") : m.Value);
            Match top = Top.Match(text);
            if (top.Success)
                text = top.Groups[1].Value + text.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[2].Value;
            return text;
        }

        private SqliteCommand CreateInner()
        {
            if (this.connection == null || this.connection.Inner == null)
                throw new InvalidOperationException("The connection is not open.");
            if (this.CommandType != CommandType.Text)
                throw new NotSupportedException("SQL Server Compact runs only text commands.");
            var cmd = new SqliteCommand(ToSqlite(this.CommandText), this.connection.Inner);
            if (this.transaction != null)
                cmd.Transaction = this.transaction.Inner;
            foreach (SqlCeParameter p in this.parameters)
            {
                var sp = new SqliteParameter(p.ParameterName, p.DbType);
                sp.Value = p.Value ?? DBNull.Value;
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }

        public override int ExecuteNonQuery()
        {
            using (var cmd = this.CreateInner())
                return cmd.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (var cmd = this.CreateInner())
            {
                object value = cmd.ExecuteScalar();
                // SQL Server Compact answers int for identities and counts; SQLite answers Int64.
                return value is long ? (object)SqlCeDataReader.ToInt32((long)value) : value;
            }
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return (SqlCeDataReader)this.ExecuteDbDataReader(CommandBehavior.Default);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var cmd = this.CreateInner();
            return new SqlCeDataReader(cmd, cmd.ExecuteReader(behavior));
        }
    }
}
