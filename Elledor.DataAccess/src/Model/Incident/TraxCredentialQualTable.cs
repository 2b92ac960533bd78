using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Represents the typed table TraxCredentialQual.
	/// </summary>
	public class TraxCredentialQualTable : Table
	{
		/// <summary>
		/// Model name passed to the base Table constructor together with the table name. Both are
		/// set once in the static constructor.
		/// </summary>
		private static readonly string _model;
	
		/// <summary>
		/// Static metadata is built once per type and shared by every instance. The instance
		/// constructor only assigns it.
		/// </summary>
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		internal static readonly Column TraxCredentialQualIDCol;
		internal static readonly Column TraxCredentialIDCol;
		internal static readonly Column QualificationDefinitionIDCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;

		internal static readonly IDictionary<string, Column> ColumnsDict;
	
		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

		/// <summary>
		/// Fills the typed table TraxCredentialQual in buffer by given TraxCredentialID
		/// </summary>
		public void FillByTraxCredentialID(Int32 traxCredentialID)
		{
			// Clear runs first, so any rows buffered by an earlier fill are dropped before the new
			// query.
			Clear();
  			var p = new Parameter(TraxCredentialQual.C_TRAXCREDENTIALID, Parameter.DataType.Int32, traxCredentialID, "@TraxCredentialQualID");
  			AddSelectParameter(p);
  			// The WHERE text is rebuilt on every call, so a filter from a previous Fill does not
  			// carry over.
  			SelectWhereText = " WHERE " + p.Clause;
  			Fill();
		}
		
		/// <summary>
		/// Loads every qualification row whose TraxCredentialID is in the array. A null array
		/// throws when Length is read.
		/// </summary>
		public void FillByTraxCredentialID(Int32[] traxCredentialIDs)
		{
			Clear();
			// With an empty array, or when no IN clause is produced, no query runs and the buffer
			// stays empty after Clear.
			if (traxCredentialIDs.Length > 0)
			{
				var clause = DataUtility.ArrayToSQLInString(TraxCredentialQual.C_TRAXCREDENTIALID, traxCredentialIDs);
				if (!String.IsNullOrEmpty(clause))
				{
					// The clause comes from DataUtility.ArrayToSQLInString and is placed in the
					// select text, not bound as a parameter.
					SelectWhereText = String.Format(" WHERE {0}", clause);
					Fill();
				}
			}
		}
		
		/// <summary>
		/// Same pattern as the single-ID credential fill, but the parameter is built from the
		/// column metadata in QualificationDefinitionIDCol.
		/// </summary>
		public void FillByQualificationDefinitionID(Int32 qualificationDefinitionID)
		{
			Clear();
  			var p = new Parameter(QualificationDefinitionIDCol, qualificationDefinitionID);
  			AddSelectParameter(p);
  			SelectWhereText = " WHERE " + p.Clause;
  			Fill();
		}
		

		/// <summary>
		/// Empties the buffer, fills in one row with the given credential and qualification
		/// definition IDs, and saves it through Update. The returned row is the one that was saved.
		/// </summary>
		public TraxCredentialQual AddTraxCredentialQual(int traxCredentialID, int qualDefinitionID)
		{
			// This clears only the in-memory DataTable; nothing is deleted in the database.
			DataTable.Clear();
			TraxCredentialQual row;
			if (Rows.Count > 0)
				row = this[0];
			else
				row = AddNewRow();
			row.TraxCredentialID = traxCredentialID;
			row.QualificationDefinitionID = qualDefinitionID;
			// The insert or update is chosen by the base Table from the row state. The table has
			// only this row at that point.
			Update();
			return row;
		}
		
		/// <summary>
		/// Searches only rows already in the buffer; it does not query the database. It returns
		/// null when there is no match and also when more than one buffered row matches the pair.
		/// </summary>
		public TraxCredentialQual SelectByCredentialQualification(int traxCredentialID, int qualificationDefinitionID)
		{
			TraxCredentialQual row = null;
			// Both IDs are integers, so they are formatted straight into the DataTable filter
			// expression without quotes.
			var rows = this.DataTable.Select(
				String.Format("{0} = {1} AND {2} = {3}",
					TraxCredentialQual.C_TRAXCREDENTIALID, traxCredentialID,
					TraxCredentialQual.C_QUALIFICATIONDEFINITIONID, qualificationDefinitionID));
			if (rows != null && rows.Length == 1)
				row = new TraxCredentialQual(this, rows[0]);
			return row;
		}



		#region TraxCredentialQualTable Static Constructor
		/// <summary>
		/// Column metadata, command texts and the name lookup are set up here once, before the
		/// first use of the type.
		/// </summary>
		static TraxCredentialQualTable()
		{
			_model = "Incident";
			_tableName = "TraxCredentialQual";
			// TraxCredentialQualID is the identity column, so it is left out of the INSERT column
			// list and appears in UPDATE and DELETE only in the WHERE clause.
			_identityColumn = TraxCredentialQual.C_TRAXCREDENTIALQUALID;
			_primaryKeyColumns = new string[] { TraxCredentialQual.C_TRAXCREDENTIALQUALID };
			
			TraxCredentialQualIDCol = new Column(TraxCredentialQual.C_TRAXCREDENTIALQUALID, "Int32", "@" + TraxCredentialQual.C_TRAXCREDENTIALQUALID, false, 0, false);
			TraxCredentialIDCol = new Column(TraxCredentialQual.C_TRAXCREDENTIALID, "Int32", "@" + TraxCredentialQual.C_TRAXCREDENTIALID, false, 0, false);
			QualificationDefinitionIDCol = new Column(TraxCredentialQual.C_QUALIFICATIONDEFINITIONID, "Int32", "@" + TraxCredentialQual.C_QUALIFICATIONDEFINITIONID, false, 0, false);
			// The fourth argument marks the column as nullable; only RowID, RowCreated and
			// RowVersion are nullable in this table, matching the ColumnId docs.
			RowIDCol = new Column(TraxCredentialQual.C_ROWID, "Guid", "@" + TraxCredentialQual.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(TraxCredentialQual.C_ROWCREATED, "DateTime", "@" + TraxCredentialQual.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(TraxCredentialQual.C_ROWVERSION, "DateTime", "@" + TraxCredentialQual.C_ROWVERSION, true, 0, false);
			// RowStatus is non-nullable with a maximum length of 1, so it holds a single
			// character.
			RowStatusCol = new Column(TraxCredentialQual.C_ROWSTATUS, "String", "@" + TraxCredentialQual.C_ROWSTATUS, false, 1, false);

			ColumnsDict = new Dictionary<string, Column>();
			// The select list order matches the DataColumn order added in the instance constructor
			// and the ColumnId values 0 to 6.
			_selectCommandText = @"SELECT TraxCredentialQualID, TraxCredentialID, QualificationDefinitionID, RowID, RowCreated, RowVersion, RowStatus FROM TraxCredentialQual";
			_insertCommandText = @"INSERT INTO TraxCredentialQual(TraxCredentialID, QualificationDefinitionID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxCredentialID, @QualificationDefinitionID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			_updateCommandText = @"UPDATE TraxCredentialQual SET TraxCredentialID = @TraxCredentialID, QualificationDefinitionID = @QualificationDefinitionID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxCredentialQualID = @TraxCredentialQualID";
			_deleteCommandText = @"DELETE FROM TraxCredentialQual WHERE TraxCredentialQualID = @TraxCredentialQualID";
			
			ColumnsDict[TraxCredentialQual.C_TRAXCREDENTIALQUALID] =
				TraxCredentialQualIDCol;
			ColumnsDict[TraxCredentialQual.C_TRAXCREDENTIALID] =
				TraxCredentialIDCol;
			ColumnsDict[TraxCredentialQual.C_QUALIFICATIONDEFINITIONID] =
				QualificationDefinitionIDCol;
			ColumnsDict[TraxCredentialQual.C_ROWID] =
				RowIDCol;
			ColumnsDict[TraxCredentialQual.C_ROWCREATED] =
				RowCreatedCol;
			ColumnsDict[TraxCredentialQual.C_ROWVERSION] =
				RowVersionCol;
			ColumnsDict[TraxCredentialQual.C_ROWSTATUS] =
				RowStatusCol;
		}
		
		public static Column GetColumn(string name)
		{
			Column column;
			// TryGetValue leaves column null for an unknown name, so callers get null rather than
			// an exception.
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}
		#endregion
		
		#region Column Enum
		/// <summary>
		/// This enum can be used as an alternative to the name property of columns. 
		/// It can help avoiding spelling mistakes in the name, 
		/// especially if you are using an Intellisense enabled text editor like Visual Studio.
		/// </summary>
		public enum ColumnId
		{
			/// <summary>
			/// Identifier for the TraxCredentialQualID column of Int32 type. Allows null values: false.
			/// </summary>
			TraxCredentialQualID = 0,
			/// <summary>
			/// Identifier for the TraxCredentialID column of Int32 type. Allows null values: false.
			/// </summary>
			TraxCredentialID = 1,
			/// <summary>
			/// Identifier for the QualificationDefinitionID column of Int32 type. Allows null values: false.
			/// </summary>
			QualificationDefinitionID = 2,
			/// <summary>
			/// Identifier for the RowID column of Guid type. Allows null values: true.
			/// </summary>
			RowID = 3,
			/// <summary>
			/// Identifier for the RowCreated column of DateTime type. Allows null values: true.
			/// </summary>
			RowCreated = 4,
			/// <summary>
			/// Identifier for the RowVersion column of DateTime type. Allows null values: true.
			/// </summary>
			RowVersion = 5,
			/// <summary>
			/// Identifier for the RowStatus column of String type. Allows null values: false. Maximum length: 1.
			/// </summary>
			RowStatus = 6,
		}
		#endregion

		#region TraxCredentialQualTable Constructor
		public TraxCredentialQualTable() : base(_model, _tableName)
		{
			// These assignments hand the shared static metadata to the base Table; every instance
			// shares the same dictionary.
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			
			_table.Columns.Add(new DataColumn(TraxCredentialQual.C_TRAXCREDENTIALQUALID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxCredentialQual.C_TRAXCREDENTIALID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxCredentialQual.C_QUALIFICATIONDEFINITIONID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxCredentialQual.C_ROWID, typeof(Guid)));
			// RowCreated and RowVersion are stored in UTC mode, so local DateTime values are
			// converted when they are assigned.
			_table.Columns.Add(new DataColumn(TraxCredentialQual.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxCredentialQual.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxCredentialQual.C_ROWSTATUS, typeof(String)));
		}
		#endregion
		
		#region NewRow, AddNewRow
		/// <summary>
		/// Creates and returns a new blank row. The row hasn't been added to the table yet. Use this method if you need to customize the row before adding it.
		/// </summary>
		public TraxCredentialQual NewRow()
		{
			// The row is detached until Add is called; AddNewRow does both steps.
			var row = _table.NewRow();
			return new TraxCredentialQual(this, row);
		}

		/// <summary>
		/// Creates and returns a new blank row which has already been added to the table.
		/// </summary>
		public TraxCredentialQual AddNewRow()
		{
			var row = NewRow();
			Add(row);
			return row;
		}
		#endregion
		
		#region this[int idx]
		/// <summary>
		/// Each access wraps the DataRow in a new TraxCredentialQual object, so two reads of the
		/// same index are different wrapper objects over one row.
		/// </summary>
		public TraxCredentialQual this[int idx]
		{
			get
			{
				var row = DataTable.Rows[idx];
				var typed = new TraxCredentialQual(this, row);
				return typed;
			}
		}
		
		/// <summary>
		/// Allows to find an item in the table using the primary key.
		/// </summary>
		public TraxCredentialQual SelectByPk(Int32 TraxCredentialQualID)
		{
			TraxCredentialQual row = null;
			// The key is quoted in the filter, and the DataTable converts it back to Int32 for the
			// comparison. The method returns null unless exactly one buffered row matches.
			var rows = DataTable.Select(String.Format("TraxCredentialQualID = '{0}'", TraxCredentialQualID));
			if (rows != null && rows.Length == 1)
				row = new TraxCredentialQual(this, rows[0]);
			return row;
		}
		#endregion
		
		#region AddParameters
		
		#region AddInsertParameters
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// The identity column is left out, matching the INSERT column list. The database
			// assigns it.
			AddParameter(command, TraxCredentialIDCol);
			AddParameter(command, QualificationDefinitionIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}
		#endregion

		#region AddUpdateParameters
		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, TraxCredentialIDCol);
			AddParameter(command, QualificationDefinitionIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key is added last, matching @TraxCredentialQualID at the end of the UPDATE text.
			// Keep this order aligned with the command text for providers that bind parameters by
			// position.
			AddParameter(command, TraxCredentialQualIDCol);
		}
		#endregion

		#region AddDeleteParameters
		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, TraxCredentialQualIDCol);
		}
		#endregion

		#endregion
		
		#region Rows

		/// <summary>
		/// Rows provides a convenient, typed way to read the contents of the table as they are contained in the buffer.
		/// </summary>
		public IList<TraxCredentialQual> Rows
		{
			// A new read-only wrapper is made on each access; writing through its indexer is not
			// supported.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxCredentialQual>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }

			public override TraxCredentialQual this[int index]
			{
				get
				{
					return new TraxCredentialQual(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}
		#endregion	

		#region FillByPk, FillBy functions

		/// <summary>
		/// Unlike the other fills, this does not call Clear first, so previously buffered rows stay
		/// in the buffer.
		/// </summary>
		public void FillByPk(Int32 TraxCredentialQualID)
		{
  			var p = new Parameter(TraxCredentialQualIDCol, TraxCredentialQualID);
  			AddSelectParameter(p);
  			SelectWhereText = " WHERE " + p.Clause;
  			Fill();
		}
		
		#endregion

	}
}
