/*
 * Maps the GraceLog database table to an in-memory DataTable and back. A static constructor sets
 * up, once before first use, the shared column descriptors, a name-to-descriptor dictionary and
 * the SELECT, INSERT, UPDATE and DELETE text. Each instance constructor hands these to the Table
 * base class and adds matching typed DataColumns to its own _table. The Fill overloads set select
 * parameters and a WHERE suffix, then call the inherited parameterless Fill. Callers read rows as
 * GraceLog wrappers through the indexer, Rows or SelectByPk, and the Add*Parameters overrides bind
 * descriptors to commands, so the SQL column lists, descriptors and DataColumns must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Typed access to the 26-column GraceLog table. All schema and SQL data are static and shared
    /// by every instance, while each instance adds its columns to its own _table.
    /// </summary>
    public class GraceLogTable : Table
    {
        /// <summary>
        /// Both _model and _tableName are set only in the static constructor and are passed to the
        /// base constructor.
        /// </summary>
        static private readonly string _model;
        static private readonly string _tableName;
        /// <summary>
        /// GraceLogID is the identity column, which is why the INSERT text and AddInsertParameters
        /// leave it out.
        /// </summary>
        static private readonly string _identityColumn;
        /// <summary>
        /// Single-column key; the UPDATE and DELETE text both find a row by GraceLogID alone.
        /// </summary>
        static private readonly string[] _primaryKeyColumns;

        #region Schema

        /// <summary>
        /// The key descriptor is bound only by the update and delete commands, and it comes last in
        /// AddUpdateParameters to match the WHERE clause of the UPDATE text.
        /// </summary>
        static internal readonly Column GraceLogIDCol;
        static internal readonly Column GroupIDCol;
        static internal readonly Column UserIDCol;
        static internal readonly Column NameCol;
        static internal readonly Column LastUpdateCol;
        static internal readonly Column OnlineStatusCol;
        static internal readonly Column AlarmStatusCol;
        static internal readonly Column EvacStatusCol;
        static internal readonly Column ParStatusCol;
        static internal readonly Column AutoParStatusCol;
        static internal readonly Column RollCallStatusCol;
        static internal readonly Column TemperatureAlarmStatusCol;
        static internal readonly Column PressureAlarmStatusCol;
        static internal readonly Column LocationCol;
        static internal readonly Column LocationNameCol;
        static internal readonly Column LocationDescriptionCol;
        static internal readonly Column TemperatureCol;
        static internal readonly Column PressureCol;
        static internal readonly Column PressureTimeLeftCol;
        /// <summary>
        /// Every Fill overload except FillByPk filters on this descriptor.
        /// </summary>
        static internal readonly Column IncidentIDCol;
        static internal readonly Column TraxIDCol;
        static internal readonly Column GraceDeviceStatusIDCol;
        static internal readonly Column RowIDCol;
        static internal readonly Column RowCreatedCol;
        static internal readonly Column RowVersionCol;
        static internal readonly Column RowStatusCol;

        /// <summary>
        /// Keyed by the GraceLog column-name constants and filled at the end of the static
        /// constructor. Each instance constructor assigns it as Columns.
        /// </summary>
        static internal readonly IDictionary<string, Column> ColumnsDict;

        #endregion

        #region SQL

        /// <summary>
        /// Holds the column list only. The Fill methods supply filtering and ordering through
        /// SelectWhereText.
        /// </summary>
        static private readonly string _selectCommandText;

        /// <summary>
        /// Names every column except GraceLogID, with placeholders in the same order that
        /// AddInsertParameters adds them.
        /// </summary>
        static private readonly string _insertCommandText;

        static private readonly string _updateCommandText;

        static private readonly string _deleteCommandText;

        #endregion

        #region Enums

        /// <summary>
        /// Members follow the same order as the select list and the DataColumns added in the
        /// instance constructor, so each value equals that column's ordinal. For example,
        /// IncidentID is 19 and RowStatus is 25. Inserting a column anywhere but the end shifts
        /// every later value.
        /// </summary>
        public enum ColumnIndex
        {
            GraceLogID,
            GroupID,
            UserID,
            Name,
            LastUpdate,
            OnlineStatus,
            AlarmStatus,
            EvacStatus,
            ParStatus,
            AutoParStatus,
            RollCallStatus,
            TemperatureAlarmStatus,
            PressureAlarmStatus,
            Location,
            LocationName,
            LocationDescription,
            Temperature,
            Pressure,
            PressureTimeLeft,
            IncidentID,
            TraxID,
            GraceDeviceStatusID,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }

        #endregion

        /// <summary>
        /// Replaces the current rows with those matching both the incident and the device status.
        /// The two parameter clauses are joined by AND with no ORDER BY, so row order is whatever
        /// the database returns.
        /// </summary>
        public void Fill( int incidentID, Guid deviceStatusID )
        {
            // Clearing the rows and the earlier parameters first keeps results and parameters from
            // a previous Fill call from mixing with this one.
            DataTable.Clear();
            ClearSelectParameters();
            var incidentIDParam = new Parameter( IncidentIDCol, incidentID );
            var deviceStatusIDParam = new Parameter( GraceDeviceStatusIDCol, deviceStatusID );
            AddSelectParameter( incidentIDParam );
            AddSelectParameter( deviceStatusIDParam );
            SelectWhereText = " WHERE " + incidentIDParam.Clause + " AND " + deviceStatusIDParam.Clause;
            Fill();
        }

        /// <summary>
        /// Loads every row of one incident, sorted ascending by LastUpdate.
        /// </summary>
        public void FillByIncident( int incidentID )
        {
            DataTable.Clear();
            ClearSelectParameters();
            var incidentIDParam = new Parameter( IncidentIDCol, incidentID );
            AddSelectParameter( incidentIDParam );
            // Rows with equal LastUpdate fall back to RowCreated order. For example, two rows
            // updated at the same instant come out oldest-created first.
            SelectWhereText = " WHERE " + incidentIDParam.Clause + " Order By " + GraceLog.C_LASTUPDATE + ", " + GraceLog.C_ROWCREATED;
            Fill();
        }

        /// <summary>
        /// Narrows the incident's rows to one TraxID, with the same two-key ordering as
        /// FillByIncident.
        /// </summary>
        public void FillByIncidentResponder( int incidentID, int traxID )
        {
            DataTable.Clear();
            ClearSelectParameters();
            var incidentIDParam = new Parameter( IncidentIDCol, incidentID );
            var traxIDParam = new Parameter( TraxIDCol, traxID );
            AddSelectParameter( incidentIDParam );
            AddSelectParameter( traxIDParam );
            // Both clauses must hold, so a TraxID with no rows in this incident leaves the table
            // empty.
            SelectWhereText = " WHERE " + incidentIDParam.Clause + " AND " + traxIDParam.Clause + " Order By " + GraceLog.C_LASTUPDATE + ", " + GraceLog.C_ROWCREATED;
            Fill();
        }

        #region Constructors

        /// <summary>
        /// Runs once before the type is first used. The descriptors must be created before the
        /// dictionary entries at the end; moving those assignments earlier would store null for
        /// every column.
        /// </summary>
        static GraceLogTable()
        {
            _model = "Incident";
            _tableName = "GraceLog";
            _identityColumn = GraceLog.C_GRACELOGID;
            _primaryKeyColumns = new string[] { GraceLog.C_GRACELOGID };

            // Each descriptor takes the column name, a type name, the "@" parameter name, a flag,
            // a size and a second flag. The parameter name must equal the placeholder in the
            // command texts. Sizes are 50 for Name, LocationName and LocationDescription, 2 for
            // GroupID and UserID, 1 for RowStatus and 0 for the rest.
            GraceLogIDCol = new Column( GraceLog.C_GRACELOGID, "Int32", "@" + GraceLog.C_GRACELOGID, false, 0, false );
            GroupIDCol = new Column( GraceLog.C_GROUPID, "String", "@" + GraceLog.C_GROUPID, false, 2, false );
            UserIDCol = new Column( GraceLog.C_USERID, "String", "@" + GraceLog.C_USERID, false, 2, false );
            NameCol = new Column( GraceLog.C_NAME, "String", "@" + GraceLog.C_NAME, true, 50, false );
            LastUpdateCol = new Column( GraceLog.C_LASTUPDATE, "DateTime", "@" + GraceLog.C_LASTUPDATE, true, 0, false );
            OnlineStatusCol = new Column( GraceLog.C_ONLINESTATUS, "Byte", "@" + GraceLog.C_ONLINESTATUS, true, 0, false );
            AlarmStatusCol = new Column( GraceLog.C_ALARMSTATUS, "Byte", "@" + GraceLog.C_ALARMSTATUS, true, 0, false );
            EvacStatusCol = new Column( GraceLog.C_EVACSTATUS, "Byte", "@" + GraceLog.C_EVACSTATUS, true, 0, false );
            ParStatusCol = new Column( GraceLog.C_PARSTATUS, "Byte", "@" + GraceLog.C_PARSTATUS, true, 0, false );
            AutoParStatusCol = new Column( GraceLog.C_AUTOPARSTATUS, "Byte", "@" + GraceLog.C_AUTOPARSTATUS, true, 0, false );
            RollCallStatusCol = new Column( GraceLog.C_ROLLCALLSTATUS, "Byte", "@" + GraceLog.C_ROLLCALLSTATUS, true, 0, false );
            TemperatureAlarmStatusCol = new Column( GraceLog.C_TEMPERATUREALARMSTATUS, "Byte", "@" + GraceLog.C_TEMPERATUREALARMSTATUS, true, 0, false );
            PressureAlarmStatusCol = new Column( GraceLog.C_PRESSUREALARMSTATUS, "Byte", "@" + GraceLog.C_PRESSUREALARMSTATUS, true, 0, false );
            LocationCol = new Column( GraceLog.C_LOCATION, "Int32", "@" + GraceLog.C_LOCATION, true, 0, false );
            LocationNameCol = new Column( GraceLog.C_LOCATIONNAME, "String", "@" + GraceLog.C_LOCATIONNAME, true, 50, false );
            LocationDescriptionCol = new Column( GraceLog.C_LOCATIONDESCRIPTION, "String", "@" + GraceLog.C_LOCATIONDESCRIPTION, true, 50, false );
            TemperatureCol = new Column( GraceLog.C_TEMPERATURE, "Int32", "@" + GraceLog.C_TEMPERATURE, true, 0, false );
            PressureCol = new Column( GraceLog.C_PRESSURE, "Int32", "@" + GraceLog.C_PRESSURE, true, 0, false );
            PressureTimeLeftCol = new Column( GraceLog.C_PRESSURETIMELEFT, "Int32", "@" + GraceLog.C_PRESSURETIMELEFT, true, 0, false );
            IncidentIDCol = new Column( GraceLog.C_INCIDENTID, "Int32", "@" + GraceLog.C_INCIDENTID, false, 0, false );
            TraxIDCol = new Column( GraceLog.C_TRAXID, "Int32", "@" + GraceLog.C_TRAXID, true, 0, false );
            GraceDeviceStatusIDCol = new Column( GraceLog.C_GRACEDEVICESTATUSID, "Guid", "@" + GraceLog.C_GRACEDEVICESTATUSID, true, 0, false );
            RowIDCol = new Column( GraceLog.C_ROWID, "Guid", "@" + GraceLog.C_ROWID, true, 0, false );
            RowCreatedCol = new Column( GraceLog.C_ROWCREATED, "DateTime", "@" + GraceLog.C_ROWCREATED, true, 0, false );
            RowVersionCol = new Column( GraceLog.C_ROWVERSION, "DateTime", "@" + GraceLog.C_ROWVERSION, true, 0, false );
            RowStatusCol = new Column( GraceLog.C_ROWSTATUS, "String", "@" + GraceLog.C_ROWSTATUS, false, 1, false );

            // Created empty here and filled only after the SQL text is built, at the end of this
            // constructor.
            ColumnsDict = new Dictionary<string, Column>();

            // The select list spells out literal names in ColumnIndex order. Renaming a column
            // means changing these literals as well as the GraceLog constants.
            _selectCommandText = 
                @"SELECT"
                  + @" GraceLogID"
                  + @", GroupID"
                  + @", UserID"
                  + @", Name"
                  + @", LastUpdate"
                  + @", OnlineStatus"
                  + @", AlarmStatus"
                  + @", EvacStatus"
                  + @", ParStatus"
                  + @", AutoParStatus"
                  + @", RollCallStatus"
                  + @", TemperatureAlarmStatus"
                  + @", PressureAlarmStatus"
                  + @", Location"
                  + @", LocationName"
                  + @", LocationDescription"
                  + @", Temperature"
                  + @", Pressure"
                  + @", PressureTimeLeft"
                  + @", IncidentID"
                  + @", TraxID"
                  + @", GraceDeviceStatusID"
                  + @", RowID"
                  + @", RowCreated"
                  + @", RowVersion"
                  + @", RowStatus"
                  + @" FROM GraceLog";

            // The placeholder list after VALUES must line up one-to-one with the column list
            // before it. Each name here must also match a descriptor's "@" parameter name.
            _insertCommandText =
                "INSERT INTO GraceLog("
                + "GroupID"
                + ", UserID"
                + ", Name"
                + ", LastUpdate"
                + ", OnlineStatus"
                + ", AlarmStatus"
                + ", EvacStatus"
                + ", ParStatus"
                + ", AutoParStatus"
                + ", RollCallStatus"
                + ", TemperatureAlarmStatus"
                + ", PressureAlarmStatus"
                + ", Location"
                + ", LocationName"
                + ", LocationDescription"
                + ", Temperature"
                + ", Pressure"
                + ", PressureTimeLeft"
                + ", IncidentID"
                + ", TraxID"
                + ", GraceDeviceStatusID"
                + ", RowID"
                + ", RowCreated"
                + ", RowVersion"
                + ", RowStatus"
                + ") VALUES ("
                + "@GroupID"
                + ", @UserID"
                + ", @Name"
                + ", @LastUpdate"
                + ", @OnlineStatus"
                + ", @AlarmStatus"
                + ", @EvacStatus"
                + ", @ParStatus"
                + ", @AutoParStatus"
                + ", @RollCallStatus"
                + ", @TemperatureAlarmStatus"
                + ", @PressureAlarmStatus"
                + ", @Location"
                + ", @LocationName"
                + ", @LocationDescription"
                + ", @Temperature"
                + ", @Pressure"
                + ", @PressureTimeLeft"
                + ", @IncidentID"
                + ", @TraxID"
                + ", @GraceDeviceStatusID"
                + ", @RowID"
                + ", @RowCreated"
                + ", @RowVersion"
                + ", @RowStatus"
                + ")";

            // The SET list repeats the insert columns in the same order, and the key appears only
            // in the WHERE clause.
            _updateCommandText =
                "UPDATE GraceLog SET"
                + " GroupID = @GroupID"
                + ", UserID = @UserID"
                + ", Name = @Name"
                + ", LastUpdate = @LastUpdate"
                + ", OnlineStatus = @OnlineStatus"
                + ", AlarmStatus = @AlarmStatus"
                + ", EvacStatus = @EvacStatus"
                + ", ParStatus = @ParStatus"
                + ", AutoParStatus = @AutoParStatus"
                + ", RollCallStatus = @RollCallStatus"
                + ", TemperatureAlarmStatus = @TemperatureAlarmStatus"
                + ", PressureAlarmStatus = @PressureAlarmStatus"
                + ", Location = @Location"
                + ", LocationName = @LocationName"
                + ", LocationDescription = @LocationDescription"
                + ", Temperature = @Temperature"
                + ", Pressure = @Pressure"
                + ", PressureTimeLeft = @PressureTimeLeft"
                + ", IncidentID = @IncidentID"
                + ", TraxID = @TraxID"
                + ", GraceDeviceStatusID = @GraceDeviceStatusID"
                + ", RowID = @RowID"
                + ", RowCreated = @RowCreated"
                + ", RowVersion = @RowVersion"
                + ", RowStatus = @RowStatus"
                + " WHERE"
                  + " GraceLogID = @GraceLogID";

            _deleteCommandText =
                @"DELETE FROM GraceLog"
                + " WHERE"
                  + " GraceLogID = @GraceLogID";

            // The GraceLog constants are the keys, so GetColumn lookups must use exactly those
            // strings. Indexer assignment overwrites a repeated key instead of throwing.
            ColumnsDict[GraceLog.C_GRACELOGID] = GraceLogIDCol;
            ColumnsDict[GraceLog.C_GROUPID] = GroupIDCol;
            ColumnsDict[GraceLog.C_USERID] = UserIDCol;
            ColumnsDict[GraceLog.C_NAME] = NameCol;
            ColumnsDict[GraceLog.C_LASTUPDATE] = LastUpdateCol;
            ColumnsDict[GraceLog.C_ONLINESTATUS] = OnlineStatusCol;
            ColumnsDict[GraceLog.C_ALARMSTATUS] = AlarmStatusCol;
            ColumnsDict[GraceLog.C_EVACSTATUS] = EvacStatusCol;
            ColumnsDict[GraceLog.C_PARSTATUS] = ParStatusCol;
            ColumnsDict[GraceLog.C_AUTOPARSTATUS] = AutoParStatusCol;
            ColumnsDict[GraceLog.C_ROLLCALLSTATUS] = RollCallStatusCol;
            ColumnsDict[GraceLog.C_TEMPERATUREALARMSTATUS] = TemperatureAlarmStatusCol;
            ColumnsDict[GraceLog.C_PRESSUREALARMSTATUS] = PressureAlarmStatusCol;
            ColumnsDict[GraceLog.C_LOCATION] = LocationCol;
            ColumnsDict[GraceLog.C_LOCATIONNAME] = LocationNameCol;
            ColumnsDict[GraceLog.C_LOCATIONDESCRIPTION] = LocationDescriptionCol;
            ColumnsDict[GraceLog.C_TEMPERATURE] = TemperatureCol;
            ColumnsDict[GraceLog.C_PRESSURE] = PressureCol;
            ColumnsDict[GraceLog.C_PRESSURETIMELEFT] = PressureTimeLeftCol;
            ColumnsDict[GraceLog.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[GraceLog.C_TRAXID] = TraxIDCol;
            ColumnsDict[GraceLog.C_GRACEDEVICESTATUSID] = GraceDeviceStatusIDCol;
            ColumnsDict[GraceLog.C_ROWID] = RowIDCol;
            ColumnsDict[GraceLog.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[GraceLog.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[GraceLog.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Returns null for a name not in ColumnsDict, because TryGetValue sets the out value to
        /// its default on a miss. Lookups use the default case-sensitive comparer, so a name in the
        /// wrong case also yields null, and a null name throws ArgumentNullException.
        /// </summary>
        static public Column GetColumn( string name )
        {
            Column col;
            ColumnsDict.TryGetValue( name, out col );
            return col;
        }

        /// <summary>
        /// Passes the static names to the base, wires the shared key, column and SQL settings, then
        /// adds 26 typed DataColumns to _table in ColumnIndex order.
        /// </summary>
        public GraceLogTable() :
            base( _model, _tableName )
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            // Assigns the static dictionary, the same one every instance receives.
            Columns = ColumnsDict;

            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_GRACELOGID, typeof( System.Int32 ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_GROUPID, typeof( System.String ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_USERID, typeof( System.String ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_NAME, typeof( System.String ) ) );
            // With DateTimeMode set to Utc, the DataTable holds LastUpdate, RowCreated and
            // RowVersion as UTC rather than leaving their kind unspecified.
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_LASTUPDATE, typeof( System.DateTime ) ) { DateTimeMode = System.Data.DataSetDateTime.Utc } );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_ONLINESTATUS, typeof( System.Byte ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_ALARMSTATUS, typeof( System.Byte ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_EVACSTATUS, typeof( System.Byte ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_PARSTATUS, typeof( System.Byte ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_AUTOPARSTATUS, typeof( System.Byte ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_ROLLCALLSTATUS, typeof( System.Byte ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_TEMPERATUREALARMSTATUS, typeof( System.Byte ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_PRESSUREALARMSTATUS, typeof( System.Byte ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_LOCATION, typeof( System.Int32 ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_LOCATIONNAME, typeof( System.String ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_LOCATIONDESCRIPTION, typeof( System.String ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_TEMPERATURE, typeof( System.Int32 ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_PRESSURE, typeof( System.Int32 ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_PRESSURETIMELEFT, typeof( System.Int32 ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_INCIDENTID, typeof( System.Int32 ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_TRAXID, typeof( System.Int32 ) ) );
            // GraceDeviceStatusID and RowID are Guid columns, matching the Guid descriptors and
            // the Guid parameter taken by Fill(int, Guid).
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_GRACEDEVICESTATUSID, typeof( System.Guid ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_ROWID, typeof( System.Guid ) ) );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_ROWCREATED, typeof( System.DateTime ) ) { DateTimeMode = System.Data.DataSetDateTime.Utc } );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_ROWVERSION, typeof( System.DateTime ) ) { DateTimeMode = System.Data.DataSetDateTime.Utc } );
            _table.Columns.Add( new System.Data.DataColumn( GraceLog.C_ROWSTATUS, typeof( System.String ) )  );
        }

        #endregion

        /// <summary>
        /// Returns a GraceLog over a DataRow built from _table's schema that is not yet in its
        /// Rows. Use AddNewRow or Add to include it.
        /// </summary>
        public GraceLog NewRow()
        {
            System.Data.DataRow row = _table.NewRow();
            return new GraceLog( this, row );
        }

        /// <summary>
        /// Passes the new row to the inherited Add before returning it, so the caller fills in
        /// values on a row that is already added.
        /// </summary>
        public GraceLog AddNewRow()
        {
            GraceLog graceLog = NewRow();
            this.Add( graceLog );
            return graceLog;
        }

        /// <summary>
        /// Wraps the row at idx in a new GraceLog on each access, so two reads of one index give
        /// different wrappers over the same DataRow. An idx outside 0 to Count-1 throws
        /// IndexOutOfRangeException from the row collection.
        /// </summary>
        public GraceLog this[int idx]
        {
            get
            {
                System.Data.DataRow row = DataTable.Rows[idx];
                GraceLog graceLog = new GraceLog( this, row );
                return graceLog;
            }
        }

        /// <summary>
        /// Searches only the rows already loaded into DataTable, not the database. It returns null
        /// unless exactly one loaded row has the given key.
        /// </summary>
        public GraceLog SelectByPk( int GraceLogID )
        {
            GraceLog graceLog = null;
            // Builds a filter expression such as GraceLogID = '42'. DataTable.Select returns an
            // empty array rather than null when nothing matches, so the Length test decides: an
            // absent 42 gives Length 0 and a null result.
            System.Data.DataRow[] rows = DataTable.Select( String.Format( "GraceLogID = '{0}'", GraceLogID ) );
            if( rows != null && rows.Length == 1 )
                graceLog = new GraceLog( this, rows[0] );
            return graceLog;
        }

        #region AddParameters

        /// <summary>
        /// Binds the 25 non-identity descriptors in the same order as the INSERT placeholders.
        /// Keeping that order matters for any provider that binds parameters by position.
        /// </summary>
        protected override void AddInsertParameters( DbCommand command, DbConnection conn )
        {
            AddParameter( command, GroupIDCol );
            AddParameter( command, UserIDCol );
            AddParameter( command, NameCol );
            AddParameter( command, LastUpdateCol );
            AddParameter( command, OnlineStatusCol );
            AddParameter( command, AlarmStatusCol );
            AddParameter( command, EvacStatusCol );
            AddParameter( command, ParStatusCol );
            AddParameter( command, AutoParStatusCol );
            AddParameter( command, RollCallStatusCol );
            AddParameter( command, TemperatureAlarmStatusCol );
            AddParameter( command, PressureAlarmStatusCol );
            AddParameter( command, LocationCol );
            AddParameter( command, LocationNameCol );
            AddParameter( command, LocationDescriptionCol );
            AddParameter( command, TemperatureCol );
            AddParameter( command, PressureCol );
            AddParameter( command, PressureTimeLeftCol );
            AddParameter( command, IncidentIDCol );
            AddParameter( command, TraxIDCol );
            AddParameter( command, GraceDeviceStatusIDCol );
            AddParameter( command, RowIDCol );
            AddParameter( command, RowCreatedCol );
            AddParameter( command, RowVersionCol );
            AddParameter( command, RowStatusCol );
        }

        /// <summary>
        /// Binds the same 25 descriptors as the insert, then GraceLogID last so that it lines up
        /// with the WHERE placeholder at the end of the UPDATE text.
        /// </summary>
        protected override void AddUpdateParameters( DbCommand command, DbConnection conn )
        {
            AddParameter( command, GroupIDCol );
            AddParameter( command, UserIDCol );
            AddParameter( command, NameCol );
            AddParameter( command, LastUpdateCol );
            AddParameter( command, OnlineStatusCol );
            AddParameter( command, AlarmStatusCol );
            AddParameter( command, EvacStatusCol );
            AddParameter( command, ParStatusCol );
            AddParameter( command, AutoParStatusCol );
            AddParameter( command, RollCallStatusCol );
            AddParameter( command, TemperatureAlarmStatusCol );
            AddParameter( command, PressureAlarmStatusCol );
            AddParameter( command, LocationCol );
            AddParameter( command, LocationNameCol );
            AddParameter( command, LocationDescriptionCol );
            AddParameter( command, TemperatureCol );
            AddParameter( command, PressureCol );
            AddParameter( command, PressureTimeLeftCol );
            AddParameter( command, IncidentIDCol );
            AddParameter( command, TraxIDCol );
            AddParameter( command, GraceDeviceStatusIDCol );
            AddParameter( command, RowIDCol );
            AddParameter( command, RowCreatedCol );
            AddParameter( command, RowVersionCol );
            AddParameter( command, RowStatusCol );

            AddParameter( command, GraceLogIDCol );
        }

        /// <summary>
        /// Only the key is bound, matching the single placeholder in the DELETE text.
        /// </summary>
        protected override void AddDeleteParameters( DbCommand command, DbConnection conn )
        {
            AddParameter( command, GraceLogIDCol );
        }
        #endregion

        #region TypedReadOnlyTableWrapper

        /// <summary>
        /// Read-only list view over a table. Each indexer read wraps the DataRow at that index in a
        /// new GraceLog, and setting an element calls NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<GraceLog>
        {
            public TypedReadOnlyTableWrapper( Table table ) : base( table ) { }

            public override GraceLog this[int index]
            {
                // Reads through Table.DataTable at each access instead of a snapshot, so it sees
                // rows added or removed after the wrapper was made.
                get { return new GraceLog( Table, Table.DataTable.Rows[index] ); }
                set { NotSupported(); }
            }
        }

        /// <summary>
        /// Builds a new wrapper on every get. Because its indexer reads the live DataTable, a list
        /// obtained earlier still reflects later fills.
        /// </summary>
        public IList<GraceLog> Rows
        {
            get { return new TypedReadOnlyTableWrapper( this ); }
        }

        #endregion

        /// <summary>
        /// Adds a GraceLogID parameter and a WHERE on its clause, then runs the inherited Fill to
        /// load by key.
        /// </summary>
        public void FillByPk( int GraceLogID )
        {
            Parameter GraceLogIDParam = new Parameter( GraceLogIDCol, GraceLogID );
            AddSelectParameter( GraceLogIDParam );
            SelectWhereText = " WHERE " + GraceLogIDParam.Clause;

            Fill();
        }
    }
}
