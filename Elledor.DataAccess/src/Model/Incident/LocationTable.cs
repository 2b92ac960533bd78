/*
 * Maps the Location database table onto an in-memory DataTable held by the Table base class.
 * Static Column descriptors, SQL command texts and a name-to-column dictionary describe the schema
 * once, and the constructor hands them to the base and builds matching DataTable columns in the
 * same order. Each Fill method registers select parameters and writes a filter suffix into
 * SelectWhereText, then calls Fill to load rows, which callers reach wrapped in Location objects.
 * AddLocation looks up a location by name and organization before inserting one. Sync merges an
 * incoming DataSet into the organization's rows, matching rows by RowID, and writes every change
 * with a single Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;


namespace Elledor.DataAccess.Model.Incident
{
/// <summary>
/// LocationTable class
/// </summary>
public class LocationTable : Table
{
    /// <summary>
    /// Single-letter codes stored in the TypeCode column; LocationTypeString maps each
    /// Enum_LocationTypeCode value onto one of them.
    /// </summary>
    public const string LOCATION_HOSPITAL = "H";
    public const string LOCATION_SHELTER = "S";
    public const string LOCATION_MAP = "M";
    public const string LOCATION_INCIDENT = "I";
    /// <summary>
    /// Converts an Enum_LocationTypeCode to the type code string stored for a location
    /// </summary>
    /// <param name="lc"></param>
    /// <returns></returns>
    public static string LocationTypeString (Enum_LocationTypeCode lc)
    {
        // Starts as the empty string, so an enum value not listed in the switch comes back as "".
        // HOSPITAL, for example, yields "H".
        string ret = "";
        switch (lc)
        {
            case Enum_LocationTypeCode.HOSPITAL:
                ret = LOCATION_HOSPITAL;
                break;
            case Enum_LocationTypeCode.SHELTER:
                ret = LOCATION_SHELTER;
                break;
            case Enum_LocationTypeCode.MAP:
                ret = LOCATION_MAP;
                break;
            case Enum_LocationTypeCode.INCIDENT:
                ret = LOCATION_INCIDENT;
                break;
        }
        return ret;
    }
    /// <summary>
    /// Ordinal position of each column, which matches both the SELECT list and the order in which
    /// the constructor adds DataTable columns; Radius = 18, for example, is the nineteenth column.
    /// Reordering any one of the three means reordering all of them.
    /// </summary>
    public enum ColumnIndex
    {
        LocationID = 0,
        TypeCode = 1,
        Name = 2,
        AddressLine1 = 3,
        AddressLine2 = 4,
        City = 5,
        StateTerritoryCode = 6,
        PostalCode = 7,
        LatitudeDegrees = 8,
        LatitudeDirection = 9,
        LatitudeMinutes = 10,
        LatitudeSeconds = 11,
        LatitudeSecondFractions = 12,
        LongitudeDegrees = 13,
        LongitudeDirection = 14,
        LongitudeMinutes = 15,
        LongitudeSeconds = 16,
        LongitudeSecondFractions = 17,
        Radius = 18,
        RadiusUnit = 19,
        OrgTraxID = 20,
        IsExternal = 21,
        IsObsolete = 22,
        RowID = 23,
        RowCreated = 24,
        RowVersion = 25,
        RowStatus = 26,
    }
    #region Static Fields
    /// <summary>
    /// Model and table names passed to the base constructor; the base exposes the table name as
    /// TableName, which Sync uses to find its change table.
    /// </summary>
    private static readonly string _model = "Incident";
    private static readonly string _tableName = "Location";
    /// <summary>
    /// LocationID is the identity and only primary-key column; it is left out of the INSERT text
    /// and the insert parameters, and it appears in UPDATE and DELETE only in the WHERE clause.
    /// </summary>
    private static readonly string _identityColumn = Location.C_LOCATIONID;
    private static readonly string[] _primaryKeyColumns = { Location.C_LOCATIONID };
        /// <summary>
        /// Each descriptor carries the column name, a .NET type name, a parameter name built as "@"
        /// plus the column name (matching the placeholders in the command texts), two flags and a
        /// size. The size matches the string widths, such as 50 for Name and 3 for
        /// StateTerritoryCode, and is 0 for non-string columns.
        /// </summary>
        internal static readonly Column LocationIDCol = new Column(Location.C_LOCATIONID, "Int32" ,"@" + Location.C_LOCATIONID,false,0,false);
      internal static readonly Column TypeCodeCol = new Column(Location.C_TYPECODE, "String" ,"@" + Location.C_TYPECODE,true,15,true);
      internal static readonly Column NameCol = new Column(Location.C_NAME, "String" ,"@" + Location.C_NAME,false,50,true);
      internal static readonly Column AddressLine1Col = new Column(Location.C_ADDRESSLINE1, "String" ,"@" + Location.C_ADDRESSLINE1,true,50,true);
      internal static readonly Column AddressLine2Col = new Column(Location.C_ADDRESSLINE2, "String" ,"@" + Location.C_ADDRESSLINE2,true,50,true);
      internal static readonly Column CityCol = new Column(Location.C_CITY, "String" ,"@" + Location.C_CITY,true,50,true);
      internal static readonly Column StateTerritoryCodeCol = new Column(Location.C_STATETERRITORYCODE, "String" ,"@" + Location.C_STATETERRITORYCODE,true,3,true);
      internal static readonly Column PostalCodeCol = new Column(Location.C_POSTALCODE, "String" ,"@" + Location.C_POSTALCODE,true,20,true);
      internal static readonly Column LatitudeDegreesCol = new Column(Location.C_LATITUDEDEGREES, "Int16" ,"@" + Location.C_LATITUDEDEGREES,true,0,true);
      internal static readonly Column LatitudeDirectionCol = new Column(Location.C_LATITUDEDIRECTION, "Int16" ,"@" + Location.C_LATITUDEDIRECTION,true,0,true);
      internal static readonly Column LatitudeMinutesCol = new Column(Location.C_LATITUDEMINUTES, "Int16" ,"@" + Location.C_LATITUDEMINUTES,true,0,true);
      internal static readonly Column LatitudeSecondsCol = new Column(Location.C_LATITUDESECONDS, "Int16" ,"@" + Location.C_LATITUDESECONDS,true,0,true);
      internal static readonly Column LatitudeSecondFractionsCol = new Column(Location.C_LATITUDESECONDFRACTIONS, "Int16" ,"@" + Location.C_LATITUDESECONDFRACTIONS,true,0,true);
      internal static readonly Column LongitudeDegreesCol = new Column(Location.C_LONGITUDEDEGREES, "Int16" ,"@" + Location.C_LONGITUDEDEGREES,true,0,true);
      internal static readonly Column LongitudeDirectionCol = new Column(Location.C_LONGITUDEDIRECTION, "Int16" ,"@" + Location.C_LONGITUDEDIRECTION,true,0,true);
      internal static readonly Column LongitudeMinutesCol = new Column(Location.C_LONGITUDEMINUTES, "Int16" ,"@" + Location.C_LONGITUDEMINUTES,true,0,true);
      internal static readonly Column LongitudeSecondsCol = new Column(Location.C_LONGITUDESECONDS, "Int16" ,"@" + Location.C_LONGITUDESECONDS,true,0,true);
      internal static readonly Column LongitudeSecondFractionsCol = new Column(Location.C_LONGITUDESECONDFRACTIONS, "Int16" ,"@" + Location.C_LONGITUDESECONDFRACTIONS,true,0,true);
      internal static readonly Column RadiusCol = new Column(Location.C_RADIUS, "Decimal" ,"@" + Location.C_RADIUS,true,0,true);
      internal static readonly Column RadiusUnitCol = new Column(Location.C_RADIUSUNIT, "String" ,"@" + Location.C_RADIUSUNIT,true,15,true);
      internal static readonly Column OrgTraxIDCol = new Column(Location.C_ORGTRAXID, "Int32" ,"@" + Location.C_ORGTRAXID,true,0,false);
      internal static readonly Column IsExternalCol = new Column(Location.C_ISEXTERNAL, "Boolean" ,"@" + Location.C_ISEXTERNAL,false,0,true);
      internal static readonly Column IsObsoleteCol = new Column(Location.C_ISOBSOLETE, "Boolean" ,"@" + Location.C_ISOBSOLETE,false,0,true);
      internal static readonly Column RowIDCol = new Column(Location.C_ROWID, "Guid" ,"@" + Location.C_ROWID,false,0,true);
      internal static readonly Column RowCreatedCol = new Column(Location.C_ROWCREATED, "DateTime" ,"@" + Location.C_ROWCREATED,false,0,true);
      internal static readonly Column RowVersionCol = new Column(Location.C_ROWVERSION, "DateTime" ,"@" + Location.C_ROWVERSION,false,0,true);
      internal static readonly Column RowStatusCol = new Column(Location.C_ROWSTATUS, "String" ,"@" + Location.C_ROWSTATUS,false,1,false);
    /// <summary>
    /// Filled by the static constructor and keyed by column name; handed to the base through
    /// Columns and read by GetColumn.
    /// </summary>
    internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
    /// <summary>
    /// The select text has no WHERE or ORDER BY of its own; each Fill method supplies these through
    /// SelectWhereText.
    /// </summary>
    private static readonly string _selectCommandText = 
        "" +
        "SELECT LocationID, TypeCode, Name, AddressLine1, AddressLine2, City, StateTerritoryCode, PostalCode, LatitudeDegrees, LatitudeDirection, LatitudeMinutes, LatitudeSeconds, LatitudeSecondFractions, LongitudeDegrees, LongitudeDirection, LongitudeMinutes, LongitudeSeconds, LongitudeSecondFractions, Radius, RadiusUnit, OrgTraxID, IsExternal, IsObsolete, RowID, RowCreated, RowVersion, RowStatus " +
        "FROM Location"
        + "";
    /// <summary>
    /// The columns here appear in the same order as the parameters that AddInsertParameters adds.
    /// </summary>
    private static readonly string _insertCommandText = "INSERT INTO Location(TypeCode, Name, AddressLine1, AddressLine2, City, StateTerritoryCode, PostalCode, LatitudeDegrees, LatitudeDirection, LatitudeMinutes, LatitudeSeconds, LatitudeSecondFractions, LongitudeDegrees, LongitudeDirection, LongitudeMinutes, LongitudeSeconds, LongitudeSecondFractions, Radius, RadiusUnit, OrgTraxID, IsExternal, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TypeCode, @Name, @AddressLine1, @AddressLine2, @City, @StateTerritoryCode, @PostalCode, @LatitudeDegrees, @LatitudeDirection, @LatitudeMinutes, @LatitudeSeconds, @LatitudeSecondFractions, @LongitudeDegrees, @LongitudeDirection, @LongitudeMinutes, @LongitudeSeconds, @LongitudeSecondFractions, @Radius, @RadiusUnit, @OrgTraxID, @IsExternal, @IsObsolete, @RowID, @RowCreated, @RowVersion, @RowStatus)";
    /// <summary>
    /// Every non-key column is rewritten on update, RowID and RowCreated included, and LocationID
    /// appears only in the WHERE clause, which is why AddUpdateParameters adds LocationIDCol last.
    /// </summary>
    private static readonly string _updateCommandText = "UPDATE Location SET TypeCode = @TypeCode, Name = @Name, AddressLine1 = @AddressLine1, AddressLine2 = @AddressLine2, City = @City, StateTerritoryCode = @StateTerritoryCode, PostalCode = @PostalCode, LatitudeDegrees = @LatitudeDegrees, LatitudeDirection = @LatitudeDirection, LatitudeMinutes = @LatitudeMinutes, LatitudeSeconds = @LatitudeSeconds, LatitudeSecondFractions = @LatitudeSecondFractions, LongitudeDegrees = @LongitudeDegrees, LongitudeDirection = @LongitudeDirection, LongitudeMinutes = @LongitudeMinutes, LongitudeSeconds = @LongitudeSeconds, LongitudeSecondFractions = @LongitudeSecondFractions, Radius = @Radius, RadiusUnit = @RadiusUnit, OrgTraxID = @OrgTraxID, IsExternal = @IsExternal, IsObsolete = @IsObsolete, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE LocationID = @LocationID";
    private static readonly string _deleteCommandText = "DELETE FROM Location WHERE LocationID = @LocationID";

    /// <summary>
    /// Static field initializers run in textual order before this body, so every Col field and the
    /// empty ColumnsDict already exist when the entries are stored.
    /// </summary>
    static LocationTable ()
    {
        ColumnsDict[Location.C_LOCATIONID] = LocationIDCol;
        ColumnsDict[Location.C_TYPECODE] = TypeCodeCol;
        ColumnsDict[Location.C_NAME] = NameCol;
        ColumnsDict[Location.C_ADDRESSLINE1] = AddressLine1Col;
        ColumnsDict[Location.C_ADDRESSLINE2] = AddressLine2Col;
        ColumnsDict[Location.C_CITY] = CityCol;
        ColumnsDict[Location.C_STATETERRITORYCODE] = StateTerritoryCodeCol;
        ColumnsDict[Location.C_POSTALCODE] = PostalCodeCol;
        ColumnsDict[Location.C_LATITUDEDEGREES] = LatitudeDegreesCol;
        ColumnsDict[Location.C_LATITUDEDIRECTION] = LatitudeDirectionCol;
        ColumnsDict[Location.C_LATITUDEMINUTES] = LatitudeMinutesCol;
        ColumnsDict[Location.C_LATITUDESECONDS] = LatitudeSecondsCol;
        ColumnsDict[Location.C_LATITUDESECONDFRACTIONS] = LatitudeSecondFractionsCol;
        ColumnsDict[Location.C_LONGITUDEDEGREES] = LongitudeDegreesCol;
        ColumnsDict[Location.C_LONGITUDEDIRECTION] = LongitudeDirectionCol;
        ColumnsDict[Location.C_LONGITUDEMINUTES] = LongitudeMinutesCol;
        ColumnsDict[Location.C_LONGITUDESECONDS] = LongitudeSecondsCol;
        ColumnsDict[Location.C_LONGITUDESECONDFRACTIONS] = LongitudeSecondFractionsCol;
        ColumnsDict[Location.C_RADIUS] = RadiusCol;
        ColumnsDict[Location.C_RADIUSUNIT] = RadiusUnitCol;
        ColumnsDict[Location.C_ORGTRAXID] = OrgTraxIDCol;
        ColumnsDict[Location.C_ISEXTERNAL] = IsExternalCol;
        ColumnsDict[Location.C_ISOBSOLETE] = IsObsoleteCol;
        ColumnsDict[Location.C_ROWID] = RowIDCol;
        ColumnsDict[Location.C_ROWCREATED] = RowCreatedCol;
        ColumnsDict[Location.C_ROWVERSION] = RowVersionCol;
        ColumnsDict[Location.C_ROWSTATUS] = RowStatusCol;

    }

    /// <summary>
    /// The default Dictionary comparer is ordinal and case-sensitive, so the name must match the
    /// Location constant exactly. For a name that is not present, TryGetValue leaves col at its
    /// default, and the caller gets that default instead of an exception.
    /// </summary>
    public static Column GetColumn(string name)
    {
        Column col;
        ColumnsDict.TryGetValue(name, out col);
        return col;
    }
    #endregion

    
        /// <summary>
        /// Clears the loaded rows and the earlier select parameters, then loads the rows whose Name
        /// and OrgTraxID match, without filtering on IsObsolete. The query has no ORDER BY, so when
        /// several rows match, the one returned is simply whichever came first. Returns null when
        /// nothing matches.
        /// </summary>
        public Location FillByNameAndOrg(string name, int orgTraxID)
        {
            DataTable.Clear();
            ClearSelectParameters();
            Parameter nameParm = new Parameter(NameCol, name);
            Parameter orgParm = new Parameter(OrgTraxIDCol,orgTraxID);
            AddSelectParameter(nameParm);
            AddSelectParameter(orgParm);
            // Each Parameter supplies its own Clause text; the two clauses are joined with AND
            // after a leading space so that they can follow the select text.
            SelectWhereText = " WHERE " + nameParm.Clause + " AND " + orgParm.Clause ;
            Fill();
            DataTable dt = DataTable;
            if (dt.Rows.Count > 0)
                return new Location(this, dt.Rows[0]);
            else
                return null;
        }
    
        /// <summary>
        /// Loads the organization's non-obsolete locations of one type code, sorted by name;
        /// clearTable is passed straight to the base Clear.
        /// </summary>
        public void FillByOrg(int orgTraxId, bool clearTable, string locationType)
        {
            Clear(clearTable);
            Parameter orgTraxIdParam = new Parameter(OrgTraxIDCol, orgTraxId);
            Parameter locationTypeParam = new Parameter(TypeCodeCol, locationType);
            // IsObsolete is bound as false, so retired locations are left out of the result.
            Parameter isObsoleteParam = new Parameter(IsObsoleteCol, false);
            AddSelectParameter(orgTraxIdParam);
            AddSelectParameter(locationTypeParam);
            AddSelectParameter(isObsoleteParam);
            StringBuilder buf = new StringBuilder(" where ");
            buf.Append(orgTraxIdParam.Clause);
            buf.Append(" AND "); 
            buf.Append(locationTypeParam.Clause);
            buf.Append(" AND ");
            buf.Append(isObsoleteParam.Clause);
            buf.Append(" order by ");
            buf.Append(NameCol.Name);
            SelectWhereText = buf.ToString();
            Fill();
        }
        /// <summary>
        /// Narrows the previous filter to a single name as well as organization and type, again
        /// without obsolete rows and sorted by name; it always calls the parameterless Clear.
        /// </summary>
        public void FillByOrgTypeName(int orgTraxId, string locationType, string name)
        {
            Clear();
            Parameter orgTraxIdParam = new Parameter(OrgTraxIDCol, orgTraxId);
            Parameter locationTypeParam = new Parameter(TypeCodeCol, locationType);
            Parameter nameParam = new Parameter(NameCol, name);
            Parameter isObsoleteParam = new Parameter(IsObsoleteCol, false);
            AddSelectParameter(orgTraxIdParam);
            AddSelectParameter(locationTypeParam);
            AddSelectParameter(nameParam);
            AddSelectParameter(isObsoleteParam);          
            StringBuilder buf = new StringBuilder(" where ");
            buf.Append(orgTraxIdParam.Clause);
            buf.Append(" AND ");
            buf.Append(locationTypeParam.Clause);
            buf.Append(" AND ");
            buf.Append(nameParam.Clause);
            buf.Append(" AND ");
            buf.Append(isObsoleteParam.Clause);
            buf.Append(" order by ");
            buf.Append(NameCol.Name);
            SelectWhereText = buf.ToString();
            Fill();
        }
        /// <summary>
        /// Multi-type variant. The type codes are not bound as parameters:
        /// DataUtility.ItemsToSQLInString writes them into buf directly after the TypeCode column
        /// name and a space. Only the organization and IsObsolete are parameters.
        /// </summary>
        public void FillByOrg(int orgTraxId, bool clearTable, params string[] locationTypes)
        {
            Clear(clearTable);
            Parameter orgTraxIdParam = new Parameter(OrgTraxIDCol, orgTraxId);
            Parameter isObsoleteParam = new Parameter(IsObsoleteCol, false);
            AddSelectParameter(isObsoleteParam);
            AddSelectParameter(orgTraxIdParam);
            StringBuilder buf = new StringBuilder(" where ");
            buf.Append(orgTraxIdParam.Clause);            
            buf.Append(" and ");
            buf.Append(TypeCodeCol.Name);
            buf.Append(' ');
            DataUtility.ItemsToSQLInString(locationTypes, buf, false);
            buf.Append(" and ");
            buf.Append(isObsoleteParam.Clause);
            buf.Append(" order by ");
            buf.Append(NameCol.Name);
            SelectWhereText = buf.ToString();
            Fill();
        }
        /// <summary>
        /// Loads every row of the organization, obsolete ones included, sorted by name; Sync relies
        /// on this so that it can match incoming rows against all existing rows.
        /// </summary>
        public void FillByOrg(int orgTraxId)
        {
            Clear();
            Parameter orgTraxIdParam = new Parameter(OrgTraxIDCol, orgTraxId);
            AddSelectParameter(orgTraxIdParam);
            StringBuilder buf = new StringBuilder(" where ");
            buf.Append(orgTraxIdParam.Clause);
            buf.Append(" order by ");
            buf.Append(NameCol.Name);
            SelectWhereText = buf.ToString();
            Fill();
        }
        public void FillByOrg(int orgTraxID,string locationType)
        {
            // With a single string argument, C# picks the (int, bool, string) overload over the
            // params overload, because a candidate applicable in its normal form beats one
            // applicable only in expanded form; the call clears the table and filters on one type
            // code.
            FillByOrg(orgTraxID, true, locationType);
        }
        /// <summary>
        /// Converts the enum through LocationTypeString and delegates to the string-array overload.
        /// </summary>
        public void FillByLocationType(Enum_LocationTypeCode LocationType)
        {
            this.FillByLocationType(new string[] { LocationTypeString(LocationType) });
        }
        /// <summary>
        /// Each enum value becomes its code string, and any value LocationTypeString does not map
        /// contributes "" to the list.
        /// </summary>
        public void FillByLocationType(Enum_LocationTypeCode[] LocationTypes)
        {
            List<string> lids = new List<string>();
            foreach (Enum_LocationTypeCode lt in LocationTypes)
                lids.Add (LocationTypeString(lt));
            this.FillByLocationType(lids.ToArray());
        }
        public void FillByLocationType(string LocationType)
        {
           this.FillByLocationType(new string[] { LocationType });
        }
        /// <summary>
        /// Filters on TypeCode alone, across all organizations and including obsolete rows. The
        /// codes are rendered into the SQL text by DataUtility.ArrayToSQLInString rather than bound
        /// as parameters.
        /// </summary>
        public void FillByLocationType(string[] LocationTypes)
        {
            this.SelectWhereText = string.Format(" WHERE {0} {1}",
                Location.C_TYPECODE, DataUtility.ArrayToSQLInString(LocationTypes));
            this.Fill();
        }
        /// <summary>
        /// Returns the existing location when one with the same Name and OrgTraxID is already
        /// stored, leaving it unchanged even if the other arguments differ. Otherwise it creates a
        /// row, sets the supplied fields and saves it at once. Radius, RadiusUnit and the flag and
        /// row columns are not set here.
        /// </summary>
        public Location AddLocation(string TypeCode, string Name, string AddressLine1, string AddressLine2, string City, string StateTerritoryCode, string PostalCode, Int16 LatitudeDegrees, Int16 LatitudeDirection, Int16 LatitudeMinutes, Int16 LatitudeSeconds, Int16 LatitudeSecondFractions, Int16 LongitudeDegrees, Int16 LongitudeDirection, Int16 LongitudeMinutes, Int16 LongitudeSeconds, Int16 LongitudeSecondFractions, int OrgTraxID)
        {
            DataTable.Clear();
            Location loc = FillByNameAndOrg(Name, OrgTraxID);
            if (loc == null)
            {
                loc = AddNewRow();
                loc.TypeCode = TypeCode;
                loc.Name = Name;
                loc.AddressLine1 = AddressLine1;
                loc.AddressLine2 = AddressLine2;
                loc.City = City;
                loc.StateTerritoryCode = StateTerritoryCode;
                loc.PostalCode = PostalCode;
                loc.LatitudeDegrees = LatitudeDegrees;
                loc.LatitudeDirection = LatitudeDirection;
                loc.LatitudeMinutes = LatitudeMinutes;
                loc.LatitudeSeconds = LatitudeSeconds;
                loc.LatitudeSecondFractions = LatitudeSecondFractions;
                loc.LongitudeDegrees = LongitudeDegrees;
                loc.LongitudeDirection = LongitudeDirection;
                loc.LongitudeMinutes = LongitudeMinutes;
                loc.LongitudeSeconds = LongitudeSeconds;
                loc.LongitudeSecondFractions = LongitudeSecondFractions;
                loc.OrgTraxID = OrgTraxID;
                // At this point the lookup has found no rows and left the table empty, so the new
                // row is the only pending change that this Update writes.
                Update();
            }
            return loc;
            
        }
    #region Typed DataRow Class

        /// <summary>
        /// Full table dataset sync
        /// </summary>
        /// <param name="inSet"></param>
        /// <param name="keyDict"></param>
        public void Sync(DataSet inSet, IDictionary<string, IDictionary<Int32, Int32>> keyDict, int orgTraxID)
        {
            // Start time for the performance entry logged at the end; an early return skips the
            // logging.
            long s1 = Logger.GetTimeMilliSeconds();
            // The key dictionary is stored on the table before any row is copied or any relation
            // is synced.
            this.KeyDict = keyDict;
        // Locate change table
            DataTable ins = inSet.Tables[this.TableName];
            // DataSet.Tables returns null for a table name it does not hold, so an incoming set
            // without a Location table leaves the database untouched.
            if (ins == null)
                return;     // no update required
        // Fill by organization
            FillByOrg(orgTraxID);
            // Used only as a set of the LocationIDs matched by incoming rows; the stored value 0
            // is never read.
            Dictionary<Int32, int> curRow = new Dictionary<Int32, int>();

            foreach (DataRow inRow in ins.Rows)
            {
                // Finds the loaded row with the same RowID; it returns null both when there is no
                // match and when there are several.
                DataRow curr = this.SelectByLk(inRow);
                if (curr != null)
                {
                    this.Copy(inRow, curr);
                    // Records the matched row's key so that the obsolete pass below leaves this
                    // row alone.
                    curRow[(Int32)curr[PrimaryKeyColumns[0]]] = 0;

                }
                else
                {
                    // The new row is added to the table before values are copied into it. It is
                    // not recorded in curRow and has no key yet, and the later loop skips it
                    // through the DBNull check.
                    curr = this.DataTable.NewRow();
                    this.DataTable.Rows.Add(curr);
                    this.Copy(inRow, curr);
                }
                // Relations are synced only for rows whose state is no longer Unchanged; a newly
                // added row is always in the Added state, so it always gets synced.
                if (curr.RowState != DataRowState.Unchanged)
                    this.SyncRelations(inSet, inRow, curr);
            }

            // external locations that are no longer supplied are marked obsolete
            foreach ( DataRow curr in DataTable.Rows)
            {
                // Skips rows that have no LocationID yet, meaning the new rows added above.
                if ( curr[PrimaryKeyColumns[0]] != System.DBNull.Value  )
                {
                    Int32 locationid = (Int32)curr[PrimaryKeyColumns[0]];
                    // A row is marked obsolete only if all three conditions hold: no incoming row
                    // matched it, Copy left it Unchanged, and it is external. For example, if the
                    // organization holds external rows 5 and 7 and the incoming set carries only
                    // row 5's RowID, row 5 is updated and row 7 gets IsObsolete = true.
                    if (!curRow.ContainsKey(locationid) && curr.RowState == DataRowState.Unchanged && (Boolean)curr["IsExternal"])
                        curr["IsObsolete"] = true;
                }
            }
            // A single Update writes the inserts, the copied changes and the obsolete flags
            // together.
            this.Update();
            long s2 = Logger.GetTimeMilliSeconds();
            // Logs the elapsed time between s1 and s2 under the table name as a table-sync entry.
            Logger.PerfMon(s1, s2, TableName + " | Sync(inSet, trans)", LogType.TableSync);
        }
        #endregion

        #region Generated code for typed table
        /// <summary>
        /// Hands the static schema to the base. Columns must be added in ColumnIndex order, because
        /// that order matches the SELECT list.
        /// </summary>
        public LocationTable() : base(_model, _tableName)
        {

            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            // specify that the data table columns within the container table object
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LOCATIONID, typeof(System.Int32)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_TYPECODE, typeof(System.String)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_NAME, typeof(System.String)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ADDRESSLINE1, typeof(System.String)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ADDRESSLINE2, typeof(System.String)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_CITY, typeof(System.String)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_STATETERRITORYCODE, typeof(System.String)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_POSTALCODE, typeof(System.String)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LATITUDEDEGREES, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LATITUDEDIRECTION, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LATITUDEMINUTES, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LATITUDESECONDS, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LATITUDESECONDFRACTIONS, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LONGITUDEDEGREES, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LONGITUDEDIRECTION, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LONGITUDEMINUTES, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LONGITUDESECONDS, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_LONGITUDESECONDFRACTIONS, typeof(System.Int16)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_RADIUS, typeof(System.Decimal)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_RADIUSUNIT, typeof(System.String)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ORGTRAXID, typeof(System.Int32)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ISEXTERNAL, typeof(System.Boolean)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ISOBSOLETE, typeof(System.Boolean)));
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ROWID, typeof(System.Guid)));
            // RowCreated and RowVersion are declared with DataSetDateTime.Utc, so the DataTable
            // treats their values as UTC.
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ROWCREATED, typeof(System.DateTime)){DateTimeMode = System.Data.DataSetDateTime.Utc});
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ROWVERSION, typeof(System.DateTime)){DateTimeMode = System.Data.DataSetDateTime.Utc});
            _table.Columns.Add(new System.Data.DataColumn(Location.C_ROWSTATUS, typeof(System.String)));

        }

        /// <summary>
        /// The row is created detached and is not part of the table until it is passed to Add,
        /// which is what AddNewRow does.
        /// </summary>
        public Location NewRow()
        {
            DataRow row = _table.NewRow();
            return new Location(this, row);
        }

        /// <summary>
        /// Creates a row and attaches it through the base Add, returning the same wrapper so the
        /// caller can set fields before Update.
        /// </summary>
        public Location AddNewRow()
        {
            Location retRow = NewRow();
            Add(retRow);
            return retRow;
        }

        /// <summary>
        /// Each read wraps the row at idx in a new Location; an index outside the loaded rows makes
        /// DataRowCollection throw.
        /// </summary>
        public Location this[int idx]
        {
            get
            {
                DataRow row = DataTable.Rows[idx];
                Location retRow = new Location(this, row);
                return retRow;
            }
        }

        /// <summary>
        /// Searches only the rows already loaded, not the database. For 42, the filter is
        /// "LocationID = '42'", and the method returns null unless exactly one row matches.
        /// </summary>
        public Location SelectByPk(Int32 LocationID)
        {
            Location retRow = null;
            DataRow[] rows = DataTable.Select(string.Format("LocationID = '{0}'", LocationID));
            if (rows != null && rows.Length == 1)
                retRow = new Location(this, rows[0]);
            return retRow;
        }

        /// <summary>
        /// Parameters are added in the order of the INSERT column list, with no LocationID.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, TypeCodeCol);
            AddParameter(command, NameCol);
            AddParameter(command, AddressLine1Col);
            AddParameter(command, AddressLine2Col);
            AddParameter(command, CityCol);
            AddParameter(command, StateTerritoryCodeCol);
            AddParameter(command, PostalCodeCol);
            AddParameter(command, LatitudeDegreesCol);
            AddParameter(command, LatitudeDirectionCol);
            AddParameter(command, LatitudeMinutesCol);
            AddParameter(command, LatitudeSecondsCol);
            AddParameter(command, LatitudeSecondFractionsCol);
            AddParameter(command, LongitudeDegreesCol);
            AddParameter(command, LongitudeDirectionCol);
            AddParameter(command, LongitudeMinutesCol);
            AddParameter(command, LongitudeSecondsCol);
            AddParameter(command, LongitudeSecondFractionsCol);
            AddParameter(command, RadiusCol);
            AddParameter(command, RadiusUnitCol);
            AddParameter(command, OrgTraxIDCol);
            AddParameter(command, IsExternalCol);
            AddParameter(command, IsObsoleteCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// Same order as the SET list in the update text, with LocationIDCol appended last for the
        /// WHERE clause.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, TypeCodeCol);
            AddParameter(command, NameCol);
            AddParameter(command, AddressLine1Col);
            AddParameter(command, AddressLine2Col);
            AddParameter(command, CityCol);
            AddParameter(command, StateTerritoryCodeCol);
            AddParameter(command, PostalCodeCol);
            AddParameter(command, LatitudeDegreesCol);
            AddParameter(command, LatitudeDirectionCol);
            AddParameter(command, LatitudeMinutesCol);
            AddParameter(command, LatitudeSecondsCol);
            AddParameter(command, LatitudeSecondFractionsCol);
            AddParameter(command, LongitudeDegreesCol);
            AddParameter(command, LongitudeDirectionCol);
            AddParameter(command, LongitudeMinutesCol);
            AddParameter(command, LongitudeSecondsCol);
            AddParameter(command, LongitudeSecondFractionsCol);
            AddParameter(command, RadiusCol);
            AddParameter(command, RadiusUnitCol);
            AddParameter(command, OrgTraxIDCol);
            AddParameter(command, IsExternalCol);
            AddParameter(command, IsObsoleteCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, LocationIDCol);
        }

        /// <summary>
        /// The delete text needs only the key.
        /// </summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, LocationIDCol);
        }

        /// <summary>
        /// Each read returns a new read-only wrapper over the current rows; assigning through it is
        /// rejected.
        /// </summary>
        public IList<Location> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

        /// <summary>
        /// Registers a parameter on LocationID and loads the row with that key.
        /// </summary>
        public void FillByPk(Int32 LocationID)
        {
            Parameter paramLocationID = new Parameter(LocationIDCol, LocationID);
            AddSelectParameter(paramLocationID);
            SelectWhereText = " WHERE " + paramLocationID.Clause;
            Fill();
        }

        /// <summary>
        /// A new array is built on every read. Its single relation links Location.OrgTraxID to
        /// TraxOrganization.TraxID as a to-one foreign relation.
        /// </summary>
        public override Elledor.DataAccess.Common.Relation[] ForeignRelations
        {
            get
            {
                Relation[] result = new Relation[]{
                new Relation("FR_Location.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, TableName, Location.C_ORGTRAXID, "ToOne", "Foreign")
            };
                return result;
            }
        }

        /// <summary>
        /// Location has no parent relation, so this returns null.
        /// </summary>
        public override Elledor.DataAccess.Common.Relation ParentRelation
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an empty array rather than null, so callers can iterate over it without a null
        /// check.
        /// </summary>
        public override Elledor.DataAccess.Common.Relation[] ChildRelations
        {
            get
            {
                Relation[] result = {
            };
                return result;
            }
        }

        /// <summary>
        /// Clears earlier select parameters, then loads the row whose RowID matches.
        /// </summary>
        public void FillByLk(Guid RowID)
        {
            ClearSelectParameters();
            Parameter paramRowID = new Parameter(RowIDCol, RowID);
            AddSelectParameter(paramRowID);
            SelectWhereText = " WHERE " + paramRowID.Clause;
            Fill();
        }

        /// <summary>
        /// A row without a RowID cannot be matched, so nothing is loaded for it. DBNull is a
        /// singleton, so the reference comparison with Convert.DBNull detects it.
        /// </summary>
        public override void FillByLk(DataRow inRow)
        {
            if (inRow[Location.C_ROWID] == System.Convert.DBNull)
                return;
            this.FillByLk((System.Guid)inRow[Location.C_ROWID]);
        }

        /// <summary>
        /// Looks up the loaded row with the same RowID as inRow, which is the match Sync relies on.
        /// It returns null when none or more than one row matches.
        /// </summary>
        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow curr = null;
            DataRow[] rows = DataTable.Select(string.Format("RowID = '{0}'", inRow[Location.C_ROWID]));
            if (rows != null && rows.Length == 1)
                curr = rows[0];
            return curr;
        }

        /// <summary>
        /// Read-only list view used by Rows. Each get wraps the row at index in a new Location, and
        /// any set calls NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Location>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override Location this[int index]
            {
                get
                {
                    return new Location(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    NotSupported();
                }
            }
        }
        #endregion
    }
}
