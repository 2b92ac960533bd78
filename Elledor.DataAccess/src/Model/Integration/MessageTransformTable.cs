/*
 * Describes the MessageTransform table and works with its rows. Static Column definitions, a
 * shared name-to-Column dictionary and fixed SQL texts are handed to the Table base in the
 * constructor, which also builds the in-memory DataTable schema. NewRow, AddNewRow, the indexer,
 * SelectByPk and Rows wrap DataRows in MessageTransform objects, and each call makes a new
 * wrapper. The Add*Parameters overrides supply parameters in the order their placeholders appear
 * in the insert, update and delete texts. FillByPk sets a select parameter and a WHERE text before
 * calling Fill, so it narrows the load to one key.
 */
namespace Elledor.DataAccess.Model.Integration
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using Elledor.DataAccess.Common;


	/// <summary>
	/// MessageTransform
	/// </summary>
	public class MessageTransformTable : Table
	{
		/// <summary>
		/// Model and table name are what the constructor passes to the base Table.
		/// </summary>
		private static readonly string _model = @"Integration";
		private static readonly string _tableName = @"MessageTransform";
		/// <summary>
		/// The identity column is left out of the insert text and insert parameters, so its value
		/// is never sent on insert.
		/// </summary>
		private static readonly string _identityColumn = @"MessageTransformID";
		private static readonly string[] _primaryKeyColumns = {@"MessageTransformID" };

		/// <summary>
		/// Arguments, as written: column name, type name, "@" plus the name (which matches the
		/// placeholders in the command texts), a flag, a number and a flag. The number is 100 for
		/// XslTransform, 1 for RowStatus, -1 for both stream columns and 0 elsewhere.
		/// </summary>
		internal static readonly Column MessageTransformIDCol = new Column(MessageTransform.C_MESSAGETRANSFORMID, @"Int32", @"@" + MessageTransform.C_MESSAGETRANSFORMID, false, 0, false);
		internal static readonly Column XslTransformCol = new Column(MessageTransform.C_XSLTRANSFORM, @"String", @"@" + MessageTransform.C_XSLTRANSFORM, false, 100, false);
		internal static readonly Column InputStreamCol = new Column(MessageTransform.C_INPUTSTREAM, @"String", @"@" + MessageTransform.C_INPUTSTREAM, true, -1, false);
		internal static readonly Column OutputStreamCol = new Column(MessageTransform.C_OUTPUTSTREAM, @"String", @"@" + MessageTransform.C_OUTPUTSTREAM, true, -1, false);
		internal static readonly Column MessageQueueIDCol = new Column(MessageTransform.C_MESSAGEQUEUEID, @"Int32", @"@" + MessageTransform.C_MESSAGEQUEUEID, false, 0, false);
		internal static readonly Column RowIDCol = new Column(MessageTransform.C_ROWID, @"Guid", @"@" + MessageTransform.C_ROWID, true, 0, false);
		internal static readonly Column RowCreatedCol = new Column(MessageTransform.C_ROWCREATED, @"DateTime", @"@" + MessageTransform.C_ROWCREATED, true, 0, false);
		internal static readonly Column RowVersionCol = new Column(MessageTransform.C_ROWVERSION, @"DateTime", @"@" + MessageTransform.C_ROWVERSION, true, 0, false);
		internal static readonly Column RowStatusCol = new Column(MessageTransform.C_ROWSTATUS, @"String", @"@" + MessageTransform.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// A single static dictionary filled once by the static constructor; every instance assigns
		/// this same object to Columns, so a change to it is seen by all instances.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// The enum order matches the order in which the constructor adds DataColumns, e.g. RowID
		/// is 5 and RowStatus is 8; keep both lists in the same order.
		/// </summary>
		public enum ColumnIndex
		{
			MessageTransformID, XslTransform, InputStream, OutputStream, MessageQueueID, RowID, RowCreated, RowVersion, RowStatus
		}

		/// <summary>
		/// A name not in the dictionary leaves col as null, so callers get null rather than an
		/// exception. The lookup is case-sensitive, and a null name throws.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		/// <summary>
		/// Has no WHERE clause of its own; FillByPk supplies one through SelectWhereText.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT MessageTransformID, XslTransform, InputStream, OutputStream, MessageQueueID, RowID, RowCreated, RowVersion, RowStatus FROM MessageTransform";
		/// <summary>
		/// Eight placeholders, in the same order as AddInsertParameters adds them.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO MessageTransform(XslTransform, InputStream, OutputStream, MessageQueueID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@XslTransform, @InputStream, @OutputStream, @MessageQueueID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// Every non-key column is set from its parameter; the key appears only in WHERE, which is
		/// why AddUpdateParameters adds it last.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE MessageTransform SET XslTransform = @XslTransform, InputStream = @InputStream, OutputStream = @OutputStream, MessageQueueID = @MessageQueueID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE MessageTransformID = @MessageTransformID";
		private static readonly string _deleteCommandText = "DELETE FROM MessageTransform WHERE MessageTransformID = @MessageTransformID";


		/// <summary>
		/// C# runs the static field initializers before this body, so every Column field already
		/// exists when it is stored in the dictionary.
		/// </summary>
		static MessageTransformTable()
		{
			ColumnsDict[MessageTransform.C_MESSAGETRANSFORMID] = MessageTransformIDCol;
			ColumnsDict[MessageTransform.C_XSLTRANSFORM] = XslTransformCol;
			ColumnsDict[MessageTransform.C_INPUTSTREAM] = InputStreamCol;
			ColumnsDict[MessageTransform.C_OUTPUTSTREAM] = OutputStreamCol;
			ColumnsDict[MessageTransform.C_MESSAGEQUEUEID] = MessageQueueIDCol;
			ColumnsDict[MessageTransform.C_ROWID] = RowIDCol;
			ColumnsDict[MessageTransform.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[MessageTransform.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[MessageTransform.C_ROWSTATUS] = RowStatusCol;
		}


		/// <summary>
		/// Copies the static definitions onto the instance, then builds the DataTable schema used
		/// by NewRow and the row wrappers.
		/// </summary>
		public MessageTransformTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			// The .NET types here must fit the values the row properties read and write: int,
			// string, Guid and DateTime.
			_table.Columns.Add(new DataColumn(MessageTransform.C_MESSAGETRANSFORMID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(MessageTransform.C_XSLTRANSFORM, typeof(String)));
			_table.Columns.Add(new DataColumn(MessageTransform.C_INPUTSTREAM, typeof(String)));
			_table.Columns.Add(new DataColumn(MessageTransform.C_OUTPUTSTREAM, typeof(String)));
			_table.Columns.Add(new DataColumn(MessageTransform.C_MESSAGEQUEUEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(MessageTransform.C_ROWID, typeof(Guid)));
			// UTC mode makes the DataTable store RowCreated and RowVersion as UTC; RowStatus and
			// the other columns keep the default mode.
			_table.Columns.Add(new DataColumn(MessageTransform.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(MessageTransform.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(MessageTransform.C_ROWSTATUS, typeof(String)));
		}


		/// <summary>
 		/// Create a new empty row (not added to the table(DataRow)).
		/// </summary>
	 	/// <returns>New row</returns>
		public MessageTransform NewRow()
		{
			// The DataRow has the table's schema but is detached; it is not in DataTable.Rows
			// until added.
			DataRow row = _table.NewRow();
			return new MessageTransform(this, row);
		}

		/// <summary>
 		/// Create a new empty row and add to the table.
		/// </summary>
	 	/// <returns>New row</returns>
		public MessageTransform AddNewRow()
		{
			MessageTransform row = NewRow();
			// Add from the base takes the new row into the table, so the result is visible through
			// the indexer and Rows afterwards.
			Add(row);
			return row;
		}

		/// <summary>
		/// Get by index/ordinal the MessageTransform row.
		/// </summary>
		/// <param name="idx">Index</param>
		public MessageTransform this[int idx]
		{
			get
			{
				// Throws IndexOutOfRangeException for an index outside DataTable.Rows. Each call
				// returns a new wrapper over the same DataRow.
				DataRow row = DataTable.Rows[idx];
				MessageTransform messageTransform = new MessageTransform(this, row);
				return messageTransform;
			}
		}

        /// <summary>
        /// Get the MessageTransform row by primary key.
        /// </summary>
		public MessageTransform SelectByPk(int MessageTransformID)
		{
			MessageTransform retRow = null;
			// Searches only rows already in memory, without querying the database, and skips
			// deleted rows. For id 7 the filter reads "MessageTransformID = '7'", and the quoted
			// value is converted for the integer column.
			DataRow[] rows = DataTable.Select(string.Format("MessageTransformID = '{0}'", MessageTransformID));
			// Zero matches or more than one match both yield null. Select returns an empty array
			// rather than null when nothing matches.
			if (rows != null && rows.Length == 1) retRow = new MessageTransform(this, rows[0]);
			return retRow;
		}


		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// Same order as the placeholders in the insert text; keep them aligned when adding a
			// column.
			AddParameter(command, XslTransformCol);
			AddParameter(command, InputStreamCol);
			AddParameter(command, OutputStreamCol);
			AddParameter(command, MessageQueueIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, XslTransformCol);
			AddParameter(command, InputStreamCol);
			AddParameter(command, OutputStreamCol);
			AddParameter(command, MessageQueueIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key comes last because it feeds only the WHERE clause of the update text.
			AddParameter(command, MessageTransformIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			// Only the key is needed, matching the single placeholder in the delete text.
			AddParameter(command, MessageTransformIDCol);
		}


		/// <summary>
		/// Convenience enumerable over rows in this table.
		/// </summary>
		public IList<MessageTransform> Rows
		{
			// Each read builds a new read-only list over this table; its items are new
			// MessageTransform wrappers, one per access.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<MessageTransform>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{}

			public override MessageTransform this[int index]
			{
				// Wraps the live DataRow at that position, so it reflects rows added or removed
				// after the list was obtained.
				get { return new MessageTransform(Table, Table.DataTable.Rows[index]); }
				// Writing through the list is refused; change rows through their properties
				// instead.
				set { NotSupported(); }
			}
		}

		public void FillByPk(int MessageTransformID)
		{
			// The parameter binds the key value to MessageTransformIDCol, whose
			// "@MessageTransformID" name ties it to the clause.
			Parameter par_MessageTransformID = new Parameter(MessageTransformIDCol, MessageTransformID);

			AddSelectParameter(par_MessageTransformID);
			// The leading space keeps the clause apart from the select text, which ends with the
			// table name.
			SelectWhereText = " WHERE " + par_MessageTransformID.Clause;
			Fill();
		}
	}
}
