/*
 * Maps the TraxTeam database table onto a typed in-memory table built on the shared Table base
 * class. A static constructor registers one Column descriptor per field, and the instance
 * constructor copies the four SQL statements into the base class and builds a matching DataTable
 * schema. Each Fill variant sets select parameters and a WHERE text and then calls the inherited
 * Fill; many of them record the row count first and return the row found at that index. The Add,
 * AddUpdate and GetOrCreate methods look a team up by its primary key or by identity code plus
 * organization, then either change the found row or create a new one, getting a new TraxID from
 * TraxTable when needed, and call Update.
 */
#pragma warning disable 1591,0612
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using Elledor.DataAccess.Common;
    using System.Text;

    /// <summary>
    /// Column descriptors, ColumnsDict and the command texts are static and shared by every
    /// instance, while each instance builds its own DataTable schema in its constructor.
    /// </summary>
    public class TraxTeamTable : Elledor.DataAccess.Common.Table
    {
        /// <summary>
        /// Members are listed in the same order as the DataColumns the constructor adds, so each
        /// value equals the ordinal of that column in the DataTable.
        /// </summary>
        public enum ColumnIndex
        {
            TraxID,
            IdentityCode,
            Name,
            NIMSType,
            Designation,
            SubKind,
            Level,
            OrgTraxID,
            IsActive,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }
        /// <summary>
        /// Static field initializers run before this body, so every column field and ColumnsDict
        /// already hold values here, even though they are declared further down.
        /// </summary>
        static TraxTeamTable()
        {
            ColumnsDict[TraxTeam.C_TRAXID] = TraxIDCol;
            ColumnsDict[TraxTeam.C_IDENTITYCODE] = IdentityCodeCol;
            ColumnsDict[TraxTeam.C_NAME] = NameCol;
            ColumnsDict[TraxTeam.C_NIMSTYPE] = NIMSTypeCol;
            ColumnsDict[TraxTeam.C_DESIGNATION] = DesignationCol;
            ColumnsDict[TraxTeam.C_SUBKIND] = SubKindCol;
            ColumnsDict[TraxTeam.C_LEVEL] = LevelCol;
            ColumnsDict[TraxTeam.C_ORGTRAXID] = OrgTraxIDCol;
            ColumnsDict[TraxTeam.C_ISACTIVE] = IsActiveCol;
            ColumnsDict[TraxTeam.C_ROWID] = RowIDCol;
            ColumnsDict[TraxTeam.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[TraxTeam.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[TraxTeam.C_ROWSTATUS] = RowStatusCol;
        }

        private static readonly string _model = "Incident";
        private static readonly string _tableName = "TraxTeam";
        private static readonly string _identityColumn = "";
        /// <summary>
        /// The key is the single TraxID column, which is also the only WHERE key of the update and
        /// delete statements.
        /// </summary>
        private static readonly string[] _primaryKeyColumns = new string[] { TraxTeam.C_TRAXID };
        internal static readonly Column TraxIDCol = new Column(TraxTeam.C_TRAXID, "Int32", "@" + TraxTeam.C_TRAXID, false, 0, false);
        internal static readonly Column IdentityCodeCol = new Column(TraxTeam.C_IDENTITYCODE, "String", "@" + TraxTeam.C_IDENTITYCODE, false, 50, true);
        internal static readonly Column NameCol = new Column(TraxTeam.C_NAME, "String", "@" + TraxTeam.C_NAME, false, 50, true);
        internal static readonly Column NIMSTypeCol = new Column(TraxTeam.C_NIMSTYPE, "Int32", "@" + TraxTeam.C_NIMSTYPE, false, 0, true);
        internal static readonly Column DesignationCol = new Column(TraxTeam.C_DESIGNATION, "String", "@" + TraxTeam.C_DESIGNATION, true, 25, true);
        internal static readonly Column SubKindCol = new Column(TraxTeam.C_SUBKIND, "String", "@" + TraxTeam.C_SUBKIND, true, 25, true);
        internal static readonly Column LevelCol = new Column(TraxTeam.C_LEVEL, "Int32", "@" + TraxTeam.C_LEVEL, true, 0, true);
        internal static readonly Column OrgTraxIDCol = new Column(TraxTeam.C_ORGTRAXID, "Int32", "@" + TraxTeam.C_ORGTRAXID, true, 0, false);
        internal static readonly Column IsActiveCol = new Column(TraxTeam.C_ISACTIVE, "Boolean", "@" + TraxTeam.C_ISACTIVE, false, 0, true);
        internal static readonly Column RowIDCol = new Column(TraxTeam.C_ROWID, "Guid", "@" + TraxTeam.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(TraxTeam.C_ROWCREATED, "DateTime", "@" + TraxTeam.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(TraxTeam.C_ROWVERSION, "DateTime", "@" + TraxTeam.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(TraxTeam.C_ROWSTATUS, "String", "@" + TraxTeam.C_ROWSTATUS, false, 1, false);
        /// <summary>
        /// Keyed by the column-name constants of TraxTeam; the static constructor fills it,
        /// GetColumn reads it, and the constructor hands it to the base class as Columns.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Level is written as [Level] in all four statements, and the select list follows the same
        /// thirteen-column order as ColumnIndex.
        /// </summary>
        private static readonly string _selectCommandText = "SELECT TraxID, IdentityCode, Name, NIMSType, Designation, SubKind, [Level], OrgTraxID, IsActive, RowID, RowCreated, RowVersion, RowStatus FROM TraxTeam";
        private static readonly string _insertCommandText = "INSERT INTO TraxTeam(TraxID, IdentityCode, Name, NIMSType, Designation, SubKind, [Level], OrgTraxID, IsActive, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @IdentityCode, @Name, @NIMSType, @Designation, @SubKind, @Level, @OrgTraxID, @IsActive, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// Every column except TraxID is set here; TraxID appears only in the WHERE clause, which
        /// is why AddUpdateParameters adds it last.
        /// </summary>
        private static readonly string _updateCommandText = "UPDATE TraxTeam SET IdentityCode = @IdentityCode, Name = @Name, NIMSType = @NIMSType, Designation = @Designation, SubKind = @SubKind, [Level] = @Level, OrgTraxID = @OrgTraxID, IsActive = @IsActive, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxID = @TraxID";
        private static readonly string _deleteCommandText = "DELETE FROM TraxTeam WHERE TraxID = @TraxID";

        /// <summary>
        /// Looks up one team by identity code within an organization and returns the first row that
        /// Fill brought in, or null when the query found nothing.
        /// </summary>
        public TraxTeam GetTraxTeam(int orgTraxID, string identityCode)
        {
            Clear();
            Parameter identityParam = new Parameter(IdentityCodeCol, identityCode);
            Parameter idParam = new Parameter(OrgTraxIDCol, orgTraxID);

            AddSelectParameter(identityParam);
            AddSelectParameter(idParam);

            SelectWhereText = new StringBuilder(" where ")
                .AppendClause(identityParam)
                .Append(" and ")
                .AppendClause(idParam)
                .ToString();

            // The count is taken after Clear, so the lookup works whether or not Clear emptied the
            // rows: with 4 rows left over and 1 match, startIndex is 4 and this[4] is the match.
            int startIndex = DataTable.Rows.Count;

            Fill();

            return (startIndex < DataTable.Rows.Count) ? this[startIndex] : null;
        }

        public void FillByPk(int[] TraxIDs)
        {
            // The TraxIDs go straight into the WHERE text as an IN list built by DataUtility, with
            // no select parameters, and the table is not cleared, so the rows are added to
            // whatever is already held.
            SelectWhereText = string.Format(" WHERE {0} {1}", TraxTeam.C_TRAXID, DataUtility.ArrayToSQLInString<int>(TraxIDs));
            Fill();
        }

        /// <summary>
        /// Passes clearTable through to Clear and returns the first row fetched, or null when no
        /// row with that TraxID came back.
        /// </summary>
        public TraxTeam FillByPk(int traxID, bool clearTable)
        {
            Clear(clearTable);
            Parameter param = new Parameter(TraxIDCol, traxID);
            AddSelectParameter(param);
            SelectWhereText = " where " + param.Clause;
            int startIndex = DataTable.Rows.Count;
            Fill();
            return (DataTable.Rows.Count > startIndex) ? this[startIndex] : null;
        }

        /// <summary>
        /// TryGetValue leaves col at its default when the name is not registered, so an unknown
        /// name yields null rather than an exception.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        }

        /// <summary>
        /// The schema built below has to match the select list by column name and type, because the
        /// shared Column descriptors and the TraxTeam wrapper read values by those names.
        /// </summary>
        public TraxTeamTable() : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            _table.Columns.Add(new DataColumn(TraxTeam.C_TRAXID, typeof(int)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_IDENTITYCODE, typeof(string)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_NAME, typeof(string)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_NIMSTYPE, typeof(int)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_DESIGNATION, typeof(string)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_SUBKIND, typeof(string)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_LEVEL, typeof(int)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_ORGTRAXID, typeof(int)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_ISACTIVE, typeof(bool)));
            _table.Columns.Add(new DataColumn(TraxTeam.C_ROWID, typeof(Guid)));
            // Both timestamp columns use DataSetDateTime.Utc, so their DateTime values are treated
            // as UTC.
            _table.Columns.Add(new DataColumn(TraxTeam.C_ROWCREATED, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(TraxTeam.C_ROWVERSION, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(TraxTeam.C_ROWSTATUS, typeof(string)));
        }

        /// <summary>
        /// The row is created from this table's schema but is not added to it; AddNewRow is the
        /// variant that also passes it to Add.
        /// </summary>
        public TraxTeam NewRow()
        {
            DataRow row = _table.NewRow();
            return new TraxTeam(this, row);
        }

        public TraxTeam AddNewRow()
        {
            TraxTeam newRow = this.NewRow();
            Add(newRow);
            return newRow; 
        }

        /// <summary>
        /// Each access wraps the DataRow in a new TraxTeam object, so repeated calls give distinct
        /// wrappers over the same row, and changes made through any of them land in that row.
        /// </summary>
        public TraxTeam this[int idx]
        {
            get
            {
                DataRow row = DataTable.Rows[idx];
                TraxTeam trax = new TraxTeam(this, row);
                return trax; 
            }
        }

        /// <summary>
        /// Searches only the rows already in memory and does not query the database; it returns
        /// null both when nothing matches and when more than one row matches.
        /// </summary>
        public TraxTeam SelectByPk(int TraxID)
        {
            TraxTeam trax = null;
            DataRow[] rows = DataTable.Select(String.Format("TraxID = '{0}'", TraxID));

            if ((rows != null) && (rows.Length == 1))
                trax = new TraxTeam(this, rows[0]);
            return trax; 
        }

        /// <summary>
        /// Parameters are added in the same order as the placeholders in the insert statement,
        /// TraxID first.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, TraxIDCol);
            this.AddParameter(command, IdentityCodeCol);
            this.AddParameter(command, NameCol);
            this.AddParameter(command, NIMSTypeCol);
            this.AddParameter(command, DesignationCol);
            this.AddParameter(command, SubKindCol);
            this.AddParameter(command, LevelCol);
            this.AddParameter(command, OrgTraxIDCol);
            this.AddParameter(command, IsActiveCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// Same order as the update statement: the SET columns first, then TraxID for the WHERE
        /// clause.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, IdentityCodeCol);
            this.AddParameter(command, NameCol);
            this.AddParameter(command, NIMSTypeCol);
            this.AddParameter(command, DesignationCol);
            this.AddParameter(command, SubKindCol);
            this.AddParameter(command, LevelCol);
            this.AddParameter(command, OrgTraxIDCol);
            this.AddParameter(command, IsActiveCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
            this.AddParameter(command, TraxIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, TraxIDCol);
        }

        /// <summary>
        /// Each read returns a new wrapper that builds TraxTeam objects on demand; assigning
        /// through its indexer calls NotSupported.
        /// </summary>
        public IList<TraxTeam> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxTeam>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override TraxTeam this[int index]
            {
                get
                {
                    return new TraxTeam(Table, Table.DataTable.Rows[index]);
                }

                set
                {
                    NotSupported();
                }
            }
        }
        /// <summary>
        /// Unlike the overload that takes clearTable, this one neither clears the table nor resets
        /// earlier select parameters before adding its own.
        /// </summary>
        public void FillByPk(int TraxID)
        {
            Parameter param = new Parameter(TraxIDCol, TraxID);
            AddSelectParameter(param);

            SelectWhereText = " WHERE " + param.Clause;

            Fill();
        }
        /// <summary>
        /// A new array, with new table instances, is built on every read; the links go to Trax and
        /// TraxAssignment through TraxID and to TraxOrganization through OrgTraxID.
        /// </summary>
        public override Relation[] ForeignRelations
        {
            get 
            {
                return new Relation[3] {
                    new Relation("FR_TraxTeam.TraxID.Trax", new TraxTable(), "Trax", Trax.C_TRAXID, TableName, TraxTeam.C_TRAXID, "ToOne", "Foreign"),
                    new Relation("FR_TraxTeam.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, TableName, TraxTeam.C_ORGTRAXID, "ToOne", "Foreign"),
					new Relation("FR_TraxTeam.TraxID.TraxAssignment", new TraxAssignmentTable(), "TraxAssignment", TraxAssignment.C_TRAXID, TableName, TraxTeam.C_TRAXID, "ToOne", "Foreign") 
			
                };
            }
        }

        public override Relation ParentRelation
        {
           get { return null; }
        } 
        /// <summary>
        /// TraxQualification is the one child, many qualification rows per team, joined on TraxID.
        /// </summary>
        public override Relation[] ChildRelations
        {
            get
            {
                return new Relation[1]{
					
				new Relation("CR_TraxTeam.TraxID.TraxQualification", new TraxQualificationTable(), TableName, TraxTeam.C_TRAXID, "TraxQualification", TraxQualification.C_TRAXID, "ToMany", "Child")

					     };
            }
        }
		       
		       
		/// <summary>
		/// The logical key is identity code plus organization; this relation points at the
		/// organization half, OrgTraxID to TraxOrganization.
		/// </summary>
		public override Relation LogicalKeyRelation
        {
 	        get 
            { 
                Relation lkr = new Relation("LFR_TraxTeam.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, TableName, TraxTeam.C_ORGTRAXID, "ToOne", "Foreign");
                return lkr;
            }
        }

        /// <summary>
        /// Clears only the select parameters and not the rows, so matches are added to the table's
        /// current contents; callers that need an empty table clear DataTable first.
        /// </summary>
        public void FillByLk(string IdentityCode, int OrgTraxID)
        {
            ClearSelectParameters();

            Parameter param1 = new Parameter(IdentityCodeCol, IdentityCode);	
				AddSelectParameter(param1);
		
            Parameter param2 = new Parameter(OrgTraxIDCol, OrgTraxID);
            // int.MinValue is treated as a sentinel meaning no organization, and the organization
            // parameter is then not registered.
            if (OrgTraxID != int.MinValue)
                AddSelectParameter(param2);

            SelectWhereText = " WHERE " + param1.Clause + " AND " + param2.Clause;

            Fill();
        }

        /// <summary>
        /// Returns without querying when the input row has no identity code or no foreign-key
        /// value; fkValue must be a boxed int, or the unboxing cast throws.
        /// </summary>
        public override void FillByLk(DataRow inRow, object fkValue)
        {
            if (inRow[TraxTeam.C_IDENTITYCODE] == Convert.DBNull || fkValue == null)
                return;
            FillByLk((string)inRow[TraxTeam.C_IDENTITYCODE], (int)fkValue);
        }

        /// <summary>
        /// Matches against rows already in memory, using IS NULL when the input row has no
        /// organization; a null identity code makes the string cast throw, and anything other than
        /// exactly one match gives null.
        /// </summary>
        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow row = null;
            DataRow[] rows = null;
            if (inRow[TraxTeam.C_ORGTRAXID] == Convert.DBNull)
                rows = DataTable.Select(string.Format("IdentityCode = {0} AND OrgTraxID IS NULL", DataUtility.SqlString((string)inRow[TraxTeam.C_IDENTITYCODE], false)));
            else
                rows = DataTable.Select(string.Format("IdentityCode = {0} AND OrgTraxID = {1}", DataUtility.SqlString((string)inRow[TraxTeam.C_IDENTITYCODE], false), inRow[TraxTeam.C_ORGTRAXID]));

            if ((rows != null) && (rows.Length == 1))
                row = rows[0];
            return row;
        }

        /// <summary>
        /// Uses the view under this table's transaction to collect the TraxIDs of Team type for the
        /// incident, then loads those teams in one IN query; when the view returns no rows, nothing
        /// is loaded.
        /// </summary>
        public void FillByIncident(int incidentID)
        {
            Elledor.DataAccess.Views.Incident.TraxIDsByIncidentView tiv = new Elledor.DataAccess.Views.Incident.TraxIDsByIncidentView();
            tiv.Transaction = this.Transaction;
            tiv.Fill(incidentID, Enum_ReferenceTraxType.Team);
            if (tiv.DataTable.Rows.Count > 0)
            {
                List<int> ids = new List<int>();
                foreach (DataRow row in tiv.DataTable.Rows)
                {
                    // ReadInt32 converts each view value, which lets a DataRow field become an int
                    // in the list passed to FillByPk.
                    ids.Add(DataUtility.ReadInt32(row[Trax.C_TRAXID]));
                }
                if (ids.Count > 0)
                    this.FillByPk(ids.ToArray());
            }
        }

        /// <summary>
        /// Clears first, so after this call the table holds only the teams of that organization.
        /// </summary>
        public void FillByOrganizationID(int orgTraxID)
        {
            this.Clear();
            Parameter orgTraxIdParam = new Parameter(OrgTraxIDCol, orgTraxID);
            this.AddSelectParameter(orgTraxIdParam);
            this.SelectWhereText = string.Format(" WHERE {0}", orgTraxIdParam.Clause);
            this.Fill();
        }


        /// <summary>
        /// Loads teams joined to their IncidentTrax rows for one incident, with IncidentTraxID as
        /// an extra column and only part of the team columns selected.
        /// </summary>
        public void FillWithIncidentTeam(int incidentID)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT TraxTeam.TraxID, TraxTeam.IdentityCode, TraxTeam.Name, ");
            sql.Append("TraxTeam.OrgTraxID, TraxTeam.RowID, TraxTeam.RowCreated, ");
            sql.Append("TraxTeam.RowVersion, TraxTeam.RowStatus, IncidentTrax.IncidentTraxID ");
            sql.Append("FROM TraxTeam ");
            sql.Append("INNER JOIN IncidentTrax ");
            sql.Append("ON TraxTeam.TraxID = IncidentTrax.TraxID");

            // The parameter filters on the incident id column of IncidentTrax, though its
            // placeholder is named @IncidentTraxID.
            Parameter incidentId = new Parameter(IncidentTrax.C_INCIDENTID, Parameter.DataType.Int32, incidentID, "@IncidentTraxID");

            this.AddSelectParameter(incidentId);
            sql.Append(" WHERE ");
            sql.Append(incidentId.Clause);

            // This replaces the instance's SelectCommandText, so any later Fill on the same
            // instance also runs this join unless the text is set again.
            this.SelectCommandText = sql.ToString();
            Fill();
        }
        /// <summary>
        /// Finds the team by organization and identity code through FillByUniqueID; a team that
        /// exists only gets its IsActive flag changed, and otherwise a new row is built and saved.
        /// </summary>
        public TraxTeam AddTraxTeam(int traxID, int orgTraxID, string identityCode, string name,
            int level, bool isMachineRead, bool isActive)
        {
            DataTable.Clear();
            // FillByUniqueID clears the rows and select parameters itself, so Rows holds only the
            // matches of this lookup.
            FillByUniqueID(orgTraxID, identityCode);
            if (Rows.Count > 0)
            {
                this[0].IsActive = isActive;
                Update();
                return this[0];
            }
            else
            {
                TraxTeam tr = AddNewRow();
                tr.IdentityCode = identityCode;
                tr.IsNew = true;
                tr.Name = name;
                tr.OrgTraxID = orgTraxID;
                tr.Level = level;
                tr.IsActive = isActive;

                // A traxID below 1 asks for a new Trax record under the same transaction, so 0
                // gets a newly issued id while 42 is used as given.
                if (traxID < 1)
                {
                    TraxTable tt = new TraxTable();
                    tt.Transaction = this.Transaction;
                    tr.TraxID = tt.GetNewTrax(TraxType.Team, identityCode, isMachineRead).TraxID;
                }
                else
                    tr.TraxID = traxID;
                Update();
                return tr;
            }
        }


        /// <summary>
        /// Same flow as the overload above, but the lookup goes through FillByLk, and an existing
        /// team gets its name, level, NIMS type, designation, subkind and active flag overwritten.
        /// </summary>
        public TraxTeam AddTraxTeam(int traxID, int orgTraxID, string identityCode, string name, int level, int nimsType, 
            string designation, string subKind, bool isMachineRead, bool isActive)
        {
            DataTable.Clear();
            FillByLk(identityCode, orgTraxID);
            if (Rows.Count > 0)
            {
                this[0].Designation = designation;
                this[0].NIMSType = nimsType;
                this[0].SubKind = subKind;
                this[0].Name = name;
                this[0].Level = level;
                this[0].IsActive = isActive;
                Update();
                return this[0];
            }
            else
            {
                TraxTeam tr = AddNewRow();
                tr.Designation = designation;
                tr.IsNew = true;
                tr.NIMSType = nimsType;
                tr.SubKind = subKind;
                tr.IdentityCode = identityCode;
                tr.Name = name;
                tr.OrgTraxID = orgTraxID;
                tr.Level = level;
                tr.IsActive = isActive;

                if (traxID < 1)
                {
                    TraxTable tt = new TraxTable();
                    tt.Transaction = this.Transaction;
                    tr.TraxID = tt.GetNewTrax(TraxType.Team, identityCode, isMachineRead).TraxID;
                }
                else
                    tr.TraxID = traxID;
                Update();
                return tr;
            }
        }
        /// <summary>
        /// Looks the team up by TraxID; a missing team is created with exactly that TraxID, and no
        /// new Trax record is issued for it.
        /// </summary>
        public TraxTeam AddUpdateTraxTeam(int traxID, int orgTraxID, string identityCode, string name, 
            int level, bool isActive, bool isMachineRead, int nimstype, string designation, string subkind)
        {
            DataTable.Clear();
            FillByPk(traxID);
            TraxTeam team;
            if (Rows.Count <= 0)
            {
                team = AddNewRow();
                team.IsNew = true;
                // Identity code and organization are set only when the row is created, so an
                // existing team keeps its logical key, while the fields set below apply in both
                // cases.
                team.TraxID = traxID;
                team.IdentityCode = identityCode;
                team.Name = name;
                team.OrgTraxID = orgTraxID;
            }
            else
            {
                team = this[0];
            }
            team.Level = level;
            team.IsActive = isActive;
            team.Name = name;
            team.NIMSType = nimstype;
            team.Designation = designation;
            team.SubKind = subkind;
            Update();
            return team;
        }

        /// <summary>
        /// Resolves the organization first, so a missing organization returns null without touching
        /// this table.
        /// </summary>
        public TraxTeam FillByUniqueID(string organizaitonStateCode,string organizationTypeCode, string organizationIdentityCode, string teamIdentityCode)
        {
            // GetByUniqueID takes the identity code first and then the state and type codes, an
            // order that differs from this method's parameters.
            TraxOrganization org = new TraxOrganizationTable() { Transaction = this.Transaction }.GetByUniqueID(organizationIdentityCode, organizaitonStateCode, organizationTypeCode);
            
            return (org != null)
                ? FillByUniqueID(org.TraxID, teamIdentityCode)
                : null;
        }
        /// <summary>
        /// Clears both rows and select parameters, so the returned row, or null, comes from this
        /// query alone.
        /// </summary>
        public TraxTeam FillByUniqueID(int orgTraxID, string identityCode)
        {
            TraxTeam tr = null;
            DataTable.Clear();
            ClearSelectParameters();
            Parameter organizationTraxIDParam = new Parameter(OrgTraxIDCol, orgTraxID);
            Parameter idClauseParam = new Parameter(IdentityCodeCol, identityCode);
            AddSelectParameter(organizationTraxIDParam);
            AddSelectParameter(idClauseParam);

            StringBuilder selectWhereText = new StringBuilder(" WHERE ");
            selectWhereText.Append(organizationTraxIDParam.Clause);
            selectWhereText.Append(" AND ");
            selectWhereText.Append(idClauseParam.Clause);

            SelectWhereText = selectWhereText.ToString();
            
            Fill();
            if (DataTable.Rows.Count > 0)
            {
                tr = (TraxTeam)this.Rows[0];
            }
            return tr;
        }

        /// <summary>
        /// Copies only columns marked Sync from row into copyRow, with a few columns given special
        /// rules below.
        /// </summary>
        public override void Copy(DataRow row, DataRow copyRow)
        {
            foreach (Elledor.DataAccess.Common.Column col in this.Columns.Values)
            {
                if (col.Sync)
                {
                    // With IgnoreClientTime set, the two timestamp columns keep copyRow's values,
                    // so incoming client times are not applied.
                    if (col.Name == "RowVersion" && IgnoreClientTime)
                        continue;
                    if (col.Name == "RowCreated" && IgnoreClientTime)
                        continue;
                    // The active flag is never copied from the source: a newly added target row
                    // gets false, and an existing target keeps its own value.
                    if (col.Name == TraxTeam.C_ISACTIVE)
                    {
                        if (copyRow.RowState == DataRowState.Added)
                        {
                            copyRow[col.Name] = false;
                        }
                    }
                    else if (col.Name == "NIMSType" && row[col.Name] == DBNull.Value)
                    {
                        // A null NIMS type in the source becomes the enumeration value described
                        // as "None" instead of being copied as null.
                        copyRow[col.Name] = Enumerations.ResourceTypeFromDescription("None");
                    }
                    else
                    {
                        // Assignment happens only when the values differ, so columns that already
                        // match are left untouched.
                        if (!copyRow[col.Name].Equals(row[col.Name]))
                            copyRow[col.Name] = row[col.Name];       
                    }                   
                }
            }
        }

        /// <summary>
        /// Replaces SelectCommandText with a join over Trax, IncidentTrax and IncidentAssignment,
        /// and that text stays in effect for later fills on this instance.
        /// </summary>
        public void FillByIncidentAssignment(int incidentId, int assignmentTraxId)
        {
            // The integers are formatted straight into the text: {0} is the incident and {1} is
            // the assignment Trax, in reverse order to how they appear in the WHERE clause.
            this.SelectCommandText =
               string.Format(
                @"select t.* from TraxTeam t
             inner join Trax x on t.TraxID = x.TraxID and x.ReferenceTraxTypeID = 10
             inner join IncidentTrax it on t.TraxID = it.TraxID
             inner join IncidentAssignment ia on it.IncidentAssignmentID = ia.IncidentAssignmentID
             where ia.AssignmentTraxID = {1} and it.IncidentId = {0}",
               incidentId,
               assignmentTraxId);
            this.Fill();
        }

        /// <summary>
        /// Works on the tables held by the TableCache, so lookups and new rows build up in those
        /// shared instances; an existing team is updated only when updateIfDifferent is set, and a
        /// new team is created together with a TraxAssignment that has the same TraxID.
        /// </summary>
        public static TraxTeam GetOrCreateTeam(
            string identityCode,
            string name,
            int nimsType,
            string designation,
            string subKind,
            int orgTraxID,
            int level,
            bool isMachineRead,
            bool updateIfDifferent,
            TableCache tc)
        {
            TraxTeam tr;
            TraxAssignment ta = null;
            TraxTeamTable tt = tc.GetTable<TraxTeamTable>();
            // The count before and after FillByLk gives the number of rows it added: with 5 rows
            // held and 2 added, rowCount becomes 2.
            int rowCount = tt.DataTable.Rows.Count;
            tt.FillByLk(identityCode, orgTraxID);
            rowCount = tt.DataTable.Rows.Count - rowCount;
            if (rowCount > 0)
            {
                if (rowCount > 1)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("WARNING: Found multiple teams matching LK ('{0}',{1}).",
                        identityCode,
                        orgTraxID));
                }
                // Count minus rowCount is the count from before the fill, so in the example above
                // index 5, the first added row, is used.
                tr = tt[tt.DataTable.Rows.Count - rowCount];
                if (updateIfDifferent)
                {
                    if (!tr.Name.DBEquals(name))
                    {
                        tr.Name = name;
                        tr.IsUpdated = true;
                    }
                    if (level != tr.Level)
                    {
                        tr.Level = level;
                        tr.IsUpdated = true;
                    }
                    // Only name or level differences have set IsUpdated at this point, so the
                    // matching TraxAssignment is loaded and given the new description and level
                    // only in that case; designation, NIMS type and subkind changes made below do
                    // not touch it.
                    if (tr.IsUpdated)
                    {
                        TraxAssignmentTable tat = tc.GetTable<TraxAssignmentTable>();
                        ta = tat.FillByPk(tr.TraxID, false);
                        ta.Description = name;
                        ta.Level = level;
                    }
                    if (!tr.Designation.DBEquals(designation))
                    {
                        tr.Designation = designation;
                        tr.IsUpdated = true;
                    }
                    if (nimsType != tr.NIMSType)
                    {
                        tr.NIMSType = nimsType;
                        tr.IsUpdated = true;
                    }
                    if (!tr.SubKind.DBEquals(subKind))
                    {
                        tr.SubKind = subKind;
                        tr.IsUpdated = true;
                    }
                }
            }
            else
            {
                // create new team
                if (name == null) // arg! not nullable in the database either
                    name = identityCode;

                // The new Trax is requested with a null identity code, and its TraxID becomes the
                // key of both the assignment row and the team row.
                TraxTable t = tc.GetTable<TraxTable>();
                Trax trax = t.GetNewTrax(TraxType.Team, null, isMachineRead);
                // let's create the assignment first
                TraxAssignmentTable tat = tc.GetTable<TraxAssignmentTable>();
                ta = tat.AddNewRow();
                ta.Description = name;
                ta.IdentityCode = identityCode;
                ta.Level = level;
                ta.OrgTraxID = orgTraxID;
                ta.TraxID = trax.TraxID;
                tr = tt.AddNewRow();
                tr.Designation = designation;
                tr.IdentityCode = identityCode;
                tr.IsNew = true;
                tr.IsUpdated = true; // in case we have to update the Assignment description
                tr.Level = level;
                tr.Name = name;
                tr.NIMSType = nimsType;
                tr.OrgTraxID = orgTraxID;
                tr.SubKind = subKind;
                tr.TraxID = trax.TraxID;
            }
            // The team's table is saved before the assignment's; an existing team that nothing
            // marked as new or updated is not saved.
            if (tr.IsNew || tr.IsUpdated)
            {
                tr.Table.Update();
                if (ta != null) ta.Table.Update();
            }
            return tr;
        }

        /// <summary>
        /// Same as the static overload but with no update path: an existing team is returned as
        /// found, and new Trax and assignment tables are created here under this table's
        /// transaction.
        /// </summary>
        public TraxTeam GetOrCreateTeam(
            string identityCode,
            string name,
            int nimsType,
            string designation,
            string subKind,
            int orgTraxID,
            int level,
            bool isMachineRead)
        {
            TraxTeam tr;
            TraxAssignment ta = null;
            // Rows from before the lookup stay in the table, so the first added row is found at
            // the old count, not at index 0.
            int startIndex = DataTable.Rows.Count;
            FillByLk(identityCode, orgTraxID);
            if (DataTable.Rows.Count > startIndex)
            {
                tr = Rows[startIndex];
            }
            else
            {
                // create new team
                if (name == null) // arg! not nullable in the database either
                    name = identityCode;

                // The table instances are local, so the new assignment row is saved through
                // ta.Table below and is not kept anywhere else.
                TraxTable t = new TraxTable() { Transaction = this.Transaction };
                Trax trax = t.GetNewTrax(TraxType.Team, null, isMachineRead);
                // let's create the assignment first
                TraxAssignmentTable tat = new TraxAssignmentTable() { Transaction = this.Transaction };
                ta = tat.AddNewRow();
                ta.Description = name;
                ta.IdentityCode = identityCode;
                ta.Level = level;
                ta.OrgTraxID = orgTraxID;
                ta.TraxID = trax.TraxID;
                tr = AddNewRow();
                tr.Designation = designation;
                tr.IdentityCode = identityCode;
                tr.IsNew = true;
                tr.IsUpdated = true; //in case we have to update the Assignment description
                tr.Level = level;
                tr.Name = name;
                tr.NIMSType = nimsType;
                tr.OrgTraxID = orgTraxID;
                tr.SubKind = subKind;
                tr.TraxID = trax.TraxID;
            }
            if (tr.IsNew || tr.IsUpdated)
            {
                tr.Table.Update();
                if (ta != null) ta.Table.Update();
            }
            return tr;
        }

        /// <summary>
        /// Loads an incident's teams with their organization and assignment, limited to teams that
        /// have a qualification row for every code given.
        /// </summary>
        public void FillWithIncidentCompanyByQualification(ICollection<string> qualCodes, int incidentID)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("Select TraxTeam.TraxID, TraxTeam.Name, TraxTeam.IdentityCode, TraxOrganization.StateTerritoryCode, TraxOrganization.TypeCode, TraxOrganization.IdentityCode as OrgIdentityCode, TraxOrganization.Name as OrgName, TraxAssignment.Description as Assignment ");
            sql.Append("FROM TraxTeam ");
            sql.Append("INNER JOIN TraxOrganization ");
            sql.Append("ON TraxTeam.OrgTraxID = TraxOrganization.TraxID ");
            sql.Append("INNER JOIN IncidentTrax ");
            sql.Append("ON TraxTeam.TraxID = IncidentTrax.TraxID ");
            sql.Append("INNER JOIN IncidentAssignment ");
            sql.Append("ON IncidentTrax.IncidentAssignmentID = IncidentAssignment.IncidentAssignmentID ");
            sql.Append("INNER JOIN TraxAssignment ");
            sql.Append("ON IncidentAssignment.AssignmentTraxID = TraxAssignment.TraxID ");


            this.SelectCommandText = sql.ToString();

            Parameter incidentId = new Parameter("IncidentTrax.IncidentID", Parameter.DataType.Int32, incidentID, "@IncidentID");

            this.AddSelectParameter(incidentId);

            StringBuilder withClause = new System.Text.StringBuilder(" WHERE ");
            withClause.Append(incidentId.Clause);
            withClause.Append(" AND ");
            // The subquery keeps a TraxID only when its count of matching qualification rows
            // equals the number of codes: for "A" and "B" it needs count(*) = 2.
            withClause.Append("TraxTeam.TraxID IN (SELECT TraxID FROM TraxQualification ");
            withClause.Append("WHERE IdentityCode IN(");
            int count = 1;
            // Each code goes through DataUtility.SqlString, and the separator is written only
            // before the last item, so three codes give A, B, C with no trailing comma.
            foreach (string qualCode in qualCodes)
            {
                withClause.Append(DataUtility.SqlString(qualCode));
                if (count < qualCodes.Count)
                    withClause.Append(", ");
                count++;
            }
            withClause.Append(") group by traxid having count(*) = ").Append(qualCodes.Count).Append(")");

            sql.Append(" ORDER BY TraxTeam.Name ");

            this.SelectWhereText = withClause.ToString();
             
            this.Fill();
        }

    } // of TraxTeamTable
}
#pragma warning restore 1591
