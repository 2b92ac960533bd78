using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.PIV
{
	/// <summary>
	/// Represents a typed in-memory cache of data from one or more joined IvStateMapping tables, and can update the data source.
	/// </summary>
	public class IvStateMappingTable : Table
	{
		// --------------------------------------------------
		// Static definitions
		// --------------------------------------------------
		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;

		// Columns
		internal static readonly Column IvStateMappingIDCol = new Column(IvStateMapping.C_IVSTATEMAPPINGID, "Int32", "@" + IvStateMapping.C_IVSTATEMAPPINGID, false, 0, false);
		internal static readonly Column IvIssuerIDCol = new Column(IvStateMapping.C_IVISSUERID, "Int32", "@" + IvStateMapping.C_IVISSUERID, false, 0, false);
		internal static readonly Column ResourceStatusCol = new Column(IvStateMapping.C_RESOURCESTATUS, "String", "@" + IvStateMapping.C_RESOURCESTATUS, false, 50, false);
		internal static readonly Column CredentialStateCol = new Column(IvStateMapping.C_CREDENTIALSTATE, "String", "@" + IvStateMapping.C_CREDENTIALSTATE, false, 50, false);
		internal static readonly Column RowIDCol = new Column(IvStateMapping.C_ROWID, "Guid", "@" + IvStateMapping.C_ROWID, true, 0, false);
		internal static readonly Column RowCreatedCol = new Column(IvStateMapping.C_ROWCREATED, "DateTime", "@" + IvStateMapping.C_ROWCREATED, true, 0, false);
		internal static readonly Column RowVersionCol = new Column(IvStateMapping.C_ROWVERSION, "DateTime", "@" + IvStateMapping.C_ROWVERSION, true, 0, false);
		internal static readonly Column RowStatusCol = new Column(IvStateMapping.C_ROWSTATUS, "String", "@" + IvStateMapping.C_ROWSTATUS, false, 1, false);
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		// Column indexes
		public enum ColumnIndex : int
		{
			IvStateMappingID,
			IvIssuerID,
			ResourceStatus,
			CredentialState,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		// SQL statements
		private static readonly string _selectCommandText = "SELECT IvStateMappingID, IvIssuerID, ResourceStatus, CredentialState, RowID, RowCreated, RowVersion, RowStatus FROM IvStateMapping";
		private static readonly string _insertCommandText = "INSERT INTO IvStateMapping(IvIssuerID, ResourceStatus, CredentialState, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IvIssuerID, @ResourceStatus, @CredentialState, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE IvStateMapping SET IvIssuerID = @IvIssuerID, ResourceStatus = @ResourceStatus, CredentialState = @CredentialState, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IvStateMappingID = @IvStateMappingID";
		private static readonly string _deleteCommandText = "DELETE FROM IvStateMapping WHERE IvStateMappingID = @IvStateMappingID";


        /// <summary>
        /// Each read builds a new list, so callers can change the result without touching later
        /// reads. The values are the credential states that MapDefaults groups status codes under.
        /// </summary>
        public List<string> CredentialStates { get { return new List<string> { "Valid", "Revoked", "Suspended" }; } }

        /// <summary>
        /// Maps two-letter personnel status codes to display names. A new dictionary is built on
        /// every read, so edits by a caller are not seen by the next read.
        /// </summary>
        public Dictionary<string, string> CredentialStatus
        {
            get { return new Dictionary<string, string>
                    { 
                       { "AC","Active" },
                       { "FT","Full Time" },
                       { "IN","Inactive" },
                       { "LO","Laid Off" },
                       { "LV","Leave" },
                       { "LM","Life Member" },
                       { "ML","Medical Leave" },
                       { "OT","Other" },
                       { "PT","Part Time" },
                       { "RE","Retired" },
                       { "TP","Temp" },
                       { "TM","Terminated" },
                       { "UK","Unknown" },
                       { "VO","Voluntary" }};
            }
        }


        /// <summary>
        /// These are the default groupings that MapByIssuer saves for an issuer with no rows. Each
        /// of the fourteen codes in CredentialStatus falls under exactly one state: six are Valid,
        /// two are Suspended and six are Revoked.
        /// </summary>
        public Dictionary<string, List<string>> MapDefaults 
        { 
            get 
            {
              Dictionary<string, List<string>> map = new Dictionary<string, List<string>>();
              map.Add("Valid", new List<string>{"AC","FT","LM","PT","TP","VO"});
              map.Add("Suspended", new List<string>{"LV","ML"});
              map.Add("Revoked", new List<string>{"IN","LO","OT","RE","TM","UK"});
              return map;
            } 
        }

        /// <summary>
        /// Returns the issuer's mapping from credential state to status codes. If the issuer has no
        /// stored rows, the defaults are saved to the database and returned.
        /// </summary>
        public Dictionary<string, List<string>> MapByIssuer(int ivIssuer)
        {
            Dictionary<string, List<string>> map = new Dictionary<string, List<string>>();
            // Clear runs first so rows from an earlier fill or a different issuer are not mixed
            // into this issuer's map.
            this.Clear();
            Parameter par = new Parameter(IvIssuerIDCol, ivIssuer);
            AddSelectParameter(par);
            // This replaces any earlier where text, so the fill below is limited to this issuer.
            this.SelectWhereText = " WHERE " + par.Clause;
            Fill();
            // The rows are grouped by credential state, and a state appears as a key only if at
            // least one row has it. Two rows with the same state and status both add the code, so
            // the list can hold duplicates.
            if (this.DataTable.Rows.Count > 0)
            {
                foreach (IvStateMapping row in this.Rows)
                {
                    IvStateMapping mapRow = row;
                    if (!map.ContainsKey(mapRow.CredentialState))
                        map.Add(mapRow.CredentialState, new List<string>());
                    map[mapRow.CredentialState].Add(mapRow.ResourceStatus);
                }
            }
            else
            {
                // The map returned here is the same set of defaults written below, so the caller
                // sees exactly what was saved.
                map = this.MapDefaults;
                IvStateMapping mapRow;
                foreach (string credState in map.Keys)
                {
                    foreach (string resStatus in map[credState])
                    {
                        // One row is added per status code, which gives fourteen rows for the
                        // current defaults. Row columns not set here are left to the row class and
                        // the base table.
                        mapRow = this.AddNewRow();
                        mapRow.CredentialState = credState;
                        mapRow.IvIssuerID = ivIssuer;
                        mapRow.ResourceStatus = resStatus;
                    }
                }
                // This insert runs whenever an issuer has no rows. As a result, the first read of
                // an issuer both writes to the database and sets up its mapping.
                this.Update();
            }
            return map;
        }




		// --------------------------------------------------
		// Constructors
		// --------------------------------------------------
		static IvStateMappingTable()
		{
			_model = "PIV";
			_tableName = "IvStateMapping";
			_identityColumn = IvStateMapping.C_IVSTATEMAPPINGID;
			_primaryKeyColumns = new string[] {IvStateMapping.C_IVSTATEMAPPINGID};

			ColumnsDict[IvStateMapping.C_IVSTATEMAPPINGID] = IvStateMappingIDCol;
			ColumnsDict[IvStateMapping.C_IVISSUERID] = IvIssuerIDCol;
			ColumnsDict[IvStateMapping.C_RESOURCESTATUS] = ResourceStatusCol;
			ColumnsDict[IvStateMapping.C_CREDENTIALSTATE] = CredentialStateCol;
			ColumnsDict[IvStateMapping.C_ROWID] = RowIDCol;
			ColumnsDict[IvStateMapping.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IvStateMapping.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IvStateMapping.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Gets a column based on its name.
		/// </summary>
		/// <param name="name">Name of the column.</param>
		/// <returns>Column.</returns>
		public static Column GetColumn(string name)
		{
			// Returns null when the name is not a known column, and does not throw.
			ColumnsDict.TryGetValue(name, out Column column);
			return column;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IvStateMappingTable"/> class.
		/// </summary>
		public IvStateMappingTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;

			Columns = ColumnsDict;

			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(IvStateMapping.C_IVSTATEMAPPINGID, typeof(int)));
			_table.Columns.Add(new DataColumn(IvStateMapping.C_IVISSUERID, typeof(int)));
			_table.Columns.Add(new DataColumn(IvStateMapping.C_RESOURCESTATUS, typeof(string)));
			_table.Columns.Add(new DataColumn(IvStateMapping.C_CREDENTIALSTATE, typeof(string)));
			_table.Columns.Add(new DataColumn(IvStateMapping.C_ROWID, typeof(Guid)));
			// Both timestamp columns are marked UTC, so stored values keep their UTC kind on load
			// and are not shifted to local time.
			_table.Columns.Add(new DataColumn(IvStateMapping.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvStateMapping.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvStateMapping.C_ROWSTATUS, typeof(string)));
		}

		/// <summary>
		/// Creates a new row.
		/// </summary>
		/// <returns>Row.</returns>
		public IvStateMapping NewRow()
		{
			DataRow dataRow = _table.NewRow();
			return new IvStateMapping(this, dataRow);
		}

		/// <summary>
		/// Creates a new row and adds it to the rows collection.
		/// </summary>
		/// <returns>Row.</returns>
		public IvStateMapping AddNewRow()
		{
			IvStateMapping row = NewRow();
			Add(row);
			return row;
		}

		/// <summary>
		/// Gets a row from the rows collection.
		/// </summary>	
		/// <param name="idx">Index into the rows collection.</param>
		/// <returns>Row.</returns>
		public IvStateMapping this[int idx]
		{
			get
			{
				DataRow dataRow = DataTable.Rows[idx];
				IvStateMapping row = new IvStateMapping(this, dataRow);
				return row;
			}
		}

		// --------------------------------------------------
		// SelectByPk
		// --------------------------------------------------
		/// <summary>
		/// Selects specific IvStateMapping row by its primary key in the cache.
		/// </summary>
		/// <param name="IvStateMappingID">Value that corresponds to the IvStateMappingID column in this table.</param>
		/// <returns>Row or null if the row does not exist in the cache.</returns>
		public IvStateMapping SelectByPk(int IvStateMappingID)
		{
			IvStateMapping row = null;

			// The filter works only on rows already in the cache and does not query the database.
			// A result of zero or several matches returns null.
			DataRow[] foundRows = DataTable.Select(string.Format("IvStateMappingID = '{0}'", IvStateMappingID));
			if (foundRows != null && foundRows.Length == 1)
			{
				row = new IvStateMapping(this, foundRows[0]);
			}

			return row;
		}



		// --------------------------------------------------
		// AddParameters
		// --------------------------------------------------
		/// <summary>
		/// Adds insert command parameters for this table.
		/// </summary>
		/// <param name="command">Command.</param>
		/// <param name="conn">Connection.</param>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// The identity column is left out because the database assigns it. The order here
			// follows the column order of the insert statement.
			AddParameter(command, IvIssuerIDCol);
			AddParameter(command, ResourceStatusCol);
			AddParameter(command, CredentialStateCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Adds update command parameters for this table.
		/// </summary>
		/// <param name="command">Command.</param>
		/// <param name="conn">Connection.</param>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IvIssuerIDCol);
			AddParameter(command, ResourceStatusCol);
			AddParameter(command, CredentialStateCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key parameter comes last, matching its position in the WHERE clause of the
			// update statement.
			AddParameter(command, IvStateMappingIDCol);
		}

		/// <summary>
		/// Adds delete command parameters for this table.
		/// </summary>
		/// <param name="command">Command.</param>
		/// <param name="conn">Connection.</param>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IvStateMappingIDCol);
		}

		// --------------------------------------------------
		// Fill
		// --------------------------------------------------
		/// <summary>
		/// List of rows in this table.
		/// </summary>
		public IList<IvStateMapping> Rows
		{
			get
			{
				// A new read-only wrapper is created on each access. Rows are taken from the
				// underlying DataTable by position, and setting a row is not supported.
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		/// <summary>
		/// Fill this IvStateMappingTable instance in the cache by its primary key of IvStateMappingID.
		/// </summary>
		/// <param name="IvStateMappingID">Value that corresponds to the IvStateMappingID column in this table.</param>
		public void FillByPk(int IvStateMappingID)
		{
			Parameter parameter = new Parameter(IvStateMappingIDCol, IvStateMappingID);
			AddSelectParameter(parameter);
			// This replaces any earlier where text. Nothing is cleared before filling, so rows
			// already in the cache stay there alongside the new ones.
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
		}

		// --------------------------------------------------
		// Classes
		// --------------------------------------------------

		/// <summary>
		/// Represents a strongly typed wrapper of the BaseDataTable class.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IvStateMapping>
		{
			/// <summary>
			/// Constructs a new instance of TypedReadOnlyTableWrapper.
			/// </summary>
			/// <param name="table">The table to wrap.</param>
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}

			/// <summary>
			/// Represents a strongly typed wrapper of a row.
			/// </summary>
			/// <param name="index">The index of the element.</param>
			/// <value>The wrapped row.</value>
			public override IvStateMapping this[int index]
			{
				get
				{
					// A new typed row is built over the DataRow on each access. Two reads of the
					// same index therefore give different wrapper objects over the same data.
					return new IvStateMapping(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}
	}
}
