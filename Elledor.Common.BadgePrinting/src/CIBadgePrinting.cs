using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;

using Elledor.IDsPlus.Print;
using Elledor.Common.Mapping;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Enums;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.Common.Validate.Strings;
using System.Drawing.Printing;
using System.Data;
using System.Globalization;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// Holds at most one instance of each back end plus the selected ProjectTypes value, which
    /// starts at None. Most dispatch methods switch on that value and, with None, return a fixed
    /// default without calling a back end. Printers, Badges and shortSelectBadge instead do their
    /// own work for None.
    /// </summary>
    public class CIBadgePrinting : IBadgePrintingManager
    {
        #region Constructors

        /// <summary>
        /// Leaves the platform empty and the designer flag false, so the designer slot gets
        /// CIDsPlus and the smart-card back end receives an empty platform string.
        /// </summary>
        public CIBadgePrinting() { }

        /// <summary>
        /// The flag is read only when the designer back end is first created: true gives
        /// CIDDesigner and false gives CIDsPlus. The platform stays empty.
        /// </summary>
        public CIBadgePrinting(bool UseIDDesigner)
            : this()
        {
            _UseIDDesigner = UseIDDesigner;
        }

        /// <summary>
        /// The platform is stored for two uses: it goes to the CSmartCardEncoding constructor and
        /// to shortCloseOutput at the end of PrintData. This constructor leaves the designer flag
        /// false, so CIDsPlus fills the designer slot.
        /// </summary>
        public CIBadgePrinting(string platform)
            : this()
        {
            _Platform = platform;
        }

        #endregion Constructors

        #region Events

        #region UpdateResult

        /// <summary>
        /// Carries result codes from managed print. ManagedPrintProcessDataAsync raises it directly
        /// when no managed-print back end exists, and otherwise it is relayed from the back end's
        /// own UpdateResult.
        /// </summary>
        public event UpdateResultHandler UpdateResult;
        public delegate void UpdateResultHandler(object sender, UpdateResultEventArgs e);

        /// <summary>
        /// Raises UpdateResult only when at least one handler is attached; with none, the result is
        /// dropped. Being virtual, it lets a derived class intercept every result before
        /// subscribers see it.
        /// </summary>
        protected virtual void OnUpdateResult(object sender, UpdateResultEventArgs e)
        {
            if (UpdateResult != null)
                UpdateResult(sender, e);
        }

        #endregion UpdateResult

        #region UpdateUx

        /// <summary>
        /// Relays the back end's UpdateUx notifications during an asynchronous managed print, with
        /// this manager as the sender.
        /// </summary>
        public event UpdateUxHandler UpdateUx;
        public delegate void UpdateUxHandler(object sender, UpdateUxEventArgs e);

        /// <summary>
        /// Same guarded raise as OnUpdateResult: with no handler attached, the notification is
        /// dropped.
        /// </summary>
        protected virtual void OnUpdateUx(object sender, UpdateUxEventArgs e)
        {
            if (UpdateUx != null)
                UpdateUx(sender, e);
        }

        #endregion UpdateUx

        #endregion Events

        #region Variables

        /// <summary>
        /// Platform string from the constructor. It is empty unless the string constructor was
        /// used, and an empty value is passed on as is.
        /// </summary>
        private string _Platform = String.Empty;

        /// <summary>
        /// Chooses CIDDesigner over CIDsPlus when the designer back end is created. It has no
        /// effect once that instance exists.
        /// </summary>
        private bool _UseIDDesigner = false;

        /// <summary>
        /// Gates creation of the designer back end. The Fargo and Datacard encoders are built only
        /// when the designer back end exists, so this flag gates them as well.
        /// </summary>
        private bool _SupportIDDesigner = true;
        /// <summary>
        /// IDCentre starts unsupported, so its back end is not created until SupportIDCentre is set
        /// to true.
        /// </summary>
        private bool _SupportIDCentre = false;
        /// <summary>
        /// Smart-card support starts on. The Fargo and Datacard encoders need the smart-card back
        /// end, so turning this off before their first use also keeps them from being created.
        /// </summary>
        private bool _SupportSmartCardEncoding = true;
        /// <summary>
        /// The Fargo and Datacard flags start on, but their back ends still wait for both the
        /// designer and the smart-card back ends.
        /// </summary>
        private bool _SupportFargoEncoding = true;
        private bool _SupportDatacardEncoding = true;

        /// <summary>
        /// Feature flags, all on at start. The feature setters push them to back ends. The lazy
        /// getters copy the assignments, equipment, evacuees and people flags at creation.
        /// </summary>
        private bool _SupportAssignments = true;
        private bool _SupportTeams = true;
        private bool _SupportEquipment = true;
        private bool _SupportEvacuees = true;
        private bool _SupportPeople = true;

        /// <summary>
        /// Per-type allow-list read by Projects(ProjectTypes). It starts empty, so every project is
        /// listed for every type until entries are added.
        /// </summary>
        private Dictionary<ProjectTypes, string[]> _ProjectTypeProjects = new Dictionary<ProjectTypes, string[]>();

        /// <summary>
        /// The type whose back end receives dispatched calls. It is set by shortSelectProject and
        /// shortSelectBadge on success and by the SelectedProjectType setter. It is reset to None
        /// when the selected back end's support is turned off.
        /// </summary>
        private ProjectTypes _SelectedProjectType = ProjectTypes.None;

        /// <summary>
        /// Options string handed to a managed-print back end before each run. The synchronous run
        /// stores the back end's options back here.
        /// </summary>
        private string _ManagedPrintManagedOptions = String.Empty;

        /// <summary>
        /// Back-end instances, null until their lazy getter creates them. Turning off IDCentre,
        /// smart-card, Fargo or Datacard support sets the matching field back to null, so turning
        /// support on again later yields a fresh instance.
        /// </summary>
        private IBadgePrinting _IDsPlusPrinting = null;
        private IBadgePrinting _IDCentrePrinting = null;
        private IBadgePrinting _SmartCardEncoding = null;
        private IBadgePrinting _FargoEncoding = null;
        private IBadgePrinting _DatacardEncoding = null;

        #endregion Variables

        #region Interface IBadgePrintingManager

        #region Unique Methods

        /// <summary>
        /// Runs a whole print job against the named project and badge design: select project,
        /// select badge, open output, feed every record, then close. Any failure from a step is
        /// returned as is, and the later steps are skipped. A null data list returns -20109 without
        /// touching any back end.
        /// </summary>
        public short PrintData(string projectName, string badgeDesignName, string printerName, int numcopies, int startingrecordnumber, List<CPrintData> data, bool bForceDeleteRecordImages)
        {
            // Starts as CErrorCodes.ITNoData, which is what comes back for a null list; every
            // later step replaces it.
            short retVal = CErrorCodes.ITNoData;

            if (data != null)
            {
                // A successful select stores the owning back end's type, and every following call
                // in this method dispatches on that type. An unknown project name leaves the
                // stored type as it was and ends the job here.
                retVal = shortSelectProject(projectName);
                if (retVal == (int)Error.SUCCESS)
                {
                    // The badge is looked up only in the just-selected back end's Badges list. A
                    // badge name that exists only under another back end fails here.
                    retVal = shortSelectBadge(badgeDesignName);
                    if (retVal == (int)Error.SUCCESS)
                    {
                        // Convert.ToInt16 throws OverflowException for a starting record number or
                        // copy count above 32767 or below -32768, so such values fail here before
                        // anything is spooled.
                        retVal = shortOpenOutput(false, "", Convert.ToInt16(startingrecordnumber), Convert.ToInt16(numcopies), bForceDeleteRecordImages, printerName);
                        if (retVal == (int)Error.SUCCESS)
                        {
                            // bNext is set only once a field has been accepted. The back end is
                            // moved to a new record only after the previous record actually added
                            // something, so a record with no non-empty fields does not leave a
                            // blank card behind.
                            bool bNext = false;

                            // Example: if the first record has no non-empty fields, bNext stays
                            // false and no NextRecord is sent, so the second record's fields fill
                            // the back end's first record.
                            string sField;
                            // An empty data list adds nothing, so the output just opened is closed
                            // straight away and the close result is returned.
                            foreach (CPrintData record in data)
                            {
                                if (bNext)
                                {
                                    this.NextRecord();
                                    bNext = false;
                                }

                                // Text fields are fed first and byte fields second for each
                                // record, in the order the dictionaries enumerate their keys.
                                if (record.TextData != null)
                                {
                                    foreach (string key in record.TextData.Keys)
                                    {
                                        sField = key;
                                        // An exception thrown while adding one field is swallowed,
                                        // and the loop moves on to the next field. retVal keeps
                                        // whatever the last completed call returned.
                                        try
                                        {
                                            // A null or empty string is skipped without contacting
                                            // the back end. A null entry in the dictionary throws
                                            // inside the try and is skipped as well.
                                            if (!String.IsNullOrEmpty(record.TextData[sField].Data))
                                            {
                                                // Uses the four-argument string overload, which
                                                // passes CopyOfImageFiles as false to the selected
                                                // back end.
                                                retVal = shortAddData(sField, record.TextData[sField].DataType, record.TextData[sField].DataFormat, record.TextData[sField].Data);
                                                if (retVal == (int)Error.SUCCESS) bNext = true;

                                                // The first rejected field stops this record's text
                                                // fields. The check after the byte loop then stops
                                                // the whole job.
                                                if (retVal != (int)Error.SUCCESS)
                                                    break;
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                if (record.ByteData != null && retVal == (int)Error.SUCCESS)
                                {
                                    foreach (string key in record.ByteData.Keys)
                                    {
                                        sField = key;
                                        try
                                        {
                                            // Null or zero-length arrays are skipped. The
                                            // byte-array overload of shortAddData is chosen here
                                            // because Data is a byte array.
                                            if (record.ByteData[sField].Data != null && record.ByteData[sField].Data.Length > 0)
                                            {
                                                retVal = shortAddData(sField, record.ByteData[sField].DataType, record.ByteData[sField].DataFormat, record.ByteData[sField].Data);
                                                if (retVal == (int)Error.SUCCESS) bNext = true;

                                                if (retVal != (int)Error.SUCCESS)
                                                    break;
                                            }
                                        }
                                        catch { }
                                    }
                                }

                                // Byte fields are skipped after a text-field failure, and only
                                // this check leaves the record loop, so that failure is kept and
                                // stops the job.
                                if (retVal != (int)Error.SUCCESS)
                                    break;
                            }

                            // Output opened on failure is cancelled so the back end is not left
                            // with a half-filled spool. A failed close is cancelled the same way.
                            if (retVal != (int)Error.SUCCESS)
                                this.CancelOutput();
                            else
                            {
                                // Closes with the platform given at construction, not an empty
                                // string, so a platform-specific back end finishes the job for the
                                // right platform.
                                retVal = this.shortCloseOutput(_Platform);
                                if (retVal != (int)Error.SUCCESS)
                                    this.CancelOutput();
                            }
                        }
                    }
                }
            }
            // On success this is the result of the close. A failed close returns its own code even
            // though output was then cancelled; any earlier failure returns the code of that step.
            return retVal;
        }

        /// <summary>
        /// Builds a name lookup from the field list. When a name appears twice, the first
        /// definition wins and later ones are ignored.
        /// </summary>
        public AppResponse ValidateCPrintData(IEnumerable<CPrintData> data, IEnumerable<FieldDefinition> fields)
        {
            // Names are compared with the default string comparer, so 'Name' and 'name' become two
            // separate entries.
            Dictionary<string, FieldDefinition> fld = new Dictionary<string, FieldDefinition>();
            foreach (FieldDefinition field in fields)
            {
                if (!fld.ContainsKey(field.Name))
                {
                    fld.Add(field.Name, field);
                }
            }
            // Hands the finished lookup to the dictionary overload, which does all the checking.
            return ValidateCPrintData(data, fld);
        }

        /// <summary>
        /// Checks each non-empty field against its definition's MaxLength and collects one
        /// ContentInvalidLength error per violation. Result is true only when no error was found.
        /// Fields with no matching definition are not checked.
        /// </summary>
        public AppResponse ValidateCPrintData(IEnumerable<CPrintData> data, IDictionary<string, FieldDefinition> fields)
        {
            // Every violation is collected rather than stopping at the first, so one call reports
            // all over-long fields across all records.
            AppResponse response = new AppResponse();

            // i is the 1-based position of the record in data. It is stored in the error and used
            // in the fallback label "Record 3".
            int i = 0;
            string sField;
            string sRecord;
            // Records are walked in sequence order. Text and byte fields of each record are both
            // checked, whatever the other set produced.
            foreach (CPrintData record in data)
            {
                ++i;
                if (record.TextData != null)
                {
                    foreach (string key in record.TextData.Keys)
                    {
                        sField = key;
                        if (!String.IsNullOrEmpty(record.TextData[sField].Data))
                        {
                            if (fields.ContainsKey(sField))
                            {
                                // A MaxLength of zero or less means no limit. For example, with
                                // MaxLength 10 and a 12-character value, the message reads "...
                                // 'Name' Maximum length 10 exceed; Contains 12."
                                if ((fields[sField].MaxLength > 0) && (fields[sField].MaxLength < record.TextData[sField].Data.Length))
                                {
                                    // The description comes from the currently selected back end,
                                    // so a project must be selected first. With no selected
                                    // project the description is empty and the "Record n" label is
                                    // used.
                                    sRecord = RecordDescription(record);
                                    if (String.IsNullOrEmpty(sRecord))
                                    {
                                        sRecord = "Record " + i.ToString();
                                    }
                                    response.ErrorCollection.Add(new AppError(AppErrorCode.ContentInvalidLength, i, String.Format("{0} '{1}' Maximum length {2} exceed; Contains {3}.", sRecord, sField, fields[sField].MaxLength, record.TextData[sField].Data.Length)));
                                }
                            }
                        }
                    }
                }
                if (record.ByteData != null)
                {
                    foreach (string key in record.ByteData.Keys)
                    {
                        sField = key;
                        if (record.ByteData[sField].Data != null && record.ByteData[sField].Data.Length > 0)
                        {
                            if (fields.ContainsKey(sField))
                            {
                                // For binary fields the limit is compared with the byte count, not
                                // with any encoded text length.
                                if ((fields[sField].MaxLength > 0) && (fields[sField].MaxLength < record.ByteData[sField].Data.Length))
                                {
                                    sRecord = RecordDescription(record);
                                    if (String.IsNullOrEmpty(sRecord))
                                    {
                                        sRecord = "Record " + i.ToString();
                                    }
                                    response.ErrorCollection.Add(new AppError(AppErrorCode.ContentInvalidLength, i, String.Format("{0} '{1}' Maximum length {2} exceed; Contains {3}.", sRecord, sField, fields[sField].MaxLength, record.ByteData[sField].Data.Length)));
                                }
                            }
                        }
                    }
                }
            }

            // Result follows whether any error was added. An empty data sequence gives true with
            // an empty error collection.
            if (response.ErrorCollection.Count > 0)
            {
                response.Result = false;
            }
            else
            {
                response.Result = true;
            }
            return response;
        }

        #endregion Unique Methods

        #region ICardIdentity

        #region CardIdentity

        public static void CleanUp()
        {
        }

        #endregion CardIdentity

        #endregion ICardIdentity

        #region Properties

        #region Support Properties

        /// <summary>
        /// The IDsPlusPrinting getter reads this to decide whether the designer back end may be
        /// created.
        /// </summary>
        public bool SupportIDDesigner
        {
            get { return _SupportIDDesigner; }
            set
            {
                _SupportIDDesigner = true;
            }
        }

        /// <summary>
        /// True only when the designer back end can be created and reports SupportedOutput. Reading
        /// this may create that back end.
        /// </summary>
        public bool SupportsIDDesigner
        {
            get
            {
                bool supported = false;
                if (IDsPlusPrinting != null)
                    if (IDsPlusPrinting.SupportedOutput)
                        supported = true;
                return supported;
            }
        }

        /// <summary>
        /// Turning support off cancels any open output on the IDCentre back end and drops the
        /// instance. If that back end was the selected one, the selection falls back to None.
        /// Turning it on tries to create the back end at once, and the flag is set back to false
        /// when creation gives nothing.
        /// </summary>
        public bool SupportIDCentre
        {
            get { return _SupportIDCentre; }
            set
            {
                // The flag is stored first because the IDCentrePrinting getter used below reads it
                // to decide whether to create the back end.
                _SupportIDCentre = value;
                if (!_SupportIDCentre)
                {
                    if (_IDCentrePrinting != null)
                    {
                        // The selection falls back to None before the instance is dropped, so
                        // dispatch methods stop going to the IDCentre type and use their None
                        // defaults.
                        if (this.SelectedProjectType == ProjectTypes.IDCentre)
                            _SelectedProjectType = ProjectTypes.None;

                        // CancelOutput is called whether or not output is open, so any job in
                        // progress on that back end is abandoned.
                        _IDCentrePrinting.CancelOutput();
                        _IDCentrePrinting = null;
                    }
                }
                else
                {
                    // Creation is tried only when no instance exists; an existing instance is
                    // kept.
                    if (_IDCentrePrinting == null)
                        if (IDCentrePrinting == null)
                            _SupportIDCentre = false;
                }
            }
        }

        /// <summary>
        /// Reading this may create the back end. It then re-assigns the current flag through the
        /// setter, so the setter's side effects run again with the same value.
        /// </summary>
        public bool SupportsIDCentre
        {
            get
            {
                bool supported = false;
                if (IDCentrePrinting != null)
                    if (IDCentrePrinting.SupportedOutput)
                        supported = true;
                SupportIDCentre = _SupportIDCentre;
                return supported;
            }
        }

        /// <summary>
        /// Turning support off cancels open output on the smart-card back end, drops the instance
        /// and clears the selection if it was selected. Turning it on only sets the flag; the back
        /// end is created on first use.
        /// </summary>
        public bool SupportSmartCardEncoding
        {
            get { return _SupportSmartCardEncoding; }
            set
            {
                _SupportSmartCardEncoding = value;
                if (!_SupportSmartCardEncoding)
                {
                    if (_SmartCardEncoding != null)
                    {
                        // Clearing the selection first makes the dispatch methods use their None
                        // defaults instead of reaching for the dropped instance.
                        if (this.SelectedProjectType == ProjectTypes.SmartCard)
                            _SelectedProjectType = ProjectTypes.None;

                        // A Fargo or Datacard encoder built earlier still holds the smart-card
                        // instance it was handed; only this manager's reference is cleared here.
                        _SmartCardEncoding.CancelOutput();
                        _SmartCardEncoding = null;
                    }
                }
            }
        }

        /// <summary>
        /// Re-assigns the flag through the setter after the check, as the other Supports getters
        /// do.
        /// </summary>
        public bool SupportsSmartCardEncoding
        {
            get
            {
                // Reading SmartCardEncoding creates the smart-card back end when support is on,
                // passing it the stored platform.
                bool supported = false;
                if (SmartCardEncoding != null)
                    if (SmartCardEncoding.SupportedOutput)
                        supported = true;
                SupportSmartCardEncoding = _SupportSmartCardEncoding;
                return supported;
            }
        }

        /// <summary>
        /// Same rules as SupportSmartCardEncoding, for the Fargo encoder back end.
        /// </summary>
        public bool SupportFargoEncoding
        {
            get { return _SupportFargoEncoding; }
            set
            {
                _SupportFargoEncoding = value;
                if (!_SupportFargoEncoding)
                {
                    if (_FargoEncoding != null)
                    {
                        // Same order as the smart-card setter: clear a matching selection, cancel
                        // output, then drop the instance.
                        if (SelectedProjectType == ProjectTypes.FargoEncoder)
                            _SelectedProjectType = ProjectTypes.None;

                        _FargoEncoding.CancelOutput();
                        _FargoEncoding = null;
                    }
                }
            }
        }

        public bool SupportsFargoEncoding
        {
            get
            {
                bool supported = false;
                // Reading FargoEncoding can first create the smart-card and designer back ends,
                // because the Fargo getter needs both to exist.
                if (FargoEncoding != null)
                    if (FargoEncoding.SupportedOutput)
                        supported = true;
                this.SupportFargoEncoding = _SupportFargoEncoding;
                return supported;
            }
        }

        /// <summary>
        /// Same rules as SupportSmartCardEncoding, for the Datacard encoder back end.
        /// </summary>
        public bool SupportDatacardEncoding
        {
            get { return _SupportDatacardEncoding; }
            set
            {
                _SupportDatacardEncoding = value;
                if (!_SupportDatacardEncoding)
                {
                    if (_DatacardEncoding != null)
                    {
                        // Same order as the other setters: clear a matching selection, cancel
                        // output, then drop the instance.
                        if (this.SelectedProjectType == ProjectTypes.DatacardEncoder)
                            _SelectedProjectType = ProjectTypes.None;

                        _DatacardEncoding.CancelOutput();
                        _DatacardEncoding = null;
                    }
                }
            }
        }

        public bool SupportsDatacardEncoding
        {
            get
            {
                bool supported = false;
                // Same chain as the Fargo check: the designer and smart-card back ends may be
                // created by this read before the Datacard encoder is.
                if (DatacardEncoding != null)
                    if (DatacardEncoding.SupportedOutput)
                        supported = true;
                SupportDatacardEncoding = _SupportDatacardEncoding;
                return supported;
            }
        }

        #endregion Support Properties

        #region Features

        /// <summary>
        /// Stores the flag and pushes it to every back end that reports supported output. Each
        /// Supports check may create that back end on the spot. Back ends created later pick the
        /// flag up from the lazy getters.
        /// </summary>
        public bool SupportAssignments
        {
            get { return _SupportAssignments; }
            set
            {
                _SupportAssignments = value;
                // Each Supports check runs before its push and may create back ends.
                // SupportsFargoEncoding alone can create the smart-card, designer and Fargo back
                // ends through the getter chain. The push order is Fargo, Datacard, IDCentre,
                // designer, smart card.
                if (SupportsFargoEncoding) FargoEncoding.SupportAssignments = value;
                if (SupportsDatacardEncoding) DatacardEncoding.SupportAssignments = value;
                if (SupportsIDCentre) IDCentrePrinting.SupportAssignments = value;
                if (SupportsIDDesigner) IDsPlusPrinting.SupportAssignments = value;
                if (SupportsSmartCardEncoding) SmartCardEncoding.SupportAssignments = value;
            }
        }

        /// <summary>
        /// Pushes the value to existing, supported back ends in the same way as SupportAssignments.
        /// </summary>
        public bool SupportTeams
        {
            get { return _SupportTeams; }
            set
            {
                _SupportTeams = value;
                if (SupportsFargoEncoding) FargoEncoding.SupportTeams = value;
                if (SupportsDatacardEncoding) DatacardEncoding.SupportTeams = value;
                if (SupportsIDCentre) IDCentrePrinting.SupportTeams = value;
                if (SupportsIDDesigner) IDsPlusPrinting.SupportTeams = value;
                if (SupportsSmartCardEncoding) SmartCardEncoding.SupportTeams = value;
            }
        }

        /// <summary>
        /// Same store-then-push rule as SupportAssignments, in the same back-end order, so reading
        /// the Supports properties here may also create back ends.
        /// </summary>
        public bool SupportEquipment
        {
            get { return _SupportEquipment; }
            set
            {
                _SupportEquipment = value;
                if (SupportsFargoEncoding) FargoEncoding.SupportEquipment = value;
                if (SupportsDatacardEncoding) DatacardEncoding.SupportEquipment = value;
                if (SupportsIDCentre) IDCentrePrinting.SupportEquipment = value;
                if (SupportsIDDesigner) IDsPlusPrinting.SupportEquipment = value;
                if (SupportsSmartCardEncoding) SmartCardEncoding.SupportEquipment = value;
            }
        }

        /// <summary>
        /// Same store-then-push rule as SupportAssignments; a back end that cannot be created or
        /// reports no supported output is skipped.
        /// </summary>
        public bool SupportEvacuees
        {
            get { return _SupportEvacuees; }
            set
            {
                _SupportEvacuees = value;
                if (SupportsFargoEncoding) FargoEncoding.SupportEvacuees = value;
                if (SupportsDatacardEncoding) DatacardEncoding.SupportEvacuees = value;
                if (SupportsIDCentre) IDCentrePrinting.SupportEvacuees = value;
                if (SupportsIDDesigner) IDsPlusPrinting.SupportEvacuees = value;
                if (SupportsSmartCardEncoding) SmartCardEncoding.SupportEvacuees = value;
            }
        }

        /// <summary>
        /// Same store-then-push rule as SupportAssignments, with the same possible creation of back
        /// ends during the checks.
        /// </summary>
        public bool SupportPeople
        {
            get { return _SupportPeople; }
            set
            {
                _SupportPeople = value;
                if (SupportsFargoEncoding) FargoEncoding.SupportPeople = value;
                if (SupportsDatacardEncoding) DatacardEncoding.SupportPeople = value;
                if (SupportsIDCentre) IDCentrePrinting.SupportPeople = value;
                if (SupportsIDDesigner) IDsPlusPrinting.SupportPeople = value;
                if (SupportsSmartCardEncoding) SmartCardEncoding.SupportPeople = value;
            }
        }

        /// <summary>
        /// Returns the stored flag whether or not the selected project supports the feature. The
        /// inner check only decides which of two identical returns is used.
        /// </summary>
        public bool SupportsAssignments
        {
            get
            {
                if (_SupportAssignments)
                    if (SelectedProjectObject() != null && SelectedProjectObject().SupportsAssignments)
                        return _SupportAssignments;
                return _SupportAssignments;
            }
        }

        /// <summary>
        /// Same shape as SupportsAssignments: the stored teams flag is returned in every case, and
        /// the selected back end is only consulted along the way.
        /// </summary>
        public bool SupportsTeams
        {
            get
            {
                if (_SupportTeams)
                    if (SelectedProjectObject() != null && SelectedProjectObject().SupportsTeams)
                        return _SupportTeams;
                return _SupportTeams;
            }
        }

        /// <summary>
        /// Same shape as SupportsAssignments, for the equipment flag.
        /// </summary>
        public bool SupportsEquipment
        {
            get
            {
                if (_SupportEquipment)
                    if (SelectedProjectObject() != null && SelectedProjectObject().SupportsEquipment)
                        return _SupportEquipment;
                return _SupportEquipment;
            }
        }

        /// <summary>
        /// Same shape as SupportsAssignments, for the evacuees flag.
        /// </summary>
        public bool SupportsEvacuees
        {
            get
            {
                if (_SupportEvacuees)
                    if (SelectedProjectObject() != null && SelectedProjectObject().SupportsEvacuees)
                        return _SupportEvacuees;
                return _SupportEvacuees;
            }
        }

        /// <summary>
        /// Same shape as SupportsAssignments, for the people flag.
        /// </summary>
        public bool SupportsPeople
        {
            get
            {
                if (_SupportPeople)
                    if (SelectedProjectObject() != null && SelectedProjectObject().SupportsPeople)
                        return _SupportPeople;
                return _SupportPeople;
            }
        }

        #endregion Features

        #region ProjectTypeProjects

        /// <summary>
        /// Optional per-type allow-list used by Projects(ProjectTypes). A missing key, a null array
        /// or an empty array means every project of that type is listed.
        /// </summary>
        public System.Collections.Generic.Dictionary<ProjectTypes, string[]> ProjectTypeProjects
        {
            // Returns the stored dictionary itself, not a copy, so entries added through this
            // getter change the filter used by Projects(ProjectTypes).
            get
            {
                return _ProjectTypeProjects;
            }
            set
            {
                // Stores the caller's dictionary by reference, so later edits the caller makes
                // also change filtering.
                _ProjectTypeProjects = value;
            }
        }

        #endregion ProjectTypeProjects

        #region SelectedProjectType

        public ProjectTypes SelectedProjectType
        {
            get
            {
                return _SelectedProjectType;
            }
            // Setting the type directly skips shortSelectProject, so no back end is asked to
            // select a project. Later calls are dispatched to whichever back end this type names.
            set
            {
                _SelectedProjectType = value;
            }
        }

        #endregion SelectedProjectType

        #region Encoding

        /// <summary>
        /// The back end is chosen by looking the project name up in each back end's project list,
        /// not by the current selection. An unknown name gives false.
        /// </summary>
        public bool SupportsEncodingSelection(string sProject)
        {
            // Resolves the name with ProjectType, which may create back ends, then tests the
            // owning instance for IEncodingSelection.
            bool supported = false;
            switch (ProjectType(sProject))
            {
                case ProjectTypes.IDsPlus:
                    if (IDsPlusPrinting is IEncodingSelection)
                        supported = true;
                    break;
                case ProjectTypes.IDCentre:
                    if (IDCentrePrinting is IEncodingSelection)
                        supported = true;
                    break;
                case ProjectTypes.SmartCard:
                    if (SmartCardEncoding is IEncodingSelection)
                        supported = true;
                    break;
                case ProjectTypes.FargoEncoder:
                    if (FargoEncoding is IEncodingSelection)
                        supported = true;
                    break;
                case ProjectTypes.DatacardEncoder:
                    if (DatacardEncoding is IEncodingSelection)
                        supported = true;
                    break;
            }
            return supported;
        }

        /// <summary>
        /// Returns the back end owning sProject when it implements IEncodingSelection, or null. The
        /// public encoding members below turn null into an empty list, false or an empty string.
        /// </summary>
        private IEncodingSelection EncodingProject(string sProject)
        {
            // Starts null, which is what ProjectTypes.None gives, so an unknown project name falls
            // through the switch unchanged.
            IEncodingSelection project = null;
            switch (ProjectType(sProject))
            {
                case ProjectTypes.IDsPlus:
                    project = IDsPlusPrinting as IEncodingSelection;
                    break;
                case ProjectTypes.IDCentre:
                    project = IDCentrePrinting as IEncodingSelection;
                    break;
                case ProjectTypes.SmartCard:
                    project = SmartCardEncoding as IEncodingSelection;
                    break;
                case ProjectTypes.FargoEncoder:
                    project = FargoEncoding as IEncodingSelection;
                    break;
                case ProjectTypes.DatacardEncoder:
                    project = DatacardEncoding as IEncodingSelection;
                    break;
            }
            return project;
        }

        /// <summary>
        /// Returns the back end's list as given. A new empty list comes back when the project is
        /// unknown or its back end lacks IEncodingSelection.
        /// </summary>
        public List<string> EncodingSelections(string sProject)
        {
            List<string> encodings = new List<string>();

            IEncodingSelection project = EncodingProject(sProject);
            if (project != null)
                encodings = project.EncodingSelections();

            return encodings;
        }

        /// <summary>
        /// False when no IEncodingSelection back end owns the project; otherwise the back end's own
        /// answer. The manager's selected type is not changed.
        /// </summary>
        public bool SelectEncoding(string sProject, string sEncoding)
        {
            bool selected = false;

            IEncodingSelection project = EncodingProject(sProject);
            if (project != null)
                selected = project.SelectEncoding(sEncoding);

            return selected;

        }

        /// <summary>
        /// Empty string when no back end applies; otherwise the owning back end's current encoding.
        /// </summary>
        public string SelectedEncoding(string sProject)
        {
            string encoding = String.Empty;

            IEncodingSelection project = EncodingProject(sProject);
            if (project != null)
                encoding = project.SelectedEncoding();

            return encoding;
        }

        /// <summary>
        /// Encoder list from the owning back end, or an empty list when none applies.
        /// </summary>
        public List<string> EncoderSelections(string sProject)
        {
            List<string> encoders = new List<string>();

            IEncodingSelection project = EncodingProject(sProject);
            if (project != null)
                encoders = project.EncoderSelections();

            return encoders;
        }

        /// <summary>
        /// Same pattern as SelectEncoding, for the encoder choice; false when no back end applies.
        /// </summary>
        public bool SelectEncoder(string sProject, string sEncoder)
        {
            bool selected = false;

            IEncodingSelection project = EncodingProject(sProject);
            if (project != null)
                selected = project.SelectEncoder(sEncoder);

            return selected;

        }

        /// <summary>
        /// Empty when no back end applies; otherwise the owning back end's current encoder.
        /// </summary>
        public string SelectedEncoder(string sProject)
        {
            string encoding = String.Empty;

            IEncodingSelection project = EncodingProject(sProject);
            if (project != null)
                encoding = project.SelectedEncoder();

            return encoding;
        }

        /// <summary>
        /// Field definitions for a named encoding, or an empty list when no back end applies. The
        /// result fits the list overload of ValidateCPrintData.
        /// </summary>
        public List<FieldDefinition> FieldsOnEncoding(string sProject, string sEncoding)
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();

            IEncodingSelection project = EncodingProject(sProject);
            if (project != null)
                fields = project.FieldsOnEncoding(sEncoding);

            return fields;
        }

        #endregion Encoding

        #region Managed Print

        /// <summary>
        /// Reports whether the back end owning sProject implements IManagedPrint.
        /// ManagedPrintProject only hands out the smart-card, Fargo and Datacard back ends, so a
        /// true here for the other two still gives no managed print.
        /// </summary>
        public bool SupportsManagedPrint(string sProject)
        {
            bool supported = false;
            switch (ProjectType(sProject))
            {
                case ProjectTypes.IDsPlus:
                    if (IDsPlusPrinting is IManagedPrint)
                        supported = true;
                    break;
                case ProjectTypes.IDCentre:
                    if (IDCentrePrinting is IManagedPrint)
                        supported = true;
                    break;
                case ProjectTypes.SmartCard:
                    if (SmartCardEncoding is IManagedPrint)
                        supported = true;
                    break;
                case ProjectTypes.FargoEncoder:
                    if (FargoEncoding is IManagedPrint)
                        supported = true;
                    break;
                case ProjectTypes.DatacardEncoder:
                    if (DatacardEncoding is IManagedPrint)
                        supported = true;
                    break;
            }
            return supported;
        }

        /// <summary>
        /// Same name-based lookup as SupportsManagedPrint, testing for IQuickPrint. Unlike managed
        /// print, QuickPrint uses whichever of the five back ends owns the project.
        /// </summary>
        public bool SupportsIQuickPrint(string sProject)
        {
            bool supported = false;
            switch (ProjectType(sProject))
            {
                case ProjectTypes.IDsPlus:
                    if (IDsPlusPrinting is IQuickPrint)
                        supported = true;
                    break;
                case ProjectTypes.IDCentre:
                    if (IDCentrePrinting is IQuickPrint)
                        supported = true;
                    break;
                case ProjectTypes.SmartCard:
                    if (SmartCardEncoding is IQuickPrint)
                        supported = true;
                    break;
                case ProjectTypes.FargoEncoder:
                    if (FargoEncoding is IQuickPrint)
                        supported = true;
                    break;
                case ProjectTypes.DatacardEncoder:
                    if (DatacardEncoding is IQuickPrint)
                        supported = true;
                    break;
            }
            return supported;
        }

        /// <summary>
        /// Passes the call to the back end owning the named project when it implements IQuickPrint.
        /// The current selection is not used or changed. Returns -10007 when no such back end
        /// exists.
        /// </summary>
        public short QuickPrint(string project, string design, bool bOutputAsDesignerData, string sSpoolDescription, int iStartingRecordNumber, int iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> Data, string temporaryFileFolder)
        {
            // CErrorCodes.ITNotSupported comes back when the project is unknown or its back end
            // lacks IQuickPrint.
            short printed = CErrorCodes.ITNotSupported;

            IQuickPrint printing = null;
            switch (ProjectType(project))
            {
                case ProjectTypes.IDsPlus:
                    printing = IDsPlusPrinting as IQuickPrint;
                    break;
                case ProjectTypes.IDCentre:
                    printing = IDCentrePrinting as IQuickPrint;
                    break;
                case ProjectTypes.SmartCard:
                    printing = SmartCardEncoding as IQuickPrint;
                    break;
                case ProjectTypes.FargoEncoder:
                    printing = FargoEncoding as IQuickPrint;
                    break;
                case ProjectTypes.DatacardEncoder:
                    printing = DatacardEncoding as IQuickPrint;
                    break;
            }

            if (printing != null)
                printed = printing.QuickPrint(project, design, bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, Data, temporaryFileFolder);
            return printed;
        }

        /// <summary>
        /// Only encoder back ends are used for managed print. A project of any other type gives
        /// null.
        /// </summary>
        private IManagedPrint ManagedPrintProject(string sProject)
        {
            // Designer and IDCentre projects fall through to null here even when those back ends
            // implement IManagedPrint.
            IManagedPrint project = null;
            switch (ProjectType(sProject))
            {
                case ProjectTypes.SmartCard:
                    project = SmartCardEncoding as IManagedPrint;
                    break;
                case ProjectTypes.FargoEncoder:
                    project = FargoEncoding as IManagedPrint;
                    break;
                case ProjectTypes.DatacardEncoder:
                    project = DatacardEncoding as IManagedPrint;
                    break;
            }
            return project;
        }

        /// <summary>
        /// Runs managed print on the selected project with no parent form and automated off.
        /// </summary>
        public short ManagedPrintProcessData(string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> data)
        {
            // Chains to the full overload with a null parent form and automated set to false.
            return ManagedPrintProcessData(sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, data, null, false);
        }

        public short ManagedPrintProcessData(string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> data, Form parentForm)
        {
            // Chains to the full overload with automated set to false.
            return ManagedPrintProcessData(sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, data, parentForm, false);
        }

        /// <summary>
        /// The result arrives through UpdateResult, not a return value. With no managed-print back
        /// end, UpdateResult is raised at once with -20104.
        /// </summary>
        public void ManagedPrintProcessDataAsync(string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> data)
        {
            short retVal = CErrorCodes.ITProjectNotFound;
            // The selected project name is resolved again with ProjectType, so the back end is
            // found through its project list rather than the stored type.
            IManagedPrint project = ManagedPrintProject(SelectedProject());
            if (project != null)
            {
                // Any earlier subscription is removed before adding, so each handler is attached
                // once. The back end's events are re-raised with this manager as the sender.
                project.UpdateUx -= project_UpdateUx;
                project.UpdateUx += project_UpdateUx;
                project.UpdateResult -= project_UpdateResult;
                project.UpdateResult += project_UpdateResult;

                // Stored options are handed to the back end before the run. The async path does
                // not read them back.
                project.ManagedOptions = ManagedPrintManagedOptions;
                string managedOptions = null;
                // The call starts the run and returns. Progress and the final result come back
                // through the handlers attached above.
                project.ProcessDataAsync(sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, data, out managedOptions, false);
            }
            else
            {
                OnUpdateResult(this, new UpdateResultEventArgs((int)retVal));
            }
        }

        private void project_UpdateUx(object sender, UpdateUxEventArgs e)
        {
            // Replaces the back end as sender with this manager, so subscribers see one source
            // whichever back end ran.
            OnUpdateUx(this, e);
        }

        private void project_UpdateResult(object sender, UpdateResultEventArgs e)
        {
            // Same sender replacement for results, so an async caller handles the no-back-end case
            // and the back end's result through one handler.
            OnUpdateResult(this, e);
        }

        /// <summary>
        /// Stored options go in before the run, and the back end's possibly changed options are
        /// read back into ManagedPrintManagedOptions afterwards, so the next run starts from them.
        /// Returns -20104 when the selected project has no managed-print back end.
        /// </summary>
        public short ManagedPrintProcessData(string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter, List<CPrintData> data, Form parentForm, bool automated)
        {
            // CErrorCodes.ITProjectNotFound is returned when no project is selected or the
            // selected type has no managed-print back end.
            short retVal = CErrorCodes.ITProjectNotFound;
            IManagedPrint project = ManagedPrintProject(SelectedProject());
            if (project != null)
            {
                // The stored options go in before ProcessData, so the back end starts from the
                // last saved state.
                project.ManagedOptions = ManagedPrintManagedOptions;
                string managedOptions = null;
                retVal = project.ProcessData(parentForm, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter, data, out managedOptions, automated);
                ManagedPrintManagedOptions = project.ManagedOptions;
            }
            return retVal;
        }

        /// <summary>
        /// Plain storage with no checks. It stays empty until set by a caller or filled after a
        /// synchronous managed print.
        /// </summary>
        public string ManagedPrintManagedOptions
        {
            get
            {
                return _ManagedPrintManagedOptions;
            }
            set
            {
                _ManagedPrintManagedOptions = value;
            }
        }

        #endregion Managed Print

        #region Card Identity

        /// <summary>
        /// Name-based check. The card identity members below use the selected project instead.
        /// </summary>
        public bool SupportsCardIdentity(string sProject)
        {
            bool supported = false;
            switch (ProjectType(sProject))
            {
                case ProjectTypes.IDsPlus:
                    if (IDsPlusPrinting is ICardIdentity)
                        supported = true;
                    break;
                case ProjectTypes.IDCentre:
                    if (IDCentrePrinting is ICardIdentity)
                        supported = true;
                    break;
                case ProjectTypes.SmartCard:
                    if (SmartCardEncoding is ICardIdentity)
                        supported = true;
                    break;
                case ProjectTypes.FargoEncoder:
                    if (FargoEncoding is ICardIdentity)
                        supported = true;
                    break;
                case ProjectTypes.DatacardEncoder:
                    if (DatacardEncoding is ICardIdentity)
                        supported = true;
                    break;
            }
            return supported;
        }

        /// <summary>
        /// Uses the selected project, not a named one. Returns an empty string when that back end
        /// does not implement ICardIdentity.
        /// </summary>
        public string CardIdentity(CPrintData data)
        {
            string cardIdentity = string.Empty;
            // SelectedProject returns the back end's selected name, which is then resolved back to
            // a back end through the project lists.
            ICardIdentity project = CardIdentityProject(SelectedProject());
            if (project != null)
                cardIdentity = project.CardIdentity(data);
            return cardIdentity;
        }

        private ICardIdentity CardIdentityProject(string sProject)
        {
            // Same name-to-back-end mapping as EncodingProject, testing for ICardIdentity; an
            // unknown name gives null.
            ICardIdentity project = null;
            switch (ProjectType(sProject))
            {
                case ProjectTypes.IDsPlus:
                    project = IDsPlusPrinting as ICardIdentity;
                    break;
                case ProjectTypes.IDCentre:
                    project = IDCentrePrinting as ICardIdentity;
                    break;
                case ProjectTypes.SmartCard:
                    project = SmartCardEncoding as ICardIdentity;
                    break;
                case ProjectTypes.FargoEncoder:
                    project = FargoEncoding as ICardIdentity;
                    break;
                case ProjectTypes.DatacardEncoder:
                    project = DatacardEncoding as ICardIdentity;
                    break;
            }
            return project;
        }

        /// <summary>
        /// Reads and writes go to the selected project's ICardIdentity back end. The getter gives
        /// null without one, and the setter then does nothing, so a value set before a project is
        /// selected is lost.
        /// </summary>
        public IIdentityEqualityComparer<byte[]> CardIdentityPersonnelBarcodeComparer
        {
            get
            {
                IIdentityEqualityComparer<byte[]> comparer = null;
                ICardIdentity project = CardIdentityProject(SelectedProject());
                if (project != null)
                    comparer = project.CardIdentityPersonnelBarcodeComparer;
                return comparer;
            }
            set
            {
                ICardIdentity project = CardIdentityProject(SelectedProject());
                if (project != null)
                    project.CardIdentityPersonnelBarcodeComparer = value;
            }
        }

        /// <summary>
        /// Reads false, and ignores writes, when the selected project has no ICardIdentity back
        /// end.
        /// </summary>
        public bool CardIdentityValidate
        {
            get
            {
                bool validate = false;
                ICardIdentity project = CardIdentityProject(SelectedProject());
                if (project != null)
                    validate = project.CardIdentityValidate;
                return validate;
            }
            set
            {
                ICardIdentity project = CardIdentityProject(SelectedProject());
                if (project != null)
                    project.CardIdentityValidate = value;
            }
        }

        /// <summary>
        /// Null when the selected project has no ICardIdentity back end.
        /// </summary>
        public string CardIdentityCurrent
        {
            get
            {
                string currentCardIdentity = null;
                ICardIdentity project = CardIdentityProject(SelectedProject());
                if (project != null)
                    currentCardIdentity = project.CardIdentityCurrent;
                return currentCardIdentity;
            }
        }

        public string CardIdentityNew
        {
            get
            {
                // Null, not empty, when no back end applies, like CardIdentityCurrent.
                string newCardIdentity = null;
                ICardIdentity project = CardIdentityProject(SelectedProject());
                if (project != null)
                    newCardIdentity = project.CardIdentityNew;
                return newCardIdentity;
            }
        }

        #endregion ICardIdentity

        #endregion Unique Methods

        #region IBadgePrinting

        #region Properties

        /// <summary>
        /// True when no project type is selected. Otherwise the selected back end's answer is used;
        /// the getter is expected to return an instance because the type was set only after that
        /// back end accepted the project.
        /// </summary>
        public bool SupportedOutput
        {
            get
            {
                // Starts true, so with no selection the manager reports output as supported.
                bool supported = true;
                switch (this.SelectedProjectType)
                {
                    case ProjectTypes.IDsPlus:
                        supported = IDsPlusPrinting.SupportedOutput;
                        break;
                    case ProjectTypes.IDCentre:
                        supported = IDCentrePrinting.SupportedOutput;
                        break;
                    case ProjectTypes.SmartCard:
                        supported = SmartCardEncoding.SupportedOutput;
                        break;
                    case ProjectTypes.FargoEncoder:
                        supported = FargoEncoding.SupportedOutput;
                        break;
                    case ProjectTypes.DatacardEncoder:
                        supported = DatacardEncoding.SupportedOutput;
                        break;
                }
                return supported;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The designer and IDCentre checks go through the lazy getters and may create those back
        /// ends. The encoder checks read the fields, so encoders not yet created are skipped.
        /// </summary>
        public void Refresh()
        {
            if (IDsPlusPrinting != null)
                IDsPlusPrinting.Refresh();
            if (IDCentrePrinting != null)
                IDCentrePrinting.Refresh();
            if (_SmartCardEncoding != null)
                SmartCardEncoding.Refresh();
            if (_FargoEncoding != null)
                FargoEncoding.Refresh();
            if (_DatacardEncoding != null)
                DatacardEncoding.Refresh();
        }

        /// <summary>
        /// Lists one back end's projects, filtered by that type's entry in ProjectTypeProjects. For
        /// example, a filter of {"A"} over projects {"A","B"} gives {"A"}. ProjectTypes.None gives
        /// an empty list.
        /// </summary>
        public List<string> Projects(ProjectTypes pt)
        {
            // ProjectTypes.None, or a type whose back end cannot be created, gives an empty list.
            List<string> projects = new List<string>();
            switch (pt)
            {
                case ProjectTypes.IDCentre:
                    if (IDCentrePrinting != null)
                        AddToExisting(projects, IDCentrePrinting.Projects(), ((_ProjectTypeProjects.ContainsKey(ProjectTypes.IDCentre)) ? _ProjectTypeProjects[ProjectTypes.IDCentre] : null));
                    break;
                case ProjectTypes.IDsPlus:
                    if (IDsPlusPrinting != null)
                        AddToExisting(projects, IDsPlusPrinting.Projects(), ((_ProjectTypeProjects.ContainsKey(ProjectTypes.IDsPlus)) ? _ProjectTypeProjects[ProjectTypes.IDsPlus] : null));
                    break;
                case ProjectTypes.SmartCard:
                    if (SmartCardEncoding != null)
                        AddToExisting(projects, SmartCardEncoding.Projects(), ((_ProjectTypeProjects.ContainsKey(ProjectTypes.SmartCard)) ? _ProjectTypeProjects[ProjectTypes.SmartCard] : null));
                    break;
                case ProjectTypes.FargoEncoder:
                    if (FargoEncoding != null)
                        AddToExisting(projects, FargoEncoding.Projects(), ((_ProjectTypeProjects.ContainsKey(ProjectTypes.FargoEncoder)) ? _ProjectTypeProjects[ProjectTypes.FargoEncoder] : null));
                    break;
                case ProjectTypes.DatacardEncoder:
                    if (DatacardEncoding != null)
                        AddToExisting(projects, DatacardEncoding.Projects(), ((_ProjectTypeProjects.ContainsKey(ProjectTypes.DatacardEncoder)) ? _ProjectTypeProjects[ProjectTypes.DatacardEncoder] : null));
                    break;
            }
            return projects;
        }

        /// <summary>
        /// Lists every back end's projects without the type filter. A name offered by two back ends
        /// appears twice, but ProjectType always resolves it to the first back end in this order.
        /// </summary>
        public List<string> Projects()
        {
            // The result follows the back-end order designer, IDCentre, smart card, Fargo,
            // Datacard. Each check may create its back end.
            List<string> projects = new List<string>();
            if (IDsPlusPrinting != null)
                AddToExisting(projects, IDsPlusPrinting.Projects());

            if (IDCentrePrinting != null)
                AddToExisting(projects, IDCentrePrinting.Projects());

            if (SmartCardEncoding != null)
                AddToExisting(projects, SmartCardEncoding.Projects());

            if (FargoEncoding != null)
                AddToExisting(projects, FargoEncoding.Projects());

            if (DatacardEncoding != null)
                AddToExisting(projects, DatacardEncoding.Projects());

            return projects;
        }

        /// <summary>
        /// Encoders supply their own printer lists. Any other selection, including None, lists the
        /// printers installed in Windows.
        /// </summary>
        public List<string> Printers()
        {
            // The list is built fresh on each call. Encoder lists are returned as the back end
            // gives them.
            List<string> printers = new List<string>();
            switch (SelectedProjectType)
            {
                case ProjectTypes.SmartCard:
                    if (SmartCardEncoding != null)
                        printers = SmartCardEncoding.Printers();
                    break;
                case ProjectTypes.FargoEncoder:
                    if (FargoEncoding != null)
                        printers = FargoEncoding.Printers();
                    break;
                case ProjectTypes.DatacardEncoder:
                    if (DatacardEncoding != null)
                        printers = DatacardEncoding.Printers();
                    break;
                default:
                    // InstalledPrinters yields printer names from the local system each time it is
                    // enumerated.
                    foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                        printers.Add(printer);
                    break;
            }
            return printers;
        }

        public bool SelectProject(string sProject)
        {
            bool retVal = false;
            // Wraps shortSelectProject. Any non-success code, including
            // CErrorCodes.ITProjectNotFound for an unknown name, becomes false.
            if (shortSelectProject(sProject) == (int)Error.SUCCESS)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// With no project type selected, badges from every available back end are merged,
        /// duplicates included.
        /// </summary>
        public List<string> Badges()
        {
            // With a type selected, only that back end's badges are listed.
            List<string> badges = new List<string>();
            switch (this.SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    if (IDsPlusPrinting != null)
                        AddToExisting(badges, IDsPlusPrinting.Badges());
                    break;
                case ProjectTypes.IDCentre:
                    if (IDCentrePrinting != null)
                        AddToExisting(badges, IDCentrePrinting.Badges());
                    break;
                case ProjectTypes.SmartCard:
                    if (SmartCardEncoding != null)
                        AddToExisting(badges, SmartCardEncoding.Badges());
                    break;
                case ProjectTypes.FargoEncoder:
                    if (FargoEncoding != null)
                        AddToExisting(badges, FargoEncoding.Badges());
                    break;
                case ProjectTypes.DatacardEncoder:
                    if (DatacardEncoding != null)
                        AddToExisting(badges, DatacardEncoding.Badges());
                    break;
                default:
                    if (IDsPlusPrinting != null)
                        AddToExisting(badges, IDsPlusPrinting.Badges());

                    if (IDCentrePrinting != null)
                        AddToExisting(badges, IDCentrePrinting.Badges());

                    if (SmartCardEncoding != null)
                        AddToExisting(badges, SmartCardEncoding.Badges());

                    if (FargoEncoding != null)
                        AddToExisting(badges, FargoEncoding.Badges());

                    if (DatacardEncoding != null)
                        AddToExisting(badges, DatacardEncoding.Badges());
                    break;
            }
            return badges;
        }

        public bool SelectBadge(string sBadge)
        {
            bool retVal = false;
            // Any non-success code, such as CErrorCodes.ITFileNotFound for a badge missing from
            // the list, becomes false.
            if (shortSelectBadge(sBadge) == (int)Error.SUCCESS)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// Each case calls the selected back end directly. With no type selected it returns false
        /// without calling anything.
        /// </summary>
        public bool OpenOutput()
        {
            // This parameterless form calls the back end's IBadgePrinting.OpenOutput, not the
            // IPrintControl shortOpenOutput that PrintData uses.
            bool opened = false;
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    opened = IDsPlusPrinting.OpenOutput();
                    break;
                case ProjectTypes.IDCentre:
                    opened = IDCentrePrinting.OpenOutput();
                    break;
                case ProjectTypes.SmartCard:
                    opened = SmartCardEncoding.OpenOutput();
                    break;
                case ProjectTypes.FargoEncoder:
                    opened = FargoEncoding.OpenOutput();
                    break;
                case ProjectTypes.DatacardEncoder:
                    opened = DatacardEncoding.OpenOutput();
                    break;
            }
            return opened;
        }

        public bool NextRecord()
        {
            // Moves the selected back end to its next record; false with no selection.
            bool next = false;
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    next = IDsPlusPrinting.NextRecord();
                    break;
                case ProjectTypes.IDCentre:
                    next = IDCentrePrinting.NextRecord();
                    break;
                case ProjectTypes.SmartCard:
                    next = SmartCardEncoding.NextRecord();
                    break;
                case ProjectTypes.FargoEncoder:
                    next = FargoEncoding.NextRecord();
                    break;
                case ProjectTypes.DatacardEncoder:
                    next = DatacardEncoding.NextRecord();
                    break;
            }
            return next;
        }

        public bool OpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
        {
            bool retVal = false;
            // Wraps the short-returning overload; the same arguments reach the selected back end
            // unchanged.
            if (shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter) == (int)Error.SUCCESS)
                retVal = true;
            return retVal;
        }

        /// <summary>
        /// With no project type selected this does nothing.
        /// </summary>
        public void CancelOutput()
        {
            // PrintData relies on this to abandon a failed job; for None it calls nothing.
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    IDsPlusPrinting.CancelOutput();
                    break;
                case ProjectTypes.IDCentre:
                    IDCentrePrinting.CancelOutput();
                    break;
                case ProjectTypes.SmartCard:
                    SmartCardEncoding.CancelOutput();
                    break;
                case ProjectTypes.FargoEncoder:
                    FargoEncoding.CancelOutput();
                    break;
                case ProjectTypes.DatacardEncoder:
                    DatacardEncoding.CancelOutput();
                    break;
            }
        }

        public bool CloseOutput()
        {
            // Calls the back end's parameterless CloseOutput, which takes no platform, unlike
            // shortCloseOutput.
            bool closed = false;
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    closed = IDsPlusPrinting.CloseOutput();
                    break;
                case ProjectTypes.IDCentre:
                    closed = IDCentrePrinting.CloseOutput();
                    break;
                case ProjectTypes.SmartCard:
                    closed = SmartCardEncoding.CloseOutput();
                    break;
                case ProjectTypes.FargoEncoder:
                    closed = FargoEncoding.CloseOutput();
                    break;
                case ProjectTypes.DatacardEncoder:
                    closed = DatacardEncoding.CloseOutput();
                    break;
            }
            return closed;
        }

        public bool SpoolerOpened()
        {
            // Reports the selected back end's spooler state; false with no selection.
            bool opened = false;
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    opened = IDsPlusPrinting.SpoolerOpened();
                    break;
                case ProjectTypes.IDCentre:
                    opened = IDCentrePrinting.SpoolerOpened();
                    break;
                case ProjectTypes.SmartCard:
                    opened = SmartCardEncoding.SpoolerOpened();
                    break;
                case ProjectTypes.FargoEncoder:
                    opened = FargoEncoding.SpoolerOpened();
                    break;
                case ProjectTypes.DatacardEncoder:
                    opened = DatacardEncoding.SpoolerOpened();
                    break;
            }
            return opened;
        }

        /// <summary>
        /// Empty when no project type is selected.
        /// </summary>
        public string SelectedProject()
        {
            // The name comes from the back end itself, so it is whatever project that back end
            // last selected.
            string selected = String.Empty;
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    selected = IDsPlusPrinting.SelectedProject();
                    break;
                case ProjectTypes.IDCentre:
                    selected = IDCentrePrinting.SelectedProject();
                    break;
                case ProjectTypes.SmartCard:
                    selected = SmartCardEncoding.SelectedProject();
                    break;
                case ProjectTypes.FargoEncoder:
                    selected = FargoEncoding.SelectedProject();
                    break;
                case ProjectTypes.DatacardEncoder:
                    selected = DatacardEncoding.SelectedProject();
                    break;
            }
            return selected;
        }

        /// <summary>
        /// Null when no project type is selected.
        /// </summary>
        private IBadgePrinting SelectedProjectObject()
        {
            // Used by the feature Supports getters. It returns the getter's instance for the
            // stored type and changes no selection.
            IBadgePrinting project = null;
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    project = IDsPlusPrinting;
                    break;
                case ProjectTypes.IDCentre:
                    project = IDCentrePrinting;
                    break;
                case ProjectTypes.SmartCard:
                    project = SmartCardEncoding;
                    break;
                case ProjectTypes.FargoEncoder:
                    project = FargoEncoding;
                    break;
                case ProjectTypes.DatacardEncoder:
                    project = DatacardEncoding;
                    break;
            }
            return project;
        }

        public string SelectedBadge()
        {
            // Empty with no selection; otherwise the selected back end's badge name.
            string selected = String.Empty;
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    selected = IDsPlusPrinting.SelectedBadge();
                    break;
                case ProjectTypes.IDCentre:
                    selected = IDCentrePrinting.SelectedBadge();
                    break;
                case ProjectTypes.SmartCard:
                    selected = SmartCardEncoding.SelectedBadge();
                    break;
                case ProjectTypes.FargoEncoder:
                    selected = FargoEncoding.SelectedBadge();
                    break;
                case ProjectTypes.DatacardEncoder:
                    selected = DatacardEncoding.SelectedBadge();
                    break;
            }
            return selected;
        }

        /// <summary>
        /// Defaults to 1, not 0, when no project type is selected.
        /// </summary>
        public int NumberOfRecords()
        {
            int numberofRecords = 1;
            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    numberofRecords = IDsPlusPrinting.NumberOfRecords();
                    break;
                case ProjectTypes.IDCentre:
                    numberofRecords = IDCentrePrinting.NumberOfRecords();
                    break;
                case ProjectTypes.SmartCard:
                    numberofRecords = SmartCardEncoding.NumberOfRecords();
                    break;
                case ProjectTypes.FargoEncoder:
                    numberofRecords = FargoEncoding.NumberOfRecords();
                    break;
                case ProjectTypes.DatacardEncoder:
                    numberofRecords = DatacardEncoding.NumberOfRecords();
                    break;
            }
            return numberofRecords;
        }

        public Elledor.Common.Mapping.CMappedFields MappedFields
        {
            get
            {
                // Null with no selection; otherwise whatever the selected back end holds, which
                // may also be null.
                CMappedFields mappedFields = null;
                switch (SelectedProjectType)
                {
                    case ProjectTypes.IDsPlus:
                        mappedFields = IDsPlusPrinting.MappedFields;
                        break;
                    case ProjectTypes.IDCentre:
                        mappedFields = IDCentrePrinting.MappedFields;
                        break;
                    case ProjectTypes.SmartCard:
                        mappedFields = SmartCardEncoding.MappedFields;
                        break;
                    case ProjectTypes.FargoEncoder:
                        mappedFields = FargoEncoding.MappedFields;
                        break;
                    case ProjectTypes.DatacardEncoder:
                        mappedFields = DatacardEncoding.MappedFields;
                        break;
                }
                return mappedFields;
            }
        }

        /// <summary>
        /// Null when no project is selected or the selected back end has no mapped fields.
        /// </summary>
        public System.Data.DataTable Table
        {
            get
            {
                System.Data.DataTable table = null;
                // MappedFields is read twice, and each read dispatches again on the selected type.
                if (MappedFields != null)
                    table = MappedFields.Table;
                return table;
            }
        }

        #endregion

        #endregion Interface IBadgePrintingManager

        #region Lazy Initialization

        /// <summary>
        /// Created on first use, and only while SupportIDDesigner is set. The constructor flag
        /// picks CIDDesigner over CIDsPlus. It cannot change the choice once the instance exists.
        /// </summary>
        private IBadgePrinting IDsPlusPrinting
        {
            get
            {
                // Once created, the instance is returned on every later call whatever the flags
                // say, because nothing in this class clears this field.
                if (_IDsPlusPrinting == null)
                    if (this.SupportIDDesigner)
                    {
                        if (_UseIDDesigner)
                            _IDsPlusPrinting = new CIDDesigner();
                        else
                            _IDsPlusPrinting = new CIDsPlus();

                        // Feature flags are copied once at creation. Later changes reach the
                        // instance only through the feature setters.
                        _IDsPlusPrinting.SupportAssignments = this.SupportAssignments;
                        _IDsPlusPrinting.SupportEquipment = this.SupportEquipment;
                        _IDsPlusPrinting.SupportEvacuees = this.SupportEvacuees;
                        _IDsPlusPrinting.SupportPeople = this.SupportPeople;
                    }
                return _IDsPlusPrinting;
            }
        }

        private IBadgePrinting IDCentrePrinting
        {
            get
            {
                // Created only while SupportIDCentre is true; otherwise null is returned and the
                // callers skip IDCentre.
                if (_IDCentrePrinting == null)
                    if (this.SupportIDCentre)
                    {
                        // Gets the same four feature flags at creation as the designer back end.
                        _IDCentrePrinting = new CIDCentre();

                        _IDCentrePrinting.SupportAssignments = this.SupportAssignments;
                        _IDCentrePrinting.SupportEquipment = this.SupportEquipment;
                        _IDCentrePrinting.SupportEvacuees = this.SupportEvacuees;
                        _IDCentrePrinting.SupportPeople = this.SupportPeople;
                    }
                return _IDCentrePrinting;
            }
        }

        private IBadgePrinting SmartCardEncoding
        {
            get
            {
                // Built only while smart-card support is on; otherwise null, which also keeps the
                // Fargo and Datacard encoders from being built.
                if (_SmartCardEncoding == null)
                    if (this.SupportSmartCardEncoding)
                    {
                        // The platform string from the constructor is handed to the smart-card
                        // back end. An empty platform is passed as is.
                        _SmartCardEncoding = new CSmartCardEncoding(_Platform);

                        _SmartCardEncoding.SupportAssignments = this.SupportAssignments;
                        _SmartCardEncoding.SupportEquipment = this.SupportEquipment;
                        _SmartCardEncoding.SupportEvacuees = this.SupportEvacuees;
                        _SmartCardEncoding.SupportPeople = this.SupportPeople;
                    }

                return _SmartCardEncoding;
            }
        }

        private IBadgePrinting FargoEncoding
        {
            get
            {
                // The Fargo encoder is built only when both the designer and smart-card back ends
                // exist. Checking them may create them. The encoder is then given those same
                // shared instances, not copies.
                if (_FargoEncoding == null)
                    if (this.SupportFargoEncoding)
                        if (this.SmartCardEncoding != null)
                            if (this.IDsPlusPrinting != null)
                            {
                                // The encoder is created before the shared instances are attached.
                                // The cast to CFargoEncoder reaches the properties that take those
                                // instances.
                                _FargoEncoding = new CFargoEncoder();

                                _FargoEncoding.SupportAssignments = this.SupportAssignments;
                                _FargoEncoding.SupportEquipment = this.SupportEquipment;
                                _FargoEncoding.SupportEvacuees = this.SupportEvacuees;
                                _FargoEncoding.SupportPeople = this.SupportPeople;

                                ((CFargoEncoder)_FargoEncoding).IDsPlusPrinting = IDsPlusPrinting;
                                ((CFargoEncoder)_FargoEncoding).SmartCardEncoding = SmartCardEncoding;
                            }

                return _FargoEncoding;
            }
        }

        private IBadgePrinting DatacardEncoding
        {
            get
            {
                // Same rule as the Fargo encoder: both the designer and the smart-card back ends
                // must be available, and the encoder shares those instances.
                if (_DatacardEncoding == null)
                    if (this.SupportDatacardEncoding)
                        if (this.SmartCardEncoding != null)
                            if (this.IDsPlusPrinting != null)
                            {
                                // Same creation and wiring steps as the Fargo encoder, with the
                                // cast to CDatacardEncoder.
                                _DatacardEncoding = new CDatacardEncoder();

                                _DatacardEncoding.SupportAssignments = this.SupportAssignments;
                                _DatacardEncoding.SupportEquipment = this.SupportEquipment;
                                _DatacardEncoding.SupportEvacuees = this.SupportEvacuees;
                                _DatacardEncoding.SupportPeople = this.SupportPeople;

                                ((CDatacardEncoder)_DatacardEncoding).IDsPlusPrinting = IDsPlusPrinting;
                                ((CDatacardEncoder)_DatacardEncoding).SmartCardEncoding = SmartCardEncoding;
                            }

                return _DatacardEncoding;
            }
        }

        #endregion Lazy Initialization

        #region Helpers

        private void AddToExisting(List<string> existingItem, List<string> newItem)
        {
            // Passes a null constraint, so every item is appended.
            AddToExisting(existingItem, newItem, null);
        }

        /// <summary>
        /// Appends items from newItem. A null or empty constraint adds all of them; otherwise only
        /// items listed in the constraint are added. Duplicates already in existingItem are not
        /// removed.
        /// </summary>
        private void AddToExisting(List<string> existingItem, List<string> newItem, string[] newItemConstraint)
        {
            // Array.IndexOf uses default string equality, so matching is exact and case-sensitive:
            // with constraint {'A'}, an item 'a' is not added.
            foreach (string item in newItem)
                if (newItemConstraint == null)
                    existingItem.Add(item);
                else
                    if (newItemConstraint.Length > 0)
                    {
                        if (Array.IndexOf(newItemConstraint, item) >= 0)
                            existingItem.Add(item);
                    }
                    else
                        existingItem.Add(item);
        }

        /// <summary>
        /// Every back end is cast to IPrintControl, so a back end without that interface throws
        /// InvalidCastException here. No selected type gives an empty string.
        /// </summary>
        public string RecordDescription(CPrintData data)
        {
            // ValidateCPrintData uses this to label errors. With no selected type it returns empty
            // and the caller falls back to a record number.
            string description = String.Empty;
            switch (this.SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    description = ((IPrintControl)IDsPlusPrinting).RecordDescription(data);
                    break;
                case ProjectTypes.IDCentre:
                    description = ((IPrintControl)IDCentrePrinting).RecordDescription(data);
                    break;
                case ProjectTypes.SmartCard:
                    description = ((IPrintControl)SmartCardEncoding).RecordDescription(data);
                    break;
                case ProjectTypes.FargoEncoder:
                    description = ((IPrintControl)FargoEncoding).RecordDescription(data);
                    break;
                case ProjectTypes.DatacardEncoder:
                    description = ((IPrintControl)DatacardEncoding).RecordDescription(data);
                    break;
            }
            return description;
        }

        /// <summary>
        /// Same IPrintControl cast rule as RecordDescription. An empty list comes back when no type
        /// is selected.
        /// </summary>
        public List<FieldDefinition> FieldsOnBadge(string sBadge)
        {
            // Reads field definitions from the selected back end only; the badge name is not
            // checked against Badges first.
            List<FieldDefinition> fields = new List<FieldDefinition>();
            switch (this.SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    fields = ((IPrintControl)IDsPlusPrinting).FieldsOnBadge(sBadge);
                    break;
                case ProjectTypes.IDCentre:
                    fields = ((IPrintControl)IDCentrePrinting).FieldsOnBadge(sBadge);
                    break;
                case ProjectTypes.SmartCard:
                    fields = ((IPrintControl)SmartCardEncoding).FieldsOnBadge(sBadge);
                    break;
                case ProjectTypes.FargoEncoder:
                    fields = ((IPrintControl)FargoEncoding).FieldsOnBadge(sBadge);
                    break;
                case ProjectTypes.DatacardEncoder:
                    fields = ((IPrintControl)DatacardEncoding).FieldsOnBadge(sBadge);
                    break;
            }
            return fields;
        }

        /// <summary>
        /// Finds the first back end, in the order designer, IDCentre, smart card, Fargo, Datacard,
        /// whose project list contains the name. Every lookup may create back ends. A name that no
        /// back end knows gives None.
        /// </summary>
        private ProjectTypes ProjectType(string sProject)
        {
            // List.Contains matches exactly and case-sensitively, so 'Alpha' and 'alpha' are
            // different projects.
            ProjectTypes projectType = ProjectTypes.None;
            // Each later check runs only while nothing has matched, so the first owning back end
            // wins. For a project offered by both the designer and IDCentre, IDsPlus is returned.
            if (IDsPlusPrinting != null)
                if (IDsPlusPrinting.Projects().Contains(sProject))
                    projectType = ProjectTypes.IDsPlus;

            if (projectType == ProjectTypes.None)
                if (IDCentrePrinting != null)
                    if (IDCentrePrinting.Projects().Contains(sProject))
                        projectType = ProjectTypes.IDCentre;

            if (projectType == ProjectTypes.None)
                if (SmartCardEncoding != null)
                    if (SmartCardEncoding.Projects().Contains(sProject))
                        projectType = ProjectTypes.SmartCard;

            if (projectType == ProjectTypes.None)
                if (FargoEncoding != null)
                    if (FargoEncoding.Projects().Contains(sProject))
                        projectType = ProjectTypes.FargoEncoder;

            if (projectType == ProjectTypes.None)
                if (DatacardEncoding != null)
                    if (DatacardEncoding.Projects().Contains(sProject))
                        projectType = ProjectTypes.DatacardEncoder;

            return projectType;
        }

        #endregion Helpers

        #region IPrintControl

        #region shortSelectProject

        /// <summary>
        /// The selected type changes only when the owning back end accepts the project. A failure
        /// keeps the previous selection. An unknown project returns -20104 without calling any back
        /// end.
        /// </summary>
        public short shortSelectProject(string sProject)
        {
            short retVal = CErrorCodes.ITProjectNotFound;

            // The lookup runs before any back end is asked to select, so an unknown name returns
            // CErrorCodes.ITProjectNotFound with no call made.
            ProjectTypes projectType = ProjectType(sProject);

            switch (projectType)
            {
                case ProjectTypes.IDsPlus:
                    retVal = ((IPrintControl)IDsPlusPrinting).shortSelectProject(sProject);
                    break;
                case ProjectTypes.IDCentre:
                    retVal = ((IPrintControl)IDCentrePrinting).shortSelectProject(sProject);
                    break;
                case ProjectTypes.SmartCard:
                    retVal = ((IPrintControl)SmartCardEncoding).shortSelectProject(sProject);
                    break;
                case ProjectTypes.FargoEncoder:
                    retVal = ((IPrintControl)FargoEncoding).shortSelectProject(sProject);
                    break;
                case ProjectTypes.DatacardEncoder:
                    retVal = ((IPrintControl)DatacardEncoding).shortSelectProject(sProject);
                    break;
            }

            // The stored type changes only here, after success; the back end's own state after a
            // failed call is up to the back end.
            if (retVal == (int)Error.SUCCESS)
                _SelectedProjectType = projectType;

            return retVal;
        }

        #endregion shortSelectProject

        #region shortSelectBadge

        /// <summary>
        /// The badge must appear in the back end's Badges list before the back end is asked to
        /// select it. Otherwise -10008 is returned.
        /// </summary>
        public short shortSelectBadge(string sBadge)
        {
            // Starts as CErrorCodes.ITFileNotFound, which stays when no examined back end lists
            // the badge.
            short retVal = CErrorCodes.ITFileNotFound;

            List<string> badges = null;

            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    if (IDsPlusPrinting != null)
                    {
                        badges = IDsPlusPrinting.Badges();
                        // The Contains test keeps a badge that this back end does not list from
                        // reaching its shortSelectBadge.
                        if (badges.Contains(sBadge))
                            retVal = ((IPrintControl)IDsPlusPrinting).shortSelectBadge(sBadge);

                        if (retVal == (int)Error.SUCCESS)
                            _SelectedProjectType = ProjectTypes.IDsPlus;
                    }
                    break;
                case ProjectTypes.IDCentre:
                    if (IDCentrePrinting != null)
                    {
                        badges = IDCentrePrinting.Badges();
                        if (badges.Contains(sBadge))
                            retVal = ((IPrintControl)IDCentrePrinting).shortSelectBadge(sBadge);

                        if (retVal == (int)Error.SUCCESS)
                            _SelectedProjectType = ProjectTypes.IDCentre;
                    }
                    break;
                case ProjectTypes.SmartCard:
                    if (SmartCardEncoding != null)
                    {
                        badges = SmartCardEncoding.Badges();
                        if (badges.Contains(sBadge))
                            retVal = ((IPrintControl)SmartCardEncoding).shortSelectBadge(sBadge);

                        if (retVal == (int)Error.SUCCESS)
                            _SelectedProjectType = ProjectTypes.SmartCard;
                    }
                    break;
                case ProjectTypes.FargoEncoder:
                    if (FargoEncoding != null)
                    {
                        badges = FargoEncoding.Badges();
                        if (badges.Contains(sBadge))
                            retVal = ((IPrintControl)FargoEncoding).shortSelectBadge(sBadge);

                        if (retVal == (int)Error.SUCCESS)
                            _SelectedProjectType = ProjectTypes.FargoEncoder;
                    }
                    break;
                case ProjectTypes.DatacardEncoder:
                    if (DatacardEncoding != null)
                    {
                        badges = DatacardEncoding.Badges();
                        if (badges.Contains(sBadge))
                            retVal = ((IPrintControl)DatacardEncoding).shortSelectBadge(sBadge);

                        if (retVal == (int)Error.SUCCESS)
                            _SelectedProjectType = ProjectTypes.DatacardEncoder;
                    }
                    break;
                // With no type selected, each back end is tried in the fixed order, and the first
                // one that accepts the badge becomes the selected type.
                default:
                    // Trace: if the designer back end lists the badge but its select fails with
                    // some code, IDCentre is tried next; if IDCentre does not list it, that code
                    // stays. The result is CErrorCodes.ITFileNotFound or the code of the last back
                    // end actually asked.
                    if (IDsPlusPrinting != null)
                    {
                        badges = IDsPlusPrinting.Badges();
                        if (badges.Contains(sBadge))
                            retVal = ((IPrintControl)IDsPlusPrinting).shortSelectBadge(sBadge);

                        if (retVal == (int)Error.SUCCESS)
                            _SelectedProjectType = ProjectTypes.IDsPlus;
                    }

                    // A later back end is tried only while no success has been recorded, so once
                    // one accepts, the rest are not asked.
                    if (retVal != (int)Error.SUCCESS)
                        if (IDCentrePrinting != null)
                        {
                            badges = IDCentrePrinting.Badges();
                            if (badges.Contains(sBadge))
                                retVal = ((IPrintControl)IDCentrePrinting).shortSelectBadge(sBadge);

                            if (retVal == (int)Error.SUCCESS)
                                _SelectedProjectType = ProjectTypes.IDCentre;
                        }

                    if (retVal != (int)Error.SUCCESS)
                        if (SmartCardEncoding != null)
                        {
                            badges = SmartCardEncoding.Badges();
                            if (badges.Contains(sBadge))
                                retVal = ((IPrintControl)SmartCardEncoding).shortSelectBadge(sBadge);

                            if (retVal == (int)Error.SUCCESS)
                                _SelectedProjectType = ProjectTypes.SmartCard;
                        }

                    if (retVal != (int)Error.SUCCESS)
                        if (FargoEncoding != null)
                        {
                            badges = FargoEncoding.Badges();
                            if (badges.Contains(sBadge))
                                retVal = ((IPrintControl)FargoEncoding).shortSelectBadge(sBadge);

                            if (retVal == (int)Error.SUCCESS)
                                _SelectedProjectType = ProjectTypes.FargoEncoder;
                        }

                    if (retVal != (int)Error.SUCCESS)
                        if (DatacardEncoding != null)
                        {
                            badges = DatacardEncoding.Badges();
                            if (badges.Contains(sBadge))
                                retVal = ((IPrintControl)DatacardEncoding).shortSelectBadge(sBadge);

                            if (retVal == (int)Error.SUCCESS)
                                _SelectedProjectType = ProjectTypes.DatacardEncoder;
                        }
                    break;
            }

            return retVal;
        }

        #endregion shortSelectBadge

        #region shortOpenOutput

        /// <summary>
        /// Sends the call to the selected back end. With no type selected it returns -20104.
        /// </summary>
        public short shortOpenOutput(bool bOutputAsDesignerData, string sSpoolDescription, short iStartingRecordNumber, short iNumCopies, bool bForceDeleteRecordImages, string sDestinationPrinter)
        {
            // Returns CErrorCodes.ITProjectNotFound with no selection; otherwise the back end's
            // own code is passed back untouched.
            short retVal = CErrorCodes.ITProjectNotFound;

            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    retVal = ((IPrintControl)IDsPlusPrinting).shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
                    break;
                case ProjectTypes.IDCentre:
                    retVal = ((IPrintControl)IDCentrePrinting).shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
                    break;
                case ProjectTypes.SmartCard:
                    retVal = ((IPrintControl)SmartCardEncoding).shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
                    break;
                case ProjectTypes.FargoEncoder:
                    retVal = ((IPrintControl)FargoEncoding).shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
                    break;
                case ProjectTypes.DatacardEncoder:
                    retVal = ((IPrintControl)DatacardEncoding).shortOpenOutput(bOutputAsDesignerData, sSpoolDescription, iStartingRecordNumber, iNumCopies, bForceDeleteRecordImages, sDestinationPrinter);
                    break;
            }

            return retVal;
        }

        #endregion shortOpenOutput

        #region shortOpenOutput overload

        /// <summary>
        /// Argument-free form that leaves every output setting to the selected back end.
        /// </summary>
        public short shortOpenOutput()
        {
            short retVal = CErrorCodes.ITProjectNotFound;

            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    retVal = ((IPrintControl)IDsPlusPrinting).shortOpenOutput();
                    break;
                case ProjectTypes.IDCentre:
                    retVal = ((IPrintControl)IDCentrePrinting).shortOpenOutput();
                    break;
                case ProjectTypes.SmartCard:
                    retVal = ((IPrintControl)SmartCardEncoding).shortOpenOutput();
                    break;
                case ProjectTypes.FargoEncoder:
                    retVal = ((IPrintControl)FargoEncoding).shortOpenOutput();
                    break;
                case ProjectTypes.DatacardEncoder:
                    retVal = ((IPrintControl)DatacardEncoding).shortOpenOutput();
                    break;
            }

            return retVal;
        }

        #endregion shortOpenOutput overload

        #region shortAddData

        public short shortAddData(string sFieldName, string sValue)
        {
            // Sends CopyOfImageFiles as false.
            return shortAddData(sFieldName, sValue, false);
        }

        /// <summary>
        /// CopyOfImageFiles is passed through untouched. The two-argument form sends false.
        /// </summary>
        public short shortAddData(string sFieldName, string sValue, bool CopyOfImageFiles)
        {
            short retVal = CErrorCodes.ITProjectNotFound;

            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    // Each case reaches the back end through IPrintControl; the back end's code is
                    // returned as is.
                    retVal = ((IPrintControl)IDsPlusPrinting).shortAddData(sFieldName, sValue, CopyOfImageFiles);
                    break;
                case ProjectTypes.IDCentre:
                    retVal = ((IPrintControl)IDCentrePrinting).shortAddData(sFieldName, sValue, CopyOfImageFiles);
                    break;
                case ProjectTypes.SmartCard:
                    retVal = ((IPrintControl)SmartCardEncoding).shortAddData(sFieldName, sValue, CopyOfImageFiles);
                    break;
                case ProjectTypes.FargoEncoder:
                    retVal = ((IPrintControl)FargoEncoding).shortAddData(sFieldName, sValue, CopyOfImageFiles);
                    break;
                case ProjectTypes.DatacardEncoder:
                    retVal = ((IPrintControl)DatacardEncoding).shortAddData(sFieldName, sValue, CopyOfImageFiles);
                    break;
            }

            return retVal;
        }

        #endregion shortAddData

        #region shortAddData overload CPrintData

        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data)
        {
            // Delegates with CopyOfImageFiles set to false. PrintData uses this form for text
            // fields.
            return shortAddData(sFieldName, dataType, dataFormat, data, false);
        }

        public short shortAddData(string sFieldName, string dataType, string dataFormat, string data, bool CopyOfImageFiles)
        {
            short retVal = CErrorCodes.ITProjectNotFound;

            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    retVal = ((IPrintControl)IDsPlusPrinting).shortAddData(sFieldName, dataType, dataFormat, data, CopyOfImageFiles);
                    break;
                case ProjectTypes.IDCentre:
                    retVal = ((IPrintControl)IDCentrePrinting).shortAddData(sFieldName, dataType, dataFormat, data, CopyOfImageFiles);
                    break;
                case ProjectTypes.SmartCard:
                    retVal = ((IPrintControl)SmartCardEncoding).shortAddData(sFieldName, dataType, dataFormat, data, CopyOfImageFiles);
                    break;
                case ProjectTypes.FargoEncoder:
                    retVal = ((IPrintControl)FargoEncoding).shortAddData(sFieldName, dataType, dataFormat, data, CopyOfImageFiles);
                    break;
                case ProjectTypes.DatacardEncoder:
                    retVal = ((IPrintControl)DatacardEncoding).shortAddData(sFieldName, dataType, dataFormat, data, CopyOfImageFiles);
                    break;
            }

            return retVal;
        }
        /// <summary>
        /// The byte overload has no CopyOfImageFiles argument and passes the bytes straight to the
        /// selected back end.
        /// </summary>
        public short shortAddData(string sFieldName, string dataType, string dataFormat, byte[] data)
        {
            // PrintData uses this form for byte fields. It returns CErrorCodes.ITProjectNotFound
            // with no selection.
            short retVal = CErrorCodes.ITProjectNotFound;

            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    retVal = ((IPrintControl)IDsPlusPrinting).shortAddData(sFieldName, dataType, dataFormat, data);
                    break;
                case ProjectTypes.IDCentre:
                    retVal = ((IPrintControl)IDCentrePrinting).shortAddData(sFieldName, dataType, dataFormat, data);
                    break;
                case ProjectTypes.SmartCard:
                    retVal = ((IPrintControl)SmartCardEncoding).shortAddData(sFieldName, dataType, dataFormat, data);
                    break;
                case ProjectTypes.FargoEncoder:
                    retVal = ((IPrintControl)FargoEncoding).shortAddData(sFieldName, dataType, dataFormat, data);
                    break;
                case ProjectTypes.DatacardEncoder:
                    retVal = ((IPrintControl)DatacardEncoding).shortAddData(sFieldName, dataType, dataFormat, data);
                    break;
            }

            return retVal;
        }

        #endregion shortAddData overload CPrintData

        #region shortCloseOutput

        /// <summary>
        /// Closes with an empty platform string, unlike PrintData, which passes the constructor's
        /// platform.
        /// </summary>
        public short shortCloseOutput()
        {
            return shortCloseOutput(String.Empty);
        }

        public short shortCloseOutput(string platform)
        {
            // The platform string is passed unchanged to the selected back end; with no selection
            // no back end is called.
            short retVal = CErrorCodes.ITProjectNotFound;

            switch (SelectedProjectType)
            {
                case ProjectTypes.IDsPlus:
                    retVal = ((IPrintControl)IDsPlusPrinting).shortCloseOutput(platform);
                    break;
                case ProjectTypes.IDCentre:
                    retVal = ((IPrintControl)IDCentrePrinting).shortCloseOutput(platform);
                    break;
                case ProjectTypes.SmartCard:
                    retVal = ((IPrintControl)SmartCardEncoding).shortCloseOutput(platform);
                    break;
                case ProjectTypes.FargoEncoder:
                    retVal = ((IPrintControl)FargoEncoding).shortCloseOutput(platform);
                    break;
                case ProjectTypes.DatacardEncoder:
                    retVal = ((IPrintControl)DatacardEncoding).shortCloseOutput(platform);
                    break;
            }

            return retVal;
        }

        #endregion shortCloseOutput

        #region ReturnCodeDescription

        public string ReturnCodeDescription(short error)
        {
            // Looks the code up in CErrorCodes, whatever back end is selected.
            return CErrorCodes.ReturnCodeDescription(error);
        }

        #endregion ReturnCodeDescription

        #endregion IPrintingControl

        #endregion Interface IBadgePrintingManager

        #region Helper Methods

        /// <summary>
        /// Adds Printer values from a Printers or single Printer fragment to destinationObject.
        /// Empty input or a null list does nothing.
        /// </summary>
        public void XmlReadPrinters(string xmlSource, List<string> destinationObject)
        {
            // Null or empty input returns before any reader is created, leaving the list
            // unchanged.
            if (String.IsNullOrEmpty(xmlSource))
                return;

            if (destinationObject == null)
                return;

            StringReader strReader = new StringReader(xmlSource);

            // Comments and processing instructions are not reported, so they do not end the
            // Printer loop, but whitespace nodes still are.
            XmlReaderSettings configuration = new XmlReaderSettings();
            configuration.IgnoreComments = true;
            configuration.IgnoreProcessingInstructions = true;

            XmlReader reader = XmlReader.Create(strReader, configuration);
            try
            {
                XmlReadPrinters(reader, destinationObject);
            }
            finally
            {
                // The reader is closed before the string reader it wraps. Both are closed even
                // when parsing throws.
                reader.Close();
                reader = null;
                strReader.Close();

                strReader.Dispose();
                strReader = null;
            }

        }

        /// <summary>
        /// The loop stops at the first node whose name is not Printer, which includes the closing
        /// Printers tag. ReadString leaves the reader on the Printer end tag, so the next Read
        /// moves to the following sibling.
        /// </summary>
        private void XmlReadPrinters(XmlReader reader, List<string> destinationObject)
        {
            if (reader == null)
                return;

            if (destinationObject == null)
                return;

            if (reader.IsEmptyElement)
                return;

            // Trace for <Printers><Printer>A</Printer><Printer>B</Printer></Printers>: each Read
            // lands on a Printer start tag and ReadString returns 'A', then 'B'. The next Read
            // lands on the Printers end tag, whose name ends the loop, so the list gains A and B.
            if (reader.IsStartElement("Printers"))
            {
                bool keepReading = false;
                while (!keepReading && reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "Printer":
                            destinationObject.Add(reader.ReadString());
                            break;
                        default:
                            keepReading = true;
                            break;
                    }
                }
            }
            else if (reader.IsStartElement("Printer"))
                destinationObject.Add(reader.ReadString());
        }

        /// <summary>
        /// A null sequence still writes an empty Printers element.
        /// </summary>
        public string XmlWritePrinters(IEnumerable<string> printerNames)
        {
            // Builds the XML in memory. With OmitXmlDeclaration the result starts directly with
            // the Printers tag, for example <Printers><Printer>A</Printer></Printers>.
            StringWriter strWriter = new StringWriter();

            XmlWriterSettings configuration = new XmlWriterSettings();
            configuration.OmitXmlDeclaration = true;

            XmlWriter writer = XmlWriter.Create(strWriter, configuration);
            try
            {
                writer.WriteStartElement("Printers");

                if (printerNames != null)
                {
                    foreach (string printer in printerNames)
                        writer.WriteElementString("Printer", printer);
                }

                writer.WriteEndElement();
            }
            finally
            {
                // The writer must be closed before strWriter.ToString so buffered output is
                // flushed into the string.
                writer.Close();
                writer = null;
                strWriter.Close();
            }

            return strWriter.ToString();
        }

        public string XmlWriteIProjectDestinations(IEnumerable<IProjectDestination> sourceObject)
        {
            // Same in-memory writing as XmlWritePrinters, under an IProjectDestinations wrapper.
            StringWriter strWriter = new StringWriter();

            XmlWriterSettings configuration = new XmlWriterSettings();
            configuration.OmitXmlDeclaration = true;

            XmlWriter writer = XmlWriter.Create(strWriter, configuration);
            try
            {
                writer.WriteStartElement("IProjectDestinations");

                if (sourceObject != null)
                {
                    foreach (IProjectDestination item in sourceObject)
                        XmlWrite(writer, item);
                }

                writer.WriteEndElement();
            }
            finally
            {
                writer.Close();
                writer = null;
                strWriter.Close();
            }

            return strWriter.ToString();
        }

        #region IPrintOutputFields

        /// <summary>
        /// Accepts a list wrapped in IProjectDestinations, IProjectDefinition or IPrintOutputs, or
        /// a single destination element. Entries whose Output is empty are dropped.
        /// </summary>
        public void XmlRead(string xmlSource, List<IProjectDestination> destinationObject)
        {
            // Null or empty input, or a null list, returns without change.
            if (String.IsNullOrEmpty(xmlSource))
                return;

            if (destinationObject == null)
                return;

            StringReader strReader = new StringReader(xmlSource);

            XmlReaderSettings configuration = new XmlReaderSettings();
            configuration.IgnoreComments = true;
            configuration.IgnoreProcessingInstructions = true;

            XmlReader reader = XmlReader.Create(strReader, configuration);
            try
            {
                if (reader.IsEmptyElement)
                    return;

                // IsStartElement first moves past leading non-content nodes, such as whitespace or
                // a comment, before testing the name.
                if (reader.IsStartElement("IProjectDestinations") || reader.IsStartElement("IProjectDefinition") || reader.IsStartElement("IPrintOutputs"))
                {
                    bool keepReading = false;
                    // The reader stops at the first node that is not an entry, such as the closing
                    // wrapper or a whitespace node. The writers here emit no indentation, so their
                    // own output reads in full.
                    while (!keepReading && reader.Read())
                    {
                        switch (reader.Name)
                        {
                            case "IPrintOutput":
                            case "IProjectDefinition":
                            case "IProjectDestination":
                                // A fresh CProjectDestination is made for each entry. The entry
                                // reader returns on the entry's end tag, so the next Read moves to
                                // the following sibling.
                                CProjectDestination printOutput = new CProjectDestination();
                                XmlRead(reader, (IProjectDestination)printOutput);
                                if (!String.IsNullOrEmpty(printOutput.Output))
                                    destinationObject.Add(printOutput);
                                break;
                            default:
                                keepReading = true;
                                break;
                        }
                    }
                }
                else if (reader.IsStartElement("IProjectDestination") || reader.IsStartElement("IProjectDefinition") || reader.IsStartElement("IPrintOutput"))
                {
                    CProjectDestination printOutput = new CProjectDestination();
                    XmlRead(reader, (IProjectDestination)printOutput);
                    if (!String.IsNullOrEmpty(printOutput.Output))
                        destinationObject.Add(printOutput);
                }
            }
            finally
            {
                reader.Close();
                reader = null;
                strReader.Close();

                strReader.Dispose();
                strReader = null;
            }
        }

        /// <summary>
        /// Fills one destination object in place. Null or empty input returns before the reset, so
        /// its members keep their values.
        /// </summary>
        public void XmlRead(string xmlSource, IProjectDestination destinationObject)
        {
            if (String.IsNullOrEmpty(xmlSource))
                return;

            if (destinationObject == null)
                return;

            StringReader strReader = new StringReader(xmlSource);

            XmlReaderSettings configuration = new XmlReaderSettings();
            configuration.IgnoreComments = true;
            configuration.IgnoreProcessingInstructions = true;

            XmlReader reader = XmlReader.Create(strReader, configuration);
            try
            {
                XmlRead(reader, destinationObject);
            }
            finally
            {
                reader.Close();
                reader = null;
                strReader.Close();

                strReader.Dispose();
                strReader = null;
            }
        }

        /// <summary>
        /// Same pattern for a settings object: empty input leaves it as it was, while any parsed
        /// input resets every member first.
        /// </summary>
        public void XmlRead(string xmlSource, IPrintOutputFields destinationObject)
        {
            if (String.IsNullOrEmpty(xmlSource))
                return;

            if (destinationObject == null)
                return;

            StringReader strReader = new StringReader(xmlSource);

            XmlReaderSettings configuration = new XmlReaderSettings();
            configuration.IgnoreComments = true;
            configuration.IgnoreProcessingInstructions = true;

            XmlReader reader = XmlReader.Create(strReader, configuration);
            try
            {
                XmlRead(reader, destinationObject);
            }
            finally
            {
                reader.Close();
                reader = null;
                strReader.Close();

                strReader.Dispose();
                strReader = null;
            }
        }

        /// <summary>
        /// Returns null when the Record holds no usable field, and callers then drop it. Fields
        /// need both Name and Type, and a non-empty value, to be kept.
        /// </summary>
        private void XmlRead(XmlReader reader, out CPrintData destinationObject)
        {
            // Set to null first, so every early return yields no record.
            destinationObject = null;

            if (reader == null)
                return;

            if (reader.IsEmptyElement)
                return;

            // Trace for <Record><Field Name='N' Type='Text'>x</Field></Record>: Read lands on
            // Field and its attributes are read. ReadString returns x and leaves the reader on the
            // Field end tag. The next Read reaches the Record end tag and stops the loop, giving
            // TextData['N'] = x.
            if (reader.IsStartElement("Record"))
            {
                bool keepReading = false;
                while (!keepReading && reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "Field":
                            if (reader.HasAttributes)
                            {
                                string fieldName = reader.GetAttribute("Name");
                                string fieldType = reader.GetAttribute("Type");
                                if (!String.IsNullOrEmpty(fieldName) && !String.IsNullOrEmpty(fieldType))
                                {
                                    // DataType, DataFormat and Encoding are optional. A missing
                                    // one reads as null and is passed on to CTextData or CByteData
                                    // as null.
                                    string fieldDataType = reader.GetAttribute("DataType");
                                    string fieldDataFormat = reader.GetAttribute("DataFormat");
                                    string fieldEncoding = reader.GetAttribute("Encoding");
                                    string fieldValue = reader.ReadString();

                                    if (!String.IsNullOrEmpty(fieldValue))
                                    {
                                        // Type values other than Text and Binary are ignored, and
                                        // the comparison is case-sensitive.
                                        if (fieldType.Equals("Text"))
                                        {
                                            // Text marked Encoding="Base64" is decoded as UTF-8.
                                            // This is the reverse of the writer, which encodes
                                            // text that fails its ASCII check.
                                            if (!String.IsNullOrEmpty(fieldEncoding))
                                                if (fieldEncoding.Equals("Base64"))
                                                    fieldValue = ASCIIEncoding.UTF8.GetString(Convert.FromBase64String(fieldValue));

                                            // The record object is created only when the first
                                            // kept field arrives, which is how a Record with no
                                            // usable field yields null.
                                            if (destinationObject == null)
                                                destinationObject = new CPrintData();

                                            if (destinationObject.TextData == null)
                                                destinationObject.TextData = new Dictionary<string, CTextData>();

                                            // A repeated field name replaces the earlier value.
                                            if (destinationObject.TextData.ContainsKey(fieldName))
                                                destinationObject.TextData[fieldName] = new CTextData(fieldDataType, fieldDataFormat, fieldValue);
                                            else
                                                destinationObject.TextData.Add(fieldName, new CTextData(fieldDataType, fieldDataFormat, fieldValue));
                                        }
                                        else if (fieldType.Equals("Binary"))
                                        {
                                            if (destinationObject == null)
                                                destinationObject = new CPrintData();

                                            if (destinationObject.ByteData == null)
                                                destinationObject.ByteData = new Dictionary<string, CByteData>();

                                            // A binary value that is not valid Base64 throws
                                            // FormatException, which is swallowed; that field is
                                            // skipped and the rest of the record still loads.
                                            try
                                            {
                                                if (destinationObject.ByteData.ContainsKey(fieldName))
                                                    destinationObject.ByteData[fieldName] = new CByteData(fieldDataType, fieldDataFormat, Convert.FromBase64String(fieldValue));
                                                else
                                                    destinationObject.ByteData.Add(fieldName, new CByteData(fieldDataType, fieldDataFormat, Convert.FromBase64String(fieldValue)));
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                            break;
                        default:
                            keepReading = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fields are cleared to empty strings before reading, so an empty element or a missing
        /// child leaves them empty, not stale. Other known child names are read past without
        /// storing them.
        /// </summary>
        private void XmlRead(XmlReader reader, IProjectDefinition destinationObject)
        {
            if (reader == null)
                return;

            if (destinationObject == null)
                return;

            // The three members are cleared before any XML check, so an empty element or an
            // unmatched start tag leaves them empty.
            destinationObject.Content = String.Empty;
            destinationObject.Output = String.Empty;
            destinationObject.Project = String.Empty;

            if (reader.IsEmptyElement)
                return;

            // Accepts any of three element names, so the same reader serves every destination
            // format this class writes.
            if (reader.IsStartElement("IPrintOutput") || reader.IsStartElement("IProjectDefinition") || reader.IsStartElement("IProjectDestination"))
            {
                bool keepReading = false;
                while (!keepReading && reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "Name":
                        case "Destination":
                            break;

                        case "Output":
                            // ReadString leaves the reader on the Output end tag, and the next
                            // loop Read then moves to the following sibling.
                            destinationObject.Output = reader.ReadString();
                            break;

                        case "Content":
                            destinationObject.Content = reader.ReadString();
                            break;

                        case "Project":
                            destinationObject.Project = reader.ReadString();
                            break;

                        case "Design":
                        case "StartingRecordNumber":
                        case "Printer":
                        case "Copies":
                        case "ManagedOptions":
                            break;
                        default:
                            keepReading = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same reset-then-read rule as the definition reader, and Destination is kept as well.
        /// </summary>
        private void XmlRead(XmlReader reader, IProjectDestination destinationObject)
        {
            if (reader == null)
                return;

            if (destinationObject == null)
                return;

            // All four members are reset before the element is examined.
            destinationObject.Content = String.Empty;
            destinationObject.Destination = String.Empty;
            destinationObject.Output = String.Empty;
            destinationObject.Project = String.Empty;

            if (reader.IsEmptyElement)
                return;

            if (reader.IsStartElement("IPrintOutput") || reader.IsStartElement("IProjectDefinition") || reader.IsStartElement("IProjectDestination"))
            {
                bool keepReading = false;
                while (!keepReading && reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "Name":
                            break;

                        case "Destination":
                            // Destination is kept here, unlike in the definition reader.
                            destinationObject.Destination = reader.ReadString();
                            break;

                        case "Output":
                            destinationObject.Output = reader.ReadString();
                            break;

                        case "Content":
                            destinationObject.Content = reader.ReadString();
                            break;

                        case "Project":
                            destinationObject.Project = reader.ReadString();
                            break;

                        case "Design":
                        case "StartingRecordNumber":
                        case "Printer":
                        case "Copies":
                        case "ManagedOptions":
                            break;
                        default:
                            keepReading = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Every property is reset first: strings to empty, StartingRecordNumber and Copies to 1,
        /// Fields to null, dates to DateTime.MinValue. Values that are missing or fail to parse
        /// keep these defaults.
        /// </summary>
        private void XmlRead(XmlReader reader, IPrintOutputFields destinationObject)
        {
            if (reader == null)
                return;

            if (destinationObject == null)
                return;

            // Because of the reset, reading into the same object a second time keeps nothing from
            // the first read.
            destinationObject.Name = String.Empty;
            destinationObject.Output = String.Empty;
            destinationObject.Content = String.Empty;
            destinationObject.Project = String.Empty;
            destinationObject.Design = String.Empty;
            destinationObject.StartingRecordNumber = 1;
            destinationObject.Printer = String.Empty;
            destinationObject.Copies = 1;
            destinationObject.ManagedOptions = String.Empty;
            destinationObject.Fields = null;
            destinationObject.UseExistingDates = false;
            destinationObject.Issued = DateTime.MinValue;
            destinationObject.Expires = DateTime.MinValue;

            if (reader.IsEmptyElement)
                return;

            if (reader.IsStartElement("IPrintOutputFields") || reader.IsStartElement("IPrintOutput") || reader.IsStartElement("IProjectDefinition") || reader.IsStartElement("IProjectDestination"))
            {
                bool keepReading = false;
                while (!keepReading && reader.Read())
                {
                    // Fresh scratch values on each pass; a failed TryParse leaves the reset
                    // default in the object.
                    int iValue = 1;
                    DateTime dValue = DateTime.MinValue;
                    bool bValue = false;
                    switch (reader.Name)
                    {
                        case "Name":
                            destinationObject.Name = reader.ReadString();
                            break;

                        case "Destination":
                            break;

                        case "Output":
                            destinationObject.Output = reader.ReadString();
                            break;

                        case "Content":
                            destinationObject.Content = reader.ReadString();
                            break;

                        case "Project":
                            destinationObject.Project = reader.ReadString();
                            break;

                        case "Design":
                            destinationObject.Design = reader.ReadString();
                            break;

                        case "StartingRecordNumber":
                            // Example: 'abc' fails to parse and StartingRecordNumber stays 1,
                            // while '5' sets it to 5.
                            if (Int32.TryParse(reader.ReadString(), out iValue))
                                destinationObject.StartingRecordNumber = iValue;
                            break;

                        case "Printer":
                            destinationObject.Printer = reader.ReadString();
                            break;

                        case "Copies":
                            if (Int32.TryParse(reader.ReadString(), out iValue))
                                destinationObject.Copies = iValue;
                            break;

                        case "ManagedOptions":
                            destinationObject.ManagedOptions = reader.ReadString();
                            break;

                        case "Fields":
                            // The inner loop ends on the closing Fields tag. The outer loop then
                            // reads on from there. An empty Fields list leaves Fields null.
                            bool skipRead = false;
                            // Trace for <Fields><Field>a</Field><Field>b</Field></Fields>: the
                            // inner Reads land on each Field start and ReadString collects 'a' and
                            // 'b'. The Fields end tag stops the inner loop, so Fields becomes
                            // ['a','b'].
                            List<string> fields = new List<string>();
                            while (!skipRead && reader.Read())
                            {
                                switch (reader.Name)
                                {
                                    case "Field":
                                        fields.Add(reader.ReadString());
                                        break;
                                    default:
                                        skipRead = true;
                                        break;
                                }
                            }
                            if (fields.Count > 0)
                                destinationObject.Fields = fields.ToArray();
                            break;

                        case "UseExistingDates":
                            // Boolean.TryParse accepts True or False in any letter case, which
                            // covers the writer's bool.ToString output.
                            if (Boolean.TryParse(reader.ReadString(), out bValue))
                                destinationObject.UseExistingDates = bValue;
                            break;

                        // Dates are parsed with the invariant culture, which reads the
                        // month/day/year order the writer emits.
                        case "Issued":
                            if (DateTime.TryParse(reader.ReadString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue))
                                destinationObject.Issued = dValue;
                            break;

                        case "Expires":
                            if (DateTime.TryParse(reader.ReadString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue))
                                destinationObject.Expires = dValue;
                            break;

                        default:
                            keepReading = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Like the fields reader, but it only handles the IPrintOutput members.
        /// </summary>
        private void XmlRead(XmlReader reader, IPrintOutput destinationObject)
        {
            if (reader == null)
                return;

            if (destinationObject == null)
                return;

            // Same reset as the fields reader, without Fields or the dates.
            destinationObject.Name = String.Empty;
            destinationObject.Output = String.Empty;
            destinationObject.Content = String.Empty;
            destinationObject.Project = String.Empty;
            destinationObject.Design = String.Empty;
            destinationObject.StartingRecordNumber = 1;
            destinationObject.Printer = String.Empty;
            destinationObject.Copies = 1;
            destinationObject.ManagedOptions = String.Empty;

            if (reader.IsEmptyElement)
                return;

            if (reader.IsStartElement("IPrintOutput") || reader.IsStartElement("IProjectDefinition") || reader.IsStartElement("IProjectDestination"))
            {
                bool keepReading = false;
                while (!keepReading && reader.Read())
                {
                    int iValue = 1;
                    switch (reader.Name)
                    {
                        case "Name":
                            destinationObject.Name = reader.ReadString();
                            break;

                        case "Destination":
                            break;

                        case "Output":
                            destinationObject.Output = reader.ReadString();
                            break;

                        case "Content":
                            destinationObject.Content = reader.ReadString();
                            break;

                        case "Project":
                            destinationObject.Project = reader.ReadString();
                            break;

                        case "Design":
                            destinationObject.Design = reader.ReadString();
                            break;

                        case "StartingRecordNumber":
                            if (Int32.TryParse(reader.ReadString(), out iValue))
                                destinationObject.StartingRecordNumber = iValue;
                            break;

                        case "Printer":
                            destinationObject.Printer = reader.ReadString();
                            break;

                        case "Copies":
                            if (Int32.TryParse(reader.ReadString(), out iValue))
                                destinationObject.Copies = iValue;
                            break;

                        case "ManagedOptions":
                            destinationObject.ManagedOptions = reader.ReadString();
                            break;

                        default:
                            keepReading = true;
                            break;
                    }
                }
                // A missing Name is derived from Output, Content and Project through
                // Printing.ConfigName.
                if (String.IsNullOrEmpty(destinationObject.Name))
                {
                    // Runs only when a matching start element was found; an empty element returns
                    // earlier and keeps Name empty.
                    destinationObject.Name = Printing.ConfigName(destinationObject.Output, destinationObject.Content, destinationObject.Project);
                }
            }
        }

        /// <summary>
        /// Any exception while writing is swallowed, so the string returned may hold only part of
        /// the document.
        /// </summary>
        public string XmlWritePrintData(CPrintOutputFields design, IEnumerable<CPrintData> data)
        {
            StringWriter strWriter = new StringWriter();

            XmlWriterSettings configuration = new XmlWriterSettings();
            configuration.OmitXmlDeclaration = true;

            XmlWriter writer = XmlWriter.Create(strWriter, configuration);
            try
            {
                // Design settings come first, then one Record per data item, all inside a
                // PrintData element, which is the layout the three-output XmlRead reads back.
                writer.WriteStartElement("PrintData");

                // A null design writes nothing here, so the output can hold Records without a
                // settings element.
                XmlWrite(writer, (IPrintOutputFields)design);
                // A null data sequence throws on enumeration, and the catch below swallows it.
                foreach (CPrintData record in data)
                    XmlWrite(writer, record);

                writer.WriteEndElement();
            }
            catch { }
            finally
            {
                writer.Close();
                writer = null;
                strWriter.Close();
            }

            return strWriter.ToString();
        }

        public string XmlWrite(IProjectDestination sourceObject)
        {
            // A null source writes nothing, so the result is an empty string.
            StringWriter strWriter = new StringWriter();

            XmlWriterSettings configuration = new XmlWriterSettings();
            configuration.OmitXmlDeclaration = true;

            XmlWriter writer = XmlWriter.Create(strWriter, configuration);
            try
            {
                XmlWrite(writer, sourceObject);
            }
            finally
            {
                writer.Close();
                writer = null;
                strWriter.Close();
            }

            return strWriter.ToString();
        }

        private void XmlWrite(XmlWriter writer, IProjectDefinition sourceObject)
        {
            if (sourceObject == null)
                return;

            writer.WriteStartElement("IProjectDefinition");

            // Only non-empty members are written, in the order Output, Content, Project.
            if (!String.IsNullOrEmpty(sourceObject.Output))
                writer.WriteElementString("Output", sourceObject.Output);
            if (!String.IsNullOrEmpty(sourceObject.Content))
                writer.WriteElementString("Content", sourceObject.Content);
            if (!String.IsNullOrEmpty(sourceObject.Project))
                writer.WriteElementString("Project", sourceObject.Project);

            writer.WriteEndElement();
        }

        private void XmlWrite(XmlWriter writer, IProjectDestination sourceObject)
        {
            if (sourceObject == null)
                return;

            writer.WriteStartElement("IProjectDestination");

            // Destination is written first; the readers' loops accept these children in any order.
            if (!String.IsNullOrEmpty(sourceObject.Destination))
                writer.WriteElementString("Destination", sourceObject.Destination);
            if (!String.IsNullOrEmpty(((IProjectDefinition)sourceObject).Output))
                writer.WriteElementString("Output", ((IProjectDefinition)sourceObject).Output);
            if (!String.IsNullOrEmpty(((IProjectDefinition)sourceObject).Content))
                writer.WriteElementString("Content", ((IProjectDefinition)sourceObject).Content);
            if (!String.IsNullOrEmpty(((IProjectDefinition)sourceObject).Project))
                writer.WriteElementString("Project", ((IProjectDefinition)sourceObject).Project);

            writer.WriteEndElement();
        }

        /// <summary>
        /// The output members are written inside this element without their own IPrintOutput
        /// wrapper, because skipStartElement is true. Dates are written only when Fields is
        /// non-empty; for month 3 and day 5 the text starts "03/05/" and ends with a four-digit
        /// year.
        /// </summary>
        private void XmlWrite(XmlWriter writer, IPrintOutputFields sourceObject)
        {
            if (sourceObject == null)
                return;

            // The settings members share this element with Fields and the dates, which is why the
            // IPrintOutputFields reader handles all of them in one loop.
            writer.WriteStartElement("IPrintOutputFields");

            XmlWrite(writer, sourceObject, true);

            if (sourceObject.Fields != null && sourceObject.Fields.Length > 0)
            {
                writer.WriteStartElement("Fields");
                string[] fields = sourceObject.Fields;
                foreach (string field in fields)
                    writer.WriteElementString("Field", field);
                writer.WriteEndElement();

                // UseExistingDates is written with bool.ToString as True or False, which the
                // reader's Boolean.TryParse accepts.
                writer.WriteElementString("UseExistingDates", sourceObject.UseExistingDates.ToString());
                // Month and day are padded to two digits and the year to four, giving
                // month/day/year, the order the invariant culture parses back.
                writer.WriteElementString("Issued", String.Format("{0}/{1}/{2}", sourceObject.Issued.Month.ToString("00"), sourceObject.Issued.Day.ToString("00"), sourceObject.Issued.Year.ToString("0000")));
                writer.WriteElementString("Expires", String.Format("{0}/{1}/{2}", sourceObject.Expires.Month.ToString("00"), sourceObject.Expires.Day.ToString("00"), sourceObject.Expires.Year.ToString("0000")));
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only fields with non-empty data are written. Text that passes the ASCII check is written
        /// as is. Other text is UTF-8 encoded and then Base64 encoded with Encoding="Base64"; for
        /// example "é" becomes "w6k=".
        /// </summary>
        private void XmlWrite(XmlWriter writer, CPrintData sourceObject)
        {
            if (sourceObject == null && sourceObject.TextData != null && sourceObject.ByteData != null)
                return;

            // Each record becomes one Record element. A record with no non-empty fields still
            // writes an empty Record, which the reader turns into null and drops.
            writer.WriteStartElement("Record");
            string sName;
            if (sourceObject.TextData != null)
            {
                foreach (string key in sourceObject.TextData.Keys)
                {
                    sName = key;
                    if (!String.IsNullOrEmpty(sourceObject.TextData[sName].Data))
                    {
                        writer.WriteStartElement("Field");
                        // Name and Type are always written, because the reader skips a field
                        // missing either one.
                        writer.WriteAttributeString("Name", sName);
                        writer.WriteAttributeString("Type", "Text");
                        if (!String.IsNullOrEmpty(sourceObject.TextData[sName].DataType))
                            writer.WriteAttributeString("DataType", sourceObject.TextData[sName].DataType);
                        if (!String.IsNullOrEmpty(sourceObject.TextData[sName].DataFormat))
                            writer.WriteAttributeString("DataFormat", sourceObject.TextData[sName].DataFormat);

                        if (Elledor.App.Common.Validate.CValidate.ValidateText(sourceObject.TextData[sName].Data, int.MinValue, ContentValidationType.Ascii, String.Empty, true, String.Empty, String.Empty))
                            writer.WriteValue(sourceObject.TextData[sName].Data);
                        else
                        {
                            // The Encoding attribute has to be written before WriteString, because
                            // XmlWriter accepts attributes only until element content starts.
                            writer.WriteAttributeString("Encoding", "Base64");
                            writer.WriteString(Convert.ToBase64String(ASCIIEncoding.UTF8.GetBytes(sourceObject.TextData[sName].Data)));
                        }
                        writer.WriteEndElement();
                    }
                }
            }
            if (sourceObject.ByteData != null)
            {
                foreach (string key in sourceObject.ByteData.Keys)
                {
                    sName = key;
                    if (sourceObject.ByteData[sName].Data != null && sourceObject.ByteData[sName].Data.Length > 0)
                    {
                        writer.WriteStartElement("Field");
                        writer.WriteAttributeString("Name", sName);
                        writer.WriteAttributeString("Type", "Binary");
                        if (!String.IsNullOrEmpty(sourceObject.ByteData[sName].DataType))
                            writer.WriteAttributeString("DataType", sourceObject.ByteData[sName].DataType);
                        if (!String.IsNullOrEmpty(sourceObject.ByteData[sName].DataFormat))
                            writer.WriteAttributeString("DataFormat", sourceObject.ByteData[sName].DataFormat);

                        // Binary data is always written as Base64, and the reader decodes it back
                        // without needing an Encoding attribute.
                        writer.WriteValue(Convert.ToBase64String(sourceObject.ByteData[sName].Data));

                        writer.WriteEndElement();
                    }
                }
            }

            writer.WriteEndElement();
        }

        private void XmlWrite(XmlWriter writer, IPrintOutput sourceObject)
        {
            // Writes the full IPrintOutput element with its own start and end tags.
            XmlWrite(writer, sourceObject, false);
        }

        private void XmlWrite(XmlWriter writer, IPrintOutput sourceObject, bool skipStartElement)
        {
            if (sourceObject == null)
                return;

            // With skipStartElement true, a caller that has already opened its own element adds
            // these members into it.
            if (!skipStartElement)
                writer.WriteStartElement("IPrintOutput");

            if (!String.IsNullOrEmpty(sourceObject.Name))
                writer.WriteElementString("Name", sourceObject.Name);
            if (!String.IsNullOrEmpty(((IProjectDefinition)sourceObject).Output))
                writer.WriteElementString("Output", ((IProjectDefinition)sourceObject).Output);
            if (!String.IsNullOrEmpty(((IProjectDefinition)sourceObject).Content))
                writer.WriteElementString("Content", ((IProjectDefinition)sourceObject).Content);
            if (!String.IsNullOrEmpty(((IProjectDefinition)sourceObject).Project))
                writer.WriteElementString("Project", ((IProjectDefinition)sourceObject).Project);
            if (!String.IsNullOrEmpty(sourceObject.Design))
                writer.WriteElementString("Design", sourceObject.Design);
            // StartingRecordNumber and Copies are always written, even at their default values.
            // Empty strings are left out, and the reader restores them as empty.
            writer.WriteElementString("StartingRecordNumber", sourceObject.StartingRecordNumber.ToString());
            if (!String.IsNullOrEmpty(sourceObject.Printer))
                writer.WriteElementString("Printer", sourceObject.Printer);
            // Copies is always written, so the reader parses it back; for example '2' gives 2.
            writer.WriteElementString("Copies", sourceObject.Copies.ToString());
            if (!String.IsNullOrEmpty(sourceObject.ManagedOptions))
                writer.WriteElementString("ManagedOptions", sourceObject.ManagedOptions);

            if (!skipStartElement)
                writer.WriteEndElement();
        }

        /// <summary>
        /// Each destination is wrapped in a CPrintOutput so it is written as an IPrintOutput entry.
        /// </summary>
        public string XmlWriteIPrintOutputs(IEnumerable<IProjectDestination> sourceObject)
        {
            // Wrapping each destination in a CPrintOutput lets destination lists and definition
            // lists share the single IPrintOutput writer.
            List<IPrintOutput> printOutputs = new List<IPrintOutput>();
            if (sourceObject != null)
            {
                foreach (IProjectDestination printOutput in sourceObject)
                    printOutputs.Add(new CPrintOutput(printOutput));
            }
            return XmlWriteIPrintOutputs(printOutputs);
        }

        public string XmlWriteIPrintOutputs(IEnumerable<IProjectDefinition> sourceObject)
        {
            // Same wrapping for definitions, so they are written as IPrintOutput entries as well.
            List<IPrintOutput> printOutputs = new List<IPrintOutput>();
            if (sourceObject != null)
            {
                foreach (IProjectDefinition printOutput in sourceObject)
                    printOutputs.Add(new CPrintOutput(printOutput));
            }
            return XmlWriteIPrintOutputs(printOutputs);
        }

        /// <summary>
        /// The sequence must not be null here; the two overloads above always pass a list.
        /// </summary>
        public string XmlWriteIPrintOutputs(IEnumerable<IPrintOutput> sourceObject)
        {
            StringWriter strWriter = new StringWriter();

            XmlWriterSettings configuration = new XmlWriterSettings();
            configuration.OmitXmlDeclaration = true;

            XmlWriter writer = XmlWriter.Create(strWriter, configuration);
            try
            {
                // Each output becomes an IPrintOutput element inside IPrintOutputs, the shape that
                // XmlRead(string, List<IPrintOutput>) reads back.
                writer.WriteStartElement("IPrintOutputs");

                foreach (IPrintOutput item in sourceObject)
                    XmlWrite(writer, item);

                writer.WriteEndElement();
            }
            finally
            {
                writer.Close();
                writer = null;
                strWriter.Close();
            }

            return strWriter.ToString();
        }

        public string XmlWriteIPrintOutputFields(IPrintOutputFields sourceObject)
        {
            StringWriter strWriter = new StringWriter();

            XmlWriterSettings configuration = new XmlWriterSettings();
            configuration.OmitXmlDeclaration = true;

            XmlWriter writer = XmlWriter.Create(strWriter, configuration);
            try
            {
                // A null object writes nothing and gives an empty string.
                XmlWrite(writer, sourceObject);
            }
            finally
            {
                writer.Close();
                writer = null;
                strWriter.Close();
            }

            return strWriter.ToString();
        }

        /// <summary>
        /// Both outputs are null for empty input. data stays null when no Record element is
        /// present. A later IPrintOutputFields element replaces an earlier one.
        /// </summary>
        public void XmlRead(string xmlSource, out CPrintOutputFields design, out List<CPrintData> data)
        {
            // Both outputs are cleared before the empty check, so callers see null rather than
            // stale values.
            design = null;
            data = null;
            if (String.IsNullOrEmpty(xmlSource))
                return;

            StringReader strReader = new StringReader(xmlSource);

            XmlReaderSettings configuration = new XmlReaderSettings();
            configuration.IgnoreComments = true;
            configuration.IgnoreProcessingInstructions = true;

            XmlReader reader = XmlReader.Create(strReader, configuration);
            try
            {
                if (reader.IsEmptyElement)
                    return;

                // Only a PrintData root is read; any other root leaves both outputs null.
                if (reader.IsStartElement("PrintData"))
                {
                    bool keepReading = false;
                    while (!keepReading && reader.Read())
                    {
                        switch (reader.Name)
                        {
                            case "IPrintOutputFields":
                                // Each settings element creates a new object.
                                design = new CPrintOutputFields();
                                XmlRead(reader, (IPrintOutputFields)design);
                                break;
                            case "Record":
                                // The list is created on the first Record even when that record is
                                // then dropped, so data can be an empty list rather than null.
                                if (data == null)
                                    data = new List<CPrintData>();

                                CPrintData record = null;
                                XmlRead(reader, out record);
                                if (record != null)
                                    data.Add(record);
                                break;

                            default:
                                keepReading = true;
                                break;

                        }
                    }
                }
            }
            finally
            {
                reader.Close();
                reader = null;
                strReader.Close();

                strReader.Dispose();
                strReader = null;
            }
        }

        /// <summary>
        /// Reads an IPrintOutputs list or a single IPrintOutput. Entries with an empty Output are
        /// dropped.
        /// </summary>
        public void XmlRead(string xmlSource, List<IPrintOutput> destinationObject)
        {
            // Null or empty input, or a null list, returns without changing the list.
            if (String.IsNullOrEmpty(xmlSource))
                return;

            if (destinationObject == null)
                return;

            StringReader strReader = new StringReader(xmlSource);

            XmlReaderSettings configuration = new XmlReaderSettings();
            configuration.IgnoreComments = true;
            configuration.IgnoreProcessingInstructions = true;

            XmlReader reader = XmlReader.Create(strReader, configuration);
            try
            {
                if (reader.IsEmptyElement)
                    return;

                if (reader.IsStartElement("IPrintOutputs"))
                {
                    bool keepReading = false;
                    while (!keepReading && reader.Read())
                    {
                        switch (reader.Name)
                        {
                            case "IPrintOutput":
                                // Each entry is read with the IPrintOutput reader, which fills a
                                // missing Name from Output, Content and Project.
                                CPrintOutput printOutput = new CPrintOutput();
                                XmlRead(reader, (IPrintOutput)printOutput);
                                if (!String.IsNullOrEmpty(printOutput.Output))
                                    destinationObject.Add(printOutput);
                                break;
                            default:
                                keepReading = true;
                                break;
                        }
                    }
                }
                else if (reader.IsStartElement("IPrintOutput"))
                {
                    CPrintOutput printOutput = new CPrintOutput();
                    XmlRead(reader, (IPrintOutput)printOutput);
                    if (!String.IsNullOrEmpty(printOutput.Output))
                        destinationObject.Add(printOutput);
                }
            }
            finally
            {
                reader.Close();
                reader = null;
                strReader.Close();

                strReader.Dispose();
                strReader = null;
            }
        }

        #endregion IPrintOutputFields

        #endregion Helper Methods
    }
}
