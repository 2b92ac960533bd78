/*
 * Maps the TraxNote table of the Incident model onto a DataTable held by the Table base class. A
 * static constructor builds the column descriptors, the column dictionary and the four SQL command
 * texts once. The instance constructor copies them into the base properties and adds matching
 * DataColumns to _table. The fill methods call Clear, register their select parameters and set
 * SelectWhereText before calling Fill, so that Fill sees the new filter. Rows are handed out as
 * TraxNote objects built over the underlying DataRow, and the Add*Parameters overrides supply the
 * parameters for the base class's insert, update and delete commands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Represents the TraxNote database table.
	/// </summary>
	public class TraxNoteTable : Table // Should not be type-safe itself.
	{
		#region Fields/Properties

		private static readonly string _model;
		private static readonly string _tableName;

		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		/// <summary>
		/// Drops earlier rows and parameters, then loads every note whose TraxID equals the given
		/// value. The parameter is built from the TraxIDCol descriptor, and the loaded rows are
		/// read through the indexer or Rows.
		/// </summary>
		public void FillByTraxID(int traxID)
		{
			this.Clear();
			Parameter param1 = new Parameter(TraxIDCol, traxID);
			this.AddSelectParameter(param1);
			this.SelectWhereText = string.Format(" WHERE {0}", param1.Clause);
			this.Fill();
		}

/// <summary>
/// Filters on both TraxID and note type, sending the enum as its name string through ToString. It
/// returns the first loaded row, or null when nothing matched; when several rows match, only index
/// 0 is returned, though all of them stay loaded.
/// </summary>
public TraxNote FillByTraxID(int traxID, Enum_NoteTypeCode noteTypeCode)
		{
			this.Clear();
			Parameter param1 = new Parameter(TraxNote.C_TRAXID, Parameter.DataType.Int32, traxID, "@TraxID");
			this.AddSelectParameter(param1);
			Parameter param2 = new Parameter(TraxNote.C_TYPECODE, Parameter.DataType.String, noteTypeCode.ToString(), "@TypeCode");
			this.AddSelectParameter(param2);
			this.SelectWhereText = string.Format(" WHERE {0} AND {1}", param1.Clause, param2.Clause);
			this.Fill();
			return (this.DataTable.Rows.Count > 0) ? this[0] : null;
		}

		/// <summary>
		/// The TraxID filter is text built by DataUtility.ArrayToSQLInString, not a bound
		/// parameter. When that text is null or empty, Fill is skipped, so the table stays cleared
		/// and empty instead of loading every note of the type.
		/// </summary>
		public void FillByTraxID(int[] TraxID, Enum_NoteTypeCode noteTypeCode)
		{
			this.Clear();
			string param1 = DataUtility.ArrayToSQLInString<int>(TraxNote.C_TRAXID, TraxID);
			if (!string.IsNullOrEmpty(param1))
			{
				Parameter param2 = new Parameter(TraxNote.C_TYPECODE, Parameter.DataType.String, noteTypeCode.ToString(), "@TypeCode");
				this.AddSelectParameter(param2);
				this.SelectWhereText = string.Format(" WHERE {0} AND {1}", param1, param2.Clause);
				this.Fill();
			}
		}

		/// <summary>
		/// Searches only rows already loaded, not the database, through a DataTable.Select filter
		/// expression. It wraps the first match, or returns null when none is found.
		/// </summary>
		public TraxNote SelectByTraxID(int TraxID)
		{
			TraxNote row1 = null;
			DataRow[] rows1 = this.DataTable.Select(string.Format("{0} = '{1}'", TraxNote.C_TRAXID, TraxID));
			if (rows1 != null && rows1.Length > 0)
				row1 = new TraxNote(this, rows1[0]);
			return row1;
		}

		/// <summary>
		/// Runs once before the type is first used, so every instance shares these descriptors and
		/// command texts.
		/// </summary>
		static TraxNoteTable()
		{
			_model = "Incident";
			_tableName = "TraxNote";

			_identityColumn = TraxNote.C_TRAXNOTEID;
			_primaryKeyColumns = new[] {TraxNote.C_TRAXNOTEID};

			TraxNoteIDCol = new Column(TraxNote.C_TRAXNOTEID, "Int32", "@" + TraxNote.C_TRAXNOTEID, false, 0, false);
			NoteCol = new Column(TraxNote.C_NOTE, "String", "@" + TraxNote.C_NOTE, false, 512, false);
			TypeCodeCol = new Column(TraxNote.C_TYPECODE, "String", "@" + TraxNote.C_TYPECODE, false, 20, false);
			TraxIDCol = new Column(TraxNote.C_TRAXID, "Int32", "@" + TraxNote.C_TRAXID, false, 0, false);
			RowIDCol = new Column(TraxNote.C_ROWID, "Guid", "@" + TraxNote.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(TraxNote.C_ROWCREATED, "DateTime", "@" + TraxNote.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(TraxNote.C_ROWVERSION, "DateTime", "@" + TraxNote.C_ROWVERSION, true, 0, false);
			RowStatusCol = new Column(TraxNote.C_ROWSTATUS, "String", "@" + TraxNote.C_ROWSTATUS, false, 1, false);

			// The dictionary must exist before the assignments below fill it; GetColumn looks up
			// names here.
			ColumnsDict = new Dictionary<string, Column>();

			_selectCommandText = "SELECT TraxNoteID, Note, TypeCode, TraxID, RowID, RowCreated, RowVersion, RowStatus FROM TraxNote";
			// TraxNoteID is left out of the INSERT because it is the identity column. The seven
			// parameters here match, one for one, the columns added by AddInsertParameters.
			_insertCommandText = "INSERT INTO TraxNote(Note, TypeCode, TraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Note, @TypeCode, @TraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			// The WHERE clause needs @TraxNoteID, which is why AddUpdateParameters adds
			// TraxNoteIDCol after the SET columns.
			_updateCommandText = "UPDATE TraxNote SET Note = @Note, TypeCode = @TypeCode, TraxID = @TraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxNoteID = @TraxNoteID";
			_deleteCommandText = "DELETE FROM TraxNote WHERE TraxNoteID = @TraxNoteID";

			ColumnsDict[TraxNote.C_TRAXNOTEID] = TraxNoteTable.TraxNoteIDCol;
			ColumnsDict[TraxNote.C_NOTE] = TraxNoteTable.NoteCol;
			ColumnsDict[TraxNote.C_TYPECODE] = TraxNoteTable.TypeCodeCol;
			ColumnsDict[TraxNote.C_TRAXID] = TraxNoteTable.TraxIDCol;
			ColumnsDict[TraxNote.C_ROWID] = TraxNoteTable.RowIDCol;
			ColumnsDict[TraxNote.C_ROWCREATED] = TraxNoteTable.RowCreatedCol;
			ColumnsDict[TraxNote.C_ROWVERSION] = TraxNoteTable.RowVersionCol;
			ColumnsDict[TraxNote.C_ROWSTATUS] = TraxNoteTable.RowStatusCol;
		}

		#endregion // Fields/Properties

		#region Column Operations

		/// <summary>
		/// Enumerates the columns in the table.
		/// </summary>
		public enum ColumnIndex
		{
			/// <summary>
			/// The values follow the order of the SELECT column list and of the DataColumns added
			/// in the constructor; reordering one without the others breaks index-based access.
			/// </summary>
			TraxNoteID = 0,
			Note = 1,
			TypeCode = 2,
			TraxID = 3,
			RowID = 4,
			RowCreated = 5,
			RowVersion = 6,
			RowStatus = 7,
		}

		internal static readonly Column TraxNoteIDCol;
		internal static readonly Column NoteCol;
		internal static readonly Column TypeCodeCol;
		internal static readonly Column TraxIDCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;

		/// <summary> A convenient column dictionary.</summary>
		internal static readonly IDictionary<string, Column> ColumnsDict;

		/// <summary>
		/// Gets the column denoted by the given 'name'. If not found, then null is returned.
		/// </summary>
		/// <param name="name">The name, e.g. myTable.GetColumn("ColX");</param>
		/// <returns>The column if found, otherwise null.</returns>
		public static Column GetColumn(string name)
		{
			Column col;
			// TryGetValue leaves col null for an unknown name, so the method returns null rather
			// than throwing. A null name still throws ArgumentNullException from the dictionary.
			TraxNoteTable.ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		#endregion // Columns Operations

		#region SQL Statements

		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

		#endregion // SQL statements

		#region Constructors

		public TraxNoteTable() : base(TraxNoteTable._model, TraxNoteTable._tableName)
		{
			// Set the SQl statements.
			IdentityColumn = TraxNoteTable._identityColumn;
			PrimaryKeyColumns = TraxNoteTable._primaryKeyColumns;
			Columns = TraxNoteTable.ColumnsDict;
			SelectCommandText = TraxNoteTable._selectCommandText;
			InsertCommandText = TraxNoteTable._insertCommandText;
			UpdateCommandText = TraxNoteTable._updateCommandText;
			DeleteCommandText = TraxNoteTable._deleteCommandText;

			// Columns are added in the same order as the SELECT list. The two DateTime columns use
			// Utc mode, so their values are held as UTC.
			_table.Columns.Add(new DataColumn(TraxNote.C_TRAXNOTEID, typeof(int)));
			_table.Columns.Add(new DataColumn(TraxNote.C_NOTE, typeof(string)));
			_table.Columns.Add(new DataColumn(TraxNote.C_TYPECODE, typeof(string)));
			_table.Columns.Add(new DataColumn(TraxNote.C_TRAXID, typeof(int)));
			_table.Columns.Add(new DataColumn(TraxNote.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(TraxNote.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxNote.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxNote.C_ROWSTATUS, typeof(string)));
		}

		#endregion // Constructors

		#region Table specific methods and indexers

		/// <summary>
		/// The row is created detached: it is not in the table until Add is called, as AddNewRow
		/// does.
		/// </summary>
		public TraxNote NewRow()
		{
			DataRow row = _table.NewRow();

			TraxNote item = new TraxNote(this, row);
			return item;
		}

		public TraxNote AddNewRow()
		{
			TraxNote item = NewRow();
			// Unlike NewRow, the item returned here is already part of the table, so a later save
			// will include it.
			this.Add(item); // Enter into the table collection.

			return item;
		}

		/// <summary>
		/// Gets a TraxNote row by index.
		/// </summary>
		/// <param name="idx">The row index.</param>
		/// <returns>A TraxNote object.</returns>
		public TraxNote this[int idx]
		{
			get
			{
				// An index outside the loaded rows throws from DataRowCollection. Each read builds
				// a new TraxNote, so two reads of one index give distinct objects over the same
				// DataRow.
				DataRow row = DataTable.Rows[idx];
				TraxNote item = new TraxNote(this, row);
				return item;
			}
		}

		public TraxNote SelectByPk(int TraxNoteID)
		{
			TraxNote row = null;

			// Looks only at loaded rows. A row is returned only when exactly one matches, so both
			// no match and duplicate keys give null.
			DataRow[] rows = DataTable.Select(string.Format("TraxNoteID = '{0}'", TraxNoteID));

			if ( rows != null && rows.Length == 1 )
			{
				row = new TraxNote(this, rows[0]);
			}

			return row;
		}

		#endregion // Table specific methods and indexers

		#region Add/Delete Parameters

		/// <summary>
		/// Add the database INSERT command parameters.
		/// No need to add any identity column.
		/// </summary>
		/// <param name="command">The database command.</param>
		/// <param name="conn">The database connection.</param>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, NoteCol);
			AddParameter(command, TypeCodeCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Add the database UPDATE command parameters.
		/// For identity columns, indicate the new values and make sure that the WHERE clause also 
		/// include these identity columns.
		/// </summary>
		/// <param name="command">The database command.</param>
		/// <param name="conn">The database connection.</param>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, NoteCol);
			AddParameter(command, TypeCodeCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key goes last because it feeds the WHERE clause of the UPDATE text rather than
			// the SET list.
			AddParameter(command, TraxNoteIDCol);
		}

		/// <summary>
		/// Add the database DELETE command parameters.
		/// </summary>
		/// <param name="command">The database command.</param>
		/// <param name="conn">The database connection.</param>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			// The DELETE text needs only the key, so this single parameter is enough.
			AddParameter(command, TraxNoteIDCol);
		}


		#endregion // Add/Delete Parameters

		#region Typed views
		/// <summary>
		/// Creates a typed, read-only view of the rows of this table.
		/// </summary>
		/// <returns>A typed view of the rows of this table.</returns>
		public IList<TraxNote> Rows
		{
			// Each read returns a new wrapper over this table. Its rows reflect the current
			// DataTable and cannot be replaced through it.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		/// <summary>
		/// Like the other fill methods this calls Clear first, so earlier select parameters and
		/// rows are dropped.
		/// </summary>
		public void FillByPk(int TraxNoteID)
		{
			this.Clear();
			Parameter param1 = new Parameter(TraxNoteIDCol, TraxNoteID);
			AddSelectParameter(param1);
			// The WHERE text and the parameter must both be set before Fill, or the previous
			// filter state, cleared above, would give an unfiltered load.
			SelectWhereText = " WHERE " + param1.Clause;
			Fill();
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxNote>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}

			public override TraxNote this[int index]
			{
				// Builds a new TraxNote over the wrapped table's DataRow on each read; assignment
				// goes to NotSupported, keeping the view read-only.
				get { return new TraxNote(this.Table, this.Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
		#endregion
	}
}
