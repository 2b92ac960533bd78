using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using Elledor.DataAccess.Common;
using Table = Elledor.DataAccess.Common.Table;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// A RepoGen-style data table class that represents the TraxAttribute table.
	/// Auto-generated. Changes to this file will be overwritten during the build process.
	/// </summary>
	public class TraxAttributeTable: Table
	{
		#region Tester-definable members

        /// <summary>
		/// A method to update the account entry for driver's license and remove a driver's license from the 
		/// account entry, depending on the value of the DLN. If the value of DLN is empty, the driver's
		/// license is removed from the account record. If it is not empty, it is updated in the record if
		/// present or added new if non-existent.
		/// </summary>
        public void UpdateDriversLicense(int traxID, string DLN)
		{
			// Recycle is called before anything else so that rows, parameters and the where clause
			// left over from an earlier fill on this instance do not leak into this lookup.
			Recycle();

			string setting = "DriverLicenseNumber";

			Parameter traxIDParam = new Parameter(TraxIDCol, traxID);
		    Parameter settingParam = new Parameter(SettingCol, setting);

            AddSelectParameter(traxIDParam);
		    AddSelectParameter(settingParam);

			StringBuilder whereClause = new StringBuilder();
			whereClause.Append(" WHERE ");
			whereClause.Append(traxIDParam.Clause);
		    whereClause.Append(" AND ");
		    whereClause.Append(settingParam.Clause);

		    SelectWhereText = whereClause.ToString();
			
			Fill();

			// A null or empty DLN means remove. When no row matches there is nothing to delete, so
			// the method returns without touching the database.
			if ( string.IsNullOrEmpty( DLN ) )
			{
				if (DataTable.Rows.Count > 0)
				{
					// Delete only marks the row as deleted. Update is what sends the DELETE, keyed
					// on TraxAttributeID.
					DataTable.Rows[0].Delete();

					Update();
				}
			}
			else
			{
				// Only the first matching row is changed. If duplicate rows exist for this record
				// and setting, the others keep their old values.
				if (DataTable.Rows.Count > 0)
				{
					// Assigning through Rows[0] writes to the same DataRow held in DataTable. The
					// wrapper is rebuilt on each access, but the row itself is shared.
					Rows[0].Value = DLN;

					Update();
				}
				else
				{
					// When no row exists, AddNewRow builds the row from this table's schema and
					// adds it, so Update sends it as an INSERT. RowID, RowCreated, RowVersion and
					// RowStatus are not set here.
					TraxAttribute newRow = AddNewRow();

					newRow.TraxID = traxID;
				    newRow.Setting = setting;
                    newRow.Value = DLN;

				    Update();
                }
			}
		}

        /// <summary>
        /// Fills every setting row stored for one record. When nothing matches, the table is left
        /// empty.
        /// </summary>
        public void FillByTraxID(int traxID)
        {
            Recycle();

            Parameter traxIDParam = new Parameter(TraxIDCol, traxID);

            AddSelectParameter(traxIDParam);

            SelectWhereText = " WHERE " + traxIDParam.Clause;

            Fill();
        }


        /// <summary>
        /// A null or empty setting widens the lookup to all settings for the record, rather than
        /// matching rows whose Setting is empty.
        /// </summary>
        public void FillByTraxIDSetting(int traxID, string setting)
        {
            if(string.IsNullOrEmpty(setting))
            {
                FillByTraxID(traxID);
                return;
            }


            // Recycle comes after the early return because FillByTraxID calls Recycle itself.
            Recycle();

            Parameter traxIDParam = new Parameter(TraxIDCol, traxID);
            Parameter settingParam = new Parameter(SettingCol, setting);

            AddSelectParameter(traxIDParam);
            AddSelectParameter(settingParam);


            StringBuilder sb = new StringBuilder();
            sb.Append(" WHERE ");
            sb.Append(traxIDParam.Clause);
            sb.Append(" AND ");
            sb.Append(settingParam.Clause);

            SelectWhereText = sb.ToString();

            Fill();
        }

        /// <summary>
        /// Rows come from a stored procedure instead of the select text, so any where clause on
        /// this table is not used. The results are loaded straight into _table.
        /// </summary>
        public void FillByUserAccount(string accessToken)
        {
            // Recycle clears state from earlier fills so that this result is not merged with rows
            // already loaded.
            Recycle();

            ExecuteStoredProcedure("usp_qry_AccountSettings", new[] {
                     new SqlParameter("@AccessToken", accessToken)
                     }, _table);
        }

		#endregion // Tester-definable members

		#region Auto-generated members

		// Enumerated values of the table's column names.
		public enum ColumnNames
		{
			TraxAttributeID,
			TraxID,
			Setting,
			Value,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		};

		// Names of the table and identity column. This is typically (but not always) its primary key.
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "TraxAttribute";
		/// <summary>
		/// The identity column is left out of the insert text and its parameter list, because the
		/// database assigns its value.
		/// </summary>
		private static readonly string _identityColumn = TraxAttribute.C_TRAXATTRIBUTEID;

		// Names of primary key column(s).
		private static readonly string[] _primaryKeyColumns = { TraxAttribute.C_TRAXATTRIBUTEID };
		

		// One static Column object per database column.
		internal static readonly Column TraxAttributeIDCol = new Column(TraxAttribute.C_TRAXATTRIBUTEID, "Int32", "@" + TraxAttribute.C_TRAXATTRIBUTEID, false, 0, false);
		internal static readonly Column TraxIDCol = new Column(TraxAttribute.C_TRAXID, "Int32", "@" + TraxAttribute.C_TRAXID, false, 0, false);
		internal static readonly Column SettingCol = new Column(TraxAttribute.C_SETTING, "String", "@" + TraxAttribute.C_SETTING, false, 50, false);
		/// <summary>
		/// Value is the only nullable column, with a limit of 200. Setting is limited to 50.
		/// </summary>
		internal static readonly Column ValueCol = new Column(TraxAttribute.C_VALUE, "String", "@" + TraxAttribute.C_VALUE, true, 200, false);
		internal static readonly Column RowIDCol = new Column(TraxAttribute.C_ROWID, "Guid", "@" + TraxAttribute.C_ROWID, false, 0, false);
		internal static readonly Column RowCreatedCol = new Column(TraxAttribute.C_ROWCREATED, "DateTime", "@" + TraxAttribute.C_ROWCREATED, false, 0, false);
		internal static readonly Column RowVersionCol = new Column(TraxAttribute.C_ROWVERSION, "DateTime", "@" + TraxAttribute.C_ROWVERSION, false, 0, false);
		internal static readonly Column RowStatusCol = new Column(TraxAttribute.C_ROWSTATUS, "String", "@" + TraxAttribute.C_ROWSTATUS, false, 1, false);

		// Lookup table of Column objects keyed by column name. 
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
		
		// SqlCommand text used to select data from the DBMS.
		private static readonly string _selectCommandText = "SELECT TraxAttributeID, TraxID, Setting, Value, RowID, RowCreated, RowVersion, RowStatus FROM TraxAttribute";

		// SqlCommand text used to insert new data into the DBMS.
		private static readonly string _insertCommandText = "INSERT INTO TraxAttribute(TraxID, Setting, Value, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @Setting, @Value, @RowID, @RowCreated, @RowVersion, @RowStatus)";

		// SqlCommand text used to update existing data in the database.
		private static readonly string _updateCommandText = "UPDATE TraxAttribute SET TraxID = @TraxID, Setting = @Setting, Value = @Value, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxAttributeID = @TraxAttributeID";

		// SqlCommand text used to delete existing data in the database.
		private static readonly string _deleteCommandText = "DELETE FROM TraxAttribute WHERE TraxAttributeID = @TraxAttributeID";


		/// <summary>
		/// Static constructor for the TraxAttributeTable class instance.
		/// </summary>
		static TraxAttributeTable()
		{
			ColumnsDict[TraxAttribute.C_TRAXATTRIBUTEID] = TraxAttributeIDCol;
			ColumnsDict[TraxAttribute.C_TRAXID] = TraxIDCol;
			ColumnsDict[TraxAttribute.C_SETTING] = SettingCol;
			ColumnsDict[TraxAttribute.C_VALUE] = ValueCol;
			ColumnsDict[TraxAttribute.C_ROWID] = RowIDCol;
			ColumnsDict[TraxAttribute.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[TraxAttribute.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[TraxAttribute.C_ROWSTATUS] = RowStatusCol;
		}


		/// <summary>
		/// Gets a Column object corresponding to a database column name.
		/// </summary>
		public static Column GetColumn( string name )
		{
			Column result;
			// TryGetValue leaves result null when the name is unknown, so callers get null rather
			// than an exception.
			ColumnsDict.TryGetValue(name, out result);
			return result;
		}

		/// <summary>
		/// Initializes a new instance of the TraxAttributeTable class.
		/// </summary>
		public TraxAttributeTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;

			Columns = ColumnsDict;

			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(TraxAttribute.C_TRAXATTRIBUTEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxAttribute.C_TRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxAttribute.C_SETTING, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxAttribute.C_VALUE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxAttribute.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(TraxAttribute.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxAttribute.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxAttribute.C_ROWSTATUS, typeof(String)));
		}


		/// <summary>
		/// Creates and returns a new TraxAttribute object compatible with this table object.
		/// </summary>
		public TraxAttribute NewRow()
		{
			DataRow traxAttributeRow = _table.NewRow();
			var typedTraxAttribute = new TraxAttribute(this, traxAttributeRow);
			return typedTraxAttribute;
		}


		/// <summary>
		/// Creates, adds and returns a new TraxAttribute object to this table.
		/// </summary>
		public TraxAttribute AddNewRow()
		{
			TraxAttribute typedTraxAttribute = NewRow();
			Add(typedTraxAttribute);
			return typedTraxAttribute;
		}


		/// <summary>
		/// Indexer that returns a typed TraxAttribute object for the DataRow at specified index.
		/// </summary>
		public TraxAttribute this [ int idx ]
		{
			get
			{
				DataRow traxAttributeRow = DataTable.Rows[idx];
				var typedTraxAttribute = new TraxAttribute(this, traxAttributeRow);
				return typedTraxAttribute;
			}
		}


		/// <summary>
		/// Returns a TraxAttribute object for the unique row based upon supplied primary key value. 
		/// </summary>
		public TraxAttribute SelectByPk(Int32 TraxAttributeID)
		{
			TraxAttribute typedTraxAttribute = null;
			// Filtering runs only over rows already loaded in memory, not against the database. No
			// match, or more than one match, returns null.
			DataRow[] drs = DataTable.Select( string.Format("TraxAttributeID = '{0}'", TraxAttributeID ) );
			if (drs != null && drs.Length == 1) typedTraxAttribute = new TraxAttribute( this, drs[0] );
			return typedTraxAttribute;
		}

		/// <summary>
		/// Adds the input parameters required by the insert command.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxIDCol);
			AddParameter(command, SettingCol);
			AddParameter(command, ValueCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Adds the input parameters required by the update command.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxIDCol);
			AddParameter(command, SettingCol);
			AddParameter(command, ValueCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key parameter comes last and feeds the WHERE of the update text. Every other
			// column, apart from the key, is written back.
			AddParameter(command, TraxAttributeIDCol);
		}

		/// <summary>
		/// Adds the input parameters required by the delete command.
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxAttributeIDCol);
		}

		// This table's row collection, wrapped as a read-only list.
		public IList<TraxAttribute> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		/// <summary>
		/// A wrapper class that exposes the table as a list of TraxAttribute objects, e.g. for LINQ queries.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxAttribute>
		{
			/// <summary>
			/// Initializes a new instance of the TypedReadOnlyTableWrapper class.
			/// </summary>
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }

			/// <summary>
			/// Gets the TraxAttribute object at the specified index; setting is not supported.
			/// </summary>
			public override TraxAttribute this[int index]
			{
				get { return new TraxAttribute(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}

		// Fill methods
		
		public void FillByPk(Int32 TraxAttributeID)
		{
			var TraxAttributeIDParam = new Parameter( TraxAttributeIDCol, TraxAttributeID );
			AddSelectParameter( TraxAttributeIDParam );
			SelectWhereText = " WHERE " + TraxAttributeIDParam.Clause;
			
			Fill();
		}
		#endregion // Auto-generated members
	} // TraxAttributeTable

} // Elledor.DataAccess.Model.Incident
