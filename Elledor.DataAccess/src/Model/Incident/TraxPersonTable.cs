/*
 * Maps the TraxPerson database table onto an in-memory DataTable and gives typed access to its
 * rows. A static constructor builds the column metadata and the SQL text once, and each instance
 * constructor copies them and adds matching DataColumns. Fill methods either set select parameters
 * and a WHERE suffix or replace the whole SELECT text, then call the base Fill. The add-or-update
 * methods look a person up by the logical key (identity code plus organization TraxID), create a
 * new row with a fresh Trax record when none is found, and otherwise copy only changed fields
 * before calling Update.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.DataAccess.Model.Incident
{
////    <generated template="TableClass" timestamp="2016-03-17:15:30:56.598">
public class TraxPersonTable : Table
////    </generated>
{
    // The following identifiers are used to initialize each instance of the table created at run-time
    private static readonly string _model;
    /// <summary>
    /// Database table name passed to the base constructor together with the model name.
    /// </summary>
    private static readonly string _tableName;
    private static readonly string _identityColumn;
    /// <summary>
    /// TraxID alone forms the primary key, which is also the column in the WHERE clause of the
    /// update and delete text.
    /// </summary>
    private static readonly string[] _primaryKeyColumns;
    /// <summary>
    /// Column metadata shared by every instance; each entry carries the column name, type name,
    /// parameter name and size used to build commands.
    /// </summary>
    internal static readonly Column TraxIDCol;
    internal static readonly Column IdentityCodeCol;
    internal static readonly Column LastNameCol;
    internal static readonly Column FirstNameCol;
    internal static readonly Column MiddleNameCol;
    internal static readonly Column NameTitleCol;
    internal static readonly Column NameSuffixCol;
    internal static readonly Column ClassCol;
    internal static readonly Column OrgTraxIDCol;
    internal static readonly Column OrgRankCol;
    internal static readonly Column RowIDCol;
    internal static readonly Column RowCreatedCol;
    internal static readonly Column RowVersionCol;
    internal static readonly Column RowStatusCol;
    /// <summary>
    /// Name-to-column lookup filled once by the static constructor and assigned as the Columns of
    /// every instance.
    /// </summary>
    internal static readonly IDictionary<string, Column> ColumnsDict;
    /// <summary>
    /// Default SQL texts; the instance constructor copies them onto its command properties, and
    /// several fill methods later overwrite SelectCommandText.
    /// </summary>
    private static readonly string _selectCommandText;
    private static readonly string _insertCommandText;
    private static readonly string _updateCommandText;
    private static readonly string _deleteCommandText;

    // methods provided for linq2sql style fills and selects
    public TraxPerson FillByUniqueID(string organizaitonStateCode, string organizationTypeCode, string organizationIdentityCode, 
        string personIdentityCode)
    {
        // The organization lookup shares this table's transaction, so it reads rows that are
        // uncommitted in the same transaction.
        var refOrganizationTable = new TraxOrganizationTable { Transaction = this.Transaction };
        var organization = refOrganizationTable.GetByUniqueID(organizationIdentityCode, organizaitonStateCode, organizationTypeCode);

        // When no organization matches the state, type and identity codes, no person query runs
        // and null is returned.
        return organization != null ? this.FillByUniqueID(organization.TraxID, personIdentityCode) : null;
    }

    /// <summary>
    /// Finds one person by identity code within an organization and returns the first row this fill
    /// added, or null.
    /// </summary>
    public TraxPerson FillByUniqueID(int? orgTraxID, string identityCode)
    {
        Clear(false);
        // Counting rows before the fill lets the result point at the first new row: with 3 rows
        // already present and one match found, this[3] is returned.
        int rows = DataTable.Rows.Count;
        // A null organization becomes int.MinValue, the value FillByLk treats as "no organization"
        // and does not register as a select parameter.
        FillByLk(identityCode, orgTraxID == null ? int.MinValue : (int)orgTraxID);
        return DataTable.Rows.Count > rows ? this[rows] : null;
    }

    public TraxPerson FillByName(string LastName, string FirstName)
    {
        // Earlier parameters are dropped so that only the three conditions built here are bound to
        // the query.
        ClearSelectParameters();
        var parameterLastName = new Parameter(LastNameCol, LastName);
        var parameterFirstName = new Parameter(FirstNameCol, FirstName);
        // The organization condition is built from a null value rather than left out.
        var parameterOrgTraxID = new Parameter(OrgTraxIDCol, null);
        AddSelectParameter(parameterLastName);
        AddSelectParameter(parameterFirstName);
        AddSelectParameter(parameterOrgTraxID);
        var sb = new StringBuilder();
        sb.Append(" WHERE ");
        sb.Append(parameterLastName.Clause);
        sb.Append(" AND ");
        sb.Append(parameterFirstName.Clause);
        sb.Append(" AND ");
        sb.Append(parameterOrgTraxID.Clause);
        // The rows come back newest first, so the first row added is the most recently created
        // match when names repeat.
        sb.Append(" ORDER BY ");
        sb.Append(TraxPerson.C_ROWCREATED); // ensure we get the most recently created row
        sb.Append(" DESC ");
        SelectWhereText = sb.ToString();
        int rows = DataTable.Rows.Count;
        Fill();
        // This returns null when no row matches. Fill does not clear the table first, so only a
        // row added by this fill is returned.
        return DataTable.Rows.Count > rows ? this[rows] : null;
    }

    public void FillByOrganizationID(int orgTraxID)
    {
        // Clears before filling, so the table afterwards holds only the people of this
        // organization.
        Clear();
        var parameter = new Parameter(OrgTraxIDCol, orgTraxID);
        AddSelectParameter(parameter);
        SelectWhereText = string.Format(" WHERE {0}", parameter.Clause);
        Fill();
    }

    /// <summary>
    /// Searches only rows already loaded in the DataTable; no database query runs.
    /// </summary>
    public TraxPerson SelectByUniqueID(int orgTraxID, string identityCode)
    {
        TraxPerson row = null;
        // Single quotes are doubled for the DataTable filter expression, so O'Neil becomes O''Neil
        // inside the quoted literal.
        string escapedIdentityCode = identityCode == null ? null : identityCode.Replace("'", "''");
        DataRow[] rows = DataTable.Select(string.Format("{0} = '{1}' AND {2} = {3}", TraxPerson.C_IDENTITYCODE, escapedIdentityCode, TraxPerson.C_ORGTRAXID, orgTraxID));
        // Returns null both when nothing matches and when more than one loaded row matches.
        if (rows != null && rows.Length == 1)
            row = new TraxPerson(this, rows[0]);
        return row;
    }

    /// <summary>
    /// Replaces the whole SELECT text with a join that adds the IncidentTraxID and
    /// TriagePriorityCode columns to the person columns.
    /// </summary>
    public void FillWithIncidentVictim(int incidentTraxID)
    {
        var sql = new StringBuilder();
        sql.Append("SELECT TraxPerson.TraxID, TraxPerson.IdentityCode, TraxPerson.LastName, TraxPerson.FirstName, ");
        sql.Append("TraxPerson.MiddleName, TraxPerson.NameTitle, TraxPerson.NameSuffix, TraxPerson.OrgTraxID, TraxPerson.OrgRank, ");
        sql.Append("TraxPerson.RowID, TraxPerson.RowCreated, TraxPerson.RowVersion, TraxPerson.RowStatus, IncidentTrax.IncidentTraxID, ");
        sql.Append("IncidentTraxMedicalHistory.TriagePriorityCode ");
        sql.Append("FROM TraxPerson ");
        sql.Append("INNER JOIN IncidentTrax ");
        sql.Append("ON IncidentTrax.TraxID = TraxPerson.TraxID ");
        sql.Append("INNER JOIN IncidentTraxMedicalHistory ");
        // A person appears once for each medical history row of the incident record joined here.
        sql.Append("ON IncidentTrax.IncidentTraxID = IncidentTraxMedicalHistory.IncidentTraxID ");

        // The parameter names its column with the table prefix and an explicit placeholder because
        // the query joins several tables.
        var p1 = new Parameter("IncidentTrax.IncidentTraxID", Parameter.DataType.Int32, incidentTraxID, "@IncidentTraxID");
        AddSelectParameter(p1);
        sql.Append(" WHERE ");
        sql.Append(p1.Clause);
        // Newest medical history rows come first.
        sql.Append(" Order By IncidentTraxMedicalHistory.RowCreated DESC");
        SelectCommandText = sql.ToString();
        Fill();
    }

    // A person is uniquely identified in the system by their identity code and organization trax id. This method
    // provides a way to update an existing person record by means of the unique key. It also provides a means for
    // creating a new person attached to the organization which is what is happening when this version of an overload
    // happens.
    public TraxPerson AddUpdateTraxPerson(TraxType referenceTraxType, string barcodeData, int orgTraxID, string identityCode, string lastName,
        string firstName, string middleName, string nameTitle, string nameSuffix, string rank, string personClass, IEnumerable<string> qualifications,
        bool isMachineRead)
    {
        #region Person Update Or Create

        // The lookup below decides between creating and updating by how many rows it loads.
        Clear();
        FillByLk(identityCode, orgTraxID);

        TraxPerson row;

        // Zero rows means no person with this identity code and organization exists yet.
        if (DataTable.Rows.Count < 1)
        {
            // AddNewRow attaches the row to the table, so Update inserts it; IsNew and IsUpdated
            // mark it for that.
            row = AddNewRow();
            row.OrgTraxID = orgTraxID;
            row.FirstName = firstName;
            row.IsNew = true;
            row.IsUpdated = true;
            row.MiddleName = middleName;
            row.LastName = lastName;
            row.NameSuffix = nameSuffix;
            row.NameTitle = nameTitle;
            row.IdentityCode = identityCode;
            row.OrgRank = rank;
            row.Class = personClass;
            // The new Trax record is created in the same transaction, and its TraxID becomes the
            // person's primary key.
            var t = new TraxTable { Transaction = this.Transaction };
            // Because the table held no rows before AddNewRow, index 0 is the row just added.
            this[0].TraxID = t.GetNewTrax(referenceTraxType, barcodeData, isMachineRead).TraxID;
        }
        else
        {
            // When the key matches several rows, only the first loaded row is updated.
            row = this[0];
            // Each field is written and IsUpdated set only when DBEquals reports a difference, so
            // an unchanged person causes no Update.
            if (!row.LastName.DBEquals(lastName))
            {
                row.LastName = lastName;
                row.IsUpdated = true;
            }

            if (!row.FirstName.DBEquals(firstName))
            {
                row.FirstName = firstName;
                row.IsUpdated = true;
            }

            if (!row.MiddleName.DBEquals(middleName))
            {
                row.MiddleName = middleName;
                row.IsUpdated = true;
            }

            if (!row.NameTitle.DBEquals(nameTitle))
            {
                row.NameTitle = nameTitle;
                row.IsUpdated = true;
            }

            if (!row.NameSuffix.DBEquals(nameSuffix))
            {
                row.NameSuffix = nameSuffix;
                row.IsUpdated = true;
            }

            // OrgTraxID is an int and is compared directly rather than through DBEquals.
            if (row.OrgTraxID != orgTraxID)
            {
                row.OrgTraxID = orgTraxID;
                row.IsUpdated = true;
            }

            if (!row.OrgRank.DBEquals(rank))
            {
                row.OrgRank = rank;
                row.IsUpdated = true;
            }

            if (!row.Class.DBEquals(personClass))
            {
                row.Class = personClass;
                row.IsUpdated = true;
            }
        }

        #endregion Person Update Or Create

        // Qualifications are resolved against the person's TraxID, which is set on both branches
        // above; a null list leaves them untouched.
        if (qualifications != null)
        {
            var refTraxQualification = new TraxQualificationTable { Transaction = this.Transaction };
            refTraxQualification.ResolveTraxQualifications(row.TraxID, qualifications);
        }

        // New rows always reach Update because IsUpdated was set when they were created.
        if (row.IsUpdated)
            Update();
        return row;
    }

    public void FillWithResponders()
    {
        // Selects people whose Trax row has reference type ID 4, reached through the join below.
        var parameter = new Parameter(TraxTable.ReferenceTraxTypeIDCol, 4);
        AddSelectParameter(parameter);
        var sql = new StringBuilder();
        BeginTableSelect(sql);
        sql.AppendFormat(" INNER JOIN Trax ON {0}.{1} = Trax.{2}", TableName, TraxIDCol.Name, TraxTable.TraxIDCol.Name);
        sql.Append(" WHERE ").Append(parameter.Clause);
        // Results are sorted by last name, then first name.
        sql.AppendFormat(" ORDER BY {0}.{1}, {0}.{2} ", TableName, LastNameCol.Name, FirstNameCol.Name);
        SelectCommandText = sql.ToString();
        // Rows already loaded are discarded, so the table ends up holding only this query's
        // result.
        DataTable.Clear();
        Fill();
    }

    /// <summary>
    /// Loads every person whose TraxID is in the array; an empty array runs no query.
    /// </summary>
    public void FillByPk(int[] TraxIDs)
    {
        if (TraxIDs.Length > 0)
        {
            // DataUtility builds an IN condition on TraxID from the array; an empty result string
            // also skips the fill.
            String deleteSQL = DataUtility.ArrayToSQLInString(TraxPerson.C_TRAXID, TraxIDs);
            if (!string.IsNullOrEmpty(deleteSQL))
            {
                SelectWhereText = string.Format(" WHERE {0}", deleteSQL);
                Fill();
            }
        }
    }

    /// <summary>
    /// Loads one person by TraxID and returns the row this fill added, or null when none was found.
    /// </summary>
    public TraxPerson FillByPk(int traxID, bool clearTable)
    {
        // The caller decides through clearTable what Clear does to rows already loaded.
        Clear(clearTable);
        int rows = DataTable.Rows.Count;
        FillByPk(traxID);
        return DataTable.Rows.Count > rows ? this[rows] : null;
    }

    public void FillResponderByIncident(int incidentID)
    {
        // The view shares this table's transaction and yields the TraxIDs tied to the incident for
        // the Responder type.
        var indA = new TraxIDsByIncidentView();              
        indA.Transaction = Transaction;
        indA.Fill(incidentID, Enum_ReferenceTraxType.Responder);

        // The person query runs only when the view returned at least one TraxID.
        if (indA.DataTable.Rows.Count > 0)
        {
            List<int> ids = new List<int>();
            foreach (DataRow dr in indA.DataTable.Rows)
                ids.Add(DataUtility.ReadInt32(dr[Trax.C_TRAXID]));
            if (ids.Count > 0)
                this.FillByPk(ids.ToArray());
        }
    }

    /// <summary>
    /// Replaces the SELECT text with a join that adds the IncidentTraxID and the organization's
    /// TypeCode to the person columns.
    /// </summary>
    public void FillWithIncidentResponder(int incidentTraxID)
    {
        var sql = new StringBuilder();

        sql.Append("SELECT TraxPerson.TraxID, TraxPerson.IdentityCode, TraxPerson.LastName, TraxPerson.FirstName, ");
        sql.Append("TraxPerson.MiddleName, TraxPerson.NameTitle, TraxPerson.NameSuffix, TraxPerson.OrgTraxID, TraxPerson.OrgRank, ");
        sql.Append("TraxPerson.RowID, TraxPerson.RowCreated, TraxPerson.RowVersion, TraxPerson.RowStatus, IncidentTrax.IncidentTraxID, ");
        sql.Append("TraxOrganization.TypeCode ");
        sql.Append("FROM TraxPerson ");
        sql.Append(" INNER JOIN IncidentTrax ON IncidentTrax.TraxID = TraxPerson.TraxID ");
        // The left join keeps people with no organization row; their TypeCode comes back null.
        sql.Append(" LEFT JOIN TraxOrganization ON TraxPerson.OrgTraxID = TraxOrganization.TraxID");

        // The column name comes from the IncidentTrax constants, and the placeholder is named
        // explicitly.
        var p1 = new Parameter(IncidentTrax.C_INCIDENTTRAXID, Parameter.DataType.Int32, incidentTraxID, "@IncidentTraxID");

        AddSelectParameter(p1);
        sql.Append(" WHERE ");
        sql.Append(p1.Clause);
        SelectCommandText = sql.ToString();
        Fill();
    }

    /// <summary>
    /// Lists people tied to an incident or its linked child incidents who hold every given
    /// qualification code, then fills in each person's latest assignment.
    /// </summary>
    public void FillWithIncidentResponderByQualification(ICollection<String> qualCodes, int incidentID)
    {
        var sql = new StringBuilder();
        
        // The empty Assignment column gives every result row a slot that the loop at the end fills
        // from the latest assignments.
        sql.Append("Select distinct TraxPerson.TraxID, TraxPerson.LastName, TraxPerson.FirstName, TraxPerson.IdentityCode, TraxOrganization.StateTerritoryCode, TraxOrganization.TypeCode, TraxOrganization.IdentityCode as OrgIdentityCode, TraxOrganization.Name, '' Assignment ");
        sql.Append("FROM TraxPerson ");
        sql.Append("INNER JOIN TraxOrganization ");
        sql.Append("ON TraxPerson.OrgTraxID = TraxOrganization.TraxID ");
        sql.Append("INNER JOIN IncidentTrax ");
        sql.Append("ON TraxPerson.TraxID = IncidentTrax.TraxID ");

        SelectCommandText = sql.ToString();

        // The incident condition matches the given incident and every incident whose incidentlink
        // row names it as parent.
        StringBuilder whereSQL = new StringBuilder(" WHERE ");
        whereSQL.Append("IncidentTrax.IncidentID in (select ");
        whereSQL.Append(incidentID);
        whereSQL.Append("union select incidentid from incidentlink where parentincidentid = ");
        whereSQL.Append(incidentID);
        whereSQL.Append(")");
        whereSQL.Append(" AND ");
        // The qualification condition keeps a TraxID only when the number of its matching
        // qualification rows equals the number of codes passed in.
        whereSQL.Append("TraxPerson.TraxID IN (SELECT TraxID FROM TraxQualification ");
        whereSQL.Append("WHERE IdentityCode IN(");
        // i is the one-based position of the current code, so a comma follows every code but the
        // last: A, B, C gives 'A', 'B', 'C' as DataUtility.SqlString renders them.
        int i = 1;
        foreach (String strQualCode in qualCodes) 
        {
            whereSQL.Append(DataUtility.SqlString(strQualCode));
            if(i < qualCodes.Count)
                 whereSQL.Append(", ");
            i++;
        }
        // With codes A and B, a person holding A and B counts 2 and is kept, while a person
        // holding only A counts 1 and is dropped.
        whereSQL.Append(") group by traxid having count(*) = ");
        whereSQL.Append(qualCodes.Count);
        whereSQL.Append(")");
        sql.Append(" ORDER BY TraxPerson.LastName ");
        SelectWhereText = whereSQL.ToString();
        Fill();

        IncidentAssignmentLatest incidentAssignmentLatest = new IncidentAssignmentLatest();
        incidentAssignmentLatest.Fill(incidentID);
        // Making the first column the primary key lets Rows.Find look rows up by the person's
        // TraxID.
        incidentAssignmentLatest.DataTable.PrimaryKey = new DataColumn[] { incidentAssignmentLatest.DataTable.Columns[0] };
        DataRow assignDataRow;
        foreach (DataRow drCurrent in DataTable.Rows)
        {
            // People with no assignment row keep the empty Assignment value from the query.
            assignDataRow = incidentAssignmentLatest.DataTable.Rows.Find((int)drCurrent["TraxID"]);
            if (assignDataRow != null)
                drCurrent["Assignment"] = (string)assignDataRow[1];
        }
    }

    /// <summary>
    /// Copies synchronized column values from row into copyRow, writing a column only when its
    /// value differs.
    /// </summary>
    public override void Copy(DataRow row, DataRow copyRow)
    {
        foreach (var c in Columns.Values)
        {
            if (c.Sync)
            {
                // When IgnoreClientTime is set, the two timestamp columns are never copied, so the
                // target keeps its own RowCreated and RowVersion.
                if (c.Name == "RowVersion" && IgnoreClientTime)
                {
                    continue;
                }

                if (c.Name == "RowCreated" && IgnoreClientTime)
                {
                    continue;
                }

                // For the name, class and rank columns, a null or blank incoming value never
                // overwrites the target.
                if (c.Name == TraxPerson.C_FIRSTNAME || c.Name == TraxPerson.C_LASTNAME || c.Name == TraxPerson.C_MIDDLENAME ||
                    c.Name == TraxPerson.C_NAMETITLE || c.Name == TraxPerson.C_NAMESUFFIX ||
                    c.Name == TraxPerson.C_CLASS || c.Name == TraxPerson.C_ORGRANK)
                {
                    if (row[c.Name] != DBNull.Value)
                    {
                        // Whitespace counts as blank: an incoming "  " leaves the target's last
                        // name as it is.
                        if (!String.IsNullOrEmpty(((string)row[c.Name]).Trim()))
                        {
                            if (!copyRow[c.Name].Equals(row[c.Name]))
                                copyRow[c.Name] = row[c.Name];
                        }
                    }
                }
                else
                {
                    // All other synchronized columns are copied whenever they differ, including
                    // when the incoming value is DBNull.
                    if (!copyRow[c.Name].Equals(row[c.Name]))
                        copyRow[c.Name] = row[c.Name];
                }
            }
        }
    }

    /// <summary>
    /// Creates or finds and updates a TraxPerson record that is either attached to an organization, or is flagged
    /// as the victim.
    /// </summary>
    /// <param name="personType">The trax type of the person.</param>
    /// <param name="identityCode">The unique identity code to find or generate for the person.</param>
    /// <param name="lastName">The last name of the person.</param>
    /// <param name="firstName">The first name of the person.</param>
    /// <param name="middleName">The middle name of the person.</param>
    /// <param name="nameTitle">The name title (ex. "Dr").</param>
    /// <param name="nameSuffix">The name suffix (ex. "PhD").</param>
    /// <param name="organizationTraxID">The organization the person is attached to - can be null for the victim.</param>
    /// <param name="rank">The person's rank, if applicable.</param>
    /// <param name="personClass">The person's class (class of person).</param>
    /// <param name="isMachineRead">Whether to treat the person as machine read data or not.</param>
    /// <param name="sourceData">The source data representation of this triage tag (usually it's XML).</param>
    /// <param name="tc">The TableCache object.</param>
    /// <returns></returns>
    public static TraxPerson GetOrCreatePerson(TraxType personType, string identityCode, string lastName, string firstName, string middleName,
            string nameTitle, string nameSuffix, int? organizationTraxID, string rank, string personClass, bool isMachineRead, string sourceData,
            TableCache tc)
    {
        // Only the Evacuee, Responder and Victim types are accepted; any other type throws before
        // the database is touched.
        if (personType != TraxType.Evacuee && personType != TraxType.Responder && personType != TraxType.Victim)
        {
            throw new ArgumentException("Unsupported resource type.", "personType");
        }

        // The person table comes from the cache, so rows loaded by earlier calls on the same cache
        // may still be in its DataTable.
        var tptable = tc.GetTable<TraxPersonTable>(true);
        // A null organization becomes int.MinValue inside FillByUniqueID, so the lookup then runs
        // without a registered organization parameter.
        var traxPerson = tptable.FillByUniqueID(organizationTraxID, identityCode);

        // The check counts every row in the cached DataTable after the fill, and more than one row
        // throws.
        if (tptable.DataTable.Rows.Count > 1)
        {
            throw new ArgumentException(string.Format("The identity code '{0}' is not unique.", identityCode));
        }

        if (traxPerson == null)
        {
            // The new Trax record comes from the cache's TraxTable, and its TraxID becomes the
            // person's primary key.
            var trax = tc.GetTable<TraxTable>(false).GetNewTrax(personType, sourceData, isMachineRead);
            traxPerson = tptable.AddNewRow();
            traxPerson.Class = personClass;
            traxPerson.FirstName = firstName;
            traxPerson.IdentityCode = identityCode;
            traxPerson.IsNew = true;
            traxPerson.IsUpdated = true;
            traxPerson.LastName = lastName;
            traxPerson.MiddleName = middleName;
            traxPerson.NameSuffix = nameSuffix;
            traxPerson.NameTitle = nameTitle;
            traxPerson.OrgRank = rank;
            // A null organization is stored as int.MinValue.
            traxPerson.OrgTraxID = organizationTraxID ?? int.MinValue;
            traxPerson.TraxID = trax.TraxID;
        }
        else
        {
            // Unlike AddUpdateTraxPerson, this branch never changes OrgTraxID, because the
            // organization was already part of the lookup.
            if (!traxPerson.FirstName.DBEquals(firstName))
            {
                traxPerson.FirstName = firstName;
                traxPerson.IsUpdated = true;
            }

            if (!traxPerson.LastName.DBEquals(lastName))
            {
                traxPerson.LastName = lastName;
                traxPerson.IsUpdated = true;
            }

            if (!traxPerson.MiddleName.DBEquals(middleName))
            {
                traxPerson.MiddleName = middleName;
                traxPerson.IsUpdated = true;
            }

            if (!traxPerson.NameSuffix.DBEquals(nameSuffix))
            {
                traxPerson.NameSuffix = nameSuffix;
                traxPerson.IsUpdated = true;
            }

            if (!traxPerson.NameTitle.DBEquals(nameTitle))
            {
                traxPerson.NameTitle = nameTitle;
                traxPerson.IsUpdated = true;
            }

            if (!traxPerson.OrgRank.DBEquals(rank))
            {
                traxPerson.OrgRank = rank;
                traxPerson.IsUpdated = true;
            }

            if (!traxPerson.Class.DBEquals(personClass))
            {
                traxPerson.Class = personClass;
                traxPerson.IsUpdated = true;
            }
        }

        // Update runs for every new row and for existing rows with at least one changed field.
        if (traxPerson.IsUpdated)
            tptable.Update();
        return traxPerson;
    }

    public void FillByIncidentAssignment(int incidentId, int assignmentTraxId)
    {
        // In the format string, placeholder {0} is incidentId and {1} is assignmentTraxId; both
        // are ints, so they appear as plain numbers.
        SelectCommandText = string.Format(@"select p.* from TraxPerson p
             inner join Trax x on p.TraxID = x.TraxID and x.ReferenceTraxTypeID = 4
             inner join IncidentTrax it on p.TraxID = it.TraxID
             inner join IncidentAssignment ia on it.IncidentAssignmentID = ia.IncidentAssignmentID
             where ia.AssignmentTraxID = {1} and it.IncidentId = {0}", incidentId, assignmentTraxId);
        Fill();
    }

    // The following creates the static portions of the class. This is done to support reuse
    // of the compiled helper code and create smaller helper assemblies.
    static TraxPersonTable()
    {
        // Runs once per process, before any instance is created, so every instance shares the same
        // column objects and command text.
        _model = "Incident";
        _tableName = "TraxPerson";
        _identityColumn = "";
        _primaryKeyColumns = new string[] {TraxPerson.C_TRAXID};
        // Each parameter name is the column name prefixed with @, for example @TraxID, matching
        // the placeholders in the insert, update and delete text.
        TraxIDCol = new Column(TraxPerson.C_TRAXID, "Int32", string.Format("@{0}",TraxPerson.C_TRAXID), false, 0, false);
        IdentityCodeCol = new Column(TraxPerson.C_IDENTITYCODE, "String", string.Format("@{0}",TraxPerson.C_IDENTITYCODE), false, 15, true);
        LastNameCol = new Column(TraxPerson.C_LASTNAME, "String", string.Format("@{0}",TraxPerson.C_LASTNAME), true, 25, true);
        FirstNameCol = new Column(TraxPerson.C_FIRSTNAME, "String", string.Format("@{0}",TraxPerson.C_FIRSTNAME), true, 25, true);
        MiddleNameCol = new Column(TraxPerson.C_MIDDLENAME, "String", string.Format("@{0}",TraxPerson.C_MIDDLENAME), true, 25, true);
        NameTitleCol = new Column(TraxPerson.C_NAMETITLE, "String", string.Format("@{0}",TraxPerson.C_NAMETITLE), true, 5, true);
        NameSuffixCol = new Column(TraxPerson.C_NAMESUFFIX, "String", string.Format("@{0}",TraxPerson.C_NAMESUFFIX), true, 5, true);
        ClassCol = new Column(TraxPerson.C_CLASS, "String", string.Format("@{0}",TraxPerson.C_CLASS), true, 1, true);
        OrgTraxIDCol = new Column(TraxPerson.C_ORGTRAXID, "Int32", string.Format("@{0}",TraxPerson.C_ORGTRAXID), true, 0, false);
        OrgRankCol = new Column(TraxPerson.C_ORGRANK, "String", string.Format("@{0}",TraxPerson.C_ORGRANK), true, 25, true);
        RowIDCol = new Column(TraxPerson.C_ROWID, "Guid", string.Format("@{0}",TraxPerson.C_ROWID), false, 0, false);
        RowCreatedCol = new Column(TraxPerson.C_ROWCREATED, "DateTime", string.Format("@{0}",TraxPerson.C_ROWCREATED), false, 0, true);
        RowVersionCol = new Column(TraxPerson.C_ROWVERSION, "DateTime", string.Format("@{0}",TraxPerson.C_ROWVERSION), false, 0, true);
        RowStatusCol = new Column(TraxPerson.C_ROWSTATUS, "String", string.Format("@{0}",TraxPerson.C_ROWSTATUS), false, 1, false);
        ColumnsDict = new Dictionary<string, Column>();
        // The column order here matches the insert text, the DataColumns added by the instance
        // constructor and the ColumnIndex enum.
        _selectCommandText = "SELECT TraxID, IdentityCode, LastName, FirstName, MiddleName, NameTitle, NameSuffix, Class, OrgTraxID, OrgRank, RowID, RowCreated, RowVersion, RowStatus FROM TraxPerson";
        _insertCommandText = "INSERT INTO TraxPerson(TraxID, IdentityCode, LastName, FirstName, MiddleName, NameTitle, NameSuffix, Class, OrgTraxID, OrgRank, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @IdentityCode, @LastName, @FirstName, @MiddleName, @NameTitle, @NameSuffix, @Class, @OrgTraxID, @OrgRank, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        // The update text sets every column except TraxID, which identifies the row in the WHERE
        // clause.
        _updateCommandText = "UPDATE TraxPerson SET IdentityCode = @IdentityCode, LastName = @LastName, FirstName = @FirstName, MiddleName = @MiddleName, NameTitle = @NameTitle, NameSuffix = @NameSuffix, Class = @Class, OrgTraxID = @OrgTraxID, OrgRank = @OrgRank, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxID = @TraxID";
        _deleteCommandText = "DELETE FROM TraxPerson WHERE TraxID = @TraxID";
        // The dictionary is filled only after each Column exists, so GetColumn never hands out a
        // null entry for a known name.
        ColumnsDict[TraxPerson.C_TRAXID] = TraxIDCol;
        ColumnsDict[TraxPerson.C_IDENTITYCODE] = IdentityCodeCol;
        ColumnsDict[TraxPerson.C_LASTNAME] = LastNameCol;
        ColumnsDict[TraxPerson.C_FIRSTNAME] = FirstNameCol;
        ColumnsDict[TraxPerson.C_MIDDLENAME] = MiddleNameCol;
        ColumnsDict[TraxPerson.C_NAMETITLE] = NameTitleCol;
        ColumnsDict[TraxPerson.C_NAMESUFFIX] = NameSuffixCol;
        ColumnsDict[TraxPerson.C_CLASS] = ClassCol;
        ColumnsDict[TraxPerson.C_ORGTRAXID] = OrgTraxIDCol;
        ColumnsDict[TraxPerson.C_ORGRANK] = OrgRankCol;
        ColumnsDict[TraxPerson.C_ROWID] = RowIDCol;
        ColumnsDict[TraxPerson.C_ROWCREATED] = RowCreatedCol;
        ColumnsDict[TraxPerson.C_ROWVERSION] = RowVersionCol;
        ColumnsDict[TraxPerson.C_ROWSTATUS] = RowStatusCol;
    }

    /// <summary>
    /// Returns the column for a name, or null when the name is not one of this table's columns.
    /// </summary>
    public static Column GetColumn(string name)
    {
        Column dataColumn;
        ColumnsDict.TryGetValue(name, out dataColumn);
        return dataColumn;
    }

    // The default constructor is called by dynamic instantiation helper code. The constructor initializes the run-time 
    // properties and creates a DataTable instance with columns that are defined in the table definition.
    public TraxPersonTable() : base(TraxPersonTable._model, TraxPersonTable._tableName)
    {
        IdentityColumn = TraxPersonTable._identityColumn;
        PrimaryKeyColumns = TraxPersonTable._primaryKeyColumns;
        // Every instance points at the same static dictionary rather than a copy.
        Columns = ColumnsDict;
        SelectCommandText = _selectCommandText;
        InsertCommandText = _insertCommandText;
        UpdateCommandText = _updateCommandText;
        DeleteCommandText = _deleteCommandText;

        // DataColumns are added in the same order as the SELECT list, so ColumnIndex values are
        // valid positions.
        _table.Columns.Add(new DataColumn(TraxPerson.C_TRAXID,
            typeof(Int32)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_IDENTITYCODE,
            typeof(String)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_LASTNAME,
            typeof(String)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_FIRSTNAME,
            typeof(String)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_MIDDLENAME,
            typeof(String)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_NAMETITLE,
            typeof(String)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_NAMESUFFIX,
            typeof(String)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_CLASS,
            typeof(String)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_ORGTRAXID,
            typeof(Int32)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_ORGRANK,
            typeof(String)));
        _table.Columns.Add(new DataColumn(TraxPerson.C_ROWID,
            typeof(Guid)));
        // Both timestamp columns use UTC mode, so DateTime values read from this table are treated
        // as UTC.
        _table.Columns.Add(new DataColumn(TraxPerson.C_ROWCREATED,
            typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
        _table.Columns.Add(new DataColumn(TraxPerson.C_ROWVERSION,
            typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
        _table.Columns.Add(new DataColumn(TraxPerson.C_ROWSTATUS,
            typeof(String)));
    }

    /// <summary>
    /// Creates a new instance of <see cref="TraxPerson" />. Note that this is a new row. Setting
    /// the primary key before the row is added in the table will throw an exception. The row
    /// has not been attached to the table yet so the primary key is not known until the "Add"
    /// method is called.
    /// </summary>
    /// <returns>TraxPerson</returns>
    public TraxPerson NewRow()
    {
        DataRow row = _table.NewRow();
        return new TraxPerson(this, row);
    }

    /// <summary>
    /// Adds a new row to the table.
    /// </summary>
    /// <returns><see cref="TraxPerson" />TraxPerson</returns>
    public TraxPerson AddNewRow()
    {
        // Add attaches the row to the table, which the primary key needs before it can be set.
        TraxPerson t = NewRow();
        Add(t);
        return t;
    }

    /// <summary>
    /// Read only property to return the row at the specified position.
    /// It is no different than calling the DataTable's Rows property.
    /// </summary>
    public TraxPerson this[int idx]
    {
        get
        {
            // Each access builds a new wrapper around the live DataRow, and an index past the row
            // count throws from DataRowCollection.
            DataRow row = DataTable.Rows[idx];
            TraxPerson dataRow = new TraxPerson(this, row);
            return dataRow;
        }
    }

    /// <summary>
    /// Searches only rows already loaded and returns null unless exactly one row has this TraxID.
    /// </summary>
    public TraxPerson SelectByPk(int TraxID)
    {
        TraxPerson row = null;
        DataRow[] rows = DataTable.Select(String.Format("TraxID = '{0}'", TraxID));
        if (rows != null && rows.Length == 1)
            row = new TraxPerson(this, rows[0]);
        return row;
    }

    protected override void AddInsertParameters(DbCommand command, DbConnection conn)
    {
        // Parameters follow the order of the placeholders in the insert text.
        AddParameter(command, TraxIDCol);
        AddParameter(command, IdentityCodeCol);
        AddParameter(command, LastNameCol);
        AddParameter(command, FirstNameCol);
        AddParameter(command, MiddleNameCol);
        AddParameter(command, NameTitleCol);
        AddParameter(command, NameSuffixCol);
        AddParameter(command, ClassCol);
        AddParameter(command, OrgTraxIDCol);
        AddParameter(command, OrgRankCol);
        AddParameter(command, RowIDCol);
        AddParameter(command, RowCreatedCol);
        AddParameter(command, RowVersionCol);
        AddParameter(command, RowStatusCol);
    }

    protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
    {
        // Parameters follow the order of the placeholders in the update text, with TraxID last
        // because it is bound in the WHERE clause.
        AddParameter(command, IdentityCodeCol);
        AddParameter(command, LastNameCol);
        AddParameter(command, FirstNameCol);
        AddParameter(command, MiddleNameCol);
        AddParameter(command, NameTitleCol);
        AddParameter(command, NameSuffixCol);
        AddParameter(command, ClassCol);
        AddParameter(command, OrgTraxIDCol);
        AddParameter(command, OrgRankCol);
        AddParameter(command, RowIDCol);
        AddParameter(command, RowCreatedCol);
        AddParameter(command, RowVersionCol);
        AddParameter(command, RowStatusCol);

        // Where
        AddParameter(command, TraxIDCol);
    }

    protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
    {
        // Delete binds only the primary key.
        AddParameter(command, TraxIDCol);
    }

    /// <summary>
    /// Returns a new read-only view over the current rows on each access; each index access wraps
    /// the live DataRow.
    /// </summary>
    public IList<TraxPerson> Rows
    {
        get { return new TypedReadOnlyTableWrapper(this); }
    }

    private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxPerson>
    {
        public TypedReadOnlyTableWrapper(Table table) 
            : base(table) { }

        public override TraxPerson this[int index]
        {
            get { return new TraxPerson(this.Table, this.Table.DataTable.Rows[index]); }
            // Writing through the view is rejected by NotSupported.
            set { ReadOnlyTableWrapper<TraxPerson>.NotSupported(); }
        }
    }

    /// <summary>
    /// Positions of the DataColumns as the instance constructor adds them.
    /// </summary>
    public enum ColumnIndex
    {
        TraxID,
        IdentityCode,
        LastName,
        FirstName,
        MiddleName,
        NameTitle,
        NameSuffix,
        Class,
        OrgTraxID,
        OrgRank,
        RowID,
        RowCreated,
        RowVersion,
        RowStatus
    }

    /// <summary>
    /// Loads one person by TraxID; the WHERE text is rebuilt from this parameter on each call.
    /// </summary>
    public void FillByPk(int TraxID)
    {
        Parameter p1 = new Parameter(TraxIDCol, TraxID);
        AddSelectParameter(p1);
        SelectWhereText = " WHERE " + p1.Clause;
        Fill();
    }

    /// <summary>
    /// Links OrgTraxID to TraxOrganization.TraxID as a to-one foreign relation; each access builds
    /// a new relation and table instance.
    /// </summary>
    public override Relation[] ForeignRelations
    {
        get
        {
            Relation[] relations = new Relation[1];
            relations[0] = new Relation("FR_TraxPerson.OrgTraxID.TraxOrganization",
                new TraxOrganizationTable(),
                "TraxOrganization",
                TraxOrganization.C_TRAXID,
                TableName,
                TraxPerson.C_ORGTRAXID,
                "ToOne",
                "Foreign");
            return relations;
        }
    }

    /// <summary>
    /// The person's TraxID is also the key of its parent Trax row, one person per Trax record.
    /// </summary>
    public override Relation ParentRelation
    {
        get
        {
            Relation relation = new Relation("PR_TraxPerson.TraxID.Trax",
                new TraxTable(),
                "Trax",
                Trax.C_TRAXID,
                TableName,
                TraxPerson.C_TRAXID,
                "ToOne",
                "Parent");
            return relation;
        }
    }

    /// <summary>
    /// Qualifications link to a person as many rows per TraxID, PII as one row per TraxID.
    /// </summary>
    public override Relation[] ChildRelations
    {
        get
        {
            Relation[] relations = new Relation[2];
            relations[0] = new Relation("CR_TraxPerson.TraxID.TraxQualification",
                new TraxQualificationTable(),
                TableName,
                TraxPerson.C_TRAXID,
                "TraxQualification",
                TraxQualification.C_TRAXID,
                "ToMany",
                "Child");
            relations[1] = new Relation("CR_TraxPerson.TraxID.TraxPII",
                new TraxPIITable(),
                TableName,
                TraxPerson.C_TRAXID,
                "TraxPII",
                TraxPII.C_TRAXID,
                "ToOne",
                "Child");
            return relations;
        }
    }

    /// <summary>
    /// Names the organization relation that supplies the OrgTraxID half of the logical key used by
    /// FillByLk.
    /// </summary>
    public override Relation LogicalKeyRelation
    {
        get
        {
            Relation relation = new Relation("LFR_TraxPerson.OrgTraxID.TraxOrganization",
                new TraxOrganizationTable(),
                "TraxOrganization",
                TraxOrganization.C_TRAXID,
                TableName,
                TraxPerson.C_ORGTRAXID,
                "ToOne",
                "Foreign");
            return relation;
        }
    }

    /// <summary>
    /// Fill by logical key
    /// </summary>
    public void FillByLk(string IdentityCode,
              int OrgTraxID)
    {
        // Parameters from earlier fills are dropped so only the key conditions below are bound.
        ClearSelectParameters();
        Parameter p1 = new Parameter(IdentityCodeCol, IdentityCode);
        AddSelectParameter(p1);
        Parameter p2 = new Parameter(OrgTraxIDCol, OrgTraxID);
        // int.MinValue means "no organization", and the OrgTraxID parameter is then not
        // registered; the clause text below still comes from p2 in both cases.
        if (OrgTraxID != int.MinValue) AddSelectParameter(p2);

        SelectWhereText = " WHERE " + p1.Clause + " AND " + p2.Clause;
        Fill();
    }

    public override void FillByLk(DataRow inRow, Object fkValue)
    {
        // Returns without querying when the row has no identity code or no organization key value
        // is given.
        if (inRow[TraxPerson.C_IDENTITYCODE] == Convert.DBNull
            || fkValue == null)
            return;
        // fkValue must hold an int; any other type makes the cast throw InvalidCastException.
        FillByLk((string)inRow[TraxPerson.C_IDENTITYCODE],
              (int)fkValue);
    }

    public override DataRow SelectByLk(DataRow inRow)
    {
        DataRow row = null;
        DataRow[] rows = null;
        // A row without an organization is matched with IS NULL, and one with an organization is
        // matched on its value.
        if(inRow[TraxPerson.C_ORGTRAXID] == Convert.DBNull)
            rows =     DataTable.Select(String.Format("IdentityCode = {0} AND OrgTraxID IS NULL",
                  DataUtility.SqlString((string)inRow[TraxPerson.C_IDENTITYCODE])));
        else
        rows =     DataTable.Select(String.Format("IdentityCode = {0} AND OrgTraxID = {1}",
                  DataUtility.SqlString((string)inRow[TraxPerson.C_IDENTITYCODE]),
                  inRow[TraxPerson.C_ORGTRAXID]));
        // Returns null unless exactly one loaded row matches the logical key.
        if (rows != null && rows.Length == 1)
            row = rows[0];
        return row;
    }
}
////    </generated>
}
