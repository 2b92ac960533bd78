/*
 * Loads, searches and saves rows of the TraxAssignment table on top of the shared Table base
 * class, keeping the loaded rows in an in-memory DataTable. The static constructor builds the
 * column descriptors and SQL text once, and each instance copies them and defines its DataTable
 * schema. Most Fill methods set SelectWhereText, sometimes with bound select parameters, and then
 * call Fill; the Select methods search only rows already in memory. The Add and Update helpers
 * look a row up first, create a new Trax through TraxTable (on the same Transaction) when none
 * exists, and then call Update. SyncParent merges an incoming DataSet into this table and its
 * parent Trax table and records each old-to-new key pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Views.Incident;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Data access layer for "TraxAssignment"
	/// </summary>
	[Serializable]
	public class TraxAssignmentTable: Table {
		///<summary>
		///Non-publicly-settable values used to create objects
		///</summary>
		static readonly string _model;
		/// <summary>
		/// Set once by the static constructor; the instance constructor copies them into the base
		/// class properties.
		/// </summary>
		static readonly string _tableName;
		static readonly string _identityColumn;
		/// <summary>
		/// TraxID is the only key column, and SyncParent reads PrimaryKeyColumns[0] as the key it
		/// records in the mapping.
		/// </summary>
		static readonly string[] _primaryKeyColumns;
		
		/// <summary>
		/// Column descriptors shared by every instance; they are used to bind select parameters and
		/// insert, update and delete command parameters by name.
		/// </summary>
		internal static readonly Column TraxIDCol;
		internal static readonly Column IdentityCodeCol;
		internal static readonly Column LevelCol;
		internal static readonly Column DescriptionCol;
		internal static readonly Column OrgTraxIDCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
		/// <summary>
		/// Maps each column name to its descriptor; GetColumn reads it and the constructor hands it
		/// to Columns.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict;

		/// <summary>
		/// Command text handed to each instance; the where texts built below begin with a space,
		/// and FillByIncidentAssignmentID's starts with an alias, so they can follow the SELECT's
		/// FROM clause.
		/// </summary>
		static readonly String _selectCommandText;
		static readonly String _insertCommandText;
		static readonly String _updateCommandText;
		static readonly String _deleteCommandText;

		/// <summary>
		/// Lists the nine columns in the same order as the DataTable schema and the command text.
		/// </summary>
		public enum ColumnEnum
		{
			TraxID,
			IdentityCode,
			Level,
			Description,
			OrgTraxID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}
		
		#region Custom Code 2
    /// <summary>
    /// Asks the view for the TraxIDs linked to the incident as Assignment references, reads TraxID
    /// from each returned row and loads those rows with the array form of FillByPk, which clears
    /// the table first. When the view returns no rows, nothing is cleared or loaded.
    /// </summary>
    public void FillByIncident(int incidentID) {
      TraxIDsByIncidentView vw = new TraxIDsByIncidentView();
      // The view joins this table's transaction, so it can read rows written earlier in the same
      // transaction.
      vw.Transaction = this.Transaction;

      vw.Fill(incidentID, Enum_ReferenceTraxType.Assignment);
      if (vw.DataTable.Rows.Count > 0)
      {
        List<int> traxIDs  = new List<int>();
        foreach (DataRow dr in vw.DataTable.Rows)
        {
          traxIDs.Add(DataUtility.ReadInt32(dr[Trax.C_TRAXID]));
        }
        if (traxIDs.Count > 0)
          this.FillByPk(traxIDs.ToArray());
      }
    }
		/// <summary>
		/// Clears the table and loads every row whose TraxID is in the array, with the ID list
		/// written into the where text by DataUtility.
		/// </summary>
		public void FillByPk(int[] TraxIDs) {
			Clear();


			string whereClause = DataUtility.ArrayToSQLInString<int>(TraxAssignment.C_TRAXID, TraxIDs);

			// When the helper returns an empty clause, Fill is skipped, so the table is left empty
			// instead of being filled with every row.
			if (!string.IsNullOrEmpty(whereClause))
      {
        this.SelectWhereText = string.Format(" WHERE {0}", whereClause);
        Fill();
      }
				
			return;
		}

		/// <summary>
		/// With clearTable false, rows already held are kept; idx records the count before Fill so
		/// the first newly loaded row is returned. Example: 3 rows held and one row loaded gives
		/// this[3]; no new row gives null.
		/// </summary>
		public TraxAssignment FillByPk(int traxID, bool clearTable) {
			Clear(clearTable);

			Elledor.DataAccess.Common.Parameter parameter = new Parameter(TraxIDCol, traxID);
			string clause = parameter.Clause;
			this.AddSelectParameter(parameter);

			// The extra capacity of 7 is the length of " where ".
			SelectWhereText = new StringBuilder(clause.Length + 7).Append(" where ").Append(clause).ToString();
			int idx = DataTable.Rows.Count;
			Fill();
			return (                  DataTable.Rows.Count > idx) ? this[idx] : null;
		}
		
		/// <summary>
		/// Writes the level values straight into the where text and orders the rows by description.
		/// Example: {2, 5} gives "IN (2 ,5)", {4} uses "= 4", and an empty array drops the WHERE,
		/// so every row is loaded in description order.
		/// </summary>
		public void FillByReferenceLevel(int[] Levels) {
			StringBuilder wherein = null;

			if (Levels.Length > 1)
			{
				wherein = new StringBuilder();
				foreach (int lvl in Levels)
				{
					if (wherein.Length > 0)
						wherein.Append(" ,");
					wherein.Append(lvl.ToString());
				}

        SelectWhereText = string.Concat(" WHERE ", TraxAssignment.C_LEVEL, " IN (", wherein.ToString(), ") ORDER BY ", TraxAssignment.C_DESCRIPTION);
			}
			else if (Levels.Length == 1)
				SelectWhereText = string.Concat(" WHERE ", TraxAssignment.C_LEVEL, " = ", Levels[0].ToString(), " ORDER BY ", TraxAssignment.C_DESCRIPTION);
			else
				SelectWhereText = " ORDER BY " + TraxAssignment.C_DESCRIPTION;	

			Fill();

			return;
		}

		/// <summary>
		/// Clears the table before loading; see the three-argument overload.
		/// </summary>
		public TraxAssignment FillByDescription(string description, int? orgTraxID) {
			return this.FillByDescription(description, orgTraxID, true);
		}

		/// <summary>
		/// Binds description against the IdentityCode column and orgTraxID against OrgTraxID, joins
		/// both clauses with "and", and returns the first row this call loaded, or null when none
		/// was loaded.
		/// </summary>
		public TraxAssignment FillByDescription(string description, int? orgTraxID, bool clearTable) {
			this.Clear(clearTable);

			Elledor.DataAccess.Common.Parameter parameter = new Parameter(IdentityCodeCol, description);
			string clause = parameter.Clause;
			this.AddSelectParameter(parameter);

			Elledor.DataAccess.Common.Parameter parameter2 = new Parameter(OrgTraxIDCol, orgTraxID);
			string clause2 = parameter2.Clause;
			this.AddSelectParameter(parameter2);

			// 12 extra characters cover " where " (7) and " and " (5).
			this.SelectWhereText = new StringBuilder(clause.Length + clause2.Length + 12).Append(" where ").Append(clause).Append(" and ").Append(clause2).ToString();
			int idx = this.DataTable.Rows.Count;
			this.Fill();
			return (this.DataTable.Rows.Count > idx) ? this[idx] : null;
		}

    public TraxAssignment FillByIdentityCode(string identityCode, int? orgTraxID)
    {
      return this.FillByIdentityCode(identityCode, orgTraxID, true);
    }

    /// <summary>
    /// Same lookup as FillByDescription with an identity code, binding IdentityCode and OrgTraxID,
    /// and returning the first row loaded by this call or null.
    /// </summary>
    public TraxAssignment FillByIdentityCode(string identityCode, int? orgTraxID, bool clearTable)
    {
      this.Clear(clearTable);

      Elledor.DataAccess.Common.Parameter parameter = new Parameter(IdentityCodeCol, identityCode);
      string clause = parameter.Clause;
      this.AddSelectParameter(parameter);

      Elledor.DataAccess.Common.Parameter parameter2 = new Parameter(OrgTraxIDCol, orgTraxID);
      string clause2 = parameter2.Clause;
      this.AddSelectParameter(parameter2);

      this.SelectWhereText = new StringBuilder(clause.Length + clause2.Length + 12).Append(" where ").Append(clause).Append(" and ").Append(clause2).ToString();
      int idx = this.DataTable.Rows.Count;
      this.Fill();
      return (this.DataTable.Rows.Count > idx) ? this[idx] : null;
    }

		/// <summary>
		/// Searches only the rows already in memory with a DataTable.Select filter and never
		/// queries the database. A null orgTraxID matches rows whose OrgTraxID "is null"; a value
		/// such as 42 matches "= 42". It returns the first match, or null.
		/// </summary>
		public TraxAssignment SelectByDescription(string description, int? orgTraxID) {
			// str is used only to size the builder; the text itself goes through AppendSqlString,
			// which writes description into the filter.
			string str = description ?? string.Empty;
			string name = IdentityCodeCol.Name;
			string name2 = OrgTraxIDCol.Name;

			StringBuilder builder = new StringBuilder(str.Length + name.Length + name2.Length + 0x1c).Append(name).Append(" = ");
			DataUtility.AppendSqlString(builder, description);
			builder.Append(" and ").Append(name2);

			if (orgTraxID.HasValue)
				builder.Append(" = ").Append(orgTraxID.Value);
			else
				builder.Append(" is null");

			DataRow[] rows = DataTable.Select(builder.ToString());

			return rows.Length > 0 ? new TraxAssignment(this, rows[0]) : null;
		}

    /// <summary>
    /// Clears the table and loads every assignment whose OrgTraxID equals the bound value.
    /// </summary>
    public void FillByOrganizationID(int orgTraxID)
    {
      this.Clear();

      Parameter p1 = new Parameter(TraxAssignmentTable.OrgTraxIDCol, orgTraxID);
      this.AddSelectParameter(p1);

      this.SelectWhereText = string.Format(" WHERE {0}", p1.Clause);

      this.Fill();

    }

    /// <summary>
    /// Appends to the existing selection without clearing it and returns the first row loaded by
    /// this call, which throws if nothing was loaded.
    /// </summary>
    public TraxAssignment FillByIncidentAssignmentID(int incidentAssignmentID)
    {

      // The parameter is tied to the alias "ia", so its clause refers to the IncidentAssignment
      // row inside the subquery.
      Elledor.DataAccess.Common.Parameter p1 = new Parameter(IncidentAssignmentTable.IncidentAssignmentIDCol, incidentAssignmentID, Parameter.Operator.EQ, "ia");
      this.AddSelectParameter(p1);

      StringBuilder whereClause = new StringBuilder();
      // " a" aliases TraxAssignment, so the correlated EXISTS keeps assignments whose TraxID
      // matches an IncidentAssignment's AssignmentTraxID.
      whereClause.Append(" a where exists (select 1 from IncidentAssignment ia where a.TraxID = ia.AssignmentTraxID AND ");
      whereClause.Append(p1.Clause);
      whereClause.Append(")");

      this.SelectWhereText = whereClause.ToString();
      int idx = this.DataTable.Rows.Count;
      this.Fill();

      // idx is the row count before Fill, so this is the first row added by this call.
      return this[idx];
    }

    /// <summary>
    /// Looks the name up by IdentityCode with no organization; a match is returned unchanged
    /// without Update. Otherwise a new row is added; a traxID of 0 makes a new Assignment Trax
    /// named after name, and Update saves the row.
    /// </summary>
    public TraxAssignment AddTraxAssignment(int traxID, string orgState, string orgType, string orgID, string orgName, string name, string identityCode, int level, bool isMachineRead)
    {
      base.DataTable.Clear();
      TraxAssignment newDr = this.FillByDescription(name, null);
      if (newDr == null)
      {
        newDr = this.AddNewRow();
        if (traxID == 0)
        {
          TraxTable trx = new TraxTable();
          trx.Transaction = this.Transaction;
          newDr.TraxID = trx.GetNewTrax(TraxType.Assignment, name, isMachineRead).TraxID;
        }
        else newDr.TraxID = traxID;
        newDr.OrgTraxID = int.MinValue;// make sure there is no ORgTraxID for row.
        newDr.IdentityCode = identityCode;
        newDr.Description = name;
        // Only int.MinValue and 0 become 1. Example: 0 is stored as 1 and 7 stays 7.
        newDr.Level = ((level == int.MinValue) || (level == 0)) ? 1 : level;
        this.Update();
      }
      return newDr;
    }

    /// <summary>
    /// Loads the row by TraxID. If none is found, a row is added with the given key, or with a new
    /// Assignment Trax when traxID is int.MinValue or 0. In both cases organization, identity code,
    /// description and level are overwritten and saved.
    /// </summary>
    public TraxAssignment AddUpdateTraxAssignment(int traxID, int orgTraxID, string name, string identityCode, int level, bool isMachineRead, bool isTeam)
    {
      base.DataTable.Clear();
      this.FillByPk(traxID);
      TraxAssignment newDr = null;
      // FillByPk(int) does not clear, so the earlier DataTable.Clear is what makes this count
      // reflect only the keyed lookup.
      if (this.DataTable.Rows.Count == 0)
      {
        newDr = this.AddNewRow();
        if ((traxID == int.MinValue) || (traxID == 0))
        {
          TraxTable trx = new TraxTable();
          trx.Transaction = this.Transaction;
          newDr.TraxID = trx.GetNewTrax(TraxType.Assignment, name, isMachineRead).TraxID;
        }
        else
        {
          newDr.TraxID = traxID;
        }
      }
      else
      {
        newDr = this[0];
      }
      newDr.OrgTraxID = orgTraxID;
      newDr.IdentityCode = identityCode;
      newDr.Description = name;
      newDr.Level = ((level == int.MinValue) || (level == 0)) ? 1 : level;

      this.Update();

      return newDr;
    }
    
    /// <summary>
    /// Looks the row up by identity code, scoped to orgTraxID only for teams and to a null
    /// organization otherwise. A new row gets a Team or Assignment Trax created without a name.
    /// Found or new, description and level are overwritten and Update runs.
    /// </summary>
    public TraxAssignment AddTraxAssignment(int orgTraxID, string identityCode, string name, int level, bool forTeam, bool isMachineRead)
    {
      TraxAssignment newDr = this.FillByIdentityCode(identityCode, (forTeam) ? orgTraxID : (int?)null);

      if (newDr == null)
      {
        newDr = this.AddNewRow();
        newDr.Description = name;
        newDr.IdentityCode = identityCode;
        TraxType traxType;
        if (forTeam)
        {
          newDr.OrgTraxID = orgTraxID;
          traxType = TraxType.Team;
        }
        else
        {
          traxType = TraxType.Assignment;
        }
        newDr.TraxID = new TraxTable() { Transaction = this.Transaction }.GetNewTrax(traxType, null, isMachineRead).TraxID;
      }

      newDr.Description = name;
      // Any level below 1 is stored as 1. Example: 0 and -5 become 1, and 3 stays 3.
      newDr.Level = (level < 1) ? 1 : level;
      this.Update();
      return newDr;
    }

    /// <summary>
    /// Uses the same lookup as the previous overload, but only a new row is filled and saved; an
    /// existing match is returned with no field changes and no Update.
    /// </summary>
    public TraxAssignment AddUpdateTraxAssignment(int orgTraxID, string identityCode, string name, int level, bool forTeam, bool isMachineRead)
    {
      TraxAssignment newDr = this.FillByIdentityCode(identityCode, (forTeam) ? orgTraxID : (int?)null);

      if (newDr == null)
      {
        newDr = this.AddNewRow();
        newDr.Description = name;
        newDr.IdentityCode = identityCode;
        newDr.Level = (level < 1) ? 1 : level;
        TraxType traxType;
        if (forTeam)
        {
          newDr.OrgTraxID = orgTraxID;
          traxType = TraxType.Team;
        }
        else
        {
          traxType = TraxType.Assignment;
        }
        newDr.TraxID = new TraxTable() { Transaction = this.Transaction }.GetNewTrax(traxType, null, isMachineRead).TraxID;
        this.Update();
      }
      return newDr;
    }

    /// <summary>
    /// Looks the row up by logical key with FillByLk, where int.MinValue leaves out the
    /// organization parameter for non-team rows. A new row gets a Trax created from barcodeData; an
    /// existing row keeps its fields except Level. Update runs either way.
    /// </summary>
    public TraxAssignment AddUpdateTraxAssignment(string barcodeData, int orgTraxID, string identityCode, string Name, int level, bool forTeam, bool isMachineRead)
    {
      // FillByLk does not clear rows, so this Clear keeps the Rows.Count check below limited to
      // this lookup.
      DataTable.Clear();
      TraxType traxType;
      if (forTeam) {
        FillByLk(identityCode, orgTraxID);
        traxType = TraxType.Team;
      }
      else {
        FillByLk(identityCode, int.MinValue);
        traxType = TraxType.Assignment;
      }

      TraxAssignment assignment;
      if (DataTable.Rows.Count == 0)
      {
        TraxTable trx = new TraxTable();
        trx.Transaction = this.Transaction;
        assignment = AddNewRow();
        assignment.TraxID = trx.GetNewTrax(traxType, barcodeData, isMachineRead).TraxID;
        assignment.IdentityCode = identityCode;
        assignment.Description = Name;
        assignment.OrgTraxID = forTeam ? orgTraxID : int.MinValue;
      }
      else
        assignment = this[0];

      // Same rule as the other overloads: only int.MinValue and 0 become 1.
      assignment.Level = ((level == int.MinValue) || (level == 0)) ? 1 : level;
      Update();
      return assignment;
    }

    /// <summary>
    /// Finds or creates an assignment in three steps: search the cached table's rows in memory,
    /// then query the database while keeping those rows (clearTable false), then create a row. The
    /// TableCache returns the shared table, so later calls find rows loaded or added here.
    /// </summary>
    public static TraxAssignment GetOrCreateAssignment(
      string description
      , int level
      , bool isMachineRead
      , int? orgTraxID
      , TableCache cache)
    {
      TraxAssignmentTable table = cache.GetTable<TraxAssignmentTable>(false);

      TraxAssignment assignment = table.SelectByDescription(description, orgTraxID);

      if (assignment == null)
      {
        assignment = table.FillByDescription(description, orgTraxID, false);
        if (assignment == null)
        {
          // A non-null orgTraxID makes a Team Trax; otherwise an Assignment Trax is made.
          Trax trax = cache.GetTable<TraxTable>(false).GetNewTrax(orgTraxID != null ? TraxType.Team : TraxType.Assignment, null, isMachineRead);
          assignment = table.AddNewRow();
          assignment.Description = description;
          // The description also serves as the identity code, which is the column the two lookups
          // above match on.
          assignment.IdentityCode = description;
          // The level is stored as given; it is not raised to 1 as in the other helpers.
          assignment.Level = level;
          assignment.TraxID = trax.TraxID;
          if (orgTraxID != null)
            assignment.OrgTraxID = orgTraxID.Value;
          table.Update();
        }
      }

      return assignment;
    }

    /// <summary>
    /// Replaces the whole select command with a join that loads the assignments of the
    /// organization's external incidents, and puts the saved command back after Fill. DISTINCT
    /// keeps an assignment linked to several such incidents from being loaded more than once.
    /// </summary>
    public void FillByExternalIncident(int orgTraxID) {
      String save_commandText = this.SelectCommandText;
      // The organization parameter is tied to the Incident alias "i" used in the join.
      Elledor.DataAccess.Common.Parameter parameter = new Parameter(IncidentTable.OrgTraxIDCol, orgTraxID, Parameter.Operator.EQ, "i");
      this.AddSelectParameter(parameter);

      StringBuilder sb = new StringBuilder();

      sb.Append("select distinct a.* from TraxAssignment a ");
      sb.Append("inner join IncidentAssignment ia on a.traxid = ia.assignmentTraxid ");
      sb.Append("inner join Incident i on ia.incidentid = i.incidentid and i.IsExternal = 1 ");
      sb.Append("where ");
      sb.Append(parameter.Clause);

      this.SelectCommandText = sb.ToString();

      this.Fill();

      this.SelectCommandText = save_commandText;
    }

    /// <summary>
    /// Merges the rows of inSet's table of the same name into this table and the parent Trax table,
    /// matching rows by logical key, and records old-to-new keys for the parent and for this table.
    /// A new parent row is saved before its child so the child can take the parent's key; all child
    /// changes are saved by one Update at the end.
    /// </summary>
    public void SyncParent(
      DataSet inSet
      , IDictionary<string, IDictionary<int, int>> keyDict
      , int orgTraxID) {
      try {

        // The dictionary is set before any SetDataRowSyncPk call below records a key pair.
        this.KeyDict = keyDict;

        Int64 T0 = Logger.GetTimeMilliSeconds();

        DataTable updateTable = inSet.Tables[this.TableName];
        // When inSet has no table by this name, nothing is loaded, saved or logged.
        if (updateTable == null)
          return;

        // Preloads assignments and their parent Trax rows for the organization's external
        // incidents, so most of the lookups below are found in memory.
        this.FillByExternalIncident(orgTraxID);

        DataRelation childRelation = Elledor.DataAccess.Common.Table.createRelationship(inSet, this.ParentRelation);

        // ParentRelation builds a new Relation and TraxTable on each access, so this table is kept
        // in a local; later accesses are used only for column names.
        TraxTable parent = (TraxTable)this.ParentRelation.RelatedTable;
        parent.Transaction = this.Transaction;
        parent.FillAssignmentByExternalIncident(orgTraxID);

        if (this.IsReplicate) parent.SetReplicate();

        foreach (DataRow inRow in updateTable.Rows) {
          DataRow selectedRow = this.SelectByLk(inRow);
          if (selectedRow == null) {
            // int.MinValue reaches FillByLk(string, int), which then leaves out the organization
            // parameter, so the load matches on identity code only.
            this.FillByLk(inRow, int.MinValue);
            selectedRow = this.SelectByLk(inRow);
            if (selectedRow != null) {
              parent.ClearSelectParameters();
              parent.FillByPk((int)selectedRow[this.ParentRelation.ChildColumn]);
            }
          }
          if (selectedRow != null) {
            this.Copy(inRow, selectedRow);
          }
          else {//Insert the new row
            selectedRow = this.DataTable.NewRow();
            this.DataTable.Rows.Add(selectedRow);
            this.Copy(inRow, selectedRow);
          }

          // Relations are synced only for rows the copy left added or modified.
          if (selectedRow.RowState != DataRowState.Unchanged)
            this.SyncRelations(inSet, inRow, selectedRow);

          DataRow parentSourceRow = inRow.GetParentRow(childRelation);
          DataRow parentSelectedRow = null;

          // An existing row's parent Trax is expected to be in memory already from the preload or
          // the FillByPk above.
          if (selectedRow.RowState == DataRowState.Modified) {
            parentSelectedRow = parent.SelectByPk((int)selectedRow[this.ParentRelation.ChildColumn]).DataRow;
          }
          // The parent row for a new assignment is copied from the incoming parent and saved at
          // once.
          if (selectedRow.RowState == DataRowState.Added) {
            parentSelectedRow = parent.DataTable.NewRow();
            parent.DataTable.Rows.Add(parentSelectedRow);
            parent.Copy(parentSourceRow, parentSelectedRow);
            parent.Update();
          }

          // Without a parent row selected here, the parent key pair comes from the child's own
          // link column in the incoming and selected rows.
          if (parentSelectedRow != null)
            this.SetDataRowSyncPk(parent.TableName, (int)parentSourceRow[this.ParentRelation.ParentColumn], (int)parentSelectedRow[this.ParentRelation.ParentColumn]);
          else
            this.SetDataRowSyncPk(parent.TableName, (int)inRow[this.ParentRelation.ChildColumn], (int)selectedRow[this.ParentRelation.ChildColumn]);


          if (selectedRow.RowState == DataRowState.Added) {
            // Points the new assignment at its newly saved parent row's key.
            selectedRow[this.ParentRelation.ChildColumn] = parentSelectedRow[this.ParentRelation.ParentColumn];
          }
          this.SetDataRowSyncPk(this.TableName, (int)inRow[this.PrimaryKeyColumns[0]], (int)selectedRow[this.PrimaryKeyColumns[0]]);
        }
        // One Update saves every added or changed assignment row.
        this.Update();

        Int64 T1 = Logger.GetTimeMilliSeconds();
        Logger.PerfMon(T0, T1, TableName + " | SyncParent(inSet, trans)", Elledor.DataAccess.Interface.LogType.TableSync);
      }
      catch (Exception ex) {
        throw ex;
      }
    }
			#endregion
		
		/// <summary>
		/// Runs once before first use. The column names, types and @-parameter names set here must
		/// agree with the SQL text below, since parameters are bound through these descriptors.
		/// </summary>
		static TraxAssignmentTable()
		{
			_model = @"Incident";
			_tableName = @"TraxAssignment";
			_identityColumn = @"";
			_primaryKeyColumns = new String[]{
			  "TraxID"
			};
			TraxIDCol = new Column(@"TraxID", @"Int32", @"@TraxID", false, 0, false);
			IdentityCodeCol = new Column(@"IdentityCode", @"String", @"@IdentityCode", false, 50, true);
			LevelCol = new Column(@"Level", @"Int32", @"@Level", false, 0, true);
			DescriptionCol = new Column(@"Description", @"String", @"@Description", false, 50, true);
			OrgTraxIDCol = new Column(@"OrgTraxID", @"Int32", @"@OrgTraxID", true, 0, false);
			RowIDCol = new Column(@"RowID", @"Guid", @"@RowID", false, 0, false);
			RowCreatedCol = new Column(@"RowCreated", @"DateTime", @"@RowCreated", false, 0, true);
			RowVersionCol = new Column(@"RowVersion", @"DateTime", @"@RowVersion", false, 0, true);
			RowStatusCol = new Column(@"RowStatus", @"String", @"@RowStatus", false, 1, false);
			
			ColumnsDict = new Dictionary<string, Column>();
			
			_selectCommandText = @"SELECT TraxID, IdentityCode, [Level], Description, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus FROM TraxAssignment";
			_insertCommandText = @"INSERT INTO TraxAssignment(TraxID, IdentityCode, [Level], Description, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @IdentityCode, @Level, @Description, @OrgTraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			// TraxID appears only in the WHERE clause, so an update never changes a row's key.
			_updateCommandText = @"UPDATE TraxAssignment SET IdentityCode = @IdentityCode, [Level] = @Level, Description = @Description, OrgTraxID = @OrgTraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxID = @TraxID";
			_deleteCommandText = @"DELETE FROM TraxAssignment WHERE TraxID = @TraxID";
			
			ColumnsDict[@"TraxID"] = TraxIDCol;
			ColumnsDict[@"IdentityCode"] = IdentityCodeCol;
			ColumnsDict[@"Level"] = LevelCol;
			ColumnsDict[@"Description"] = DescriptionCol;
			ColumnsDict[@"OrgTraxID"] = OrgTraxIDCol;
			ColumnsDict[@"RowID"] = RowIDCol;
			ColumnsDict[@"RowCreated"] = RowCreatedCol;
			ColumnsDict[@"RowVersion"] = RowVersionCol;
			ColumnsDict[@"RowStatus"] = RowStatusCol;
		}
		
		/// <summary>
		/// Returns null for an unknown name, because TryGetValue sets outCol to its default on a
		/// miss.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column outCol;
			ColumnsDict.TryGetValue(name, out outCol);
			return outCol;
		}
		
		/// <summary>
		///Get a typed DataTable
		///</summary>
		public TraxAssignmentTable() : base( _model, _tableName )
		{
			//Set non-publicly-settable values
			IdentityColumn = _identityColumn;
			// Copies the shared static metadata into this instance's base class properties.
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
		
			// Defines the in-memory schema the typed TraxAssignment rows read and write.
			_table.Columns.Add(new DataColumn(TraxAssignment.C_TRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxAssignment.C_IDENTITYCODE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxAssignment.C_LEVEL, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxAssignment.C_DESCRIPTION, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxAssignment.C_ORGTRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxAssignment.C_ROWID, typeof(Guid)));
			// Both date columns use UTC DateTimeMode.
			_table.Columns.Add(new DataColumn(TraxAssignment.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxAssignment.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxAssignment.C_ROWSTATUS, typeof(String)));
		}

		/// <summary>
		/// Creates a row that is not yet in the table; AddNewRow adds it through Add.
		/// </summary>
		public TraxAssignment NewRow()
		{
			DataRow newRow = _table.NewRow();
			return new TraxAssignment(this, newRow);
		}

		public TraxAssignment AddNewRow()
		{
			TraxAssignment row = NewRow();
			Add(row);
			return row;
		}

		/// <summary>
		/// Wraps the DataRow at idx in a new TraxAssignment on each call; an index outside the rows
		/// throws from DataRowCollection.
		/// </summary>
		public TraxAssignment this[int idx]
		{
			get
			{
				var row = base.DataTable.Rows[idx];
				var obj = new TraxAssignment(this, row);
				return obj;
			}
		}

		/// <summary>
		/// Searches memory only and returns a row only when exactly one matches; no match or
		/// several matches give null.
		/// </summary>
		public TraxAssignment SelectByPk(int TraxID)
		{
			TraxAssignment obj = null;
			var dr = base.DataTable.Select(string.Format("TraxID = '{0}'", TraxID));
      if (dr != null && dr.Length == 1)
        obj = new TraxAssignment(this, dr[0]);
			return obj;
		}

		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxIDCol);
			AddParameter(command, IdentityCodeCol);
			AddParameter(command, LevelCol);
			AddParameter(command, DescriptionCol);
			AddParameter(command, OrgTraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// TraxID is added last, where it appears in the UPDATE text's WHERE clause.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IdentityCodeCol);
			AddParameter(command, LevelCol);
			AddParameter(command, DescriptionCol);
			AddParameter(command, OrgTraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, TraxIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxIDCol);
		}

    /// <summary>
    /// Each access returns a new read-only wrapper over the current rows.
    /// </summary>
    public IList<TraxAssignment> Rows
    {
      get
      {
        return new TypedReadOnlyTableWrapper(this);

      }
    }

    private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxAssignment>
    {

      public TypedReadOnlyTableWrapper(Table table)
        : base(table)
      { }

      public override TraxAssignment this[int index]
      {
        get
        {
          // Each read wraps the DataRow at index in a new TraxAssignment, and the setter rejects
          // writes.
          return new TraxAssignment(this.Table, this.Table.DataTable.Rows[index]);
        }
        set
        {
          NotSupported();
        }
      }
    }
	
		/// <summary>
		/// Does not clear rows, and adds another select parameter to any already held, so loaded
		/// rows accumulate in the table.
		/// </summary>
		public void FillByPk(int TraxID)
		{
			Parameter p1 = new Parameter(TraxIDCol, TraxID);
			AddSelectParameter(p1);
			SelectWhereText = " WHERE " + p1.Clause;
			Fill();
		}

		public override Relation[] ForeignRelations
		{
			get
			{

        // Each access builds new Relation objects, each with a new table instance.
        Relation[] relations =
          {
            new Relation("FR_TraxAssignment.OrgTraxID.TraxOrganization",
                         new TraxOrganizationTable(), "TraxOrganization",
                         "TraxID", TableName,  "OrgTraxID", "ToOne", "Foreign")
          ,

            new Relation("FR_TraxAssignment.TraxID.TraxTeam",
                         new TraxTeamTable(), "TraxTeam",
                         "TraxID", TableName,  "TraxID", "ToOne", "Foreign")
          };
				return relations;
			}
		}
		
		public override Relation ParentRelation
		{
			get
			{
				// The parent is Trax, linked on TraxID from both sides.
				Relation parent = new Relation("PR_TraxAssignment.TraxID.Trax", new TraxTable(), "Trax",
                         "TraxID", TableName,  "TraxID", "ToOne", "Parent");
				return parent;
			}
		}

		public override Relation[] ChildRelations
		{
			get
			{
        Relation[] relations = 
          {
          };
        return relations;
			}
		}

    /// <summary>
    /// The logical key reaches TraxOrganization through OrgTraxID.
    /// </summary>
    public override Relation LogicalKeyRelation
    {
      get
      {
        Relation parent = new Relation("LFR_TraxAssignment.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization",
                         TraxOrganization.C_TRAXID, TableName, TraxAssignment.C_ORGTRAXID, "ToOne", "Foreign");
        return parent;
      }
    }

    /// <summary>
    /// Clears the select parameters and loads rows by identity code; an OrgTraxID of int.MinValue
    /// leaves the organization parameter out. Loaded rows are added to those already held.
    /// </summary>
    public void FillByLk(string IdentityCode, int OrgTraxID)
    {

      this.ClearSelectParameters();
      Parameter p1 = new Parameter(TraxAssignmentTable.IdentityCodeCol, IdentityCode);
      this.AddSelectParameter(p1);
      Parameter p2 = new Parameter(TraxAssignmentTable.OrgTraxIDCol, OrgTraxID);
      if (OrgTraxID != int.MinValue)
      this.AddSelectParameter(p2);

      this.SelectWhereText = " WHERE " + p1.Clause + " AND " + p2.Clause;
      this.Fill();
    }

    /// <summary>
    /// Returns without loading when the incoming identity code is DBNull or fkValue is null;
    /// otherwise fkValue must hold an int for the cast.
    /// </summary>
    public override void FillByLk(DataRow inRow, object fkValue)
    {
      if ((inRow[TraxAssignment.C_IDENTITYCODE] == DBNull.Value)
    || (fkValue == null))
        return;

      //please note Lk doesn't have FK 
      this.FillByLk((string)inRow[TraxAssignment.C_IDENTITYCODE], (int)fkValue);
    }

    /// <summary>
    /// Matches in memory on identity code and organization, using IS NULL when the incoming
    /// OrgTraxID is DBNull. A row is returned only when exactly one matches, so a duplicate logical
    /// key gives null.
    /// </summary>
    public override DataRow SelectByLk(DataRow inRow)
    {
      DataRow outRow = null;

      DataRow[] rows = null;
      if (inRow[TraxAssignment.C_ORGTRAXID] == DBNull.Value)
        rows = this.DataTable.Select(
        string.Format("IdentityCode = {0} AND OrgTraxID IS NULL",
          DataUtility.SqlString((string)inRow[TraxAssignment.C_IDENTITYCODE], false)));
      else
        rows = this.DataTable.Select(
      string.Format("IdentityCode = {0} AND OrgTraxID = {1}",
          DataUtility.SqlString((string)inRow[TraxAssignment.C_IDENTITYCODE], false), inRow[TraxAssignment.C_ORGTRAXID]));
      if (rows != null && rows.Length == 1)
        outRow = rows[0];

      return outRow;
    }
		
	}
}
