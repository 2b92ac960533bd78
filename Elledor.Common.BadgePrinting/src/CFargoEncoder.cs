using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using System.Data;
using Elledor.Common.Mapping;
namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// Combines the abilities of the IDsPlus label printing and Fargo HID iClass SE smart card encoding
    /// </summary>
    class CFargoEncoder : IBadgePrinting, IPrintControl, IManagedPrint, IEncodingSelection, ICardIdentity, ISupportedContent
    {
        #region Protected Data Declarations
        /// <summary>
        /// Both components must be set before a print-and-encode job can run. Most badge and
        /// spooler calls go only to this one, and encoding calls go only to the smart card one.
        /// </summary>
        private IBadgePrinting _IDsPlusPrinting = null;
        private IBadgePrinting _SmartCardEncoding = null;
        private string _SelectedBadge = String.Empty;
        /// <summary>
        /// Set only through SelectEncoder, so it always holds a name that was in EncoderSelections
        /// when it was chosen, or the empty string.
        /// </summary>
        private string _SelectedEncoder = String.Empty;
        /// <summary>
        /// All five content flags start true. Projects copies them to the label printing component
        /// before listing, so a change here takes effect on the next Projects call.
        /// </summary>
        private Boolean _SupportAssignments = true;
        private Boolean _SupportTeams = true;
        private Boolean _SupportEquipment = true;
        private Boolean _SupportEvacuees = true;
        private Boolean _SupportPeople = true;
        #endregion

        #region Public Properties
        /// <summary>
        /// A reference to IBadgePrinting
        /// Implementations for encoding barcode and magstripe badges
        /// </summary>
        public IBadgePrinting IDsPlusPrinting { get { return _IDsPlusPrinting; } set { _IDsPlusPrinting = value; } }
        /// <summary>
        /// Interface to the component for smart card encoding
        /// </summary>
        public IBadgePrinting SmartCardEncoding { get { return _SmartCardEncoding; } set { _SmartCardEncoding = value; } }
        /// <summary>
        /// True if the output is supported
        /// </summary>
        public Boolean SupportedOutput { get { return (SmartCardEncoding != null) ? SmartCardEncoding.SupportedOutput : false; } }
        #endregion

        #region IBadgePrinting
        /// <summary>
        /// Call this function to refresh the project, printer, badge design and printer settings list
        /// </summary>
        public void Refresh()
        {
            // Each component is refreshed on its own. A missing one is skipped, so a refresh with
            // only one component set still updates that one.
            if (IDsPlusPrinting != null) IDsPlusPrinting.Refresh();
            if (SmartCardEncoding != null) SmartCardEncoding.Refresh();
        }
        /// <summary>
        /// This function will return the project name array
        /// </summary>
        /// <returns></returns>
        public List<String> Projects()
        {
            // An empty list is returned when the label printing component is missing. Callers then
            // see no projects, not an error.
            List<String> sProjects = new List<String>();
            if (IDsPlusPrinting != null)
            {
                // The content flags are pushed before Projects is called, because the component
                // may filter its project list by them. Moving these lines after the loop would
                // list projects under the old flags.
                IDsPlusPrinting.SupportAssignments = SupportsAssignments;
                IDsPlusPrinting.SupportTeams = SupportsTeams;
                IDsPlusPrinting.SupportEquipment = SupportsEquipment;
                IDsPlusPrinting.SupportEvacuees = SupportsEvacuees;
                IDsPlusPrinting.SupportPeople = SupportsPeople;
                // Every name gets the "Fargo-" prefix so the projects can be told apart from those
                // of other printing components. SelectProject and shortSelectProject strip it
                // again, so the two must stay in step.
                foreach (String sproj in IDsPlusPrinting.Projects()) sProjects.Add(String.Format("Fargo-{0}", sproj));
            }
            return sProjects;
        }
        /// <summary>
        /// This function returns a list of available printers that support badge printing and smart card encoding
        /// </summary>
        /// <returns></returns>
        public List<String> Printers()
        {
            List<String> printers = new List<string>();
            // A printer is listed only when both components are present and both report supported
            // output. If either fails, the list is empty and ProcessData rejects every destination
            // printer.
            if (SmartCardEncoding != null && IDsPlusPrinting != null && SmartCardEncoding.SupportedOutput && IDsPlusPrinting.SupportedOutput)
                printers = FargoPrinterControl.FargoIClassPrinters();
            return printers;
        }
        /// <summary>
        /// Sets the defined project as the current project
        /// </summary>
        /// <param name="sProject">A string defining the project name to select</param>
        /// <returns> True if the project is selected</returns>
        public Boolean SelectProject(String sProject)
        {
            // Names without the "Fargo-" prefix are refused and give false, even if the label
            // component has a project of that exact name.
            Boolean bResult = false;
            if (IDsPlusPrinting != null)
                if (sProject.StartsWith("Fargo-"))
                    bResult = IDsPlusPrinting.SelectProject(sProject.Substring(6));
            return bResult;
        }
        /// <summary>
        /// This function will return the badger names of the badges in the selected project
        /// </summary>
        /// <returns>A list of strings with badge names</returns>
        public List<String> Badges()
        {
            if (IDsPlusPrinting != null)
            {
                // "Encode Only" is put first so a user can pick a job that encodes the card
                // without printing a design.
                List<String> badges = IDsPlusPrinting.Badges();
                badges.Insert(0, "Encode Only");
                return badges;
            }
            return new List<string>();
        }
        /// <summary>
        /// Sets the defined badge as the current badge
        /// </summary>
        /// <param name="sBadge">The string defining the badge file name of badge design to select</param>
        /// <returns>True if the badge was selected</returns>
        public Boolean SelectBadge(String sBadge)
        {
            Boolean bResult = false;
            if (IDsPlusPrinting != null)
            {
                // "Encode Only" is accepted without asking the label component, since no design
                // needs to be loaded. It still needs the label component to be present.
                if (sBadge.Equals("Encode Only")) bResult = true;
                else
                    bResult = IDsPlusPrinting.SelectBadge(sBadge);
                // The cached badge is kept only on success. This way SelectedBadge never reports a
                // design that failed to load.
                if (bResult) _SelectedBadge = sBadge;
                else _SelectedBadge = String.Empty;
            }
            return bResult;
        }
        /// <summary>
        /// This function will open output such that the data will be saved to a file. The file with the saved data
        /// can be printed at a later time or by another workstation with access to the saved data file(s).
        /// </summary>
        /// <returns>True if output was successfully opened</returns>
        public Boolean OpenOutput()
        {
            if (IDsPlusPrinting != null) return IDsPlusPrinting.OpenOutput();
            else return false;
        }
        /// <summary>
        /// Use this function to move print engine to the next record.
        /// </summary>
        /// <returns></returns>
        public Boolean NextRecord()
        {
            if (IDsPlusPrinting != null) return IDsPlusPrinting.NextRecord();
            else return false;
        }
        /// <summary>
        /// Call this function to open output before sending data for printing
        /// </summary>
        /// <param name="bOutputAsDesignerData">True if the print job should be sent as designer data, false, if the print is a complete image</param>
        /// <param name="sSpoolDescription">A description of the print job</param>
        /// <param name="iStartingRecordNumber">Can be used to specifiy the record number at which the output should begin</param>
        /// <param name="iNumCopies">The number of copies of each record that should be printed</param>
        /// <param name="bForceDeleteRecordImages"></param>
        /// <param name="sDestinationPrinter">Specifies the printer to send the print job to.</param>
        /// <returns></returns>
        public Boolean OpenOutput(Boolean bOutputAsDesignerData, String sSpoolDescription, Int16 iStartingRecordNumber,
                                       Int16 iNumCopies, Boolean bForceDeleteRecordImages, String sDestinationPrinter)
        {
            if (IDsPlusPrinting != null)
                return IDsPlusPrinting.OpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
            else return false;
        }
        /// <summary>
        /// Call this function to cancel current output. The current print job will be closed and any data sent for printing since the
        /// last call to OpenOutput will be deleted.
        /// </summary>
        public void CancelOutput()
        {
            if (IDsPlusPrinting != null)
                IDsPlusPrinting.CancelOutput();
        }
        /// <summary>
        /// Call this function to close output after data has been sent for printing. The list of records will be printed.
        /// </summary>
        public Boolean CloseOutput()
        {
            if (IDsPlusPrinting != null)
                return IDsPlusPrinting.CloseOutput();
            else return false;
        }
        /// <summary>
        /// Returns true if the spooler has been opend by a call to OpenOutput either by this application or another application
        /// else false
        /// </summary>
        /// <returns></returns>
        public Boolean SpoolerOpened()
        {
            if (IDsPlusPrinting != null)
                return IDsPlusPrinting.SpoolerOpened();
            else return false;
        }
        /// <summary>
        /// Call this function to determine the current project selected
        /// </summary>
        /// <returns>The name of the currently selected project name</returns>
        public String SelectedProject()
        {
            // The prefix is added only to a non-empty name, so "no project selected" stays the
            // empty string and never becomes a bare "Fargo-".
            String sProject = String.Empty;
            String sProjIDsPlus = SelectedProjectIDsPlus();
            if (!String.IsNullOrEmpty(sProjIDsPlus)) sProject = String.Format("Fargo-{0}", sProjIDsPlus);
            return sProject;
        }
        /// <summary>
        /// Returns the project name as the label component knows it, without the "Fargo-" prefix.
        /// This is the form frmManagedPrint receives.
        /// </summary>
        private String SelectedProjectIDsPlus()
        {
            String sProject = String.Empty;
            if (IDsPlusPrinting != null) sProject = IDsPlusPrinting.SelectedProject();
            return sProject;
        }
        /// <summary>
        /// Call this function to determine the name of the currently selected badge
        /// </summary>
        /// <returns>A string defining the file name path of the currently selected badge design</returns>
        public String SelectedBadge()
        {
            // Returns the cached name, which can be "Encode Only". The label component's own
            // selection is not asked.
            return _SelectedBadge;
        }
        /// <summary>
        /// If the software is printing from a designer data file such as XML the designer or print engine may need to
        /// know how many records are being printed to determine the width and height of the current record being printed.
        /// This function returns that number.
        /// </summary>
        /// <returns></returns>
        public int NumberOfRecords()
        {
            // With no label component, one record is reported, not zero.
            if (IDsPlusPrinting != null) return IDsPlusPrinting.NumberOfRecords();
            else return 1;
        }
        /// <summary>
        /// Use this function to retrieve a reference to the CMappedFields object if the software is mapping fields from an external data source
        /// </summary>
        public CMappedFields MappedFields
        {
            get
            {
                if (IDsPlusPrinting != null) return IDsPlusPrinting.MappedFields;
                else return null;
            }
        }
        /// <summary>
        /// Gets the datatable reference
        /// </summary>
        public DataTable Table
        {
            get
            {
                if (IDsPlusPrinting != null) return IDsPlusPrinting.Table;
                else return null;
            }
        }
        /// <summary>
        /// Call this function to check the band descriptions added to the data for a particular print job
        /// </summary>
        /// <param name="data">The print data to decode</param>
        /// <returns>The band description, else string.empty</returns>
        public string RecordDescription(CPrintData data)
        {
            // Decoding the band description needs neither component, so this works even when both
            // are missing.
            return IDDesignReader.IDDesignReader.GetRecordDescription(data);
        }
        /// <summary>
        /// This function returns a list of strings where each string describes the format of a value that is printed on 
        /// the badge
        /// </summary>
        /// <param name="sBadge">The badge to review and collect the fields</param>
        /// <returns>a list of fields descriptions</returns>
        public List<FieldDefinition> FieldsOnBadge(string sBadge)
        {
            //fields on encoding
            List<FieldDefinition> encdefs = FieldsOnEncoding(String.Empty);

            //only allow descrepencies for the fields if printing is suppoted and 
            //there is not an encode only
            if (!sBadge.Equals("Encode Only"))
            {

                // The encoding fields are the base list. The badge's own fields are merged in only
                // for a real design, never for "Encode Only".
                if (IDsPlusPrinting != null)
                {
                    //fields on the badge
                    List<FieldDefinition> badgedefs = ((IPrintControl)IDsPlusPrinting).FieldsOnBadge(sBadge);
                    // Shows whether this badge field has already replaced an encoding field of the
                    // same name. When it stays false, the badge field is appended.
                    Boolean bMatched;
                    foreach (FieldDefinition badgedef in badgedefs)
                    {
                        bMatched = false;
                        for (int ii = 0; ii < encdefs.Count; ii++)
                        {
                            // Names are compared by ordinal, case-sensitive equality.
                            if (String.Compare(encdefs[ii].Name, badgedef.Name) == 0)
                            {
                                // A same-named badge field takes the encoding field's place when
                                // both lengths are positive and the badge allows more, or when the
                                // encoding length is negative and the badge gives a positive one.
                                // Example: encoding 10 and badge 16 keep the badge definition with
                                // 16.
                                if ((encdefs[ii].MaxLength > 0 && badgedef.MaxLength > 0 && encdefs[ii].MaxLength < badgedef.MaxLength)
                                     || (encdefs[ii].MaxLength < 0 && badgedef.MaxLength > 0))
                                {
                                    bMatched = true;
                                    encdefs[ii] = badgedef;
                                    // Only the first same-named encoding entry is replaced.
                                    break;
                                }
                            }
                        }
                        if (!bMatched)
                        {
                            encdefs.Add(badgedef);
                        }
                    }
                }
            }
            // With no label component, or for "Encode Only", this is just the encoding's field
            // list.
            return encdefs;
        }
        /// <summary>
        /// Call this function to select the current active project
        /// </summary>
        /// <param name="sProject"></param>
        /// <returns></returns>
        public short shortSelectProject(string sProject)
        {
            // -10000 is the result when the call could not be passed on: the label component is
            // missing or the name lacks the "Fargo-" prefix.
            short iErr = -10000;
            // The "Fargo-" prefix is removed before the call, as in SelectProject.
            if (IDsPlusPrinting != null) if (sProject.StartsWith("Fargo-")) iErr = ((IPrintControl)IDsPlusPrinting).shortSelectProject(sProject.Substring(6));
            return iErr;
        }
        /// <summary>
        /// Call this function to select the current badge
        /// </summary>
        /// <param name="sBadge"></param>
        /// <returns></returns>
        public short shortSelectBadge(string sBadge)
        {
            // -10000 stays the result when there is no label component. Zero means selected.
            short iErr = -10000;
            if (IDsPlusPrinting != null)
            {
                // "Encode Only" counts as a successful selection with code 0 and no design loaded.
                if (sBadge.Equals("Encode Only")) iErr = 0;
                else
                    iErr = ((IPrintControl)IDsPlusPrinting).shortSelectBadge(sBadge);
            }
            // Unlike SelectBadge, the cache is cleared on every non-zero result, including when
            // the label component is missing.
            if (iErr == 0) _SelectedBadge = sBadge;
            else _SelectedBadge = String.Empty;
            return iErr;
        }
        /// <summary>
        /// Call this function when you are ready to print badges
        /// </summary>
        /// <param name="bOutputAsDesignerData">True if the print job should be sent as designer data, false, if the print is a complete image</param>
        /// <param name="sSpoolDescription">A description of the print job</param>
        /// <param name="iStartingRecordNumber">Can be used to specifiy the record number at which the output should begin</param>
        /// <param name="iNumCopies">The number of copies of each record that should be printed</param>
        /// <param name="bForceDeleteRecordImages"></param>
        /// <param name="sDestinationPrinter">Specifies the printer to send the print job to.</param>
        /// <returns></returns>
        public short shortOpenOutput(Boolean bOutputAsDesignerData, String sSpoolDescription, Int16 iStartingRecordNumber,
                                        Int16 iNumCopies, Boolean bForceDeleteRecordImages, String sDestinationPrinter)
        {
            // The short-coded forms all pass straight to the label component and give -10000 when
            // it is missing.
            if (IDsPlusPrinting != null)
                return ((IPrintControl)IDsPlusPrinting).shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
            else return -10000;
        }
        /// <summary>
        /// Call this function when you are ready to print badges
        /// </summary>
        /// <returns></returns>
        public short shortOpenOutput()
        {
            if (IDsPlusPrinting != null)
                return ((IPrintControl)IDsPlusPrinting).shortOpenOutput();
            else return -10000;
        }
        /// <summary>
        /// Use this function to add field data to be printed on the badges
        /// </summary>
        /// <param name="sFieldName">The name of the field for which the data is associated</param>
        /// <param name="sValue">The data for a particular field on the badges designs</param>
        /// <returns></returns>
        public short shortAddData(String sFieldName, String sValue)
        {
            // Image files are not copied by default.
            return shortAddData(sFieldName, sValue, false);
        }
        /// <summary>
        /// Use this function to add field data to be printed on the badges
        /// </summary>
        /// <param name="sFieldName">The name of the field for which the data is associated</param>
        /// <param name="sValue">The data for a particular field on the badges designs</param>
        /// <param name="CopyOfImageFiles"></param>
        /// <returns></returns>
        public short shortAddData(String sFieldName, String sValue, Boolean CopyOfImageFiles)
        {
            if (IDsPlusPrinting != null)
                return ((IPrintControl)IDsPlusPrinting).shortAddData(sFieldName, sValue, CopyOfImageFiles);
            else return -10000;
        }
        /// <summary>
        /// Use this function to add field data to be printed on the badges
        /// </summary>
        /// <param name="sFieldName">The name of the field for which the data is associated</param>
        /// <param name="dataType">The data type.</param>
        /// <param name="dataFormat">Specifies both the source type and data format supplied. Build the structure sSource by concatenating the data type and the string format for the type of data supplied. For chart data type use string Chart.
        /// 
        /// For the sSource strings the valid combinations are as follows:
        /// 
        /// "StandardPhoto" String, High-level, "Front Image", "Back Image", "Location", "Data"
        /// "EmployeePhoto" String, High-level, "Front Image", "Back Image", "Location", "Data"
        /// "Built-In Fonts" String, High-level, no photos, barcodes or other image types, may have signatures. Mag stripes are suppoted by calling AddMagData
        /// "True Type Font - No HD" String, High-level, none of the advanced features, plain formatted text, mag stripes are not supported via the AddData function.
        /// "True Type Font - HD" String, High-level, none of the advanced features, plain formatted text, mag stripe data is supported via the AddData function.
        /// "PRT Files" String, High-level, PRT format, formatted text, photos, barcodes all supported, mag stripe data, scripting, chart objects, ad objecgs, ect
        /// "Path to Photo" String, photo
        /// "Path to Signature" String, signature
        /// "Formatted Text" String, Song, title, artist, etc...
        /// "Base64 Binary MIMIC" may be MaxiCode, Bar Codes, Web camera, scanner, Signature
        /// "PNG RGB" data is concatenation of Base64 PNG RGB MIMIC data with a ',' delineation</param>
        /// <param name="data">The data to print on the badge</param>
        /// <returns></returns>
        public short shortAddData(String sFieldName, String dataType, String dataFormat, String data)
        {
            return shortAddData(sFieldName, dataType, dataFormat, data, false);
        }
        /// <summary>
        /// Use this function to add field data to be printed on the badges
        /// </summary>
        /// <param name="sFieldName">The name of the field for which the data is associated</param>
        /// <param name="dataType">The data type.</param>
        /// <param name="dataFormat">Specifies both the source type and data format supplied. Build the structure sSource by concatenating the data type and the string format for the type of data supplied. For chart data type use string Chart.
        /// 
        /// For the sSource strings the valid combinations are as follows:
        /// 
        /// "StandardPhoto" String, High-level, "Front Image", "Back Image", "Location", "Data"
        /// "EmployeePhoto" String, High-level, "Front Image", "Back Image", "Location", "Data"
        /// "Built-In Fonts" String, High-level, no photos, barcodes or other image types, may have signatures. Mag stripes are suppoted by calling AddMagData
        /// "True Type Font - No HD" String, High-level, none of the advanced features, plain formatted text, mag stripes are not supported via the AddData function.
        /// "True Type Font - HD" String, High-level, none of the advanced features, plain formatted text, mag stripe data is supported via the AddData function.
        /// "PRT Files" String, High-level, PRT format, formatted text, photos, barcodes all supported, mag stripe data, scripting, chart objects, ad objecgs, ect
        /// "Path to Photo" String, photo
        /// "Path to Signature" String, signature
        /// "Formatted Text" String, Song, title, artist, etc...
        /// "Base64 Binary MIMIC" may be MaxiCode, Bar Codes, Web camera, scanner, Signature
        /// "PNG RGB" data is concatenation of Base64 PNG RGB MIMIC data with a ',' delineation</param>
        /// <param name="data">The data to print on the badge</param>
        /// <param name="CopyOfImageFiles"></param>
        /// <returns></returns>
        public short shortAddData(String sFieldName, String dataType, String dataFormat, String data, Boolean CopyOfImageFiles)
        {
            if (IDsPlusPrinting != null)
                return ((IPrintControl)IDsPlusPrinting).shortAddData(sFieldName, dataType, dataFormat, data, CopyOfImageFiles);
            else return -10000;
        }
        /// <summary>
        /// Use this function to add field data to be printed on the badges
        /// </summary>
        /// <param name="sFieldName">The name of the field for which the data is associated</param>
        /// <param name="dataType">The data type.</param>
        /// <param name="dataFormat">Specifies both the source type and data format supplied. Build the structure sSource by concatenating the data type and the string format for the type of data supplied. For chart data type use string Chart.
        /// 
        /// For the sSource strings the valid combinations are as follows:
        /// 
        /// "StandardPhoto" String, High-level, "Front Image", "Back Image", "Location", "Data"
        /// "EmployeePhoto" String, High-level, "Front Image", "Back Image", "Location", "Data"
        /// "Built-In Fonts" String, High-level, no photos, barcodes or other image types, may have signatures. Mag stripes are suppoted by calling AddMagData
        /// "True Type Font - No HD" String, High-level, none of the advanced features, plain formatted text, mag stripes are not supported via the AddData function.
        /// "True Type Font - HD" String, High-level, none of the advanced features, plain formatted text, mag stripe data is supported via the AddData function.
        /// "PRT Files" String, High-level, PRT format, formatted text, photos, barcodes all supported, mag stripe data, scripting, chart objects, ad objecgs, ect
        /// "Path to Photo" String, photo
        /// "Path to Signature" String, signature
        /// "Formatted Text" String, Song, title, artist, etc...
        /// "Base64 Binary MIMIC" may be MaxiCode, Bar Codes, Web camera, scanner, Signature
        /// "PNG RGB" data is concatenation of Base64 PNG RGB MIMIC data with a ',' delineation</param>
        /// <param name="data">The data to print on the badge</param>
        /// <returns></returns>
        public short shortAddData(String sFieldName, String dataType, String dataFormat, byte[] data)
        {
            if (IDsPlusPrinting != null)
                return ((IPrintControl)IDsPlusPrinting).shortAddData(sFieldName, dataType, dataFormat, data);
            else return -10000;
        }
        /// <summary>
        /// Use this function to close output and send records for printing
        /// Any Records added while the output is closed will have to be reprinted
        /// </summary>
        /// <returns></returns>
        public short shortCloseOutput()
        {
            // An empty platform lets the print engine choose its default destination.
            return shortCloseOutput(String.Empty);
        }
        /// <summary>
        /// Use this function to close output and send records for printing
        /// Any Records added while the output is closed will have to be reprinted
        /// </summary>
        /// <param name="platform">Can be used to define the destination device for the print engine 1 - Designer, 2 - Printer</param>
        /// <returns></returns>
        public short shortCloseOutput(String platform)
        {
            if (IDsPlusPrinting != null)
                return ((IPrintControl)IDsPlusPrinting).shortCloseOutput(platform);
            else return -10000;
        }
        /// <summary>
        /// Call this function to get a description of the return code
        /// </summary>
        /// <param name="error">Error</param>
        /// <returns></returns>
        public string ReturnCodeDescription(short error)
        {
            // Codes are described by the shared table, whichever component produced them.
            return CErrorCodes.ReturnCodeDescription(error);
        }
        #endregion

        #region IManagedPrint - UI PRINTING
        /// <summary>
        /// Returns managed print options in string form
        /// Value can be stored and edited for later print purposes
        /// Allows for client applications to define various common printing formats and 
        /// reload them later for various management print jobs
        /// </summary>
        public String ManagedOptions { get { return WriteManagedOptionsXml(); } set { ReadManagedOptionsXml(value); } }
        /// <summary>
        /// Calling this function will displays a form that will guide the user through printing badges.
        /// Upon completion of printing this form will close if no errors occured.
        /// The function will block until  the print job is completed and then return the stratus of the print job.
        /// Print Jobs if unsuccessful may partially print as badges are spooled to the printer asynchronously with respect to
        /// the UI printing process.
        /// </summary>
        /// <param name="parentForm">The parent form on which to anchor the print forms modal view.</param>
        /// <param name="sSpoolDescription">A description for the print job that has been recorded in the data for the job</param>
        /// <param name="iStartingRecordNumber">The starting record to print from</param>
        /// <param name="iNumCopies">The number of copies to print of each record of data to print</param>
        /// <param name="bForceDeleteRecordImages">True is to force deletion of wip image files that can result from processing of data</param>
        /// <param name="sDestinationPrinter">The destination printer</param>
        /// <param name="data">The list of data to print and encode on the smart media form badges</param>
        /// <returns>see CErrorCodes class for return values else ResultSuccess</returns>
        public short ProcessData(Form parentForm, String sSpoolDescription, Int16 iStartingRecordNumber,
               Int16 iNumCopies, Boolean bForceDeleteRecordImages, String sDestinationPrinter, List<CPrintData> data, out string errormsg)
        {
            // This form runs the job in non-automated mode.
            return ProcessData(parentForm, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, data, out errormsg, false);
        }
        /// <summary>
        /// Calling this function will displays a form that will guide the user through printing badges.
        /// Upon completion of printing this form will close if no errors occured.
        /// The function will block until  the print job is completed and then return the stratus of the print job.
        /// Print Jobs if unsuccessful may partially print as badges are spooled to the printer asynchronously with respect to
        /// the UI printing process.
        /// </summary>
        /// <param name="parentForm">The parent form on which to anchor the print forms modal view.</param>
        /// <param name="sSpoolDescription">A description for the print job that has been recorded in the data for the job</param>
        /// <param name="iStartingRecordNumber">The starting record to print from</param>
        /// <param name="iNumCopies">The number of copies to print of each record of data to print</param>
        /// <param name="bForceDeleteRecordImages">True is to force deletion of wip image files that can result from processing of data</param>
        /// <param name="sDestinationPrinter">The destination printer</param>
        /// <param name="data">The list of data to print and encode on the smart media form badges</param>
        /// <param name="automated">Determines if the process should try to cycle automatically and then print process this record</param>
        /// <returns>see CErrorCodes class for return values else ResultSuccess</returns>
        public short ProcessData(Form parentForm, String sSpoolDescription, Int16 iStartingRecordNumber,
               Int16 iNumCopies, Boolean bForceDeleteRecordImages, String sDestinationPrinter, List<CPrintData> data, out string errormsg, Boolean automated )
        {
            // -10000 is returned when either component is missing. The checks below run in a fixed
            // order, so only the first failing condition is reported.
            short iErr = -10000;
            errormsg = null;
            if (IDsPlusPrinting != null && SmartCardEncoding != null)
            {
                // The project is read from the label component directly, so this check does not
                // depend on the "Fargo-" prefix.
                if (String.IsNullOrEmpty(IDsPlusPrinting.SelectedProject()))
                    iErr = CErrorCodes.ITDataFileNotSelected;
                else if (String.IsNullOrEmpty(SelectedBadge()))
                    iErr = CErrorCodes.ITBadgeFileNotSelected;
                else if (!this.Printers().Contains(sDestinationPrinter))
                    iErr = CErrorCodes.ITInvalidPrinterName;
                else if (data == null || data.Count < 1)
                    iErr = CErrorCodes.ITNoData;
                else
                {
                    // A default description is used so the spooled job always has a name.
                    if (String.IsNullOrEmpty(sSpoolDescription)) sSpoolDescription = "Fargo Encode and Print";
                    // The printer control lives only for this one job. It is disposed when the
                    // dialog returns, whatever the result.
                    using (FargoPrinterControl fpc = new FargoPrinterControl())
                    {
                        try
                        {
                            // The form gets the unprefixed project name and the current encoder
                            // and encoding. It may change the encoder and encoding during the job.
                            frmManagedPrint frm = new frmManagedPrint(
                                IDsPlusPrinting, SmartCardEncoding, sDestinationPrinter, SelectedEncoder(),
                                sSpoolDescription, data, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages,
                                this.SelectedProjectIDsPlus(), this.SelectedBadge(), this.SelectedEncoding(), fpc);
                            // The icon is copied so the dialog looks like the parent window's own.
                            if (parentForm != null)
                                frm.Icon = (System.Drawing.Icon)parentForm.Icon.Clone();
                            if (parentForm != null)
                                frm.ShowDialog(parentForm);
                            else
                            {
                                // Without a parent there is no owner to keep the dialog in front,
                                // so it is made topmost instead.
                                frm.TopMost = true;
                                frm.ShowDialog();
                            }
                            // The dialog's result is the return value, with zero meaning success.
                            iErr = frm.Result;
                            // The encoder and encoding chosen in the dialog are kept only after a
                            // successful job. This lets ManagedOptions save a working set.
                            if (iErr == 0)
                            {
                                this.SelectEncoder(frm.SelectedEncoder);
                                this.SelectEncoding(frm.SelectedEncoding);
                            }
                        }
                        catch (Exception ee)
                        {
                            // the error text is passed back to the caller
                            errormsg = ee.Message;
                        }
                    }
                }
            }
            return iErr;
        }
        private void ReadManagedOptionsXml(String xml)
        {
            // A null or empty string leaves the current selections as they are.
            if (String.IsNullOrEmpty(xml)) return;
            StringReader stringReader = new StringReader(xml);
            XmlReaderSettings settings = new XmlReaderSettings();
            // Comments and processing instructions are skipped so they cannot be mistaken for
            // option elements by the name switch below.
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            XmlReader reader = XmlReader.Create(stringReader, settings);
            try
            {
                // The reader is closed in the finally block even when the XML is malformed.
                ReadManagedOptionsXml(reader);
            }
            finally
            {
                reader.Close();
                reader = null;
                stringReader.Close();
                stringReader.Dispose();
                stringReader = null;
            }
        }
        private String WriteManagedOptionsXml()
        {
            StringWriter stringWriter = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            // No declaration is written, so the string is just the element. Example:
            // <MPO><D>encoder</D><E>encoding</E></MPO>.
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(stringWriter, settings);
            try
            {
                WriteManagedOptionsXml(writer);
            }
            finally
            {
                writer.Close();
                writer = null;
                stringWriter.Close();
            }
            // Read after the writer is closed, so all buffered output is in the string.
            return stringWriter.ToString();
        }
        private void ReadManagedOptionsXml(XmlReader reader)
        {
            // Anything not starting with an MPO element is ignored, and the current selections are
            // kept.
            if (!reader.IsStartElement("MPO")) return;
            if (reader.IsEmptyElement) return;
            Boolean bDone = false;
            // Reads child elements until one with another name shows up. The closing MPO tag has
            // that name too, so it ends the loop.
            while (!bDone && reader.Read())
            {
                switch (reader.Name)
                {
                    case "D":
                        // A saved encoder that is not in the current encoder list is silently
                        // ignored by SelectEncoder.
                        this.SelectEncoder(reader.ReadString());
                        break;
                    case "E":
                        // The stored encoding is handed to the smart card component, which decides
                        // whether it is still valid.
                        this.SelectEncoding(reader.ReadString());
                        break;
                    default:
                        bDone = true;
                        break;
                }
            }
        }
        private void WriteManagedOptionsXml(XmlWriter writer)
        {
            writer.WriteStartElement("MPO");
            // Empty selections are left out. On reading, their absence leaves the current value
            // untouched.
            if (!String.IsNullOrEmpty(this.SelectedEncoder()))
                writer.WriteElementString("D", this.SelectedEncoder());
            if (!String.IsNullOrEmpty(this.SelectedEncoding()))
                writer.WriteElementString("E", this.SelectedEncoding());
            writer.WriteEndElement();
        }
        #endregion

        #region IEncodingSelection

        /// <summary>
        /// Lists encodings available
        /// </summary>
        /// <returns></returns>
        public List<String> EncodingSelections()
        {
            // Encodings are the smart card component's "badges". Its selection calls are reused
            // for encodings.
            if (SmartCardEncoding != null)
                return SmartCardEncoding.Badges();
            else
                return new List<string>();
        }
        /// <summary>
        /// Selects a specific encoding type
        /// </summary>
        /// <param name="sEncoding"></param>
        /// <returns></returns>
        public Boolean SelectEncoding(String sEncoding)
        {
            if (SmartCardEncoding != null)
                return SmartCardEncoding.SelectBadge(sEncoding);
            else
                return false;
        }
        /// <summary>
        /// The current encoding type selected
        /// </summary>
        /// <returns></returns>
        public String SelectedEncoding()
        {
            if (SmartCardEncoding != null)
                return SmartCardEncoding.SelectedBadge();
            else
                return String.Empty;
        }

        /// <summary>
        /// The smart card encoders
        /// </summary>
        /// <returns></returns>
        public List<String> EncoderSelections()
        {
            // The smart card component's printer list is the list of encoders.
            if (SmartCardEncoding != null)
                return SmartCardEncoding.Printers();
            else
                return new List<string>();
        }
        /// <summary>
        /// Fixes the selected encoder
        /// </summary>
        /// <param name="sEncoder"></param>
        /// <returns></returns>
        public Boolean SelectEncoder(String sEncoder)
        {
            Boolean bEncoder = false;
            // Only a name in the current encoder list is accepted. Otherwise the previous encoder
            // stays and false is returned.
            if (EncoderSelections().Contains(sEncoder))
            {
                _SelectedEncoder = sEncoder;
                bEncoder = true;
            }
            return bEncoder;
        }
        /// <summary>
        /// Returns the encoder selected
        /// </summary>
        /// <returns></returns>
        public String SelectedEncoder()
        {
            // With no smart card component, this reports no encoder even if one was stored
            // earlier.
            if (SmartCardEncoding != null)
                return _SelectedEncoder;
            else return String.Empty;
        }
        /// <summary>
        /// Returns the list of fields used to encode smart media for a particular encoding
        /// </summary>
        /// <param name="sEncoding">Encoding type</param>
        /// <returns></returns>
        public List<FieldDefinition> FieldsOnEncoding(String sEncoding)
        {
            // Encoding fields are the smart card component's badge fields for that encoding. An
            // empty name is passed by FieldsOnBadge.
            if (SmartCardEncoding != null)
                return ((IPrintControl)SmartCardEncoding).FieldsOnBadge(sEncoding);
            else
                return new List<FieldDefinition>();
        }
        #endregion

        #region ICardIdentity
        public string CardIdentity(CPrintData data)
        {
            // The card identity comes wholly from the smart card component. With none, the empty
            // string is returned.
            if (SmartCardEncoding != null)
                return ((ICardIdentity)SmartCardEncoding).CardIdentity(data);
            return String.Empty;
        }
        public IIdentityEqualityComparer<byte[]> CardIdentityPersonnelBarcodeComparer
        {
            get
            {
                // The getters give null or false when the smart card component is missing.
                return (SmartCardEncoding != null) ? ((ICardIdentity) SmartCardEncoding).CardIdentityPersonnelBarcodeComparer : null;
            }
            set
            {
                ((ICardIdentity) SmartCardEncoding).CardIdentityPersonnelBarcodeComparer = value;
            }
        }
        public bool CardIdentityValidate
        {
            get
            {
                return (SmartCardEncoding != null) ? ((ICardIdentity)SmartCardEncoding).CardIdentityValidate : false;
            }
            set 
            {
                ((ICardIdentity)SmartCardEncoding).CardIdentityValidate = value;
            }
        }
        public String CardIdentityCurrent
        {
            get
            {
                // Null, not the empty string, means there is no smart card component.
                return (SmartCardEncoding != null) ? ((ICardIdentity)SmartCardEncoding).CardIdentityCurrent : null;
            }
        }
        public String CardIdentityNew
        {
            get
            {
                return (SmartCardEncoding != null) ? ((ICardIdentity)SmartCardEncoding).CardIdentityNew : null;
            }
        }
        #endregion

        #region "ISupportedPrint, ISupportedContent"
        /// <summary>
        /// The Support and Supports pairs share one backing field, so setting either interface's
        /// flag changes both.
        /// </summary>
        public bool SupportAssignments { get { return _SupportAssignments; } set { _SupportAssignments = value; } }
        public bool SupportTeams { get { return _SupportTeams; } set { _SupportTeams = value; } }
        public bool SupportEquipment { get { return _SupportEquipment; } set { _SupportEquipment = value; } }
        public bool SupportEvacuees { get { return _SupportEvacuees; } set { _SupportEvacuees = value; } }
        public bool SupportPeople { get { return _SupportPeople; } set { _SupportPeople = value; } }

        public bool SupportsAssignments { get { return _SupportAssignments; } }
        public bool SupportsTeams { get { return _SupportTeams; } }
        public bool SupportsEquipment { get { return _SupportEquipment; } }
        public bool SupportsEvacuees { get { return _SupportEvacuees; } }
        public bool SupportsPeople { get { return _SupportPeople; } }
        #endregion

        #region "IManagedPrintAsync"
        /// <summary>
        /// Part of IManagedPrint (nothing outside 021 calls it): runs ProcessData
        /// and reports its result through UpdateResult.
        /// </summary>
        public void ProcessDataAsync(string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages,
            string sDestinationPrinter, List<CPrintData> data, out string errormsg, bool automated)
        {
            OnUpdateResult(this, new UpdateResultEventArgs(ProcessData(null, sSpoolDescription, iStartingRecordNumber, iNumCopies,
                bForceDeleteRecordImages, sDestinationPrinter, data, out errormsg, automated)));
        }

        public event UpdateResultHandler UpdateResult;
        protected virtual void OnUpdateResult(object sender, UpdateResultEventArgs e)
        {
            // Raised only when at least one handler is attached.
            if (UpdateResult != null)
            {
                UpdateResult(sender, e);
            }
        }

        /// <summary>
        /// UI updates have their own event, apart from results, so listeners can subscribe to just
        /// one.
        /// </summary>
        public event UpdateUxHandler UpdateUx;
        protected virtual void OnUpdateUx(object sender, UpdateUxEventArgs e)
        {
            if (UpdateUx != null)
            {
                UpdateUx(sender, e);
            }
        }
        #endregion
    }
}
