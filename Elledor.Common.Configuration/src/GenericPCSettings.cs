/*
 * Adds six reader-related settings on top of the inherited ones, and exposes each one as a typed
 * property over the base class's keyed store. Each AddSetting call marks its entry as an app
 * setting that is not per organization, so Load and Save use the fixed organization id
 * int.MinValue under this application name. Reads return the value Load parsed, or the default.
 * Writes go through the base indexer, which rejects any value whose type differs from the type
 * registered for that setting.
 */
namespace Elledor.Common.Configuration
{
    public class GenericPCSettings : GenericSettings
    {
        public GenericPCSettings(string appName) : base(appName)
        {
            this.AddSetting("UseUSBReader", typeof(bool), false, true, false);
            this.AddSetting("UseSerialReader", typeof(bool), false, true, false);
            this.AddSetting("UseSmartCardReader", typeof(bool), false, true, false);
            this.AddSetting("UseSmartCardSerialReader", typeof(bool), false, true, false);
            // An empty string is the default here. Save deletes or skips any row whose value is
            // empty, so clearing this setting removes it from the table instead of storing a
            // blank.
            this.AddSetting("SmartCardSettings", typeof(string), string.Empty, true, false);
            this.AddSetting("SmartCardSerialSettings", typeof(string), string.Empty, true, false);
        }
        
        public bool UseUSBReader
        {
            get
            {
                return (bool)this["UseUSBReader"];
            }
            set
            {
                this["UseUSBReader"] = value;
            }
        }

        public bool UseSerialReader
        {
            get
            {
                return (bool)this["UseSerialReader"];
            }
            set
            {
                this["UseSerialReader"] = value;
            }
        }

        public bool UseSmartCardReader
        {
            get
            {
                return (bool)this["UseSmartCardReader"];
            }
            set
            {
                this["UseSmartCardReader"] = value;
            }
        }

        public bool UseSmartCardSerialReader
        {
            get
            {
                return (bool)this["UseSmartCardSerialReader"];
            }
            set
            {
                this["UseSmartCardSerialReader"] = value;
            }
        }

        public string SmartCardSettings
        {
            get 
            {
                return (string)this["SmartCardSettings"];
            }
            set 
            {
                this["SmartCardSettings"] = value;
            }
        }

        public string SmartCardSerialSettings
        {
            get
            {
                return (string)this["SmartCardSerialSettings"];
            }
            set
            {
                this["SmartCardSerialSettings"] = value;
            }
        }
    }
}
