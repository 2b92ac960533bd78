/*
 * Maps the SecurityGroup table onto a typed in-memory table. Column descriptors, a name-to-column
 * dictionary and fixed SQL texts are built once per type and handed to the base Table by each
 * instance constructor, which also adds matching DataColumns. Fill methods call Recycle, set a
 * WHERE text and, for single values, a select parameter, then call the base Fill. Loaded rows are
 * read back as new SecurityGroup wrappers through the indexer, Rows or SelectByPk. Insert, update
 * and delete commands get their parameters from the overrides, in the order their SQL texts name
 * them.
 */
namespace Elledor.DataAccess.Model.Incident
{
	///<summary>
	///Represents table data for SecurityGroup. 
	///</summary>
	public class SecurityGroupTable :
		Elledor.DataAccess.Common.Table
	{
		/// <summary>
		/// Values follow the order of the SELECT list and of the DataColumns added in the
		/// constructor, so ColumnIndex.RowStatus is 6; changing one order without the others breaks
		/// the match.
		/// </summary>
		public enum ColumnIndex : int
		{
			SecurityGroupID = 0, Description, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus,
		}

		#region Constants
		private static readonly string _model = "Incident";
		/// <summary>
		/// Must stay above _selectCommandText because static initializers run in text order; a
		/// later declaration would leave the SELECT ending in 'FROM '.
		/// </summary>
		private static readonly string _tableName = "SecurityGroup";

		/// <summary>
		/// The identity column is left out of the insert text and its parameter list, so no value
		/// for it is sent on insert.
		/// </summary>
		private static readonly string _identityColumn = SecurityGroup.C_SECURITYGROUPID;
		private static readonly string[] _primaryKeyColumns = new string[] { SecurityGroup.C_SECURITYGROUPID };

		internal static readonly Elledor.DataAccess.Common.Column SecurityGroupIDCol = new Elledor.DataAccess.Common.Column(SecurityGroup.C_SECURITYGROUPID, "Int32", "@" + SecurityGroup.C_SECURITYGROUPID, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column DescriptionCol = new Elledor.DataAccess.Common.Column(SecurityGroup.C_DESCRIPTION, "String", "@" + SecurityGroup.C_DESCRIPTION, false, 25, false);
		internal static readonly Elledor.DataAccess.Common.Column OrgTraxIDCol = new Elledor.DataAccess.Common.Column(SecurityGroup.C_ORGTRAXID, "Int32", "@" + SecurityGroup.C_ORGTRAXID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowIDCol = new Elledor.DataAccess.Common.Column(SecurityGroup.C_ROWID, "Guid", "@" + SecurityGroup.C_ROWID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol = new Elledor.DataAccess.Common.Column(SecurityGroup.C_ROWCREATED, "DateTime", "@" + SecurityGroup.C_ROWCREATED, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowVersionCol = new Elledor.DataAccess.Common.Column(SecurityGroup.C_ROWVERSION, "DateTime", "@" + SecurityGroup.C_ROWVERSION, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowStatusCol = new Elledor.DataAccess.Common.Column(SecurityGroup.C_ROWSTATUS, "String", "@" + SecurityGroup.C_ROWSTATUS, false, 1, false);
		#endregion

		#region Dictionary
		/// <summary>
		/// Shared by every instance, since the constructor assigns this same dictionary to Columns;
		/// the static constructor fills it before any instance exists.
		/// </summary>
		internal static readonly System.Collections.Generic.IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict = new System.Collections.Generic.Dictionary<string, Elledor.DataAccess.Common.Column>();
		#endregion Dictionary

		#region CommandText properties
		private static readonly string _selectCommandText = "SELECT SecurityGroupID, Description, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus FROM " + _tableName;
		private static readonly string _insertCommandText = "INSERT INTO SecurityGroup(Description, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Description, @OrgTraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE SecurityGroup SET Description = @Description, OrgTraxID = @OrgTraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE SecurityGroupID = @SecurityGroupID";
		private static readonly string _deleteCommandText = "DELETE FROM SecurityGroup WHERE SecurityGroupID = @SecurityGroupID";
		#endregion CommandText properties

		#region Constructor
		static SecurityGroupTable()
		{
			// Static field initializers have already run here, so every Col field is built when it
			// is stored.
			ColumnsDict[SecurityGroup.C_SECURITYGROUPID] = SecurityGroupIDCol;
			ColumnsDict[SecurityGroup.C_DESCRIPTION] = DescriptionCol;
			ColumnsDict[SecurityGroup.C_ORGTRAXID] = OrgTraxIDCol;
			ColumnsDict[SecurityGroup.C_ROWID] = RowIDCol;
			ColumnsDict[SecurityGroup.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[SecurityGroup.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[SecurityGroup.C_ROWSTATUS] = RowStatusCol;
		} // static
		#endregion Constructor

		#region Methods
		/// <summary>
		/// Returns null for an unknown name, since TryGetValue leaves col at its default; the
		/// lookup is case-sensitive and a null name throws ArgumentNullException.
		/// </summary>
		public static Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			Elledor.DataAccess.Common.Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		///<summary>
		///Creates a new instance of this collection class.
		///</summary>
		public SecurityGroupTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new System.Data.DataColumn(SecurityGroup.C_SECURITYGROUPID, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityGroup.C_DESCRIPTION, typeof(string)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityGroup.C_ORGTRAXID, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityGroup.C_ROWID, typeof(System.Guid)));
			// Utc mode makes the DataTable keep RowCreated values as UTC; RowVersion below is set
			// the same way.
			_table.Columns.Add(new System.Data.DataColumn(SecurityGroup.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn(SecurityGroup.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn(SecurityGroup.C_ROWSTATUS, typeof(string)));
		} // ctor

		///<summary>
		///Adds a new instance to this Table and returns a corresponding object.
		///</summary>
		public SecurityGroup NewRow()
		{
			// DataTable.NewRow gives a row with this table's schema that is not yet in Rows;
			// AddNewRow is the path that also passes it to Add.
			System.Data.DataRow row = _table.NewRow();
			SecurityGroup obj = new SecurityGroup(this, row);
			return obj;
		}

		///<summary>
		///Convenience method to add a NewRow to this Table and return a corresponding object.
		///</summary>
		public SecurityGroup AddNewRow()
		{
			SecurityGroup obj = NewRow();
			Add(obj);
			return obj;
		}

		/// <summary>
		/// Each read wraps the DataRow in a new SecurityGroup, so two reads of one index give
		/// distinct objects over the same row.
		/// </summary>
		public SecurityGroup this[int idx]
		{
			get
			{
				System.Data.DataRow row = DataTable.Rows[idx];
				SecurityGroup obj = new SecurityGroup(this, row);
				return obj;
			}
		}

		public SecurityGroup SelectByPk(int SecurityGroupID)
		{
			SecurityGroup obj = null;
			// Searches only rows already loaded, not the database. The id becomes a quoted literal
			// such as SecurityGroupID = '42', which the filter converts to the int column, and
			// zero or several matches both give null.
			System.Data.DataRow[] dataRows = DataTable.Select(string.Format("SecurityGroupID = '{0}'", SecurityGroupID));
			if (dataRows != null && dataRows.Length == 1)
				obj = new SecurityGroup(this, dataRows[0]);
			return obj;
		}
		#endregion Methods

		#region ICommand methods
		/// <summary>
		/// Parameters follow the placeholder order of the insert text; update adds the same six and
		/// then the key, which sits in its WHERE clause.
		/// </summary>
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, DescriptionCol);
			AddParameter(command, OrgTraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		} // AddInsertParameters


		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, DescriptionCol);
			AddParameter(command, OrgTraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, SecurityGroupIDCol);
		} // AddUpdateParameters

		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, SecurityGroupIDCol);
		} // AddDeleteParameters
		#endregion ICommand

		#region Strongly-typed indexers
		/// <summary>
		/// Read-only list view: the setter calls NotSupported, and each get wraps the DataRow
		/// currently at that index.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<Elledor.DataAccess.Model.Incident.SecurityGroup>
		{
			public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table)
				: base(table)
			{ } // ctor

			public override Elledor.DataAccess.Model.Incident.SecurityGroup this[int index]
			{
				get { return new Elledor.DataAccess.Model.Incident.SecurityGroup(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			} // this[]
		} // class TypedReadOnlyTableWrapper

		/// <summary>
		/// A new wrapper is returned on each call; it reads DataTable.Rows at access time rather
		/// than holding a copy.
		/// </summary>
		public System.Collections.Generic.IList<Elledor.DataAccess.Model.Incident.SecurityGroup> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			} // get
		} // Rows
		#endregion

		#region Convenience methods
		public SecurityGroup FillByName(string name)
		{
			// Recycle runs before the new parameter is added, so conditions from an earlier fill
			// do not pile up.
			Recycle();
			// Filters on the Description column, built with an explicit string type and the
			// @Description name rather than from DescriptionCol; the value travels in the select
			// parameter while SelectWhereText holds only the clause.
			Elledor.DataAccess.Common.Parameter param = new Elledor.DataAccess.Common.Parameter(Elledor.DataAccess.Model.Incident.SecurityGroup.C_DESCRIPTION, Elledor.DataAccess.Common.Parameter.DataType.String, name, "@" + Elledor.DataAccess.Model.Incident.SecurityGroup.C_DESCRIPTION);
			AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			Fill();
			// Every matching row stays loaded; only the first is returned, or null when none
			// match.
			return DataTable.Rows.Count > 0 ? this[0] : null;
		} // FillByName

		/// <summary>
		/// Results are only loaded into this table, to be read through Rows or the indexer.
		/// </summary>
		public void FillByOrgTraxID(int orgTraxID)
		{
			Recycle();
			Elledor.DataAccess.Common.Parameter param = new Elledor.DataAccess.Common.Parameter(OrgTraxIDCol, orgTraxID);
			AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			Fill();
		} // FillByOrgTraxID

		/// <summary>
		/// Recycle runs first, so select parameters and rows left from a previous fill on this
		/// instance are cleared.
		/// </summary>
		public void FillByPk(int SecurityGroupID)
		{
			Recycle();
			Elledor.DataAccess.Common.Parameter param = new Elledor.DataAccess.Common.Parameter(SecurityGroupIDCol, SecurityGroupID);
			AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			Fill();
		} // FillByPk

		public void FillByPk(int[] PKs)
		{
			Recycle();
			// The ids are written into the WHERE text itself, so no select parameter is added;
			// when the helper returns null or empty, the method ends after Recycle without calling
			// Fill.
			string recordsToFind = Elledor.DataAccess.Common.DataUtility.ArrayToSQLInString<int>(SecurityGroup.C_SECURITYGROUPID, PKs);
			if (string.IsNullOrEmpty(recordsToFind)) return;
			this.SelectWhereText = " WHERE " + recordsToFind;
			Fill();
		} // FillByPk
		#endregion Convenience methods
	} // class SecurityGroupTable
} // namespace
