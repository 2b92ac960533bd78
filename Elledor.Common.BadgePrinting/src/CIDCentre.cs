/*
 * Prints badges through a card print server reached over COM interop. It finds the project folder
 * from machine registry values or a syspaths.ini, lists the design files there, and offers a
 * single hard-coded project, TraxPersonnel. A print runs in a fixed order: select the project,
 * then select a badge (which scans the badge's fields), then open a job, add field data, and close
 * or cancel the job. The job handle, the selected names, the scanned field table and the lazily
 * created print server are shared by all of these calls. QuickPrint runs the whole sequence once
 * for every record and every copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.Common.Mapping;
using System.Text;
using Microsoft.Win32;
using Card = idsdk.Card.Interop;
using PrintServer = idsdk.PrintServer.Interop;

namespace Elledor.Common.BadgePrinting {
    /// <summary>
    /// The bool methods wrap the short-returning methods and report true only on a zero return. The
    /// short methods return the negative codes declared below, and ReturnCodeDescription turns
    /// those codes into text.
    /// </summary>
    class CIDCentre : IBadgePrinting, IPrintControl, ISupportedContent, IQuickPrint {
        // HKEY_LOCAL_MACHINE Section Names
        const string constDatacardDirectoriesHKEY_LOCAL_MACHINE = "SOFTWARE\\Datacard\\ID Works\\Directories";
        const string constDatacardProjects = "Projects";
        const string constDatacardConfigs = "Configs";               // syspaths.ini
        const string constDatacardDatabase = "Database";
        const string constDatacardTemplates = "Templates";
        const string constDatacardCardFileExtension = "iwc";

        // Return codes
        const short constReturnOk = 0;
        const short constReturnUnknownError = -10000;
        const short constReturnNoPendingData = -10107;
        const short constReturnInvalidProject = -20104;
        const short constReturnInvalidDocument = -20105;
        const short constReturnUnknownRecordType = -20109;

        // Card field types
        const short constFieldTypePicture = 3;
        const short constFieldTypeBarcode2D = 4;
        const short constFieldTypeSignature = 9;

        /// <summary>
        /// Passed as the platform argument to shortCloseOutput; nothing in this class assigns it,
        /// so it stays empty.
        /// </summary>
        string _Platform = string.Empty;
        /// <summary>
        /// Backing field for the dataInput2 property; read it only through that property so the
        /// server gets created and initialized.
        /// </summary>
        PrintServer.DataInput2 _dataInput2 = null;
        /// <summary>
        /// Maps a badge name (file name without extension) to its full path; Badges replaces the
        /// whole map each time it runs.
        /// </summary>
        Dictionary<string,string> FullBadgeFileNames = new Dictionary<string,string>();
        string _SelectedProject = string.Empty;
        string _SelectedBadge = string.Empty;
        CMappedFields _MappedFields = null;
        /// <summary>
        /// Filled by shortSelectBadge with upper-case field names as keys; shortAddData reads it to
        /// decide whether a value is text or a file.
        /// </summary>
        Dictionary<string,FieldDefinition> _SelectBadgeFields = new Dictionary<string,FieldDefinition>();

        /// <summary>
        /// int.MinValue means no job is open; SpoolerOpened, CancelOutput and shortCloseOutput all
        /// test or reset this value.
        /// </summary>
        int jobID = int.MinValue;
        /// <summary>
        /// The settings of the last shortOpenOutput call, kept so that NextRecord can reopen a job
        /// with the same options.
        /// </summary>
        bool _bOutputAsDesignerData = false;
        string _sSpoolDescription = string.Empty;
        short _iStartingRecordNumber = 1;
        short _iNumCopies = 1;
        bool _bForceDeleteRecordImages = false;
        string _sDestinationPrinter = string.Empty;
        /// <summary>
        /// Only _SupportPeople can change after construction; the other support flags have setters
        /// that discard the value.
        /// </summary>
        bool _SupportAssignments = false; 
        bool _SupportTeams = false; 
        bool _SupportEquipment = false; 
        bool _SupportEvacuees = false;
        bool _SupportPeople = true;

        #region Class Instance Properties
        /// <summary>
        /// Creates and initializes the print server on first use. If creation or Initialize throws,
        /// it returns null, and the next access tries again, so every caller must handle null.
        /// </summary>
        private PrintServer.DataInput2 dataInput2 {
            get {
                if (_dataInput2 == null) {
                    try {
                        _dataInput2 = new PrintServer.DataInput2Class();
                        _dataInput2.Initialize();
                    }
                    catch {
                        // Discards a half-built instance whose Initialize failed, so it is never
                        // returned.
                        _dataInput2 = null;
                    }
                    finally {
                    }
                }
                return _dataInput2;
            }
        }
        #endregion

        #region IBadgePrinting Class Properties
        /// <summary>
        /// True when the print server could be created; reading this can trigger that creation.
        /// </summary>
        public bool SupportedOutput {
            get {
                if (dataInput2 == null) return false;
                return true;
            }
        }
        public void Refresh() { }
        /// <summary>
        /// Lists the hard-coded project only if its folder path resolves and it holds at least one
        /// design file. The people-support flag is ignored here, which lets SupportsPeople call
        /// this without recursion.
        /// </summary>
        private List<string> AvailableProjects() {
            List<string> projects = new List<string>();
            if (dataInput2 != null) {
                string passportFolder = DataCardProjectFolder("TraxPersonnel");
                // Badges rescans the folder and rebuilds FullBadgeFileNames as a side effect, so
                // checking projects also refreshes the badge map.
                if (!string.IsNullOrEmpty(passportFolder)) if (Badges().Count > 0) projects.Add("TraxPersonnel");
            }
            return projects;
        }
        public List<string> Projects() {
            List<string> projects = AvailableProjects();
            // Hides the project when people support is off, so shortSelectProject then rejects it
            // with the invalid-project code.
            if (projects.Contains("TraxPersonnel")) if (!SupportsPeople) projects.Remove("TraxPersonnel");
            return projects;
        }
        public List<string> Printers() {
            List<string> printers = new List<string>();
            // Printer names come from the local spooler, not from the card server; one of these
            // names can be passed as the destination to OpenOutput.
            foreach (string printer in PrinterSettings.InstalledPrinters) printers.Add(printer);
            return printers;
        }
        public bool SelectProject(string sProject) {
            bool selected = false; 

            if (shortSelectProject(sProject) == constReturnOk) selected = true;
            return selected;
        }
        /// <summary>
        /// Returns the design files in the project folder whose extension is the card constant. If
        /// the server, the folder path or the directory is missing, it returns an empty list but
        /// still clears FullBadgeFileNames.
        /// </summary>
        public List<string> Badges() {
            List<string> badges = new List<string>();
            if (dataInput2 != null) {
                string passportFolder = DataCardProjectFolder("TraxPersonnel");
                string[] files = new string[0];

                FullBadgeFileNames = new Dictionary<string,string>();

                if (!string.IsNullOrEmpty(passportFolder)) {
                    if (Directory.Exists(passportFolder)) {
                        files = Directory.GetFiles(passportFolder, string.Format("*.{0}",constDatacardCardFileExtension)); 
                    }
                }

                string fullName;
                string name;
                foreach (string file in files) {
                    fullName = file;
                    // Cuts out the name between the last backslash and the four-character
                    // extension; for example, "D:\P\Front.iwc" has length 14 with its last
                    // backslash at index 4, giving Substring(5, 5) = "Front".
                    name = file.Substring(file.LastIndexOf("\\")+1,file.Length - file.LastIndexOf("\\") - 5 );
                    badges.Add(name);
                    FullBadgeFileNames.Add(name, fullName);
                }
            }
            return badges;
        }
        public bool SelectBadge(string sBadge) {
            bool selected = false; 

            if (shortSelectBadge(sBadge) == constReturnOk) selected = true;
            return selected;
        }
        public bool OpenOutput() {
            bool opened = false;

            if (shortOpenOutput() == constReturnOk) opened = true;
            return opened;
        }
        public bool NextRecord() {
            bool opened = false;
            // Ends the current job and starts a new one with the settings stored by the last open.
            // It returns false and does nothing when no job is open.
            if (SpoolerOpened()) {
                CloseOutput();
                opened = OpenOutput(_bOutputAsDesignerData, _sSpoolDescription, _iStartingRecordNumber, _iNumCopies, _bForceDeleteRecordImages, _sDestinationPrinter);
            }
            return opened;
        }
        public bool OpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter) {
            bool opened = false;

            // Reports true whenever the server exists, because shortOpenOutput returns ok without
            // checking the job id it gets.
            if (shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter) == constReturnOk) opened = true;
            return opened;
        }
        public void CancelOutput() {
            if (SpoolerOpened()) {
                // Aborts by the stored job id and then marks the job closed; it does nothing when
                // no job is open.
                dataInput2.AbortCard(jobID);
                jobID = int.MinValue;
            }
        }
        public bool CloseOutput() {
            bool closed = false; 

            // shortCloseOutput gives the no-pending-data code when no job is open, so this returns
            // false in that case.
            if (shortCloseOutput(_Platform) == constReturnOk) closed = true;

            return closed;
        }
        public bool SpoolerOpened() {
            return jobID == int.MinValue ? false : true; 
        }
        public string SelectedProject() {
            return _SelectedProject;
        }
        public string SelectedBadge() {
            return _SelectedBadge;
        }
        public int NumberOfRecords() {
            // Each job holds exactly one card, which is why the count is fixed at one.
            return 1;
        }
        public CMappedFields MappedFields {
            get {
                return _MappedFields;
            }
        }
        public DataTable Table {
            get {
                DataTable dataTable = null;

                if (_MappedFields != null) dataTable = _MappedFields.Table;

                return dataTable;
            }
        }
        /// <summary>
        /// Builds the full path of a project folder, trying each source until one gives a base
        /// path: the registry Projects value, then the Path line of the Projects section in
        /// syspaths.ini under the Configs folder, then a Projects folder beside the Database file,
        /// then one beside the Templates folder. It appends a backslash and the project name, and
        /// returns an empty string if every source fails.
        /// </summary>
        public string DataCardProjectFolder(string sProjectName) {
            StringBuilder Path = new StringBuilder();
            
            // Look for the Project Section.
            Path.Append(RegMachineStringGet(constDatacardDirectoriesHKEY_LOCAL_MACHINE, constDatacardProjects));

            if (Path.Length <= 0) {     // Not Found..... try to find the Configs folder.
                string configFolder = RegMachineStringGet(constDatacardDirectoriesHKEY_LOCAL_MACHINE, constDatacardConfigs);
                if (configFolder.Length > 0 ) {
                    // The ini file is read only when it sits directly inside the Configs folder,
                    // and a backslash is added if the folder value lacks one.
                    if (File.Exists(string.Format("{0}{1}{2}", configFolder, configFolder.EndsWith("\\")?"":"\\", "syspaths.ini"))) {
                        string iniFile = File.ReadAllText(string.Format("{0}{1}{2}", configFolder, configFolder.EndsWith("\\")?"":"\\","syspaths.ini"));
                        // Removing "]" and splitting on "[" turns each section into its name
                        // followed by its lines; "[Projects]\r\nPath=C:\X" becomes "" and
                        // "Projects\r\nPath=C:\X", so "C:\X" is taken.
                        string[] Sections = iniFile.Replace("]","").Split(new char[]{'['});
                        foreach (string Section in Sections) {
                            if (Section.StartsWith(constDatacardProjects)) {
                                string[] lines = Section.Split(new char[]{'\r','\n'});
                                foreach (string line in lines) {
                                    // Lines of five characters or fewer are skipped, since a
                                    // usable "Path=" line needs at least one character after the
                                    // prefix. Both "Path=" and "Path =" are accepted, and the
                                    // first match ends the scan.
                                    if (!String.IsNullOrEmpty(line) && line.Length > 5) {
                                        if (line.StartsWith("Path=")) {
                                            Path.Append(line.Substring(5).Trim());
                                            break;
                                        }
                                        else if (line.StartsWith("Path =")) {
                                            Path.Append(line.Substring(6).Trim());
                                            break;
                                        }
                                    }
                                }
                                // Only the first section whose name starts with the Projects text
                                // is examined, whether or not it yields a path.
                                break;
                            }
                        }
                        configFolder = null;
                        Sections = null;
                    }
                }
            }

            if (Path.Length <= 0) {     // Not Found..... try to find the Database folder and infer Project folder
                string databaseFilename = RegMachineStringGet(constDatacardDirectoriesHKEY_LOCAL_MACHINE, constDatacardDatabase);
                if (databaseFilename.Length > 0) {
                    // Uses the folder holding the database file; "C:\Data\cards.mdb" gives
                    // "C:\Data\Projects", and that path is used only if the directory exists.
                    if (Directory.Exists(databaseFilename.Substring(0,databaseFilename.LastIndexOf("\\")+1) + constDatacardProjects)) {
                        Path.Append(databaseFilename.Substring(0,databaseFilename.LastIndexOf("\\")+1) + constDatacardProjects);
                    }
                }
            }

            if (Path.Length <= 0) {     // Hmmm, still not Found..... try to find the Templates folder and infer Project folder
                string templatesFolder = RegMachineStringGet(constDatacardDirectoriesHKEY_LOCAL_MACHINE, constDatacardTemplates);
                if (templatesFolder.Length > 0) {
                    // Same inference as for the database path, but starting from the Templates
                    // value.
                    if (Directory.Exists(templatesFolder.Substring(0,templatesFolder.LastIndexOf("\\")+1) + constDatacardProjects)) {
                        Path.Append(templatesFolder.Substring(0,templatesFolder.LastIndexOf("\\")+1) + constDatacardProjects);
                    }
                }
            }
            
            if (Path.Length > 0) {
                // Adds a separator only when it is missing, so a base of "C:\X" and one of "C:\X\"
                // both become "C:\X\TraxPersonnel".
                Path.Append(Path.ToString().EndsWith("\\")?"":"\\");
                Path.Append(sProjectName);
            }
            return Path.ToString();
        }
        string RegMachineStringGet(string sSection, string sKey) {
            return RegValueStringGet(Registry.LocalMachine, sSection, sKey);
        }
        bool RegMachineStringSet(string sSection, string sKey, string value) {
            return RegValueStringSet(Registry.LocalMachine, sSection, sKey, value);
        }
        /// <summary>
        /// Reads a string value from a read-only subkey. It returns an empty string when the key,
        /// section or value name is missing or empty, when the subkey does not exist, or when
        /// anything throws; a value that is not a string fails the cast and also yields empty.
        /// </summary>
        string RegValueStringGet(RegistryKey hKey, string sSection, string sKey) {
            string value = string.Empty;
            try {
                if (hKey != null) {
                    if (!string.IsNullOrEmpty(sSection)) {
                        if (!string.IsNullOrEmpty(sKey)) {
                            RegistryKey registryKey = hKey.OpenSubKey(sSection, false);
                            if (registryKey != null) {
                                value = (string)registryKey.GetValue(sKey, string.Empty);
                                registryKey.Close();
                            }
                        }
                    }
                }
            }
            catch {
            }
            finally {
            }
            return value;
        }
        /// <summary>
        /// Writes a string value to a subkey opened for writing. It returns true only when the
        /// subkey existed and the write completed; a missing subkey or any exception returns false.
        /// </summary>
        bool RegValueStringSet(RegistryKey hKey, string sSection, string sKey, string value) {
            bool setSuccessfull = false;
            try {
                if (hKey != null) {
                    if (!string.IsNullOrEmpty(sSection)) {
                        if (!string.IsNullOrEmpty(sKey)) {
                            RegistryKey registryKey = hKey.OpenSubKey(sSection, true);
                            if (registryKey != null) {
                                registryKey.SetValue(sKey, value, RegistryValueKind.String);
                                registryKey.Close();
                                setSuccessfull = true;
                            }
                        }
                    }
                }
            }
            catch {
            }
            finally {
            }
            return setSuccessfull;
        }
        #endregion

        #region IBadgePrinting Class Methods
        /// <summary>
        /// Picks the first non-empty name form in a fixed order of preference, then separate first
        /// and last names, then the identity code. It returns an empty string if none of these is
        /// present, and data itself must not be null.
        /// </summary>
        public string RecordDescription(CPrintData data) {
            string description = string.Empty;

            if (data.TextData != null) {
                if (data.TextData.ContainsKey("NameLastFirstMi") && !string.IsNullOrEmpty(data.TextData["NameLastFirstMi"].Data)) {
                    description = data.TextData["NameLastFirstMi"].Data;
                }
                else if (data.TextData.ContainsKey("NameFirstMiLast") && !string.IsNullOrEmpty(data.TextData["NameFirstMiLast"].Data)) {
                    description = data.TextData["NameFirstMiLast"].Data;
                }
                else if (data.TextData.ContainsKey("NameLastFirst") && !string.IsNullOrEmpty(data.TextData["NameLastFirst"].Data)) {
                    description = data.TextData["NameLastFirst"].Data;
                }
                else if (data.TextData.ContainsKey("NameFirstLast") && !string.IsNullOrEmpty(data.TextData["NameFirstLast"].Data)) {
                    description = data.TextData["NameFirstLast"].Data;
                }
                else if (data.TextData.ContainsKey("FirstName") && !string.IsNullOrEmpty(data.TextData["FirstName"].Data) &&
                        data.TextData.ContainsKey("LastName") && !string.IsNullOrEmpty(data.TextData["LastName"].Data)) {
                    // Separate names are joined last name first, so "Ann" and "Lee" give "Lee
                    // Ann".
                    description = data.TextData["LastName"].Data + " " + data.TextData["FirstName"].Data;
                }
                else if (data.TextData.ContainsKey("IdentityCode") && !string.IsNullOrEmpty(data.TextData["IdentityCode"].Data)) {
                    description = data.TextData["IdentityCode"].Data;
                }
            }

            return description;
        }
        public List<FieldDefinition> FieldsOnBadge(string sBadge) {
            List<FieldDefinition> fields = new List<FieldDefinition>();
            // Reads field names and sizes from a badge design in the selected project without
            // changing the selection. A field whose information cannot be read is skipped, and a
            // failure to load the card returns whatever fields were read before it.
            if (dataInput2 != null) {
                if (!string.IsNullOrEmpty(SelectedProject()) && !string.IsNullOrEmpty(sBadge)) {
                    try {
                        Card.ICard2 newCard = new Card.CardClass();
                        newCard.Initialize();
                        // Unlike shortSelectBadge, this loads the design from whichever project is
                        // currently selected.
                        newCard.SetCardByName(SelectedProject(),sBadge);

                        short count = newCard.GetFieldCount();
                        for (short f = (short)0; f < count; f++) {
                            try {
                                short fieldID = newCard.GetFieldID(f);
                                string fieldname = (string)newCard.GetFieldInfo(fieldID,(short)Card.CardIfc.CARD_FLD_NAME);

                                int width, height;
                                short x1 = (short)newCard.GetFieldInfo(fieldID, (short)Card.CardIfc.FLD_X1);    // The value of the left coordinate
                                short y1 = (short)newCard.GetFieldInfo(fieldID, (short)Card.CardIfc.FLD_Y1);    // The value of the top coordinate
                                short x2 = (short)newCard.GetFieldInfo(fieldID, (short)Card.CardIfc.FLD_X2);    // The value of the right coordinate
                                short y2 = (short)newCard.GetFieldInfo(fieldID, (short)Card.CardIfc.FLD_Y2);    // The value of the bottom coordinate
                                // Sizes come from corner coordinates; x1 10 and x2 250 give a
                                // width of 240, and y1 20 and y2 80 give a height of 60.
                                height = (int)y2 - (int)y1;
                                width = (int)x2 - (int)x1;

                                // Names are upper-cased so they match the keys FieldResolution
                                // switches on and the keys in _SelectBadgeFields.
                                fields.Add(FieldResolution(fieldname.ToUpper(), width, height));
                            }
                            catch {
                            }
                        }
                    }
                    catch {
                    }
                }
            }
            return fields;
        }

        /// <summary>
        /// Builds a field definition with the given size. Only the three listed barcode names get
        /// barcode content and a 370-character limit; every other name keeps the FieldDefinition
        /// defaults.
        /// </summary>
        FieldDefinition FieldResolution(string name, int width, int height) {
            FieldDefinition field = new FieldDefinition(name);
            field.Width = width;
            field.Height = height;
            switch (name) {
                case "MEDICALBARCODEDATA":
                    field.Content = ContentValidationType.Barcode;
                    field.MaxLength = 370;
                    break;
                case "PASSPORTBARCODEDATA":
                    field.Content = ContentValidationType.Barcode;
                    field.MaxLength = 370;
                    break;
                case "PASSPORTBARCODEDATASMALL":
                    field.Content = ContentValidationType.Barcode;
                    field.MaxLength = 370;
                    break;
            }
            return field;
        }

        #endregion

        #region class methods
        /// <summary>
        /// Accepts a project only if Projects() lists it, which also requires people support;
        /// otherwise it returns the invalid-project code. Without a print server it returns the
        /// unknown-error code and leaves the selection unchanged.
        /// </summary>
        public short shortSelectProject(string sProject) {
            short shortRet = constReturnUnknownError;

            // If the Hardware Component Instances are valid ...
            if (dataInput2 != null) {
                List<string> projects = Projects();
                if (projects.Contains(sProject)) {
                    _SelectedProject = sProject;
                    shortRet = constReturnOk;
                }
                else shortRet = constReturnInvalidProject;
            }

            return shortRet;
        }
        /// <summary>
        /// Accepts a badge found in the project folder, stores its name, and rebuilds the field
        /// table from the card design. If the scan fails partway, the badge stays selected and the
        /// call still returns ok, holding only the fields read before the failure.
        /// </summary>
        public short shortSelectBadge(string sBadge) {
            short shortRet = constReturnUnknownError;

            // If the Hardware Component Instances are valid ...
            if (dataInput2 != null) {
                List<string> badges = Badges();
                if (badges.Contains(sBadge)) {
                    _SelectedBadge = sBadge;
                    // Scan the Badge for Fields...
                    try {
                        _SelectBadgeFields = new Dictionary<string,FieldDefinition>();

                        Card.ICard2 newCard = new Card.CardClass();
                        newCard.Initialize();
                        // The design is loaded from the hard-coded project name, not from
                        // _SelectedProject.
                        newCard.SetCardByName("TraxPersonnel",_SelectedBadge);
                        short count = newCard.GetFieldCount();
                        for (short f = (short)0; f < count; f++) {
                            short fieldID = newCard.GetFieldID(f);
                            string fieldname = (string)newCard.GetFieldInfo(fieldID,(short)Card.CardIfc.CARD_FLD_NAME);
                            object fieldtype = newCard.GetFieldInfo(fieldID,(short)Card.CardIfc.FLD_FLDTYPE);
                            short x1 = (short)newCard.GetFieldInfo(fieldID, (short)Card.CardIfc.FLD_X1);    // The value of the left coordinate
                            short y1 = (short)newCard.GetFieldInfo(fieldID, (short)Card.CardIfc.FLD_Y1);    // The value of the top coordinate
                            short x2 = (short)newCard.GetFieldInfo(fieldID, (short)Card.CardIfc.FLD_X2);    // The value of the right coordinate
                            short y2 = (short)newCard.GetFieldInfo(fieldID, (short)Card.CardIfc.FLD_Y2);    // The value of the bottom coordinate
                            int height = (int)y2 - (int)y1;
                            int width = (int)x2 - (int)x1;

                            // A design that repeats a field name (ignoring case) makes Add throw,
                            // and the scan stops at that field.
                            _SelectBadgeFields.Add(fieldname.ToUpper(), new FieldDefinition() { 
                                Name = fieldname.ToUpper(), 
                                fieldtype = (short)fieldtype,
                                Width = width, 
                                Height = height 
                            });
                        }
                    }
                    catch {
                    }
                    shortRet = constReturnOk;
                }
                else shortRet = constReturnInvalidDocument;
            }

            return shortRet;
        }
        /// <summary>
        /// Starts a card job for the selected project and badge and stores the options for
        /// NextRecord. Of the options, only the destination printer and copy count reach
        /// BeginCardByName; the others are only stored.
        /// </summary>
        public short shortOpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter) {
            short shortRet = constReturnUnknownError;

            // If the Hardware Component Instances are valid and a Card is selected..
            if (dataInput2 != null) {
                // Any job already open is aborted first, so only one job is ever tracked at a
                // time.
                if (SpoolerOpened()) CancelOutput();

                jobID = dataInput2.BeginCardByName(SelectedProject(), SelectedBadge(), true, true, sDestinationPrinter, iNumCopies, (short)0, false);
                _bOutputAsDesignerData = bOutputAsDesignerData;
                _sSpoolDescription = sSpoolDescription;
                _iStartingRecordNumber = iStartingRecordNumber;
                _iNumCopies = iNumCopies;
                _bForceDeleteRecordImages = bForceDeleteRecordImages;
                _sDestinationPrinter = sDestinationPrinter;

                shortRet = constReturnOk;
            }

            return shortRet;
        }
        public short shortOpenOutput() {
            // Defaults to one copy, record one, the default printer (empty name), and a fixed
            // spool description.
            return shortOpenOutput(false,"IDCentre Print",(short)1,(short)1,false, string.Empty);
        }
        public short shortAddData(string sFieldName, string sValue) {
            return shortAddData(sFieldName, sValue, false);
        }
        /// <summary>
        /// Sends one value to a field of the open job. For Barcode2D and Signature fields the value
        /// is a file path, copied to a temp file first when CopyOfImageFiles is true; all other
        /// fields, including names missing from the table, receive the value as text. It returns
        /// the no-pending-data code when no job is open, and the unknown-error code if the server
        /// call throws.
        /// </summary>
        public short shortAddData(string sFieldName, string sValue, bool CopyOfImageFiles) {
            short shortRet = constReturnUnknownError;

            // If the Hardware Component Instances are valid and a job has been opened to print ...
            if (dataInput2 != null) {
                if (SpoolerOpened()) {
                    try {
                        // Table keys are upper case, so a name in any other case misses here and
                        // is sent as plain text.
                        if (_SelectBadgeFields.ContainsKey(sFieldName)) {
                            switch (_SelectBadgeFields[sFieldName].fieldtype) {
                                case constFieldTypeBarcode2D:
                                case constFieldTypeSignature:
                                    if (!CopyOfImageFiles) dataInput2.SetFieldDataFromFileByName(sFieldName, sValue, true);
                                    else {
                                        string fileName = CopyFile(sValue);
                                        // If copying fails, the field is left unset but the call
                                        // still returns ok.
                                        if (!string.IsNullOrEmpty(fileName)) dataInput2.SetFieldDataFromFileByName(sFieldName, fileName, true);
                                    }
                                    break;
                                default:
                                    dataInput2.SetFieldDataByName(sFieldName, sValue);
                                    break;
                            }
                        }
                        else dataInput2.SetFieldDataByName(sFieldName, sValue);
                        shortRet = constReturnOk;
                    }
                    catch {
                    }
                    finally {
                    }
                }
                else shortRet = constReturnNoPendingData;
            }

            return shortRet;
        }
        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data) {
            return shortAddData(sFieldName, dataType, dataFormat, data, false);
        }
        /// <summary>
        /// Same rules as the three-argument overload; dataType and dataFormat do not affect how the
        /// value is sent.
        /// </summary>
        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data, bool CopyOfImageFiles) {
            short shortRet = constReturnUnknownError;

            // If the Hardware Component Instances are valid and a job has been opened to print ...
            if (dataInput2 != null) {
                if (SpoolerOpened()) {
                    try {
                        if (_SelectBadgeFields.ContainsKey(sFieldName)) {
                            switch (_SelectBadgeFields[sFieldName].fieldtype) {
                                case constFieldTypeBarcode2D:
                                    if (!CopyOfImageFiles) dataInput2.SetFieldDataFromFileByName(sFieldName, data, true);
                                    else {
                                        string fileName = CopyFile(data);
                                        if (!string.IsNullOrEmpty(fileName)) dataInput2.SetFieldDataFromFileByName(sFieldName, fileName, true);
                                    }
                                    break;
                                case constFieldTypeSignature:
                                    if (!CopyOfImageFiles) dataInput2.SetFieldDataFromFileByName(sFieldName, data, true);
                                    else {
                                        string fileName = CopyFile(data);
                                        if (!string.IsNullOrEmpty(fileName)) dataInput2.SetFieldDataFromFileByName(sFieldName, fileName, true);
                                    }
                                    break;
                                default:
                                    dataInput2.SetFieldDataByName(sFieldName, data);
                                    break;
                            }
                        }
                        else dataInput2.SetFieldDataByName(sFieldName, data);
                        shortRet = constReturnOk;
                    }
                    catch {
                    }
                    finally {
                    }
                }
                else shortRet = constReturnNoPendingData;
            }

            return shortRet;
        }
        /// <summary>
        /// Turns raw bytes into an image file for the field. Picture fields get the bytes written
        /// to a temp file. Barcode2D fields get a QR image rendered from the bytes read as
        /// ISO-8859-1 text. Other field types, and names missing from the table, are not sent, yet
        /// the call still returns ok.
        /// </summary>
        public short shortAddData(string sFieldName, string dataType, string dataFormat, byte[] data) {
            short shortRet = constReturnUnknownError;

            // If the Hardware Component Instances are valid and a job has been opened to print ...
            if (dataInput2 != null) {
                if (SpoolerOpened()) {
                    try {
                        if (_SelectBadgeFields.ContainsKey(sFieldName)) {
                            switch (_SelectBadgeFields[sFieldName].fieldtype) {
                                case constFieldTypePicture:
                                    // Convert byte array to Image file...
                                    string fileName = null;
                                    try {
                                        // GetTempFileName creates an empty file, and the bytes
                                        // overwrite it from the start.
                                        fileName = Path.GetTempFileName();
                                        FileStream newFile = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
                                        BinaryWriter writer = new BinaryWriter(newFile);
                                        writer.Write(data);
                                        writer.Flush();
                                        writer.Close();
                                    }
                                    catch (Exception e) {
                                        throw e;
                                    }

                                    dataInput2.SetFieldDataFromFileByName(sFieldName, fileName, true);
                                    break;
                                case constFieldTypeBarcode2D:
                                    // Convert byte array to Image file...
                                    try {
                                        fileName = Path.GetTempFileName();
                                        double height = _SelectBadgeFields[sFieldName].Height;
                                        // Field sizes are divided by 4.8 to get the QR size; a
                                        // height of 240 gives 50 and a width of 480 gives 100,
                                        // with Convert.ToInt32 rounding any fraction.
                                        height = height / 4.8;  // 4.8 pixels per mm
                                        int squareSize = Convert.ToInt32(height);

                                        double width = _SelectBadgeFields[sFieldName].Width;
                                        width = width / 4.8;  // 4.8 pixels per mm
                                        int squareWidth = Convert.ToInt32(width);

                                        QRCodeGenerator.Generate generator = new QRCodeGenerator.Generate();
                                        Encoding enc = Encoding.GetEncoding("iso-8859-1");
                                        // ISO-8859-1 maps each byte to exactly one character, so
                                        // the text handed to the generator keeps the input's byte
                                        // values.
                                        generator.RenderImage(enc.GetString(data), fileName, squareSize, squareWidth, "Q");
                                    }
                                    catch (Exception e) {
                                        throw e;
                                    }

                                    dataInput2.SetFieldDataFromFileByName(sFieldName, fileName, true);
                                break;
                            }
                        }
                        // Exceptions rethrown by the inner catches land in the outer catch, so a
                        // failed write or render returns the unknown-error code.
                        shortRet = constReturnOk;
                    }
                    catch {
                    }
                    finally {
                    }
                }
                else shortRet = constReturnNoPendingData;
            }

            return shortRet;
        }
        /// <summary>
        /// Copies a file to a new temp file and returns that path, or null when the input is null
        /// or the copy fails; the temp file left behind by a failed copy is not removed.
        /// </summary>
        private string CopyFile(string file) {
            string result = null;

            if (file != null) {
                try {
                    result = Path.GetTempFileName();
                    File.Copy(file, result, true);
                }
                catch {
                    result = null;
                }
            }

            return result;
        }
        public short shortCloseOutput() {
            return shortCloseOutput(string.Empty);
        }
        /// <summary>
        /// Ends the open job and returns ok, or returns the no-pending-data code if no job is open.
        /// </summary>
        public short shortCloseOutput(string platform) {
            short shortRet = constReturnUnknownError;

            if (dataInput2 != null) {
                if (SpoolerOpened()) {
                    // The job is marked closed before EndCard, so it counts as closed even if
                    // EndCard throws.
                    jobID = int.MinValue;
                    dataInput2.EndCard();

                    shortRet = constReturnOk;
                }
                else shortRet = constReturnNoPendingData;
            }

            return shortRet; 
        }
        public string ReturnCodeDescription(short error) {
            return CErrorCodes.ReturnCodeDescription(error); 
        }
        #endregion

        /// <summary>
        /// These setters take a value only to satisfy the property shape; reads always return the
        /// field's initial value.
        /// </summary>
        public bool SupportAssignments {
            get {
                return _SupportAssignments; 
            }
            set { }
        }
        public bool SupportTeams { 
            get { 
                return _SupportTeams; 
            }
            set {}
        }
        public bool SupportEquipment { 
            get {
                return _SupportEquipment; 
            }
            set {}
        }
        public bool SupportEvacuees {
            get {
                return _SupportEvacuees;
            }
            set {}
        }
        public bool SupportPeople {
            get {
                return _SupportPeople;
            }
            set {
                _SupportPeople = value; 
            }
        }
        public bool SupportsAssignments {
            get {
                return _SupportAssignments; 
            }
        }
        public bool SupportsTeams {
            get {
                return _SupportTeams; 
            }
        }
        public bool SupportsEquipment {
            get {
                return _SupportEquipment; 
            }
        }
        public bool SupportsEvacuees {
            get {
                return _SupportEvacuees; 
            }
        }
        /// <summary>
        /// True only when people support is on and the hard-coded project is available; this
        /// triggers a folder scan through AvailableProjects.
        /// </summary>
        public bool SupportsPeople {
            get {
                if (_SupportPeople && AvailableProjects().Contains("TraxPersonnel")) return _SupportPeople;
                return false;
            }
        }
        
        /// <summary>
        /// Selects the project and badge, then prints every record as numcopies separate
        /// single-copy jobs: open, add text fields, add byte fields, close. The first failing step
        /// cancels the job and ends all printing with that code. It returns the unknown-record-type
        /// code when data is null, and ok for an empty list once the selections succeed.
        /// </summary>
        public short QuickPrint(string projectName, string badgeDesignName, bool bOutputAsDesignerData, string sSpoolDescription, int startingrecordnumber, int numcopies, bool bForceDeleteRecordImages, string printerName, List<CPrintData> data, string temporaryFileFolder) {
            short errorCode = constReturnUnknownRecordType;
            if (data != null) {
                errorCode = shortSelectProject(projectName);
                if (errorCode == constReturnOk) {
                    errorCode = shortSelectBadge(badgeDesignName);
                    if (errorCode == constReturnOk) {
                        foreach (CPrintData record in data) {
                            int Copies = numcopies;
                            // The do-while runs at least once, so a copy count of zero or less
                            // still prints one copy.
                            do {
                                // Convert.ToInt16 throws for a starting record number outside the
                                // short range, and no handler here catches that.
                                errorCode = shortOpenOutput(false, "", Convert.ToInt16(startingrecordnumber), (short)1, bForceDeleteRecordImages, printerName);
                                if (errorCode != constReturnOk) {
                                    break;
                                }

                                if (record.TextData != null) {
                                    foreach (string field in record.TextData.Keys) {
                                        try {
                                            if (!string.IsNullOrEmpty(record.TextData[field].Data)) {
                                                // Image files are copied to temp while more than one
                                                // copy remains; with numcopies 3 the first two
                                                // passes send copies and the last sends the original
                                                // path.
                                                errorCode = shortAddData(field, record.TextData[field].DataType, record.TextData[field].DataFormat, record.TextData[field].Data, (Copies > 1));
                                                if (errorCode != constReturnOk) {
                                                    break;
                                                }
                                            }
                                        }
                                        catch {
                                        }
                                    }
                                }

                                if (record.ByteData != null) {
                                    foreach (string field in record.ByteData.Keys) {
                                        try {
                                            if (record.ByteData[field].Data != null && record.ByteData[field].Data.Length > 0) {
                                                errorCode = shortAddData(field, record.ByteData[field].DataType, record.ByteData[field].DataFormat, record.ByteData[field].Data);
                                                if (errorCode != constReturnOk) {
                                                    break;
                                                }
                                            }
                                        }
                                        catch {
                                        }
                                    }
                                }

                                // A failed add cancels the job instead of closing it, and a failed
                                // close is followed by a cancel as well.
                                if (errorCode != constReturnOk) CancelOutput();
                                else {
                                    errorCode = shortCloseOutput(_Platform);
                                    if (errorCode != constReturnOk) CancelOutput();
                                }

                                if (errorCode != constReturnOk) {
                                    break;
                                }

                                Copies--;
                            }
                            while (Copies > 0);

                            // Stops the record loop as well, so records after a failure are not
                            // printed.
                            if (errorCode != constReturnOk) {
                                break;
                            }
                        }
                    }
                }
            }
            return errorCode;
        }
    }
}
