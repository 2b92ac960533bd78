/*
 * Drives smart-card encoding through the badge-printing interfaces. A caller picks a project, then
 * a badge type, opens a one-record spool, adds named text and byte fields, and closes the spool;
 * closing shows a reader dialog with the collected values. Projects, badges and fields are fixed
 * tables keyed by string, and each step checks against them, so a badge can only be selected after
 * a project that offers it. ProcessData either repeats that sequence per record or, in automated
 * mode, sizes, optionally verifies and writes the card directly, while ProcessDataAsync hands each
 * prepared record to UpdateUx subscribers and reports through UpdateResult. State shared across
 * calls is the open/closed job marker, the current record's data and the previous card UID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.Common.Mapping;
using Elledor.Smartcard;

namespace Elledor.Common.BadgePrinting
{
    internal class CSmartCardEncoding : IBadgePrinting, IPrintControl, IManagedPrint, ICardIdentity, ISupportedContent
    {
        /// <summary>
        /// Return codes of the short-valued methods; the bool wrappers treat NoError as success and
        /// any other code as failure, and ReturnCodeDescription turns a code into text.
        /// </summary>
        private const short NoError = 0;
        private const short GeneralError = -10000;
        private const short NoOpenSpool = -10107;
        private const short InvalidProjectName = -20104;
        private const short InvalidBadgeName = -20105;
        private const short ConnectStringBad = -20108;
        private const short BadOutputData = -20109;
        private const short CardSwapRequired = -20110;
        private const short CardMismatch = -20111;

        /// <summary>
        /// Platform string given at construction; CloseOutput passes it to shortCloseOutput, and
        /// only the exact value "WPF" changes behaviour, by routing Company encoding to the WPF
        /// dialog.
        /// </summary>
        private string _Platform;
        /// <summary>
        /// Spool marker: Int32.MinValue means no spool is open, and shortOpenOutput sets it to 1;
        /// SpoolerOpened, the add methods and shortCloseOutput all test it.
        /// </summary>
        private int _jobID;
        /// <summary>
        /// Settings from the last shortOpenOutput call, kept so NextRecord can reopen the spool
        /// with the same values after closing it; _sDestinationPrinter also becomes the reader name
        /// handed to the dialogs.
        /// </summary>
        private bool _bOutputAsDesignerData;
        private string _sSpoolDescription;
        private short _iStartingRecordNumber;
        private short _iNumCopies;
        private bool _bForceDeleteRecordImages;
        private string _sDestinationPrinter;

        /// <summary>
        /// Current project and badge names; they stay empty until a successful select, and
        /// Badges(), CardIdentity and the encode paths switch on them as plain strings.
        /// </summary>
        private string _SelectedProject = string.Empty;
        private string _SelectedBadge = string.Empty;
        /// <summary>
        /// Fields of the record being built: the add methods fill it while the spool is open, the
        /// dialogs and UpdateUx handlers receive it, and CancelOutput and shortCloseOutput clear
        /// it. The same instance is reused for every record.
        /// </summary>
        private CPrintData outputData = new CPrintData();

        /// <summary>
        /// Feature flags, all on by default; each one adds or removes one project in Projects(), so
        /// turning one off also makes shortSelectProject reject that project.
        /// </summary>
        private bool _SupportAssignments = true;
        private bool _SupportTeams = true;
        private bool _SupportEquipment = true;
        private bool _SupportEvacuees = true;
        private bool _SupportPeople = true;

        /// <summary>
        /// Starts with the spool closed and defaults of one copy from record one; _Platform stays
        /// null here, so only the platform constructor can enable the WPF path.
        /// </summary>
        public CSmartCardEncoding()
        {
            _jobID = Int32.MinValue;
            _bOutputAsDesignerData = false;
            _sSpoolDescription = string.Empty;
            _iStartingRecordNumber = 1;
            _iNumCopies = 1;
            _bForceDeleteRecordImages = false;
            _sDestinationPrinter = string.Empty;
        }

        public CSmartCardEncoding(string platform) : this()
        {
            _Platform = platform;
        }

        /// <summary>
        /// Builds a two-line label for a record from its text fields in the selected badge's
        /// layout; a missing key contributes an empty string instead of failing, and a null
        /// TextData or an unlisted badge yields an empty string. Example for Personnel with
        /// Organization.Name "Org1", IdentityCode "123", FirstName "Ann", no MiddleName and
        /// LastName "Lee": "Org1, 123\r\nAnn  Lee", with a double space where the middle name would
        /// be.
        /// </summary>
        public string CardIdentity(CPrintData data)
        {
            string cardIdentity = string.Empty;

            if (data.TextData != null)
            {
                switch (SelectedBadge())
                {
                    case "Personnel":
                        cardIdentity = (data.TextData.ContainsKey("Organization.Name") ? data.TextData["Organization.Name"].Data : string.Empty) + ", " + (data.TextData.ContainsKey("IdentityCode") ? data.TextData["IdentityCode"].Data : string.Empty) + "\r\n" + (data.TextData.ContainsKey("FirstName") ? data.TextData["FirstName"].Data : string.Empty) + " " + (data.TextData.ContainsKey("MiddleName") ? data.TextData["MiddleName"].Data : string.Empty) + " " + (data.TextData.ContainsKey("LastName") ? data.TextData["LastName"].Data : string.Empty);
                        break;
                    case "Medical":
                        cardIdentity = (data.TextData.ContainsKey("Organization.Name") ? data.TextData["Organization.Name"].Data : string.Empty) + ", " + (data.TextData.ContainsKey("IdentityCode") ? data.TextData["IdentityCode"].Data : string.Empty) + "\r\n" + (data.TextData.ContainsKey("FirstName") ? data.TextData["FirstName"].Data : string.Empty) + " " + (data.TextData.ContainsKey("MiddleName") ? data.TextData["MiddleName"].Data : string.Empty) + " " + (data.TextData.ContainsKey("LastName") ? data.TextData["LastName"].Data : string.Empty);
                        break;
                    case "Personnel and Medical":
                        cardIdentity = (data.TextData.ContainsKey("Organization.Name") ? data.TextData["Organization.Name"].Data : string.Empty) + ", " + (data.TextData.ContainsKey("IdentityCode") ? data.TextData["IdentityCode"].Data : string.Empty) + "\r\n" + (data.TextData.ContainsKey("FirstName") ? data.TextData["FirstName"].Data : string.Empty) + " " + (data.TextData.ContainsKey("MiddleName") ? data.TextData["MiddleName"].Data : string.Empty) + " " + (data.TextData.ContainsKey("LastName") ? data.TextData["LastName"].Data : string.Empty);
                        break;
                    // Equipment uses only the first-name slot on its second line, so no trailing
                    // spaces are added.
                    case "Equipment":
                        cardIdentity = (data.TextData.ContainsKey("Organization.Name") ? data.TextData["Organization.Name"].Data : string.Empty) + ", " + (data.TextData.ContainsKey("IdentityCode") ? data.TextData["IdentityCode"].Data : string.Empty) + "\r\n" + (data.TextData.ContainsKey("FirstName") ? data.TextData["FirstName"].Data : string.Empty);
                        break;
                    case "Evacuees":
                        cardIdentity = (data.TextData.ContainsKey("Organization.Name") ? data.TextData["Organization.Name"].Data : string.Empty) + ", " + (data.TextData.ContainsKey("IdentityCode") ? data.TextData["IdentityCode"].Data : string.Empty) + "\r\n" + (data.TextData.ContainsKey("FirstName") ? data.TextData["FirstName"].Data : string.Empty) + " " + (data.TextData.ContainsKey("MiddleName") ? data.TextData["MiddleName"].Data : string.Empty) + " " + (data.TextData.ContainsKey("LastName") ? data.TextData["LastName"].Data : string.Empty);
                        break;
                    // Assignment and Company drop the organization and put IdentityCode above
                    // Description.
                    case "Assignment":
                        cardIdentity = (data.TextData.ContainsKey("IdentityCode") ? data.TextData["IdentityCode"].Data : string.Empty) + "\r\n" + (data.TextData.ContainsKey("Description") ? data.TextData["Description"].Data : string.Empty);
                        break;
                    case "Company":
                        cardIdentity = (data.TextData.ContainsKey("IdentityCode") ? data.TextData["IdentityCode"].Data : string.Empty) + "\r\n" + (data.TextData.ContainsKey("Description") ? data.TextData["Description"].Data : string.Empty);
                        break;
                }
            }

            return cardIdentity;
        }

        /// <summary>
        /// When true, automated ProcessData reads the card's current barcode and compares it with
        /// the new one before writing; the check also needs a comparer to be set.
        /// </summary>
        bool _CardIdentityValidate = false;
        public bool CardIdentityValidate { get { return _CardIdentityValidate; } set { _CardIdentityValidate = value; } }

        /// <summary>
        /// Comparer for the read-back barcode check; besides the equality result, its Identity_of_x
        /// and Identity_of_y values are copied into CardIdentityCurrent and CardIdentityNew after a
        /// compare.
        /// </summary>
        private IIdentityEqualityComparer<byte[]> _IdentityEqualityComparer = null;
        public IIdentityEqualityComparer<byte[]> CardIdentityPersonnelBarcodeComparer { get { return _IdentityEqualityComparer; } set { _IdentityEqualityComparer = value; } }

        /// <summary>
        /// Identities from the last comparison; opening a spool, closing it and each ProcessData or
        /// ProcessDataAsync call reset both to null, so they describe only the latest automated
        /// attempt.
        /// </summary>
        string _CardIdentityCurrent = null;
        public string CardIdentityCurrent { get { return _CardIdentityCurrent; } }

        string _CardIdentityNew = null;
        public string CardIdentityNew { get { return _CardIdentityNew; } }

        //-------------- BEGIN IBadgePrinting Interface Implementation Methods

        #region IBadgePrinting Members

        /// <summary>
        /// Indicates if your printing interface support the new update method ProcessData
        /// </summary>
        public bool SupportedOutput { get { return true; } }

        public void Refresh()
        {
            //for interface only, not used here
        }

        /// <summary>
        /// Lists the projects whose feature flag is on, in a fixed order; with every flag off the
        /// list is empty and no project can be selected.
        /// </summary>
        public List<string> Projects()
        {
            List<string> projects = new List<string>();

            if (SupportsPeople)
                projects.Add("Person Encoding");

            if (SupportEquipment)
                projects.Add("Equipment Encoding");

            if (SupportsAssignments)
                projects.Add("Assignment Encoding");

            if (SupportsTeams)
                projects.Add("Company Encoding");

            if (SupportEvacuees)
                projects.Add("Evacuee Encoding");

            return projects;
        }

        private List<string> _Printers = new List<string>();
        /// <summary>
        /// Returns the reader names reported by the smart-card manager as the printer list, in a
        /// new list object on each call; a null reader array gives an empty list.
        /// </summary>
        public List<string> Printers()
        {
            List<string> printerNames = new List<string>();

            if (_Printers.Count <= 0)
            {
                SmartcardManager smartcard = new SmartcardManager();
                string[] readerName = smartcard.GetReaders();

                if (readerName != null)
                {
                    foreach (string printerName in readerName)
                        printerNames.Add(printerName);
                }
            }

            return printerNames;
        }

        Dictionary<string, string> FullBadgeFileNames = new Dictionary<string, string>();

        /// <summary>
        /// Bool wrapper around shortSelectProject: true only for a name that Projects() lists at
        /// the time of the call.
        /// </summary>
        public bool SelectProject(string sProject)
        {
            bool success = false;

            if (shortSelectProject(sProject) == NoError)
                success = true;

            return success;
        }

        /// <summary>
        /// Badge names offered by the selected project; with no project or an unknown one the list
        /// is empty, which makes every shortSelectBadge call fail. "Medical" is not offered here,
        /// although CardIdentity, CheckMaxSize and the automated write have cases for it.
        /// </summary>
        public List<string> Badges()
        {
            List<string> badges = new List<string>();

           switch (SelectedProject())
            {
                case "Person Encoding":
                    badges.Add("Personnel");
                    badges.Add("Personnel and Medical");
                    break;
                case "Equipment Encoding":
                    badges.Add("Equipment");
                    break;
                case "Evacuee Encoding":
                    badges.Add("Evacuees");
                    break;
                case "Assignment Encoding":
                    badges.Add("Assignment");
                    break;
                case "Company Encoding":
                    badges.Add("Company");
                    break;
            }

            return badges;
        }

        /// <summary>
        /// Bool wrapper around shortSelectBadge; the project must be selected first because the
        /// badge is checked against Badges().
        /// </summary>
        public bool SelectBadge(string sBadge)
        {
            bool success = false;

            if (shortSelectBadge(sBadge) == NoError)
                success = true;

            return success;
        }

        /// <summary>
        /// Opens a spool with the defaults of the parameterless shortOpenOutput, including an empty
        /// reader name.
        /// </summary>
        public bool OpenOutput()
        {
            bool success = false;

            if (shortOpenOutput() == NoError)
                success = true;

            return success;
        }

        /// <summary>
        /// Moves to a fresh record: when a spool is open it closes it, which shows the encoding
        /// dialog for the current data and clears it, and then reopens with the settings of the
        /// last open. Returns false without doing anything when no spool is open.
        /// </summary>
        public bool NextRecord()
        {
            bool success = false;

            if (SpoolerOpened())
            {
                CloseOutput();
                // The stored settings include the reader name, so the reopened spool targets the
                // same reader.
                success = OpenOutput(_bOutputAsDesignerData, _sSpoolDescription, _iStartingRecordNumber, _iNumCopies, _bForceDeleteRecordImages, _sDestinationPrinter);
            }

            return success;
        }

        /// <summary>
        /// Bool wrapper; shortOpenOutput returns NoError on every path, so this returns true
        /// whenever no exception escapes.
        /// </summary>
        public bool OpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
        {
            bool success = false;

            if (shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter) == NoError)
                success = true;

            return success;
        }

        /// <summary>
        /// Discards the current record without showing any dialog: marks the spool closed if it was
        /// open.
        /// </summary>
        public void CancelOutput()
        {
            if (SpoolerOpened())
                _jobID = Int32.MinValue;

            // Cleared even when no spool is open.
            outputData.Clear();
        }

        /// <summary>
        /// Closes using the platform given at construction, so an instance built with "WPF" shows
        /// the WPF Company dialog here.
        /// </summary>
        public bool CloseOutput()
        {
            bool success = false;

            if (shortCloseOutput(_Platform) == NoError)
                success = true;

            return success;
        }

        public bool SpoolerOpened()
        {
            return (_jobID != Int32.MinValue);
        }

        public string SelectedProject()
        {
            return _SelectedProject;
        }

        public string SelectedBadge()
        {
            return _SelectedBadge;
        }

        /// <summary>
        /// Each spool holds a single record, so the count is fixed at one.
        /// </summary>
        public int NumberOfRecords()
        {
            return 1;
        }

        private CMappedFields _MappedFields = null;
        public CMappedFields MappedFields { get { return _MappedFields; } }

        /// <summary>
        /// Table of the mapped fields, or null when no mapping is set.
        /// </summary>
        public DataTable Table
        {
            get
            {
                DataTable table = null;
                if (_MappedFields != null)
                    table = _MappedFields.Table;
                return table;
            }
        }

        #region *** HELPER METHODS ***

        /// <summary>
        /// Registry helpers scoped to HKEY_LOCAL_MACHINE.
        /// </summary>
        private string RegMachineStringGet(string sSection, string sKey)
        {
            return RegValueStringGet(Microsoft.Win32.Registry.LocalMachine, sSection, sKey);
        }

        private bool RegMachineStringSet(string sSection, string sKey, string value)
        {
            return RegValueStringSet(Microsoft.Win32.Registry.LocalMachine, sSection, sKey, value);
        }

        /// <summary>
        /// Reads a string value from hKey\sSection; a null key, an empty section or value name, a
        /// missing subkey and any exception all give an empty string. A value of a non-string kind
        /// fails the cast, which is caught and also yields an empty string.
        /// </summary>
        private string RegValueStringGet(Microsoft.Win32.RegistryKey hKey, string sSection, string sKey)
        {
            string value = string.Empty;

            try
            {
                if (hKey != null)
                {
                    if (!string.IsNullOrEmpty(sSection))
                    {
                        if (!string.IsNullOrEmpty(sKey))
                        {
                            // Opened read-only and closed right after the read.
                            Microsoft.Win32.RegistryKey hSubKey = hKey.OpenSubKey(sSection);

                            if (hSubKey != null)
                            {
                                // A missing value yields the empty default rather than null.
                                value = (string)hSubKey.GetValue(sKey, string.Empty);
                                hSubKey.Close();
                            }
                        }
                    }
                }
            }
            catch
            { 
            }
            finally
            {
            }

            return value;
        }

        /// <summary>
        /// Writes a string value under an existing subkey opened for writing; returns true only
        /// when the write completed, and false for null or empty inputs, a missing subkey, or any
        /// exception such as lacking write access. The subkey is not created when absent.
        /// </summary>
        private bool RegValueStringSet(Microsoft.Win32.RegistryKey hKey, string sSection, string sKey, string value)
        {
            bool success = false;

            try
            {
                if (hKey != null)
                {
                    if (!string.IsNullOrEmpty(sSection))
                    {
                        if (!string.IsNullOrEmpty(sKey))
                        {
                            Microsoft.Win32.RegistryKey hSubKey = hKey.OpenSubKey(sSection, true);
                            if (hSubKey != null)
                            {
                                // Stored as a registry string kind, whatever kind the value had
                                // before.
                                hSubKey.SetValue(sKey, value, Microsoft.Win32.RegistryValueKind.String);
                                hSubKey.Close();
                                success = true;
                            }
                        }
                    }
                }
            }
            catch
            { 
            }
            finally
            {
            }

            return success;
        }

        /// <summary>
        /// Picks a one-line description by priority: a non-empty Description, else "LastName
        /// FirstName" when both are non-empty, else IdentityCode, else an empty string. Example: no
        /// Description, FirstName "Ann", LastName "Lee" gives "Lee Ann"; with only LastName set it
        /// falls through to IdentityCode.
        /// </summary>
        public string RecordDescription(CPrintData data)
        {
            string description = string.Empty;

            if (data.TextData != null)
            {
                if (data.TextData.ContainsKey("Description") && !string.IsNullOrEmpty(data.TextData["Description"].Data))
                {
                    description = data.TextData["Description"].Data;
                }
                else if (data.TextData.ContainsKey("FirstName") && !string.IsNullOrEmpty(data.TextData["FirstName"].Data) && data.TextData.ContainsKey("LastName") && !string.IsNullOrEmpty(data.TextData["LastName"].Data))
                {
                    description = data.TextData["LastName"].Data + " " + data.TextData["FirstName"].Data;
                }
                else if (data.TextData.ContainsKey("IdentityCode") && !string.IsNullOrEmpty(data.TextData["IdentityCode"].Data))
                {
                    description = data.TextData["IdentityCode"].Data;
                }
                else
                {
                }
            }
            
            return description;
        }

        /// <summary>
        /// Returns the field list a badge accepts; text fields use the single-argument
        /// FieldDefinition, while Barcode and MedicalBarcode are image fields with a size argument.
        /// </summary>
        public List<FieldDefinition> FieldsOnBadge(string sBadge)
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();

            switch (sBadge)
            {
                case "Assignment":
                    fields.Add(new FieldDefinition("IdentityCode"));
                    fields.Add(new FieldDefinition("Organization.Name"));
                    fields.Add(new FieldDefinition("Description"));
                    fields.Add(new FieldDefinition("Barcode", ContentValidationType.Image, 1024));
                    break;
                case "Company":
                    fields.Add(new FieldDefinition("IdentityCode"));
                    fields.Add(new FieldDefinition("Organization.Name"));
                    fields.Add(new FieldDefinition("Description"));
                    // Company's Barcode passes int.MinValue as the size argument where the other
                    // badges pass 1024.
                    fields.Add(new FieldDefinition("Barcode", ContentValidationType.Image, int.MinValue));
                    break;
                case "Equipment":
                    fields.Add(new FieldDefinition("IdentityCode"));
                    fields.Add(new FieldDefinition("Organization.Name"));
                    fields.Add(new FieldDefinition("Description"));
                    fields.Add(new FieldDefinition("Barcode", ContentValidationType.Image, 1024));
                    break;
                case "Evacuees":
                    fields.Add(new FieldDefinition("IdentityCode"));
                    fields.Add(new FieldDefinition("FirstName"));
                    fields.Add(new FieldDefinition("LastName"));
                    fields.Add(new FieldDefinition("MiddleName"));
                    fields.Add(new FieldDefinition("Organization.Name"));
                    fields.Add(new FieldDefinition("Barcode", ContentValidationType.Image, 1024));
                    break;
//BEGIN ISSUE 5342
                case "Personnel":
                    fields.Add(new FieldDefinition("IdentityCode"));
                    fields.Add(new FieldDefinition("FirstName"));
                    fields.Add(new FieldDefinition("LastName"));
                    fields.Add(new FieldDefinition("MiddleName"));
                    fields.Add(new FieldDefinition("Organization.Name"));
                    fields.Add(new FieldDefinition("Barcode", ContentValidationType.Image, 1024));
                    fields.Add(new FieldDefinition("MedicalBarcode", ContentValidationType.Image, 1024));
                    break;
                case "Personnel and Medical":
                    fields.Add(new FieldDefinition("IdentityCode"));
                    fields.Add(new FieldDefinition("FirstName"));
                    fields.Add(new FieldDefinition("LastName"));
                    fields.Add(new FieldDefinition("MiddleName"));
                    fields.Add(new FieldDefinition("Organization.Name"));
                    fields.Add(new FieldDefinition("Barcode", ContentValidationType.Image, 1024));
                    fields.Add(new FieldDefinition("MedicalBarcode", ContentValidationType.Image, 1024));
                    break;
                default:
                    // Unknown badges, including an empty name before any selection, get the same
                    // list as the personnel badges.
                    fields.Add(new FieldDefinition("IdentityCode"));
                    fields.Add(new FieldDefinition("FirstName"));
                    fields.Add(new FieldDefinition("LastName"));
                    fields.Add(new FieldDefinition("MiddleName"));
                    fields.Add(new FieldDefinition("Organization.Name"));
                    fields.Add(new FieldDefinition("Barcode", ContentValidationType.Image, 1024));
                    fields.Add(new FieldDefinition("MedicalBarcode", ContentValidationType.Image, 1024));
                    break;
//END ISSUE 5342
            }

            return fields;
        }

        #endregion
       
        #region *** BADGE PRINTING INTERFACE METHODS ***

        /// <summary>
        /// Accepts the project only if Projects() lists it at this moment, so the result depends on
        /// the feature flags; a rejected name leaves the previous selection unchanged and returns
        /// InvalidProjectName.
        /// </summary>
        public short shortSelectProject(string sProject)
        {
            short errorCode = GeneralError;

            List<string> projectNames = Projects();

            if (projectNames.Contains(sProject))
            {
                _SelectedProject = sProject;
                errorCode = NoError;
            }
            else
                errorCode = InvalidProjectName;

            return errorCode;
        }

        /// <summary>
        /// Same check against Badges() for the selected project; a rejection keeps the old badge
        /// and returns InvalidBadgeName. ProcessData re-runs this with the current badge, so a
        /// badge that no longer fits the project stops the run.
        /// </summary>
        public short shortSelectBadge(string sBadge)
        {
            short errorCode = GeneralError;

            List<string> badgeNames = Badges();

            if (badgeNames.Contains(sBadge))
            {
                _SelectedBadge = sBadge;
                errorCode = NoError;
            }
            else
                errorCode = InvalidBadgeName;

            return errorCode;
        }

        /// <summary>
        /// Starts a new one-record spool: the job is marked open, identity results are reset and
        /// the settings are stored for NextRecord. Returns NoError on every path.
        /// </summary>
        public short shortOpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
        {
            short errorCode = GeneralError;

            // Cancelling here means a second open without a close discards the first record's
            // fields instead of merging them.
            if (SpoolerOpened())
                CancelOutput();

            _jobID = 1;

            _CardIdentityCurrent = null;
            _CardIdentityNew = null;

            _bOutputAsDesignerData = bOutputAsDesignerData;
            _sSpoolDescription = sSpoolDescription;
            _iStartingRecordNumber = iStartingRecordNumber;
            _iNumCopies = iNumCopies;
            _bForceDeleteRecordImages = bForceDeleteRecordImages;
            _sDestinationPrinter = sDestinationPrinter;
            errorCode = NoError;

            return errorCode;
        }

        public short shortOpenOutput()
        {
            // Defaults: not designer data, spool description "SmartCard Encoding", record one, one
            // copy, no forced image deletion and no reader name, so a dialog opened on close gets
            // an empty reader name.
            return shortOpenOutput(false, "SmartCard Encoding", 1, 1, false, string.Empty);
        }

        public short shortAddData(string sFieldName, string sValue)
        {
            return shortAddData(sFieldName, sValue, false);
        }

        /// <summary>
        /// Adds one text field to the open record; without an open spool nothing is stored and
        /// NoOpenSpool is returned. Field names must be unique per record, since Dictionary.Add
        /// throws ArgumentException for a repeated name.
        /// </summary>
        public short shortAddData(string sFieldName, string sValue, bool CopyOfImageFiles)
        {
            short errorCode = GeneralError;

            if (SpoolerOpened())
            {
                if (outputData.TextData == null)
                {
                    outputData.TextData = new Dictionary<string, CTextData>();
                }

                outputData.TextData.Add(sFieldName, new CTextData(sValue));

                errorCode = NoError;
            }
            else
                errorCode = NoOpenSpool;

            return errorCode;
        }

        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data)
       {
            return shortAddData(sFieldName, dataType, dataFormat, data, false);
        }

        /// <summary>
        /// Same as the value-only overload but also stores the field's data type and format with
        /// the value.
        /// </summary>
        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data, bool CopyOfImageFiles)
        {
            short errorCode = GeneralError;

            if (SpoolerOpened())
            {
                if (outputData.TextData == null)
                {
                    outputData.TextData = new Dictionary<string, CTextData>();
                }

                outputData.TextData.Add(sFieldName, new CTextData(dataType, dataFormat, data));

                errorCode = NoError;
            }
            else
                errorCode = NoOpenSpool;

            return errorCode;
        }

        /// <summary>
        /// Stores binary data such as barcode payloads in ByteData, separate from TextData, so a
        /// text field and a byte field may share a name; a repeated name within ByteData throws as
        /// Dictionary.Add does.
        /// </summary>
        public short shortAddData(string sFieldName, string dataType, string dataFormat, byte[] data)
        {
            short errorCode = GeneralError;

            if (SpoolerOpened())
            {
                if (outputData.ByteData == null)
                {
                    outputData.ByteData = new Dictionary<string, CByteData>();
                }

                outputData.ByteData.Add(sFieldName, new CByteData(dataType, dataFormat, data));

                errorCode = NoError;
            }
            else
                errorCode = NoOpenSpool;

            return errorCode;
        }

        /// <summary>
        /// Closes without a platform, so Company encoding uses the Windows Forms dialog on this
        /// path.
        /// </summary>
        public short shortCloseOutput()
        {
            return shortCloseOutput(string.Empty);
        }

        /// <summary>
        /// Finishes the open record: resets identity results, shows the project's encoding dialog
        /// with the reader name, selected badge, comparer, previous UID and collected values, then
        /// clears the data and closes the spool whatever the dialog did. Cancel and other results
        /// both give NoError; only a non-cancel result copies the dialog's PrevUID back for the
        /// next card. An unlisted project shows nothing and returns GeneralError; with no open
        /// spool it returns NoOpenSpool.
        /// </summary>
        public short shortCloseOutput(string platform)
        {
            short errorCode = GeneralError;

            if (SpoolerOpened())
            {
                _CardIdentityCurrent = null;
                _CardIdentityNew = null;

                // The same dialog type serves every project; only the badge passed as the reader
                // encoding differs between them.
                switch (_SelectedProject)
                {
                    case "Evacuee Encoding":
                    {
                        SmartCardPerson smartcardpersonX = new SmartCardPerson();

                        smartcardpersonX.PrevUID = PreviousUID;
                        smartcardpersonX.SmartCardReaderName = _sDestinationPrinter;
                        smartcardpersonX.SmartCardReaderEncoding = _SelectedBadge;
                        smartcardpersonX.CardIdentityPersonnelBarcodeComparer = CardIdentityPersonnelBarcodeComparer;
                        smartcardpersonX.Values = outputData;

                        // ShowDialog blocks until the dialog is closed, so the data is cleared
                        // below only after the user is done with this card.
                        if (smartcardpersonX.ShowDialog() == DialogResult.Cancel)
                            errorCode = NoError;
                        else
                        {
                            errorCode = NoError;
                            PreviousUID = smartcardpersonX.PrevUID;
                        }

                    }
                    break;
                    case "Person Encoding":
                        {
                            SmartCardPerson smartcardpersonX = new SmartCardPerson();

                            smartcardpersonX.PrevUID = PreviousUID;
                            smartcardpersonX.SmartCardReaderName = _sDestinationPrinter;
                            smartcardpersonX.SmartCardReaderEncoding = _SelectedBadge;
                            smartcardpersonX.CardIdentityPersonnelBarcodeComparer = CardIdentityPersonnelBarcodeComparer;
                            smartcardpersonX.Values = outputData;

                            if (smartcardpersonX.ShowDialog() == DialogResult.Cancel)
                                errorCode = NoError;
                            else
                            {
                                errorCode = NoError;
                                PreviousUID = smartcardpersonX.PrevUID;
                            }
                            
                        }
                        break;
                    case "Equipment Encoding":
                        {
                            SmartCardPerson smartcardpersonX = new SmartCardPerson();

                            smartcardpersonX.PrevUID = PreviousUID;
                            smartcardpersonX.SmartCardReaderName = _sDestinationPrinter;
                            smartcardpersonX.SmartCardReaderEncoding = _SelectedBadge;
                            smartcardpersonX.CardIdentityPersonnelBarcodeComparer = CardIdentityPersonnelBarcodeComparer;
                            smartcardpersonX.Values = outputData;

                            if (smartcardpersonX.ShowDialog() == DialogResult.Cancel)
                                errorCode = NoError;
                            else
                            {
                                errorCode = NoError;
                                PreviousUID = smartcardpersonX.PrevUID;
                            }
                            
                        }
                        break;
                    case "Assignment Encoding":
                        {
                            SmartCardPerson smartcardpersonX = new SmartCardPerson();

                            smartcardpersonX.PrevUID = PreviousUID;
                            smartcardpersonX.SmartCardReaderName = _sDestinationPrinter;
                            smartcardpersonX.SmartCardReaderEncoding = _SelectedBadge;
                            smartcardpersonX.CardIdentityPersonnelBarcodeComparer = CardIdentityPersonnelBarcodeComparer;
                            smartcardpersonX.Values = outputData;

                            if (smartcardpersonX.ShowDialog() == DialogResult.Cancel)
                                errorCode = NoError;
                            else
                            {
                                errorCode = NoError;
                                PreviousUID = smartcardpersonX.PrevUID;
                            }
                           
                        }
                        break;
                    case "Company Encoding":
                        {
                            // Compared with "WPF" exactly and case-sensitively.
                            if (platform == "WPF")
                            {
                                // The WPF dialog sits in its own method, so that Mono (which has no WPF) can
                                // compile this method for the Windows Forms projects.
                                errorCode = ShowCompanyEncodingWpf();
                            }
                            else
                            {
                                SmartCardPerson smartcardpersonX = new SmartCardPerson();

                                smartcardpersonX.PrevUID = PreviousUID;
                                smartcardpersonX.SmartCardReaderName = _sDestinationPrinter;
                                smartcardpersonX.SmartCardReaderEncoding = _SelectedBadge;
                                smartcardpersonX.CardIdentityPersonnelBarcodeComparer = CardIdentityPersonnelBarcodeComparer;
                                smartcardpersonX.Values = outputData;

                                // On this Company path a Win32Exception from the dialog is
                                // swallowed and leaves GeneralError, while the spool is still
                                // cleared and closed below.
                                try
                                {
                                    if (smartcardpersonX.ShowDialog() == DialogResult.Cancel)
                                        errorCode = NoError;
                                    else
                                    {
                                        errorCode = NoError;
                                        PreviousUID = smartcardpersonX.PrevUID;
                                    }
                                }
                                catch (System.ComponentModel.Win32Exception)
                                {
                                }
                            }
                        }
                        break;
                }

                // Runs for every project, so the next record starts empty and must reopen the
                // spool first.
                outputData.Clear();

                _jobID = Int32.MinValue;
            }
            else
                errorCode = NoOpenSpool;

            return errorCode;
        }

        /// <summary>
        /// NoInlining keeps the JIT from pulling this body, and with it the WPF types, into
        /// shortCloseOutput, so those types are resolved only when this method itself is compiled.
        /// It shows the Company encoding control inside a ModalContent and returns NoError, copying
        /// the control's PrevUID after Show returns; unlike the Forms path, no previous UID is
        /// passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private short ShowCompanyEncodingWpf()
        {
            short errorCode;
            SmartCardPersonWPF smartcardpersonX = new SmartCardPersonWPF();

            smartcardpersonX.SmartCardReaderName = _sDestinationPrinter;
            smartcardpersonX.SmartCardReaderEncoding = _SelectedBadge;
            smartcardpersonX.CardIdentityPersonnelBarcodeComparer = CardIdentityPersonnelBarcodeComparer;
            smartcardpersonX.Values = outputData;

            Elledor.Wpf.Controls.ModalContent dlg = new Elledor.Wpf.Controls.ModalContent();
            dlg.Content = smartcardpersonX;
            // The owner is the first window of the running WPF application, so this needs an
            // application with at least one open window.
            dlg.Show(System.Windows.Application.Current.Windows[0]);

            errorCode = NoError;
            PreviousUID = smartcardpersonX.PrevUID;
            return errorCode;
        }

        public string ReturnCodeDescription(short error)
        {
            return CErrorCodes.ReturnCodeDescription(error);
        }

        //BEGIN ISSUE 4716
        private ISmartcardEnccode encodeForm;
        /// <summary>
        /// Fallback store for the previous card UID when no encoding form holds it; see
        /// PreviousUID.
        /// </summary>
        private byte[] _prevUID = null;
        /// <summary>
        /// Non-automated overload: every record goes through the spool-and-dialog path.
        /// </summary>
        public short ProcessData(Form parentForm, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> data, out string errormsg)
        {
            return ProcessData(parentForm, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, data, out errormsg, false);
        }

        /// <summary>
        /// Encodes a list of records. When parentForm implements ISmartcardEnccode it is kept and
        /// from then on holds the previous card UID, also for later calls. With automated false
        /// each record is selected, spooled, filled and closed, which shows the dialog, and the
        /// loop stops at the first non-NoError code; null or empty data gives BadOutputData. With
        /// automated true only data[0] is used, and the card in sDestinationPrinter is sized,
        /// optionally checked and written directly, with no dialog.
        /// </summary>
        public short ProcessData(Form parentForm, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> data, out string errormsg, bool automated)
        {
            if(parentForm is ISmartcardEnccode)
            {
                encodeForm = (ISmartcardEnccode)parentForm;
            }
            short errorCode = GeneralError;

            // errormsg is set only by the automated path, from the reader's result text.
            errormsg = null;

            _CardIdentityCurrent = null;
            _CardIdentityNew = null;

            if (automated)
            {
                // Replaced first by CheckMaxSize and then by the write, so the final code reflects
                // the last card operation.
                SmartcardResult result = SmartcardResult.Error_Default;
                //BEGIN ISSUE 4569 Writing Smartcards without system configured as board 01/20/2012
                if (!string.IsNullOrEmpty(sDestinationPrinter))
                {
                    //END ISSUE 4569 

                    try
                    {
                        SmartcardManager scObj = new SmartcardManager();
                        if (scObj != null)
                        {
                            //Check if the card has been placed in the encoder
                            if (scObj.IsCardPresent(sDestinationPrinter))
                            {
                                IConnection reader = null;

                                try
                                {
                                    // Opened inside the try so the finally below closes the
                                    // manager's connection even if opening or any later step
                                    // throws.
                                    reader = scObj.OpenConnection(sDestinationPrinter);

                                    //PRE-AUTOMATED CODE
                                    //First: check the maximum size of the container to be sure the barcode hasn't exceed the maximum allowable size per card.
                                    byte[] pvtBarcode = null;
                                    byte[] pvtMedicalBarcode = null;
                                    // Only non-empty payloads are passed on; an absent or
                                    // zero-length Barcode or MedicalBarcode reaches CheckMaxSize
                                    // as null, which it rejects for the payloads the badge needs.
                                    if (data[0].ByteData != null)
                                    {
                                        if (data[0].ByteData.ContainsKey("Barcode"))
                                        {
                                            if (data[0].ByteData["Barcode"].Data.Length > 0)
                                            {
                                                pvtBarcode = data[0].ByteData["Barcode"].Data;
                                            }
                                        }
                                        if (data[0].ByteData.ContainsKey("MedicalBarcode"))
                                        {
                                            if (data[0].ByteData["MedicalBarcode"].Data.Length > 0)
                                            {
                                                pvtMedicalBarcode = data[0].ByteData["MedicalBarcode"].Data;
                                            }
                                        }
                                    }

                                    // Any result other than Success or Warning_NothingToDo, such
                                    // as a payload larger than its container, sets
                                    // CardSwapRequired before anything is read or written.
                                    // Example: a 1100-byte Barcode for Equipment against a
                                    // 1024-byte General container returns Error_MemoryTooSmall, so
                                    // errorCode becomes CardSwapRequired.
                                    result = CheckMaxSize(reader, SelectedBadge(), pvtBarcode, pvtMedicalBarcode);

                                    if (result != SmartcardResult.Success && result != SmartcardResult.Warning_NothingToDo)
                                    {
                                        errorCode = CardSwapRequired;
                                    }

                                    //Second: Read the card to be sure this is the card that is supposed to be written
                                    if (errorCode != CardSwapRequired && result != SmartcardResult.Warning_NothingToDo)
                                    {
                                        // The check runs only when enabled and a comparer is set;
                                        // it needs a non-empty new Barcode to compare against.
                                        if (CardIdentityValidate && CardIdentityPersonnelBarcodeComparer != null)
                                        {
                                            if (data[0].ByteData != null && data[0].ByteData.ContainsKey("Barcode") && data[0].ByteData["Barcode"].Data.Length > 0)
                                            {
                                                byte[] barcode = null;
                                                // Reads with the General and Company container flags
                                                // combined, giving one barcode value to compare with
                                                // the new one.
                                                SmartcardResult r = reader.ReadData(CardContainer.General | CardContainer.Company, out barcode);

                                                errormsg = SmartcardManager.ErrorText(r);

                                                // FAILED_NO_DATA (025: Error_FileNotFound, none of the containers on the card) counts as a blank card and passes
                                                // the check. Any other failure throws and ends the
                                                // automated attempt.
                                                if (r != SmartcardResult.Success && r != SmartcardResult.Error_FileNotFound)
                                                {
                                                    // The thrown exception is caught by the outer catch,
                                                    // so the method returns the code held at that point,
                                                    // GeneralError here, with errormsg already
                                                    // describing the read result.
                                                    throw new Exception("SmartCard Read Failed. " + r.ToString());
                                                }
                                                else if (r == SmartcardResult.Success)
                                                {
                                                    // A successful read that returns a null barcode
                                                    // skips the comparison and leaves both identities
                                                    // null.
                                                    if (barcode != null)
                                                    {
                                                        // A mismatch blocks the write, but the two
                                                        // identities are still recorded so a caller can show
                                                        // both.
                                                        if (!CardIdentityPersonnelBarcodeComparer.IdentitiesAreEqual(barcode, data[0].ByteData["Barcode"].Data))
                                                            errorCode = CardMismatch;

                                                        _CardIdentityCurrent = CardIdentityPersonnelBarcodeComparer.Identity_of_x;
                                                        _CardIdentityNew = CardIdentityPersonnelBarcodeComparer.Identity_of_y;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Without a usable new barcode the identity check
                                                // cannot run, so the record is refused rather than
                                                // written unchecked.
                                                errorCode = BadOutputData;
                                            }
                                        }
                                    }

                                    if (errorCode != CardSwapRequired && errorCode != CardMismatch && errorCode != BadOutputData)
                                    {
                                        //Write the data to the card
                                        switch (SelectedBadge())
                                        {
                                            // Medical prefers a non-empty MedicalBarcode text
                                            // field, turned into bytes with ISO-8859-1 so each
                                            // character becomes one byte, and falls back to the
                                            // byte field of that name.
                                            case "Medical":
                                                if (data[0].TextData != null && data[0].TextData.ContainsKey("MedicalBarcode") && !string.IsNullOrEmpty(data[0].TextData["MedicalBarcode"].Data))
                                                {
                                                    byte[] medicalBarcode = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(data[0].TextData["MedicalBarcode"].Data);
                                                    result = reader.WriteData(medicalBarcode, CardContainer.Medical);
                                                    errormsg = SmartcardManager.ErrorText(result);
                                                }
                                                else if (data[0].ByteData != null && data[0].ByteData.ContainsKey("MedicalBarcode") && data[0].ByteData["MedicalBarcode"].Data.Length > 0)
                                                {
                                                    result = reader.WriteData(data[0].ByteData["MedicalBarcode"].Data, CardContainer.Medical);

                                                    errormsg = SmartcardManager.ErrorText(result);
                                                }
                                                else
                                                {
                                                    errorCode = BadOutputData;
                                                }
                                                break;
                                            // Writes General first and Medical only if that
                                            // succeeded; the result of the last write decides the
                                            // outcome, so a failed General write never touches the
                                            // Medical container.
                                            case "Personnel and Medical":
                                                if (data[0].ByteData != null && data[0].ByteData.ContainsKey("Barcode") && data[0].ByteData["Barcode"].Data.Length > 0 && data[0].ByteData.ContainsKey("MedicalBarcode") && data[0].ByteData["MedicalBarcode"].Data.Length > 0)
                                                {
                                                    result = reader.WriteData(data[0].ByteData["Barcode"].Data, CardContainer.General);
                                                    errormsg = SmartcardManager.ErrorText(result);
                                                    if (result == SmartcardResult.Success)
                                                    {
                                                        result = reader.WriteData(data[0].ByteData["MedicalBarcode"].Data, CardContainer.Medical);
                                                        errormsg = SmartcardManager.ErrorText(result);
                                                    }
                                                }
                                                else
                                                {
                                                    errorCode = BadOutputData;
                                                }
                                                break;
                                            case "Evacuees":
                                                if (data[0].ByteData != null && data[0].ByteData.ContainsKey("Barcode") && data[0].ByteData["Barcode"].Data.Length > 0)
                                                {
                                                    result = reader.WriteData(data[0].ByteData["Barcode"].Data, CardContainer.General);
                                                    errormsg = SmartcardManager.ErrorText(result);
                                                }
                                                else
                                                {
                                                    errorCode = BadOutputData;
                                                }
                                                break;
                                            case "Equipment":
                                                if (data[0].ByteData != null && data[0].ByteData.ContainsKey("Barcode") && data[0].ByteData["Barcode"].Data.Length > 0)
                                                {
                                                    result = reader.WriteData(data[0].ByteData["Barcode"].Data, CardContainer.General);
                                                    errormsg = SmartcardManager.ErrorText(result);
                                                }
                                                else
                                                {
                                                    errorCode = BadOutputData;
                                                }
                                                break;
                                            case "Assignment":
                                                if (data[0].ByteData != null && data[0].ByteData.ContainsKey("Barcode") && data[0].ByteData["Barcode"].Data.Length > 0)
                                                {
                                                    result = reader.WriteData(data[0].ByteData["Barcode"].Data, CardContainer.General);
                                                    errormsg = SmartcardManager.ErrorText(result);
                                                }
                                                else
                                                {
                                                    errorCode = BadOutputData;
                                                }
                                                break;
                                            // Company is the only badge written to the Company
                                            // container; Personnel and unlisted badges take the
                                            // default case and write Barcode to General.
                                            case "Company":
                                                if (data[0].ByteData != null && data[0].ByteData.ContainsKey("Barcode") && data[0].ByteData["Barcode"].Data.Length > 0)
                                                {
                                                    result = reader.WriteData(data[0].ByteData["Barcode"].Data, CardContainer.Company);
                                                    errormsg = SmartcardManager.ErrorText(result);
                                                }
                                                else
                                                {
                                                    errorCode = BadOutputData;
                                                }
                                                break;
                                            default:
                                                if (data[0].ByteData != null && data[0].ByteData.ContainsKey("Barcode") && data[0].ByteData["Barcode"].Data.Length > 0)
                                                {
                                                    result = reader.WriteData(data[0].ByteData["Barcode"].Data, CardContainer.General);
                                                    errormsg = SmartcardManager.ErrorText(result);
                                                }
                                                else
                                                {
                                                    errorCode = BadOutputData;
                                                }
                                                break;
                                        }

                                        //Third: Assign the approriate error code depending on the result from the write.
                                        if (result == SmartcardResult.Success)
                                            errorCode = NoError;
                                        else
                                            errorCode = CardSwapRequired;
                                    }
                                }
                                finally
                                {
                                    //Close the Reader
                                    scObj.CloseConnection();
                                }
                            }
                            else
                                errorCode = CardSwapRequired;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else errorCode = ConnectStringBad;

            }
            else
            {
                errorCode = CardSwapRequired;
                //BEGIN ISSUE 3078
                if (data != null && data.Count > 0)
                {
                    foreach (var dataitem in data)
                    {
                        // Re-validates the current badge against the selected project for every
                        // record; if it no longer fits, InvalidBadgeName stops the loop.
                        errorCode = shortSelectBadge(SelectedBadge());
                        if (errorCode == NoError)
                        {
                            // Opening a new spool drops anything left from a previous record and
                            // stores the destination as the reader name the dialog will use; it
                            // returns NoError on every path.
                            errorCode = shortOpenOutput(false, "", 1, 1, false, sDestinationPrinter);
                            if (errorCode == NoError)
                            {
                                if (dataitem.TextData != null)
                                {
                                    foreach (string key in dataitem.TextData.Keys)
                                    {
                                        try
                                        {
                                            // Empty text values are skipped; an exception for a
                                            // single field, such as a repeated name, is swallowed
                                            // and the remaining fields are still added.
                                            if (!string.IsNullOrEmpty(dataitem.TextData[key].Data))
                                            {
                                                shortAddData(key, dataitem.TextData[key].DataType, dataitem.TextData[key].DataFormat, dataitem.TextData[key].Data);
                                            }
                                        }
                                        catch
                                        { }
                                    }
                                }

                                if (dataitem.ByteData != null)
                                {
                                    foreach (string key in dataitem.ByteData.Keys)
                                    {
                                        try
                                        {
                                            // Zero-length byte payloads are skipped; a null Data
                                            // throws on Length and is swallowed like any other
                                            // per-field failure.
                                            if (dataitem.ByteData[key].Data.Length > 0)
                                            {
                                                shortAddData(key, dataitem.ByteData[key].DataType, dataitem.ByteData[key].DataFormat, dataitem.ByteData[key].Data);
                                            }
                                        }
                                        catch
                                        { }
                                    }
                                }

                                if (errorCode != NoError)
                                    CancelOutput();
                                else
                                {
                                    // Closing shows the encoding dialog for this record and
                                    // returns once it is dismissed; a non-NoError close is
                                    // followed by CancelOutput, and the check below then ends the
                                    // loop.
                                    errorCode = shortCloseOutput(_Platform);

                                    if (errorCode != NoError)
                                        CancelOutput();
                                }
                            }
                        }

                        // The first failing record ends the run; earlier records have already gone
                        // through their dialogs.
                        if (errorCode != NoError)
                            break;
                    }
                }
                else
                    errorCode = BadOutputData;
                //END ISSUE 3078
            }

            return errorCode;
        }

        /// <summary>
        /// Checks, before writing, that each payload the badge needs is present and fits its
        /// container. GetMaxSize reports the container's capacity; a read-block failure there is
        /// reported as Error_WritingBlock and other failures pass through unchanged. Missing or
        /// oversized payloads give Error_MemoryTooSmall for Assignment, Equipment, Evacuees and
        /// Company, and Error_EmptyPayload for Personnel, Medical and Personnel and Medical.
        /// Example: a 600-byte Barcode against a 512-byte Company container returns
        /// Error_MemoryTooSmall.
        /// </summary>
        private SmartcardResult CheckMaxSize(IConnection conn, string readerEncoding, byte[] pvtbarcode, byte[] pvtmedicalbarcode)
        {
            SmartcardResult result = SmartcardResult.Error_Default;

            int containerLength = 0;

            switch (readerEncoding)
            {
                case "Assignment":
                case "Equipment":
                case "Evacuees":
                    if (pvtbarcode == null)
                    {
                        return SmartcardResult.Error_MemoryTooSmall;
                    }
                    result = conn.GetMaxSize(CardContainer.General, out containerLength);
                    // Every sized case follows this pattern: query capacity, remap read-block
                    // errors, then compare lengths.
                    if (result == SmartcardResult.Error_ReadingBlock)
                        return SmartcardResult.Error_WritingBlock;
                    else if (result != SmartcardResult.Success)
                        return result;
                    else if (pvtbarcode.Length > containerLength)
                    {
                        return SmartcardResult.Error_MemoryTooSmall;
                    }
                    break;
                case "Company":
                    if (pvtbarcode == null)
                    {
                        return SmartcardResult.Error_MemoryTooSmall;
                    }
                    result = conn.GetMaxSize(CardContainer.Company, out containerLength);
                    if (result == SmartcardResult.Error_ReadingBlock)
                        return SmartcardResult.Error_WritingBlock;
                    else if (result != SmartcardResult.Success)
                        return result;
                    else if (pvtbarcode.Length > containerLength)
                    {
                        return SmartcardResult.Error_MemoryTooSmall;
                    }
                    break;
//BEGIN ISSUE 5342
                case "Personnel":
                    if (pvtbarcode == null)
                    {
                        return SmartcardResult.Error_EmptyPayload;
                    }
                    result = conn.GetMaxSize(CardContainer.General, out containerLength);
                    if (result == SmartcardResult.Error_ReadingBlock)
                        return SmartcardResult.Error_WritingBlock;
                    else if (result != SmartcardResult.Success)
                        return result;
                    else if (pvtbarcode.Length > containerLength)
                    {
                        return SmartcardResult.Error_EmptyPayload;
                    }
                    break;
                case "Medical":
                    if (pvtmedicalbarcode == null)
                    {
                        return SmartcardResult.Error_EmptyPayload;
                    }
                    result = conn.GetMaxSize(CardContainer.Medical, out containerLength);
                    if (result == SmartcardResult.Error_ReadingBlock)
                        return SmartcardResult.Error_WritingBlock;
                    else if (result != SmartcardResult.Success)
                        return result;
                    else if (pvtmedicalbarcode.Length > containerLength)
                    {
                        return SmartcardResult.Error_EmptyPayload;
                    }
                    break;
                // Both payloads must be present before either container is queried, and both must
                // fit; the General size is checked first.
                case "Personnel and Medical":
                    if (pvtbarcode == null)
                    {
                        return SmartcardResult.Error_EmptyPayload;
                    }
                    else if (pvtmedicalbarcode == null)
                    {
                        return SmartcardResult.Error_EmptyPayload;
                    }
                    
                    result = conn.GetMaxSize(CardContainer.General, out containerLength);
                    if (result == SmartcardResult.Error_ReadingBlock)
                        return SmartcardResult.Error_WritingBlock;
                    else if (result != SmartcardResult.Success)
                        return result;
                    else if (pvtbarcode.Length > containerLength)
                    {
                        return SmartcardResult.Error_EmptyPayload;
                    }

                    result = conn.GetMaxSize(CardContainer.Medical, out containerLength);
                    if (result == SmartcardResult.Error_ReadingBlock)
                        return SmartcardResult.Error_WritingBlock;
                    else if (result != SmartcardResult.Success)
                        return result;
                    else if (pvtmedicalbarcode.Length > containerLength)
                    {
                        return SmartcardResult.Error_EmptyPayload;
                    }
                    break;
//END ISSUE 5342
                default:
                    // Unlisted badges get no capacity query, so any non-null Barcode passes.
                    if (pvtbarcode == null)
                    {
                        return SmartcardResult.Error_MemoryTooSmall;
                    }

                    break;
            }

            return SmartcardResult.Success;
        }

        /// <summary>
        /// No managed options: the getter returns an empty string and the setter discards its
        /// value.
        /// </summary>
        public string ManagedOptions
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Settable feature flags; the Supports* properties below read the same fields, and
        /// Projects() reads from both sets.
        /// </summary>
        public bool SupportAssignments { get { return _SupportAssignments; } set { _SupportAssignments = value; } }
        public bool SupportTeams { get { return _SupportTeams; } set { _SupportTeams = value; } }
        public bool SupportEquipment { get { return _SupportEquipment; } set { _SupportEquipment = value; } }
        public bool SupportEvacuees { get { return _SupportEvacuees; } set { _SupportEvacuees = value; } }
        public bool SupportPeople { get { return _SupportPeople; } set { _SupportPeople = value; } }

        /// <summary>
        /// Read-only views of the same five flags.
        /// </summary>
        public bool SupportsAssignments { get { return _SupportAssignments; } }
        public bool SupportsTeams { get { return _SupportTeams; } }
        public bool SupportsEquipment { get { return _SupportEquipment; } }
        public bool SupportsEvacuees { get { return _SupportEvacuees; } }
        public bool SupportsPeople { get { return _SupportPeople; } }
        //BEGIN ISSUE 4716 
        private byte[] PreviousUID
        {
            // Previous card UID: read from the ISmartcardEnccode form kept by ProcessData when
            // there is one, otherwise from _prevUID, so it persists between records and between
            // calls.
            get
            {
                if (encodeForm != null)
                {
                    return encodeForm.PreviousUID;
                }
                else
                {
                    return _prevUID;
                }
            }
            // Writes go to the same place reads come from, so once a form is kept the private
            // field is no longer updated.
            set
            {
                if (encodeForm != null)
                {
                    encodeForm.PreviousUID = value;
                }
                else
                {
                    _prevUID = value;
                }
            }
        }

        #endregion

        #endregion

        //END ISSUE 4716 

        //4.2.5021 <ELLEDOR-D7898> BEGIN
        /*This method is used to send print job data to the user interface to allow the user to swap cards, and write the data to the card.*/
        public void ProcessDataAsync(string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages,
            string sDestinationPrinter, List<CPrintData> data, out string errormsg, bool automated)
        {
            // Prepares each record like the non-automated ProcessData path, but instead of closing
            // the spool and showing a dialog it raises UpdateUx with the reader name, badge,
            // comparer, collected data and a callback; the handler reports the outcome through
            // that callback, which raises UpdateResult. The loop does not stop on a failing record
            // and does not close the spool; opening the next record cancels the previous spool,
            // which clears outputData. errormsg is left null.
            short errorCode = GeneralError;
            errormsg = null;

            _CardIdentityCurrent = null;
            _CardIdentityNew = null;

            errorCode = CardSwapRequired;

            if (data != null && data.Count > 0)
            {
                foreach (var dataitem in data)
                {
                    // A badge that no longer fits the selected project skips this record without
                    // raising any event.
                    errorCode = shortSelectBadge(SelectedBadge());
                    if (errorCode == NoError)
                    {
                        // Same open as in ProcessData: it returns NoError on every path and sets
                        // the reader name passed on to UpdateUx.
                        errorCode = shortOpenOutput(false, "", 1, 1, false, sDestinationPrinter);
                        if (errorCode == NoError)
                        {
                            if (dataitem.TextData != null)
                            {
                                foreach (string key in dataitem.TextData.Keys)
                                {
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(dataitem.TextData[key].Data))
                                        {
                                            shortAddData(key, dataitem.TextData[key].DataType, dataitem.TextData[key].DataFormat, dataitem.TextData[key].Data);
                                        }
                                    }
                                    catch
                                    { }
                                }
                            }

                            if (dataitem.ByteData != null)
                            {
                                foreach (string key in dataitem.ByteData.Keys)
                                {
                                    try
                                    {
                                        if (dataitem.ByteData[key].Data.Length > 0)
                                        {
                                            shortAddData(key, dataitem.ByteData[key].DataType, dataitem.ByteData[key].DataFormat, dataitem.ByteData[key].Data);
                                        }
                                    }
                                    catch
                                    { }
                                }
                            }

                            if (errorCode != NoError)
                                CancelOutput();
                            else
                            {
                                // UpdateUx reaches only current subscribers; with none, the record
                                // gets no UI and no result is reported for it.
                                OnUpdateUx(this, new UpdateUxEventArgs(_sDestinationPrinter, _SelectedBadge, CardIdentityPersonnelBarcodeComparer, outputData, 
                                    new Action<short>(ResultCallback)));
                            }
                        }
                    }
                }
            }
            else
            {
                // Null or empty data is reported at once through UpdateResult as BadOutputData.
                errorCode = BadOutputData;
                OnUpdateResult(this, new UpdateResultEventArgs((int)errorCode));
            }
        }

        /// <summary>
        /// Required by Print Station to return result of print job.
        /// </summary>
        /// <param name="result">Error Code</param>
        private void ResultCallback(short result)
        {
            // Turns the short code from the UI into an UpdateResult event, so a handler's outcome
            // reaches subscribers the same way as the empty-data case.
            OnUpdateResult(this, new UpdateResultEventArgs(result));
        }

        /// <summary>
        /// Predefined method that sends the result of the print job.
        /// </summary>
        public event UpdateResultHandler UpdateResult;
        /// <summary>
        /// Raises UpdateResult only when there are subscribers; virtual so a subclass can intercept
        /// results.
        /// </summary>
        protected virtual void OnUpdateResult(object sender, UpdateResultEventArgs e)
        {
            if (UpdateResult != null)
            {
                UpdateResult(sender, e);
            }
        }

        /// <summary>
        /// Predefined method that sends information needed to the window presenting information
        /// to the user.
        /// </summary>
        public event UpdateUxHandler UpdateUx;
        /// <summary>
        /// Raises UpdateUx only when there are subscribers; virtual so a subclass can intercept the
        /// record before it reaches the UI.
        /// </summary>
        protected virtual void OnUpdateUx(object sender, UpdateUxEventArgs e)
        {
            if (UpdateUx != null)
            {
                UpdateUx(sender, e);
            }
        }
        //4.2.5021 <ELLEDOR-D7898> END
    }
}
