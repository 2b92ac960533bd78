/*
 * Drives badge printing through an IDDesignReader: it lists design projects and badges, tracks the
 * selected project and badge, collects field values into print records, and hands them to the
 * reader's QuickPrint. The expected order is to select a project and badge, open output, add field
 * data and call NextRecord for each record, then close output, which prints and resets. While
 * output is open, selection calls are refused. Pending values live in _RecordData and finished
 * records in _Records until close or cancel. The Support flags hide Incident and PASV projects
 * from the lists, and the selected project decides which field mapping is loaded when output
 * opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Forms;
using System.IO;

using Elledor.App.Common.Validate;
using Elledor.Common.Mapping;
using Elledor.Common.BadgePrinting.IDDesignReader;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// The short-returning methods report 0 on success and a CErrorCodes value otherwise; the bool
    /// wrappers only test for 0.
    /// </summary>
    class CIDDesigner : IBadgePrinting, IPrintControl, Elledor.App.Common.Validate.Interfaces.ISupportedContent, IQuickPrint
    {
        /// <summary>
        /// CloseOutput passes this to shortCloseOutput; nothing in this class assigns it, so it
        /// stays empty.
        /// </summary>
        private string _Platform = string.Empty;
        #region IDDesigner
        /// <summary>
        /// Created lazily by the SupportedOutput getter, which AvailableProjects, Projects and
        /// Refresh reach before they use the reader.
        /// </summary>
        private IDDesignReader.IDDesignReader _IDDesignReader = null;
        /// <summary>
        /// Set once, on the first read of SupportedOutput, and not recomputed by later refreshes.
        /// </summary>
        public bool _SupportedOutput = false;
        public bool SupportedOutput
        {
            get
            {
                // The first read builds and refreshes the reader; output counts as supported only
                // if the reader then reports at least one project name.
                if (_IDDesignReader == null)
                {
                    _IDDesignReader = new IDDesignReader.IDDesignReader();
                    _IDDesignReader.Refresh();
                    string[] p = _IDDesignReader.ProjectNames();
                    if (p != null && p.Length > 0)
                        _SupportedOutput = true;
                }

                return _SupportedOutput;
            }
        }

        /// <summary>
        /// Refreshes only when the reader exists and had projects; an unsupported reader is not
        /// refreshed again.
        /// </summary>
        public void Refresh()
        {
            if (SupportedOutput)
               _IDDesignReader.Refresh();
        }

        /// <summary>
        /// Starts from every project the reader lists and removes each Incident or PASV project
        /// whose category is switched off. For example, with SupportEquipment false,
        /// SupportsEquipment reads false, so both IncidentETag and PASVE are dropped while the
        /// other names stay.
        /// </summary>
        public List<string> Projects()
        {
            List<string> p = AvailableProjects();
            // Assignment
            if (p.Contains("IncidentATag"))
            if (!SupportsAssignments)
                p.Remove("IncidentATag");
            // Teams
            if (p.Contains("IncidentTTag"))
                if (!SupportsTeams)
                    p.Remove("IncidentTTag");
            // Equipment
            if (p.Contains("IncidentETag"))
                if (!SupportsEquipment)
                    p.Remove("IncidentETag");
            if (p.Contains("PASVE"))
                if (!SupportsEquipment)
                    p.Remove("PASVE");
            // Evacuees
            if (p.Contains("IncidentPTag"))
                if (!SupportsEvacuees)
                    p.Remove("IncidentPTag");
            // People
            if (p.Contains("IncidentRTag"))
                if (!SupportsPeople)
                    p.Remove("IncidentRTag");
            if (p.Contains("PASV"))
                if (!SupportsPeople)
                    p.Remove("PASV");
            return p;
        }
        /// <summary>
        /// Lists installed printer names from System.Drawing.Printing; the list is empty when none
        /// are installed.
        /// </summary>
        public List<string> Printers()
        {
            List<string> p = new List<string>();

            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                p.Add(printer);
            return p;
        }

        public bool SelectProject(string sProject)
        {
            // True only when shortSelectProject returns 0.
            return shortSelectProject(sProject) == 0;
        }

        /// <summary>
        /// Empty until a project is selected; after that, the design names the reader holds for
        /// that project.
        /// </summary>
        public List<string> Badges()
        {
            List<string> p = new List<string>();
            if (!String.IsNullOrEmpty(SelectedProject()))
                p = new List<string>(_IDDesignReader.DesignNames(SelectedProject()));
            return p;
        }

        public bool SelectBadge(string sBadge)
        {
            return shortSelectBadge(sBadge) == 0;
        }

        public bool OpenOutput()
        {
            return shortOpenOutput() == 0;
        }

        /// <summary>
        /// Snapshots the pending record with CloneMe, then clears it so the next shortAddData calls
        /// start a new record. Returns false and queues nothing when output is not open.
        /// </summary>
        public bool NextRecord()
        {
            bool result = false;
            if (SpoolerOpened())
            {
                _Records.Add(_RecordData.CloneMe());
                _RecordData.Clear();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Spool settings for QuickPrint. shortOpenOutput resets them to these defaults on each
        /// open, and the six-argument overload then overwrites them.
        /// </summary>
        private bool _bOutputAsDesignerData = false;
        private string _sSpoolDescription = String.Empty;
        private int _iStartingRecordNumber = 1;
        private int _iNumCopies = 1;
        private bool _bForceDeleteRecordImages = false;
        private string _sDestinationPrinter = String.Empty;
        public bool OpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
        {
            return shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter) == 0;
        }

        private bool _SpoolerOpened = false;
        /// <summary>
        /// Finished records, queued by NextRecord and handed to QuickPrint on close.
        /// </summary>
        private List<App.Common.Validate.CPrintData> _Records = new List<App.Common.Validate.CPrintData>();
        /// <summary>
        /// Drops both the pending and the queued records and closes output without printing; does
        /// nothing when output is not open.
        /// </summary>
        public void CancelOutput()
        {
            if (SpoolerOpened())
            {
                _RecordData.Clear();
                _Records.Clear();
                _SpoolerOpened = false;
            }
        }

        /// <summary>
        /// Prints the queued records through shortCloseOutput, passing _Platform.
        /// </summary>
        public bool CloseOutput()
        {
            return shortCloseOutput(_Platform) == 0;
        }

        public bool SpoolerOpened()
        {
            return _SpoolerOpened;
        }

        private string _SelectedProject = String.Empty;
        private string _SelectedBadge = String.Empty;

        public string SelectedProject()
        {
            return _SelectedProject;
        }

        public string SelectedBadge()
        {
            return _SelectedBadge;
        }

        /// <summary>
        /// Returns 1 when no badge is selected; otherwise returns the count the reader reports for
        /// the selected project and badge.
        /// </summary>
        public int NumberOfRecords()
        {
            int p = 1;
            if (!String.IsNullOrEmpty(_SelectedBadge))
                p = _IDDesignReader.NumberOfRecords(_SelectedProject, _SelectedBadge);
            return p;
        }
        #endregion

        #region CControl
        /// <summary>
        /// Set by shortLoadMappedFields when output opens; null until the first open.
        /// </summary>
        private CMappedFields _MappedFields = null;
        public CMappedFields MappedFields
        {
            get
            {
                return _MappedFields;
            }
        }

        /// <summary>
        /// Null when no mapping has been loaded yet.
        /// </summary>
        public System.Data.DataTable Table
        {
            get
            {
                DataTable p = null;
                if (_MappedFields != null)
                    p = _MappedFields.Table;
                return p;
            }
        }

        /// <summary>
        /// Looks in the selected project first, then in each listed project in order, and takes the
        /// first one that has a design named sBadge. Returns an empty list when no project has it.
        /// </summary>
        public List<FieldDefinition> FieldsOnBadge(string sBadge)
        {
            List<FieldDefinition> fieldDefinitions = new List<FieldDefinition>();
            string sProject = string.Empty;
            string sDesign = string.Empty;
            if (Badges().Contains(sBadge))
            {
                sDesign = sBadge;
                sProject = SelectedProject();
            }
            else
            {
                foreach (string p in Projects())
                {
                    if (Array.IndexOf(_IDDesignReader.DesignNames(p), sBadge) >= 0)
                    {
                        sProject = p;
                        sDesign = sBadge;
                        break;
                    }
                }
            }
            if (!String.IsNullOrEmpty(sProject) && !String.IsNullOrEmpty(sDesign))
                fieldDefinitions = new List<FieldDefinition>(_IDDesignReader.DesignFieldNames(sProject, sDesign, false));
            return fieldDefinitions;
        }

        public string RecordDescription(App.Common.Validate.CPrintData data)
        {
            return _IDDesignReader.RecordDescription(data);
        }

        /// <summary>
        /// Returns ITDeviceInProcess while output is open, and also when sProject is not in
        /// Projects(). In both cases a hidden or unknown project leaves the current selection as it
        /// was.
        /// </summary>
        public short shortSelectProject(string sProject)
        {
            short err = CErrorCodes.ITDeviceInProcess;
            if (!_SpoolerOpened)
            if (Projects().Contains(sProject))
            {
                _SelectedProject = sProject;
                err = 0;
            }
            return err;
        }

        /// <summary>
        /// If the badge is not a design of the selected project, the first listed project that
        /// holds it becomes the selected project too. Returns ITDeviceInProcess when output is open
        /// or no project has the badge, and keeps the old selection.
        /// </summary>
        public short shortSelectBadge(string sBadge)
        {
            short err = CErrorCodes.ITDeviceInProcess;
            if (!_SpoolerOpened)
            {
                if (Badges().Contains(sBadge))
                {
                    _SelectedBadge = sBadge;
                    err = 0;
                }
                else
                {
                    foreach (string p in Projects())
                    {
                        if (Array.IndexOf(_IDDesignReader.DesignNames(p), sBadge) >= 0)
                        {
                            _SelectedProject = p;
                            _SelectedBadge = sBadge;
                            err = 0;
                            break;
                        }
                    }
                }
            }
            return err;
        }

        public short shortOpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber,
                              short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
        {
            // The open runs first, so a failed open leaves the stored settings untouched; the
            // given settings are stored only after success.
            short err = shortOpenOutput();
            if (err == 0)
            {
                _bOutputAsDesignerData = bOutputAsDesignerData;
                _sSpoolDescription = sSpoolDescription;
                _iStartingRecordNumber = iStartingRecordNumber;
                _iNumCopies = iNumCopies;
                _bForceDeleteRecordImages = bForceDeleteRecordImages;
                _sDestinationPrinter = sDestinationPrinter;
            }
            return err;
        }

        /// <summary>
        /// Needs a selected badge and closed output; otherwise it returns ITBadgeFileNotSelected or
        /// ITDeviceInProcess.
        /// </summary>
        public short shortOpenOutput()
        {
            short err = CErrorCodes.ITBadgeFileNotSelected;
            if (!String.IsNullOrEmpty(SelectedBadge()))
            {
                if (_SpoolerOpened)
                    err = CErrorCodes.ITDeviceInProcess;
                else
                {
                    // Resets the spool settings so a plain open never reuses values from an
                    // earlier six-argument open.
                    _bOutputAsDesignerData = false;
                    _sSpoolDescription = String.Empty;
                    _iStartingRecordNumber = 1;
                    _iNumCopies = 1;
                    _bForceDeleteRecordImages = false;
                    _sDestinationPrinter = String.Empty;
                    // The open flag is set after the mapping loads. An unknown project throws
                    // from shortLoadMappedFields.
                    err = shortLoadMappedFields(SelectedProject());
                    _SpoolerOpened = true;
                }
            }
            return err;
        }

        public short shortAddData(string sFieldName, string sValue)
        {
            return shortAddData(sFieldName, sValue, false);
        }

        /// <summary>
        /// Writes one field into the pending record and replaces any earlier value for the same
        /// field name. Returns ITSpoolFileNotOpened when output is closed.
        /// </summary>
        public short shortAddData(string sFieldName, string sValue, bool CopyOfImageFiles)
        {
            short err = CErrorCodes.ITSpoolFileNotOpened;
            bool bIsFile = false;
            // When copying is requested, only fields the design types as Photo or Delete Photo
            // count as files.
            if (CopyOfImageFiles)
            {
                Dictionary<string, clsField> designFields = _IDDesignReader.DesignFields(SelectedProject(), SelectedBadge(), false);
                if (designFields.ContainsKey(sFieldName))
                    if (designFields[sFieldName].FieldType == "Delete Photo" || designFields[sFieldName].FieldType == "Photo")
                    bIsFile = true;
            }
            if (SpoolerOpened())
            {
                if (bIsFile && !String.IsNullOrEmpty(sValue))
                {
                    // The file is copied to a new temp file and the record stores that path; if
                    // the copy fails, the original path is kept.
                    string temporaryFileFN = CopyFile(sValue, string.Empty);
                    if (!String.IsNullOrEmpty(temporaryFileFN))
                       sValue = temporaryFileFN;
                }
                if (_RecordData.TextData == null)
                {
                    _RecordData.TextData = new Dictionary<string, CTextData>();
                }
                if (_RecordData.TextData.ContainsKey(sFieldName))
                    _RecordData.TextData[sFieldName] = new CTextData(sValue);
                else
                    _RecordData.TextData.Add(sFieldName, new CTextData(sValue));
                err = 0;
            }
            return err;
        }

        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data)
        {
            return shortAddData(sFieldName, dataType, dataFormat, data, false);
        }

        /// <summary>
        /// Works like the two-string overload, but also keeps the data type and format alongside
        /// the value.
        /// </summary>
        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data, bool CopyOfImageFiles)
        {
            short err = CErrorCodes.ITSpoolFileNotOpened;
            bool bIsFile = false;
            if (CopyOfImageFiles)
            {
                Dictionary<string, clsField> designFields = _IDDesignReader.DesignFields(SelectedProject(), SelectedBadge(), false);
                if (designFields.ContainsKey(sFieldName))
                    if (designFields[sFieldName].FieldType == "Delete Photo" || designFields[sFieldName].FieldType == "Photo")
                        bIsFile = true;
            }
            if (SpoolerOpened())
            {
                if (bIsFile && !String.IsNullOrEmpty(data))
                {
                    string temporaryFileFN = CopyFile(data, string.Empty);
                    if (!String.IsNullOrEmpty(temporaryFileFN))
                        data = temporaryFileFN;
                }
                if (_RecordData.TextData == null)
                {
                    _RecordData.TextData = new Dictionary<string, CTextData>();
                }
                if (_RecordData.TextData.ContainsKey(sFieldName))
                    _RecordData.TextData[sFieldName] = new CTextData(dataType, dataFormat, data);
                else
                    _RecordData.TextData.Add(sFieldName, new CTextData(dataType, dataFormat, data));
                err = 0;
            }
            return err;
        }

        /// <summary>
        /// Byte data goes into ByteData, separate from TextData, and never gets a file copy; a
        /// repeated field name replaces the earlier bytes.
        /// </summary>
        public short shortAddData(string sFieldName, string dataType, string dataFormat, byte[] data)
        {
            short err = CErrorCodes.ITSpoolFileNotOpened;
            if (SpoolerOpened())
            {
                if (_RecordData.ByteData == null)
                {
                    _RecordData.ByteData = new Dictionary<string, CByteData>();
                }
                if (_RecordData.ByteData.ContainsKey(sFieldName))
                    _RecordData.ByteData[sFieldName] = new CByteData(dataType, dataFormat, data);
                else
                    _RecordData.ByteData.Add(sFieldName, new CByteData(dataType, dataFormat, data));
                err = 0;
            }
            return err;
        }

        public short shortCloseOutput()
        {
            return shortCloseOutput(string.Empty);
        }


        /// <summary>
        /// Prints everything gathered and resets the spool state on success. A failed QuickPrint
        /// keeps output open with its records, so close can be retried or the output cancelled.
        /// </summary>
        public short shortCloseOutput(string platform)
        {
            short err = CErrorCodes.ITSpoolFileNotOpened;
            if (SpoolerOpened())
            {
                // Mapped table rows are used only when no record was queued by hand. Each row
                // becomes one record, and each non-null cell is stored under the design field its
                // column maps to. Example: under PASV, a column named Photo is stored as Photo 1.
                if (_MappedFields.Table != null && _MappedFields.Table.Rows.Count > 0 && _Records.Count <= 0)
                {
                    foreach (DataRow tableRow in _MappedFields.Table.Rows)
                    {
                        foreach (DataColumn columnHeading in _MappedFields.Table.Columns)
                        {
                            // An exception on a cell is swallowed; that field is left out of the
                            // record while the rest of the row is still added.
                            try
                            {
                                if (tableRow[columnHeading.ColumnName] != DBNull.Value)
                                    shortAddData(_MappedFields.Mapping.Fields[columnHeading.ColumnName].ToFieldName, tableRow[columnHeading.ColumnName].ToString());
                            }
                            catch { }
                        }
                        // Each row is closed into its own record, even if none of its cells were
                        // stored.
                        NextRecord();
                    }
                }
                // Queues a record that was filled but not yet passed to NextRecord, so the last
                // record is not lost.
                if (_RecordData.Count > 0)
                    NextRecord();
                // With no records at all, close succeeds without printing. QuickPrint is given no
                // temporary file folder here.
                if (_Records.Count > 0)
                    err = QuickPrint(SelectedProject(), SelectedBadge(), _bOutputAsDesignerData, _sSpoolDescription, _iStartingRecordNumber,
                                     _iNumCopies, _bForceDeleteRecordImages, _sDestinationPrinter, _Records, null);
                else err = 0;

                if (err == 0)
                {
                    _SpoolerOpened = false;
                    _RecordData.Clear();
                    _Records.Clear();
                }
            }
            return err;
        }

        public string ReturnCodeDescription(short error)
        {
            return CErrorCodes.ReturnCodeDescription(error);
        }
        #endregion

        #region Descendents
        /// <summary>
        /// The record being filled by shortAddData; NextRecord clones it and then clears it.
        /// </summary>
        private App.Common.Validate.CPrintData _RecordData = new App.Common.Validate.CPrintData();
        private bool _SupportAssignments = true;
        private bool _SupportTeams = true;
        private bool _SupportEquipment = true;
        private bool _SupportEvacuees = true;
        private bool _SupportPeople = true;
        /// <summary>
        /// Each setter re-runs project and badge selection against the new filter and ignores the
        /// results. A selection that no longer passes stays unchanged, while SelectBadge may move
        /// the project to another one that holds the badge.
        /// </summary>
        public bool SupportAssignments
        {
            get { return _SupportAssignments; }
            set 
            {
                _SupportAssignments = value;
                SelectProject(_SelectedProject);
                SelectBadge(_SelectedBadge);
            }
        }
        public bool SupportTeams
        {
            get { return _SupportTeams; }
            set
            {
                _SupportTeams = value;
                SelectProject(_SelectedProject);
                SelectBadge(_SelectedBadge);
            }
        }
        public bool SupportEquipment
        {
            get { return _SupportEquipment; }
            set
            {
                _SupportEquipment = value;
                SelectProject(_SelectedProject);
                SelectBadge(_SelectedBadge);
            }
        }
        public bool SupportEvacuees
        {
            get { return _SupportEvacuees; }
            set
            {
                _SupportEvacuees = value;
                SelectProject(_SelectedProject);
                SelectBadge(_SelectedBadge);
            }
        }
        public bool SupportPeople
        {
            get { return _SupportPeople; }
            set
            {
                _SupportPeople = value;
                SelectProject(_SelectedProject);
                SelectBadge(_SelectedBadge);
            }
        }
        /// <summary>
        /// True only when the flag is set and the reader lists the matching project, so a
        /// switched-on flag still reads false when that project is absent.
        /// </summary>
        public bool SupportsAssignments
        {
            get { if (_SupportAssignments && AvailableProjects().Contains("IncidentATag")) return _SupportAssignments; else return false; }
        }
        public bool SupportsTeams
        {
            get { if (_SupportTeams && AvailableProjects().Contains("IncidentTTag")) return _SupportTeams; else return false; }
        }
        public bool SupportsEquipment
        {
            get { if (_SupportEquipment && (AvailableProjects().Contains("IncidentETag") || AvailableProjects().Contains("PASVE"))) return _SupportEquipment; else return false; }
        }
        public bool SupportsEvacuees
        {
            get { if (_SupportEvacuees && AvailableProjects().Contains("IncidentPTag")) return _SupportEvacuees; else return false; }
        }
        public bool SupportsPeople
        {
            get { if (_SupportPeople && (AvailableProjects().Contains("IncidentRTag") || AvailableProjects().Contains("PASV"))) return _SupportPeople; else return false; }
        }

        /// <summary>
        /// Unfiltered project names; empty when output is unsupported.
        /// </summary>
        private List<string> AvailableProjects()
        {
            List<string> p = new List<string>();
            if (SupportedOutput)
                p = new List<string>(_IDDesignReader.ProjectNames());
            return p;
        }

        private bool LoadMappedFields(string sProject)
        {
            if (shortLoadMappedFields(sProject) == 0)
                return true;
            else
                return false;
        }
        private short shortLoadMappedFields(string sProject)
        {
            // Each known project gets its own mapping class, and some then retarget source fields
            // to the design's field names. Any other project throws ApplicationException instead
            // of returning an error code.
            short err = CErrorCodes.ITBadgeDataFileNotFound;
            if (sProject == "PASV")
            {
                // PASV sends Photo, Signature and DeptLogo to the design's photo slots, and the
                // Dept address and contact fields to FD names.
                _MappedFields = new CPersonnel();
                _MappedFields.Mapping.Fields["Photo"].ToFieldName = "Photo 1";
                _MappedFields.Mapping.Fields["Signature"].ToFieldName = "Photo 3";
                _MappedFields.Mapping.Fields["DeptLogo"].ToFieldName = "Photo 2";
                _MappedFields.Mapping.Fields["DeptState"].ToFieldName = "FDState";
                _MappedFields.Mapping.Fields["DeptStateCode"].ToFieldName = "FDStateCode";
                _MappedFields.Mapping.Fields["DeptCountry"].ToFieldName = "FDCountry";
                _MappedFields.Mapping.Fields["DeptCountryCode"].ToFieldName = "FDCountryCode";
                _MappedFields.Mapping.Fields["DeptZip"].ToFieldName = "FDZip";
                _MappedFields.Mapping.Fields["DeptAddr1"].ToFieldName = "FDAddr1";
                _MappedFields.Mapping.Fields["DeptAddr2"].ToFieldName = "FDAddr2";
                _MappedFields.Mapping.Fields["DeptCity"].ToFieldName = "FDCity";
                _MappedFields.Mapping.Fields["DeptFax"].ToFieldName = "FDFax";
                _MappedFields.Mapping.Fields["DeptPhone1"].ToFieldName = "FDPhone1";
                _MappedFields.Mapping.Fields["DeptPhone2"].ToFieldName = "FDPhone2";
                _MappedFields.Mapping.Fields["DeptURL"].ToFieldName = "FDURL";
                err = 0;
            }
            else if (sProject == "PASVE")
            {
                _MappedFields = new CEquipment();
                err = 0;
            }
            else if (sProject == "NASAR")
            {
                // NASAR maps the joined-word source names to the spaced names in the design, and
                // PHOTO_PATH to Photo 1.
                _MappedFields = new CNASAR();
                _MappedFields.Mapping.Fields["RecordNumber"].ToFieldName = "Record Number";
                _MappedFields.Mapping.Fields["CreateDate"].ToFieldName = "Create Date";
                _MappedFields.Mapping.Fields["PrintCount"].ToFieldName = "Print Count";
                _MappedFields.Mapping.Fields["LastPrintDate"].ToFieldName = "Last Print Date";
                _MappedFields.Mapping.Fields["LastPrintBadge"].ToFieldName = "Last Print Badge";
                _MappedFields.Mapping.Fields["DefaultBadge"].ToFieldName = "Default Badge";
                _MappedFields.Mapping.Fields["AutoCounter"].ToFieldName = "Auto Counter";
                _MappedFields.Mapping.Fields["AutoDuplicateCopy"].ToFieldName = "Auto Duplicate Copy";
                _MappedFields.Mapping.Fields["PHOTO_PATH"].ToFieldName = "Photo 1";
                err = 0;
            }
            else if (sProject == "IncidentRTag")
            {
                _MappedFields = new IncidentRTag();
                err = 0;
            }
            else if (sProject == "IncidentETag")
            {
                _MappedFields = new IncidentETag();
                err = 0;
            }
            else if (sProject == "IncidentPTag")
            {
                _MappedFields = new IncidentPTag();
                err = 0;
            }
            else if (sProject == "IncidentATag")
            {
                _MappedFields = new IncidentATag();
                err = 0;
            }
            else if (sProject == "IncidentTTag")
            {
                _MappedFields = new IncidentTTag();
                err = 0;
            }
            else
                throw new ApplicationException(String.Format("CIDsPlus LoadMappedFields Error: Project '{0}' not defined.", sProject));
            return err;
        }

        /// <summary>
        /// Passes straight through to the reader; shortCloseOutput calls it with the queued
        /// records.
        /// </summary>
        public short QuickPrint(string project, string design,
                                bool bOutputAsDesignerData, string sSpoolDescription, int iStartingRecordNumber,
                                int iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<App.Common.Validate.CPrintData> Data,
                                string temporaryFileFolder)
        {
            return _IDDesignReader.QuickPrint(project, design, bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber,
                                              iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, Data, temporaryFileFolder);
        }

        /// <summary>
        /// Returns the temp file's path, or null when file is null or when creating the temp file
        /// or the copy fails. The copy overwrites the fresh, empty temp file.
        /// </summary>
        private string CopyFile(string file, string temporaryFileFolder)
        {
            string temporaryFileFN = null;
            if (file != null)
            {
                try
                {
                    temporaryFileFN = Path.GetTempFileName();
                    File.Copy(file, temporaryFileFN, true);
                }
                catch
                {
                    temporaryFileFN = null;
                }
            }
            return temporaryFileFN;
        }
        #endregion
    }
}
