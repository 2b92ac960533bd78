using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Represents the IncidentLog Table in the Model (a single <see cref="System.Data.DataTable" />) and contains all of its columns. Instances will have a defined schema based on
	/// property and commands that are unique to the Model's database provider.
	/// </summary>
	public class IncidentLogTable : Table
	{
		/* Private data members: */
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "IncidentLog";
		private static readonly string _identityColumn = "IncidentLogID";
		private static readonly string[] _primaryKeyColumns = new string[] { "IncidentLogID" };
		
		/* Internal database schema data members: */
		internal static readonly Column IncidentLogIDCol = new Column( 
			IncidentLog.C_INCIDENTLOGID, 
			"Int32", 
			"@" + IncidentLog.C_INCIDENTLOGID, 
			false,
			0,
			false
			);
		
		internal static readonly Column EntryCol = new Column( 
			IncidentLog.C_ENTRY, 
			"String", 
			"@" + IncidentLog.C_ENTRY, 
			false,
			100,
			true
			);
		
		internal static readonly Column TypeCodeCol = new Column( 
			IncidentLog.C_TYPECODE, 
			"String", 
			"@" + IncidentLog.C_TYPECODE, 
			true,
			20,
			true
			);
		
		internal static readonly Column IncidentIDCol = new Column( 
			IncidentLog.C_INCIDENTID, 
			"Int32", 
			"@" + IncidentLog.C_INCIDENTID, 
			true,
			0,
			false
			);
		
		internal static readonly Column RowIDCol = new Column( 
			IncidentLog.C_ROWID, 
			"Guid", 
			"@" + IncidentLog.C_ROWID, 
			false,
			0,
			true
			);
		
		internal static readonly Column RowCreatedCol = new Column( 
			IncidentLog.C_ROWCREATED, 
			"DateTime", 
			"@" + IncidentLog.C_ROWCREATED, 
			false,
			0,
			true
			);
		
		internal static readonly Column RowVersionCol = new Column( 
			IncidentLog.C_ROWVERSION, 
			"DateTime", 
			"@" + IncidentLog.C_ROWVERSION, 
			false,
			0,
			true
			);
		
		internal static readonly Column RowStatusCol = new Column( 
			IncidentLog.C_ROWSTATUS, 
			"String", 
			"@" + IncidentLog.C_ROWSTATUS, 
			false,
			1,
			false
			);
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
		
		/* Private SQL data members: */

		private static readonly string _selectCommandText = "SELECT IncidentLogID, Entry, TypeCode, IncidentID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentLog";
		private static readonly string _insertCommandText = "INSERT INTO IncidentLog(Entry, TypeCode, IncidentID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Entry, @TypeCode, @IncidentID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE IncidentLog SET Entry = @Entry, TypeCode = @TypeCode, IncidentID = @IncidentID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentLogID = @IncidentLogID";
		private static readonly string _deleteCommandText = "DELETE FROM IncidentLog WHERE IncidentLogID = @IncidentLogID";
		


		#region Update Methods
		public void AddIncidentLog( int incidentID, string entry, int incidentDeviceID )
		{
			// This overload always logs with the TYPE_ADDLOGENTRY code, and its last argument is
			// not used.
			AddIncidentLog( incidentID, entry, IncidentLog.TYPE_ADDLOGENTRY );
		}

		public IncidentLog AddIncidentLog( int incidentID, string entry, Enum_LogEntryTypes typecode )
		{
			// Converts the enum to its string code through Enumerations.Enum_LogEntryTypesCode
			// before it is stored.
			return AddIncidentLog( incidentID, entry, Enumerations.Enum_LogEntryTypesCode ( typecode ) );
		}

        /// <summary>
        /// Adds a log entry with the given TypeCode to the incident.  TypeCode is generally a two character code describing the action that was performed ("UAA" for a UserAddedAssignment)
		/// </summary>
        public IncidentLog AddIncidentLog(int incidentID, string entry, string typeCode)
        {
            IncidentLog log = AddNewRow();
            log.IncidentID = incidentID;

            // Whitespace-only or null input becomes an empty string. Otherwise the text is trimmed
            // at both ends.
            string le = string.Empty;
            if (string.IsNullOrEmpty(entry) == false && string.IsNullOrEmpty(entry.Trim()) == false)
                le = entry.Trim();
            // Text longer than the Entry column's maximum is cut, not rejected. For example, 130
            // characters after trimming are stored as the first 100.
            if (le.Trim().Length > Columns[IncidentLogTable.ColumnIndex.Entry.ToString()].MaximumLength)
                le = le.Substring(0, Columns[IncidentLogTable.ColumnIndex.Entry.ToString()].MaximumLength);

            log.Entry = le;
            log.TypeCode = typeCode;
            // Update writes the new row to the database at once, so each call costs one insert.
            Update();

            return log;
        }


        /// <summary>
        /// Adds a log entry with the given TypeCode to the incident.  TypeCode is generally a two character code describing the action that was performed ("UAA" for a UserAddedAssignment)
        /// </summary>
        public IncidentLog AddIncidentLog(int incidentID, string entry, string typeCode, DateTime timestamp)
        {
            IncidentLog log = null;

            Parameter IncidentIDParm = new Parameter(IncidentIDCol, incidentID);
            AddSelectParameter(IncidentIDParm);
            Parameter EntryParm = new Parameter(EntryCol, entry);
            AddSelectParameter(EntryParm);
            Parameter TypeCodeParm = new Parameter(TypeCodeCol, typeCode);
            AddSelectParameter(TypeCodeParm);
            Parameter TimestampParm = new Parameter(RowVersionCol, timestamp);
            AddSelectParameter(TimestampParm);
            // This looks for an existing row with the same incident, entry, type code and
            // RowVersion equal to the timestamp. A match is returned instead of inserting, so
            // repeated calls with one timestamp log only once.
            SelectWhereText = string.Format(" Where {0} and {1} and {2} and {3}",IncidentIDParm.Clause, EntryParm.Clause, TypeCodeParm.Clause, TimestampParm.Clause);
            Fill();
            if (base.DataTable.Rows.Count > 0)
            {
                // If several rows match, only the first one loaded is returned.
                log = this.Rows[0];
            }
            else
            {
                log = AddNewRow();
                log.IncidentID = incidentID;
                // An empty or whitespace-only entry is stored as a single space rather than an
                // empty string. Other text is trimmed.
                log.Entry = string.IsNullOrEmpty(entry) ? " " : string.IsNullOrEmpty(entry.Trim()) ? " " : entry.Trim();
                log.TypeCode = typeCode;
                // Both dates are set to the caller's timestamp. Later calls with the same
                // timestamp then find this row again through RowVersion.
                log.RowCreated = timestamp;
                log.RowVersion = timestamp;
                Update();
            }
            return log;
        }
		#endregion // Update methods

		#region Additional Select Methods
		/// <summary>
        /// Selects the logs of the given incidents that have changed since the given date, newest first.
		/// </summary>
        public void FillByIncident(DateTime minDate, params int[] incidentIds)
        {
            // The comparison is strictly greater than, so a row whose RowVersion equals minDate is
            // left out.
            Parameter p = new Parameter(RowVersionCol, minDate, Parameter.Operator.GT);
            AddSelectParameter(p);

            StringBuilder sb = new StringBuilder(" where ");
            // A single id is sent as a bound parameter. With several ids, the values are written
            // inline into an IN list instead.
            if (incidentIds.Length == 1)
            {
                Parameter IncidentIDParm = new Parameter(IncidentIDCol, incidentIds[0]);
                AddSelectParameter(IncidentIDParm);
                sb.Append(IncidentIDParm.Clause);
            }
            else
            {
                sb.Append(IncidentLog.C_INCIDENTID);
                sb.Append(" ");
                DataUtility.ItemsToSQLInString<int>(incidentIds, sb, false);
            }
            sb.Append(" and ");
            sb.Append(p.Clause);
            sb.Append(" order by ");
            sb.Append(RowVersionCol.Name);
            // This overload sorts newest first. The other FillByIncident overloads sort by
            // RowVersion in ascending order.
            sb.Append(" desc");
            SelectWhereText = sb.ToString();

            this.Fill();
        }

		public void FillByIncident ( int IncidentID )
		{
            // Clears parameters left from an earlier select on this instance, so the where text
            // and the parameter set stay in step.
            this.ClearSelectParameters();
            Parameter p = new Parameter(IncidentIDCol, IncidentID);
            AddSelectParameter(p);
			StringBuilder SB = new StringBuilder();
			SB.Append(" where ");
            SB.Append(p.Clause);
			SB.Append(" order by ");
            SB.Append(RowVersionCol.Name);
			SelectWhereText = SB.ToString();
			Fill();
		}
        public void FillByIncident(IEnumerable<int> incidentIds)
        {
            this.ClearSelectParameters();
            string str = DataUtility.ItemsToSQLInString<int>(incidentIds);
            // An empty id list builds no criteria, so nothing is filled and any rows already
            // loaded stay in the table.
            if (!string.IsNullOrEmpty(str))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" where ");
                sb.Append(IncidentIDCol.Name);
                sb.Append(' ');
                sb.Append(str);
                sb.Append(" order by ");
                sb.Append(RowVersionCol.Name);
                this.SelectWhereText = sb.ToString();
                this.Fill();
            }
        }
		
		/// <summary>
		/// Selects all of the logs of the given incidents, ordered by their version.
		/// </summary>
		public void FillByIncident(int[] IncidentIDs)
		{
			string incidentIDCriteria = DataUtility.ArrayToSQLInString<int>( IncidentIDCol.Name, IncidentIDs );
			// As above, an empty array skips the Fill and leaves the current contents as they are.
			if ( !String.IsNullOrEmpty( incidentIDCriteria ) )
			{
				SelectWhereText = String.Format( " WHERE {0} ORDER BY {1}", incidentIDCriteria, ColumnIndex.RowVersion );
				Fill();
			}
		}
		#endregion // Additional Select Methods

		/// <summary>
		/// Returns the <see cref="Column" /> corresponding to the given identifier.
		/// </summary>
		public static Column GetColumn( string name )
		{
			Column c;
			// An unknown name returns null instead of throwing.
			ColumnsDict.TryGetValue( name, out c );
			return c;
		}
   
        /// <summary>
        /// Runs once per type. Every instance shares this one dictionary through Columns, so
        /// changing it affects all tables of this kind.
        /// </summary>
        static IncidentLogTable()
        {
            ColumnsDict[IncidentLog.C_INCIDENTLOGID] = IncidentLogIDCol;
            ColumnsDict[IncidentLog.C_ENTRY] = EntryCol;
            ColumnsDict[IncidentLog.C_TYPECODE] = TypeCodeCol;
            ColumnsDict[IncidentLog.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[IncidentLog.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentLog.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentLog.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentLog.C_ROWSTATUS] = RowStatusCol;
        }


		/// <summary>
		/// Creates an instance of a <see cref="Table" /> to interact with the given <see cref="System.Data.DataTable" />.
		/// </summary>
		public IncidentLogTable ()
			 : base ( _model, _tableName )
		{
			/* Initialize members: */
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			// Shares the static dictionary rather than a copy.
			Columns = ColumnsDict;

			/* Initialize the SELECT, INSERT, UPDATE & DELETE commands: */
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
				
			/* Initialize the schema: */
			_table.Columns.Add ( new DataColumn ( IncidentLog.C_INCIDENTLOGID, typeof( System.Int32 ) ) );
			_table.Columns.Add ( new DataColumn ( IncidentLog.C_ENTRY, typeof( System.String ) ) );
			_table.Columns.Add ( new DataColumn ( IncidentLog.C_TYPECODE, typeof( System.String ) ) );
			_table.Columns.Add ( new DataColumn ( IncidentLog.C_INCIDENTID, typeof( System.Int32 ) ) );
			_table.Columns.Add ( new DataColumn ( IncidentLog.C_ROWID, typeof( System.Guid ) ) );
			// The date columns are marked UTC, so RowCreated and RowVersion values are treated as
			// UTC in the DataTable.
			_table.Columns.Add(new DataColumn(IncidentLog.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IncidentLog.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add ( new DataColumn ( IncidentLog.C_ROWSTATUS, typeof( System.String ) ) );
		}
		
		new public IncidentLog NewRow ()
		{
			DataRow row = this._table.NewRow ();
			return new IncidentLog( this, row );
		}
		
		/// <summary>
		/// Create a new <see cref="IncidentLog" /> and add it to this Table.
		/// </summary>
		new public IncidentLog AddNewRow ()
		{
			IncidentLog row = NewRow ();
			Add ( row );
			return row;
		}

		new public IncidentLog this [ int idx ]
		{
			get
			{
				// A new wrapper is made on every access. Two reads of the same index give distinct
				// objects over the same DataRow.
				DataRow dataRow = this.DataTable.Rows [ idx ];
				IncidentLog row = new IncidentLog( this, dataRow );
				return row;
			}
		}

		/// <summary>
		/// Given the criteria, finds a row that meets all of the given settings making up the primary key.
		/// Returns null if no match or more then one match is found.
		/// </summary>
		public IncidentLog SelectByPk (Int32 IncidentLogID)
		{
			IncidentLog row = null;
			DataRow [] foundRows = null;
			// This searches only rows already loaded into the DataTable and does not query the
			// database. It returns null when there are zero or several matches.
			foundRows = DataTable.Select (
				string.Format ( "IncidentLogID = '{0}'", IncidentLogID ) );

			if (foundRows != null && foundRows.Length == 1) 
				row = new IncidentLog ( this, foundRows [ 0 ] );
			return row;
		}

		/// <summary>
		/// IncidentLogID is left out because the database assigns it as the identity column. The
		/// remaining columns match the placeholders in the INSERT text.
		/// </summary>
		protected override void AddInsertParameters ( DbCommand command, DbConnection conn )
		{
			/* Add the arguments for INSERT: */
			AddParameter ( command, EntryCol );
			AddParameter ( command, TypeCodeCol );
			AddParameter ( command, IncidentIDCol );
			AddParameter ( command, RowIDCol );
			AddParameter ( command, RowCreatedCol );
			AddParameter ( command, RowVersionCol );
			AddParameter ( command, RowStatusCol );
		}

		protected override void AddUpdateParameters ( DbCommand command, DbConnection conn )
		{
			/* Add the arguments for UPDATE: */
			AddParameter ( command, EntryCol );
			AddParameter ( command, TypeCodeCol );
			AddParameter ( command, IncidentIDCol );
			AddParameter ( command, RowIDCol );
			AddParameter ( command, RowCreatedCol );
			AddParameter ( command, RowVersionCol );
			AddParameter ( command, RowStatusCol );
			/* We need to know whch row to update: */
			AddParameter ( command, IncidentLogIDCol );
		}

		protected override void AddDeleteParameters ( DbCommand command, DbConnection conn )
		{
			/* The only argument for the DELETE command: */
			AddParameter ( command, IncidentLogIDCol );
		}

		/// <summary>
		/// A read-only view. Each index access wraps the current DataRow again, and setting an item
		/// throws through NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentLog>
		{
			public TypedReadOnlyTableWrapper ( Table table )
				: base ( table ) { }
			public override IncidentLog this [ int index ]
			{
				get
				{
					return new IncidentLog ( this.Table, Table.DataTable.Rows [ index ] );
				}
				set
				{
					NotSupported ( );
				}
			}
		}

		/// <summary>
		/// List of common Literal/string index names values
		/// </summary>
		public enum ColumnIndex : int
		{
			/// <summary>
			/// These values follow the column order used in the SELECT text and in the schema built
			/// by the constructor. Keep all three in step when adding a column.
			/// </summary>
			IncidentLogID = 0,
			Entry = 1,
			TypeCode = 2,
			IncidentID = 3,
			RowID = 4,
			RowCreated = 5,
			RowVersion = 6,
			RowStatus = 7
		}

		#region Database Strongly Typed Table constraints support:
		/// <summary>
		/// Array of foreign relationships that describes relations that use columns in this table as foreign keys 
		/// and point to primary key columns in other (parent) tables.
		/// </summary>
		public override Relation[] ForeignRelations
		{
			get
			{
				// Each read builds a new Relation array and a new IncidentTable.
				return new Relation[] {
					new Relation( "FR_IncidentLog.IncidentID.Incident", 
								new IncidentTable(), "Incident", Incident.C_INCIDENTID, 
								TableName, IncidentLog.C_INCIDENTID,
								"ToOne", "Foreign" ),
					};
			}
		}

		/// <summary>
		/// Describes the relation to a parent table that uses this table's columns as primary keys and points back to foreign keys in this table.
		/// </summary>
		private Relation _parentRelation = null;
		/// <summary>
		/// Describes the relation to a parent table that uses this table's columns as primary keys and points back to foreign keys in this table.
		/// Returns null if this table does not have a parent table.
		/// </summary>
		public override Relation ParentRelation
		{
			get { return _parentRelation; }
		}

		/// <summary>
		/// Array of relationships that describes the child tables that point to primary key columns in this table primary key values as foreign keys.
		/// </summary>
		private Relation[] _childRelations = new Relation[] {};
		public override Relation[] ChildRelations
		{
			get { return _childRelations; }
		}
		#endregion // Table constraints support

		#region Multi-Row Select Methods
		/// <summary>
		/// Read-only typed list of the rows in this Table.
		/// </summary>
		public IList<IncidentLog> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper ( this );
			}
		}

		/// <summary>
		/// Selects the record with the given primary key into this instance of Table.
		/// </summary>
		public void FillByPk (Int32 IncidentLogID)
		{
			Parameter IncidentLogIDParm = new Parameter(IncidentLogIDCol, IncidentLogID);
			AddSelectParameter ( IncidentLogIDParm );
			SelectWhereText = " WHERE " + IncidentLogIDParm.Clause;
			Fill ( );
		}
		#endregion // Multi-Row Select Methods

		#region LK Select Methods
		public void FillByLk ( Guid RowID )
		{
			ClearSelectParameters ( );
			Parameter RowIDParm = new Parameter(RowIDCol, RowID);
			AddSelectParameter ( RowIDParm );
			SelectWhereText = " WHERE " + RowIDParm.Clause;
			Fill ( );
		}

		// Given a row that contains the table's Lk (Lookup unique identifier) column, 
		// it selects rows by that unique key value.
		public override void FillByLk ( DataRow inRow )
		{
			// A row without a RowID cannot be looked up, so the method returns without filling.
			if ( inRow [ IncidentLog.C_ROWID ] == DBNull.Value )
				return;
			FillByLk ( ( Guid ) inRow [ IncidentLog.C_ROWID ] );
		}

		// Selects a specific row from this Table that matches the given Row's Lookup value and
		// returns it as a reference or returns null if the row is not found.
		// Use this method with a Row from another table that is related and known to contain this value. 
		// This method uses the 'Select' method of the underlying DataTable.
		public override System.Data.DataRow SelectByLk ( DataRow inRow )
		{
			DataRow row = null;
			DataRow [] foundRows = null;
			// Like SelectByPk, this searches only rows already in memory and returns null unless
			// exactly one row matches.
			foundRows = DataTable.Select (
				string.Format ( "RowID = '{0}'", inRow [ IncidentLog.C_ROWID ] ) );

			if (foundRows != null && foundRows.Length == 1) row = foundRows [ 0 ];
			return row;
		}
		#endregion // LK Select Methods
	} // End class
} // End namespace
