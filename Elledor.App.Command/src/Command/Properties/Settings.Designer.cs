namespace Elledor.App.Command.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        #region Constructor

        public Settings() {
        }

        #endregion

        #region Properties and Methods

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Command.dat")]
        public string LicenseFile {
            get {
                return ((string)(this["LicenseFile"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Verdana, 7.5pt")]
        public global::System.Drawing.Font SplashFont {
            get {
                return ((global::System.Drawing.Font)(this["SplashFont"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tahoma, 11.25pt")]
        public global::System.Drawing.Font DialogFont {
            get {
                return ((global::System.Drawing.Font)(this["DialogFont"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("75, 30")]
        public global::System.Drawing.Size DialogButtonSize {
            get {
                return ((global::System.Drawing.Size)(this["DialogButtonSize"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color SplashFontColor {
            get {
                return ((global::System.Drawing.Color)(this["SplashFontColor"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowExportFormatSelection {
            get {
                return ((bool)(this["AllowExportFormatSelection"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GZip")]
        public global::Elledor.App.Command.ImportExportFormat DefaultExportFormat {
            get {
                return ((global::Elledor.App.Command.ImportExportFormat)(this["DefaultExportFormat"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AllowDataImport {
            get {
                return ((bool)(this["AllowDataImport"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DiagramAutoHideEmptyAssignment {
            get {
                return ((bool)(this["DiagramAutoHideEmptyAssignment"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Command")]
        public string ConfigName {
            get {
                return ((string)(this["ConfigName"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GraceCommunication {
            get {
                return ((bool)(this["GraceCommunication"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192, 272, 272, 48")]
        public global::System.Drawing.Rectangle SplashMsgBox {
            get {
                return ((global::System.Drawing.Rectangle)(this["SplashMsgBox"]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IncidentATag")]
        public string BadgeProjectAssignments {
            get {
                return ((string)(this["BadgeProjectAssignments"]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IncidentETag")]
        public string BadgeProjectEquipment {
            get {
                return ((string)(this["BadgeProjectEquipment"]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IncidentRTag")]
        public string BadgeProjectResponders {
            get {
                return ((string)(this["BadgeProjectResponders"]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IncidentPTag")]
        public string BadgeProjectPatients {
            get {
                return ((string)(this["BadgeProjectPatients"]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IncidentTTag")]
        public string BadgeProjectCompany {
            get {
                return ((string)(this["BadgeProjectCompany"]));
            }
        }

        #endregion
    }
}
