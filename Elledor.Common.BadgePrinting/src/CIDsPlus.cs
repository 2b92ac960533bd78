/*
 * Adapts a single badge-design form (frmIDsPlus) to the badge-printing interfaces: most public
 * members first call LoadForm, which creates that form on demand in a static field shared by all
 * instances, and then forward to it. A print job runs as select project and badge, open output
 * (which also builds the field mapping for the project the form reports as selected), add data
 * record by record, then close or cancel. Boolean methods report failure as false, while the
 * short-returning variants pass on the form's numeric codes and return -10000 when the form can't
 * be loaded. The caller-set Support switches and the projects the form offers together decide
 * which projects are listed.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.Common.Mapping;

namespace Elledor.Common.BadgePrinting
{
    class CIDsPlus : IBadgePrinting, IPrintControl, ISupportedContent
    {
        /// <summary>
        /// Turns the Int16 results of the short-prefixed methods into text through CErrorCodes.
        /// </summary>
        public string ReturnCodeDescription(Int16 error)
        {
            return CErrorCodes.ReturnCodeDescription(error);
        }

        /// <summary>
        /// Set once by the constructor from LoadForm; false means the form could not be created
        /// when this instance was built.
        /// </summary>
        private bool _SupportedOutput = true;

        /// <summary>
        /// Built by shortLoadMappedFields when output is opened and null until then; CloseOutput
        /// reads its Table and Mapping.
        /// </summary>
        private Mapping.CMappedFields _MappedFields = null;
        /// <summary>
        /// Static, so every instance shares one form; LoadForm creates it on demand and CleanUp
        /// closes it.
        /// </summary>
        private static frmIDsPlus _frm = null;

        /// <summary>
        /// Caller-set switches; the matching Supports properties combine each with whether the form
        /// offers a matching project.
        /// </summary>
        private bool _SupportAssignments = true;
        private bool _SupportTeams = true;
        private bool _SupportEquipment = true;
        private bool _SupportEvacuees = true;
        private bool _SupportPeople = true;

        public CIDsPlus()
        {
            SupportedOutput = LoadForm();
        }

        /// <summary>
        /// Returns true at once when the shared form already exists. Otherwise it creates and shows
        /// the form, then hides it again. If construction or Show throws, a partly built form is
        /// disposed and the field reset to null, the exception is traced (a tracing failure is
        /// ignored) and a message box is shown. Because _frm stays null, the next call tries again
        /// and can show the message again.
        /// </summary>
        private Boolean LoadForm()
        {
            Boolean bOK = false;

            if (_frm == null)
            {
                try
                {
                    _frm = new frmIDsPlus();

                    _frm.Show();

                    bOK = true;
                }
                catch (Exception ex)
                {
                    if (_frm != null)
                    {
                        _frm.Dispose();
                        _frm = null;
                    }

                    try
                    {
                        Trace.WriteLine(ex);
                    }
                    catch
                    { }

                    System.Windows.Forms.MessageBox.Show("Could not load IDsPlus.");
                    bOK = false;
                }

                if (_frm != null)
                    _frm.Hide();
            }
            else
                bOK = true;

            return bOK;
        }

        /// <summary>
        /// Static: closes the form shared by all instances and clears the field, so the next
        /// LoadForm on any instance builds a new one.
        /// </summary>
        public static void CleanUp()
        {
            if (_frm != null)
            {
                _frm.Close();
                _frm = null;
            }
        }

        /// <summary>
        /// Reflects only whether the form loaded during construction; later calls load or fail on
        /// their own.
        /// </summary>
        public bool SupportedOutput
        {
            get { return _SupportedOutput; }
            private set { _SupportedOutput = value; }
        }
		
		public void Refresh()
		{
		    if (!LoadForm())
                return;
            
			_frm.Refresh();
		}

        public void InitializeControl()
        {
            if (!LoadForm())
                return;
            
            _frm.InitializeControl();
		}

        /// <summary>
        /// Gives an empty list when the form can't be loaded, which makes every Supports property
        /// false.
        /// </summary>
        private List<string> AvailableProjects()
        {
            List<string> lProjects = new List<string>();

            if (LoadForm())
                lProjects = _frm.Projects();

            return lProjects;
        }

        /// <summary>
        /// Drops each project whose content type is switched off or not available. Equipment covers
        /// both IncidentETag and PASVE, and people covers both IncidentRTag and PASV, so with
        /// SupportEquipment false both equipment projects are removed. Names not listed here, such
        /// as NASAR, pass through untouched. Each Supports property asks the form for its project
        /// list again, so one call reads that list several times.
        /// </summary>
        public List<string> Projects()
        {
            List<string> projects = AvailableProjects();

            // IncidentTag
            if (projects.Contains("IncidentATag"))
                if (!SupportsAssignments)
                    projects.Remove("IncidentATag");

            if (projects.Contains("IncidentTTag"))
                if (!SupportsTeams)
                    projects.Remove("IncidentTTag");

            if (projects.Contains("IncidentETag"))
                if (!SupportsEquipment)
                    projects.Remove("IncidentETag");

            if (projects.Contains("PASVE"))
                if (!SupportsEquipment)
                    projects.Remove("PASVE");

            if (projects.Contains("IncidentPTag"))
                if (!SupportsEvacuees)
                    projects.Remove("IncidentPTag");

            // PAS
            if (projects.Contains("IncidentRTag"))
                if (!SupportsPeople)
                    projects.Remove("IncidentRTag");

            if (projects.Contains("PASV"))
                if (!SupportsPeople)
                    projects.Remove("PASV");

            return projects;
        }

        /// <summary>
        /// Reads the installed printers from the system print settings and does not need the form.
        /// </summary>
        public List<string> Printers()
        {
            List<string> printers = new List<String>();

            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                printers.Add(printer);

            return printers;
        }

        /// <summary>
        /// False when the form can't be loaded or the form rejects the project name.
        /// </summary>
        public bool SelectProject(string sProject)
        {
            Boolean bOK = false;

            if (!LoadForm())
                return bOK;
            
            if (_frm.SelectDataFile(sProject))
            {
                bOK = true;
            }

            return bOK;
        }
        /// <summary>
        /// -10000 marks a form that couldn't be loaded; any other value comes from the form.
        /// </summary>
        public Int16 shortSelectProject(string sProject)
        {
            if (!LoadForm())
                return -10000;

            return _frm.shortSelectDataFile(sProject);
        }

        /// <summary>
        /// Returns only the design names, or an empty list when the form can't be loaded.
        /// </summary>
        public List<string> Badges()
        {
            List<string> badges = new List<string>();

            if (!LoadForm())
                return badges;

            List<BadgeDesign> lBadges = _frm.BadgeDesigns();

            foreach (BadgeDesign badgeDesign in lBadges)
            {
                badges.Add(badgeDesign.Name);
            }

            return badges;
        }
        public bool SelectBadge(string sBadge)
        {
            if (!LoadForm())
                return false;

            return _frm.SelectBadgeFile(sBadge);
        }
        public Int16 shortSelectBadge(string sBadge)
        {
            if (!LoadForm())
                return -10000;

            return _frm.shortSelectBadgeFile(sBadge);
        }

        public string RecordDescription(CPrintData data)
        {
            return Elledor.Common.BadgePrinting.IDDesignReader.IDDesignReader.GetRecordDescription(data);
        }
        /// <summary>
        /// Empty list when the form can't be loaded.
        /// </summary>
        public List<FieldDefinition> FieldsOnBadge(string sBadge)
        {
            if (!LoadForm())
                return new List<FieldDefinition>();

            return _frm.FieldsOnBadge(sBadge);
        }

        /// <summary>
        /// Succeeds only if the form opens its output and a mapping exists for the project the form
        /// then reports as selected; a project with no mapping makes shortLoadMappedFields throw
        /// rather than return false.
        /// </summary>
        public bool OpenOutput()
        {
            if (!LoadForm())
                return false;

            Boolean bOK = _frm.OpenOutput();

            if (bOK)
            {
                bOK = LoadMappedFields(_frm.SelectedDataFile());
            }

            return bOK;
        }

        public Int16 shortOpenOutput()
        {
            if (!LoadForm())
                return -10000;

            Int16 r = _frm.shortOpenOutput();

            // Only a zero result from the form counts as success; the mapping load's code then
            // replaces it.
            if (r==0)
                r = shortLoadMappedFields(_frm.SelectedDataFile());

            return r;
        }

        /// <summary>
        /// This function is added to handle the output from the COM interface in the Badge Output application.
        /// </summary>
        /// <param name="bOutputAsDesignerData">The boolean displays if the output is in the form of datasets are designer data.</param>
        /// <param name="sSpoolDescription">The name of the job in the print queue.</param>
        /// <param name="iStartingRecordNumber">The starting record of the print job.</param>
        /// <param name="iNumCopies">the number of copies.</param>
        /// <param name="bForceDeleteRecordImages">Force deletion of temporary images that the IDDesigner uses.</param>
        /// <param name="sDestinationPrinter">The printer to open the spooler on.</param>
        /// <returns>Boolean to display successful creation of the job.</returns>
        public Boolean OpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, Int16 iStartingRecordNumber, Int16 iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
        {
            Boolean bOpened = false;
            if (!LoadForm())
                return bOpened;

            // Any exception, including the one thrown for a project without a mapping, is rethrown
            // as ApplicationException carrying only the original message, not the original
            // exception.
            try
            {
                bOpened = _frm.OpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
                if (bOpened)
                    bOpened = LoadMappedFields(_frm.SelectedDataFile());
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException(string.Format("CIDsPlus OpenOutput Error:\n{0}", ex.Message));
            }
            return bOpened;
        }
        public Int16 shortOpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, Int16 iStartingRecordNumber, Int16 iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
        {
            Int16 r = 0; 

            if (!LoadForm())
                return -10000;

            try
            {
                r = _frm.shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);

                if (r == 0)
                    r = shortLoadMappedFields(_frm.SelectedDataFile());
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException(string.Format("CIDsPlus OpenOutput Error:\n{0}", ex.Message));
            }
            return r;
        }

        /// <summary>
        /// Goes to the form without LoadForm, so it needs the form created by an earlier call such
        /// as OpenOutput; after CleanUp the field is null.
        /// </summary>
        public bool NextRecord()
        {
            return _frm.NextRecord();
        }

        public short shortAddData(string sFieldName, string sValue)
        {
            return shortAddData(sFieldName, sValue, false);
        }

        public short shortAddData(string sFieldName, string sValue, bool CopyOfImageFiles)
        {
            return _frm.shortAddData(sFieldName, sValue);
        }

        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data)
        {
            return _frm.shortAddData(sFieldName, data);
        }

        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data, bool CopyOfImageFiles)
        {
            return _frm.shortAddData(sFieldName, data);
        }

        /// <summary>
        /// Part of IPrintControl: the control takes images only from the
        /// clipboard, so image bytes go through it; other bytes are added as ISO-8859-1 text.
        /// </summary>
        public short shortAddData(string sFieldName, string dataType, string dataFormat, byte[] data)
        {
            // Image.FromStream throws ArgumentException when the bytes aren't a readable image,
            // which selects the text path. ISO-8859-1 turns each byte into exactly one character,
            // so bytes 0x41 0x42 become "AB". On the image path the clipboard's previous contents
            // are replaced. Other exception types pass out of the method.
            try
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(ms))
                    Clipboard.SetImage(image);
            }
            catch (ArgumentException)
            {
                return _frm.shortAddData(sFieldName, System.Text.Encoding.GetEncoding("iso-8859-1").GetString(data));
            }
            return _frm.shortAddImageFromClipboard(sFieldName, true);
        }

        public void CancelOutput()
        {
            if (!LoadForm())
                return;

            _frm.CancelOutput();
        }

        /// <summary>
        /// Before closing, writes every row of the mapped table into the spool: each non-null cell
        /// goes to the form field named by its mapping's ToFieldName. bOK turns true at the first
        /// accepted field, and from then on each new row starts with NextRecord, so leading rows
        /// with no accepted field share a record with the next row. Per-field exceptions, such as a
        /// column missing from the mapping, are swallowed. If nothing was added the output is
        /// cancelled and false returned. Needs _MappedFields set by OpenOutput.
        /// </summary>
        public bool CloseOutput()
        {
            Boolean bOK = false;

            if (LoadForm())
            {
                if (SpoolerOpened())
                {
                    if (_MappedFields.Table.Rows.Count > 0)
                    {
                        foreach (DataRow row in _MappedFields.Table.Rows)
                        {
                            if (bOK)
                                _frm.NextRecord();

                            foreach (DataColumn column in _MappedFields.Table.Columns)
                            {
                                try
                                {
                                    if (row[column.ColumnName] != DBNull.Value)
                                    {
                                        if (_frm.AddData(_MappedFields.Mapping.Fields[column.ColumnName].ToFieldName, row[column.ColumnName].ToString()))
                                            bOK = true;
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                    if (bOK)
                        bOK = _frm.CloseOutput();
                    else
                        _frm.CancelOutput();
                }
            }

            return bOK;
        }

        public short shortCloseOutput()
        {
            return shortCloseOutput(String.Empty);
        }
        
        /// <summary>
        /// Unlike CloseOutput it writes no mapped rows; it closes whatever the form has spooled.
        /// Returns -10000 when the form can't be loaded and ITSpoolFileNotOpened when no spool is
        /// open.
        /// </summary>
        public short shortCloseOutput(string platform)
        {
            short r = -10000;

            if (LoadForm())
            {
                if (SpoolerOpened())
                    r = _frm.shortCloseOutput();
                else
                    r = CErrorCodes.ITSpoolFileNotOpened;
            }

            return r;
        }
        
        /// <summary>
        /// False when the form can't be loaded.
        /// </summary>
        public bool SpoolerOpened()
        {
            if (!LoadForm())
                return false;

            return _frm.SpoolerOpened;
        }

        /// <summary>
        /// Empty string when the form can't be loaded.
        /// </summary>
        public string SelectedProject()
        {
            if (!LoadForm())
                return "";

            return _frm.SelectedDataFile();
        }

        public string SelectedBadge()
        {
            if (!LoadForm())
                return "";

            return _frm.SelectedBadgeFile();
        }

        public CMappedFields MappedFields
        {
            get { return _MappedFields; }
        }

        /// <summary>
        /// Null until a mapping has been loaded by opening output.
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

        /// <summary>
        /// Returns 1, not 0, when the form can't be loaded.
        /// </summary>
        public int NumberOfRecords()
        {
            if (!LoadForm())
                return 1;

            return _frm.NumberOfRecords();
        }

        /// <summary>
        /// Maps a zero code to true and any other code to false; an unknown project still throws.
        /// </summary>
        private bool LoadMappedFields(
            string sProject)
        {
            if (shortLoadMappedFields(sProject) == 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Replaces _MappedFields with the mapping class for the project name, matched exactly and
        /// case-sensitively. For PASV and NASAR it also renames target fields; ToFieldName is the
        /// name CloseOutput hands to the form, so for PASV the Photo column is written to form
        /// field "Photo 1". Every listed project returns 0; any other name, including an empty one,
        /// throws ApplicationException.
        /// </summary>
        private Int16 shortLoadMappedFields(string sProject)
        {
            Int16 r = CErrorCodes.ITBadgeDataFileNotFound;

            if (sProject == "PASV")
            {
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
                r = 0;
            }
            else if (sProject == "PASVE")
            {
                _MappedFields = new CEquipment();
                r = 0;
            }
            else if (sProject == "NASAR")
            {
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
                r = 0;
            }
            else if (sProject == "IncidentRTag")
            {
                _MappedFields = new IncidentRTag();
                r = 0;
            }
            else if (sProject == "IncidentETag")
            {
                _MappedFields = new IncidentETag();
                r = 0;
            }
            else if (sProject == "IncidentPTag")
            {
                _MappedFields = new IncidentPTag();
                r = 0;
            }
            else if (sProject == "IncidentATag")
            {
                _MappedFields = new IncidentATag();
                r = 0;
            }
            else if (sProject == "IncidentTTag")
            {
                _MappedFields = new IncidentTTag();
                r = 0;
            }
            else
                throw new ApplicationException(String.Format("CIDsPlus LoadMappedFields Error: Project '{0}' not defined.", sProject));
            
            return r;
        }

        /// <summary>
        /// Setting a switch true doesn't make the content supported unless the form also offers a
        /// matching project.
        /// </summary>
        public Boolean SupportAssignments
        {
            get
            {
                return _SupportAssignments;
            }
            set
            {
                _SupportAssignments = value;
            }
        }

        public Boolean SupportTeams
        {
            get
            {
                return _SupportTeams;
            }
            set
            {
                _SupportTeams = value;
            }
        }

        public Boolean SupportEquipment
        {
            get
            {
                return _SupportEquipment;
            }
            set
            {
                _SupportEquipment = value;
            }
        }

        public Boolean SupportEvacuees
        {
            get
            {
                return _SupportEvacuees;
            }
            set
            {
                _SupportEvacuees = value;
            }
        }

        public Boolean SupportPeople
        {
            get
            {
                return _SupportPeople;
            }
            set
            {
                _SupportPeople = value;
            }
        }

        /// <summary>
        /// True only when switched on and the form lists IncidentATag; each read loads the form and
        /// fetches its project list.
        /// </summary>
        public bool SupportsAssignments
        {
            get
            {
                if (_SupportAssignments && AvailableProjects().Contains("IncidentATag"))
                    return _SupportAssignments;
                else
                    return false;
            }
        }

        public bool SupportsTeams
        {
            get
            {
                if (_SupportTeams && AvailableProjects().Contains("IncidentTTag"))
                    return _SupportTeams;
                else
                    return false;
            }
        }

        /// <summary>
        /// Either IncidentETag or PASVE is enough: switched on with only PASVE available gives
        /// true.
        /// </summary>
        public bool SupportsEquipment
        {
            get
            {
                if (_SupportEquipment && (AvailableProjects().Contains("IncidentETag") || AvailableProjects().Contains("PASVE")))
                    return _SupportEquipment;
                else
                    return false;
            }
        }

        public bool SupportsEvacuees
        {
            get
            {
                if (_SupportEvacuees && AvailableProjects().Contains("IncidentPTag"))
                    return _SupportEvacuees;
                else
                    return false;
            }
        }

        /// <summary>
        /// Either IncidentRTag or PASV is enough, the same pattern as SupportsEquipment.
        /// </summary>
        public bool SupportsPeople
        {
            get
            {
                if (_SupportPeople && (AvailableProjects().Contains("IncidentRTag") || AvailableProjects().Contains("PASV")))
                    return _SupportPeople;
                else
                    return false;
            }
        }
    }
}
