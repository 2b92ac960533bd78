/*
 * Reads badge design data from a folder named in the machine registry, and prints badges by
 * writing spool files that an external print spooler picks up. Refresh loads fixed-width record
 * files in a set order: project databases (*.BDB) go into _Projects, then the shared Globals.gdx
 * is read, then design files (*.BDX) are attached to the project they name. The name and count
 * queries read only that in-memory state. QuickPrint checks the project and its designs and
 * locates the spooler through LocateIDSpooler, which caches its choice in _PrintSpoolerUse: a COM
 * object, or else its executable started through ShellExecute. For each design it then writes a
 * build file with BuildSpoolFile and moves it to a spooler file name in SendSpoolFile, and every
 * step reports a short code where 0 means success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Win32;
using Elledor.Common.BadgePrinting;
using Elledor.Common.Mapping;
using Elledor.IDsPlus.Badge;
using Elledor.IDsPlus.Print;
using Elledor.App.Common.Validate;


namespace Elledor.Common.BadgePrinting.IDDesignReader
{
    /// <summary>
    /// Implements IQuickPrint over the loaded design data. An instance holds no project data until
    /// Refresh is called. QuickPrint, the name lists and NumberOfRecords all work from what the
    /// last Refresh loaded. The spooler route chosen by LocateIDSpooler stays on the instance
    /// between calls.
    /// </summary>
    public class IDDesignReader : IQuickPrint
    {
        #region Interop-Imports
        /// <summary>
        /// Win32 ShellExecute, used by SendSpoolFile to start the spooler executable with its
        /// auto-loop arguments when the COM class is not in use. The returned handle value is above
        /// 32 on success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll", EntryPoint = "ShellExecute", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        private static extern IntPtr ShellExecute(
            IntPtr hwnd,
            String lpOperation,
            string lpFile,
            string lpParameters,
            String lpDirectory,
            ShowCommands nShowCmd);

        /// <summary>
        /// Window show states passed to ShellExecute. The numbers match the Win32 SW_ constants, so
        /// several names share a value: SW_NORMAL and SW_SHOWNORMAL are both 1. Only SW_SHOWNORMAL
        /// is used here.
        /// </summary>
        public enum ShowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11
        }
        #endregion

        #region Constants
        /// <summary>
        /// Key path under HKEY_LOCAL_MACHINE whose constDesignBase value gives the base folder that
        /// LoadDesignFolder extends with constDesignFiles.
        /// </summary>
        private const string constHKEY_LOCAL_MACHINE = "SOFTWARE\\Contoso\\IDsPlus\\ENVIRONMENT";
        private const string constDesignBase = "Design Base";
        private const string constDesignFiles = "Design Files";
        /// <summary>
        /// LocateIDSpooler reads the spooler's CLSID from this path under HKEY_CLASSES_ROOT first.
        /// If that fails, it reads constITIPrintSpoolerGuid2 under HKEY_LOCAL_MACHINE, whose
        /// SOFTWARE\Classes branch holds the machine-wide class registrations.
        /// </summary>
        private const string constITIPrintSpoolerGuid = "ITIPrint32.ITIPrintSpooler\\Clsid";
        private const string constITIPrintSpoolerGuid2 = "SOFTWARE\\Classes\\ITIPrint32.ITIPrintSpooler\\Clsid";
        /// <summary>
        /// SpoolFile uses Build_File_Pre for the file BuildSpoolFile writes, and Temporary_File_Pre
        /// for the name SendSpoolFile moves it to. Only the moved file carries the prefix and
        /// extension that are passed to the spooler as its auto-loop settings.
        /// </summary>
        private const string Build_File_Pre = "ITIBSpoolFile";
        private const string Temporary_File_Pre = "ITISpoolFile";
        private const string Temporary_File_Ext = "tmp";
        #endregion

        #region Variables
        /// <summary>
        /// Set by LoadDesignFolder. It stays null when the registry value is missing or the folder
        /// lacks Globals.gdx, and then every loader skips its work.
        /// </summary>
        private String _DesignFolder = null;
        /// <summary>
        /// Filled by LoadDataFiles and keyed by the name clsCommon.Init gives each project.
        /// AddDesign looks projects up by a design's strDATABASEFILE, so these two must agree for a
        /// design to be kept.
        /// </summary>
        internal Dictionary<string, clsProject> _Projects = new Dictionary<string, clsProject>(); //for each database... (first string is the database file name contained in the design)
        /// <summary>
        /// Replaced only when Globals.gdx passes its structure checks, so a file that fails those
        /// checks leaves whatever an earlier Refresh loaded. A file that Init then rejects sets
        /// this to null.
        /// </summary>
        private clsGlobals _Globals = null;

        /// <summary>
        /// Spooler CLSID and executable path found by LocateIDSpooler. The path is non-empty only
        /// when the file it names existed at lookup time.
        /// </summary>
        private string _PrintSpoolerGuid = null;
        private string _PrintSpoolerExeLocation = null;
        /// <summary>
        /// COM spooler object, non-null only while _PrintSpoolerUse is eUseReference.
        /// </summary>
        private ITIPrintSpoolerClass _ITIPrintSpoolerClass = null;
        /// <summary>
        /// Starts at eInit. LocateIDSpooler then sets eUseReference, eUseShell or eFailed, and
        /// redoes discovery only from eInit, so eFailed and eUseShell last for the life of the
        /// instance. A COM object that stops answering is dropped, and the mode moves straight on
        /// to the shell route or to failure in the same call.
        /// </summary>
        private enumPrintSpoolerCalls _PrintSpoolerUse = enumPrintSpoolerCalls.eInit;
        private enum enumPrintSpoolerCalls { eInit, eFailed, eUseReference, eUseShell };
        #endregion

        #region Initialize Class
        public IDDesignReader()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns ITProjectNotFound when the project is not loaded, and keeps that code when
        /// ValidatedProjectDesigns yields no design. Otherwise each design in turn gets its own
        /// build file, which is built and then handed to the spooler. Only the first design
        /// receives sDestinationPrinter; later ones get an empty string, so their spool files carry
        /// no O record. The loop moves on to the next design whatever the previous one returned,
        /// and the value returned is the code from the last step run.
        /// </summary>
        public short QuickPrint(string project, string design, bool bOutputAsDesignerData, string sSpoolDescription, int iStartingRecordNumber, int iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> Data, string temporaryFileFolder)
        {
            short _Rtn = CErrorCodes.ITProjectNotFound;
            string sOutputSpooledFile = null;

            if (_Projects.ContainsKey(project))
            {
                // The order of this list is the order in which the spool jobs are written and
                // sent.
                List<string> sDesigns = clsCommon.ValidatedProjectDesigns(_Projects[project], design);
                if (sDesigns.Count > 0)
                {
                    // Runs before any file is written, so when no spooler route exists no
                    // temporary file is created.
                    _Rtn = LocateIDSpooler();
                    if (_Rtn == 0)
                    {
                        foreach (string sDesign in sDesigns)
                        {
                            // Passing true selects Build_File_Pre, so the file being written does
                            // not yet carry the name given to the spooler.
                            _Rtn = SpoolFile(temporaryFileFolder, out sOutputSpooledFile, true);
                            if (_Rtn == 0)
                            {
                                _Rtn = BuildSpoolFile(project, sDesign, bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, (sDesigns.IndexOf(sDesign) > 0 ? string.Empty : sDestinationPrinter), Data, temporaryFileFolder, sOutputSpooledFile);
                                if (_Rtn == 0)
                                {
                                    // Runs after the current design's file is built but before it
                                    // is sent. It rewrites image paths inside Data, which the
                                    // caller owns, so only the next design's spool file names the
                                    // copies and the file already written keeps the original
                                    // paths.
                                    if (sDesigns.IndexOf(sDesign) < sDesigns.Count - 1)
                                    {   //for any duplicated name images (ex: user2.ext from the "user.ext" file name), pre-copy the "user.ext" file to a unique name, point to the unique name, then build the file
                                        PreProcessLinkedDesignData(project, sDesigns[sDesigns.IndexOf(sDesign) + 1], bForceDeleteRecordImages, Data, temporaryFileFolder);
                                    }
                                    // Moves the build file to a spooler file name and notifies or
                                    // starts the spooler. On failure SendSpoolFile deletes both
                                    // files.
                                    _Rtn = SendSpoolFile(temporaryFileFolder, sOutputSpooledFile);
                                }
                            }
                        }
                    }
                }
            }
            return _Rtn;
        }

        /// <summary>
        /// Handles the "Delete Photo" fields of the given design, and its "Photo" fields when
        /// bForceDeleteRecordImages is set. For each Data entry stored under such a field's
        /// Description whose value is an existing file, it copies the image to a fresh tmpimgN.tmp
        /// in temporaryFileFolder (or the system temp folder) and points the entry at the copy.
        /// Entries whose value is not an existing file are left alone, and a design with no fields
        /// returns at once.
        /// </summary>
        private void PreProcessLinkedDesignData(string project, string design,  bool bForceDeleteRecordImages, List<CPrintData> Data, string temporaryFileFolder)
        {
            Dictionary<string, clsField> Fields = DesignFields(project, design, true);
            if (Fields == null) return;

            string newfile = null;
            foreach (clsField _field in Fields.Values) if (_field.FieldType == "Delete Photo" || (_field.FieldType == "Photo" && bForceDeleteRecordImages))
            {
                foreach (CPrintData _data in Data) if (_data.TextData != null && _data.TextData.ContainsKey(_field.Description)) if (File.Exists(_data.TextData[_field.Description].Data))
                {    //create a new file name
                    // The name probe runs once per entry, so two records pointing at the same
                    // image each get their own copy, for example tmpimg0.tmp and tmpimg1.tmp.
                    newfile = null; NewFileName(temporaryFileFolder, out newfile, "tmpimg", Temporary_File_Ext);
                    if (newfile != null)
                    {
                        File.Copy(_data.TextData[_field.Description].Data, newfile);
                        _data.TextData[_field.Description].Data = newfile;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads everything, and the order matters. The folder must be known before any file is
        /// read, and projects must be loaded before designs, because AddDesign keeps only designs
        /// whose project is already in _Projects. LoadDataFiles clears _Projects, so designs from
        /// an earlier load are dropped along with their projects.
        /// </summary>
        public void Refresh()
        {
            LoadDesignFolder();
            LoadDataFiles();
            LoadGlobalsFile();
            LoadDesignFiles();
        }
        public String DesignFolder
        {
            get { return _DesignFolder; }
        }
        /// <summary>
        /// Sorted names of all loaded projects. The array is empty before Refresh or when no
        /// project file parsed.
        /// </summary>
        public string[] ProjectNames()
        {
            List<string> _Results = new List<string>();

            foreach (clsProject _Project in _Projects.Values)
                _Results.Add(_Project.Name);
            _Results.Sort();

            return _Results.ToArray();
        }
        /// <summary>
        /// Sorted design names of one project. An unknown project gives an empty array rather than
        /// an error.
        /// </summary>
        public string[] DesignNames(string project)
        {
            List<string> _Results = new List<string>();

            if (_Projects.ContainsKey(project))
                foreach (clsDesign _Design in _Projects[project]._Designs.Values)
                    _Results.Add(_Design.Name);
            _Results.Sort();

            return _Results.ToArray();
        }
        /// <summary>
        /// Sorted descriptions of every field defined in the project's database file, whether or
        /// not any design uses it.
        /// </summary>
        public string[] ProjectFieldNames(string project)
        {
            List<string> _Results = new List<string>();

            if (_Projects.ContainsKey(project))
                foreach (clsField _Field in _Projects[project]._Fields.Values)
                    _Results.Add(_Field.Description);
            _Results.Sort();

            return _Results.ToArray();
        }
        /// <summary>
        /// Fields used by one design, each run through FieldResolution so barcode fields carry
        /// their content type and length limit. What skipLinkedDesigns leaves out is decided by
        /// clsCommon.DesignFields. An unknown project or design gives an empty array.
        /// </summary>
        public FieldDefinition[] DesignFieldNames(string project, string design, bool skipLinkedDesigns)
        {
            List<FieldDefinition> _Results = new List<FieldDefinition>();

            if (_Projects.ContainsKey(project))
                if (_Projects[project]._Designs.ContainsKey(design))
                {
                    Dictionary<int, clsField> _Fields = clsCommon.DesignFields(_Projects[project], design, skipLinkedDesigns);
                    foreach (clsField _Field in _Fields.Values)
                        _Results.Add(FieldResolution(_Field.Description));
                }
            _Results.Sort();

            return _Results.ToArray();
        }
        /// <summary>
        /// Builds a validation definition from a field name alone. The listed barcode fields get
        /// ContentValidationType.Barcode and MaxLength 370, and a field named exactly "Barcode"
        /// gets 1024. Every other name keeps what the FieldDefinition constructor sets. Matching is
        /// exact and case-sensitive, so "barcode" falls through to the default.
        /// </summary>
        public static FieldDefinition FieldResolution(string name)
        {
            FieldDefinition _Single = new FieldDefinition(name);

            switch (name)
            {
                case "Assignment Barcode":
                case "Equipment Barcode":
                case "Identity Barcode":
                case "Patient Barcode":
                case "Medical Barcode":
                case "Personnel Barcode":
                case "QualsBarcode":
                case "PersonnelPassBC":
                case "MedicalBC":
                case "EquipmentPassBC":
                    _Single.Content = ContentValidationType.Barcode;
                    _Single.MaxLength = 370;
                    break;
                case "Barcode":
                    _Single.Content = ContentValidationType.Barcode;
                    _Single.MaxLength = 1024;
                    break;
            }

            return _Single;
        }
        /// <summary>
        /// Instance member for IQuickPrint; it reuses the static GetRecordDescription.
        /// </summary>
        public string RecordDescription(CPrintData data)
        {
            return GetRecordDescription(data);
        }
        /// <summary>
        /// Picks a readable label for a print record by trying the keys below in a fixed order and
        /// returning the first one present with a non-empty value. The two-part pairs need both
        /// halves and give last name, a space, then first name: "First Name" Ann with "Last Name"
        /// Lee gives "Lee Ann". The spaced key names are tried before their run-together forms.
        /// Returns an empty string when TextData is null or no key matches.
        /// </summary>
        public static string GetRecordDescription(CPrintData data)
        {
            string _Description = string.Empty;

            if (data.TextData != null)
            {
                //look for "Name Last First"
                if (data.TextData.ContainsKey("Name Last First Mi") && !string.IsNullOrEmpty(data.TextData["Name Last First Mi"].Data))
                {
                    _Description = data.TextData["Name Last First Mi"].Data;
                }
                else if (data.TextData.ContainsKey("Name First Mi Last") && !string.IsNullOrEmpty(data.TextData["Name First Mi Last"].Data))
                {
                    _Description = data.TextData["Name First Mi Last"].Data;
                }
                else if (data.TextData.ContainsKey("Name Last First") && !string.IsNullOrEmpty(data.TextData["Name Last First"].Data))
                {
                    _Description = data.TextData["Name Last First"].Data;
                }
                else if (data.TextData.ContainsKey("Name First Last") && !string.IsNullOrEmpty(data.TextData["Name First Last"].Data))
                {
                    _Description = data.TextData["Name First Last"].Data;
                }
                else if (data.TextData.ContainsKey("Description") && !string.IsNullOrEmpty(data.TextData["Description"].Data))
                {
                    _Description = data.TextData["Description"].Data;
                }
                else if (data.TextData.ContainsKey("Assignment Name") && !string.IsNullOrEmpty(data.TextData["Assignment Name"].Data))
                {
                    _Description = data.TextData["Assignment Name"].Data;
                }
                else if (data.TextData.ContainsKey("Name") && !string.IsNullOrEmpty(data.TextData["Name"].Data))
                {
                    _Description = data.TextData["Name"].Data;
                }
                else if (data.TextData.ContainsKey("First Name") && !string.IsNullOrEmpty(data.TextData["First Name"].Data) &&
                        data.TextData.ContainsKey("Last Name") && !string.IsNullOrEmpty(data.TextData["Last Name"].Data))
                {
                    _Description = data.TextData["Last Name"].Data + " " + data.TextData["First Name"].Data;
                }
                else if (data.TextData.ContainsKey("ID") && !string.IsNullOrEmpty(data.TextData["ID"].Data))
                {
                    _Description = data.TextData["ID"].Data;
                }
                else if (data.TextData.ContainsKey("NameLastFirstMi") && !string.IsNullOrEmpty(data.TextData["NameLastFirstMi"].Data))
                {
                    _Description = data.TextData["NameLastFirstMi"].Data;
                }
                else if (data.TextData.ContainsKey("NameFirstMiLast") && !string.IsNullOrEmpty(data.TextData["NameFirstMiLast"].Data))
                {
                    _Description = data.TextData["NameFirstMiLast"].Data;
                }
                else if (data.TextData.ContainsKey("NameLastFirst") && !string.IsNullOrEmpty(data.TextData["NameLastFirst"].Data))
                {
                    _Description = data.TextData["NameLastFirst"].Data;
                }
                else if (data.TextData.ContainsKey("NameFirstLast") && !string.IsNullOrEmpty(data.TextData["NameFirstLast"].Data))
                {
                    _Description = data.TextData["NameFirstLast"].Data;
                }
                else if (data.TextData.ContainsKey("FirstName") && !string.IsNullOrEmpty(data.TextData["FirstName"].Data) &&
                        data.TextData.ContainsKey("LastName") && !string.IsNullOrEmpty(data.TextData["LastName"].Data))
                {
                    _Description = data.TextData["LastName"].Data + " " + data.TextData["FirstName"].Data;
                }
                else if (data.TextData.ContainsKey("PID") && !string.IsNullOrEmpty(data.TextData["PID"].Data))
                {
                    _Description = data.TextData["PID"].Data;
                }
                else if (data.TextData.ContainsKey("EID") && !string.IsNullOrEmpty(data.TextData["EID"].Data))
                {
                    _Description = data.TextData["EID"].Data;
                }
            }

            return _Description;
        }
        /// <summary>
        /// Among the designs the request resolves to, returns the smallest positive badges-per-page
        /// value. With non-negative values it gives 0 when the project is unknown or no value is
        /// positive. A current value of 0 is always replaced, so 0 then 6 gives 6. For 4, 2, 0 the
        /// result is 2: the first sets 4, 2 is smaller and positive, and 0 is skipped.
        /// </summary>
        public int NumberOfRecords(string project, string design)
        {
            int _NumberOfRecords = 0;

            if (_Projects.ContainsKey(project))
            {
                List<string> sDesigns = clsCommon.ValidatedProjectDesigns(_Projects[project], design);

                foreach (string _Design in sDesigns)
                    if (_NumberOfRecords == 0 || (_NumberOfRecords > _Projects[project]._Designs[_Design].intbadgesperpage && _Projects[project]._Designs[_Design].intbadgesperpage > 0))
                        _NumberOfRecords = _Projects[project]._Designs[_Design].intbadgesperpage;
            }

            return _NumberOfRecords;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Finds a file name not yet on disk by counting up from 0. With prefix "tmpimg" and
        /// extension "tmp", if tmpimg0.tmp and tmpimg1.tmp exist the result is tmpimg2.tmp. A null
        /// or empty folder means the system temp folder. The name is only checked, not created, so
        /// a caller must create the file before the next probe. BuildSpoolFile opens the file with
        /// CreateNew, which throws if the name was taken meanwhile.
        /// </summary>
        public bool NewFileName(string fileFolder, out string outputFile, string filePrefix, string fileExt)
        {
            bool _Rtn = false;
            outputFile = null;
            string _PathToUse = fileFolder;

            if (string.IsNullOrEmpty(_PathToUse))
                _PathToUse = Path.GetTempPath();

            int _FileNameCounter = 0;
            while (File.Exists(Path.Combine(_PathToUse, string.Format("{0}{1}.{2}", filePrefix, _FileNameCounter, fileExt))))
                _FileNameCounter++;
            outputFile = Path.Combine(_PathToUse, string.Format("{0}{1}.{2}", filePrefix, _FileNameCounter, fileExt));

            // The composed name always holds at least the counter and the dot, so this test passes
            // whenever Path.Combine returned.
            if (!string.IsNullOrEmpty(outputFile))
                _Rtn = true;

            return _Rtn;
        }
        /// <summary>
        /// Builds _DesignFolder from the registry value, adding a backslash only when the value
        /// lacks one: "C:\Base" and "C:\Base\" both give "C:\Base\Design Files". The folder is
        /// accepted only if it exists and holds Globals.gdx; otherwise _DesignFolder stays null.
        /// </summary>
        private void LoadDesignFolder()
        {
            _DesignFolder = null;
            string _DesignPath = null;
            string _IDsPlus = RegMachineStringGet(constHKEY_LOCAL_MACHINE, constDesignBase);
            if (_IDsPlus != null)
                if (_IDsPlus.Length > 0)
                {
                    if (_IDsPlus.EndsWith("\\"))
                        _DesignPath = string.Format("{0}{1}", _IDsPlus, constDesignFiles);
                    else
                        _DesignPath = string.Format("{0}\\{1}", _IDsPlus, constDesignFiles);
                    if (Directory.Exists(_DesignPath))
                        if (File.Exists(string.Format("{0}\\Globals.gdx", _DesignPath)))
                            _DesignFolder = _DesignPath;
                }
        }

        private string RegClassesRootStringGet(string sSection, string sKey)
        {
            return RegValueStringGet(Registry.ClassesRoot, sSection, sKey);
        }
        private string RegMachineStringGet(string sSection, string sKey)
        {
            return RegValueStringGet(Registry.LocalMachine, sSection, sKey);
        }
        /// <summary>
        /// Opens the subkey read-only and reads one string value; a null sKey reads the key's
        /// default value. Returns an empty string when the hive or section is missing or the value
        /// is absent. A value stored as a non-string type makes the cast throw, and exceptions
        /// reach the caller, so LocateIDSpooler wraps each lookup in try/catch.
        /// </summary>
        private string RegValueStringGet(RegistryKey hKey, string sSection, string sKey)
        {
            string _Value = string.Empty;

            try
            {
                if (hKey != null)
                    if (!string.IsNullOrEmpty(sSection))
                    {
                        RegistryKey SubKey = hKey.OpenSubKey(sSection, false);
                        if (SubKey != null)
                        {
                            _Value = (string)SubKey.GetValue(sKey, string.Empty);
                            SubKey.Close();
                        }
                    }
            }

            catch (Exception ex)
            {
                throw ex;
            }

            return _Value;
        }
        /// <summary>
        /// Clears _Projects before reading, so a project whose file has vanished or no longer
        /// parses disappears after Refresh. Each *.BDB file in the design folder is parsed
        /// separately, and a file that fails its checks is skipped without affecting the others.
        /// </summary>
        private void LoadDataFiles()
        {
            //clear any stored data
            _Projects.Clear();

            if (DesignFolder != null)
            {
                string[] _FileList = Directory.GetFiles(DesignFolder, "*.BDB");
                foreach (string _File in _FileList)
                    LoadDataFile(_File);
            }
        }
        /// <summary>
        /// Parses a project database file made of fixed-size records. Each record is 2 divider
        /// bytes followed by 300 data bytes, and the first data byte gives the record type. A
        /// 906-byte file holds three records at offsets 0, 302 and 604, with their type bytes at 2,
        /// 304 and 606. A short read, or a length that is not a multiple of 302, drops the file
        /// silently. Exceptions from opening the file are not caught here.
        /// </summary>
        private void LoadDataFile(string filename)
        {
            int _DataLength = 300;
            int _DividerLength = 2;

            FileStream _Stream = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] _FileBytes = new byte[_Stream.Length];
            // A single Read into a buffer the size of the file. If it returns fewer bytes, the
            // file is skipped rather than read again.
            int _BytesRead = _Stream.Read(_FileBytes, 0, _FileBytes.Length);
            if (_BytesRead != _FileBytes.Length)
            {
                _Stream.Close();
                return;
            }
            _Stream.Close();

            int _Remainder = 0;
            Math.DivRem(_BytesRead, _DataLength + _DividerLength, out _Remainder);
            if (_Remainder != 0)
                return;

            List<List<string>> _FieldOutput = new List<List<string>>();
            int _CheckSerial = 0; //H=1;D=2;F=3;h=4
            bool _CheckFailed = false;
            // Records must run H, D, then any number of F, then h. H is allowed only first, D only
            // after H, F only after D or F, and h after D, F or h. Any other letter or order sets
            // _CheckFailed and ends the scan. Scanning stops at the first h, so bytes after it are
            // ignored; with no h the scan runs to the end of the file. The last ExtractFields
            // argument differs by record type.
            for (int _Index = 0; _Index < _BytesRead; _Index = _Index + _DataLength + _DividerLength)
            {
                switch (_FileBytes[_Index + _DividerLength])
                {
                    case (byte)'H':
                        // The if guards only the _CheckFailed assignment. _CheckSerial is set on
                        // every record of this type, and every case below follows the same
                        // pattern.
                        if (_CheckSerial != 0) _CheckFailed = true; _CheckSerial = 1;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 7));
                        break;
                    case (byte)'D':
                        if (_CheckSerial != 1) _CheckFailed = true; _CheckSerial = 2;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 3));
                        break;
                    case (byte)'F':
                        if (_CheckSerial != 3 && _CheckSerial != 2) _CheckFailed = true; _CheckSerial = 3;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 5));
                        break;
                    case (byte)'h':
                        if (_CheckSerial != 3 && _CheckSerial != 2 && _CheckSerial != 4) _CheckFailed = true; _CheckSerial = 4;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 2));
                        break;
                    default:
                        _CheckFailed = true; _CheckSerial = 5;
                        break;
                }
                if (_CheckFailed || _FileBytes[_Index + _DividerLength] == (byte)'h')
                {
                    break;
                }
            }

            if (!_CheckFailed)
            {
                clsProject _Data = new clsProject();
                // A project that parses replaces any earlier one with the same name, so when two
                // files name the same project, the one Directory.GetFiles lists later wins.
                if (clsCommon.Init(_FieldOutput, out _Data))
                {
                    if (_Projects.ContainsKey(_Data.Name))
                        _Projects[_Data.Name] = _Data;
                    else
                        _Projects.Add(_Data.Name, _Data);
                }
            }
        }
        /// <summary>
        /// Checks again that Globals.gdx exists, because LoadDesignFolder's check may be out of
        /// date by the time this runs.
        /// </summary>
        private void LoadGlobalsFile()
        {
            if (DesignFolder != null)
            {
                if (File.Exists(string.Format("{0}\\Globals.gdx", DesignFolder)))
                    LoadGlobalFile(string.Format("{0}\\Globals.gdx", DesignFolder));
            }
        }
        private void LoadGlobalFile(string filename)
        {
            int _DataLength = 423;
            int _DividerLength = 2;

            FileStream _Stream = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] _FileBytes = new byte[_Stream.Length];
            int _BytesRead = _Stream.Read(_FileBytes, 0, _FileBytes.Length);
            if (_BytesRead != _FileBytes.Length)
            {
                _Stream.Close();
                return;
            }
            _Stream.Close();

            int _Remainder = 0;
            Math.DivRem(_BytesRead, _DataLength + _DividerLength, out _Remainder);
            if (_Remainder != 0)
                return;

            List<List<string>> _FieldOutput = new List<List<string>>();
            int _CheckSerial = 0; //H=1;C=2;I=3;S=4;P=5;h=6
            bool _CheckFailed = false;
            List<clsSpecialChar> _SpecialChar = new List<clsSpecialChar>();
            for (int _Index = 0; _Index < _BytesRead; _Index = _Index + _DataLength + _DividerLength)
            {
                switch (_FileBytes[_Index + _DividerLength])
                {
                    case (byte)'H':
                        if (_CheckSerial != 0) _CheckFailed = true; _CheckSerial = 1;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 7));
                        break;
                    case (byte)'C':
                        if (_CheckSerial < 1 || _CheckSerial > 2) _CheckFailed = true; _CheckSerial = 2;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 5));
                        break;
                    case (byte)'I':
                        if (_CheckSerial < 1 || _CheckSerial > 3) _CheckFailed = true; _CheckSerial = 3;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 20));
                        break;
                    case (byte)'S':
                        if (_CheckSerial < 1 || _CheckSerial > 4) _CheckFailed = true; _CheckSerial = 4;
                        _SpecialChar.Add(clsCommon.ExtractclsSpecialChar(_FileBytes, (_Index + _DividerLength), _DataLength));
                        break;
                    case (byte)'P':
                        if (_CheckSerial < 1 || _CheckSerial > 5) _CheckFailed = true; _CheckSerial = 5;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 4));
                        break;
                    case (byte)'h':
                        if (_CheckSerial < 1 || _CheckSerial > 6) _CheckFailed = true; _CheckSerial = 6;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 2));
                        break;
                    default:
                        _CheckFailed = true; _CheckSerial = 7;
                        break;
                }
                if (_CheckFailed || _FileBytes[_Index + _DividerLength] == (byte)'h')
                {
                    break;
                }
            }

            if (!_CheckFailed)
                if (!clsCommon.Init(_FieldOutput, _SpecialChar, out _Globals))
                    _Globals = null;
        }
        private void LoadDesignFiles()
        {
            if (DesignFolder != null)
            {
                string[] _FileList = Directory.GetFiles(DesignFolder, "*.BDX");
                foreach (string _File in _FileList)
                    LoadDesignFile(_File);
            }
        }
        /// <summary>
        /// Parses one design file with 1221 data bytes per record (1223 with the divider), or 2046
        /// (2048) when the path ends in "TPE". H must come first, and h ends the scan. Most letters
        /// pass only when the previous serial lies between 1 and their own, which orders them N, J,
        /// t, c, i, s, B, M, S, G, O, P, V, F, h. L, g, o and p are continuation records: L must
        /// follow S or L, g must follow G or g, o must follow O or o, and p must follow P or p.
        /// </summary>
        private void LoadDesignFile(string filename)
        {
            int _DataLength = 1221;
            int _DividerLength = 2; 
            // EndsWith is case-sensitive, so only an upper-case "TPE" ending selects the longer
            // records.
            if (filename.EndsWith("TPE")) _DataLength = 2046;

            FileStream _Stream = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] _FileBytes = new byte[_Stream.Length];
            int _BytesRead = _Stream.Read(_FileBytes, 0, _FileBytes.Length);
            if (_BytesRead != _FileBytes.Length)
            {
                _Stream.Close();
                return;
            }
            _Stream.Close();

            int _Remainder = 0;
            Math.DivRem(_BytesRead, _DataLength + _DividerLength, out _Remainder);
            if (_Remainder != 0)
                return;

            List<List<string>> _FieldOutput = new List<List<string>>();
            int _CheckSerial = 0;
            bool _CheckFailed = false;
            for (int _Index = 0; _Index < _BytesRead; _Index = _Index + _DataLength + _DividerLength)
            {
                switch (_FileBytes[_Index + _DividerLength])
                {
                    case (byte)'H':
                        if (_CheckSerial != 0) _CheckFailed = true; _CheckSerial = 1;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 7));
                        break;
                    case (byte)'N':
                        if (_CheckSerial < 1 || _CheckSerial > 2) _CheckFailed = true; _CheckSerial = 2;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 10));
                        break;
                    case (byte)'J':
                        if (_CheckSerial < 1 || _CheckSerial > 3) _CheckFailed = true; _CheckSerial = 3;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 4));
                        break;
                    case (byte)'t':
                        if (_CheckSerial < 1 || _CheckSerial > 4) _CheckFailed = true; _CheckSerial = 4;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 20));
                        break;
                    case (byte)'c':
                        if (_CheckSerial < 1 || _CheckSerial > 5) _CheckFailed = true; _CheckSerial = 5;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 20));
                        break;
                    case (byte)'i':
                        if (_CheckSerial < 1 || _CheckSerial > 6) _CheckFailed = true; _CheckSerial = 6;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 20));
                        break;
                    case (byte)'s':
                        if (_CheckSerial < 1 || _CheckSerial > 7) _CheckFailed = true; _CheckSerial = 7;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 20));
                        break;
                    case (byte)'B':
                        if (_CheckSerial < 1 || _CheckSerial > 8) _CheckFailed = true; _CheckSerial = 8;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 10));
                        break;
                    case (byte)'M':
                        if (_CheckSerial < 1 || _CheckSerial > 9) _CheckFailed = true; _CheckSerial = 9;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 10));
                        break;
                    case (byte)'S':
                        // Unlike the other checks, the upper bound here is 19, so an S block may
                        // start again after G, O, P, V or F records. Resetting the serial to 10
                        // lets its L continuations and the later groups follow again.
                        if (_CheckSerial < 1 || _CheckSerial > 19) _CheckFailed = true; _CheckSerial = 10;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 10));
                        break;
                    case (byte)'L':
                        if (_CheckSerial < 10 || _CheckSerial > 11) _CheckFailed = true; _CheckSerial = 11;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 55));
                        break;
                    case (byte)'G':
                        if (_CheckSerial < 1 || _CheckSerial > 12) _CheckFailed = true; _CheckSerial = 12;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 10));
                        break;
                    case (byte)'g':
                        if (_CheckSerial < 12 || _CheckSerial > 13) _CheckFailed = true; _CheckSerial = 13;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 55));
                        break;
                    case (byte)'O':
                        if (_CheckSerial < 1 || _CheckSerial > 14) _CheckFailed = true; _CheckSerial = 14;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 10));
                        break;
                    case (byte)'o':
                        if (_CheckSerial < 14 || _CheckSerial > 15) _CheckFailed = true; _CheckSerial = 15;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 55));
                        break;
                    case (byte)'P':
                        if (_CheckSerial < 1 || _CheckSerial > 16) _CheckFailed = true; _CheckSerial = 16;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 10));
                        break;
                    case (byte)'p':
                        if (_CheckSerial < 16 || _CheckSerial > 17) _CheckFailed = true; _CheckSerial = 17;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 55));
                        break;
                    case (byte)'V':
                        if (_CheckSerial < 1 || _CheckSerial > 18) _CheckFailed = true; _CheckSerial = 18;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 20));
                        break;
                    case (byte)'F':
                        if (_CheckSerial < 1 || _CheckSerial > 19) _CheckFailed = true; _CheckSerial = 19;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 20));
                        break;
                    case (byte)'h':
                        if (_CheckSerial < 1 || _CheckSerial > 20) _CheckFailed = true; _CheckSerial = 20;
                        _FieldOutput.Add(clsCommon.ExtractFields(_FileBytes, (_Index + _DividerLength), _DataLength, 2));
                        break;
                    default:
                        _CheckFailed = true; _CheckSerial = 21;
                        break;
                }
                if (_CheckFailed || _FileBytes[_Index + _DividerLength] == (byte)'h')
                {
                    break;
                }
            }

            if (!_CheckFailed)
            {
                clsDesign _Data = new clsDesign();
                // Strips the folder and the last four characters, so "C:\Designs\Front.BDX"
                // becomes "Front". The length is the file name's length minus five, minus the
                // separator position ('\' or, on Linux, '/'), which leaves out the dot and the three-letter extension.
                if (clsCommon.Init(_FieldOutput, filename.Substring(filename.LastIndexOfAny(@"\/".ToCharArray()) + 1, filename.Length - 5 - filename.LastIndexOfAny(@"\/".ToCharArray())), out _Data))
                    AddDesign(_Data);
            }
        }
        /// <summary>
        /// Attaches the design to the project whose _Projects key equals the design's
        /// strDATABASEFILE. A design whose project is not loaded is dropped without notice.
        /// </summary>
        private bool AddDesign(clsDesign _clsDesign)
        {
            bool _Rtn = false;

            if (_Projects.ContainsKey(_clsDesign.strDATABASEFILE))
                _Projects[_clsDesign.strDATABASEFILE].AddDesign(_clsDesign);

            return _Rtn;
        }

        /// <summary>
        /// Decides how spool files reach the spooler, returning 0 when a route exists and
        /// ITDesignSpoolerNotFound otherwise. From eInit it tries to create the COM class.
        /// Separately, it finds the executable through the class's CLSID and LocalServer32 entry,
        /// first under HKEY_CLASSES_ROOT and then under HKLM\SOFTWARE\Classes, and discards a path
        /// that does not exist on disk. A COM object is then confirmed with GetID and recreated
        /// once if the reply is not positive; otherwise the code falls back to the executable, or
        /// to eFailed.
        /// </summary>
        private short LocateIDSpooler()
        {
            short _Rtn = CErrorCodes.ITDesignSpoolerNotFound; //error accessing ID spooler print server

            if (_PrintSpoolerUse == enumPrintSpoolerCalls.eInit)
            {//first run - check to see if we can use the reference or will need to use a help program
                try { _ITIPrintSpoolerClass = new ITIPrintSpoolerClass(); }
                catch { _ITIPrintSpoolerClass = null; }
                if (_ITIPrintSpoolerClass != null) _PrintSpoolerUse = enumPrintSpoolerCalls.eUseReference;

                _PrintSpoolerGuid = null;
                _PrintSpoolerExeLocation = null;
                // A null value name reads the default value of the Clsid key, which holds the
                // class GUID. The default value of LocalServer32 likewise holds the server's path.
                try { _PrintSpoolerGuid = RegClassesRootStringGet(constITIPrintSpoolerGuid, null); }
                catch { _PrintSpoolerGuid = null; }
                if (!string.IsNullOrEmpty(_PrintSpoolerGuid))
                {
                    // SafeFileName strips the characters reported by Path.GetInvalidPathChars
                    // before File.Exists checks the path.
                    try { _PrintSpoolerExeLocation = SafeFileName(RegClassesRootStringGet(string.Format("CLSID\\{0}\\LocalServer32", _PrintSpoolerGuid), null)); }
                    catch { _PrintSpoolerGuid = null; _PrintSpoolerExeLocation = null; }
                    if (!string.IsNullOrEmpty(_PrintSpoolerExeLocation))
                    {
                        if (!File.Exists(_PrintSpoolerExeLocation))
                        {
                            _PrintSpoolerGuid = null;
                            _PrintSpoolerExeLocation = null;
                        }
                    }
                }
                // Runs only when no GUID remains: either the first lookup failed, or its path was
                // discarded, since both discard branches clear the GUID. A GUID whose
                // LocalServer32 value is empty keeps the GUID, so this fallback is skipped in that
                // case.
                if (string.IsNullOrEmpty(_PrintSpoolerGuid))
                {
                    try { _PrintSpoolerGuid = RegMachineStringGet(constITIPrintSpoolerGuid2, null); }
                    catch { _PrintSpoolerGuid = null; }
                    if (!string.IsNullOrEmpty(_PrintSpoolerGuid))
                    {
                        try
                        {
                            _PrintSpoolerExeLocation = SafeFileName(RegMachineStringGet(string.Format("SOFTWARE\\Classes\\CLSID\\{0}\\LocalServer32", _PrintSpoolerGuid), null));
                        }
                        catch
                        {
                            _PrintSpoolerGuid = null;
                            _PrintSpoolerExeLocation = null;
                        }
                        if (!string.IsNullOrEmpty(_PrintSpoolerExeLocation)) if (!File.Exists(_PrintSpoolerExeLocation))
                            {
                                _PrintSpoolerGuid = null;
                                _PrintSpoolerExeLocation = null;
                            }
                    }
                }
            }

            if (_PrintSpoolerUse == enumPrintSpoolerCalls.eUseReference)
            {   //already properly initialized - just use it
                // int.MinValue stands for "no reply". Any value of 0 or below, including one from
                // a call that threw, counts as an object that is not answering.
                int _NoResp = int.MinValue;
                try { _NoResp = _ITIPrintSpoolerClass.GetID(); }
                catch { _NoResp = int.MinValue; }
                if (_NoResp <= 0)
                {   //not secured - try to initialize
                    try
                    {
                        _ITIPrintSpoolerClass = null;
                        _ITIPrintSpoolerClass = new ITIPrintSpoolerClass();
                        _NoResp = _ITIPrintSpoolerClass.GetID();
                    }
                    catch { _ITIPrintSpoolerClass = null; }
                    // When the recreated object still fails, the mode goes back to eInit, so the
                    // block below picks the executable found on the first run, or eFailed if there
                    // is none.
                    if (_ITIPrintSpoolerClass == null || _NoResp <= 0)
                    {
                        _ITIPrintSpoolerClass = null;
                        _PrintSpoolerUse = enumPrintSpoolerCalls.eInit;
                    }
                }
            }

            // Reached on the first run when the COM class could not be created, or after a COM
            // object has stopped answering.
            if (_PrintSpoolerUse == enumPrintSpoolerCalls.eInit)
            {
                if (string.IsNullOrEmpty(_PrintSpoolerExeLocation))
                    _PrintSpoolerUse = enumPrintSpoolerCalls.eFailed; //no ref - no exe - fail!
                else
                    _PrintSpoolerUse = enumPrintSpoolerCalls.eUseShell; //no ref but exe found - use it
            }

            if (_PrintSpoolerUse == enumPrintSpoolerCalls.eUseReference || _PrintSpoolerUse == enumPrintSpoolerCalls.eUseShell)
                _Rtn = 0;

            return _Rtn;
        }

        /// <summary>
        /// Chooses a free spool file name with the .tmp extension, using Build_File_Pre when
        /// buildTempFile is true and Temporary_File_Pre otherwise; for example ITIBSpoolFile0.tmp
        /// for a first build file. Returns 0 with the path in outputFile, or ITFileWriteFailed with
        /// outputFile null. Nothing is created on disk.
        /// </summary>
        private short SpoolFile(string temporaryFileFolder, out string outputFile, bool buildTempFile)
        {
            short _Rtn = CErrorCodes.ITFileWriteFailed; //Error writing the temporary spool file used by the print server
            outputFile = null;

            string _PrePend = buildTempFile ? Build_File_Pre : Temporary_File_Pre;
            if (!NewFileName(temporaryFileFolder, out outputFile, _PrePend, Temporary_File_Ext)) outputFile = null;

            if (!string.IsNullOrEmpty(outputFile))
                _Rtn = 0;

            return _Rtn;
        }

        /// <summary>
        /// Maps each field name a design uses to the project's clsField with the same Description;
        /// the first match wins. Returns null, not an empty dictionary, when the design is unknown
        /// or has no fields, so callers test for null. _Projects[project] is reached only after
        /// DesignFieldNames returned fields, which requires the project to be loaded. A design
        /// field with no match in the project is left out.
        /// </summary>
        public Dictionary<string, clsField> DesignFields(string project, string design, bool skipLinkedDesigns)
        {
            Dictionary<string, clsField> _Fields = null;
            FieldDefinition[] _DesignFields = DesignFieldNames(project, design, skipLinkedDesigns);
            if (_DesignFields != null && _DesignFields.Length > 0)
            {
                _Fields = new Dictionary<string, clsField>();
                foreach (FieldDefinition _DesignField in _DesignFields)
                {
                    foreach (clsField _Field in _Projects[project]._Fields.Values)
                        if (_Field.Description.Equals(_DesignField.Name))
                        {
                            _Fields.Add(_DesignField.Name, _Field);
                            break;
                        }
                }
            }
            return _Fields;
        }

        /// <summary>
        /// Writes one design's spool file. It first builds a list of record strings: an H header
        /// with the current date (MM/DD/YYYY) and time (HH:MM:SS); T, P, S and O records holding
        /// the design name, a registry path, the description and the printer; and an N record with
        /// copies, pause seconds, action type and the T/F image-delete flag. Each print record then
        /// adds a C marker followed by its D records, and a final h closes the list. Returns
        /// ITFieldNotFound when the design has no fields, and ITFileWriteFailed on any exception,
        /// including a null sSpoolDescription or sDestinationPrinter.
        /// </summary>
        private short BuildSpoolFile(string project, string design, bool bOutputAsDesignerData, string sSpoolDescription, int iStartingRecordNumber, int iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> Data, string temporaryFileFolder, string outputFile)
        {
            short _Rtn = CErrorCodes.ITFileWriteFailed; //Error writing the temporary spool file used by the print server
            Dictionary<string, clsField> Fields = DesignFields(project, design, true);
            if (Fields == null)
            {
                _Rtn = CErrorCodes.ITFieldNotFound; //field definition error
                return _Rtn;
            }
            // Each record is written as 64 bytes: a 2-byte prefix of '>' and a zero byte, then 62
            // bytes of record text, cut at 62 or padded with zeros.
            int _RecordSize = 62;
            int _PrefixSize = 2; //(byte)'>',(byte)'\0'
            // Copy counts below 1 are raised to 1, so 0 or a negative value still prints one copy.
            if (iNumCopies < 1) iNumCopies = 1;
            int iPauseSeconds = 0;
            int iActionType = 1;

            try
            {
                List<string> _ToOutput = new List<string>();
                _ToOutput.Add(String.Format("H{0}INFOTrieve{0}3:00:00{0}Spool{0}{1}{0}{2}", (char)0, string.Format("{0}/{1}/{2}", DateTime.Now.Month.ToString("00"), DateTime.Now.Day.ToString("00"), DateTime.Now.Year.ToString("0000")), string.Format("{0}:{1}:{2}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"))));
                // Text is cut into 45-character chunks, which keeps T, P, S and O records at 47
                // characters at most, within the 62-byte limit. A 100-character design name gives
                // three T records of 45, 45 and 10 characters. An empty string gives no record at
                // all.
                for (int _Index = 0; _Index < design.Length; _Index = _Index + 45)
                    _ToOutput.Add(string.Format("T{0}{1}", (char)0, design.Substring(_Index, Math.Min(design.Length - _Index, 45))));
                string sRegPath = "Software\\Contoso\\IDsPlus\\";
                for (int _Index = 0; _Index < sRegPath.Length; _Index = _Index + 45)
                    _ToOutput.Add(string.Format("P{0}{1}", (char)0, sRegPath.Substring(_Index, Math.Min(sRegPath.Length - _Index, 45))));
                for (int _Index = 0; _Index < sSpoolDescription.Length; _Index = _Index + 45)
                    _ToOutput.Add(string.Format("S{0}{1}", (char)0, sSpoolDescription.Substring(_Index, Math.Min(sSpoolDescription.Length - _Index, 45))));
                // Values are separated by a zero char. With 2 copies and deletion off, the record
                // holds N, then "2", "0", "1" and "F", each after a zero char.
                _ToOutput.Add(string.Format("N{0}{1}{0}{2}{0}{3}{0}{4}", (char)0, iNumCopies, iPauseSeconds, iActionType, bForceDeleteRecordImages?"T":"F"));
                for (int _Index = 0; _Index < sDestinationPrinter.Length; _Index = _Index + 45)
                    _ToOutput.Add(string.Format("O{0}{1}", (char)0, sDestinationPrinter.Substring(_Index, Math.Min(sDestinationPrinter.Length - _Index, 45))));

                // Record numbers start at iStartingRecordNumber and rise by one for each
                // CPrintData, even an entry that produces no D records, so a number always matches
                // the entry's position in Data.
                int currentRecordNo = iStartingRecordNumber;
                _Rtn = 0;   //success
                foreach (CPrintData _Data in Data)
                {
                    _ToOutput.Add(string.Format("C{0}", (char)0));
                    if (_Data.TextData != null)
                        foreach (string _Key in _Data.TextData.Keys)
                        {
                            string _CleanKey = _Key;
                            // Only keys matching a field of this design are written; other keys in
                            // TextData are skipped. Each D record carries the record number, the
                            // field's FieldIndex and one chunk of at most 45 characters. A
                            // 60-character value at record 5, field 3 gives two D records, with
                            // chunks of 45 and 15 characters.
                            if (Fields.ContainsKey(_CleanKey))
                                for (int _Index = 0; _Index < _Data.TextData[_CleanKey].Data.Length; _Index = _Index + 45)
                                    _ToOutput.Add(string.Format("D{0}{1}{0}{2}{0}{3}", (char)0, currentRecordNo, Fields[_CleanKey].FieldIndex, _Data.TextData[_CleanKey].Data.Substring(_Index, Math.Min(_Data.TextData[_CleanKey].Data.Length - _Index, 45))));
                        }
                    if (_Data.ByteData != null)
                        foreach (string _Key in _Data.ByteData.Keys)
                        {
                            string _CleanKey = _Key;
                            if (Fields.ContainsKey(_CleanKey))
                                if (_Data.ByteData[_CleanKey].Data != null && _Data.ByteData[_CleanKey].Data.Length > 0)
                                {
                                    // Binary values are sent as text with a "Base64:" marker and
                                    // chunked like text. A null or zero-length array writes
                                    // nothing.
                                    string data = "Base64:" + Convert.ToBase64String(_Data.ByteData[_CleanKey].Data);
                                    for (int _Index = 0; _Index < data.Length; _Index = _Index + 45)
                                        _ToOutput.Add(string.Format("D{0}{1}{0}{2}{0}{3}", (char)0, currentRecordNo, Fields[_CleanKey].FieldIndex, data.Substring(_Index, Math.Min(data.Length - _Index, 45))));
                                }
                        }
                    currentRecordNo++;
                }
                if (_Rtn == 0)
                {   //there wasn't any problem packing the data
                    _ToOutput.Add(String.Format("h{0}", (char)0));
                    try
                    {
                        // prefix holds '>' followed by zeros. Its first two bytes form the record
                        // prefix, and the bytes from _PrefixSize onward supply up to 62 zero bytes
                        // of padding.
                        byte[] prefix = new byte[_RecordSize + _PrefixSize];
                        Array.Clear(prefix, 0, _RecordSize + _PrefixSize);
                        prefix[0] = (byte)'>';
                        // CreateNew throws if the file already exists; the inner catch then turns
                        // that into ITFileWriteFailed.
                        FileStream fs = new FileStream(outputFile, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write, System.IO.FileShare.None);
                        foreach (string _string in _ToOutput)
                        {
                            fs.Write(prefix, 0, _PrefixSize);
                            char[] charArr = _string.ToCharArray();
                            byte[] bytes = new byte[charArr.Length];
                            // Each char is cast to a byte, so only its low 8 bits are written.
                            // ASCII text and Base64 come through unchanged.
                            for (int _Index = 0; _Index < charArr.Length; _Index++)
                                bytes[_Index] = (byte)charArr[_Index];
                            // Text longer than 62 bytes is cut, not split: only its first 62 bytes
                            // reach the file.
                            fs.Write(bytes, 0, Math.Min(bytes.Length, _RecordSize));
                            if (_RecordSize > bytes.Length)
                                fs.Write(prefix, _PrefixSize, _RecordSize - bytes.Length);
                        }
                        fs.Flush();
                        fs.Close();
                    }
                    catch { _Rtn = CErrorCodes.ITFileWriteFailed; } //error writing file
                }
            }
            catch { _Rtn = CErrorCodes.ITFileWriteFailed; }

            return _Rtn;
        }

        /// <summary>
        /// Moves the finished build file to a fresh Temporary_File_Pre name in the same folder and
        /// hands it to the spooler. In eUseReference mode the COM object is given the folder,
        /// prefix and extension as its auto-loop settings; if it reports back different settings,
        /// the file is passed to it directly with NewSpoolFile. In eUseShell mode the executable is
        /// started with the same settings as arguments, and success means ShellExecute returned
        /// above 32. On any failure both the build file and the moved file are deleted.
        /// </summary>
        private short SendSpoolFile(string temporaryFileFolder, string outputFile)
        {
            short _Rtn = CErrorCodes.ITFileWriteFailed; //Error writing the temporary spool file used by the print server
            string _Location = null;
            if (_PrintSpoolerUse == enumPrintSpoolerCalls.eUseReference || _PrintSpoolerUse == enumPrintSpoolerCalls.eUseShell)
            {
                try
                {
                    // Uses the same fallback as NewFileName, so _PathToUse is the folder SpoolFile
                    // picks the name in, even when temporaryFileFolder is empty.
                    string _PathToUse = temporaryFileFolder;
                    if (string.IsNullOrEmpty(_PathToUse))
                        _PathToUse = Path.GetTempPath();

                    _Rtn = SpoolFile(temporaryFileFolder, out _Location, false);
                    if (_Rtn == 0)
                    {
                        // After the move the build file no longer exists, so the cleanup below
                        // checks each path with File.Exists.
                        File.Move(outputFile, _Location);

                        if (_PrintSpoolerUse == enumPrintSpoolerCalls.eUseReference)
                        {
                            int _NoResp = _ITIPrintSpoolerClass.GetID();
                            _ITIPrintSpoolerClass.SetAutoLoopProcessing(_PathToUse, Temporary_File_Pre, Temporary_File_Ext);
                            if (!_PathToUse.Equals(_ITIPrintSpoolerClass.GetAutoLoopPath()) ||
                                    !Temporary_File_Pre.Equals(_ITIPrintSpoolerClass.GetAutoLoopFilePrefix()) ||
                                    !Temporary_File_Ext.Equals(_ITIPrintSpoolerClass.GetAutoLoopFileSuffex()))
                            {
                                _ITIPrintSpoolerClass.NewSpoolFile(_Location);
                            }
                            // Reached whenever none of the COM calls above throw.
                            _Rtn = 0; //success
                        }
                        else
                        {
                            if (ShellExecute(IntPtr.Zero, "open", _PrintSpoolerExeLocation,
                                    string.Format("/AUTOLOOPPATH{0} /AUTOLOOPPREFIX{1} /AUTOLOOPSUFFEX{2} /AUTOLOOPCALLED", _PathToUse, Temporary_File_Pre, Temporary_File_Ext),
                                    Path.GetDirectoryName(_PrintSpoolerExeLocation), ShowCommands.SW_SHOWNORMAL).ToInt32() > 32) _Rtn = 0;
                        }
                    }
                }
                catch { }
            }
            // Also runs when the mode is eFailed or eInit. In that case no name was chosen, so
            // only the build file exists and is removed.
            if (_Rtn != 0)
            {
                try
                {
                    if (File.Exists(outputFile)) File.Delete(outputFile);
                    if (!string.IsNullOrEmpty(_Location)) if (File.Exists(_Location)) File.Delete(_Location);
                }
                catch { }
            }

            return _Rtn;
        }

        /// <summary>
        /// Removes every character listed by Path.GetInvalidPathChars from a registry path before
        /// it is used as a file name. Each invalid character is first turned into a tab, and then
        /// every tab is removed.
        /// </summary>
        private String SafeFileName(string file)
        {
            string _Rtn = file;
            if (!String.IsNullOrEmpty(_Rtn)) //replace invalid characters with empty strings.
            {
                Char[] up1 = System.IO.Path.GetInvalidPathChars();
                foreach (Char c in up1)
                {
                    string _Replace = _Rtn.Replace(c, '\t');
                    if (!_Rtn.Equals(_Replace)) _Rtn = _Replace.Replace(String.Format("\t"), "");
                }
            }
            return _Rtn;
        }
        #endregion
    }
}
