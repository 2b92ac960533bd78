/*
 * Wraps one ADO.NET DataTable for a named table in a named model. It builds SELECT text from the
 * column list plus optional WHERE text and bound parameters, and runs fills, updates, stored
 * procedures and plain SQL through a handler created per model. Each database call either joins
 * the caller's Transaction or opens its own connection through ConnectionFactory; the writing
 * calls also begin, commit or roll back their own transaction. The sync methods copy rows from an
 * incoming DataSet into the database, find existing rows through logical-key hooks that subclasses
 * override, and rewrite foreign keys through a shared dictionary that maps incoming keys to
 * database keys. The fill methods do the reverse and pull rows with their parent, child and
 * foreign rows into an outgoing DataSet, using the same dictionary so that no row is imported
 * twice.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Common
{
	//
	// Summary:
	//     Base class for all table wrappers
	//
	public abstract class Table : ITable, IEnumerable<DataRow>, IEnumerable
	{
		/// <summary>
		/// Created once per instance from the model name. It supplies data adapters, performs fills
		/// and updates, and creates provider parameters, so every provider-specific step goes
		/// through it.
		/// </summary>
		private readonly ITableEventHandler dbHandler;
		private readonly string _model;
		private readonly string _tableName;
		/// <summary>
		/// The single in-memory table, named after the database table and created once in the
		/// constructor. Every fill loads into it, and nothing here empties it except Clear, Recycle
		/// or an explicit DataTable.Clear.
		/// </summary>
		protected readonly DataTable _table;
		/// <summary>
		/// Keyed by column name and set by the subclass. BeginTableSelect emits columns in this
		/// dictionary's key order, and Copy walks its values.
		/// </summary>
		private IDictionary<string, Column> _Columns;
		private Enum _ColumnEnum;
		/// <summary>
		/// While non-null, every database call uses this transaction's connection and leaves commit
		/// and rollback to whoever set it. Update, ExecuteStoredProcedure and ExecuteNonQuery
		/// temporarily store their own transaction here and reset it to null afterwards.
		/// </summary>
		private DbTransaction _Transaction;
		/// <summary>
		/// Null means no parameters. Fill binds these in list order, and they stay in place across
		/// fills until Clear, Recycle or ClearSelectParameters runs.
		/// </summary>
		private IList<Parameter> _selectParameters;
		/// <summary>
		/// Static, so one cache serves every Table instance of every subclass.
		/// </summary>
		private static readonly ConstructorCache constructors = new ConstructorCache();

		/// <summary>
		/// Subclasses bind row columns to the insert, update and delete commands here, normally
		/// through the AddParameter helpers. Update calls these before any of the three commands
		/// runs.
		/// </summary>
		protected abstract void AddInsertParameters(DbCommand command, DbConnection conn);
		protected abstract void AddUpdateParameters(DbCommand command, DbConnection conn);
		protected abstract void AddDeleteParameters(DbCommand command, DbConnection conn);

		/// <summary>
		/// A parameter whose Value is null is dropped without being stored. The list is created on
		/// the first accepted parameter.
		/// </summary>
		internal void AddSelectParameter(Parameter param)
		{
			if (param.Value == null)
				return;

			if (_selectParameters == null)
			{
				_selectParameters = new List<Parameter>();
			}

			_selectParameters.Add(param);
		}

		internal void ClearSelectParameters()
		{
			// Dropping the whole list rather than emptying it brings back the null state that
			// AddSelectParameters treats as having no parameters.
			_selectParameters = null;
		}

		public void Clear()
		{
			// Removes the rows and the parameters but leaves SelectWhereText in place; Recycle
			// also resets that.
			DataTable.Clear();
			ClearSelectParameters();
		}

		public void Clear(bool clearTable)
		{
			// With false, the loaded rows stay and only the parameters are dropped.
			if (clearTable)
				DataTable.Clear();

			ClearSelectParameters();
		}

		/// <summary>
		/// Writes the column list qualified by the table name. For table T with columns Id and Name
		/// it produces "SELECT T.Id, T.Name FROM T". Columns must already be set, or the loop
		/// throws.
		/// </summary>
		protected void BeginTableSelect(StringBuilder b)
		{
			b.Append("SELECT ");
			int i = 0;
			foreach (string colName in _Columns.Keys)
			{
				// Adds a separator before every column except the first.
				if (i++ > 0)
					b.Append(", ");

				b.Append(TableName).Append('.').Append(colName);
			}
			b.Append(" FROM ").Append(TableName);
		}

		public void Recycle()
		{
			Clear();
			// Resetting the filter means the next Fill runs the bare SelectCommandText.
			SelectWhereText = null;
		}

		/// <summary>
		/// Defaults until a subclass sets them. An empty primary key array fails the single-key
		/// check in FillByUpdated and the index [0] used by the sync and fill code.
		/// </summary>
		private string _IdentityColumn = String.Empty;
		private bool _IsReplicate = false;
		private string[] _PrimaryKeyColumns = new string[0];
		/// <summary>
		/// Appended verbatim to the select text, so it must begin with its own leading space, as in
		/// " WHERE ...".
		/// </summary>
		private string _SelectWhereText = null;
		private string _SelectCommandText = null;
		private string _InsertCommandText = null;
		private string _UpdateCommandText = null;
		private string _DeleteCommandText = null;

		/// <summary>
		/// The subclass constructor is expected to set Columns, PrimaryKeyColumns and the command
		/// texts after this base constructor returns.
		/// </summary>
		public Table(string modelName, string tableName)
		{
			this._model = modelName;
			this._tableName = tableName;

			this._table = new DataTable(this._tableName);

			// The handler receives this object before the derived constructor body has run, so
			// columns and command texts are still unset at this point.
			this.dbHandler = constructors.CreateHandler(this._model, this);
		}

		public DataTable DataTable
		{
			get { return this._table; }
		}

		public string Model
		{
			get { return this._model; }
		}

		public string TableName
		{
			get { return this._tableName; }
		}

		public string IdentityColumn
		{
			get { return _IdentityColumn; }
			protected set { _IdentityColumn = value; }
		}

		/// <summary>
		/// A one-way flag: SetReplicate turns it on and nothing here turns it off. The sync methods
		/// pass it on to every related table they touch.
		/// </summary>
		public bool IsReplicate
		{
			get { return _IsReplicate; }
		}

		public DbTransaction Transaction
		{
			get { return this._Transaction; }
			// Assigning a transaction makes all later calls on this table join it. The caller
			// keeps ownership of the commit, the rollback and the disposal.
			set { _Transaction = value; }
		}

		public void SetReplicate()
		{
			_IsReplicate = true;
		}

		#region ITable Members

		public string[] PrimaryKeyColumns
		{
			get { return _PrimaryKeyColumns; }
			protected set { _PrimaryKeyColumns = value; }
		}

		public IDictionary<string, Column> Columns
		{
			get { return _Columns; }
			protected set { _Columns = value; }
		}

		public Enum ColumnEnum
		{
			get { return _ColumnEnum; }
			protected set { this._ColumnEnum = value; }
		}

		/// <summary>
		/// Set by the FillByUpdated, FillSet and relation-walking methods, and read only through
		/// SelectCommandText.
		/// </summary>
		internal string SelectWhereText { get { return _SelectWhereText; } set { _SelectWhereText = value; } }

		protected string SelectCommandText
		{
			get
			{
				// Example: base text "SELECT T.Id FROM T" with where text " WHERE T.Id = @Id"
				// gives "SELECT T.Id FROM T WHERE T.Id = @Id". The setter stores only the base
				// part.
				if (null == _SelectWhereText)
					return _SelectCommandText;

				return _SelectCommandText + _SelectWhereText;
			}
			set { _SelectCommandText = value; }
		}

		protected string InsertCommandText { get { return _InsertCommandText; } set { _InsertCommandText = value; } }
		protected string UpdateCommandText { get { return _UpdateCommandText; } set { _UpdateCommandText = value; } }
		protected string DeleteCommandText { get { return _DeleteCommandText; } set { _DeleteCommandText = value; } }

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Both enumerators yield the rows of the same DataTable in collection order. Each reads
		/// the table as it is during enumeration, not a snapshot.
		/// </summary>
		IEnumerator<DataRow> IEnumerable<DataRow>.GetEnumerator()
		{
			foreach (DataRow row in DataTable.Rows)
				yield return row;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			// Checks Rows.Count on every step, so the end is found against the current row count.
			for (int i = 0; i < _table.Rows.Count; i++)
				yield return _table.Rows[i];
		}

		#endregion

		#region public methods

		/// <summary>
		/// Loads the result of SelectCommandText into _table on top of any rows already there, and
		/// returns the same DataTable instance.
		/// </summary>
		public DataTable Fill()
		{
			DbConnection conn = null;
			ConnectionFactory cf = null;

			// With no transaction, this call opens its own connection and returns it in the
			// finally block. With a transaction, the connection is borrowed and left open.
			if (null == _Transaction)
			{
				cf = new ConnectionFactory(this.Model);
				conn = cf.Open();
			}
			else
			{
				conn = _Transaction.Connection;
			}

			DataAdapter adapter = dbHandler.GetDataAdapter();

			DbCommand selectCommand = conn.CreateCommand();
			// SqlClient rejects a command on a connection with a pending local transaction unless
			// the command carries that transaction.
			if (_Transaction != null)
				selectCommand.Transaction = _Transaction;

			// The stored select parameters are bound before the handler runs the command, and they
			// stay stored afterwards.
			AddSelectParameters(selectCommand);

			selectCommand.CommandText = SelectCommandText;
			selectCommand.Connection = conn;

			try
			{
				// The loading itself is done by the model's handler, using the adapter and command
				// passed in these arguments.
				dbHandler.Fill(new TableEventArgs() { Adapter = adapter, Table = _table, SelectCommand = selectCommand });
			}
			finally
			{
				if (selectCommand != null)
					selectCommand.Dispose();

				adapter.Dispose();

				// cf is non-null only when this call opened the connection, so a caller's
				// connection is never returned here.
				if (cf != null)
					cf.ReturnConnection(conn);
			}

			return _table;
		}

		/// <summary>
		/// Runs a stored procedure and adds its result rows to _table. The select text and stored
		/// select parameters are not used. uspparms must not be null, because the foreach over it
		/// would throw.
		/// </summary>
		public DataTable FillByStoredProcedure(string uspname, System.Data.SqlClient.SqlParameter[] uspparms)
		{
			DbConnection conn = null;
			ConnectionFactory cf = null;

			if (null == _Transaction)
			{
				cf = new ConnectionFactory(this.Model);
				conn = cf.Open();
			}
			else
			{
				conn = _Transaction.Connection;
			}

			DataAdapter adapter = dbHandler.GetDataAdapter();

			DbCommand selectCommand = conn.CreateCommand();
			if (_Transaction != null)
				selectCommand.Transaction = _Transaction;

			selectCommand.CommandText = uspname;
			// With CommandType.StoredProcedure, CommandText is taken as the procedure name rather
			// than as SQL.
			selectCommand.CommandType = CommandType.StoredProcedure;

			foreach (System.Data.SqlClient.SqlParameter p in uspparms)
			{
				selectCommand.Parameters.Add(p);
			}

			selectCommand.Connection = conn;

			try
			{
				DbDataReader r = selectCommand.ExecuteReader();
				// DataTable.Load reads the reader to the end and adds its rows to _table.
				this._table.Load(r);
			}
			finally
			{
				if (selectCommand != null)
					selectCommand.Dispose();

				adapter.Dispose();

				if (cf != null)
					cf.ReturnConnection(conn);
			}

			return _table;
		}

		/// <summary>
		/// Loads the row with the given single-column key only if its RowVersion is later than
		/// lastSync. Returns true only when the fill added rows: for example, 3 rows before and 4
		/// after gives true, and 3 after gives false.
		/// </summary>
		public bool FillByUpdated(DateTime lastSync, object primaryKeyValue)
		{
			if (null == primaryKeyValue)
				throw new ArgumentNullException("primaryKeyValue");

			if (!Columns.ContainsKey("RowVersion"))
				throw new InvalidOperationException("The table does not contain a RowVersion column.");

			string[] pkCols = PrimaryKeyColumns;

			// Requires exactly one key column. An empty PrimaryKeyColumns array also fails here,
			// with the composite-key message.
			if (1 != pkCols.Length)
				throw new InvalidOperationException("The table has a composite primary key.");

			Column pkCol = Columns[pkCols[0]];
			// The value must be an instance of the DataTable column's type. For an Int32 key, the
			// int 5 passes and the long 5L is rejected.
			if (!this.DataTable.Columns[pkCol.Name].DataType.IsInstanceOfType(primaryKeyValue))
				throw new ArgumentException("The value provided for the primary key is invalid.");

			// Earlier parameters are dropped, so only the key and RowVersion parameters are bound
			// for this fill.
			ClearSelectParameters();
			Parameter pkParm = new Parameter(pkCol, primaryKeyValue);
			Parameter syncParm = new Parameter(Columns["RowVersion"], lastSync, Parameter.Operator.GT);

			AddSelectParameter(pkParm);
			AddSelectParameter(syncParm);

			StringBuilder sb = new StringBuilder();
			sb.Append(" WHERE ");
			sb.Append(pkParm.Clause);
			sb.Append(" AND ");
			sb.Append(syncParm.Clause);
			// Replaces any earlier where text, giving " WHERE <key clause> AND <RowVersion
			// clause>".
			SelectWhereText = sb.ToString();

			int rowCount = this.DataTable.Rows.Count;
			this.Fill();

			return (rowCount < this.DataTable.Rows.Count);
		}

		/// <summary>
		/// Composite-key version. The cols and vals arrays have one slot per key column plus a last
		/// slot for RowVersion. For keys A and B, cols is [A, B, RowVersion], and the filter
		/// becomes A-clause AND B-clause AND RowVersion-clause.
		/// </summary>
		public bool FillByUpdated(DateTime lastSync, IDictionary<string, object> primaryKeyValues)
		{
			if (null == primaryKeyValues)
				throw new ArgumentNullException("primaryKeyValues");

			if (!Columns.ContainsKey("RowVersion"))
				throw new InvalidOperationException("The table does not contain a RowVersion column.");

			string[] pkCols = PrimaryKeyColumns;
			Column[] cols = new Column[pkCols.Length + 1];
			object[] vals = new object[cols.Length];
			for (int i = 0; i < pkCols.Length; i++)
			{
				string colName = pkCols[i];
				cols[i] = Columns[colName];
				// Every key column must have a value of the column's type. Extra dictionary
				// entries are ignored.
				if (primaryKeyValues.ContainsKey(colName))
				{
					object val = primaryKeyValues[colName];
					if (!DataTable.Columns[colName].DataType.IsInstanceOfType(val))
					{
						throw new ArgumentException(string.Format("The value provided for primary key column '{0}' is invalid.", colName));
					}
					vals[i] = val;
				}
				else
					throw new ArgumentException(string.Format("A value was not provided for primary key column '{0}'.", colName));
			}
			pkCols = null;
			cols[cols.Length - 1] = Columns["RowVersion"];
			vals[vals.Length - 1] = lastSync;

			ClearSelectParameters();
			StringBuilder sb = new StringBuilder();
			sb.Append(" WHERE ");
			for (int i = 0; i < cols.Length; i++)
			{
				Column col = cols[i];
				Parameter p;
				// The RowVersion slot is found by name, ignoring case, and compared with GT
				// against lastSync. The other slots use the plain Parameter constructor.
				if (col.Name.Equals("RowVersion", StringComparison.OrdinalIgnoreCase))
					p = new Parameter(col, lastSync, Parameter.Operator.GT);
				else
					p = new Parameter(col, vals[i]);
				AddSelectParameter(p);
				if (i > 0)
					sb.Append(" AND ");
				sb.Append(p.Clause);
			}
			SelectWhereText = sb.ToString();

			// Same rule as the single-key overload: the result is true only if Fill added rows.
			int rowCount = this.DataTable.Rows.Count;
			this.Fill();

			return (rowCount < this.DataTable.Rows.Count);
		}

		/// <summary>
		/// Saves the table's pending changes. Without a caller transaction it opens its own
		/// connection and transaction, commits on success and rolls back on failure.
		/// </summary>
		public void Update()
		{
			if (_table == null)
				return;

			// The adapter is disposed in the finally block on every path.
			DataAdapter adapter = dbHandler.GetDataAdapter();
			ConnectionFactory cf = null;
			DbConnection conn = null;

			if (null == _Transaction)
			{
				cf = new ConnectionFactory(this.Model);
				conn = cf.Open();
				// Stored in _Transaction so that the command builders below and the IPrePostUpdate
				// hooks share it. The finally block clears it again.
				_Transaction = conn.BeginTransaction();
			}
			else
			{
				conn = _Transaction.Connection;
			}

			// Insert Command
			DbCommand insertCommand = conn.CreateCommand();
			// The three command texts come from the subclass. Each command gets the same
			// connection and transaction before its parameters are added.
			insertCommand.CommandText = InsertCommandText;
			insertCommand.Connection = conn;
			insertCommand.Transaction = this._Transaction;
			AddInsertParameters(insertCommand, conn);

			// Delete Command
			DbCommand deleteCommand = conn.CreateCommand();
			deleteCommand.CommandText = DeleteCommandText;
			deleteCommand.Connection = conn;
			deleteCommand.Transaction = this._Transaction;
			AddDeleteParameters(deleteCommand, conn);

			// Update Command
			DbCommand updateCommand = conn.CreateCommand();
			updateCommand.CommandText = UpdateCommandText;
			updateCommand.Connection = conn;
			updateCommand.Transaction = this._Transaction;
			AddUpdateParameters(updateCommand, conn);


			try
			{
				//call the callback for pre and post update events on the table
				IPrePostUpdate pprehandler = this as IPrePostUpdate;
				// Only subclasses that implement IPrePostUpdate get the hooks. The pre-hook sees
				// all three commands and the connection before the handler writes anything.
				if (null != pprehandler)
				{
					pprehandler.OnPreUpdate(insertCommand, deleteCommand, updateCommand, conn);
				}

				// The handler applies the pending row changes of _table through the insert, update
				// and delete commands.
				dbHandler.Update(new TableEventArgs() { Adapter = adapter, Table = _table, InsertCommand = insertCommand, UpdateCommand = updateCommand, DeleteCommand = deleteCommand });

				if (null != pprehandler)
				{
					// Runs only after the handler's update has returned without an exception.
					pprehandler.OnPostUpdate();
				}

				// Only a transaction that this call began is committed. A caller's transaction
				// stays open for the caller.
				if (null != cf)
					_Transaction.Commit();
			}
			catch (Exception ex)
			{
				// Rolls back only this call's own transaction, then rethrows the exception to the
				// caller.
				if (null != cf)
					_Transaction.Rollback();
				throw ex;
			}
			finally
			{
				if (insertCommand != null)
					insertCommand.Dispose();

				if (updateCommand != null)
					updateCommand.Dispose();

				if (deleteCommand != null)
					deleteCommand.Dispose();

				adapter.Dispose();

				// _Transaction is reset before the connection goes back, so the next call starts
				// without a transaction unless the caller sets one.
				if (null != cf)
				{
					this._Transaction = null;
					cf.ReturnConnection(conn);
				}
			}
		}

		public void Add(Row row)
		{
			// A null row is ignored. DataRowCollection.Add throws if row.DataRow already belongs
			// to another table.
			if (_table != null && row != null)
			{
				_table.Rows.Add(row.DataRow);
			}
		}

		public void InsertAt(Row row, int pos)
		{
			if (_table != null && row != null)
			{
				// DataRowCollection.InsertAt appends the row when pos is greater than the current
				// row count.
				_table.Rows.InsertAt(row.DataRow, pos);
			}
		}

		public bool ImportFromDataSet(DataSet set)
		{
			bool imported = false;
			// The DataTableCollection indexer returns null when the set has no table with this
			// name, so the method returns false. An empty table also gives false.
			DataTable table = set.Tables[TableName];
			if (table != null && table.Rows.Count > 0)
			{
				ImportRows(table.Rows);
				imported = true;
			}
			return imported;
		}

		public void ImportRows(DataRowCollection rows)
		{
			foreach (DataRow r in rows)
			{
				// ImportRow copies each row's values and row state into _table, so rows that were
				// Added or Modified stay that way.
				_table.ImportRow(r);
			}
		}

		public void Remove(Row row)
		{
			if (_table != null && row != null)
			{
				// Delete marks an existing row as Deleted for the next Update. A row still in the
				// Added state is removed from the table outright.
				row.DataRow.Delete();
			}
		}

		//marks rows that are not already in a replicated state
		internal void MarkReplicatedRows()
		{
			// Rows whose RowStatus is DBNull give null here and are skipped. Any other status
			// except "R" is marked Modified, and SetModified throws unless the row is Unchanged.
			foreach (DataRow row in this.DataTable.Rows)
			{
				string rs = row["RowStatus"] as string;
				if (rs != null && rs != "R")
					row.SetModified();
			}
		}

		/// <summary>
		/// Both overloads only package the arguments for the handler. The Column overload takes the
		/// source column, type and parameter name from the Column object.
		/// </summary>
		protected void AddParameter(DbCommand command, string column, string type, string name)
		{
			dbHandler.AddParameter(new AddParameterEventArgs() { Command = command, SourceColumn = column, DbType = type, ParameterName = name });
		}

		protected void AddParameter(DbCommand command, Column column)
		{
			dbHandler.AddParameter(new AddParameterEventArgs() { Command = command, SourceColumn = column.Name, DbType = column.Type, ParameterName = column.DefaultParameterName });
		}

		private void AddSelectParameters(DbCommand command)
		{
			if (_selectParameters != null)
			{
				foreach (Parameter p in _selectParameters)
				{
					// No SourceColumn is given, so each select parameter carries a fixed Value
					// rather than being bound to a row column.
					dbHandler.AddParameter(new AddParameterEventArgs() { Command = command, DbType = p.Type, ParameterName = p.ParameterName, Value = p.Value });
				}
			}
		}

		//executes stored procedure and loads into return
		public int ExecuteStoredProcedure(string storedProcedureName, IEnumerable<System.Data.SqlClient.SqlParameter> parms, DataTable resultDataTable)
		{
			int result = int.MinValue;
			DbConnection conn = null;
			ConnectionFactory cf = null;

			if (null == _Transaction)
			{
				cf = new ConnectionFactory(this.Model);
				conn = cf.Open();
				_Transaction = conn.BeginTransaction();
			}
			else
			{
				conn = _Transaction.Connection;
			}

			try
			{
				DbCommand command = conn.CreateCommand();
				command.Transaction = _Transaction;
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = storedProcedureName;
				if (parms != null)
				{
					foreach (System.Data.SqlClient.SqlParameter parm in parms)
					{
						command.Parameters.Add(parm);
					}
				}
				
				// The adapter is always a SqlDataAdapter, so this method works only with SqlClient
				// connections, whatever handler the model uses.
				DbDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter();
				adapter.SelectCommand = command;
				
				if (resultDataTable == null)
				{
					// When the caller passes null, the rows go into a new local table that the
					// caller never sees, and only the count comes back.
					resultDataTable = new DataTable();
				}

				result = adapter.Fill(resultDataTable);

				// Commits and releases only what this call opened. Both the success path and the
				// catch path reset _Transaction to null.
				if (cf != null)
				{
					_Transaction.Commit();
					this._Transaction = null;
					cf.ReturnConnection(conn);
				}
			}
			catch (Exception ex)
			{
				if (cf != null)
				{
					_Transaction.Rollback();
					this._Transaction = null;
					cf.ReturnConnection(conn);
				}

				throw ex;
			}

			return result;
		}

		/// <summary>
		/// Runs the SQL text in the current or in a new transaction. It returns the provider's
		/// affected-row count and commits only a transaction that it began itself.
		/// </summary>
		public int ExecuteNonQuery(string sql)
		{
			int result = int.MinValue;
			DbConnection conn = null;
			ConnectionFactory cf = null;

			if (null == _Transaction)
			{
				cf = new ConnectionFactory(this.Model);
				conn = cf.Open();
				_Transaction = conn.BeginTransaction();
			}
			else
			{
				conn = _Transaction.Connection;
			}

			try
			{
				DbCommand command = conn.CreateCommand();
				command.Transaction = _Transaction;
				command.CommandText = sql;

				result = command.ExecuteNonQuery();

				if (cf != null)
				{
					_Transaction.Commit();
					this._Transaction = null;
					cf.ReturnConnection(conn);
				}
			}
			catch (Exception ex)
			{
				if (cf != null)
				{
					_Transaction.Rollback();
					this._Transaction = null;
					cf.ReturnConnection(conn);
				}

				throw ex;
			}

			return result;
		}

		/// <summary>
		/// Forwards the params array to the IEnumerable overload.
		/// </summary>
		public List<T> SelectRows<T>(params Parameter[] parms) where T : Row, IRowSetter, new()
		{
			return SelectRows<T>((IEnumerable<Parameter>)parms);
		}

		/// <summary>
		/// Filters only the rows already loaded into DataTable and does not touch the database. The
		/// clauses are joined with " and ": two parameters give "clauseA and clauseB". No
		/// parameters gives an empty filter, which DataTable.Select treats as matching every row.
		/// </summary>
		public List<T> SelectRows<T>(IEnumerable<Parameter> parms) where T : Row, IRowSetter, new()
		{
			List<T> matchedRow = null;
			// Returns null rather than an empty list when the table is empty or when no row
			// matches.
			if (DataTable.Rows.Count > 0)
			{
				string selectClause = string.Empty;
				foreach (Parameter i in parms)
				{
					if (!string.IsNullOrEmpty(selectClause))
					{
						selectClause += " and ";
					}
					selectClause += i.SelectClause;
				}

				DataRow[] selected = DataTable.Select(selectClause);
				if (selected != null && selected.Length > 0)
				{
					matchedRow = new List<T>(selected.Length);
					for (int i = 0; i < selected.Length; i++)
					{
						T row = new T();
						// Each wrapper is linked to this table and to the matched DataRow by
						// setting those fields directly.
						row._Table = this;
						row._DataRow = selected[i];
						matchedRow.Add(row);
					}
				}
			}
			return matchedRow;
		}

		public delegate void TransWrapVoidDelegate(DbTransaction trans);

		/// <summary>
		/// Always opens a new connection and transaction, replacing any Transaction already set.
		/// Calls on this table made inside func join trans, and func also receives trans so it can
		/// pass it to other tables.
		/// </summary>
		public void TransWrapVoid(TransWrapVoidDelegate func)
		{
			ConnectionFactory cf = new ConnectionFactory(this.Model);
			DbConnection dbconn = cf.Open();
			DbTransaction trans = dbconn.BeginTransaction();
			this.Transaction = trans;
			try
			{
				func.Invoke(trans);
				trans.Commit();
			}
			catch (Exception ex)
			{
				trans.Rollback();
				throw ex;
			}
			finally
			{
				// The connection is returned and the transaction disposed before Transaction goes
				// back to null, on success and on failure alike.
				cf.ReturnConnection(dbconn);
				trans.Dispose();
				this.Transaction = null;
			}
		}
		#endregion

		#region sync methods

		/// <summary>
		/// Copy reads this flag; when it is true, RowVersion and RowCreated are not copied. The
		/// sync methods pass it on to each related table.
		/// </summary>
		internal bool IgnoreClientTime { get; set; }
		
		public virtual Relation[] ForeignRelations
		{
			// These relation properties return null here and are meant to be overridden.
			// SyncRelations, SyncCorrelation, FillRelationsRow, SyncChildren and FillChildrenRow
			// enumerate or measure the arrays, so tables used in those paths need an override that
			// returns an array.
			get { return null; }
		}

		public virtual Relation ParentRelation
		{
			get { return null; }
		}

		public virtual Relation[] ChildRelations
		{
			get { return null; }
		}

		public virtual Relation LogicalKeyRelation
		{
			get { return null; }
		}

		internal IDictionary<string, IDictionary<int, int>> KeyDict
		{
			get { return _keyDict; }
			// The first dictionary assigned is kept and later assignments are ignored. All tables
			// reached during one sync or fill therefore keep sharing the dictionary they were
			// first given.
			set { if (_keyDict == null) _keyDict = value; }
		}

		/// <summary>
		/// Maps table name to (incoming primary key to database primary key) during sync. The fill
		/// paths store a 0 placeholder as the value, only to mark a key as seen.
		/// </summary>
		private IDictionary<string, IDictionary<int, int>> _keyDict = null;

		/// <summary>
		/// Returns int.MinValue when the table or the key has no entry. KeyDict must already be
		/// set, because _keyDict is read without a null check.
		/// </summary>
		internal int GetDataRowSyncPk(string tableName, int rowPk)
		{
			int syncPk = int.MinValue;
			if (_keyDict.ContainsKey(tableName))
			{
				IDictionary<int, int> dict = _keyDict[tableName];
				if (dict.ContainsKey(rowPk))
				{
					syncPk = dict[rowPk];
				}
			}
			return syncPk;
		}

		/// <summary>
		/// The first mapping for a key wins, so a later call with the same rowPk does not overwrite
		/// it, not even a 0 placeholder stored by DataRowInSet.
		/// </summary>
		protected void SetDataRowSyncPk(string tableName, int rowPk, int syncPk)
		{
			IDictionary<int, int> dict;
			if (_keyDict.ContainsKey(tableName))
			{
				dict = _keyDict[tableName];
			}
			else
			{
				dict = new Dictionary<int, int>();
				_keyDict[tableName] = dict;
			}
			if (!dict.ContainsKey(rowPk))
			{
				dict[rowPk] = syncPk;
			}
		}

		/// <summary>
		/// Tests and marks in one step. The first call for ("Orders", 7) records 7 -&gt; 0 and
		/// returns false; any later call for the same pair returns true.
		/// </summary>
		protected bool DataRowInSet(string tableName, int rowPk)
		{
			bool inSet = false;
			IDictionary<int, int> dict;
			if (_keyDict.ContainsKey(tableName))
			{
				dict = _keyDict[tableName];
			}
			else
			{
				dict = new Dictionary<int, int>();
				_keyDict[tableName] = dict;
			}
			if (!dict.ContainsKey(rowPk))
			{
				dict[rowPk] = 0;
			}
			else
			{
				inSet = true;
			}
			return inSet;
		}

		/// <summary>
		/// Reuses a relation of the same name already on the child table, or else adds one. Returns
		/// null when the parent table is not in the set.
		/// </summary>
		internal static DataRelation createRelationship(DataSet set, Relation rel)
		{
			DataTable cTable = set.Tables[rel.ChildTable];
			DataRelationCollection relations = cTable.ParentRelations;
			DataRelation relation = relations[rel.Name];
			if (null == relation)
			{
				DataTable pTable = set.Tables[rel.ParentTable];
				if (null != pTable && null != cTable)
				{
					DataColumn pColumn = pTable.Columns[rel.ParentColumn];
					DataColumn cColumn = cTable.Columns[rel.ChildColumn];
					// The false argument stops constraints from being created, so incoming rows
					// whose foreign keys have no parent row can still be related.
					set.Relations.Add(rel.Name, pColumn, cColumn, false);
					relations = cTable.ParentRelations;
					relation = relations[rel.Name];
				}
			}
			return relation;
		}

		/// <summary>
		/// For each incoming row, this finds or creates the matching database row, rewrites its
		/// foreign keys, saves it, and records the mapping from the incoming key to the database
		/// key. The keys must be single Int32 columns, because of the casts.
		/// </summary>
		public virtual void Sync(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;

			long startTime = Logger.GetTimeMilliSeconds();

			DataTable inTable = inSet.Tables[TableName];
			// When the set has no table with this name, the method returns before any timing is
			// logged.
			if (null == inTable)
				return;

			DataRow copyRow;
			foreach (DataRow row in inTable.Rows)
			{
				copyRow = SyncRecord(row);
				SyncRelations(inSet, row, copyRow);
				// Saving happens per row, before the mapping is read, so the recorded key is the
				// one the copy row holds after its save.
				Update();
				SetDataRowSyncPk(TableName, (Int32)row[PrimaryKeyColumns[0]], (Int32)copyRow[PrimaryKeyColumns[0]]);
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | Sync(inSet, trans)", LogType.TableSync);
		}

		/// <summary>
		/// Syncs each incoming row, then finds or creates its single parent row and saves it. The
		/// child's foreign key is then pointed at that parent's database key, and the child is
		/// saved again.
		/// </summary>
		public void SyncParent(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;

			long startTime = Logger.GetTimeMilliSeconds();

			DataTable table = inSet.Tables[TableName];
			if (null == table)
				return;

			// ParentRelation must be overridden; the null from the base class would make this and
			// the next line throw.
			DataRelation relation = createRelationship(inSet, ParentRelation);
			Table parent = ParentRelation.RelatedTable;
			// The parent table shares this table's transaction, key dictionary, client-time flag
			// and replicate flag, so its saves fall in the same unit of work.
			parent.Transaction = Transaction;
			parent.KeyDict = _keyDict;
			parent.IgnoreClientTime = IgnoreClientTime;
			if (IsReplicate)
				parent.SetReplicate();

			DataRow copyChildRow, parentRow, copyParentRow;
			Parameter selectParm;
			foreach (DataRow row in table.Rows)
			{
				copyChildRow = SyncRecord(row);
				SyncRelations(inSet, row, copyChildRow);
				parentRow = row.GetParentRow(relation);
				copyParentRow = null;
				if (copyChildRow.RowState == DataRowState.Modified ||
					copyChildRow.RowState == DataRowState.Unchanged)
				{
					// Clear drops the parent's earlier rows and select parameters, so Rows[0]
					// below can only come from this lookup.
					parent.Clear();
					// The lookup uses the foreign key stored on the database copy of the child,
					// not the incoming row's value.
					selectParm = new Parameter(ParentRelation.ParentColumn, Parameter.DataType.Int32, copyChildRow[ParentRelation.ChildColumn], "@" + ParentRelation.ParentColumn);
					parent.SelectWhereText = " WHERE " + selectParm.Clause;
					parent.AddSelectParameter(selectParm);
					parent.Fill();
					// Exactly one match is required. Zero or several matches leave copyParentRow
					// null.
					if (parent.DataTable.Rows.Count == 1)
					{
						copyParentRow = parent.DataTable.Rows[0];
						parent.Copy(parentRow, copyParentRow);
						parent.SyncRelations(inSet, parentRow, copyParentRow);
					}
				}
				// An Added copy, or a parent that could not be loaded, means no database row
				// matched. A new parent row is created, and it
				// gets its key only when parent.Update runs.
				if (null == copyParentRow)
				{
					// no rows available in database
					// add relation row to parent table
					copyParentRow = parent.DataTable.NewRow();
					// The new row is added before Copy so that it belongs to the parent table when
					// its values are assigned.
					parent.DataTable.Rows.Add(copyParentRow);
					parent.Copy(parentRow, copyParentRow);
					parent.SyncRelations(inSet, parentRow, copyParentRow);
				}
				// The parent is saved before its key is read for the mapping and for the child's
				// foreign key.
				parent.Update();
				// save child table to parent table mapping
				SetDataRowSyncPk(parent.TableName, (Int32)parentRow[ParentRelation.ParentColumn], (Int32)copyParentRow[ParentRelation.ParentColumn]);
				// child table updated so childs parent table relation is incorrect
				if (!object.Equals(copyChildRow[ParentRelation.ChildColumn], copyParentRow[ParentRelation.ParentColumn]))
					copyChildRow[ParentRelation.ChildColumn] = copyParentRow[ParentRelation.ParentColumn];
				// update child table with corrected parent relation
				Update();
				// save parent table to child table mapping
				SetDataRowSyncPk(TableName, (Int32)row[PrimaryKeyColumns[0]], (Int32)copyChildRow[PrimaryKeyColumns[0]]);
			}

			// Timing covers the whole loop, including the parent saves.
			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncParent(inSet, trans)", LogType.TableSync);
		}

		/// <summary>
		/// Runs the per-row child sync for every incoming row of this table. It returns early,
		/// without logging, when the set lacks the table.
		/// </summary>
		public void SyncChildren(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;

			long startTime = Logger.GetTimeMilliSeconds();

			DataTable table = inSet.Tables[TableName];
			if (null == table)
				return;

			foreach (DataRow row in table.Rows)
			{
				SyncChildren(inSet, row);
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncChildren(inSet, trans)", LogType.TableSync);
		}

		/// <summary>
		/// Finds this table's database row for the incoming row, and then syncs the children of
		/// each child relation against that row's key. Nothing is synced unless exactly one
		/// database row matches.
		/// </summary>
		private void SyncChildren(DataSet inSet, DataRow inRow)
		{
			long startTime = Logger.GetTimeMilliSeconds();

			// Only the rows are cleared. The select parameters and SelectWhereText stay as they
			// were.
			DataTable.Clear();
			FillByLkInternal(inRow);
			if (DataTable.Rows.Count == 1)
			{
				// sync child records that relate to parent
				DataRow row = DataTable.Rows[0];
				// Children missing from the set, or relations that cannot be built, are skipped.
				foreach (Relation rel in ChildRelations)
				{
					DataTable childTable = inSet.Tables[rel.ChildTable];
					if (null == childTable)
						continue;
					DataRelation relation = createRelationship(inSet, rel);
					if (null == relation)
						continue;
					DataRow[] childRows = inRow.GetChildRows(relation);
					Table childObject = rel.RelatedTable;
					// Each child table shares the transaction, the key dictionary and the flags
					// before it is filled or saved.
					childObject.Transaction = Transaction;
					childObject.KeyDict = _keyDict;
					childObject.IgnoreClientTime = IgnoreClientTime;
					if (IsReplicate)
						childObject.SetReplicate();
					// Loads the existing children, matches each incoming child by logical key, and
					// deletes the existing children that no incoming row matched. Example:
					// database children 10, 11 and 12 with incoming matches for 10 and 12 leave 11
					// in keySet, so 11 is deleted.
					if (rel.Cardinality == "ToMany")
					{
						// build our own row key set
						Hashtable keySet = new Hashtable();
						// child relation table is many and parent table is one
						//	if rows exist in result set and are not a key, delete them during sync
						Parameter selectParm = new Parameter(rel.ChildColumn, Parameter.DataType.Int32, row[rel.ParentColumn], "@" + rel.ChildColumn);
						childObject.SelectWhereText = " WHERE " + selectParm.Clause;
						childObject.AddSelectParameter(selectParm);
						childObject.Fill();
						foreach (DataRow dr in childObject.DataTable.Rows)
						{
							// keySet starts with the key of every row in the child table after the
							// fill. Matched keys are removed below.
							keySet.Add(dr[childObject.PrimaryKeyColumns[0]], 0);
						}
						foreach (DataRow copyChildRow in childRows)
						{
							// The base SelectByLk returns null, so without an override every
							// incoming child becomes a new row.
							DataRow dr = childObject.SelectByLk(copyChildRow);
							if (dr == null)
							{
								dr = childObject.DataTable.NewRow();
								childObject.DataTable.Rows.Add(dr);
								childObject.Copy(copyChildRow, dr);
								childObject.SyncRelations(inSet, copyChildRow, dr);
								// child table updated so childs parent table relation is incorrect
								if (!object.Equals(dr[rel.ChildColumn], row[rel.ParentColumn]))
									dr[rel.ChildColumn] = row[rel.ParentColumn];
							}
							else
							{
								childObject.Copy(copyChildRow, dr);
								childObject.SyncRelations(inSet, copyChildRow, dr);
								// A matched child is removed from the delete candidates.
								keySet.Remove(dr[childObject.PrimaryKeyColumns[0]]);
							}
							// Each child is saved before its key is read for the mapping.
							childObject.Update();
							SetDataRowSyncPk(childObject.TableName, (Int32)copyChildRow[childObject.PrimaryKeyColumns[0]], (Int32)dr[childObject.PrimaryKeyColumns[0]]);
						}
						// delete rows in existing data that are not in the keySet
						foreach (DataRow dr in childObject.DataTable.Rows)
						{
							// Keys still in keySet had no incoming match. Delete marks these rows,
							// and the final Update removes them in the database.
							if (keySet.Contains(dr[childObject.PrimaryKeyColumns[0]]))
							{
								dr.Delete();
							}
						}

						// Saves the deletions collected in the loop above.
						childObject.Update();
					}
					// A one-to-one child is synced only when exactly one incoming child row
					// exists. Zero or several incoming children are left alone.
					if (rel.Cardinality == "ToOne")
					{
						// child relation table is one and parent table is one
						//	add new child relation record to child relation table if one does not exist
						if (childRows.Length == 1)
						{
							if (childRows.Length == 1)
							{
								// sync rows and relations
								Parameter selectParm = new Parameter(rel.ChildColumn, Parameter.DataType.Int32, row[rel.ParentColumn], "@" + rel.ChildColumn);
								childObject.SelectWhereText = " WHERE " + selectParm.Clause;
								childObject.AddSelectParameter(selectParm);
								childObject.Fill();
								DataRow copyChildRow;
								// One existing database child is updated in place. Otherwise a new
								// child row is created and its foreign key set to the parent's
								// database key.
								if (childObject.DataTable.Rows.Count == 1)
								{
									copyChildRow = childObject.DataTable.Rows[0];
									childObject.Copy(childRows[0], copyChildRow);
									childObject.SyncRelations(inSet, childRows[0], copyChildRow);
								}
								else
								{
									copyChildRow = childObject.DataTable.NewRow();
									childObject.DataTable.Rows.Add(copyChildRow);
									childObject.Copy(childRows[0], copyChildRow);
									childObject.SyncRelations(inSet, childRows[0], copyChildRow);
									// child table updated so childs parent table relation is incorrect
									if (!object.Equals(copyChildRow[rel.ChildColumn], row[rel.ParentColumn]))
										copyChildRow[rel.ChildColumn] = row[rel.ParentColumn];
								}
								childObject.Update();
								// Here the mapping is keyed by the foreign key column, not the
								// child's primary key. An incoming child with foreign key 5 whose
								// database copy holds 42 records 5 -> 42 under the child table's
								// name.
								SetDataRowSyncPk(childObject.TableName, (Int32)childRows[0][rel.ChildColumn], (Int32)copyChildRow[rel.ChildColumn]);
							}
						}
					}
				}
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncChildren(inSet, inRow, trans)", LogType.TableSync);
		}

		/// <summary>
		/// Runs the per-row correlation sync for every incoming row of this table. It returns
		/// early, without logging, when the set lacks the table.
		/// </summary>
		public void SyncCorrelation(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;

			long startTime = Logger.GetTimeMilliSeconds();

			DataTable table = inSet.Tables[TableName];
			if (null == table)
				return;

			foreach (DataRow row in table.Rows)
			{
				SyncCorrelation(inSet, row);
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncCorrelation(inSet, trans)", LogType.TableSync);
		}

		/// <summary>
		/// Collects the incoming parent row of each relation whose SyncMethod is "Correlation" and
		/// passes them to FillByCorrelation to find the database row. With no match, a new row is
		/// created and its foreign keys are taken from the ids the override filled in.
		/// </summary>
		private void SyncCorrelation(DataSet inSet, DataRow inRow)
		{
			long startTime = Logger.GetTimeMilliSeconds();

			Relation[] rels = ForeignRelations;
			// ForeignRelations must be non-null. With relations [A: Correlation, B: other, C:
			// Correlation], count is 2, slot 0 holds A's parent and slot 1 holds C's.
			int count = (from x in rels where x.SyncMethod == "Correlation" select x).Count();
			DataRow[] parentRows = new DataRow[count];
			int?[] ids = new int?[count]; // allocates space for return ids
			for (int i = 0, j = 0; i < rels.Length; i++)
			{
				Relation rel = rels[i];
				if (rel.SyncMethod == "Correlation")
				{
					// j advances before the null check, so a missing parent leaves a null slot and
					// the later slots stay aligned with their relations.
					int k = j++;
					DataRelation relation = createRelationship(inSet, rel);
					DataRow pkParentRow = inRow.GetParentRow(relation);
					if (null == pkParentRow)
						continue;
					parentRows[k] = pkParentRow;
				}
			}
			// ids is passed by ref so that the override can fill it in or replace it. The base
			// FillByCorrelation does nothing.
			FillByCorrelation(parentRows, inSet, ref ids);
			DataRow copyRow = null;
			// No rows means no correlated database row, so a new one is built. Otherwise only
			// Rows[0] is used.
			if (DataTable.Rows.Count == 0)
			{
				copyRow = DataTable.NewRow();
				DataTable.Rows.Add(copyRow);
				Copy(inRow, copyRow);
				for (int i = 0, j = 0; i < rels.Length; i++)
				{
					Relation rel = rels[i];
					if (rel.SyncMethod == "Correlation")
					{
						int k = j++;
						// The foreign key is overwritten only when the override supplied an id and
						// the value differs.
						if (ids[k].HasValue && !object.Equals(copyRow[rel.ChildColumn], ids[k].Value))
							copyRow[rel.ChildColumn] = ids[k];
					}
				}
			}
			else
			{
				copyRow = DataTable.Rows[0];
				Copy(inRow, copyRow);
			}

			// Saving happens before the key is read for the mapping.
			Update();
			SetDataRowSyncPk(TableName, (Int32)inRow[PrimaryKeyColumns[0]], (Int32)copyRow[PrimaryKeyColumns[0]]);

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncCorrelation(inSet, inRow, trans)", LogType.TableSync);
		}

		/// <summary>
		/// For each foreign relation, this rewrites the copy row's foreign key from the incoming
		/// parent's key to that parent's database key. It tries a null incoming key, then a
		/// recorded mapping, then a logical-key lookup, then the extension lookup. If none of them
		/// finds a parent, the copied value stays.
		/// </summary>
		protected void SyncRelations(DataSet inSet, DataRow inRow, DataRow copyRow)
		{
			long startTime = Logger.GetTimeMilliSeconds();

			foreach (Relation rel in ForeignRelations)
			{
				// An incoming null foreign key clears a non-null database value and skips all
				// lookups for this relation.
				if (inRow[rel.ChildColumn] == DBNull.Value && copyRow[rel.ChildColumn] != DBNull.Value)
				{
					copyRow[rel.ChildColumn] = DBNull.Value;
					continue;
				}
				DataRelation relation = createRelationship(inSet, rel);
				Table parent = rel.RelatedTable;
				// The related table shares this table's transaction, key dictionary and flags
				// before any lookup runs on it.
				parent.Transaction = Transaction;
				parent.KeyDict = _keyDict;
				parent.IgnoreClientTime = IgnoreClientTime;
				if (IsReplicate)
					parent.SetReplicate();
				DataRow pkParentRow = inRow.GetParentRow(relation);
				if (null == pkParentRow)
					continue;
				// The parent key is cast to int, so relations used here must have integer keys.
				int pkNew = GetDataRowSyncPk(parent.TableName, (int)pkParentRow[rel.ParentColumn]);
				// A mapping recorded earlier in this sync is used without querying the database.
				if (int.MinValue != pkNew)
				{
					if (!object.Equals(copyRow[rel.ChildColumn], pkNew))
						copyRow[rel.ChildColumn] = pkNew;
					continue;
				}
				// The parent's rows are cleared so that the count check counts only this lookup.
				parent.DataTable.Clear();
				parent.FillByLkInternal(pkParentRow);
				if (parent.DataTable.Rows.Count == 1)
				{
					DataRow copyDataRow = parent.DataTable.Rows[0];
					if (!object.Equals(copyRow[rel.ChildColumn], copyDataRow[rel.ParentColumn]))
						copyRow[rel.ChildColumn] = copyDataRow[rel.ParentColumn];
					// Records the mapping so that later rows referencing the same parent skip the
					// query.
					SetDataRowSyncPk(parent.TableName, (Int32)pkParentRow[rel.ParentColumn], (Int32)copyDataRow[rel.ParentColumn]);
				}
				else
				{
					// The rows from the first lookup are not cleared, so this branch finds exactly
					// one row only when that lookup returned none and the extension added one. The
					// base extension does nothing.
					parent.FillByLkExtension(inSet, pkParentRow);
					if (parent.DataTable.Rows.Count == 1)
					{
						DataRow copyDataRow = parent.DataTable.Rows[0];
						if (!object.Equals(copyRow[rel.ChildColumn], copyDataRow[rel.ParentColumn]))
							copyRow[rel.ChildColumn] = copyDataRow[rel.ParentColumn];
						SetDataRowSyncPk(parent.TableName, (Int32)pkParentRow[rel.ParentColumn], (Int32)copyDataRow[rel.ParentColumn]);
					}
				}
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncRelations(inSet, inRow, copyRow, trans)", LogType.TableSync);
		}

		/// <summary>
		/// Updates only the parent foreign key of rows that already exist in the database. Incoming
		/// rows without exactly one database match are skipped, and no new rows are created.
		/// </summary>
		public void SyncParentRelation(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;

			long startTime = Logger.GetTimeMilliSeconds();

			DataTable table = inSet.Tables[TableName];
			if (null == table)
				return;

			DataRow copyChildRow;
			foreach (DataRow row in table.Rows)
			{
				copyChildRow = null;
				DataTable.Clear();
				FillByLkInternal(row);
				if (DataTable.Rows.Count == 1)
				{
					copyChildRow = DataTable.Rows[0];
					// save child table pk to child table to child table mapping
					SetDataRowSyncPk(TableName, (Int32)row[PrimaryKeyColumns[0]], (Int32)copyChildRow[PrimaryKeyColumns[0]]);
					// The mapping for this row is recorded before its parent reference is
					// rewritten and saved.
					SyncParentRelation(inSet, row, copyChildRow);
					Update();
				}
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncParentRelation(inSet, trans)", LogType.TableSync);
		}

		/// <summary>
		/// Like one pass of SyncRelations for ParentRelation, but with no null-clearing step and no
		/// extension lookup. When no mapping or single match is found, the copy row keeps its
		/// foreign key.
		/// </summary>
		private void SyncParentRelation(DataSet inSet, DataRow inRow, DataRow copyRow)
		{
			long startTime = Logger.GetTimeMilliSeconds();

			DataRelation relation = createRelationship(inSet, ParentRelation);
			Table parent = ParentRelation.RelatedTable;
			parent.Transaction = Transaction;
			parent.KeyDict = _keyDict;
			parent.IgnoreClientTime = IgnoreClientTime;
			if (IsReplicate)
				parent.SetReplicate();
			DataRow pkParentRow = inRow.GetParentRow(relation);
			if (null == pkParentRow)
				return;
			// int.MinValue means the parent has no mapping yet, so the code falls back to the
			// logical-key lookup below.
			int pkNew = GetDataRowSyncPk(parent.TableName, (int)pkParentRow[ParentRelation.ParentColumn]);
			if (int.MinValue != pkNew)
			{
				if (!object.Equals(copyRow[ParentRelation.ChildColumn], pkNew))
					copyRow[ParentRelation.ChildColumn] = pkNew;
			}
			else
			{
				parent.DataTable.Clear();
				parent.FillByLkInternal(pkParentRow);
				if (parent.DataTable.Rows.Count == 1)
				{
					DataRow copyDataRow = parent.DataTable.Rows[0];
					if (!object.Equals(copyRow[ParentRelation.ChildColumn], copyDataRow[ParentRelation.ParentColumn]))
						copyRow[ParentRelation.ChildColumn] = copyDataRow[ParentRelation.ParentColumn];
					SetDataRowSyncPk(parent.TableName, (Int32)pkParentRow[ParentRelation.ParentColumn], (Int32)copyDataRow[ParentRelation.ParentColumn]);
				}
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncParentRelation(inSet, inRow, copyRow, trans)", LogType.TableSync);
		}

		/// <summary>
		/// Finds the database row for the incoming row by logical key and copies the incoming
		/// values into it. Zero or several matches both lead to a new Added row, which then
		/// receives the values.
		/// </summary>
		private DataRow SyncRecord(DataRow inRow)
		{
			long startTime = Logger.GetTimeMilliSeconds();

			DataRow copyRow = null;
			// The rows from earlier lookups are removed so that the count below reflects only this
			// lookup.
			DataTable.Clear();
			FillByLkInternal(inRow);
			if (DataTable.Rows.Count == 1)
			{
				copyRow = DataTable.Rows[0];
				Copy(inRow, copyRow);
			}
			else
			{
				copyRow = DataTable.NewRow();
				DataTable.Rows.Add(copyRow);
				Copy(inRow, copyRow);
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | SyncRecord(inRow, trans)", LogType.TableSync);

			return copyRow;
		}

		/// <summary>
		/// Fills this table from the database, optionally filtered, and exports each row not yet
		/// recorded in the key dictionary. Each exported row also pulls in its parent, child,
		/// foreign and extension rows.
		/// </summary>
		public void FillSet(DataSet set, Parameter[] parameter, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;

			long startTime = Logger.GetTimeMilliSeconds();

			DataTable table = set.Tables[TableName];
			if (null == table)
			{
				// Clone copies only the schema, so the set gets an empty table of the same shape
				// to import into.
				table = this.DataTable.Clone();
				set.Tables.Add(table);
			}

			// append filter parameter
			if (null != parameter)
			{
				StringBuilder filter = new StringBuilder();
				filter.Append(" WHERE ");
				for (int i = 0; i < parameter.Length; i++)
				{
					if (i > 0)
						filter.Append(" AND ");
					AddSelectParameter(parameter[i]);
					filter.Append(parameter[i].Clause);
				}
				SelectWhereText = filter.ToString();
			}
			// fill this table
			Fill();

			foreach (DataRow row in DataTable.Rows)
			{
				// DataRowInSet marks the key as it tests it, so the same row reached again,
				// directly or through a relation, is not imported twice.
				if (DataRowInSet(TableName, (Int32)row[PrimaryKeyColumns[0]]))
					continue;
				table.ImportRow(row);
				// child.parent relation
				FillParentRow(set, row);
				// parent.children relation
				FillChildrenRow(set, row);
				// foreign relation
				FillRelationsRow(set, row);
				// sync row extensions
				FillRowExtension(set, row);
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | FillSet", LogType.TableSync);
		}

		/// <summary>
		/// Exports the rows already loaded in this table, with no Fill, into the set table named
		/// after table. Table's key columns, relations and extension hooks are used for each row,
		/// so this table's rows must have table's shape.
		/// </summary>
		public void FillSet(DataSet set, Table table, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;
			table.KeyDict = keyDict;
			table.Transaction = Transaction;

			long startTime = Logger.GetTimeMilliSeconds();

			DataTable outTable = set.Tables[table.TableName];
			if (null == outTable)
			{
				outTable = table.DataTable.Clone();
				set.Tables.Add(outTable);
			}
			foreach (DataRow row in DataTable.Rows)
			{
				// Marks each key under table's name as it tests it.
				if (DataRowInSet(table.TableName, (Int32)row[table.PrimaryKeyColumns[0]]))
					continue;
				outTable.ImportRow(row);
				// child.parent relation
				table.FillParentRow(set, row);
				// parent.children relation
				table.FillChildrenRow(set, row);
				// foreign relation
				table.FillRelationsRow(set, row);
				// sync row extensions
				table.FillRowExtension(set, row);
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, table.TableName + " | FillSet", LogType.TableSync);
		}

		/// <summary>
		/// Imports one row and follows only its foreign relations. Nothing happens when the set
		/// lacks this table or the row is already marked.
		/// </summary>
		internal void FillRow(DataSet set, DataRow row, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			if (false == set.Tables.Contains(TableName))
				return;
			DataTable setTable = set.Tables[TableName];

			KeyDict = keyDict;
			if (!DataRowInSet(TableName, (Int32)row[PrimaryKeyColumns[0]]))
			{
				setTable.ImportRow(row);
				FillRelationsRow(set, row);
			}
		}

		/// <summary>
		/// Walks the rows already in the set's copy of this table and pulls in their foreign
		/// parents. No rows are loaded for this table itself.
		/// </summary>
		public void FillRelations(DataSet set, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;

			long startTime = Logger.GetTimeMilliSeconds();

			// the child table must be in the dataset becuase we are going to FK to PK for relations
			if (!set.Tables.Contains(TableName))
				return;
			DataTable setTable = set.Tables[TableName];
			foreach (DataRow row in setTable.Rows)
			{
				FillRelationsRow(set, row);
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | FillRelations(set)", LogType.TableSync);
		}

		/// <summary>
		/// For each foreign relation with a non-null key that is not yet marked, this loads that
		/// parent row and imports it. It then walks the parent's own relations. The key is marked
		/// before the query, so a cycle that reaches the same parent again stops.
		/// </summary>
		internal void FillRelationsRow(DataSet set, DataRow outRow)
		{
			long startTime = Logger.GetTimeMilliSeconds();

			foreach (Relation rel in ForeignRelations)
			{
				// The parent table shares the transaction and the key dictionary before it is
				// queried.
				Table parentObject = rel.RelatedTable;
				parentObject.Transaction = Transaction;
				parentObject.KeyDict = _keyDict;

				// do not process records that have a null foreign key
				if (outRow[rel.ChildColumn] == DBNull.Value)
					continue;
				// skip parent records already in our dataset (from the dictionary that we are maintaining)
				if (DataRowInSet(parentObject.TableName, (Int32)outRow[rel.ChildColumn]))
					continue;
				// query for the parent record
				parentObject.Clear();
				// The lookup matches the parent's key column against this row's foreign key value,
				// bound as an Int32.
				Parameter clause = new Parameter(rel.ParentColumn, Parameter.DataType.Int32, outRow[rel.ChildColumn], "@" + rel.ParentColumn);
				parentObject.AddSelectParameter(clause);
				StringBuilder filter = new StringBuilder();
				filter.Append(" WHERE ");
				filter.Append(clause.Clause);
				parentObject.SelectWhereText = filter.ToString();
				parentObject.Fill();
				// Only a single match is imported. Otherwise nothing is added, but the key stays
				// marked, so later rows do not query it again.
				if (parentObject.DataTable.Rows.Count == 1)
				{
					// add record to the dataset
					DataRow parentRow = parentObject.DataTable.Rows[0];
					DataTable parentTable = set.Tables[parentObject.TableName];
					if (null == parentTable)
					{
						parentTable = parentObject.DataTable.Clone();
						set.Tables.Add(parentTable);
					}
					parentTable.ImportRow(parentRow);
					// child.parent relation
					parentObject.FillParentRow(set, parentRow);
					// parent.children relation
					parentObject.FillChildrenRow(set, parentRow);
					// foreign relation
					parentObject.FillRelationsRow(set, parentRow);
					// sync row extensions
					parentObject.FillRowExtension(set, parentRow);
				}
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | FillRelations(set,outRow)", LogType.TableSync);
		}

		/// <summary>
		/// Pulls the parent row of every row already in the set's copy of this table.
		/// </summary>
		public void FillParent(DataSet set, IDictionary<string, IDictionary<int, int>> keyDict)
		{
			KeyDict = keyDict;

			long startTime = Logger.GetTimeMilliSeconds();

			DataTable table = set.Tables[TableName];
			if (null == table)
				return;

			foreach (DataRow row in table.Rows)
			{
				FillParentRow(set, row);
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | FillParent(set)", LogType.TableSync);
		}

		private void FillParentRow(DataSet set, DataRow outRow)
		{
			long startTime = Logger.GetTimeMilliSeconds();

			// The early exits return before PerfMon, so they log no timing.
			if (null == ParentRelation)
				return;
			// do not process records that have a null foreign key
			if (outRow[ParentRelation.ChildColumn] == DBNull.Value)
				return;
			Table parentObject = ParentRelation.RelatedTable;
			parentObject.Transaction = Transaction;
			// The parent table shares the transaction and the key dictionary, and the key is
			// marked as seen as it is tested.
			parentObject.KeyDict = _keyDict;
			// skip parent records already in our dataset (from the dictionary that we are maintaining)
			if (!DataRowInSet(parentObject.TableName, (Int32)outRow[ParentRelation.ChildColumn]))
			{
				// query for the parent record
				parentObject.Clear();
				Parameter clause = new Parameter(ParentRelation.ParentColumn, Parameter.DataType.Int32, outRow[ParentRelation.ChildColumn], "@" + ParentRelation.ParentColumn);
				parentObject.AddSelectParameter(clause);
				StringBuilder filter = new StringBuilder();
				filter.Append(" WHERE ");
				filter.Append(clause.Clause);
				parentObject.SelectWhereText = filter.ToString();
				parentObject.Fill();
				// As in FillRelationsRow, a parent is imported only when exactly one row matches,
				// and its own relations are walked after the import.
				if (parentObject.DataTable.Rows.Count == 1)
				{
					// add record to the dataset
					DataRow parentRow = parentObject.DataTable.Rows[0];
					DataTable parentTable = set.Tables[parentObject.TableName];
					if (null == parentTable)
					{
						parentTable = parentObject.DataTable.Clone();
						set.Tables.Add(parentTable);
					}
					parentTable.ImportRow(parentRow);
					// child.parent relation
					parentObject.FillParentRow(set, parentRow);
					// parent.children relation
					parentObject.FillChildrenRow(set, parentRow);
					// foreign relation
					parentObject.FillRelationsRow(set, parentRow);
					// sync row extensions
					parentObject.FillRowExtension(set, parentRow);
				}
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | FillParent(set, outRow)", LogType.TableSync);
		}

		/// <summary>
		/// Loads all children of this row for each child relation and imports the unmarked ones
		/// into the set. The children are not walked further. ChildRelations must be non-null,
		/// because of the Length check.
		/// </summary>
		internal void FillChildrenRow(DataSet set, DataRow outRow)
		{
			if (ChildRelations.Length == 0)
				return;

			long startTime = Logger.GetTimeMilliSeconds();

			foreach (Relation rel in ChildRelations)
			{
				Table child = rel.RelatedTable;
				child.Transaction = Transaction;
				child.KeyDict = _keyDict;
				Parameter clause = new Parameter(rel.ChildColumn, Parameter.DataType.Int32, outRow[rel.ParentColumn], "@" + rel.ChildColumn);
				child.AddSelectParameter(clause);
				StringBuilder filter = new StringBuilder();
				filter.Append(" WHERE ");
				filter.Append(clause.Clause);
				child.SelectWhereText = filter.ToString();
				child.Fill();
				// Every row in the child's DataTable after the fill is considered, and the key
				// dictionary keeps any key from being imported twice.
				foreach (DataRow childRow in child.DataTable.Rows)
				{
					// skip child records when the same child record exists with the same primary key in more than one relation
					if (DataRowInSet(child.TableName, (Int32)childRow[child.PrimaryKeyColumns[0]]))
						continue;
					// add record to the dataset
					DataTable setTable = set.Tables[child.TableName];
					if (null == setTable)
					{
						setTable = child.DataTable.Clone();
						set.Tables.Add(setTable);
					}
					setTable.ImportRow(childRow);
				}
			}

			long stopTime = Logger.GetTimeMilliSeconds();
			Logger.PerfMon(startTime, stopTime, TableName + " | FillChildren(set, outRow)", LogType.TableSync);
		}

		/// <summary>
		/// Without a logical key relation, this calls the subclass's FillByLk directly. Otherwise
		/// it translates the incoming foreign key into a database key first. Example: relation
		/// parent table P, incoming foreign key 5 and mapping P: 5 -&gt; 42 give FillByLk(inRow,
		/// 42).
		/// </summary>
		internal void FillByLkInternal(DataRow inRow)
		{
			if (null == LogicalKeyRelation)
			{
				FillByLk(inRow);
			}
			else
			{
				int fk = int.MinValue;
				if (inRow[LogicalKeyRelation.ChildColumn] != DBNull.Value)
				{
					fk = (int)inRow[LogicalKeyRelation.ChildColumn];
				}
				// A null foreign key or a key with no mapping passes int.MinValue to the override.
				int pk = GetDataRowSyncPk(LogicalKeyRelation.ParentTable, fk);
				FillByLk(inRow, pk);
			}
		}

		/// <summary>
		/// These hooks are no-ops here, or return null or false. The sync code finds existing
		/// database rows only through subclass overrides.
		/// </summary>
		public virtual void FillByLk(DataRow inRow) { }
		public virtual void FillByLk(DataRow inRow, object fkValue) { }
		internal virtual void FillByLkExtension(DataSet inSet, DataRow inRow) { }
		public virtual void FillByCorrelation(DataRow[] correlateRows, DataSet inSet, ref int?[] ids) { }
		public virtual void FillRowExtension(DataSet set, DataRow outRow) { }
		public virtual DataRow SelectByLk(DataRow inRow) { return null; }
		public virtual bool Equals(DataRow row, DataRow copyRow) { return false; }

		/// <summary>
		/// Copies only the columns marked Sync, and only where the values differ. On a new row
		/// every column is DBNull, so any non-null incoming value is copied.
		/// </summary>
		public virtual void Copy(DataRow row, DataRow copyRow)
		{
			// for each column in the row
			foreach (Column col in Columns.Values)
			{
				// A column whose Sync is false is never copied, so its database value is kept.
				if (!col.Sync)
					continue;
				// handle timestamp columns
				// ignore client time
				if (IgnoreClientTime && (col.Name == "RowVersion" || col.Name == "RowCreated"))
					continue;
				// Both values are read by column name, so the incoming row must have every Sync
				// column.
				object outRowValue = row[col.Name];
				object dataRowValue = copyRow[col.Name];
				// Equals on two arrays compares references, so binary values such as byte arrays
				// are compared element by element instead.
				if (outRowValue is Array && dataRowValue is Array)
				{
					if (!DataUtility.ArraysAreEqual((Array)dataRowValue, (Array)outRowValue))
						copyRow[col.Name] = row[col.Name];
				}
				else
				{
					// copy value if outRowValue does not equal dataRowValue
					if (!dataRowValue.Equals(outRowValue))
						copyRow[col.Name] = row[col.Name];
				}

			}
		}
		#endregion
	}
}
