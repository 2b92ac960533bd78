using System;
using System.IO;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

using System.Data.SqlServerCe;

namespace Elledor.Data.Scripting
{
    public sealed class DbScripter : IDisposable
    {
        /// <summary>
        /// Created lazily by ExecuteScript and reused across scripts; Begin and End keep its
        /// Transaction in step with the current transaction.
        /// </summary>
        private DbCommand command;
        private DbConnection connection;
        private string connectionString;
        private bool isDisposed;
        /// <summary>
        /// Created on the first ExecuteScript and reused; its source is cleared after each run.
        /// </summary>
        private SqlScriptParser parser;
        private DbTransaction transaction;
        /// <summary>
        /// Lazily built cache behind DataSourcePathExp.
        /// </summary>
        private static Regex dataSourcePathExp;

        /// <summary>
        /// Starts a transaction on the current connection. When no connection exists it first calls
        /// OpenNew(false), which creates the database file if it is missing. Only one transaction
        /// may be active, so End must run before another Begin.
        /// </summary>
        public void Begin()
        {
            this.IsDisposed(true);

            if (this.transaction != null)
            {
                throw new InvalidOperationException("Another transaction is in progress.");
            }

            if (this.connection == null)
            {
                this.OpenNew(false);
            }

            this.transaction = this.connection.BeginTransaction();

            // A command created by an earlier ExecuteScript is reused, so it has to join the new
            // transaction.
            if (this.command != null)
            {
                this.command.Transaction = this.transaction;
            }
        }

        /// <summary>
        /// Commits any open transaction through End(false) before closing, so closing does not
        /// discard work; call End(true) first to roll back. With no connection it does nothing
        /// beyond the disposed check.
        /// </summary>
        public void Close()
        {
            this.IsDisposed(true);

            if (this.connection != null)
            {
                this.End(false);

                if (this.command != null)
                {
                    // The command belongs to this connection, so it is dropped here and the next
                    // ExecuteScript creates a new one.
                    this.command.Dispose();
                    this.command = null;
                }

                this.connection.Close();
                this.connection = null;
            }
        }

        /// <summary>
        /// Compacts the database named by the stored connection string through a separate
        /// SqlCeEngine rather than through the open connection.
        /// </summary>
        public void Compact(string connectionString = null)
        {
            this.IsDisposed(true);

            using (var engine = new SqlCeEngine(this.connectionString))
            {
                // A null argument is passed on as an empty destination connection string.
                engine.Compact(connectionString ?? string.Empty);
            }
        }

        public string ConnectionString
        {
            get
            {
                return this.connectionString;
            }
            set
            {
                // Changing the string while connected is refused, so the open connection always
                // matches the stored string that Compact and Shrink also use.
                if (this.connection != null)
                {
                    throw new InvalidOperationException("A connection exists to the current database.");
                }

                this.connectionString = value;
            }
        }

        private static Regex DataSourcePathExp
        {
            get
            {
                // Built on first use and cached in the static field. The lookbehind takes the
                // value after 'Data Source=' up to the next semicolon, ignoring case; for 'Data
                // Source=db.sdf;Max Database Size=256' the match is 'db.sdf'.
                if (dataSourcePathExp == null)
                {
                    dataSourcePathExp = new Regex("(?<=Data Source=)[^;]+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }

                return dataSourcePathExp;
            }
        }

        /// <summary>
        /// Releases the command, the transaction and the connection in that order without
        /// committing, then marks the instance disposed. IsDisposed(false) makes a second call a
        /// no-op instead of throwing.
        /// </summary>
        public void Dispose()
        {
            if (!this.IsDisposed(false))
            {
                if (this.command != null)
                {
                    // The command is detached from the transaction before that transaction is
                    // disposed.
                    this.command.Transaction = null;
                    this.command.Dispose();
                    this.command = null;
                }

                if (this.transaction != null)
                {
                    this.transaction.Dispose();
                    this.transaction = null;
                }

                if (this.connection != null)
                {
                    this.connection.Dispose();
                    this.connection = null;
                }

                this.isDisposed = true;
            }
        }

        /// <summary>
        /// Commits by default or rolls back when asked, then disposes and clears the transaction so
        /// that Begin can run again. Does nothing when no transaction is active, and the connection
        /// stays open.
        /// </summary>
        public void End(bool rollback = false)
        {
            this.IsDisposed(true);

            if (this.transaction != null)
            {
                if (this.command != null)
                {
                    // The reused command is detached so it keeps no reference to the finished
                    // transaction; Begin or ExecuteScript attaches the next one.
                    this.command.Transaction = null;
                }

                if (rollback)
                {
                    this.transaction.Rollback();
                }
                else
                {
                    this.transaction.Commit();
                }

                this.transaction.Dispose();
                this.transaction = null;
            }
        }

        /// <summary>
        /// Splits scriptSource into statements with the shared parser and runs each one with
        /// ExecuteNonQuery on one reused command. It ends whatever it opened itself: a connection
        /// it opened is closed afterwards, and a transaction it began is committed on success or
        /// rolled back on failure. When the caller already holds a transaction, the statements join
        /// it and nothing is committed or rolled back here, even on error. The exception is
        /// rethrown either way.
        /// </summary>
        public void ExecuteScript(object scriptSource)
        {
            this.IsDisposed(true);
            bool closeConn = false;
            bool endTransaction = false;

            try
            {
                if (this.connection == null)
                {
                    closeConn = true;
                    // OpenNew(false) creates the database file when it does not exist, so running
                    // a script against a missing file builds a new database.
                    this.OpenNew(false);
                }

                // The flag records that this call owns the transaction; only then does it commit
                // or roll back.
                if (this.transaction == null)
                {
                    endTransaction = true;
                    this.Begin();
                }

                if (this.parser == null)
                {
                    this.parser = new SqlScriptParser();
                }

                // The Source setter checks the type and wraps a Stream in a reader. An unsupported
                // type therefore throws here, inside the try, and a transaction begun above is
                // rolled back.
                this.parser.Source = scriptSource;

                if (this.command == null)
                {
                    this.command = this.connection.CreateCommand();
                    this.command.Transaction = this.transaction;
                }

                // Statements are produced lazily as characters are read. Text after the last
                // semicolon is never returned, so it never runs.
                foreach (string statement in this.parser)
                {
                    this.command.CommandText = statement;
                    this.command.ExecuteNonQuery();
                }

                if (endTransaction)
                {
                    this.End();
                }
            }
            catch
            {
                // Only a transaction begun by this call is rolled back; the original exception is
                // rethrown unchanged.
                if (endTransaction)
                {
                    this.End(true);
                }

                throw;
            }
            finally
            {
                // Clearing the source drops the parser's reference to the caller's reader or text
                // between runs.
                if (this.parser != null)
                {
                    this.parser.Source = null;
                }

                // Only a connection opened by this call is closed; a connection the caller opened
                // stays open.
                if (closeConn)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Opens a new SqlCeConnection for the stored string and hands ownership to the caller.
        /// When Open fails, the connection is disposed before the exception propagates.
        /// </summary>
        private DbConnection GetConnection()
        {
            DbConnection conn = null;

            try
            {
                conn = new SqlCeConnection(this.connectionString);
                conn.Open();
            }
            catch
            {
                if (conn != null)
                {
                    conn.Dispose();
                }

                throw;
            }

            return conn;
        }

        /// <summary>
        /// Extracts the Data Source value with the cached regex. It returns false with a null path
        /// for a null or empty string or for one without 'Data Source='. A form with spaces around
        /// the equals sign does not match.
        /// </summary>
        private static bool GetDataSource(string connectionString, out string path)
        {
            if (!string.IsNullOrEmpty(connectionString))
            {
                Match match = DataSourcePathExp.Match(connectionString);

                if (match.Success)
                {
                    path = match.Value;
                    return true;
                }
            }

            path = null;
            return false;
        }

        /// <summary>
        /// Returns the disposed flag. With throwException true, a disposed instance throws
        /// ObjectDisposedException instead; the public methods use this form to guard their entry.
        /// </summary>
        private bool IsDisposed(bool throwException = true)
        {
            if (this.isDisposed && throwException)
            {
                throw new ObjectDisposedException(typeof(DbScripter).Name);
            }

            return this.isDisposed;
        }

        /// <summary>
        /// Opens an existing database and, unlike OpenNew, never creates one. It fails when a
        /// connection is already open or no connection string is set.
        /// </summary>
        public void Open()
        {
            this.IsDisposed(true);

            if (this.connection != null)
            {
                throw new InvalidOperationException("A database connection is already open.");
            }

            if (string.IsNullOrEmpty(this.connectionString))
            {
                throw new InvalidOperationException("No connection string has been specified.");
            }

            this.connection = this.GetConnection();
        }

        /// <summary>
        /// Opens a connection, first creating the database file when it is missing or when
        /// overwriteExisting is true. Returns true when a new database was created and false when
        /// an existing file was only opened. The file path comes from the connection string, so a
        /// string without 'Data Source=' is rejected.
        /// </summary>
        public bool OpenNew(bool overwriteExisting = false)
        {
            this.IsDisposed(true);

            if (this.connection != null)
            {
                throw new InvalidOperationException("A database connection is already open.");
            }

            if (string.IsNullOrEmpty(this.connectionString))
            {
                throw new InvalidOperationException("No connection string has been specified.");
            }

            string dataSource = null;

            if (!DbScripter.GetDataSource(this.connectionString, out dataSource))
            {
                throw new InvalidOperationException("Connection string does not contain a data source.");
            }

            bool exists = File.Exists(dataSource);
            bool result = false;

            // Cases: a missing file is created; a present file with overwrite is deleted and
            // recreated; a present file without overwrite is only opened.
            if (!exists || (exists && overwriteExisting != false))
            {
                // File.Delete does nothing for a missing file, so this one call serves both the
                // overwrite case and the create case.
                File.Delete(dataSource);

                using (var engine = new SqlCeEngine(this.connectionString))
                {
                    engine.CreateDatabase();
                }

                result = true;
            }

            this.connection = this.GetConnection();
            return result;
        }

        /// <summary>
        /// Shrinks the database through a separate SqlCeEngine on the stored connection string,
        /// independent of any open connection.
        /// </summary>
        public void Shrink()
        {
            this.IsDisposed(true);

            using (var engine = new SqlCeEngine(this.connectionString))
            {
                engine.Shrink();
            }
        }
    }

    /// <summary>
    /// Enumerates the SQL statements of a source one at a time. Each character goes through
    /// ParseState, and a statement is yielded whenever a semicolon ends it. A null source yields
    /// nothing.
    /// </summary>
    public sealed class SqlScriptParser : System.Collections.Generic.IEnumerable<string>
    {
        private const int DEFAULT_BUFFER_COUNT = 2048;
        private const int DEFAULT_STATEMENT_CAPACITY = 1024;

        /// <summary>
        /// Read buffer for TextReader sources. It is allocated on first use with bufferCount
        /// characters and reused across enumerations.
        /// </summary>
        private char[] readBuffer;

        private object source;

        /// <summary>
        /// Prevents nested or concurrent enumeration, since every enumeration shares one ParseState
        /// and one read buffer.
        /// </summary>
        private bool isEnumerating;

        private readonly int bufferCount;
        private readonly ParseState state;

        /// <summary>
        /// Both sizes must be at least one. bufferCount sets how many characters each ReadBlock
        /// call requests; statementCapacity is the starting size of the statement buffer, which
        /// grows as needed.
        /// </summary>
        public SqlScriptParser(int bufferCount = DEFAULT_BUFFER_COUNT,
            int statementCapacity = DEFAULT_STATEMENT_CAPACITY)
        {
            if (bufferCount < 1)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (statementCapacity < 1)
            {
                throw new ArgumentOutOfRangeException();
            }

            this.bufferCount = bufferCount;

            this.state = new ParseState(statementCapacity);
        }

        /// <summary>
        /// The iterator body runs lazily. The flag is set and the state reset on the first
        /// MoveNext, not when GetEnumerator is called. The finally block clears the flag when the
        /// loop completes or the enumerator is disposed. A string source takes the
        /// IEnumerable&lt;char&gt; branch.
        /// </summary>
        System.Collections.Generic.IEnumerator<string> System.Collections.Generic.IEnumerable<string>.GetEnumerator()
        {
            if (this.isEnumerating)
            {
                throw new InvalidOperationException("Parser is in progress.");
            }

            this.isEnumerating = true;

            try
            {
                // Reset discards any partial statement left by an earlier enumeration that stopped
                // before the end.
                this.state.Reset();

                if (this.source is TextReader)
                {
                    if (this.readBuffer == null)
                    {
                        this.readBuffer = new char[this.bufferCount];
                    }

                    var reader = this.source as TextReader;
                    int count;

                    // ReadBlock returns 0 only at the end of input. The reader is consumed as it
                    // is read, so enumerating the same reader again continues from its current
                    // position.
                    while ((count = reader.ReadBlock(this.readBuffer, 0, this.readBuffer.Length)) > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            if (this.state.ParseCharacter(this.readBuffer[i]) == ParseStatus.End)
                            {
                                yield return this.state.LastStatement;
                            }
                        }
                    }
                }
                else if (this.source is StringBuilder)
                {
                    // Length is read on every pass, so the loop sees the builder's contents as
                    // they stand at each step.
                    var builder = this.source as StringBuilder;

                    for (int i = 0; i < builder.Length; i++)
                    {
                        if (this.state.ParseCharacter(builder[i]) == ParseStatus.End)
                        {
                            yield return this.state.LastStatement;
                        }
                    }
                }
                else if (this.source is System.Collections.Generic.IEnumerable<char>)
                {
                    var enumerable = this.source as System.Collections.Generic.IEnumerable<char>;

                    foreach (char c in enumerable)
                    {
                        if (this.state.ParseCharacter(c) == ParseStatus.End)
                        {
                            yield return this.state.LastStatement;
                        }
                    }
                }
            }
            finally
            {
                this.isEnumerating = false;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.Generic.IEnumerable<string>)this).GetEnumerator();
        }

        public object Source
        {
            get
            {
                return this.source;
            }
            set
            {
                // TextReader, StringBuilder, any IEnumerable<char> such as a string, and null are
                // stored as given; any other type except Stream throws ArgumentException.
                if (value is TextReader || value is StringBuilder || value is System.Collections.Generic.IEnumerable<char> || value == null)
                {
                    this.source = value;
                }
                else if (value is Stream)
                {
                    // A Stream is wrapped in a StreamReader that decodes UTF-8 but honours a byte
                    // order mark. Source then returns the reader, not the stream.
                    this.source = new StreamReader((Stream)value, System.Text.Encoding.UTF8, true);
                }
                else
                {
                    throw new ArgumentException("Unsupported type.");
                }
            }
        }

        private enum ParseStatus
        {
            Begin,
            Statement,
            Comment,
            Whitespace,
            Quote,
            End
        }
        /// <summary>
        /// Holds the state machine: a growable buffer for the statement being built, the current
        /// status, and the previous character, which is needed to recognise the two-character
        /// comment markers.
        /// </summary>
        private sealed class ParseState
        {
            private char[] statementBuffer;

            /// <summary>
            /// Number of characters in statementBuffer that belong to the current statement; it
            /// returns to 0 when a statement is emitted.
            /// </summary>
            private int bufferIndex;

            private ParseStatus currentStatus;

            /// <summary>
            /// Previous accepted character. Control characters skipped by ParseCharacter do not
            /// replace it.
            /// </summary>
            private char lastCharacter;

            private string lastStatement;

            /// <summary>
            /// Zero is accepted here, since AppendCharacter grows the buffer by at least one.
            /// </summary>
            public ParseState(int initialBufferSize = DEFAULT_STATEMENT_CAPACITY)
            {
                if (initialBufferSize < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }

                this.statementBuffer = new char[initialBufferSize];
            }

            /// <summary>
            /// Appends one character and grows the buffer by half its length when it is full: 1024
            /// becomes 1536, then 2304, and a length of 0 or 1 grows by one.
            /// </summary>
            private void AppendCharacter(char character)
            {
                if (this.bufferIndex >= this.statementBuffer.Length)
                {
                    // Grow the current buffer by half its size (at least one character)
                    char[] newBuffer = new char[this.statementBuffer.Length + Math.Max(1, this.statementBuffer.Length / 2)];

                    // Copy data from current buffer to new buffer
                    // (There is no need to use the slower Array.Copy here
                    // since we know we always want to copy one whole, 1-
                    // dimensional array into another one.)
                    // Formula: (char=2) * count
                    System.Buffer.BlockCopy(this.statementBuffer, 0, newBuffer, 0, 2 * this.statementBuffer.Length);

                    this.statementBuffer = newBuffer;
                }

                this.statementBuffer[this.bufferIndex++] = character;
            }

            public ParseStatus CurrentStatus
            {
                get
                {
                    return this.currentStatus;
                }
            }

            public string LastStatement
            {
                get
                {
                    return this.lastStatement;
                }
            }

            /// <summary>
            /// Advances the state machine by one character and returns the new status; End means
            /// LastStatement now holds a completed statement without its semicolon. Example: '
            /// SELECT   a ;' yields 'SELECT a'. Leading whitespace is skipped, the inner run of
            /// whitespace becomes one space, and the whitespace before the semicolon is dropped.
            /// </summary>
            public ParseStatus ParseCharacter(char character)
            {
                const char SLASH = '/';
                const char STAR = '*';
                const char QUOTE = '\'';
                const char SEMI_COLON = ';';
                const char SPACE = ' ';

                // The End status lasts only for the call that produced it. The next character
                // starts a fresh statement from Begin, so whitespace after a semicolon is skipped.
                if (this.currentStatus == ParseStatus.End)
                {
                    this.currentStatus = ParseStatus.Begin;
                }

                // Skip control characters other than whitespace
                if (char.IsControl(character) && !char.IsWhiteSpace(character))
                {
                    // Skipped control characters leave both the status and lastCharacter
                    // untouched, so a control character between '/' and '*' still lets them form a
                    // comment marker.
                    return this.currentStatus;
                }

                var newState = this.currentStatus;

                switch (this.currentStatus)
                {
                    case ParseStatus.Begin:
                    case ParseStatus.Statement:

                        // Comment? ('/*')
                        if (STAR.Equals(character) && SLASH.Equals(this.lastCharacter))
                        {
                            this.bufferIndex--;
                            newState = ParseStatus.Comment;
                        }
                        // Quote?
                        else if (QUOTE.Equals(character))
                        {
                            // An opening quote enters Quote, where every character, including
                            // semicolons and whitespace, is copied unchanged until the next quote.
                            this.AppendCharacter(character);
                            newState = ParseStatus.Quote;
                        }
                        // End of statement?
                        else if (SEMI_COLON.Equals(character))
                        {
                            // Emits the buffered text without the semicolon. Two semicolons in a
                            // row emit an empty string, because the buffer is already empty.
                            this.lastStatement = new string(this.statementBuffer, 0, this.bufferIndex);
                            this.bufferIndex = 0;
                            newState = ParseStatus.End;
                        }
                        // Whitespace?
                        else if (char.IsWhiteSpace(character))
                        {
                            // Leading whitespace at Begin is dropped. Inside a statement
                            // whitespace only switches the status to Whitespace, and the space is
                            // written later if more text follows.
                            if (this.currentStatus != ParseStatus.Begin)
                            {
                                newState = ParseStatus.Whitespace;
                            }
                        }
                        // Anything else...
                        else
                        {
                            this.AppendCharacter(character);
                            newState = ParseStatus.Statement;
                        }

                        break;

                    case ParseStatus.Comment:

                        // Comment closed? ('*/')
                        if (SLASH.Equals(character) && STAR.Equals(this.lastCharacter))
                        {
                            // Comment text was never appended, so only the status changes.
                            newState = ParseStatus.Statement;
                        }

                        break;

                    case ParseStatus.Quote:

                        // A doubled quote, as in 'it''s', closes the quote and at once reopens it
                        // from Statement, so the text is kept exactly as written.
                        this.AppendCharacter(character);

                        // Quote terminated?
                        if (QUOTE.Equals(character))
                        {
                            newState = ParseStatus.Statement;
                        }

                        break;

                    case ParseStatus.Whitespace:

                        // Re-quoted?
                        if (QUOTE.Equals(character))
                        {
                            this.AppendCharacter(character);
                            newState = ParseStatus.Quote;
                        }
                        // End of statement?
                        else if (SEMI_COLON.Equals(character))
                        {
                            this.lastStatement = new string(this.statementBuffer, 0, this.bufferIndex);
                            this.bufferIndex = 0;
                            newState = ParseStatus.End;
                        }
                        // A new statement? (Further whitespace is consolidated into one space.)
                        else if (!char.IsWhiteSpace(character))
                        {
                            // The pending whitespace run is written as one space before the new
                            // character.
                            this.AppendCharacter(SPACE);
                            this.AppendCharacter(character);
                            newState = ParseStatus.Statement;
                        }

                        break;

                    default:
                        throw new InvalidOperationException("Unexpected or invalid state.");
                }

                if (this.currentStatus != newState)
                {
                    this.currentStatus = newState;
                }

                this.lastCharacter = character;

                return newState;
            }

            /// <summary>
            /// Clears the partial statement and the status so a new enumeration starts from Begin;
            /// the buffer keeps its grown size.
            /// </summary>
            public void Reset()
            {
                this.bufferIndex = 0;
                this.currentStatus = ParseStatus.Begin;
                this.lastCharacter = '\0';
                this.lastStatement = null;
            }
        }
    }
}
