#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

using Elledor.DataAccess.Common;
using IDAM = Elledor.DataAccess.Model;

#endregion

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Data access layer to the TraxTeamLink table.
	/// </summary>
	public class TraxTeamLinkTable : Table
	{
		#region Static Fields

		/// <summary>
		/// The model and table names are passed to the base Table constructor, which pairs this
		/// class with the TraxTeamLink table of the Incident model.
		/// </summary>
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "TraxTeamLink";
		/// <summary>
		/// TraxTeamLinkID is the identity column, so it is left out of the INSERT text and appears
		/// only in the WHERE clause of UPDATE and DELETE.
		/// </summary>
		private static readonly string _identityColumn = TraxTeamLink.C_TRAXTEAMLINKID;

		private static readonly string[] _primaryKeyColumns = new string[] { TraxTeamLink.C_TRAXTEAMLINKID };

		internal static readonly Column TraxTeamLinkIDCol = new Column(TraxTeamLink.C_TRAXTEAMLINKID, "Int32", "@" + TraxTeamLink.C_TRAXTEAMLINKID, false, 0, false);
		/// <summary>
		/// TraxID and ParentTraxID are not nullable, so every link needs both the member and its
		/// parent team.
		/// </summary>
		internal static readonly Column TraxIDCol = new Column(TraxTeamLink.C_TRAXID, "Int32", "@" + TraxTeamLink.C_TRAXID, false, 0, false);
		internal static readonly Column ParentTraxIDCol = new Column(TraxTeamLink.C_PARENTTRAXID, "Int32", "@" + TraxTeamLink.C_PARENTTRAXID, false, 0, false);
		internal static readonly Column IsLeaderCol = new Column(TraxTeamLink.C_ISLEADER, "Boolean", "@" + TraxTeamLink.C_ISLEADER, true, 0, false);
		internal static readonly Column DefaultRoleCol = new Column(TraxTeamLink.C_DEFAULTROLE, "String", "@" + TraxTeamLink.C_DEFAULTROLE, true, 20, false);
		internal static readonly Column SeatPositionCol = new Column(TraxTeamLink.C_SEATPOSITION, "String", "@" + TraxTeamLink.C_SEATPOSITION, true, 1, false);
		internal static readonly Column RowIDCol = new Column(TraxTeamLink.C_ROWID, "Guid", "@" + TraxTeamLink.C_ROWID, false, 0, false);
		internal static readonly Column RowCreatedCol = new Column(TraxTeamLink.C_ROWCREATED, "DateTime", "@" + TraxTeamLink.C_ROWCREATED, false, 0, false);
		internal static readonly Column RowVersionCol = new Column(TraxTeamLink.C_ROWVERSION, "DateTime", "@" + TraxTeamLink.C_ROWVERSION, false, 0, false);
		internal static readonly Column RowStatusCol = new Column(TraxTeamLink.C_ROWSTATUS, "String", "@" + TraxTeamLink.C_ROWSTATUS, false, 1, false);
		/// <summary>
		/// Filled once by the static constructor and shared by every instance.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// Table enumeration of column names.
		/// </summary>
		public enum ColumnName
		{
			/// <summary>
			/// Keep the enum order in step with the SELECT text and the DataColumns added in the
			/// constructor.
			/// </summary>
			TraxTeamLinkID, TraxID, ParentTraxID, IsLeader, DefaultRole, SeatPosition, RowID, RowCreated, RowVersion, RowStatus
		}

		private static readonly string _selectCommandText = "SELECT TraxTeamLinkID, TraxID, ParentTraxID, IsLeader, DefaultRole, SeatPosition, RowID, RowCreated, RowVersion, RowStatus FROM TraxTeamLink";
		/// <summary>
		/// Every @ name here must have a matching AddParameter call in AddInsertParameters.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO TraxTeamLink(TraxID, ParentTraxID, IsLeader, DefaultRole, SeatPosition, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @ParentTraxID, @IsLeader, @DefaultRole, @SeatPosition, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE TraxTeamLink SET TraxID = @TraxID, ParentTraxID = @ParentTraxID, IsLeader = @IsLeader, DefaultRole = @DefaultRole, SeatPosition = @SeatPosition, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxTeamLinkID = @TraxTeamLinkID";
		private static readonly string _deleteCommandText = "DELETE FROM TraxTeamLink WHERE TraxTeamLinkID = @TraxTeamLinkID";

		#endregion

		#region Static Constructor

		/// <summary>
		/// Maps each column name to its Column for lookup by GetColumn and the base class.
		/// </summary>
		static TraxTeamLinkTable()
		{
			ColumnsDict[TraxTeamLink.C_TRAXTEAMLINKID] = TraxTeamLinkIDCol;
			ColumnsDict[TraxTeamLink.C_TRAXID] = TraxIDCol;
			ColumnsDict[TraxTeamLink.C_PARENTTRAXID] = ParentTraxIDCol;
			ColumnsDict[TraxTeamLink.C_ISLEADER] = IsLeaderCol;
			ColumnsDict[TraxTeamLink.C_DEFAULTROLE] = DefaultRoleCol;
			ColumnsDict[TraxTeamLink.C_SEATPOSITION] = SeatPositionCol;
			ColumnsDict[TraxTeamLink.C_ROWID] = RowIDCol;
			ColumnsDict[TraxTeamLink.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[TraxTeamLink.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[TraxTeamLink.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Returns a column object for the named column.
		/// </summary>
		/// <param name="name">Name of the column as string.</param>
		/// <returns>Corresponding Column object if found; else null.</returns>
		public static Column GetColumn(string name)
		{
			Column col;
			// An unknown name gives null and no exception.
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor for the TraxTeamLinkTable object.
		/// </summary>
		public TraxTeamLinkTable()
			: base(_model, _tableName)
		{
            // These settings hand the shared static definitions to the base class, which builds
            // the SQL commands from them.
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;
			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_TRAXTEAMLINKID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_TRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_PARENTTRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_ISLEADER, typeof(Boolean)));
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_DEFAULTROLE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_SEATPOSITION, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_ROWID, typeof(Guid)));
			// UTC mode keeps stored times in UTC when rows are read and written.
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxTeamLink.C_ROWSTATUS, typeof(String)));
		}

        #endregion

        #region Factory Methods

        /// <summary>
		/// Creates a new TraxTeamLink object using the structure of the table.
		/// </summary>
		/// <returns>A new TraxTeamLink object.</returns>
		public TraxTeamLink NewRow()
		{
			// The row has the table schema but is not in the table until AddNewRow adds it.
			DataRow row = _table.NewRow();
			return new TraxTeamLink(this, row);
		}

		/// <summary>
		/// Creates a new TraxTeamLink object using the structure of the table
		/// and then adds the new object to the table.
		/// </summary>
		/// <returns>A new TraxTeamLink object that has been added to the table.</returns>
		public TraxTeamLink AddNewRow()
		{
			TraxTeamLink newObj = NewRow();
			Add(newObj);
			return newObj;
		}


		#endregion


		#region Indexers

		/// <summary>
		/// Gets a reference to a TraxTeamLink object from the table 
		/// based on the position of the row in the underlying collection.
		/// </summary>
		public TraxTeamLink this[int idx]
		{
			get
			{
				// Each read returns a new wrapper over the same DataRow.
				DataRow row = _table.Rows[idx];
				TraxTeamLink obj = new TraxTeamLink(this, row);
				return obj;
			}
		}
		#endregion

		#region Select By Primary Key

		/// <summary>
		/// Selects up to one row from the table based on the primary key provided.
		/// </summary>
		public TraxTeamLink SelectByPk(Int32 TraxTeamLinkID)
		{
			TraxTeamLink obj = null;
			// Searches only rows already loaded in memory; null when there is no match or more
			// than one.
			DataRow[] rows = _table.Select(string.Format("TraxTeamLinkID = '{0}'", TraxTeamLinkID));
			if (rows != null && rows.Length == 1) obj = new TraxTeamLink(this, rows[0]);
			return obj;
		}
		#endregion

		#region Add/Update/Delete Методы		
		/// <summary>
		/// Adds the paramters for the INSERT statement
		/// </summary>
		/// <param name="command">DbCommand on which the parameters will be created.</param>
		/// <param name="conn">DbConnection containing the connection information to the database.</param>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxIDCol);
			AddParameter(command, ParentTraxIDCol);
			AddParameter(command, IsLeaderCol);
			AddParameter(command, DefaultRoleCol);
			AddParameter(command, SeatPositionCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Adds the paramters for the UPDATE statement
		/// </summary>
		/// <param name="command">DbCommand on which the parameters will be created.</param>
		/// <param name="conn">DbConnection containing the connection information to the database.</param>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxIDCol);
			AddParameter(command, ParentTraxIDCol);
			AddParameter(command, IsLeaderCol);
			AddParameter(command, DefaultRoleCol);
			AddParameter(command, SeatPositionCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// Must stay last to match @TraxTeamLinkID's place in the WHERE clause of the UPDATE
			// text.
			AddParameter(command, TraxTeamLinkIDCol);
		}

		/// <summary>
		/// Adds the paramters for the DELETE statement
		/// </summary>
		/// <param name="command">DbCommand on which the parameters will be created.</param>
		/// <param name="conn">DbConnection containing the connection information to the database.</param>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxTeamLinkIDCol);
		}
		#endregion

		#region Typed Enumerator

		/// <summary>
		/// A read-only typed view; reads wrap the current DataRow and writes call NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxTeamLink>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			public override TraxTeamLink this[int index]
			{
				get { return new TraxTeamLink(this.Table, this.Table.DataTable.Rows[index]); }
				set { ReadOnlyTableWrapper<TraxTeamLink>.NotSupported(); }
			}
		}

		/// <summary>
		/// Gets a read-only typed list interface to the collection of rows contained in
		/// the associated DataTable.
		/// </summary>
		public IList<TraxTeamLink> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}
		#endregion

		#region ByPrimaryKey

		/// <summary>
		/// Fills the table with one row based on the primary key provided.
		/// </summary>
		public void FillByPk(Int32 TraxTeamLinkID)
		{
			Parameter p1 = new Parameter(TraxTeamLinkIDCol, TraxTeamLinkID);
			AddSelectParameter(p1);
			// The where text is not reset before Fill, so it stays set for later fills.
			SelectWhereText = " WHERE " + p1.Clause;
			Fill();
		}
		#endregion

		#region FillByParentTraxID

		/// <summary>
		/// Fills the table with the rows of the given parent Trax ID.
		/// </summary>
		public void FillByParentTraxID(Int32 parentTraxID)
		{
			// The table is cleared first, so only the links of this parent remain after the fill.
			Clear();
			Parameter p1 = new Parameter(ParentTraxIDCol, parentTraxID);
			AddSelectParameter(p1);
			string filter = p1.Clause;
			// The capacity of filter length plus 7 is the length of " where " plus the clause, so
			// the builder needs no growth.
			SelectWhereText = new StringBuilder(filter.Length + 7).Append(" where ").Append(filter).ToString();
			Fill();
		}
		#endregion
		
		#region FillByTraxID

		/// <summary>
		/// Fills the table with the rows of the given Trax ID.
		/// </summary>
		public void FillByTraxID(Int32 traxID)
		{
			// The table is cleared first, so only the links of this Trax ID remain.
			Clear();
			Parameter p1 = new Parameter(TraxIDCol, traxID);
			AddSelectParameter(p1);
			string filter = p1.Clause;
			SelectWhereText = new StringBuilder(filter.Length + 7).Append(" where ").Append(filter).ToString();
			Fill();
		}
		#endregion

		#region SelectByTraxID

		/// <summary>
		/// Selects up to one row from the table based on the unique key provided.
		/// </summary>
		public TraxTeamLink SelectByTraxID(Int32 traxID)
		{
			TraxTeamLink obj = null;
			// Searches rows already loaded in memory, such as after FillByTraxID. Null is returned
			// when the Trax ID has no link or more than one link.
			DataRow[] rows = _table.Select(string.Format("{0} = '{1}'", TraxTeamLink.C_TRAXID, traxID));
			if (rows != null && rows.Length == 1) obj = new TraxTeamLink(this, rows[0]);
			return obj;
		}
		#endregion
	}
}
