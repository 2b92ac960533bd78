/*
 * Gives typed access to application settings rows, each identified by application name, setting
 * name and an optional organization ID. Each query method registers Parameter objects with the
 * base Table through AddSelectParameter, builds SelectWhereText from their Clause strings and then
 * calls the parameterless Fill to load DataTable. Writers change AppSetting wrappers over the
 * loaded rows and call Update, which runs the static command texts using the Add*Parameters
 * overrides. Int32.MinValue passed as an organization ID means "no organization condition" in
 * several methods. Array-valued settings are stored as a prefix plus "Count" and then prefix1
 * through prefixN.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;
using System.Data.Sql;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary><para>Represents the strongly named DataTable class.</para></summary> 
    public class AppSettingTable : Table {
        /// <summary>
        /// The ordinals follow the order in which the constructor adds DataColumns, from
        /// AppSettingID = 0 to RowStatus = 8.
        /// </summary>
        public enum ColumnIndex {
            
            AppSettingID,
            
            AppName,
            
            Setting,
            
            Value,
            
            OrgTraxID,
            
            RowID,
            
            RowCreated,
            
            RowVersion,
            
            RowStatus,
            
		}
		
		private static readonly string _model = "Incident";
		
		private static readonly string _tableName = "AppSetting";
		
		private static readonly string _identityColumn = AppSetting.C_APPSETTINGID;
		
		private static readonly string[] _primaryKeyColumns = { AppSetting.C_APPSETTINGID };
		
		/// <summary>
		/// Each descriptor pairs a column name with a type name and an "@"-prefixed parameter name
		/// that matches the placeholders in the command texts at the end of the class.
		/// </summary>
		internal static readonly Column AppSettingIDCol = new Column(AppSetting.C_APPSETTINGID, "Int32", "@" + AppSetting.C_APPSETTINGID, false, 0, false);
		
		internal static readonly Column AppNameCol = new Column(AppSetting.C_APPNAME, "String", "@" + AppSetting.C_APPNAME, true, 50, true);
		
		internal static readonly Column SettingCol = new Column(AppSetting.C_SETTING, "String", "@" + AppSetting.C_SETTING, false, 50, true);
		
		internal static readonly Column ValueCol = new Column(AppSetting.C_VALUE, "String", "@" + AppSetting.C_VALUE, true, 200, true);		
		
		
		internal static readonly Column OrgTraxIDCol = new Column(AppSetting.C_ORGTRAXID, "Int32", "@" + AppSetting.C_ORGTRAXID, true, 0, false);
		
		internal static readonly Column RowIDCol = new Column(AppSetting.C_ROWID, "Guid", "@" + AppSetting.C_ROWID, false, 0, false);
		
		internal static readonly Column RowCreatedCol = new Column(AppSetting.C_ROWCREATED, "DateTime", "@" + AppSetting.C_ROWCREATED, false, 0, true);
		
		internal static readonly Column RowVersionCol = new Column(AppSetting.C_ROWVERSION, "DateTime", "@" + AppSetting.C_ROWVERSION, false, 0, true);
		
		internal static readonly Column RowStatusCol = new Column(AppSetting.C_ROWSTATUS, "String", "@" + AppSetting.C_ROWSTATUS, false, 1, false);
		
		/// <summary>
		/// Filled by the static constructor; GetColumn and the instance constructor both read it.
		/// </summary>
		internal static readonly IDictionary<String, Column> ColumnsDict = new Dictionary<string, Column>();
        /// <summary>
        /// Upserts one setting. It queries by application and setting, plus organization unless
        /// orgTraxID is Int32.MinValue, then assigns the value and writes the change with Update.
        /// </summary>
        public AppSetting AddAppSetting(string appName, string setting, string value, int orgTraxID)
        {
           
            // Clear previous stuff
            this.Clear();
            
            //
            // Create the list of parameters
            Parameter pApp = new Parameter(AppNameCol, appName);
            Parameter pSetting = new Parameter(SettingCol, setting);
            
            this.AddSelectParameter(pApp);
            this.AddSelectParameter(pSetting);
            
            // Prepare select clause;
            System.Text.StringBuilder whereBuilder = new System.Text.StringBuilder();
            whereBuilder.Append(" WHERE ");
            whereBuilder.Append(pApp.Clause);
            whereBuilder.Append(" AND ");
            whereBuilder.Append(pSetting.Clause);
                        
            if (orgTraxID != int.MinValue)
            {
                Parameter pOrgTraxId = new Parameter(OrgTraxIDCol, orgTraxID);
                this.AddSelectParameter(pOrgTraxId);
                whereBuilder.Append(" AND ");
                whereBuilder.Append(pOrgTraxId.Clause);
            }
            
            this.SelectWhereText = whereBuilder.ToString();
            
            this.Fill();
            
            AppSetting result = null;
            
            // A row is reused only when exactly one matches; with zero or with two or more matches
            // a new row is added and saved.
            if (this.DataTable.Rows.Count == 1)
            {
                result = this.Rows[0];
            }
            else
            {
                result = this.NewRow();
                result.AppName =appName;
                result.Setting = setting;
                result.OrgTraxID = orgTraxID;
                this.Add(result);
            }
            
            result.Value = value;
            
            this.Update();
            
            return result;
        }
        
        /// <summary>
        /// For prefix "Server" and values {"a","b"} this writes ServerCount = "2", Server1 = "a"
        /// and Server2 = "b". Each entry goes through its own AddAppSetting call and so its own
        /// Update. A null array writes nothing, while an empty array writes only a Count of "0".
        /// </summary>
        public void AddAppArraySettings(string appName, string settingPrefix, string[] values, int orgTraxID)
        {
            if (values == null) return;
            
            this.AddAppSetting(appName, string.Format("{0}Count", settingPrefix), values.Length.ToString(), orgTraxID);
            
            for(int i = 0; i < values.Length; i++)
                this.AddAppSetting(appName, string.Format("{0}{1}", settingPrefix, i+1), values[i], orgTraxID);
        }
        
        /// <summary>
        /// Works in two queries: the first reads the prefix+"Count" row, and the second loads
        /// prefix1 through prefixCount in one IN condition. A missing count row or an unparsable
        /// count leaves count at 0, so the second query is skipped.
        /// </summary>
        public void FillByAppArraySettings(string appName, string settingPrefix, int orgTraxID)
        {
        
            // Get the current count value
            this.Clear();
     
            // Set the common parameters.
            Parameter pAppName = new Parameter(AppNameCol, appName);
            Parameter pCount = new Parameter(AppSettingTable.SettingCol, string.Format("{0}Count", settingPrefix));
            Parameter pOrg = new Parameter(OrgTraxIDCol, orgTraxID);
            
            this.AddSelectParameter(pAppName);
            this.AddSelectParameter(pCount);
            if (orgTraxID == int.MinValue)
            {
                this.SelectWhereText = string.Format(
                    " WHERE {0} AND {1}",
                    pAppName.Clause, 
                    pCount.Clause);
            }
            else
            {
                this.AddSelectParameter(pOrg);
                this.SelectWhereText = string.Format(
                    " WHERE {0} AND {1} AND {2}",
                    pAppName.Clause, 
                    pCount.Clause, 
                    pOrg.Clause);
            }
            this.Fill();
            
            int count =0;
            if (this.DataTable.Rows.Count > 0)
            {
                try
                {
                    // Any parse failure, including a null Value, falls into the catch and becomes
                    // 0.
                    count = Int32.Parse(this[0].Value);
                }
                catch
                {
                    count =0;
                }
            }
            
            // The second query adds only the application and organization parameters again,
            // reusing the same Parameter objects, because the setting names are written inline by
            // ArrayToSQLInString.
            this.Clear();
            
            if (count > 0)
            {
            List<string> items = new List<string>();
            // With a count of 3 and prefix "Server", this yields Server1, Server2 and Server3.
            for(int j = 1; j <= count; j++)
                items.Add(string.Format("{0}{1}", settingPrefix, j.ToString()));
            
            // Set the common parameters.
            this.AddSelectParameter(pAppName);
            if (orgTraxID == int.MinValue)
            {
                this.SelectWhereText = string.Format(
                " WHERE {0} AND {1}",
                pAppName.Clause,
                DataUtility.ArrayToSQLInString(SettingCol.Name, items.ToArray()));
            }
            else
            {
                this.AddSelectParameter(pOrg);
                this.SelectWhereText = string.Format(
                    " WHERE {0} AND {1} AND {2}",
                    pAppName.Clause,
                    DataUtility.ArrayToSQLInString(SettingCol.Name, items.ToArray())
                    , pOrg.Clause);
            }
            this.Fill();
            }
        }
        

        /// <summary>
        /// Each filter is optional. startPosn records the length of " where ", so any growth beyond
        /// it means a condition was added and the next one needs " and ". includeSettings selects
        /// EQ or NEQ for a single name, and the inverted flag is passed to ItemsToSQLInString for a
        /// list. When no filter is given, SelectWhereText is not assigned here before Fill runs.
        /// </summary>
        public void Fill(string appName, Nullable<int> orgTraxId, bool includeSettings, params string[] settings)
        {
            // Prepare the Clear the Data Table.
            this.Clear(false);
            
            System.Text.StringBuilder sb = new System.Text.StringBuilder(" where ", 128);
            int startPosn = sb.Length;
            
            if (orgTraxId.HasValue)
            {
                Parameter p = new Parameter(OrgTraxIDCol, orgTraxId.Value);
                AddSelectParameter(p);
                sb.Append(p.Clause);
            }
            
            if (!string.IsNullOrEmpty(appName))
            {
                Parameter p = new Parameter(AppNameCol, appName);
                AddSelectParameter(p);
                if (sb.Length > startPosn)
                {
                    sb.Append(" and ");
                }
                sb.Append(p.Clause);
            }
            
            if (settings != null && settings.Length > 0)
            {
                if (sb.Length > startPosn)
                {
                    sb.Append(" and ");
                }
                if (settings.Length == 1)
                {
                    Parameter p = new Parameter(SettingCol, settings[0], includeSettings ? Parameter.Operator.EQ : Parameter.Operator.NEQ);                    AddSelectParameter(p);
                    sb.Append(p.Clause);
                }
                else
                {
                    sb.Append(SettingCol.Name).Append(' ');
                    DataUtility.ItemsToSQLInString(settings, sb, !includeSettings);
                }
            }
            
            if (sb.Length > startPosn)
            {
            SelectWhereText = sb.ToString();
            }
            this.Fill();

        }
        
        /// <summary>
        /// With a null settings list, the includeSettings flag has no effect and only the
        /// application and organization filters apply.
        /// </summary>
        public void Fill(string appName, Nullable<int> orgTraxId)
        {
            this.Fill(appName, orgTraxId, false, null);
        }
        
        /// <summary>
        /// Fills with settings of all applications for the givin organization
        /// </summary>
        /// <param name="orgTraxId">The organization</param>
        public void FillByOrgID(int orgTraxId)
        {
            // A null appName skips the application condition, leaving only OrgTraxID.
            this.Fill(null, orgTraxId, false, null);
        }

        public void FillByApplication(Common.Enum_ApplicationCode appName)
        {
            // The enum member's name, from ToString, is used as the AppName value.
            FillByApplication(appName.ToString());
        }
        
        public void FillByApplication(string appName)
        {
            // Prepare the Clear the Data Table.
            this.Clear();

            // Build the select
            Parameter pAppName = new Parameter(AppNameCol, appName);
            this.AddSelectParameter(pAppName);
            this.SelectWhereText = " where " + pAppName.Clause;
            
            this.Fill();
        }

        public void FillByApplication(Common.Enum_ApplicationCode appName, string[] settingnames)
        {
            FillByApplication(appName.ToString(), settingnames);
        }
        
        public void FillByApplication(string appName, string[] settingnames)
        {
            // Prepare the Clear the Data Table.
            this.Clear();

            // Build the select
            Parameter pAppName = new Parameter(AppNameCol, appName);
            this.AddSelectParameter(pAppName);

            // When this returns null or empty, the filter falls back to the application alone.
            string settingsClause = DataUtility.ArrayToSQLInString(AppSetting.C_SETTING, settingnames);

            if (!string.IsNullOrEmpty(settingsClause))
                this.SelectWhereText = string.Format(" WHERE {0} and {1}", pAppName.Clause, settingsClause);
            else
                this.SelectWhereText = " where " + pAppName.Clause;
            
            this.Fill();
        }
        
        public void FillBySettingName(string settingName)
        {
            Parameter pSetting= new Parameter(SettingCol , settingName);
            AddSelectParameter(pSetting);
            SelectWhereText = " where " +  pSetting.Clause;
            
            this.Fill();
            
        }
        
        public void FillByApplication(int orgID, string appName)
        {
            this.Clear();
            // The int converts to Nullable<int> with a value, so the organization condition is
            // always applied here.
            this.Fill(appName, orgID);
        }
        
        /// <summary>
        /// Returns the boolean value of the setting, or false if it is not loaded
        /// </summary>
        public bool GetSetting(string setting)
        {
            // Runs no query: it filters only the rows already loaded. Convert.ToBoolean accepts
            // "True" or "False" in any case, and other text throws FormatException.
            DataRow[] rows = this.DataTable.Select(string.Format("Setting = '{0}'", setting));
            return rows.Length > 0 ? Convert.ToBoolean(rows[0][AppSetting.C_VALUE]) : false;
        }

        /// <summary>
        /// Returns the setting, if not found return empty string
        /// </summary>
        /// <param name="setting">The setting name</param>
        /// <param name="orgID">The organization identifier</param>
        public string GetSetting(string setting, int orgID)
        {
            // Tracing is wrapped in try/catch so a failing trace listener cannot stop the lookup.
            try
            {
                Trace.WriteLine("AppSettingTable.GetSetting retriving setting " + setting + " for organization ID " + orgID.ToString());
            }
            catch {}
            
            // The query matches organization and setting only, not application, and the first
            // returned row wins.
            this.Clear();
            string result = string.Empty;
            
            Parameter pOrgTraxID = new Parameter(OrgTraxIDCol, orgID);
            AddSelectParameter(pOrgTraxID);
            Parameter pSetting= new Parameter(SettingCol , setting);
            AddSelectParameter(pSetting);
            
            // Prepare select clause;
            System.Text.StringBuilder whereBuilder = new System.Text.StringBuilder(" WHERE ");
            whereBuilder.Append(pOrgTraxID.Clause);
            whereBuilder.Append(" AND ");
            whereBuilder.Append(pSetting.Clause);
            
            SelectWhereText = whereBuilder.ToString();
            
            this.Fill();
            
            if (this.DataTable.Rows.Count > 0)
            {
                
                try
                {
                    Trace.WriteLine("AppSettingTable.GetSetting found " + DataTable.Rows.Count.ToString() + " entries for setting " + setting + ", organization ID " + orgID.ToString() + ": " + DataTable.Rows[0][AppSetting.C_VALUE].ToString());
                }
                catch {} 
                
                // DBNull.Value.ToString() is empty, so a null Value and a missing row both yield
                // an empty string.
                result = DataTable.Rows[0][AppSetting.C_VALUE].ToString();
            }
            
            return result;
        }
        
        /// <summary>
        /// Return the default organization for the specified app
        /// </summary>
        public TraxOrganization GetDefaulOrganization(string appName)
        {
            // Reads the DefaultOrganization setting for the application and loads the organization
            // it points to by the row's OrgTraxID. Returns null when no such setting row exists.
            TraxOrganization result = null;

            // Setup parameters
            Parameter pSetting= new Parameter(SettingCol , Common.AppSettings.DefaultOrganization.ToString());
            this.AddSelectParameter(pSetting);
            
            Parameter pApp = new Parameter(AppNameCol, appName);
            this.AddSelectParameter(pApp);
            
            System.Text.StringBuilder whereBuilder = new System.Text.StringBuilder(" WHERE ");
            whereBuilder.Append(pSetting.Clause);
            whereBuilder.Append(" AND ");
            whereBuilder.Append(pApp.Clause);
            
            this.SelectWhereText = whereBuilder.ToString();
            this.Fill();
            
            if (this.DataTable.Rows.Count > 0)
            {
                TraxOrganizationTable orgTable = new TraxOrganizationTable();
                orgTable.FillByPk(this[0].OrgTraxID);
                result = orgTable[0];
            }
            
            return result;
        }
        
        /// <summary>
        /// Return the default server address setting
        /// </summary>
        /// <param name="appName">The application name</param>
        public string GetDefaultServerAddress(string appName)
        {
            // Setup parameters
            this.Clear();
            // Returns the first matching row's Value, or an empty string when none matches.
            Parameter pSetting = new Parameter(SettingCol , Common.AppSettings.DefaultServerAddress.ToString());
            AddSelectParameter(pSetting);
            Parameter pApp = new Parameter(AppNameCol, appName);
            AddSelectParameter(pApp);
            
            System.Text.StringBuilder whereBuilder = new System.Text.StringBuilder(" WHERE ");
            whereBuilder.Append(pSetting.Clause);
            whereBuilder.Append(" AND ");
            whereBuilder.Append(pApp.Clause);
            
            SelectWhereText = whereBuilder.ToString();
            Fill();
            
            if (DataTable.Rows.Count > 0)
            {
                return this[0].Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Return the default server name setting
        /// </summary>
        /// <param name="appName">The application name</param>
        public string GetDefaultServerName(string appName)
        {
            // Setup parameters
            Parameter pSetting= new Parameter(SettingCol , Common.AppSettings.DefaultServerName.ToString());
            AddSelectParameter(pSetting);
            Parameter pApp = new Parameter(AppNameCol, appName);
            AddSelectParameter(pApp);
            
            System.Text.StringBuilder whereBuilder = new System.Text.StringBuilder(" WHERE ");
            whereBuilder.Append(pSetting.Clause);
            whereBuilder.Append(" AND ");
            whereBuilder.Append(pApp.Clause);
            
            SelectWhereText = whereBuilder.ToString();
            Fill();
            
            if (DataTable.Rows.Count > 0)
            {
                return this[0].Value;
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Matches on application and setting only, so an existing row is pointed at the new
        /// organization (name into Value, TraxID into OrgTraxID) instead of adding one row per
        /// organization.
        /// </summary>
        public void SetDefaultOrganization(string appName, TraxOrganization traxOrganization)
        {
            Parameter pAppName = new Parameter(AppNameCol, appName);
            Parameter pSetting = new Parameter(SettingCol, Common.AppSettings.DefaultOrganization.ToString());
            this.Clear();
            this.AddSelectParameter(pAppName);
            this.AddSelectParameter(pSetting);
            this.SelectWhereText = string.Format(" WHERE {0} AND {1}", pAppName.Clause, pSetting.Clause);
            this.Fill();
            
            AppSetting row = null;
            if (DataTable.Rows.Count == 0)
            {
                row = this.AddNewRow();
                row.AppName = appName;
                row.Setting = Common.AppSettings.DefaultOrganization.ToString();
                row.Value = traxOrganization.Name;
                row.OrgTraxID = traxOrganization.TraxID;
            }
            else
            {
                row = this.Rows[0];
                row.Value = traxOrganization.Name;
                row.OrgTraxID = traxOrganization.TraxID;
            }
            
            this.Update();
        }
        
        /// <summary>
        /// Update the database, setting value given specified unique identifiers
        /// </summary>
        /// <param name="appName">The application name to update</param>
        /// <param name="setting">The setting to update</param>
        /// <param name="value">The value to assign</param>
        /// <param name="orgID">The organization identifier</param>
        public void SaveSetting(string appName, string setting, string value, int orgID)
        {
            try
            {
                Trace.WriteLine("AppSettingTable.SaveSetting saving setting " + setting + " for application " + appName + ", organization ID " + orgID.ToString() + ": " + value);
            }
            catch {}
            
            // DataTable.Clear drops the loaded rows; FillByUniqueID clears the select parameters
            // itself before building its query.
            DataTable.Clear();
            FillByUniqueID(appName, setting, orgID);

            AppSetting row;
            
            // A new row already gets every field here, so the comparisons below only change
            // anything for an existing row.
            if (Rows.Count < 1)
            {
                row = AddNewRow();
                row.AppName = appName;
                row.Setting = setting;
                row.Value = value;
                row.OrgTraxID = orgID;
            }
            else 
            {
                row = this[0];
            }
            
            if (row.AppName != appName)
            {
                row.AppName = appName;
            }

            if (row.Setting != setting)
            {
                row.Setting = setting;
            }
            
            if (row.Value != value)
            {
                row.Value = value;
            }

            if (row.OrgTraxID != orgID)
            {
                row.OrgTraxID = orgID;
            }
            
            Update();
        }
        
        public AppSetting FillByUniqueID(string appName, string setting)
        {
            // Passing Int32.MinValue drops the organization condition, so rows from any
            // organization can match.
            return this.FillByUniqueID(appName, setting, int.MinValue);
        }
        
        public AppSetting FillByUniqueID(string appName, string setting, int orgID)
        {
            //Clear old settings.
            this.ClearSelectParameters();

            Parameter pAppName = new Parameter(AppNameCol, appName);
            Parameter pSetting = new Parameter(SettingCol, setting);
            AddSelectParameter(pAppName);
            AddSelectParameter(pSetting);
            
            if (orgID == int.MinValue)
            {
                SelectWhereText = string.Format(" WHERE {0} AND {1}", pAppName.Clause, pSetting.Clause);
            }
            else
            {
                Parameter pOrg = new Parameter(OrgTraxIDCol, orgID);
                this.AddSelectParameter(pOrg);
                this.SelectWhereText = string.Format(
                                                    " WHERE {0} AND {1} AND {2}",
                                                    pAppName.Clause,
                                                    pSetting.Clause,
                                                    pOrg.Clause);
            }
            
            //This calls the Fill() that has no paramaters.
            this.Fill();
            // Returns the first loaded row, or null when nothing matched.
            return DataTable.Rows.Count > 0 ? this[0] : null;
        }
        
        /// <summary>
        /// Filters loaded rows in memory. For "Theme" and 7 it builds "Setting = 'Theme' and
        /// OrgTraxID = 7"; any orgId of 0 or below matches rows whose OrgTraxID is null instead.
        /// </summary>
        public AppSetting SelectBySetting(string setting, int orgId)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            buf.Append(SettingCol.Name);
            buf.Append(" = '");
            buf.Append(setting);
            buf.Append("' and ");
            buf.Append(OrgTraxIDCol.Name);
            if (orgId > 0)
            {
                buf.Append(" = ");
                buf.Append(orgId);
            }
            else
                buf.Append(" is null");

            DataRow[] rows = this.DataTable.Select(buf.ToString());
            return rows.Length > 0 ? new AppSetting(this, rows[0]) : null;
        }
        
        /// <summary>
        /// Returns an array of AppSettings that match the provided setting.
        /// </summary>
        /// <param name="setting">The Setting.</param>
        /// <returns>Array of AppSetting</returns>
        public AppSetting[] SelectBySetting(string setting)
        {
            // Returns every loaded row with this setting, each wrapped in a new AppSetting; with
            // no match the array is empty.
            DataRow[] rows = this.DataTable.Select(string.Format("{0} = '{1}'", SettingCol.Name, setting));
            AppSetting[] result = new AppSetting[rows.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new AppSetting(this, rows[i]);
            }
            return result;
        }
		
		
		public static Column GetColumn(string name)
		{
			Column result;
			// TryGetValue sets result to null for an unknown name, so callers get null instead of
			// an exception.
			ColumnsDict.TryGetValue(name, out result);
			return result;
		}
        /// <summary>
        /// Static field initializers run before this body, so every Column referenced here already
        /// exists.
        /// </summary>
        static AppSettingTable()
		{
		    ColumnsDict[AppSetting.C_APPSETTINGID] = AppSettingIDCol;
			ColumnsDict[AppSetting.C_APPNAME] = AppNameCol;
			ColumnsDict[AppSetting.C_SETTING] = SettingCol;
			ColumnsDict[AppSetting.C_VALUE] = ValueCol;
			ColumnsDict[AppSetting.C_ORGTRAXID] = OrgTraxIDCol;
			ColumnsDict[AppSetting.C_ROWID] = RowIDCol;
			ColumnsDict[AppSetting.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[AppSetting.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[AppSetting.C_ROWSTATUS] = RowStatusCol;
		}

        /// <summary>
        /// Wires the shared command texts and column map into the base Table, then builds the
        /// DataTable schema in ColumnIndex order. RowCreated and RowVersion use
        /// DataSetDateTime.Utc, so DateTime values assigned to them are held as UTC.
        /// </summary>
        public AppSettingTable() : base(_model, _tableName)
		{
		    IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			this._table.Columns.Add(new DataColumn(AppSetting.C_APPSETTINGID, typeof(System.Int32)));
			this._table.Columns.Add(new DataColumn(AppSetting.C_APPNAME, typeof(System.String)));
			this._table.Columns.Add(new DataColumn(AppSetting.C_SETTING, typeof(System.String)));
			this._table.Columns.Add(new DataColumn(AppSetting.C_VALUE, typeof(System.String)));
			this._table.Columns.Add(new DataColumn(AppSetting.C_ORGTRAXID, typeof(System.Int32)));
			this._table.Columns.Add(new DataColumn(AppSetting.C_ROWID, typeof(System.Guid)));
			this._table.Columns.Add(new DataColumn(AppSetting.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			this._table.Columns.Add(new DataColumn(AppSetting.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			this._table.Columns.Add(new DataColumn(AppSetting.C_ROWSTATUS, typeof(System.String)));
		}
		
		public AppSetting NewRow()
		{
		    // The row is detached from the table until Add is called; AddNewRow does both steps.
		    DataRow row = this._table.NewRow();
			return new AppSetting(this, row);
		}
		
		public AppSetting AddNewRow()
		{
		    AppSetting row = NewRow();
			Add(row);
			return row;
		}
		
		/// <summary>
		/// Each read wraps the DataRow in a new AppSetting, so two reads of this[0] give separate
		/// wrappers over the same row; an index out of range throws from Rows.
		/// </summary>
		public AppSetting this[int idx]
		{
		   
		    get
			{
			    DataRow row = DataTable.Rows[idx];
				AppSetting result = new AppSetting(this, row);
                return result;
			}
		}
		
		public AppSetting SelectByPk(System.Int32 AppSettingID)
		{
			AppSetting result = null;
			// Searches loaded rows only and returns a row only when exactly one matches; otherwise
			// the result is null.
			DataRow[] rows = DataTable.Select(String.Format("AppSettingID = '{0}'", AppSettingID));
			if((rows != null) && (rows.Length == 1))
				result = new AppSetting(this, rows[0]);
			return result;
		}
        protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
		    // AppSettingID is left out because the insert text does not set it.
		    AddParameter(command, AppNameCol);
			AddParameter(command, SettingCol);
			AddParameter(command, ValueCol);
			AddParameter(command, OrgTraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
		    AddParameter(command, AppNameCol);
			AddParameter(command, SettingCol);
			AddParameter(command, ValueCol);
			AddParameter(command, OrgTraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// AppSettingID comes last here because the update text uses it only in its WHERE
			// clause.
			AddParameter(command, AppSettingIDCol);
		}

		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
		    AddParameter(command, AppSettingIDCol);
		}
        
        /// <summary>
        /// Builds AppSetting wrappers on demand from the table's rows; assigning through the
        /// indexer calls NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<AppSetting>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}
			
			public override AppSetting this[int index]
			{
				get
				{
					return new AppSetting(Table, Table.DataTable.Rows[index]);
				}
				set
				{
				    NotSupported();
				}
			}
		}

		public IList<AppSetting> Rows
		{
			get
			{
				// A new wrapper is created on each access, reflecting whatever rows the table
				// holds at that moment.
				return new AppSettingTable.TypedReadOnlyTableWrapper(this);
			}
		}
        
		public void FillByPk(System.Int32 AppSettingID)
		{	
            Parameter p = new Parameter(AppSettingIDCol, AppSettingID);
			AddSelectParameter(p);
			SelectWhereText = " WHERE " + p.Clause;
			this.Fill();
		}
		public override Relation[] ForeignRelations
		{
			get
			{
			    // Declares the one foreign link, OrgTraxID to TraxOrganization.TraxID, creating a
			    // new TraxOrganizationTable on every access.
			    return new Relation[] { new Relation("FR_AppSetting.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, TableName, AppSetting.C_ORGTRAXID, "ToOne", "Foreign") };
			}
		}

		public override Relation ParentRelation
		{
			get
			{
				return null;
			}	
		}

		public override Relation[] ChildRelations
		{
			get
			{
			    // AppSetting has no child relations.
			    return new Relation[] {
			};
			}
		}

		public override Relation LogicalKeyRelation { 
			get
			{
				// Uses the same OrgTraxID to TraxOrganization link as the foreign relation, under
				// its own name.
				Relation result = new Relation("LFR_AppSetting.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, TableName, AppSetting.C_ORGTRAXID, "ToOne", "Foreign");
				return result;
			}
		}

	    /// <summary>
	    /// Looks a row up by its logical key of application, setting and organization; the
	    /// organization parameter is added only when OrgTraxID is not Int32.MinValue.
	    /// </summary>
	    public void FillByLk(string AppName, string Setting, int OrgTraxID)
		{

            this.ClearSelectParameters();


            // Create an array of Parameter objects.			
			Parameter pAppName = new Parameter(AppNameCol, AppName);
			AddSelectParameter(pAppName);
			Parameter pSetting = new Parameter(SettingCol, Setting);
			AddSelectParameter(pSetting);
			Parameter pOrgTraxID = new Parameter(OrgTraxIDCol, OrgTraxID);
			if (OrgTraxID != int.MinValue)
                AddSelectParameter(pOrgTraxID);
            SelectWhereText = " WHERE " + pAppName.Clause + " AND " + pSetting.Clause + " AND " + pOrgTraxID.Clause;
			this.Fill();
		}

		public override void FillByLk(DataRow inRow, object fkValue)
		{
			// Does nothing when the application or setting column is null or no key value is
			// given. fkValue is unboxed, so it must be an Int32.
			if (inRow[AppSetting.C_APPNAME] == DBNull.Value || inRow[AppSetting.C_SETTING] == DBNull.Value || fkValue == null)
				return;

			FillByLk((System.String)inRow[AppSetting.C_APPNAME], (System.String)inRow[AppSetting.C_SETTING], (System.Int32)fkValue);
		}
        
        
		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow result = null;
			// Marshall columns for overlapping sql in string statement.
			DataRow[] rows = null;
			// A null organization is matched with IS NULL instead of "= value", and names are
			// quoted through DataUtility.SqlString before going into the in-memory filter.
			if (inRow[AppSetting.C_ORGTRAXID]==DBNull.Value)
                rows = DataTable.Select(String.Format("AppName = {0} AND Setting = {1} AND OrgTraxID IS NULL",
				    DataUtility.SqlString((string) inRow[AppSetting.C_APPNAME], false),
				    DataUtility.SqlString((string) inRow[AppSetting.C_SETTING], false)));
			else
				rows = DataTable.Select(String.Format("AppName = {0} AND Setting = {1} AND OrgTraxID = {2}",
				    DataUtility.SqlString((string) inRow[AppSetting.C_APPNAME], false),
				    DataUtility.SqlString((string) inRow[AppSetting.C_SETTING], false),
				    inRow[AppSetting.C_ORGTRAXID]));
			// A result comes back only when exactly one loaded row matches; ties yield null.
			if ((rows != null) && (rows.Length == 1))
				result	= rows[0];

			return result;
		}
        private static readonly string _selectCommandText = "SELECT AppSettingID, AppName, Setting, Value, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus FROM AppSetting";
		
		/// <summary>
		/// The insert omits AppSettingID, and the update and delete texts identify the row by
		/// AppSettingID alone.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO AppSetting(AppName, Setting, Value, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@AppName, @Setting, @Value, @OrgTraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		
		private static readonly string _updateCommandText = "UPDATE AppSetting SET AppName = @AppName, Setting = @Setting, Value = @Value, OrgTraxID = @OrgTraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE AppSettingID = @AppSettingID";
		
		private static readonly string _deleteCommandText = "DELETE FROM AppSetting WHERE AppSettingID = @AppSettingID";
		
	}
}
