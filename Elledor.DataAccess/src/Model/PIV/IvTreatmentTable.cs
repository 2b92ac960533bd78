using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.PIV
{
	/// <summary>
	/// Represents a typed in-memory cache of data from one or more joined IvTreatment tables, and can update the data source.
	/// </summary>
	public class IvTreatmentTable : Table
	{
		// --------------------------------------------------
		// Static definitions
		// --------------------------------------------------
		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;

		// Columns
		internal static readonly Column IvTreatmentIDCol = new Column(IvTreatment.C_IVTREATMENTID, "Int32", "@" + IvTreatment.C_IVTREATMENTID, false, 0, false);
		/// <summary>
		/// The type column is required, but the result column allows null, so an organization can
		/// have a rule for a type with no specific result.
		/// </summary>
		internal static readonly Column IvTypeCol = new Column(IvTreatment.C_IVTYPE, "String", "@" + IvTreatment.C_IVTYPE, false, 50, false);
		internal static readonly Column ResultCol = new Column(IvTreatment.C_RESULT, "String", "@" + IvTreatment.C_RESULT, true, 50, false);
		internal static readonly Column JoinIncidentCol = new Column(IvTreatment.C_JOININCIDENT, "Boolean", "@" + IvTreatment.C_JOININCIDENT, false, 0, false);
		internal static readonly Column AssignmentNameCol = new Column(IvTreatment.C_ASSIGNMENTNAME, "String", "@" + IvTreatment.C_ASSIGNMENTNAME, true, 50, false);
		internal static readonly Column OrganizationIDCol = new Column(IvTreatment.C_ORGANIZATIONID, "Int32", "@" + IvTreatment.C_ORGANIZATIONID, false, 0, false);
		internal static readonly Column RowIDCol = new Column(IvTreatment.C_ROWID, "Guid", "@" + IvTreatment.C_ROWID, true, 0, false);
		internal static readonly Column RowCreatedCol = new Column(IvTreatment.C_ROWCREATED, "DateTime", "@" + IvTreatment.C_ROWCREATED, true, 0, false);
		internal static readonly Column RowVersionCol = new Column(IvTreatment.C_ROWVERSION, "DateTime", "@" + IvTreatment.C_ROWVERSION, true, 0, false);
		internal static readonly Column RowStatusCol = new Column(IvTreatment.C_ROWSTATUS, "String", "@" + IvTreatment.C_ROWSTATUS, false, 1, false);
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		// Column indexes
		public enum ColumnIndex : int
		{
			IvTreatmentID,
			IvType,
			Result,
			JoinIncident,
			AssignmentName,
			OrganizationID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		// SQL statements
		private static readonly string _selectCommandText = "SELECT IvTreatmentID, IvType, Result, JoinIncident, AssignmentName, OrganizationID, RowID, RowCreated, RowVersion, RowStatus FROM IvTreatment";
		private static readonly string _insertCommandText = "INSERT INTO IvTreatment(IvType, Result, JoinIncident, AssignmentName, OrganizationID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IvType, @Result, @JoinIncident, @AssignmentName, @OrganizationID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE IvTreatment SET IvType = @IvType, Result = @Result, JoinIncident = @JoinIncident, AssignmentName = @AssignmentName, OrganizationID = @OrganizationID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IvTreatmentID = @IvTreatmentID";
		private static readonly string _deleteCommandText = "DELETE FROM IvTreatment WHERE IvTreatmentID = @IvTreatmentID";


        /// <summary>
        /// Finds the rule for the organization, type and result, or creates a new one, then sets
        /// the two handling fields and saves. The lookup fields are set only on a new row.
        /// </summary>
        public IvTreatment AddUpdate(int organizationID, string ivType, string result, bool joinincident, string assignmentName)
        {
            IvTreatment objCreate = null;
            Clear();
            this.FillByLK(organizationID, ivType, result);
            // Only the first row is updated when several rows match the lookup key, and any other
            // matching rows are left as they are.
            if (DataTable.Rows.Count == 0)
            {
                objCreate = AddNewRow();
                objCreate.OrganizationID = organizationID;
                objCreate.IvType = ivType;
                objCreate.Result = result;
            }
            else
                objCreate = this[0];
            // These are set for both new and existing rows. On an existing row, these two fields
            // are the only ones the saved update changes.
            objCreate.JoinIncident = joinincident;
            objCreate.AssignmentName = assignmentName;
            // A single Update saves either the insert or the update. The row returned belongs to
            // this table's cache, which the next call to AddUpdate clears.
            Update();
            return objCreate;
        }

        /// <summary>
        /// Refills the cache with the rows matching the organization, type and result. This is the
        /// lookup key used by AddUpdate.
        /// </summary>
        public void FillByLK(int organizationID, string ivType, string result)
        {
            // Clear runs first so the row count seen by AddUpdate reflects only this lookup.
            Clear();
            Parameter parameter = new Parameter(OrganizationIDCol, organizationID);
            AddSelectParameter(parameter);
            Parameter parameter2 = new Parameter(IvTypeCol, ivType);
            AddSelectParameter(parameter2);
            Parameter parameter3 = new Parameter(ResultCol, result);
            AddSelectParameter(parameter3);
            StringBuilder builder = new StringBuilder(" WHERE ");
            builder.Append(parameter.Clause);
            builder.Append(" AND ");
            builder.Append(parameter2.Clause);
            builder.Append(" AND ");
            builder.Append(parameter3.Clause);
            // All three conditions must hold for a row to match. This replaces any earlier where
            // text.
            SelectWhereText = builder.ToString();
            Fill();
        }

        /// <summary>
        /// Loads every rule for an organization. Unlike FillByLK, it does not clear the cache
        /// first, so rows from earlier fills remain.
        /// </summary>
        public void Fill(int orgID)
        {
            Parameter param = new Parameter(OrganizationIDCol, orgID);
            AddSelectParameter(param);
            StringBuilder where = new StringBuilder(" WHERE ");
            where.Append(param.Clause);
            SelectWhereText = where.ToString();
            Fill();
        }




		// --------------------------------------------------
		// Constructors
		// --------------------------------------------------
		static IvTreatmentTable()
		{
			_model = "PIV";
			_tableName = "IvTreatment";
			_identityColumn = IvTreatment.C_IVTREATMENTID;
			_primaryKeyColumns = new string[] {IvTreatment.C_IVTREATMENTID};

			ColumnsDict[IvTreatment.C_IVTREATMENTID] = IvTreatmentIDCol;
			ColumnsDict[IvTreatment.C_IVTYPE] = IvTypeCol;
			ColumnsDict[IvTreatment.C_RESULT] = ResultCol;
			ColumnsDict[IvTreatment.C_JOININCIDENT] = JoinIncidentCol;
			ColumnsDict[IvTreatment.C_ASSIGNMENTNAME] = AssignmentNameCol;
			ColumnsDict[IvTreatment.C_ORGANIZATIONID] = OrganizationIDCol;
			ColumnsDict[IvTreatment.C_ROWID] = RowIDCol;
			ColumnsDict[IvTreatment.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IvTreatment.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IvTreatment.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Gets a column based on its name.
		/// </summary>
		/// <param name="name">Name of the column.</param>
		/// <returns>Column.</returns>
		public static Column GetColumn(string name)
		{
			ColumnsDict.TryGetValue(name, out Column column);
			return column;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IvTreatmentTable"/> class.
		/// </summary>
		public IvTreatmentTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;

			Columns = ColumnsDict;

			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(IvTreatment.C_IVTREATMENTID, typeof(int)));
			_table.Columns.Add(new DataColumn(IvTreatment.C_IVTYPE, typeof(string)));
			_table.Columns.Add(new DataColumn(IvTreatment.C_RESULT, typeof(string)));
			_table.Columns.Add(new DataColumn(IvTreatment.C_JOININCIDENT, typeof(bool)));
			_table.Columns.Add(new DataColumn(IvTreatment.C_ASSIGNMENTNAME, typeof(string)));
			_table.Columns.Add(new DataColumn(IvTreatment.C_ORGANIZATIONID, typeof(int)));
			_table.Columns.Add(new DataColumn(IvTreatment.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(IvTreatment.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvTreatment.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvTreatment.C_ROWSTATUS, typeof(string)));
		}

		/// <summary>
		/// Creates a new row.
		/// </summary>
		/// <returns>Row.</returns>
		public IvTreatment NewRow()
		{
			DataRow dataRow = _table.NewRow();
			return new IvTreatment(this, dataRow);
		}

		/// <summary>
		/// Creates a new row and adds it to the rows collection.
		/// </summary>
		/// <returns>Row.</returns>
		public IvTreatment AddNewRow()
		{
			IvTreatment row = NewRow();
			Add(row);
			return row;
		}

		/// <summary>
		/// Gets a row from the rows collection.
		/// </summary>	
		/// <param name="idx">Index into the rows collection.</param>
		/// <returns>Row.</returns>
		public IvTreatment this[int idx]
		{
			get
			{
				DataRow dataRow = DataTable.Rows[idx];
				IvTreatment row = new IvTreatment(this, dataRow);
				return row;
			}
		}

		// --------------------------------------------------
		// SelectByPk
		// --------------------------------------------------
		/// <summary>
		/// Selects specific IvTreatment row by its primary key in the cache.
		/// </summary>
		/// <param name="IvTreatmentID">Value that corresponds to the IvTreatmentID column in this table.</param>
		/// <returns>Row or null if the row does not exist in the cache.</returns>
		public IvTreatment SelectByPk(int IvTreatmentID)
		{
			IvTreatment row = null;

			// The filter works only on rows already in the cache and does not query the database.
			// A result of zero or several matches returns null.
			DataRow[] foundRows = DataTable.Select(string.Format("IvTreatmentID = '{0}'", IvTreatmentID));
			if (foundRows != null && foundRows.Length == 1)
			{
				row = new IvTreatment(this, foundRows[0]);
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
			AddParameter(command, IvTypeCol);
			AddParameter(command, ResultCol);
			AddParameter(command, JoinIncidentCol);
			AddParameter(command, AssignmentNameCol);
			AddParameter(command, OrganizationIDCol);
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
			AddParameter(command, IvTypeCol);
			AddParameter(command, ResultCol);
			AddParameter(command, JoinIncidentCol);
			AddParameter(command, AssignmentNameCol);
			AddParameter(command, OrganizationIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key parameter comes last, matching its position in the WHERE clause of the
			// update statement.
			AddParameter(command, IvTreatmentIDCol);
		}

		/// <summary>
		/// Adds delete command parameters for this table.
		/// </summary>
		/// <param name="command">Command.</param>
		/// <param name="conn">Connection.</param>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IvTreatmentIDCol);
		}

		// --------------------------------------------------
		// Fill
		// --------------------------------------------------
		/// <summary>
		/// List of rows in this table.
		/// </summary>
		public IList<IvTreatment> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		/// <summary>
		/// Fill this IvTreatmentTable instance in the cache by its primary key of IvTreatmentID.
		/// </summary>
		/// <param name="IvTreatmentID">Value that corresponds to the IvTreatmentID column in this table.</param>
		public void FillByPk(int IvTreatmentID)
		{
			Parameter parameter = new Parameter(IvTreatmentIDCol, IvTreatmentID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			Fill();
		}

		// --------------------------------------------------
		// Classes
		// --------------------------------------------------

		/// <summary>
		/// Represents a strongly typed wrapper of the BaseDataTable class.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IvTreatment>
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
			public override IvTreatment this[int index]
			{
				get
				{
					return new IvTreatment(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}
	}
}
