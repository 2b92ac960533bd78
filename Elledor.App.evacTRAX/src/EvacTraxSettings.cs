/*
 * Application settings that add a print configuration, a default assignment name and a tag output
 * setting to the generic PC settings. The print configuration lives in a field and is stored in
 * the settings as an XML string. It is read back from XML after loading and written to XML when
 * saving begins, so edits made through PrintConfig must happen between those two points.
 */
using System.Data.Common;

using Elledor.Common.Configuration;
using Elledor.Common.BadgePrinting;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;

namespace Elledor.App.evacTRAX
{
    internal class EvacTraxSettings : GenericPCSettings
    {
#region Public Constants
        public const string PRINT_CONFIG_NAME = "Evacuees";
#endregion


#region Private Members
        //Print config has to be a member field for reading and writing settings from XML string
        private PrintConfig _printConfig = new PrintConfig(PRINT_CONFIG_NAME);
#endregion

#region Constructor
        /// <summary>
        /// Each setting's default is set here; TagOutputType starts as the all-zero ManualPrint
        /// flags.
        /// </summary>
        public EvacTraxSettings(string appName) : base(appName)
        {
#region General
            AddSetting("PrintConfigEvacuees", typeof(string), _printConfig.WriteXml(), true, false);
            AddSetting("DefaultAssignmentName", typeof(string), string.Empty, true, false);
            AddSetting("TagOutputType", typeof(ushort), (ushort)TagOutputConfig.ManualPrint, true, false);
#endregion
        }
#endregion

#region Public Properties
        public IPrintConfig PrintConfig
        {
            get { return _printConfig; }
        }

        public TagOutputConfig OutputConfig
        {
            // The stored ushort becomes a TagOutputConfig through its implicit conversion, and the
            // setter converts back the same way.
            get { return (ushort)this["TagOutputType"]; }
            set { this["TagOutputType"] = (ushort)value; }
        }
        public string DefaultAssignmentName
        {
            get { return (string)this["DefaultAssignmentName"]; }
            set { this["DefaultAssignmentName"] = value; }
        }
#endregion

#region Protected Methods
        //Override OnLoadEnd to init print config from settings
        protected override void OnLoadEnd(DbTransaction t)
        {
            base.OnLoadEnd(t);
            _printConfig.ReadXml((string)this["PrintConfigEvacuees"]);
            // When the saved XML names no badge project, it falls back to the application's
            // default BadgeProject setting.
            if (string.IsNullOrEmpty(_printConfig.BadgeProject))
            {
                _printConfig.BadgeProject = Elledor.App.evacTRAX.Properties.Settings.Default.BadgeProject;
            }
        }

        //Override OnSaveBegin to save print config
        protected override void OnSaveBegin(DbTransaction t)
        {
            base.OnSaveBegin(t);
            // Refreshes the stored XML from the live object, so changes made through PrintConfig
            // since loading are written with the save.
            this["PrintConfigEvacuees"] = _printConfig.WriteXml();
        }
#endregion
    }
}
