using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.Common.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;

namespace Elledor.Common.Configuration
{
    /// <summary>
    /// Holds named, typed settings in a dictionary. Only settings marked as app settings are read
    /// from and written to the AppSetting table; the rest live only in memory and are filled from
    /// the organization tables.
    /// </summary>
    public class ProgramSettings : Elledor.Common.Interfaces.Data.IOrganization
    {
        #region Static
        /// <summary>
        /// A single process-wide instance, replaced by each call to Init. Current returns null
        /// until Init has run.
        /// </summary>
        private static ProgramSettings _instance;
        /// <summary>
        /// Gets the current executable's settings.
        /// </summary>
        public static ProgramSettings Current
        {
            get
            {
                return _instance;
            }
        }
        
        /// <summary>
        /// Initializes <see cref="ProgramSettings.Current" />.
        /// </summary>
        /// <param name="instance">An instance of <see cref="ProgramSettings" /> to initialize <see cref="ProgramSettings.Current"/> with.</param>
        /// <param name="saveCurrent">true to save the current instance of <see cref="ProgramSettings.Current" />, if it exists.
        /// If false, the existing instance will be orphaned and its values lost.</param>
        public static void Init(ProgramSettings instance, bool saveCurrent)
        {
            // The old instance is saved only when saveCurrent is true. It is never loaded or reset
            // here, and a save failure propagates before the new instance is installed.
            if (_instance != null)
            {
                if (saveCurrent)
                {
                    _instance.Save();
                }
            }

            // The new instance starts from defaults, not from the database. Callers must call Load
            // on Current to read stored values.
            instance.SetDefaults();
            _instance = instance;
        }
        
        /// <summary>
        /// Initializes <see cref="ProgramSettings.Current" /> with the specified <see cref="ProgramSettings" />-derived type.
        /// </summary>
        /// <param name="settingsType">The type of settings class to initialize the settings with.</param>
        /// <param name="appName">The name under which application-specific settings are stored. This is typically the name of the executable.</param>
        /// <param name="saveCurrent">true to save the current instance of <see cref="ProgramSettings.Current" />, if it exists.
        /// If false, the existing instance will be orphaned and its values lost.</param>
        public static void Init(string settingsType, string appName, bool saveCurrent)
        {
            // Type.GetType returns null for a name it cannot resolve. The overload below then
            // fails with a NullReferenceException rather than an ArgumentException.
            var settingsClass = Type.GetType(settingsType);
            Init(settingsClass, appName, saveCurrent);
        }

        /// <summary>
        /// Initializes <see cref="ProgramSettings.Current" /> with the specified <see cref="ProgramSettings" />-derived type.
        /// </summary>
        /// <param name="settingsType">The type of settings class to initialize the settings with.</param>
        /// <param name="appName">The name under which application-specific settings are stored. This is typically the name of the executable.</param>
        /// <param name="saveCurrent">true to save the current instance of <see cref="ProgramSettings.Current" />, if it exists.
        /// If false, the existing instance will be orphaned and its values lost.</param>
        public static void Init(System.Type settingsType, string appName, bool saveCurrent)
        {
            var baseType = typeof(ProgramSettings);
            // Accepts ProgramSettings itself or any subclass; any other type is rejected before
            // construction.
            if (baseType != settingsType && !settingsType.IsSubclassOf(baseType))
            {
                throw new System.ArgumentException("The specified type is not derived from " + baseType.FullName);
            }

            // The type must expose a public constructor taking only the application name.
            // Otherwise GetConstructor returns null and Invoke fails.
            var constructor = settingsType.GetConstructor(new Type[]{typeof(string)});
            var instance = (ProgramSettings)constructor.Invoke(new object[]{appName});
            Init(instance, saveCurrent);
        }
        #endregion

        #region Internal Classes
        /// <summary>
        /// Represents a program's setting.
        /// </summary>
        private class ProgramSetting
        {
            /// <summary>
            /// Specifies whether or not the setting is organization-specific.
            /// </summary>
            private bool _isOrgSpecific;
            /// <summary>
            /// The value type of the setting.
            /// </summary>
            private System.Type _type;
            /// <summary>
            /// The name of the setting.
            /// </summary>
            private string _name;
            /// <summary>
            /// The setting's current value.
            /// </summary>
            private object _value;
            /// <summary>
            /// The setting's default value.
            /// </summary>
            private object _defValue;
            /// <summary>
            /// The setting's original value.
            /// </summary>
            private object _srcValue;
            /// <summary>
            /// Gets the organization ID against which the settings are stored.
            /// </summary>
            private int _orgId = int.MinValue;

            /// <summary>
            /// Settings that are not app settings are skipped by Load and Save and keep whatever
            /// value is set in memory.
            /// </summary>
            private bool _isAppSetting = true;

            /// <summary>
            /// Initializes a new <see cref="ProgramSetting"/> with the specified name, value type and other parameters.
            /// </summary>
            /// <param name="name">The setting's name.</param>
            /// <param name="valueType">The type of value the setting holds.</param>
            /// <param name="defaultValue">The default value of the setting.</param>
            /// <param name="isOrgSpecific">Specifies whether or not the setting is organization-specific.</param>
            public ProgramSetting(string name, System.Type valueType, object defaultValue, bool isOrgSpecific, bool isAppSetting)
            {
                if (name == null)
                {
                    throw new System.ArgumentNullException("name", "A setting's name cannot be null.");
                }
                else if (name.Trim().Length < 1)
                {
                    throw new System.ArgumentException("A setting's name cannot be empty or contain only whitespace.", "name");
                }
                else if ((defaultValue != null) && (defaultValue.GetType() != valueType))
                {
                    throw new System.ArgumentException("The type of the specified default value does not match the type specified for value.", "defaultValue");
                }

                _isOrgSpecific = isOrgSpecific;
                _isAppSetting = isAppSetting;
                _type = valueType;
                _name = name;
                _defValue = defaultValue;
                // Current and original values both start at the default, so Restore before any
                // Load returns the default.
                _value = _defValue;
                _srcValue = _value;
            }

            /// <summary>
            /// Gets the organization ID against which the setting is saved.
            /// </summary>
            public int OrganizationId
            {
                get
                {
                    return _orgId;
                }
            }
            
            /// <summary>
            /// Gets whether or not the setting is organization-specific.
            /// </summary>
            public bool IsOrgSpecific
            {
                get
                {
                    return _isOrgSpecific;
                }
            }

            public bool IsAppSetting
            {
                get 
                {
                    return _isAppSetting;
                }
            }

            /// <summary>
            /// Gets the setting's name.
            /// </summary>
            public string Name
            {
                get
                {
                    return _name;
                }
            }

            /// <summary>
            /// Gets the value type of the setting.
            /// </summary>
            public System.Type ValueType
            {
                get
                {
                    return _type;
                }
            }

            /// <summary>
            /// Gets the setting's default value.
            /// </summary>
            public object DefaultValue
            {
                get
                {
                    return _defValue;
                }
            }

            /// <summary>
            /// Gets or sets the settings's current value. Do not call this property's setter from <see cref="ProgramSettings.ProgramSettings"/>.
            /// </summary>
            public object Value
            {
                get
                {
                    return _value;
                }
                set
                {
                    // Exact type match, as in the constructor: an int cannot be stored in a ushort
                    // setting. Null is accepted for any type, including value types, and typed
                    // property getters that unbox will then throw.
                    if ((value != null) && (value.GetType() != _type))
                    {
                        throw new System.ArgumentException("The specified value is not of the correct type.");
                    }

                    _value = value;
                }
            }

            /// <summary>
            /// Sets the value of the setting to the set default value and returns the old value.
            /// </summary>
            /// <returns>The setting's old value.</returns>
            public object SetDefault()
            {
                object oldValue = _value;
                _value = _defValue;
                return oldValue;
            }

            /// <summary>
            /// Loads the setting from the database into the instance.
            /// </summary>
            /// <param name="table">An app-setting database table cache instance.</param>
            /// <param name="defaultOrgId">The organization id to load the settings with.</param>
            /// <returns>True if the setting was loaded from the database, false if the default value was used.</returns>
            public bool Load(AppSettingTable table, int defaultOrgId)
            {
                // Returns false without touching the value when this is not an app setting.
                if (_isAppSetting)
                {
                    ////Default to the default value in case anything goes wrong.
                    _value = _defValue;

                    // Only organization-specific settings take the given organization ID. Others
                    // keep int.MinValue and are looked up and stored under that ID.
                    if (_isOrgSpecific)
                    {
                        _orgId = defaultOrgId;
                    }

                    var row = table.SelectBySetting(_name, _orgId);
                    // A missing row or null value leaves the default in place and the original
                    // value unchanged.
                    if ((row != null) && (row.Value != null))
                    {
                        var valueStr = row.Value;
                        if (_type == typeof(int))
                        {
                            // An unparsable stored value becomes int.MinValue rather than the
                            // default, and still counts as loaded.
                            int val = int.MinValue;
                            try
                            {
                                val = int.Parse(valueStr);
                            }
                            catch { }

                            _value = val;
                        }
                        else if (_type == typeof(ushort))
                        {
                            ushort val;
                            try
                            {
                                val = ushort.Parse(valueStr);
                            }
                            catch
                            {
                                // An unparsable or out-of-range value, such as "70000", becomes 0
                                // and still counts as loaded.
                                val = 0;
                            }

                            _value = val;
                        }
                        else if (_type == typeof(bool))
                        {
                            // An unparsable value becomes false, not the setting's default.
                            bool val = false;
                            try
                            {
                                val = bool.Parse(valueStr);
                            }
                            catch { }

                            _value = val;
                        }
                        else if (_type == typeof(DateTime))
                        {
                            DateTime val = DateTime.MinValue;
                            try
                            {
                                // Save writes dates in round-trip "O" form. Parsing treats values
                                // without an offset as UTC and returns a UTC DateTime; a failure
                                // gives DateTime.MinValue.
                                val = DateTime.Parse(valueStr,
                                    CultureInfo.CurrentCulture,
                                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                            }
                            catch { }

                            _value = val;
                        }
                        else if (_type == typeof(char))
                        {
                            //if length is greater than 0, use the first index. Otherwise, assume the null character.
                            _value = (valueStr.Length > 0) ? valueStr[0] : '\0';
                        }
                        else
                        {
                            // Any other type is kept as the raw stored string, so this branch only
                            // suits string settings. Load(string) never yields other types.
                            _value = valueStr;
                        }

                        // Marks the loaded value as the one Restore returns to.
                        _srcValue = _value;

                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Saves the setting to the database from the instance.
            /// </summary>
            /// <param name="table">An app-setting database table cache instance.</param>
            /// <param name="defaultOrgId">The organization id to save the settings with.</param>
            /// <param name="appName">The name of the executable to save the settings with.</param>
            public void Save(AppSettingTable table, int defaultOrgId, string appName)
            {
                if (!_isAppSetting)
                {
                    return;
                }

                // An organization ID below 1, including the initial int.MinValue, is replaced by
                // the default organization ID. A valid earlier ID is kept, so the row is written
                // against that organization.
                if (_isOrgSpecific && (_orgId < 1))
                {
                    //If the setting is organization-specific and the organization ID is less than one, save it against the default organization ID
                    _orgId = defaultOrgId;
                }

                AppSetting row = table.SelectBySetting(this._name, this._orgId);
                string valueStr = null;
                // Dates use the culture-invariant round-trip format so Load can parse them under
                // any culture.
                if (this._value is DateTime)
                {
                    valueStr = ((DateTime)this._value).ToString("O"); //invariant culture (ISO 8601)
                }
                else if (this._value != null)
                {
                    valueStr = this._value.ToString();
                }

                if (row != null)
                {
                    // A null or empty value deletes the existing row instead of storing an empty
                    // string. The next Load therefore falls back to the default.
                    if (System.String.IsNullOrEmpty(valueStr))
                    {
                        row.DataRow.Delete(); 
                    }
                    else if (row.Value != valueStr)
                    {
                        row.Value = valueStr;
                    }
                }
                else if(!System.String.IsNullOrEmpty(valueStr))
                {
                    row = table.AddNewRow();
                    row.AppName = appName;
                    row.OrgTraxID = this._orgId;
                    row.Setting = this._name;
                    row.Value = valueStr;
                }

                //if the setting is organization-specific and if the organization ID used differs from the desired default organization ID,
                //reload the setting for the default organization ID.
                if (this._isOrgSpecific && defaultOrgId != this._orgId)
                {
                    this.Load(table, defaultOrgId);
                }
            }

            /// <summary>
            /// Goes through the Value setter, so the same type check applies before the original
            /// value is replaced.
            /// </summary>
            public void SetOriginalValue(object value)
            {
                this.Value = value;
                this._srcValue = value;
            }

            public void Restore()
            {
                this._value = this._srcValue;
            }
        }
        #endregion

        /// <summary>
        /// Keyed by setting name. Adding a name again replaces the earlier setting, which lets a
        /// subclass redefine a base setting.
        /// </summary>
        private Dictionary<string, ProgramSetting> _settings = new Dictionary<string, ProgramSetting>();
        private string _app;

        /// <summary>
        /// Initializes a new instance of <see cref="ProgramSettings"/> with the specified application name.
        /// </summary>
        /// <param name="appName">The application name to save application-specific settings with.</param>
        public ProgramSettings(string appName)
        {            
            this._app = appName;

            // OrgID is an app setting but not organization-specific, so it is stored under
            // organization ID int.MinValue and can be loaded before the organization is known.
            this.AddSetting("OrgID", typeof(int), int.MinValue, true, false);
            // The organization's code, name, type, state and country are not app settings.
            // LoadOrgInfo and SaveOrgInfo fill them from the organization and reference tables.
            this.AddSetting("OrgCode", typeof(string), string.Empty, false, false);
            this.AddSetting("OrgName", typeof(string), string.Empty, false, false);

            this.AddSetting("OrgType", typeof(string), string.Empty, false, false);
            this.AddSetting("OrgTypeName", typeof(string), string.Empty, false, false);

            this.AddSetting("OrgState", typeof(string), string.Empty, false, false);
            this.AddSetting("OrgStateName", typeof(string), string.Empty, false, false);

            this.AddSetting("OrgCountry", typeof(string), string.Empty, false, false);
            this.AddSetting("OrgCountryName", typeof(string), string.Empty, false, false);
            
            // AppRules is stored per organization, keyed by the current OrgID.
            this.AddSetting("AppRules", typeof(int), (int)default(Elledor.DataAccess.Common.AppRules), true, true);
        }

        /// <summary>
        /// Gets the name of the executable under which application-specific settings are stored.
        /// </summary>
        public string Application
        {
            get
            {
                return _app;
            }
        }

        /// <summary>
        /// Gets or sets the value of the setting with the specified key.
        /// </summary>
        protected object this[string key]
        {
            get
            {
                // An unknown key reads as null rather than throwing. Typed getters that unbox,
                // such as OrgID, then throw.
                ProgramSetting setting;
                _settings.TryGetValue(key, out setting);
                return (setting != null) ? setting.Value : null;
            }

            set
            {
                ProgramSetting setting;
                _settings.TryGetValue(key, out setting);
                // Writing an unknown key throws, so only settings added by AddSetting can be
                // assigned.
                if (setting == null)
                {
                    throw new KeyNotFoundException();
                }

                setting.Value = value;
            }
        }

        #region Custom Properties
        /// <summary>
        /// Gets the user's current organization's code.
        /// </summary>
        public string OrgCode
        {
            get
            {
                return (string)this["OrgCode"];
            }
            set 
            {
                this["OrgCode"] = value;
            }
        }

        /// <summary>
        /// Gets the user's current organization's name.
        /// </summary>
        public string OrgName
        {
            get
            {
                return (string)this["OrgName"];
            }
            set
            {
                this["OrgName"] = value;
            }
        }

        public string OrgType
        {
            get
            {
                return (string)this["OrgType"];
            }

            set
            {
                this["OrgType"] = value;
            }
        }

        public string OrgTypeName
        {
            get
            {
                return (string)this["OrgTypeName"];
            }

            private set
            {
                this["OrgTypeName"] = value;
            }
        }

        /// <summary>
        /// Gets the current organization's numeric ID.
        /// </summary>
        public int OrgID
        {
            get
            {
                // Throws if the setting holds null, since null cannot be unboxed to int.
                return (int)this["OrgID"];
            }
            set
            {
                this["OrgID"] = value;
            }
        }

        public string OrgCountry
        {
            get 
            {
                return (string)this["OrgCountry"];
            }
            set 
            {
                this["OrgCountry"] = value;
            }
        }

        public string OrgCountryName
        {
            get
            {
                return (string)this["OrgCountryName"];
            }

            private set
            {
                this["OrgCountryName"] = value;
            }
        }

        public string OrgState 
        {
            get
            {
                return (string)this["OrgState"];
            }
            set
            {
                this["OrgState"] = value;
            }
        }

        public string OrgStateName
        {
            get
            {
                return (string)this["OrgStateName"];
            }

            private set
            {
                this["OrgStateName"] = value;
            }
        }

        public AppRules AppRules
        {
            get
            {
                // A null or non-int stored value falls back to no rules (0) instead of throwing.
                try
                {
                    return (AppRules)((int)this["AppRules"]);
                }
                catch
                {
                    return default(AppRules);
                }
            }
            set
            {
                this["AppRules"] = (int)value;
            }
        }

        #endregion

        /// <summary>
        /// Copies the specified organization's name, code and id to the settings object.
        /// </summary>
        /// <param name="org">The organization to copy.</param>
        public void CopyFrom(Elledor.Common.Interfaces.Data.IOrganization org)
        {
			OrgName = org.OrgName;
			OrgCode = org.OrgCode;
			OrgType = org.OrgType;
			OrgCountry = org.OrgCountry;
			OrgState = org.OrgState;
			OrgID = org.OrgID;
        }

        /// <summary>
        /// Saves the settings to the program's database.
        /// </summary>
        public void Save()
        {
            // Runs the whole save in one transaction: the organization record, the reference
            // lookups and every setting row are committed together or rolled back together.
            var factory = new ConnectionFactory("Incident");
            var conn = factory.Open();
            var trans = conn.BeginTransaction();
            try
            {
                Save(trans);
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                // Disposal and returning the connection happen on both success and failure.
                trans.Dispose();
                factory.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Runs on the caller's transaction without committing it. OnSaveBegin runs first so that
        /// SaveOrgInfo can create the organization and set OrgID before settings are written under
        /// it.
        /// </summary>
        public void Save(DbTransaction t)
        {
            this.OnSaveBegin(t);

            var appSettingsTable = new AppSettingTable();
            appSettingsTable.Transaction = t;
            // Only rows for this application are cached. Lookups, inserts and deletes in the
            // setting saves all work on this cache until Update is called.
            appSettingsTable.FillByApplication(this._app);

            foreach (var setting in this._settings.Values)
            {
                // OrgID is read on each pass. After OnSaveBegin it holds the organization ID
                // resolved from the code, state and type.
                setting.Save(appSettingsTable, this.OrgID, this._app);
            }

            // Pushes all inserts, changes and deletes from the cache in a single update within the
            // transaction.
            appSettingsTable.Update();

            this.OnSaveEnd(t);
        }

        /// <summary>
        /// Loads the settings from the program's database.
        /// </summary>
        public void Load()
        {
            this.Load(string.Empty);
        }

        /// <summary>
        /// Loads the settings from the program's database.
        /// </summary>
        public void Load(string scanners)
        {
            var factory = new ConnectionFactory("Incident");
            var conn = factory.Open();
            var trans = conn.BeginTransaction();
            try
            {
                // OnLoadBegin runs before the table is filled, so a subclass can adjust values
                // such as OrgID that drive which organization's settings are read.
                this.OnLoadBegin(trans);

                var appSettingsTable = new AppSettingTable();
                appSettingsTable.Transaction = trans;
                appSettingsTable.FillByApplication(this._app);

                foreach (var setting in this._settings.Values)
                {
                    // OrgID is read on each pass, and loading the OrgID setting itself changes it.
                    // Organization-specific settings read after that use the stored ID.
                    setting.Load(appSettingsTable, this.OrgID);
                }

                // OnLoadEnd runs LoadOrgInfo, which needs OrgID as loaded by the loop above.
                this.OnLoadEnd(trans);
            }
            finally
            {
                trans.Dispose();
                factory.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Sets the values of all settings to their set defaults.
        /// </summary>
        public void SetDefaults()
        {
            // Only current values are reset; the original values that Restore returns to are kept.
            foreach (var setting in this._settings)
            {
                setting.Value.SetDefault();
            }
        }

        /// <summary>
        /// Restores all the settings values in this instance to the values following the
        /// last call to <see cref="ProgramSettings.Load()"/>.
        /// </summary>
        public void Restore()
        {
            foreach (var setting in this._settings)
            {
                setting.Value.Restore();
            }
        }

        /// <summary>
        /// This method is called before <see cref="ProgramSettings.Save()" />.
        /// Derived classes can use the opportunity to validate or modify the values.
        /// </summary>
        /// <param name="t">The database transaction object.</param>
        protected virtual void OnSaveBegin(DbTransaction t) 
        {
            // Derived overrides must call this base method, or the organization record and OrgID
            // are not resolved before settings are saved.
            this.SaveOrgInfo(t);
        }

        /// <summary>
        /// This method is called when <see cref="ProgramSettings.Save()" /> has finished,
        /// but just before connection to the database is closed.
        /// </summary>
        /// <param name="t">The database transaction object.</param>
        protected virtual void OnSaveEnd(DbTransaction t) { }

        /// <summary>
        /// This method is called before <see cref="ProgramSettings.Load()" />.
        /// Derived classes can use the opportunity to validate or modify data.
        /// </summary>
        /// <param name="t">The database transaction object.</param>
        protected virtual void OnLoadBegin(DbTransaction t) { }

        /// <summary>
        /// This method is called when <see cref="ProgramSettings.Load()" /> has finished,
        /// but just before connection to the database is closed.
        /// </summary>
        /// <param name="t">The database transaction object.</param>
        protected virtual void OnLoadEnd(DbTransaction t)
        {
            // Derived overrides must call this base method, or the organization name, code, type,
            // state and country are not refreshed after loading.
            this.LoadOrgInfo(t);
        }
        
        /// <summary>
        /// Adds a new setting to this object's settings.
        /// </summary>
        /// <param name="name">The setting's name.</param>
        /// <param name="type">The setting's value type.</param>
        /// <param name="defaultValue">The setting's default value.</param>
        /// <param name="isOrgSpecific">Specifies whether or not the setting is organization-specific.</param>
        protected void AddSetting(string name, System.Type type, object defaultValue, bool isAppSetting, bool isOrgSpecific)
        {
            // Arguments are passed in the order the nested constructor expects, where the
            // organization flag comes before the app-setting flag.
            ProgramSetting setting = new ProgramSetting(name, type, defaultValue, isOrgSpecific, isAppSetting);
            
            this._settings[setting.Name] = setting;
        }

        /// <summary>
        /// Fills the organization fields from the record whose key is OrgID. If no such record
        /// exists, all organization fields and OrgID itself are cleared.
        /// </summary>
        private void LoadOrgInfo(DbTransaction t)
        {
            var org_table = new TraxOrganizationTable();
            org_table.Transaction = t;
            org_table.FillByPk(this.OrgID);
            if (org_table.DataTable.Rows.Count > 0)
            {
                var org = org_table[0];
                OrgName = org.Name;
                OrgCode = org.IdentityCode;
                OrgType = org.TypeCode;
                OrgState = org.StateTerritoryCode;

                var type_ref_table = new ReferenceTable();
                type_ref_table.Transaction = t;
                // The type is looked up by alternate code. If nothing is found, OrgTypeName keeps
                // its previous value.
                type_ref_table.FillByAlternateCode((int)Elledor.DataAccess.Common.Enum_ReferenceCategory.Organization_Type, OrgType);
                if (type_ref_table.DataTable.Rows.Count > 0)
                {
                    OrgTypeName = type_ref_table[0].Description;
                }

                var state_ref_table = new ReferenceTable();
                state_ref_table.Transaction = t;
                state_ref_table.FillByCode((int)Elledor.DataAccess.Common.Enum_ReferenceCategory.State, OrgState);
                // State and country names start empty, so an unknown state clears them instead of
                // keeping stale names.
                var state_ref = "";
                var state_ref_country_code = "";
                var state_ref_country_name = "";
                if (state_ref_table.DataTable.Rows.Count > 0)
                {
                    var row = state_ref_table[0];
					state_ref = row.Description;
                    var country_ref_table = new ReferenceTable();
                    country_ref_table.Transaction = t;
                    // The country is the state's parent reference row.
                    country_ref_table.FillByPk(row.ParentReferenceID);
                    if (country_ref_table.DataTable.Rows.Count > 0)
                    {
						var country_ref = country_ref_table[0];
                        state_ref_country_code = country_ref.Code;
						state_ref_country_name = country_ref.Description;
                    }
                }
                OrgCountry = state_ref_country_code;
                OrgCountryName = state_ref_country_name;
                OrgStateName = state_ref;
            }
            else
            {
                // OrgID goes back to its default, so org-specific settings saved afterwards fall
                // under the rule for IDs below 1.
                OrgID = int.MinValue;
                OrgName = string.Empty;
                OrgCode = string.Empty;
                OrgType = string.Empty;
                OrgTypeName = string.Empty;
                OrgState = string.Empty;
                OrgStateName = string.Empty;
                OrgCountry = string.Empty;
                OrgCountryName = string.Empty;
            }
        }

        /// <summary>
        /// Resolves the organization by its code, state and type, and creates the record if none
        /// exists. It then sets OrgID and refreshes the type, state and country names.
        /// </summary>
        private void SaveOrgInfo(DbTransaction t)
        {
            var org_name = this.OrgName;
            var org_code = this.OrgCode;
            var org_type = this.OrgType;
            var org_state = this.OrgState;
            var org_country = this.OrgCountry;
            // Without a code, no lookup or insert is made. The organization fields and OrgID are
            // reset, and the method returns early.
            if (string.IsNullOrEmpty(org_code))
            {
                //if there's no organization code, ignore the saving steps.
                this.OrgName = string.Empty;
                this.OrgCode = string.Empty;
                this.OrgType = string.Empty;
                this.OrgTypeName = string.Empty;
                this.OrgState = string.Empty;
                this.OrgCountry = string.Empty;
                this.OrgID = int.MinValue;
                return;
            }

            int org_id;            

            var org_table = new TraxOrganizationTable();
            org_table.Transaction = t;
            TraxOrganization org = null;
            // A match needs all three of code, state and type, so changing any one of them
            // resolves to, or creates, a different organization.
            org_table.FillByUniqueID(org_code, org_state, org_type);
            if (org_table.DataTable.Rows.Count < 1)
            {
                //if there's no organization exists, add one.
                var trax_table = new TraxTable();
                trax_table.Transaction = t;
                // A new record first takes an ID from the trax table, using state, type and code
                // concatenated. For example, state "A", type "B" and code "C" give "ABC".
                org_id = trax_table.GetNewTrax(TraxType.Organization, org_state + org_type + org_code, false).TraxID;
                org = org_table.AddNewRow();
                org.IdentityCode = org_code;
                org.Name = org_name;
                org.StateTerritoryCode = org_state;
                org.TraxID = org_id;
                org.TypeCode = org_type;
                org_table.Update();
            }
            else
            {
                org = org_table[0];
                org_id = org.TraxID;
                // An existing record's name is updated only when it differs; state, type and code
                // already match by lookup.
                if (org.Name != org_name)
                {
                    org.Name = org_name;
                    org_table.Update();
                }
            }

            // Set before the settings loop in Save, so org-specific settings are written under
            // this ID.
            this.OrgID = org_id;


            var type_ref_table = new ReferenceTable();
            type_ref_table.Transaction = t;
            type_ref_table.FillByAlternateCode((int)Elledor.DataAccess.Common.Enum_ReferenceCategory.Organization_Type, org_type);
            if (type_ref_table.DataTable.Rows.Count > 0)
            {
                OrgTypeName = type_ref_table[0].Description;
            }

            var state_ref_table = new ReferenceTable();
            state_ref_table.Transaction = t;
            state_ref_table.FillByCode((int)Elledor.DataAccess.Common.Enum_ReferenceCategory.State, org_state);
            var state_ref = "";
            var state_ref_country_name = "";
            if (state_ref_table.DataTable.Rows.Count > 0)
            {
                var row = state_ref_table[0];
                state_ref = row.Description;
                var country_ref_table = new ReferenceTable();
                country_ref_table.Transaction = t;
                country_ref_table.FillByPk(row.ParentReferenceID);
                if (country_ref_table.DataTable.Rows.Count > 0)
                {
                    var country_ref = country_ref_table[0];
                    // Here OrgCountryName receives the country's description. OrgCountry is left
                    // as it was.
                    state_ref_country_name = country_ref.Description;
                }
            }
            OrgCountryName = state_ref_country_name;
            OrgStateName = state_ref;
        }
    }
}
