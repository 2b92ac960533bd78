/*
 * Maps the SubscribeIncidentTraxMedicalHistory database table onto an in-memory DataTable and
 * wraps each DataRow in a typed row object. The table class builds the column metadata and SQL
 * text once in a static constructor, and every instance reuses them. Fill methods load rows by
 * primary key or by RowID by setting a WHERE clause and select parameters on the base Table before
 * calling Fill. Insert, update and delete parameters are added from the same static Column
 * objects, in the order their placeholders appear in the command text. The row class reads and
 * writes fields by the column-name constants it declares, and the table class uses those same
 * constants for its columns.
 */
#pragma warning disable 1591

namespace Elledor.DataAccess.Model.Incident
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Text;
	using Elledor.DataAccess.Common;
	using System.Collections.Generic;
	
	
	public class SubscribeIncidentTraxMedicalHistoryTable : Table
	{
		/// <summary>
		/// The member order matches the order in which the instance constructor adds DataColumns,
		/// so each value lines up with that column's position in the DataTable.
		/// </summary>
		public enum ColumnIndex
		{
			SubscribeIncidentTraxMedicalHistoryID,
			SubscribeTraxID,
			IncidentTraxMedicalHistoryID,
			SyncDate,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
		}
		
       /// <summary>
       /// These static values are set once by the static constructor and copied into each
       /// instance's base properties by the instance constructor.
       /// </summary>
       private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;

		/// <summary>
		/// Builds the column metadata, the column lookup and the SQL text shared by all instances;
		/// ColumnsDict must be created before the eight assignments that fill it.
		/// </summary>
		static SubscribeIncidentTraxMedicalHistoryTable()
		{
			_model = "Incident";
			_tableName = "SubscribeIncidentTraxMedicalHistory";
			_identityColumn = SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID;
			_primaryKeyColumns = new string[] { SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID };
			// Each Column gets the column name, a type name and an "@"-prefixed parameter name
			// that matches the placeholders in the command texts below.
			SubscribeIncidentTraxMedicalHistoryIDCol = new Column( SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID, "Int32", "@" + SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID, false, 0 );  
			SubscribeTraxIDCol = new Column( SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBETRAXID, "Int32", "@" + SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBETRAXID, false, 0 );  
			IncidentTraxMedicalHistoryIDCol = new Column( SubscribeIncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID, "Int32", "@" + SubscribeIncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID, false, 0 );  
			SyncDateCol = new Column( SubscribeIncidentTraxMedicalHistory.C_SYNCDATE, "DateTime", "@" + SubscribeIncidentTraxMedicalHistory.C_SYNCDATE, false, 0, true  );
			RowIDCol = new Column( SubscribeIncidentTraxMedicalHistory.C_ROWID, "Guid", "@" + SubscribeIncidentTraxMedicalHistory.C_ROWID, false, 0, true  );
			RowCreatedCol = new Column( SubscribeIncidentTraxMedicalHistory.C_ROWCREATED, "DateTime", "@" + SubscribeIncidentTraxMedicalHistory.C_ROWCREATED, false, 0, true  );
			RowVersionCol = new Column( SubscribeIncidentTraxMedicalHistory.C_ROWVERSION, "DateTime", "@" + SubscribeIncidentTraxMedicalHistory.C_ROWVERSION, false, 0, true  );
			// Only RowStatus passes 1 as the fifth argument where the other columns pass 0; the
			// RowStatus setter on the row class reads RowStatusCol.MaximumLength.
			RowStatusCol = new Column( SubscribeIncidentTraxMedicalHistory.C_ROWSTATUS, "String", "@" + SubscribeIncidentTraxMedicalHistory.C_ROWSTATUS, false, 1 );  
			ColumnsDict = new Dictionary<string,Column>();
			// Selects all eight columns with no WHERE clause; FillByPk and FillByLk supply the
			// filter through SelectWhereText.
			_selectCommandText = "SELECT SubscribeIncidentTraxMedicalHistoryID, SubscribeTraxID, IncidentTraxMedicalHistoryID, SyncDate, RowID, RowCreated, RowVersion, RowStatus FROM SubscribeIncidentTraxMedicalHistory";
			// Leaves out SubscribeIncidentTraxMedicalHistoryID, the identity column, so inserts
			// list only the seven other columns.
			_insertCommandText = "INSERT INTO SubscribeIncidentTraxMedicalHistory(SubscribeTraxID, IncidentTraxMedicalHistoryID, SyncDate, RowID, RowCreated, RowVersion, RowStatus) VALUES (@SubscribeTraxID, @IncidentTraxMedicalHistoryID, @SyncDate, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			// Sets every non-identity column and matches the row on the identity column, which
			// AddUpdateParameters therefore adds last.
			_updateCommandText = "UPDATE SubscribeIncidentTraxMedicalHistory SET SubscribeTraxID = @SubscribeTraxID, IncidentTraxMedicalHistoryID = @IncidentTraxMedicalHistoryID, SyncDate = @SyncDate, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE SubscribeIncidentTraxMedicalHistoryID = @SubscribeIncidentTraxMedicalHistoryID";
			_deleteCommandText = "DELETE FROM SubscribeIncidentTraxMedicalHistory WHERE SubscribeIncidentTraxMedicalHistoryID = @SubscribeIncidentTraxMedicalHistoryID";
			ColumnsDict[SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID] = SubscribeIncidentTraxMedicalHistoryIDCol;
			ColumnsDict[SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBETRAXID] = SubscribeTraxIDCol;
			ColumnsDict[SubscribeIncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID] = IncidentTraxMedicalHistoryIDCol;
			ColumnsDict[SubscribeIncidentTraxMedicalHistory.C_SYNCDATE] = SyncDateCol;
			ColumnsDict[SubscribeIncidentTraxMedicalHistory.C_ROWID] = RowIDCol;
			ColumnsDict[SubscribeIncidentTraxMedicalHistory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[SubscribeIncidentTraxMedicalHistory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[SubscribeIncidentTraxMedicalHistory.C_ROWSTATUS] = RowStatusCol;
		}
		
		internal static readonly Column SubscribeIncidentTraxMedicalHistoryIDCol;
		
		internal static readonly Column SubscribeTraxIDCol;
		
		internal static readonly Column IncidentTraxMedicalHistoryIDCol;
		
		internal static readonly Column SyncDateCol;
		
		internal static readonly Column RowIDCol;
		
		internal static readonly Column RowCreatedCol;
		
		internal static readonly Column RowVersionCol;
		
		internal static readonly Column RowStatusCol;
		
		/// <summary>
		/// Keyed by column-name constant; the instance constructor assigns this same static
		/// dictionary to Columns, so a change here affects every table instance.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict;
		
		/// <summary>
		/// Returns null for an unknown name, because TryGetValue leaves the out value at its
		/// default; a null name makes the dictionary throw ArgumentNullException.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

       /// <summary>
       /// Copies the shared static metadata into the base Table and then defines the DataTable
       /// schema, using the same column names and types as the Column objects.
       /// </summary>
       public SubscribeIncidentTraxMedicalHistoryTable()
					:base( _model, _tableName )
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			_table.Columns.Add( new DataColumn( SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID, typeof( System.Int32 ) ) );
			_table.Columns.Add( new DataColumn( SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBETRAXID, typeof( System.Int32 ) ) );
			_table.Columns.Add( new DataColumn( SubscribeIncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID, typeof( System.Int32 ) ) );
			// The DateTime columns use DataSetDateTime.Utc, so values held in the DataTable are
			// treated as UTC.
			_table.Columns.Add( new DataColumn( SubscribeIncidentTraxMedicalHistory.C_SYNCDATE, typeof( System.DateTime ) ) { DateTimeMode = DataSetDateTime.Utc } );
			_table.Columns.Add( new DataColumn( SubscribeIncidentTraxMedicalHistory.C_ROWID, typeof( System.Guid ) ) );
			_table.Columns.Add( new DataColumn( SubscribeIncidentTraxMedicalHistory.C_ROWCREATED, typeof( System.DateTime ) ) { DateTimeMode = DataSetDateTime.Utc } );
			_table.Columns.Add( new DataColumn( SubscribeIncidentTraxMedicalHistory.C_ROWVERSION, typeof( System.DateTime ) ) { DateTimeMode = DataSetDateTime.Utc } );
			_table.Columns.Add( new DataColumn( SubscribeIncidentTraxMedicalHistory.C_ROWSTATUS, typeof( System.String ) ) );
		}
		
               /// <summary>
               /// DataTable.NewRow creates a row that has the table's schema but is not yet in its
               /// Rows collection; use AddNewRow to also pass it to Add.
               /// </summary>
               public SubscribeIncidentTraxMedicalHistory NewRow()
		{
			DataRow row = _table.NewRow();
			return new SubscribeIncidentTraxMedicalHistory(this, row);
		}
		
        public SubscribeIncidentTraxMedicalHistory AddNewRow()
		{
			SubscribeIncidentTraxMedicalHistory newRow = NewRow();
			Add( newRow );
			return newRow;
		}
		
		/// <summary>
		/// Each access wraps the DataRow at idx in a new typed object; an index outside the loaded
		/// rows throws from the DataRowCollection.
		/// </summary>
		public SubscribeIncidentTraxMedicalHistory this[int idx]
		{
			get
			{
				DataRow row = DataTable.Rows[idx];
				SubscribeIncidentTraxMedicalHistory typed = new SubscribeIncidentTraxMedicalHistory( this, row );
				return typed;
			}
		}
		
			
		/// <summary>
		/// Searches only rows already held in DataTable and does not query the database; it returns
		/// null when no row matches and also when more than one does.
		/// </summary>
		public SubscribeIncidentTraxMedicalHistory SelectByPk(int SubscribeIncidentTraxMedicalHistoryID)
		{
			SubscribeIncidentTraxMedicalHistory sIncidentTraxMedicalHistory = null;
			// For example, ID 42 gives the filter "SubscribeIncidentTraxMedicalHistoryID = '42'".
			DataRow[] rows = DataTable.Select( string.Format( "SubscribeIncidentTraxMedicalHistoryID = '{0}'", SubscribeIncidentTraxMedicalHistoryID ) );
			if( rows != null && rows.Length == 1 )
			{
				sIncidentTraxMedicalHistory = new SubscribeIncidentTraxMedicalHistory( this, rows[0] );
			}
			return sIncidentTraxMedicalHistory;
		}
				
		/// <summary>
		/// Adds the seven insert parameters in the same order as the placeholders in the insert
		/// text, without the identity column.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, SubscribeTraxIDCol);
			AddParameter(command, IncidentTraxMedicalHistoryIDCol);
			AddParameter(command, SyncDateCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}
		
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, SubscribeTraxIDCol);
			AddParameter(command, IncidentTraxMedicalHistoryIDCol);
			AddParameter(command, SyncDateCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The identity parameter comes after the SET values, matching its place in the WHERE
			// clause of the update text.
			AddParameter(command, SubscribeIncidentTraxMedicalHistoryIDCol);
		}
		
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, SubscribeIncidentTraxMedicalHistoryIDCol);
		}
		
		/// <summary>
		/// Returns a new read-only wrapper on each access; its items are typed views over the live
		/// DataTable rows.
		/// </summary>
		public IList<SubscribeIncidentTraxMedicalHistory> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}
		
        /// <summary>
        /// Creates a new typed row for each indexed read and rejects writes by calling
        /// NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<SubscribeIncidentTraxMedicalHistory>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}
			
			public override SubscribeIncidentTraxMedicalHistory this[int index]
			{
				get
				{
					return new SubscribeIncidentTraxMedicalHistory(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}		

		/// <summary>
		/// Clears earlier select parameters first, so the new key filter replaces any earlier
		/// filter instead of adding to it, then loads matching rows through Fill.
		/// </summary>
		public void FillByPk( int SubscribeIncidentTraxMedicalHistoryID )
		{
			ClearSelectParameters();
			Parameter parameter = new Parameter( SubscribeIncidentTraxMedicalHistoryIDCol, SubscribeIncidentTraxMedicalHistoryID );
			AddSelectParameter( parameter );
			SelectWhereText = " WHERE " + parameter.Clause;			
			Fill();
		}
		
		/// <summary>
		/// Builds a new array, and new SubscribeTraxTable and IncidentTraxMedicalHistoryTable
		/// instances, on each access; the first relation is named
		/// "FR_SubscribeIncidentTraxMedicalHistory.SubscribeTraxID.SubscribeTrax".
		/// </summary>
		public override Relation[] ForeignRelations
		{
			get
			{
				Relation[] relations = new Relation[]
				{
					new Relation( 
					"FR_" + "SubscribeIncidentTraxMedicalHistory" + "." 
					+ SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBETRAXID + "." + "SubscribeTrax", 
					new SubscribeTraxTable(), "SubscribeTrax", 
					SubscribeTrax.C_SUBSCRIBETRAXID,
					this.TableName, 
					SubscribeIncidentTraxMedicalHistory.C_SUBSCRIBETRAXID, "ToOne", "Foreign"
					),
					new Relation( 
					"FR_" + "SubscribeIncidentTraxMedicalHistory" + "." 
					+ SubscribeIncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID + "." + "IncidentTraxMedicalHistory", 
					new IncidentTraxMedicalHistoryTable(), "IncidentTraxMedicalHistory", 
					IncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID,
					this.TableName, 
					SubscribeIncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID, "ToOne", "Foreign"
					),
				};
				return relations;
			}
		}
		
		/// <summary>
		/// This table declares no parent relation, so the getter returns null.
		/// </summary>
		public override Relation ParentRelation
		{
			get { return null; }
		}
		
		/// <summary>
		/// Returns an empty array rather than null, so callers can loop over it without a null
		/// check.
		/// </summary>
		public override Relation[] ChildRelations
		{
			get 
			{ 
				Relation[] relations = new Relation[]
				{
				};
				return relations;
			}
		}				
		
		/// <summary>
		/// Loads rows whose RowID equals the given Guid, using the same clear, add and fill
		/// sequence as FillByPk.
		/// </summary>
		public void FillByLk( System.Guid RowID )
		{
			ClearSelectParameters();
			Parameter parameter = new Parameter( RowIDCol, RowID );
			AddSelectParameter( parameter );
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
		}
		
		/// <summary>
		/// Does nothing when the incoming row has no RowID; otherwise it casts the value to Guid
		/// and delegates to the Guid overload.
		/// </summary>
		public override void FillByLk( DataRow inRow )
		{
			if ( inRow[ SubscribeIncidentTraxMedicalHistory.C_ROWID ] == DBNull.Value )
			{
				return;
			}
			FillByLk( (System.Guid)inRow[ SubscribeIncidentTraxMedicalHistory.C_ROWID ] );
		}

		/// <summary>
		/// Finds the loaded row with the same RowID as inRow, and returns null unless exactly one
		/// row matches.
		/// </summary>
		public override DataRow SelectByLk( DataRow inRow )
		{
			DataRow row = null;
			DataRow[] rows = DataTable.Select( string.Format( "RowID = '{0}'", inRow[ SubscribeIncidentTraxMedicalHistory.C_ROWID ] ) );
			if( rows != null && rows.Length == 1 )
			{
				row = rows[0];
			}
			return row;						
		}
		
	}
	
	/// <summary>
	/// Typed view over one DataRow; every property reads and writes through the base GetField and
	/// SetField using the column-name constants.
	/// </summary>
	public class SubscribeIncidentTraxMedicalHistory : Row
	{		
		/// <summary>
		/// The same constants name the DataTable columns, the Column objects and the ColumnsDict
		/// keys, so renaming one changes all three.
		/// </summary>
		public static readonly string C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID = "SubscribeIncidentTraxMedicalHistoryID";		
		public static readonly string C_SUBSCRIBETRAXID = "SubscribeTraxID";		
		public static readonly string C_INCIDENTTRAXMEDICALHISTORYID = "IncidentTraxMedicalHistoryID";		
		public static readonly string C_SYNCDATE = "SyncDate";		
		public static readonly string C_ROWID = "RowID";		
		public static readonly string C_ROWCREATED = "RowCreated";		
		public static readonly string C_ROWVERSION = "RowVersion";		
		public static readonly string C_ROWSTATUS = "RowStatus";		

		public SubscribeIncidentTraxMedicalHistory( Table table, DataRow row )
			: base( table, row )
		{
		}
		
		public int SubscribeIncidentTraxMedicalHistoryID
		{
			// The getter and setter pass the same int.MinValue to GetField and SetField; keep the
			// two in step if that value changes.
			get { return GetField<int>( C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID, int.MinValue); }
			set { SetField<int>( C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID, value, int.MinValue ); }
		}
		
		public int SubscribeTraxID
		{
			get { return GetField<int>( C_SUBSCRIBETRAXID, int.MinValue); }
			set { SetField<int>( C_SUBSCRIBETRAXID, value, int.MinValue ); }
		}
		
		public int IncidentTraxMedicalHistoryID
		{
			get { return GetField<int>( C_INCIDENTTRAXMEDICALHISTORYID, int.MinValue); }
			set { SetField<int>( C_INCIDENTTRAXMEDICALHISTORYID, value, int.MinValue ); }
		}
		
		public System.DateTime SyncDate
		{
			get { return GetField<System.DateTime>( C_SYNCDATE, System.DateTime.MinValue); }
			set { SetField<System.DateTime>( C_SYNCDATE, value, System.DateTime.MinValue ); }
		}
		
		public override Guid RowID
		{
			get { return GetField<Guid>( C_ROWID, Guid.Empty); }
			// Unlike the other setters, this one passes no third argument to SetField.
			set { SetField<Guid>( C_ROWID, value ); }
		}
		
		public override DateTime RowCreated
		{
			get { return GetField<DateTime>( C_ROWCREATED, DateTime.MinValue); }
			set { SetField<DateTime>( C_ROWCREATED, value, DateTime.MinValue ); }
		}
		
		public override DateTime RowVersion
		{
			get { return GetField<DateTime>( C_ROWVERSION, DateTime.MinValue); }
			set { SetField<DateTime>( C_ROWVERSION, value, DateTime.MinValue ); }
		}
		
		public override string RowStatus
		{
			get { return GetField<string>( C_ROWSTATUS, string.Empty); }
			// Passes the RowStatus column's MaximumLength to SetField, in place of the default
			// value the other setters pass.
			set { SetField( C_ROWSTATUS, value, SubscribeIncidentTraxMedicalHistoryTable.RowStatusCol.MaximumLength ); }
		}		

		/// <summary>
		/// Reads each field through its property, so an unset field prints whatever its getter
		/// returns, such as int.MinValue or an empty string.
		/// </summary>
		public override string ToString()
		{
			StringBuilder printValue = new StringBuilder();
			printValue.Append( "SubscribeIncidentTraxMedicalHistory Row" );
			printValue.Append( " | " + C_SUBSCRIBEINCIDENTTRAXMEDICALHISTORYID + "=" );
			printValue.Append( SubscribeIncidentTraxMedicalHistoryID );
			printValue.Append( " | " + C_SUBSCRIBETRAXID + "=" );
			printValue.Append( SubscribeTraxID );
			printValue.Append( " | " + C_INCIDENTTRAXMEDICALHISTORYID + "=" );
			printValue.Append( IncidentTraxMedicalHistoryID );
			printValue.Append( " | " + C_SYNCDATE + "=" );
			printValue.Append( SyncDate );
			printValue.Append( " | " + C_ROWID + "=" );
			printValue.Append( RowID );
			printValue.Append( " | " + C_ROWCREATED + "=" );
			printValue.Append( RowCreated );
			printValue.Append( " | " + C_ROWVERSION + "=" );
			printValue.Append( RowVersion );
			printValue.Append( " | " + C_ROWSTATUS + "=" );
			printValue.Append( RowStatus );
			return printValue.ToString();
		}
	}
}

#pragma warning restore 1591
