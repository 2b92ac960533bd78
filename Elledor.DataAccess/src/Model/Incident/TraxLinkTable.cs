/*
 * Describes the TraxLink table, whose rows link one Trax row to a parent Trax row under a
 * TraxLinkType, with a role and an active flag. The constructor wires the shared column dictionary
 * and SQL texts into the Table base class and builds the DataTable schema. Fill methods register
 * select parameters, compose SelectWhereText and call Fill. AddTraxLinkRow uses FillByTraxID to
 * load a Trax row's links of one type, deactivates those pointing to other parents and activates
 * or creates the one for the requested parent before calling Update. FillByCorrelation resolves
 * both Trax keys through a TraxTable on the same transaction before querying.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using Elledor.DataAccess.Common;
using System.Security.Permissions;
using System.Text;

namespace Elledor.DataAccess.Model.Incident
{
	public class TraxLinkTable : Table
	{
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "TraxLink";
		/// <summary>
		/// TraxLinkID is the identity column and the sole primary key, so inserts omit it and
		/// updates and deletes filter on it.
		/// </summary>
		private static readonly string _identityColumn = TraxLink.C_TRAXLINKID;
		private static readonly string[] _primaryKeyColumns = {TraxLink.C_TRAXLINKID };
		/// <summary>
		/// The enum order matches the select list and the DataColumns added in the constructor.
		/// </summary>
		public enum ColumnNames {TraxLinkID,TraxID,ParentTraxID,LinkTypeRefID,Role,IsActive,RowID,RowCreated,RowVersion,RowStatus}
		internal static readonly Column TraxLinkIDCol			= new Column(TraxLink.C_TRAXLINKID, DbType.Int32.ToString(), "@" + TraxLink.C_TRAXLINKID, false, 0);
		internal static readonly Column TraxIDCol			= new Column(TraxLink.C_TRAXID, DbType.Int32.ToString(), "@" + TraxLink.C_TRAXID, false, 0);
		internal static readonly Column ParentTraxIDCol			= new Column(TraxLink.C_PARENTTRAXID, DbType.Int32.ToString(), "@" + TraxLink.C_PARENTTRAXID, false, 0);
		/// <summary>
		/// LinkTypeRefID stores the integer value of TraxLinkType. The fill methods and
		/// AddTraxLinkRow cast the enum to int before using it.
		/// </summary>
		internal static readonly Column LinkTypeRefIDCol			= new Column(TraxLink.C_LINKTYPEREFID, DbType.Int32.ToString(), "@" + TraxLink.C_LINKTYPEREFID, true, 0, true);
		internal static readonly Column RoleCol			= new Column(TraxLink.C_ROLE, DbType.String.ToString(), "@" + TraxLink.C_ROLE, true, 20, true);
		internal static readonly Column IsActiveCol			= new Column(TraxLink.C_ISACTIVE, DbType.Boolean.ToString(), "@" + TraxLink.C_ISACTIVE, false, 0, true);
		internal static readonly Column RowIDCol			= new Column(TraxLink.C_ROWID, DbType.Guid.ToString(), "@" + TraxLink.C_ROWID, false, 0);
		internal static readonly Column RowCreatedCol			= new Column(TraxLink.C_ROWCREATED, DbType.DateTime.ToString(), "@" + TraxLink.C_ROWCREATED, false, 0, true);
		internal static readonly Column RowVersionCol			= new Column(TraxLink.C_ROWVERSION, DbType.DateTime.ToString(), "@" + TraxLink.C_ROWVERSION, false, 0, true);
		internal static readonly Column RowStatusCol			= new Column(TraxLink.C_ROWSTATUS, DbType.String.ToString(), "@" + TraxLink.C_ROWSTATUS, false, 1);
		/// <summary>
		/// This dictionary is shared by all instances, filled once by the static constructor and
		/// assigned to base.Columns by each instance.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
		/// <summary>
		/// Returns the default value instead of throwing for a name that is not in ColumnsDict.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}
		static TraxLinkTable()
		{
			ColumnsDict[TraxLink.C_TRAXLINKID]	 = TraxLinkIDCol;
			ColumnsDict[TraxLink.C_TRAXID]	 = TraxIDCol;
			ColumnsDict[TraxLink.C_PARENTTRAXID]	 = ParentTraxIDCol;
			ColumnsDict[TraxLink.C_LINKTYPEREFID]	 = LinkTypeRefIDCol;
			ColumnsDict[TraxLink.C_ROLE]	 = RoleCol;
			ColumnsDict[TraxLink.C_ISACTIVE]	 = IsActiveCol;
			ColumnsDict[TraxLink.C_ROWID]	 = RowIDCol;
			ColumnsDict[TraxLink.C_ROWCREATED]	 = RowCreatedCol;
			ColumnsDict[TraxLink.C_ROWVERSION]	 = RowVersionCol;
			ColumnsDict[TraxLink.C_ROWSTATUS]	 = RowStatusCol;
		}

		// CommandText strings that are used to build the SqlCommand objects for each action.
		private static readonly string _selectCommandText = "SELECT TraxLinkID, TraxID, ParentTraxID, LinkTypeRefID, Role, IsActive, RowID, RowCreated, RowVersion, RowStatus FROM TraxLink";
		private static readonly string _insertCommandText = "INSERT INTO TraxLink(TraxID, ParentTraxID, LinkTypeRefID, Role, IsActive, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @ParentTraxID, @LinkTypeRefID, @Role, @IsActive, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// Every non-identity column is rewritten from the row, keyed by TraxLinkID.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE TraxLink SET TraxID = @TraxID, ParentTraxID = @ParentTraxID, LinkTypeRefID = @LinkTypeRefID, Role = @Role, IsActive = @IsActive, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxLinkID = @TraxLinkID";
		private static readonly string _deleteCommandText = "DELETE FROM TraxLink WHERE TraxLinkID = @TraxLinkID";

		/// <summary>
		/// Fills the table using the rows indicated by a key.  
		/// </summary>
		public void FillByParentTraxID(int parentTraxID, TraxLinkType linkType, bool clearTable)
		{
			// The clearTable flag is passed straight to Clear.
			this.Clear(clearTable);
			Parameter parameter = new Parameter(ParentTraxIDCol, parentTraxID);
			// Only active links match. The filter on IsActive is always true here.
			Parameter isActiveParameter = new Parameter(IsActiveCol, true);
			Parameter linkTypeParameter = new Parameter(LinkTypeRefIDCol, (int)linkType);
			AddSelectParameter(parameter);
			AddSelectParameter(isActiveParameter);
			AddSelectParameter(linkTypeParameter);
			var parameterClause = parameter.Clause;
			var isActiveParameterClause = isActiveParameter.Clause;
			var linkTypesParameterClause = linkTypeParameter.Clause;
			// The capacity is the three clause lengths plus 17, which covers " where " (7) and two
			// " and " (5 each). For example, clauses of 20, 18 and 22 characters give 77.
			SelectWhereText = new StringBuilder(parameterClause.Length + isActiveParameterClause.Length + linkTypesParameterClause.Length + 17)
									.Append(" where ")
									.Append(parameterClause)
									.Append(" and ")
									.Append(isActiveParameterClause)
									.Append(" and ")
									.Append(linkTypesParameterClause)
									.ToString();
			this.Fill();
		}


		/// <summary>
		/// Fills the table using the rows indicated by a key.  
		/// </summary>
		public void FillByUniqueID(int traxID, int parentTraxID, TraxLinkType traxLinkType)
		{
			// Only the select parameters are reset. Unlike the other fill methods, this one does
			// not call Clear, and it applies no IsActive filter, so inactive links match too.
			ClearSelectParameters();
			Parameter traxIDParameter = new Parameter(TraxIDCol, traxID);
			Parameter parentTraxIDParameter = new Parameter(ParentTraxIDCol, parentTraxID);
			Parameter linkTypeRefIDParameter = new Parameter(LinkTypeRefIDCol, (int)traxLinkType);
			AddSelectParameter(traxIDParameter);
			AddSelectParameter(parentTraxIDParameter);
			AddSelectParameter(linkTypeRefIDParameter);
			var traxIDParameterClause = traxIDParameter.Clause;
			var parentTraxIDParamaterClause = parentTraxIDParameter.Clause;
			var linkTypeRefIDParameteClause = linkTypeRefIDParameter.Clause;
			// This StringBuilder overload starts with " WHERE " and takes the capacity. The 17
			// covers " WHERE " (7) plus two " AND " (5 each).
			SelectWhereText = new StringBuilder(" WHERE ", traxIDParameterClause.Length + parentTraxIDParamaterClause.Length + linkTypeRefIDParameteClause.Length + 17)
				.Append(traxIDParameterClause)
				.Append(" AND ")
				.Append(parentTraxIDParamaterClause)
				.Append(" AND ")
				.Append(linkTypeRefIDParameteClause)
				.ToString();
			this.Fill();
		}

		/// <summary>
		/// A null traxLinkType or isActive adds no filter for that column, so only the TraxID
		/// condition always applies.
		/// </summary>
		public void FillByTraxID(int traxID, TraxLinkType? traxLinkType = null, bool? isActive = null, bool clearTable = false ) 
		{
			Clear(clearTable);
			var traxIDParamater = new Parameter(TraxIDCol, traxID);
			AddSelectParameter( traxIDParamater );
			// The starting capacity of 32 is only an initial size, and the builder grows as
			// clauses are appended.
			var whereClause = new StringBuilder(" where ", 32)
					.AppendClause(traxIDParamater);
			if(isActive.HasValue) 
			{
				// At this point isActive has a value, so the parameter filters on either true or
				// false.
				var isActiveParameter = new Parameter(IsActiveCol, isActive);
				AddSelectParameter(isActiveParameter);
				whereClause.Append(" and ")
					.AppendClause(isActiveParameter);
			}
				
			if(traxLinkType.HasValue) {

				// The nullable enum is unwrapped and cast to int to match the Int32 LinkTypeRefID
				// column.
				var traxLinkTypeParameter = new Parameter(LinkTypeRefIDCol, (int) traxLinkType.Value); 
				AddSelectParameter( traxLinkTypeParameter );
				whereClause.Append(" and ")
					.AppendClause(traxLinkTypeParameter);
			}
			SelectWhereText = whereClause.ToString();
			Fill();
		} 

		public TraxLink AddTraxLinkRow( int traxID, int parentTraxID, TraxLinkType traxLinkType, string role ) 
		{
			// Loads every link of this Trax and type, active or not, because no isActive filter is
			// passed, and asks Clear to reset the table.
			FillByTraxID( traxID, traxLinkType: traxLinkType, clearTable: true );
			TraxLink matchingRow = null;
			// For example, if the loaded rows have parents 7 and 9 and parentTraxID is 9, the row
			// for 7 is deactivated and the row for 9 becomes matchingRow.
			foreach(var row in Rows) 
			{
				// If several loaded rows share parentTraxID, the last one iterated becomes
				// matchingRow and the earlier ones are left unchanged.
				if(row.ParentTraxID == parentTraxID)
					matchingRow = row;
				else
					row.IsActive = false;
			}
			// If no link to this parent exists yet, a new row is added carrying the type, parent
			// and Trax IDs. TraxLinkID is left for the identity column.
			if(matchingRow == null) 
			{
				matchingRow = AddNewRow();
				matchingRow.LinkTypeRefID = (int) traxLinkType;
				matchingRow.ParentTraxID = parentTraxID;
				matchingRow.TraxID = traxID;
			}
			// A matched row that was inactive is reactivated here.
			matchingRow.IsActive = true;
			// A null or empty role leaves any existing role unchanged.
			if(!string.IsNullOrEmpty(role))
				matchingRow.Role = role;
			// One Update call writes the deactivations together with the new or reactivated link.
			Update();
			return matchingRow;
		}

		/// <summary>
		/// correlateRows must have at least two elements. Index 0 resolves to TraxID and index 1 to
		/// ParentTraxID.
		/// </summary>
		public override void FillByCorrelation(DataRow[] correlateRows, DataSet inSet, ref int?[] ids)
		{
			if ((correlateRows[0] == null) || (correlateRows[1] == null)) {
				throw new Exception("FillByCorrelation Error - Attempt to Correllate null Row!");
			}
			// The TraxTable shares this table's Transaction and KeyDict, so GetSyncPk resolves
			// keys within the same transaction and key map.
			TraxTable t1 = new TraxTable();
			t1.Transaction = this.Transaction;
			t1.KeyDict = this.KeyDict;
			// The resolved keys are written into the caller's ids array. They are already set if
			// the check below throws.
			ids[0] = t1.GetSyncPk(correlateRows[0], inSet);
			ids[1] = t1.GetSyncPk(correlateRows[1], inSet);
			if ((ids[0].HasValue == false) || (ids[1].HasValue == false)) {
				throw new Exception("FillByCorrelation Error - Attempt to Correllate Rows - Not Found!");
			}
			// Once both keys are known, the table is cleared and filled with the links matching
			// that TraxID and ParentTraxID pair.
			this.Clear();
			Parameter primaryKeyParameter0 = new Parameter(TraxIDCol, ids[0].Value);
			this.AddSelectParameter(primaryKeyParameter0);
			Parameter primaryKeyParameter1 = new Parameter(ParentTraxIDCol, ids[1].Value);
			this.AddSelectParameter(primaryKeyParameter1);
			SelectWhereText = " WHERE " + primaryKeyParameter0.Clause + " AND " + primaryKeyParameter1.Clause; 
			this.Fill();
		}

		public TraxLinkTable()
			: base(_model, _tableName)
		{
			base.IdentityColumn = _identityColumn;
			base.PrimaryKeyColumns = _primaryKeyColumns;
			base.Columns = ColumnsDict;
			base.SelectCommandText = _selectCommandText;
			base.InsertCommandText = _insertCommandText;
			base.UpdateCommandText = _updateCommandText;
			base.DeleteCommandText = _deleteCommandText;
			// DataTable columns
			_table.Columns.Add(new DataColumn(TraxLink.C_TRAXLINKID, typeof(System.Int32) ));
			_table.Columns.Add(new DataColumn(TraxLink.C_TRAXID, typeof(System.Int32) ));
			_table.Columns.Add(new DataColumn(TraxLink.C_PARENTTRAXID, typeof(System.Int32) ));
			_table.Columns.Add(new DataColumn(TraxLink.C_LINKTYPEREFID, typeof(System.Int32) ));
			_table.Columns.Add(new DataColumn(TraxLink.C_ROLE, typeof(System.String) ));
			_table.Columns.Add(new DataColumn(TraxLink.C_ISACTIVE, typeof(System.Boolean) ));
			_table.Columns.Add(new DataColumn(TraxLink.C_ROWID, typeof(System.Guid) ));
			// RowCreated and RowVersion are held in UTC mode.
			DataColumn col0 = new DataColumn(TraxLink.C_ROWCREATED, typeof(DateTime));
			col0.DateTimeMode = DataSetDateTime.Utc;
			_table.Columns.Add(col0);
			DataColumn col1 = new DataColumn(TraxLink.C_ROWVERSION, typeof(DateTime));
			col1.DateTimeMode = DataSetDateTime.Utc;
			_table.Columns.Add(col1);
			_table.Columns.Add(new DataColumn(TraxLink.C_ROWSTATUS, typeof(System.String) ));
		}
		/// <summary>
		/// Creates a typed wrapper over a DataRow that is not yet added. AddNewRow adds it through
		/// the base Add.
		/// </summary>
		public TraxLink NewRow()
		{
			DataRow row = _table.NewRow();
			return new TraxLink(this, row);
		}

		public TraxLink AddNewRow()
		{
			TraxLink newRow = NewRow();
			Add(newRow);
			return newRow;
		}

		/// <summary>
		/// Each access wraps the DataRow in a new TraxLink object.
		/// </summary>
		public TraxLink this[int idx]
		{
			get
			{	
				DataRow row = this.DataTable.Rows[idx];
				TraxLink typedRow = new TraxLink(this, row);
				return typedRow;
			}
		}

		/// <summary>
		/// Gets an existing TraxLink row using the Primary Key value.
		/// </summary>
		public TraxLink SelectByPk(
			int TraxLinkID)
		{
			TraxLink row = null;
			// Searches only loaded rows, using a quoted key literal such as "TraxLinkID = '3'".
			// Anything other than exactly one match gives null.
			DataRow[] rows = this.DataTable.Select(String.Format("TraxLinkID = '{0}'", TraxLinkID));
			if (rows != null && rows.Length == 1)
				row = new TraxLink(this, rows[0]);
			return row;
		}

		/// <summary>
		/// The parameters follow the order of the VALUES list, with the identity column excluded.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxIDCol);
			AddParameter(command, ParentTraxIDCol);
			AddParameter(command, LinkTypeRefIDCol);
			AddParameter(command, RoleCol);
			AddParameter(command, IsActiveCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// TraxLinkID is added last because it supplies the WHERE clause.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxIDCol);
			AddParameter(command, ParentTraxIDCol);
			AddParameter(command, LinkTypeRefIDCol);
			AddParameter(command, RoleCol);
			AddParameter(command, IsActiveCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, TraxLinkIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxLinkIDCol);
		}

		/// <summary>
		/// Each read returns a new read-only wrapper over the current rows.
		/// </summary>
		public IList<TraxLink> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

		/// <summary>
		/// Unlike FillByParentTraxID, this method does not call Clear before adding its parameter.
		/// </summary>
		public void FillByPk(
			int TraxLinkID)
		{
			Parameter parameter = new Parameter(TraxLinkIDCol, TraxLinkID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			this.Fill();
		}

		/// <summary>
		/// Both relations point to Trax through Trax.C_TRAXID, first from TraxID and then from
		/// ParentTraxID, the same order FillByCorrelation uses. Each read builds new Relation and
		/// TraxTable objects.
		/// </summary>
		public override Relation[] ForeignRelations 
		{
			get  
			{
				return new Relation[] 
				{
					new Relation("FR_TraxLink.TraxID.Trax", new TraxTable(), 
						"Trax", Trax.C_TRAXID, this.TableName, TraxLink.C_TRAXID, "ToOne", "Correlation"), 
					new Relation("FR_TraxLink.ParentTraxID.Trax", new TraxTable(), 
						"Trax", Trax.C_TRAXID, this.TableName, TraxLink.C_PARENTTRAXID, "ToOne", "Correlation"), 
				};
			}
		}


		/// <summary>
		/// This table has no parent relation.
		/// </summary>
		public override Relation ParentRelation { get { return null; } }

		/// <summary>
		/// The array is always empty because the table declares no child relations.
		/// </summary>
		public override Relation[] ChildRelations 
		{
			get  
			{
				return new Relation[] 
				{
				};
			}
		}

		/// <summary>
		/// The wrapper creates a TraxLink for each read, and its setter always calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxLink>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) {}
			
			public override TraxLink this[int index]
			{
				get { return new TraxLink(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
	} // End of TraxLinkTable class

} // End of namespace
