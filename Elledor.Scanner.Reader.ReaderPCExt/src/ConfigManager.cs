using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;




namespace Elledor.Scanner.Reader.ReaderPCExt
{
    /**
      *  @class    ConfigManager
      *  @ingroup  ReaderPCExt
      *  @brief    APIs for managing the configuration file (App.config)
      */
    public class ConfigManager
    {


        private System.Configuration.Configuration config;


        /// <summary>
        /// This path is shared by all instances. Calling Initialize again changes the file only for
        /// managers created afterwards.
        /// </summary>
        private static string _cfgLocation;
        private static bool _Initialized = false;

        public static bool Initialized
        {
            get { return _Initialized; }
            private set { _Initialized = value; }
        }

        /// <summary>
        /// This must run before any ConfigManager is constructed, because the constructor opens
        /// whatever path is held in _cfgLocation.
        /// </summary>
        public static void Initialize(string configFilePath)
        {
            FileInfo file = new FileInfo(configFilePath);
            if (!file.Directory.Exists) file.Directory.Create();
            // An existing file is left untouched. Only a missing file is replaced by the skeleton.
            if (!file.Exists) CreateSkeletonConfig(file);


            _cfgLocation = file.FullName;
            Initialized = true;
        }

        private static bool CreateSkeletonConfig(FileInfo cfgFile)
        {

            FileStream fileStream = null;
            XmlWriter writer = null;
            try
            {

                // Create truncates any file already at the path, so it is reached only when the
                // file is missing.
                fileStream = cfgFile.Create();

                XmlWriterSettings xmlSettings = new XmlWriterSettings();

                xmlSettings.Encoding = Encoding.UTF8;
                xmlSettings.Indent = true;
                xmlSettings.IndentChars = "    ";
                xmlSettings.NewLineOnAttributes = false;

                writer = System.Xml.XmlWriter.Create(fileStream, xmlSettings);

                writer.WriteStartDocument();

                writer.WriteStartElement("configuration");

                // System.Configuration requires configSections to be the first child of
                // configuration, so it is written before the section bodies.
                writer.WriteStartElement("configSections");
                writer.WriteStartElement("section");
                writer.WriteAttributeString("name", "SerialSettings");
                // The type strings must name the section classes with their full namespace and the
                // ReaderPCExt assembly. If either is renamed, GetSection on an existing file can
                // no longer build ConfiguredHardware or SerialPortSettings.
                writer.WriteAttributeString("type", "Elledor.Scanner.Reader.ReaderPCExt.SerialPortSettings, ReaderPCExt");
                writer.WriteEndElement();
                writer.WriteStartElement("section");
                writer.WriteAttributeString("name", "ConnectedDevices");
                writer.WriteAttributeString("type", "Elledor.Scanner.Reader.ReaderPCExt.ConfiguredHardware, ReaderPCExt");
                writer.WriteEndElement();
                writer.WriteEndElement();

                // The element names SerialPortCollection and devices below must match the
                // ConfigurationProperty names on SerialPortSettings and ConfiguredHardware.
                writer.WriteStartElement("SerialSettings");
                writer.WriteAttributeString("name", "SerialPortConfiguration");
                writer.WriteStartElement("SerialPortCollection");
                // With null content this writes an empty clear element, which an AddRemoveClearMap
                // collection reads as a clear instruction.
                writer.WriteElementString("clear", null);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("ConnectedDevices");
                writer.WriteAttributeString("name", "ConnectedDevices");
                writer.WriteStartElement("devices");
                writer.WriteElementString("clear", null);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();

                writer.WriteEndDocument();

            }
            catch (Exception exc) {
                // A failure is only traced, never rethrown. The caller learns of it through the
                // return value, which reports whether the file exists afterwards. The inner try
                // keeps a tracing failure from escaping too.
                try
                {
                    Trace.WriteLine(String.Format("{0}: Error creating scanner config file - {1}", DateTime.Now, exc));
                }
                catch { }
            }
            finally
            {
                // The writer is closed first so its buffered output reaches the stream. An
                // XmlWriter made with default settings leaves the stream open, so the stream is
                // closed separately.
                if (writer != null) writer.Close();
                if (fileStream != null) fileStream.Close();
            }

            // FileInfo caches its state, so Refresh is needed for Exists to reflect the file just
            // written.
            cfgFile.Refresh();
            return cfgFile.Exists;
        }



        public ConfigManager()
        {

            ExeConfigurationFileMap exeConfigurationFileMap = new ExeConfigurationFileMap();

            exeConfigurationFileMap.ExeConfigFilename = _cfgLocation;

            // ConfigurationUserLevel.None reads only the mapped file. This instance keeps the
            // configuration as read here, so changes saved by another instance are not seen by it.
            config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(exeConfigurationFileMap, ConfigurationUserLevel.None);

        }

        /**
        *       @brief    Adds a new key to the AppSettings section of the configuration.
        *       @param    keyin Name of the AppSettings key.
        *       @param    valuein Setting of the AppSettings key.
        */

        public void AppSettingsAddAll(string keyin, string valuein)
        {
            // Only a missing key is added. An existing key keeps its value and nothing is saved;
            // use AppSettingsEditKey to change it.
            if (config.AppSettings.Settings[keyin] == null)
            {
                config.AppSettings.Settings.Add(keyin, valuein);
                // Full writes every property, including those equal to their defaults.
                config.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        /**
        *       @brief    Edits a key in the AppSettings section of the configuration.
        *       @param    keyin Name of the AppSettings key.
        *       @param    valuein Setting of the AppSettings key.
        */


        public void AppSettingsEditKey(string keyin, string valuein)
        {
            // Only an existing key is changed. An unknown key is ignored and nothing is saved.
            if (config.AppSettings.Settings[keyin] != null)
            {
                config.AppSettings.Settings[keyin].Value = valuein;
                config.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        /**
        *       @brief    Provides the collection of keys in the AppSettings section of the configuration.
        *       @return   Collection of key value pairs.
        */

        public KeyValueConfigurationCollection RetrieveAppSettingsKeyValues()
        {
            // This returns the live collection. Changes made through it reach the file only after
            // a later save such as SaveSection.
            return config.AppSettings.Settings;

        }


        /// <summary>
        ///       @brief   Retieves the settings in the specified configuration section of the config file. 
        ///       The section should be the connectedclient type section.
        /// </summary>
        /// <param name="sectionName">Section's name</param>
        public ConfiguredHardware GetHardwareSection(string sectionName)
        {
            // GetSection gives null when no section of that name exists. The cast throws
            // InvalidCastException when the section is of another type.
            return (ConfiguredHardware)config.GetSection(sectionName);

        }

        /// <summary>
        ///     @brief   Retrieves a list of hardware that should be attached to the connected client service scanner at startup.
        /// </summary>
        public ConfiguredHardware GetHardwareSection() { return GetHardwareSection("ConnectedDevices"); }


        /**
         *       @brief    Retrieves the settings in the specified configuration section
         *                 and converts them to a  type.
         *       @param    sectionName of the config section og interest.
         *       @return   An overridden class containing the settings for the specified section.
         */




        public SerialPortSettings GetSerialSettingsSection(string sectionName)
        {
            ConfigurationManager.RefreshSection(sectionName);
            // As with the hardware section, this gives null for an unknown name and throws on a
            // section of another type.
            return (SerialPortSettings)config.GetSection(sectionName);
        }



        /// <summary>
        ///  @brief    Adds the section to the configuration file. This is how one adds the serial port section
        /// </summary>
        /// <param name="sectionName">Section's name</param>
        /// <param name="section">The section Object.</param>
        public void AddSection(string sectionName, ConfigurationSection section)
        {
            // The file is saved immediately. A name already present in Sections makes Add throw.
            config.Sections.Add(sectionName, section);
            config.Save(ConfigurationSaveMode.Full);
        }

        /// <summary>
        /// This saves the whole file, not just the named section. The name is used only for the
        /// refresh.
        /// </summary>
        public void SaveSection(string sectionName)
        {
            // Save the configuration file.
            config.Save(ConfigurationSaveMode.Full);
            ConfigurationManager.RefreshSection(sectionName);
        }

    }

    //CLASS FOR APP.CONFIG SERIAL SECTION




    /**
    *  @class    SerialPortConfigElement
    *  @ingroup  ReaderPCExt
    *  @brief    This class configures the app.config file for serial defaults.
     */
    public class SerialPortConfigElement : ConfigurationElement
    {
        /***************************************************************
        * SERIAL PORVIDER PROPERTIES SECTION
        * ***************************************************************/

        public SerialPortConfigElement(String name, String COMPort, int serialPortBaud, int serialBits, String serialParity, String serialStopBits, String serialHandshake, bool deviceAutoLoad)
        {
            this.Name = name;
            this.COMPortName = COMPort;
            this.SerialPortBaudRate = serialPortBaud;
            this.SerialPortDataBits = serialBits;
            this.SerialPortParity = serialParity;
            this.SerialPortStopBits = serialStopBits;
            this.SerialPortHandshake = serialHandshake;
            this.deviceautoload = deviceAutoLoad;
        }


        /**    @brief    Class constructor.    */
        public SerialPortConfigElement()
        {
        }
        /**    @brief    Class constructor with elementName.    */
        public SerialPortConfigElement(String elementName)
        {
            Name = elementName;
        }



        [ConfigurationProperty("name",
            IsRequired = true,
            IsKey = true)]
        public String Name
        {
            get
            {
                return (String)this["name"];
            }
            set
            {
                this["name"] = value;
            }
        }

        [ConfigurationProperty("COMPortName",
              DefaultValue = "COM1",
              IsRequired = true,
              IsKey = false)]
        public String COMPortName
        {
            get{
                return (String)this["COMPortName"];
            }
            set{
                this["COMPortName"] = value;
            }
        }


        [ConfigurationProperty("SerialPortBaudRate",
           DefaultValue = 9600,
           IsRequired = true)]
        public int SerialPortBaudRate
        {
            get
            {
                return (int)this["SerialPortBaudRate"];
            }
            set
            {
                this["SerialPortBaudRate"] = value;
            }
        }

        [ConfigurationProperty("SerialPortDataBits",
           DefaultValue = 8,
           IsRequired = true)]
        public int SerialPortDataBits
        {
            get
            {
                return (int)this["SerialPortDataBits"];
            }
            set
            {
                this["SerialPortDataBits"] = value;
            }
        }

        /// <summary>
        /// Parity, stop bits and handshake are kept as text, defaulting to None, One and None.
        /// </summary>
        [ConfigurationProperty("SerialPortParity",
           IsRequired = true,
           DefaultValue = "None")]
        public String SerialPortParity
        {
            get
            {
                return (String)this["SerialPortParity"];
            }
            set
            {
                this["SerialPortParity"] = value;
            }
        }

        [ConfigurationProperty("SerialPortStopBits",
           IsRequired = true,
           DefaultValue = "One")]

        public String SerialPortStopBits
        {
            get
            {
                return (String)this["SerialPortStopBits"];
            }
            set
            {
                this["SerialPortStopBits"] = value;
            }
        }

        [ConfigurationProperty("SerialPortHandshake",
           IsRequired = true,
           DefaultValue = "None"
           )]
        public String SerialPortHandshake
        {
            get
            {
                return (String)this["SerialPortHandshake"];
            }
            set
            {
                this["SerialPortHandshake"] = value;
            }
        }
        [ConfigurationProperty("deviceautoload",
               IsRequired = true,
               DefaultValue = "true"
               )]
        public bool deviceautoload
        {
            get
            {
                return (bool)this["deviceautoload"];
            }
            set
            {
                this["deviceautoload"] = value;
            }
        }
    }



    /**
    *  @class    SerialPortCollection
    *  @ingroup  ReaderPCExt
    *  @brief    Inherits the configuration collection element, containing
    *             all items of SerialPortConfigElement.
    */
    public class SerialPortCollection
		: ConfigurationElementCollection
    {

        /**    @brief    Class constructor.    */
        public SerialPortCollection()
        {
            // Every new collection starts with one element made by the parameterless constructor,
            // so Count is 1 before anything else is added.
            Add((SerialPortConfigElement) CreateNewElement());
        }

        /**    Property CollectionType.    */
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // AddRemoveClearMap makes the file list items as add, remove and clear child
                // elements.
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        /**    Property AddElementName.    */
        public new string AddElementName
        {
            get
            {
                
                return (base.AddElementName);
            }
            set
            {
                base.AddElementName = value; 
            }
        }

       /**    Property ClearElementName.    */
        public new string ClearElementName
        {
            get
            {
   
                return (base.ClearElementName);
            }
            set
            {
                base.ClearElementName = value;
            }
        }

       /**    Property RemoveElementName.    */
        public new string RemoveElementName
        {
            get
            {
                return (base.RemoveElementName);
            }
        }

        /**    Property Count.    */
        public new int Count
        {
            get { return base.Count; }
        }


        /**    Property Index.    */
        public SerialPortConfigElement this[int index]
        {
            get
            {
                return (SerialPortConfigElement)BaseGet(index);

            }
            set
            {
                if (BaseGet(index) != null)
                    BaseRemoveAt(index);
                // Removing before inserting at the same index makes assignment a replacement
                // rather than a shift of later items.
                BaseAdd(index, value);
            }
        }
        /**    Property Name.    */
		public new SerialPortConfigElement this[string Name] 
		{
			get
			{
				return (SerialPortConfigElement) BaseGet(Name);
			}
		}
		

        /**    @brief    Gets index of a serial element.  
        *   @param    serialElement   Serial element looking for its index.
        *   @return   int.    */
		public int IndexOf(SerialPortConfigElement serialElement) 
		{
            return BaseIndexOf(serialElement);
		}

		public void Add(SerialPortConfigElement serialElement)
		{
			BaseAdd(serialElement);
		}

        protected override void BaseAdd(ConfigurationElement element)
		{
            // With throwIfExists false, adding an element whose Name is already present raises no
            // exception.
            BaseAdd(element, false);

		}

		public void Remove(SerialPortConfigElement serialElement) 
		{
            // Removing an element that is not in the collection does nothing.
            if (BaseIndexOf(serialElement) >= 0)
                BaseRemove(GetElementKey(serialElement));
		}

		public void RemoveAt(int index) 
		{
			BaseRemoveAt(index);
		}

		public void Remove(string name) 
		{
			BaseRemove(name);
		}

		public void Clear() 
		{
			BaseClear();
		}

        /**    @brief    Creates a new serial collection element.
        *   @param    elementName  Name of new collection element.
        *   @return   ConfigurationElement.    */
		protected override ConfigurationElement CreateNewElement(string elementName)
		{
			return new SerialPortConfigElement(elementName);
		}

        /**    @brief    Creates a new serial collection element with no name.
        *   @return   ConfigurationElement.    */
		protected override ConfigurationElement CreateNewElement()
		{
			return new SerialPortConfigElement();
		}

        /**    @brief    Gets the key for a serial port config element based on its name.
      *   @param    element  Element to get a key for.
        *   @return   object - the element's name.    */
		protected override Object GetElementKey(ConfigurationElement element)
		{
            // Name is the key. The string indexer, Remove(string) and duplicate detection all
            // compare by it.
            return ((SerialPortConfigElement)element).Name;
		}


	}

    //******************************************/////
    //CLASS for the device configuration:  aka hardware types
    //******************************************/////

    /**
    *  @class    PeriphConfigElement
    *  @ingroup  ReaderPCExt
    *  @brief    This class contains the configuration for an actual device according to the app.config file. 
     */

    public class PeriphConfigElement : ConfigurationElement
    {
        /// <summary>
        /// vidPID is stored as deviceid. Every property of this element is required and none has a
        /// default.
        /// </summary>
        public PeriphConfigElement(String newName, String vidPID, bool devAutoload, String deviceType)
        {
            Name = newName;
            deviceid = vidPID;
            deviceautoload = devAutoload;
            devicetype = deviceType;
        }

        public PeriphConfigElement()
        {
        }

        /**    @brief    Class constructor with elementName.    */
        public PeriphConfigElement(String elementName)
        {
            Name = elementName;
        }

        

        [ConfigurationProperty("name",
            IsRequired = true,
            IsKey = true)]
        public String Name
        {
            get
            {
                return (String)this["name"];
            }
            set
            {
                this["name"] = value;
            }
        }

        [ConfigurationProperty("deviceid",
               IsRequired = true)]
        public String deviceid
        {
            get
            {
                return (String)this["deviceid"];
            }
            set
            {
                this["deviceid"] = value;
            }
        }

        [ConfigurationProperty("deviceautoload",
              IsRequired = true)]
        public bool deviceautoload
        {
            get
            {
                return (bool)this["deviceautoload"];
            }
            set
            {
                this["deviceautoload"] = value;
            }
        }
     [ConfigurationProperty("devicetype",
              IsRequired = true)]
        public String devicetype
        {
            get
            {
                return (String)this["devicetype"];
            }
            set
            {
                this["devicetype"] = value;
            }
        }
    }

    /**
*  @class    ConfiguredHardware
*  @ingroup  ReaderPCExt
*  @brief    This class contains the configuration for the collection of physically
*             connected devices according to the app.config file. 
 */

    /// <summary>
/// This is a custom class.  It contains the configured devices (PeriphConfigElement).  It is a custom serialized class. 
/// </summary>
    public class ConfiguredHardware : ConfigurationSection
    {
        PeriphConfigElement periph = new PeriphConfigElement();
     /// <summary>
     /// @brief  Class constructor. 
     /// </summary>
        public ConfiguredHardware()
        {
        }


        /// <summary>
        /// The name must be 1 to 60 characters with no space and none of the listed symbols. The
        /// default "ConnectedDevices" passes.
        /// </summary>
        [ConfigurationProperty("name",
            DefaultValue = "ConnectedDevices",
            IsRequired = true,
            IsKey = false),
        StringValidator(InvalidCharacters = " ~!@#$%^&*()[]{}/;'\"|\\",
            MinLength = 1, MaxLength = 60)]
        public String Name
        {
            get
            {
                return (String)this["name"];
            }
            set
            {
                this["name"] = value;
            }
        }

        [ConfigurationProperty("devices",
            IsDefaultCollection=false)]
        public PeriphCollection Devices
        {
            get
            {
                return (PeriphCollection)this["devices"]; ;
            }
        }


        public String StringSerialize(String name)
        {

            // Full mode writes all properties, including defaults, into the returned XML.
            return this.SerializeSection(this, name, ConfigurationSaveMode.Full); ;


        }

        /// <summary>
        /// Converts an xml string back into a ConfiguredHardware section.
        /// </summary>
        /// <param name="name">Section's name</param>
        /// <param name="xml">The section's xml.</param>
        public static ConfiguredHardware StringDeSerialize(String name, String xml)
        {



            System.IO.StringReader textReader = new System.IO.StringReader(xml);



            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();

            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;

            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(textReader, settings);
            ConfiguredHardware section = new ConfiguredHardware();
            try
            {
                // Comments and processing instructions are dropped before the section parses the
                // XML. Malformed XML throws to the caller after the finally has closed both
                // readers.
                section.DeserializeSection(xmlReader);

            }
            finally
            {
                xmlReader.Close();
                xmlReader = null;
                textReader.Close();
                textReader.Dispose();
                textReader = null;

            }
            return section;

        }

    }

    /**
*  @class    SerialPortSettings
*  @ingroup  ReaderPCExt
*  @brief    This class contains the configuration for a serial port according to the app.config file.
     */
    /// <summary>
    /// Inherits from ConfigurationSection. Contains a
    /// SerialPortCollection, which contains a SerialPortConfigElement.
    /// </summary>
    public class SerialPortSettings : ConfigurationSection
    {
        private SerialPortConfigElement serialElement;
        /**    @brief    Class constructor.    */
        public SerialPortSettings()
        {
            serialElement = new SerialPortConfigElement();
        }

        /**    @brief    Class constructor.    */
        public SerialPortSettings(String sectionName, String portName, int baudRate, int dataBits, String handShake, String parity, String stopBits, bool deviceAutoLoad)
        {
            this.Name = sectionName;
            // SerialPortConfigElement takes parity, then stop bits, then handshake, while this
            // constructor receives handshake before parity, so the arguments are reordered here.
            // Keep the two parameter lists in step when either one changes.
            serialElement = new SerialPortConfigElement("DefaultElement", portName, baudRate, dataBits,parity, stopBits, handShake, deviceAutoLoad);
            serialportCollection.Add(serialElement);

        }

        [ConfigurationProperty("name",
            DefaultValue = "SerialPortConfiguration",
            IsRequired = true,
            IsKey = false),
        StringValidator(InvalidCharacters = " ~!@#$%^&*()[]{}/;'\"|\\",
           MinLength = 1, MaxLength = 60)]
        public String Name
        {
            get
            {
                return (String)this["name"];
            }
            set
            {
                this["name"] = value;
            }
        }

        [ConfigurationProperty("SerialPortCollection",
            IsDefaultCollection=false)]
        public SerialPortCollection serialportCollection
        {
        get
            {
            return (SerialPortCollection)this["SerialPortCollection"];
        }
        }

           public String StringSerialize(String name)
        {

            return this.SerializeSection(this, name, ConfigurationSaveMode.Full); ;


        }

        //Load the xmlstring back into the custom object
        public static SerialPortSettings StringDeSerialize(String name, String xml)
        {



            System.IO.StringReader textReader = new System.IO.StringReader(xml);



            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();

            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;

            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(textReader, settings);
            SerialPortSettings section = new SerialPortSettings();
            try
            {
                // Comments and processing instructions are dropped before parsing. Malformed XML
                // throws to the caller once both readers are closed.
                section.DeserializeSection(xmlReader);

            }
            finally
            {
                xmlReader.Close();
                xmlReader = null;
                textReader.Close();
                textReader.Dispose();
                textReader = null;

            }
            return section;

        }

    }
    /// <summary>
/// Contains information about a newly read barcode as it is streaming. Used as subscriber/reader argument.         
    /// </summary>
    public class BarcodeReadArgs : EventArgs
    {
        /// <summary>
        /// The array is kept by reference, so later changes to its bytes by the caller show through
        /// Data. Readonly only stops the field from being reassigned.
        /// </summary>
        private readonly byte[] data;
        private readonly string barcodeType;

        /// <summary>
        /// When no type is given, BarcodeType reads "UNKNOWN".
        /// </summary>
        public BarcodeReadArgs(byte[] data) : this(data, "UNKNOWN") { }

        public BarcodeReadArgs(byte[] data, string barcodeType)
        {
            this.data = data;
            this.barcodeType = barcodeType;
        }

        public byte[] Data
        {
            get { return data; }
        }

        public string BarcodeType
        {
            get { return barcodeType; }
        }
    }

}
