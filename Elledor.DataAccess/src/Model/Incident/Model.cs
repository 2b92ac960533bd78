/*
 * Typed row wrappers over ADO.NET DataRow objects for five tables: AppSetting, ExternalReference,
 * GraceLog, Incident and IncidentChecklist. Each class is built from a Table and a DataRow and
 * passes both to the Row base class. Each column is exposed as a property that reads through
 * GetField and writes through SetField, using the column-name constants declared beside it. String
 * setters pass the maximum length of the matching static column on the companion table class,
 * while int, short and DateTime setters pass a MinValue marker. The ExternalReference, Incident
 * and IncidentChecklist constructors replace null flag columns with false, and every ToString
 * renders all columns as one pipe-separated line.
 */
namespace Elledor.DataAccess.Model.Incident {
    using Elledor.DataAccess.Common;
    using System;
    using System.Data;
    using System.Linq;
    using System.Text;
    /// <summary>
    /// Wraps one AppSetting row. The constructor does nothing beyond the base call, so any null
    /// column stays null in the underlying DataRow.
    /// </summary>
    public class AppSetting : Row {
        public AppSetting(Table table, DataRow row) : base(table, row) {
        }
        #region Fields
        /// <summary>
        /// These names serve both as the keys passed to GetField and SetField and as the labels in
        /// ToString. Renaming one changes the column it reads and the text it prints, so it has to
        /// match the DataTable's column name exactly. Each class declares its own copy of shared
        /// names such as C_ROWID.
        /// </summary>
        public static readonly string C_APPSETTINGID = "AppSettingID";
        public static readonly string C_APPNAME = "AppName";
        public static readonly string C_SETTING = "Setting";
        public static readonly string C_VALUE = "Value";
        public static readonly string C_ORGTRAXID = "OrgTraxID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion
        #region Properties
        /// <summary>
        /// int.MinValue is passed to both GetField and SetField for this column, so the getter and
        /// setter use the same marker value. Every int column in this file follows the same
        /// pattern.
        /// </summary>
        public int AppSettingID {
            get { return GetField(C_APPSETTINGID, int.MinValue); }
            set { SetField(C_APPSETTINGID, value, int.MinValue); }
        }
        public string AppName {
            get { return GetField(C_APPNAME, string.Empty); }
            // The length limit comes from AppSettingTable.AppNameCol, so a width change on that
            // column definition reaches this setter without any edit here. Setting and Value below
            // follow the same pattern with their own columns.
            set { SetField(C_APPNAME, value, AppSettingTable.AppNameCol.MaximumLength); }
        }
        public string Setting {
            get { return GetField(C_SETTING, string.Empty); }
            set { SetField(C_SETTING, value, AppSettingTable.SettingCol.MaximumLength); }
        }
        public string Value {
            get { return GetField(C_VALUE, string.Empty); }
            set { SetField(C_VALUE, value, AppSettingTable.ValueCol.MaximumLength); }
        }
        /// <summary>
        /// OrgTraxID appears in AppSetting, ExternalReference and Incident, each with the same
        /// int.MinValue handling. Values can therefore be compared across these classes without
        /// conversion.
        /// </summary>
        public int OrgTraxID {
            get { return GetField(C_ORGTRAXID, int.MinValue); }
            set { SetField(C_ORGTRAXID, value, int.MinValue); }
        }
        /// <summary>
        /// RowID, RowCreated, RowVersion and RowStatus override members of Row, so base-class code
        /// that holds a Row reference reads this table's columns through them. The Guid setter
        /// calls SetField without a marker, while the DateTime setters pass DateTime.MinValue.
        /// </summary>
        public override Guid RowID {
            get { return GetField(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }
        public override DateTime RowCreated {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        public override DateTime RowVersion {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        public override string RowStatus {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, AppSettingTable.RowStatusCol.MaximumLength); }
        }
        #endregion
        /// <summary>
        /// Builds a line such as "AppSetting Row | AppSettingID=5 | AppName=X | Setting=Y | Value=Z
        /// | OrgTraxID=2 | RowID=… | RowCreated=… | RowVersion=… | RowStatus=A". Values go through
        /// the property getters, so the text shows whatever GetField returns, not the raw DataRow
        /// content. The DateTime values are formatted with the current culture, so the output
        /// differs between machines.
        /// </summary>
        public override string ToString() {
            StringBuilder buf = new StringBuilder();
            buf.Append("AppSetting Row");
            buf.Append(" | " + C_APPSETTINGID + "=");
            buf.Append(AppSettingID);
            buf.Append(" | " + C_APPNAME + "=");
            buf.Append(AppName);
            buf.Append(" | " + C_SETTING + "=");
            buf.Append(Setting);
            buf.Append(" | " + C_VALUE + "=");
            buf.Append(Value);
            buf.Append(" | " + C_ORGTRAXID + "=");
            buf.Append(OrgTraxID);
            buf.Append(" | " + C_ROWID + "=");
            buf.Append(RowID);
            buf.Append(" | " + C_ROWCREATED + "=");
            buf.Append(RowCreated);
            buf.Append(" | " + C_ROWVERSION + "=");
            buf.Append(RowVersion);
            buf.Append(" | " + C_ROWSTATUS + "=");
            buf.Append(RowStatus);
            return buf.ToString();
        }
    }
    /// <summary>
    /// Wraps one ExternalReference row. Unlike AppSetting, its constructor also writes to the
    /// DataRow to fill in a missing IsObsolete flag.
    /// </summary>
    public class ExternalReference : Row {
        public ExternalReference(Table table, DataRow row) : base(table, row) {
            // This runs after base(table, row) has finished, so the base constructor still sees
            // the column as DBNull. Writing through the DataRow indexer changes the row itself: an
            // Unchanged row with a null here becomes Modified. If the table has no IsObsolete
            // column, the indexer throws ArgumentException and no object is built.
            if (Convert.IsDBNull(row["IsObsolete"])) row["IsObsolete"] = false;
        }
        #region Fields
        /// <summary>
        /// There are twelve column names here, eight specific to this table plus the four
        /// row-tracking columns that every class in this file declares.
        /// </summary>
        public static readonly string C_EXTERNALREFERENCEID = "ExternalReferenceID";
        public static readonly string C_REFERENCECATEGORYID = "ReferenceCategoryID";
        public static readonly string C_CODE = "Code";
        public static readonly string C_DESCRIPTION = "Description";
        public static readonly string C_ORGTRAXID = "OrgTraxID";
        public static readonly string C_PROPERTIES = "Properties";
        public static readonly string C_SORTORDER = "SortOrder";
        public static readonly string C_ISOBSOLETE = "IsObsolete";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion
        #region Properties
        public int ExternalReferenceID {
            get { return GetField(C_EXTERNALREFERENCEID, int.MinValue); }
            set { SetField(C_EXTERNALREFERENCEID, value, int.MinValue); }
        }
        /// <summary>
        /// ReferenceCategoryID is stored as a plain int with the int.MinValue marker. Nothing in
        /// this class reads or checks it beyond that.
        /// </summary>
        public int ReferenceCategoryID {
            get { return GetField(C_REFERENCECATEGORYID, int.MinValue); }
            set { SetField(C_REFERENCECATEGORYID, value, int.MinValue); }
        }
        /// <summary>
        /// Code, Description and Properties each take their limit from their own column on
        /// ExternalReferenceTable. Shortening one of those columns affects only its own setter.
        /// </summary>
        public string Code {
            get { return GetField(C_CODE, string.Empty); }
            set { SetField(C_CODE, value, ExternalReferenceTable.CodeCol.MaximumLength); }
        }
        public string Description {
            get { return GetField(C_DESCRIPTION, string.Empty); }
            set { SetField(C_DESCRIPTION, value, ExternalReferenceTable.DescriptionCol.MaximumLength); }
        }
        public int OrgTraxID {
            get { return GetField(C_ORGTRAXID, int.MinValue); }
            set { SetField(C_ORGTRAXID, value, int.MinValue); }
        }
        public string Properties {
            get { return GetField(C_PROPERTIES, string.Empty); }
            set { SetField(C_PROPERTIES, value, ExternalReferenceTable.PropertiesCol.MaximumLength); }
        }
        /// <summary>
        /// SortOrder uses the same int.MinValue marker as the id columns. A row carrying that
        /// marker holds the lowest possible int, so it sorts before every real value in a numeric
        /// ascending sort.
        /// </summary>
        public int SortOrder {
            get { return GetField(C_SORTORDER, int.MinValue); }
            set { SetField(C_SORTORDER, value, int.MinValue); }
        }
        /// <summary>
        /// GetField is given false here, and the constructor has already replaced a DBNull with
        /// false. Together they make a missing flag read as false.
        /// </summary>
        public bool IsObsolete {
            get { return GetField(C_ISOBSOLETE, false); }
            set { SetField(C_ISOBSOLETE, value); }
        }
        public override Guid RowID {
            get { return GetField(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }
        public override DateTime RowCreated {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        public override DateTime RowVersion {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        public override string RowStatus {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, ExternalReferenceTable.RowStatusCol.MaximumLength); }
        }
        #endregion
        /// <summary>
        /// The output includes IsObsolete, which StringBuilder.Append(bool) writes as "True" or
        /// "False". A row whose flag was null on load therefore prints "IsObsolete=False" because
        /// of the constructor.
        /// </summary>
        public override string ToString() {
            StringBuilder buf = new StringBuilder();
            buf.Append("ExternalReference Row");
            buf.Append(" | " + C_EXTERNALREFERENCEID + "=");
            buf.Append(ExternalReferenceID);
            buf.Append(" | " + C_REFERENCECATEGORYID + "=");
            buf.Append(ReferenceCategoryID);
            buf.Append(" | " + C_CODE + "=");
            buf.Append(Code);
            buf.Append(" | " + C_DESCRIPTION + "=");
            buf.Append(Description);
            buf.Append(" | " + C_ORGTRAXID + "=");
            buf.Append(OrgTraxID);
            buf.Append(" | " + C_PROPERTIES + "=");
            buf.Append(Properties);
            buf.Append(" | " + C_SORTORDER + "=");
            buf.Append(SortOrder);
            buf.Append(" | " + C_ISOBSOLETE + "=");
            buf.Append(IsObsolete);
            buf.Append(" | " + C_ROWID + "=");
            buf.Append(RowID);
            buf.Append(" | " + C_ROWCREATED + "=");
            buf.Append(RowCreated);
            buf.Append(" | " + C_ROWVERSION + "=");
            buf.Append(RowVersion);
            buf.Append(" | " + C_ROWSTATUS + "=");
            buf.Append(RowStatus);
            return buf.ToString();
        }
    }
    /// <summary>
    /// Wraps one GraceLog row. The constructor adds nothing, so none of its byte or int columns get
    /// default values written into the DataRow.
    /// </summary>
    public class GraceLog : Row {
        public GraceLog(Table table, DataRow row) : base(table, row) {
        }
        #region Fields
        /// <summary>
        /// There are twenty-six column names, the most of any class here. ToString uses every one,
        /// so adding a column means updating the constant, the property and ToString together.
        /// </summary>
        public static readonly string C_GRACELOGID = "GraceLogID";
        public static readonly string C_GROUPID = "GroupID";
        public static readonly string C_USERID = "UserID";
        public static readonly string C_NAME = "Name";
        public static readonly string C_LASTUPDATE = "LastUpdate";
        public static readonly string C_ONLINESTATUS = "OnlineStatus";
        public static readonly string C_ALARMSTATUS = "AlarmStatus";
        public static readonly string C_EVACSTATUS = "EvacStatus";
        public static readonly string C_PARSTATUS = "ParStatus";
        public static readonly string C_AUTOPARSTATUS = "AutoParStatus";
        public static readonly string C_ROLLCALLSTATUS = "RollCallStatus";
        public static readonly string C_TEMPERATUREALARMSTATUS = "TemperatureAlarmStatus";
        public static readonly string C_PRESSUREALARMSTATUS = "PressureAlarmStatus";
        public static readonly string C_LOCATION = "Location";
        public static readonly string C_LOCATIONNAME = "LocationName";
        public static readonly string C_LOCATIONDESCRIPTION = "LocationDescription";
        public static readonly string C_TEMPERATURE = "Temperature";
        public static readonly string C_PRESSURE = "Pressure";
        public static readonly string C_PRESSURETIMELEFT = "PressureTimeLeft";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_GRACEDEVICESTATUSID = "GraceDeviceStatusID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion
        #region Properties
        public int GraceLogID {
            get { return GetField(C_GRACELOGID, int.MinValue); }
            set { SetField(C_GRACELOGID, value, int.MinValue); }
        }
        /// <summary>
        /// GroupID and UserID are strings limited by GraceLogTable columns. They are not ints like
        /// the id columns in the other classes, so they cannot be compared directly with those.
        /// </summary>
        public string GroupID {
            get { return GetField(C_GROUPID, string.Empty); }
            set { SetField(C_GROUPID, value, GraceLogTable.GroupIDCol.MaximumLength); }
        }
        public string UserID {
            get { return GetField(C_USERID, string.Empty); }
            set { SetField(C_USERID, value, GraceLogTable.UserIDCol.MaximumLength); }
        }
        public string Name {
            get { return GetField(C_NAME, string.Empty); }
            set { SetField(C_NAME, value, GraceLogTable.NameCol.MaximumLength); }
        }
        /// <summary>
        /// LastUpdate uses DateTime.MinValue as its marker, like RowCreated and RowVersion.
        /// </summary>
        public DateTime LastUpdate {
            get { return GetField(C_LASTUPDATE, DateTime.MinValue); }
            set { SetField(C_LASTUPDATE, value, DateTime.MinValue); }
        }
        /// <summary>
        /// The eight byte status columns pass 0 to GetField and call SetField without a marker. So
        /// 0 is both the fallback handed to the getter and a value the setter can store, and this
        /// class does not tell the two apart.
        /// </summary>
        public byte OnlineStatus {
            get { return GetField(C_ONLINESTATUS, ((byte)(0))); }
            set { SetField(C_ONLINESTATUS, value); }
        }
        public byte AlarmStatus {
            get { return GetField(C_ALARMSTATUS, ((byte)(0))); }
            set { SetField(C_ALARMSTATUS, value); }
        }
        public byte EvacStatus {
            get { return GetField(C_EVACSTATUS, ((byte)(0))); }
            set { SetField(C_EVACSTATUS, value); }
        }
        public byte ParStatus {
            get { return GetField(C_PARSTATUS, ((byte)(0))); }
            set { SetField(C_PARSTATUS, value); }
        }
        public byte AutoParStatus {
            get { return GetField(C_AUTOPARSTATUS, ((byte)(0))); }
            set { SetField(C_AUTOPARSTATUS, value); }
        }
        public byte RollCallStatus {
            get { return GetField(C_ROLLCALLSTATUS, ((byte)(0))); }
            set { SetField(C_ROLLCALLSTATUS, value); }
        }
        public byte TemperatureAlarmStatus {
            get { return GetField(C_TEMPERATUREALARMSTATUS, ((byte)(0))); }
            set { SetField(C_TEMPERATUREALARMSTATUS, value); }
        }
        public byte PressureAlarmStatus {
            get { return GetField(C_PRESSUREALARMSTATUS, ((byte)(0))); }
            set { SetField(C_PRESSUREALARMSTATUS, value); }
        }
        /// <summary>
        /// Location is an int with the int.MinValue marker, while LocationName and
        /// LocationDescription are separate string columns with their own length limits. Nothing
        /// here keeps the three in step.
        /// </summary>
        public int Location {
            get { return GetField(C_LOCATION, int.MinValue); }
            set { SetField(C_LOCATION, value, int.MinValue); }
        }
        public string LocationName {
            get { return GetField(C_LOCATIONNAME, string.Empty); }
            set { SetField(C_LOCATIONNAME, value, GraceLogTable.LocationNameCol.MaximumLength); }
        }
        public string LocationDescription {
            get { return GetField(C_LOCATIONDESCRIPTION, string.Empty); }
            set { SetField(C_LOCATIONDESCRIPTION, value, GraceLogTable.LocationDescriptionCol.MaximumLength); }
        }
        /// <summary>
        /// Temperature, Pressure and PressureTimeLeft are plain ints with the int.MinValue marker.
        /// A reading that is missing and the lowest possible int share one value.
        /// </summary>
        public int Temperature {
            get { return GetField(C_TEMPERATURE, int.MinValue); }
            set { SetField(C_TEMPERATURE, value, int.MinValue); }
        }
        public int Pressure {
            get { return GetField(C_PRESSURE, int.MinValue); }
            set { SetField(C_PRESSURE, value, int.MinValue); }
        }
        public int PressureTimeLeft {
            get { return GetField(C_PRESSURETIMELEFT, int.MinValue); }
            set { SetField(C_PRESSURETIMELEFT, value, int.MinValue); }
        }
        /// <summary>
        /// IncidentID and TraxID are stored as ints with no link checked in this class. IncidentID
        /// uses the same column name as Incident.C_INCIDENTID.
        /// </summary>
        public int IncidentID {
            get { return GetField(C_INCIDENTID, int.MinValue); }
            set { SetField(C_INCIDENTID, value, int.MinValue); }
        }
        public int TraxID {
            get { return GetField(C_TRAXID, int.MinValue); }
            set { SetField(C_TRAXID, value, int.MinValue); }
        }
        /// <summary>
        /// GraceDeviceStatusID passes Guid.Empty to GetField and calls the two-argument SetField,
        /// the same pattern as RowID.
        /// </summary>
        public Guid GraceDeviceStatusID {
            get { return GetField(C_GRACEDEVICESTATUSID, Guid.Empty); }
            set { SetField(C_GRACEDEVICESTATUSID, value); }
        }
        public override Guid RowID {
            get { return GetField(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }
        public override DateTime RowCreated {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        public override DateTime RowVersion {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        public override string RowStatus {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, GraceLogTable.RowStatusCol.MaximumLength); }
        }
        #endregion
        /// <summary>
        /// Emits every column in declaration order, for example "GraceLog Row | GraceLogID=7 |
        /// GroupID=G | … | OnlineStatus=1 | …". The byte statuses print as numbers, LastUpdate
        /// prints with the current culture, and the Guid prints in its default hyphenated form.
        /// </summary>
        public override string ToString() {
            StringBuilder buf = new StringBuilder();
            buf.Append("GraceLog Row");
            buf.Append(" | " + C_GRACELOGID + "=");
            buf.Append(GraceLogID);
            buf.Append(" | " + C_GROUPID + "=");
            buf.Append(GroupID);
            buf.Append(" | " + C_USERID + "=");
            buf.Append(UserID);
            buf.Append(" | " + C_NAME + "=");
            buf.Append(Name);
            buf.Append(" | " + C_LASTUPDATE + "=");
            buf.Append(LastUpdate);
            buf.Append(" | " + C_ONLINESTATUS + "=");
            buf.Append(OnlineStatus);
            buf.Append(" | " + C_ALARMSTATUS + "=");
            buf.Append(AlarmStatus);
            buf.Append(" | " + C_EVACSTATUS + "=");
            buf.Append(EvacStatus);
            buf.Append(" | " + C_PARSTATUS + "=");
            buf.Append(ParStatus);
            buf.Append(" | " + C_AUTOPARSTATUS + "=");
            buf.Append(AutoParStatus);
            buf.Append(" | " + C_ROLLCALLSTATUS + "=");
            buf.Append(RollCallStatus);
            buf.Append(" | " + C_TEMPERATUREALARMSTATUS + "=");
            buf.Append(TemperatureAlarmStatus);
            buf.Append(" | " + C_PRESSUREALARMSTATUS + "=");
            buf.Append(PressureAlarmStatus);
            buf.Append(" | " + C_LOCATION + "=");
            buf.Append(Location);
            buf.Append(" | " + C_LOCATIONNAME + "=");
            buf.Append(LocationName);
            buf.Append(" | " + C_LOCATIONDESCRIPTION + "=");
            buf.Append(LocationDescription);
            buf.Append(" | " + C_TEMPERATURE + "=");
            buf.Append(Temperature);
            buf.Append(" | " + C_PRESSURE + "=");
            buf.Append(Pressure);
            buf.Append(" | " + C_PRESSURETIMELEFT + "=");
            buf.Append(PressureTimeLeft);
            buf.Append(" | " + C_INCIDENTID + "=");
            buf.Append(IncidentID);
            buf.Append(" | " + C_TRAXID + "=");
            buf.Append(TraxID);
            buf.Append(" | " + C_GRACEDEVICESTATUSID + "=");
            buf.Append(GraceDeviceStatusID);
            buf.Append(" | " + C_ROWID + "=");
            buf.Append(RowID);
            buf.Append(" | " + C_ROWCREATED + "=");
            buf.Append(RowCreated);
            buf.Append(" | " + C_ROWVERSION + "=");
            buf.Append(RowVersion);
            buf.Append(" | " + C_ROWSTATUS + "=");
            buf.Append(RowStatus);
            return buf.ToString();
        }
    }
    /// <summary>
    /// Wraps one Incident row. The constructor fills four boolean columns so that the flag getters
    /// and the raw DataRow agree on false.
    /// </summary>
    public class Incident : Row {
        public Incident(Table table, DataRow row) : base(table, row) {
            // The four checks are independent, so each null flag is replaced on its own and
            // columns that already have a value are left alone. The base constructor has already
            // run by this point. A missing column makes the indexer throw before any later check
            // runs.
            if (Convert.IsDBNull(row["IsTraining"])) row["IsTraining"] = false;
            if (Convert.IsDBNull(row["InProgress"])) row["InProgress"] = false;
            if (Convert.IsDBNull(row["IsExternal"])) row["IsExternal"] = false;
            if (Convert.IsDBNull(row["IsObsolete"])) row["IsObsolete"] = false;
        }
        #region Fields
        /// <summary>
        /// There are eighteen column names. C_INCIDENTID is the same string used by GraceLog and
        /// IncidentChecklist, which is how rows in those tables can be matched to this one by
        /// value.
        /// </summary>
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_TYPEID = "TypeID";
        public static readonly string C_NAME = "Name";
        public static readonly string C_RUNNUMBER = "RunNumber";
        public static readonly string C_ISTRAINING = "IsTraining";
        public static readonly string C_INPROGRESS = "InProgress";
        public static readonly string C_ISEXTERNAL = "IsExternal";
        public static readonly string C_STARTDATE = "StartDate";
        public static readonly string C_ENDDATE = "EndDate";
        public static readonly string C_ORGTRAXID = "OrgTraxID";
        public static readonly string C_LOCATIONID = "LocationID";
        public static readonly string C_EXTERNALINCIDENTID = "ExternalIncidentID";
        public static readonly string C_APPLICATIONCODE = "ApplicationCode";
        public static readonly string C_ISOBSOLETE = "IsObsolete";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion
        #region Properties
        public int IncidentID {
            get { return GetField(C_INCIDENTID, int.MinValue); }
            set { SetField(C_INCIDENTID, value, int.MinValue); }
        }
        public int TypeID {
            get { return GetField(C_TYPEID, int.MinValue); }
            set { SetField(C_TYPEID, value, int.MinValue); }
        }
        public string Name {
            get { return GetField(C_NAME, string.Empty); }
            set { SetField(C_NAME, value, IncidentTable.NameCol.MaximumLength); }
        }
        /// <summary>
        /// RunNumber is a string, not an int, and is limited by IncidentTable.RunNumberCol. Leading
        /// zeros or letters are kept as given.
        /// </summary>
        public string RunNumber {
            get { return GetField(C_RUNNUMBER, string.Empty); }
            set { SetField(C_RUNNUMBER, value, IncidentTable.RunNumberCol.MaximumLength); }
        }
        /// <summary>
        /// IsTraining, InProgress, IsExternal and IsObsolete all pass false to GetField. The
        /// constructor's fill makes that fallback match what is stored.
        /// </summary>
        public bool IsTraining {
            get { return GetField(C_ISTRAINING, false); }
            set { SetField(C_ISTRAINING, value); }
        }
        public bool InProgress {
            get { return GetField(C_INPROGRESS, false); }
            set { SetField(C_INPROGRESS, value); }
        }
        public bool IsExternal {
            get { return GetField(C_ISEXTERNAL, false); }
            set { SetField(C_ISEXTERNAL, value); }
        }
        /// <summary>
        /// StartDate and EndDate both use the DateTime.MinValue marker. Neither setter compares
        /// them, so EndDate can be set earlier than StartDate.
        /// </summary>
        public DateTime StartDate {
            get { return GetField(C_STARTDATE, DateTime.MinValue); }
            set { SetField(C_STARTDATE, value, DateTime.MinValue); }
        }
        public DateTime EndDate {
            get { return GetField(C_ENDDATE, DateTime.MinValue); }
            set { SetField(C_ENDDATE, value, DateTime.MinValue); }
        }
        public int OrgTraxID {
            get { return GetField(C_ORGTRAXID, int.MinValue); }
            set { SetField(C_ORGTRAXID, value, int.MinValue); }
        }
        public int LocationID {
            get { return GetField(C_LOCATIONID, int.MinValue); }
            set { SetField(C_LOCATIONID, value, int.MinValue); }
        }
        /// <summary>
        /// ExternalIncidentID is a separate int column. Nothing here ties it to the IsExternal
        /// flag, so either can be set without the other.
        /// </summary>
        public int ExternalIncidentID {
            get { return GetField(C_EXTERNALINCIDENTID, int.MinValue); }
            set { SetField(C_EXTERNALINCIDENTID, value, int.MinValue); }
        }
        /// <summary>
        /// ApplicationCode takes its limit from IncidentTable.ApplicationCodeCol, the same table
        /// class that supplies Name and RunNumber limits.
        /// </summary>
        public string ApplicationCode {
            get { return GetField(C_APPLICATIONCODE, string.Empty); }
            set { SetField(C_APPLICATIONCODE, value, IncidentTable.ApplicationCodeCol.MaximumLength); }
        }
        public bool IsObsolete {
            get { return GetField(C_ISOBSOLETE, false); }
            set { SetField(C_ISOBSOLETE, value); }
        }
        public override Guid RowID {
            get { return GetField(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }
        public override DateTime RowCreated {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        public override DateTime RowVersion {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        public override string RowStatus {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, IncidentTable.RowStatusCol.MaximumLength); }
        }
        #endregion
        /// <summary>
        /// Produces "Incident Row | IncidentID=… | TypeID=… | …" with four boolean flags printed as
        /// True or False. StartDate and EndDate are formatted with the current culture.
        /// </summary>
        public override string ToString() {
            StringBuilder buf = new StringBuilder();
            buf.Append("Incident Row");
            buf.Append(" | " + C_INCIDENTID + "=");
            buf.Append(IncidentID);
            buf.Append(" | " + C_TYPEID + "=");
            buf.Append(TypeID);
            buf.Append(" | " + C_NAME + "=");
            buf.Append(Name);
            buf.Append(" | " + C_RUNNUMBER + "=");
            buf.Append(RunNumber);
            buf.Append(" | " + C_ISTRAINING + "=");
            buf.Append(IsTraining);
            buf.Append(" | " + C_INPROGRESS + "=");
            buf.Append(InProgress);
            buf.Append(" | " + C_ISEXTERNAL + "=");
            buf.Append(IsExternal);
            buf.Append(" | " + C_STARTDATE + "=");
            buf.Append(StartDate);
            buf.Append(" | " + C_ENDDATE + "=");
            buf.Append(EndDate);
            buf.Append(" | " + C_ORGTRAXID + "=");
            buf.Append(OrgTraxID);
            buf.Append(" | " + C_LOCATIONID + "=");
            buf.Append(LocationID);
            buf.Append(" | " + C_EXTERNALINCIDENTID + "=");
            buf.Append(ExternalIncidentID);
            buf.Append(" | " + C_APPLICATIONCODE + "=");
            buf.Append(ApplicationCode);
            buf.Append(" | " + C_ISOBSOLETE + "=");
            buf.Append(IsObsolete);
            buf.Append(" | " + C_ROWID + "=");
            buf.Append(RowID);
            buf.Append(" | " + C_ROWCREATED + "=");
            buf.Append(RowCreated);
            buf.Append(" | " + C_ROWVERSION + "=");
            buf.Append(RowVersion);
            buf.Append(" | " + C_ROWSTATUS + "=");
            buf.Append(RowStatus);
            return buf.ToString();
        }
    }
    /// <summary>
    /// Wraps one checklist entry row. Its constructor fills in IsChecked and IsProtected when they
    /// are null.
    /// </summary>
    public class IncidentChecklist : Row {
        public IncidentChecklist(Table table, DataRow row) : base(table, row) {
            // Same pattern as Incident: each flag is replaced with false only when it is DBNull.
            // On an Unchanged row this marks the DataRow Modified.
            if (Convert.IsDBNull(row["IsChecked"])) row["IsChecked"] = false;
            if (Convert.IsDBNull(row["IsProtected"])) row["IsProtected"] = false;
        }
        #region Fields
        /// <summary>
        /// There are eleven column names. C_INCIDENTID has the same value as Incident.C_INCIDENTID.
        /// </summary>
        public static readonly string C_INCIDENTCHECKLISTID = "IncidentChecklistID";
        public static readonly string C_NAME = "Name";
        public static readonly string C_ORDINAL = "Ordinal";
        public static readonly string C_ISCHECKED = "IsChecked";
        public static readonly string C_ISPROTECTED = "IsProtected";
        public static readonly string C_PARENTINCIDENTCHECKLISTID = "ParentIncidentChecklistID";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion
        #region Properties
        public int IncidentChecklistID {
            get { return GetField(C_INCIDENTCHECKLISTID, int.MinValue); }
            set { SetField(C_INCIDENTCHECKLISTID, value, int.MinValue); }
        }
        public string Name {
            get { return GetField(C_NAME, string.Empty); }
            set { SetField(C_NAME, value, IncidentChecklistTable.NameCol.MaximumLength); }
        }
        /// <summary>
        /// -32768 is short.MinValue, the short counterpart of the int.MinValue marker used
        /// elsewhere, passed to both GetField and SetField so the two agree.
        /// </summary>
        public short Ordinal {
            get { return GetField(C_ORDINAL, ((short)(-32768))); }
            set { SetField(C_ORDINAL, value, ((short)(-32768))); }
        }
        public bool IsChecked {
            get { return GetField(C_ISCHECKED, false); }
            set { SetField(C_ISCHECKED, value); }
        }
        public bool IsProtected {
            get { return GetField(C_ISPROTECTED, false); }
            set { SetField(C_ISPROTECTED, value); }
        }
        /// <summary>
        /// ParentIncidentChecklistID has the same int type and int.MinValue marker as
        /// IncidentChecklistID, so the two can be compared directly without conversion.
        /// </summary>
        public int ParentIncidentChecklistID {
            get { return GetField(C_PARENTINCIDENTCHECKLISTID, int.MinValue); }
            set { SetField(C_PARENTINCIDENTCHECKLISTID, value, int.MinValue); }
        }
        /// <summary>
        /// IncidentID has the same type and marker as Incident.IncidentID, so a checklist entry and
        /// an incident can be matched by plain int equality.
        /// </summary>
        public int IncidentID {
            get { return GetField(C_INCIDENTID, int.MinValue); }
            set { SetField(C_INCIDENTID, value, int.MinValue); }
        }
        public override Guid RowID {
            get { return GetField(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }
        public override DateTime RowCreated {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        public override DateTime RowVersion {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        public override string RowStatus {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, IncidentChecklistTable.RowStatusCol.MaximumLength); }
        }
        #endregion
        /// <summary>
        /// Builds "IncidentChecklist Row | IncidentChecklistID=… | Name=… | Ordinal=… | IsChecked=…
        /// | …". Ordinal prints as a number, so an entry holding the marker shows Ordinal=-32768.
        /// IsChecked and IsProtected print as True or False.
        /// </summary>
        public override string ToString() {
            StringBuilder buf = new StringBuilder();
            buf.Append("IncidentChecklist Row");
            buf.Append(" | " + C_INCIDENTCHECKLISTID + "=");
            buf.Append(IncidentChecklistID);
            buf.Append(" | " + C_NAME + "=");
            buf.Append(Name);
            buf.Append(" | " + C_ORDINAL + "=");
            buf.Append(Ordinal);
            buf.Append(" | " + C_ISCHECKED + "=");
            buf.Append(IsChecked);
            buf.Append(" | " + C_ISPROTECTED + "=");
            buf.Append(IsProtected);
            buf.Append(" | " + C_PARENTINCIDENTCHECKLISTID + "=");
            buf.Append(ParentIncidentChecklistID);
            buf.Append(" | " + C_INCIDENTID + "=");
            buf.Append(IncidentID);
            buf.Append(" | " + C_ROWID + "=");
            buf.Append(RowID);
            buf.Append(" | " + C_ROWCREATED + "=");
            buf.Append(RowCreated);
            buf.Append(" | " + C_ROWVERSION + "=");
            buf.Append(RowVersion);
            buf.Append(" | " + C_ROWSTATUS + "=");
            buf.Append(RowStatus);
            return buf.ToString();
        }
    }
}
