using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;
using Elledor.Common.Configuration;
using Elledor.Common.Pii;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.evacTRAX.Controls
{
    /// <summary>
    /// Control that holds all available information about an evacuee. This includes Evacuee,
    /// Track, Miscellaneous, and Family categories.
    /// </summary>
    public partial class EvacueeInformationControl : UserControl
    {
        #region Members

        // Reference being where evacuee information is initially
        // populated from, and current being where evacuee information
        // will be populated from.
        private EvacueeInfo _evacueeInfo;
        private EvacueeInfo _parentInfo;
        /// <summary>
        /// These three statics are shared by every instance, so the last chosen incident,
        /// assignment and destination carry over to the next evacuee form opened in the process.
        /// </summary>
        private static int _lastExternalIncidentId = int.MinValue;
        private static int _lastSelectedIncidentAssignmentId = int.MinValue;
        private static int _lastSelectedDestinationId = int.MinValue;
        private Dictionary<int, EvacueeInfo> _familyRemoved;
        private bool _isPopulated = false;
        private InvalidEntryEventArgs _invalidEntry;
        private GenericSettings _settings;
        private int _externalIncidentId = int.MinValue;

        /// <summary>
        /// Gets or sets the size of the buttons used for the controls
        /// that change the contents of the Family list box.
        /// </summary>
        [Browsable(true), Category("Appearance"), Description("The size of the buttons on this control.")]
        public Size ButtonSize
        {
            get
            {
                return _ctrlFamily.ButtonSize;
            }
            set
            {
                _ctrlFamily.ButtonSize = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="TrackInformationControl"/> from
        /// this control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TrackInformationControl TrackInfo
        {
            get { return _ctrlTrackInfo; }
        }

        /// <summary>
        /// Occurs when information regarding the current evacuee is changed.
        /// </summary>
        [Category("Evacuee Information Changed"), Description("Occurs when information regarding the current evacuee is changed.")]
        public event FieldChangedEventHandler FieldChanged;

        /// <summary>
        /// Occurs when the currently selected tab is changed.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the currently selected tab is changed.")]
        public event TabChangedEventHandler TabChanged;

        /// <summary>
        /// Occurs when the evacuee being edited is changed.
        /// </summary>
        [Category("Property Changed"), Description("Occurs when the evacuee being edited is changed.")]
        public event EvacueeSelectedEventHandler EvacueeSelected;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the currently selected tab.
        /// </summary>
        [Browsable(true), DefaultValue(EvacueeInfoTab.Evacuee), Category("Appearance"), Description("Specifies which tab on the child TabControl to select.")]
        public EvacueeInfoTab SelectedTab
        {
            // The tab index is cast straight to EvacueeInfoTab, so the enum order must match the
            // order the pages are added to _tabs.
            get { return (EvacueeInfoTab) _tabs.SelectedIndex; }
            set { _tabs.SelectedIndex = (int) value; }
        }

        /// <summary>
        /// Gets or sets size of the tabs.
        /// </summary>
        [Browsable(true), Category("Appearance"), Description("Specifies the size of the tabs on the child TabControl.")]
        public Size TabSize
        {
            get { return _tabs.ItemSize; }
            set { _tabs.ItemSize = value; }
        }

        /// <summary>
        /// Gets or sets the appearance of the tabs.
        /// </summary>
        [Browsable(true), DefaultValue(TabAppearance.Normal), Category("Appearance"), Description("Specifies the appearance of the tabs on the child TabControl.")]
        public TabAppearance TabAppearance
        {
            get { return _tabs.Appearance; }
            set { _tabs.Appearance = value; }
        }

        /// <summary>
        /// Gets parent evacuee information for the most current evacuee.
        /// </summary>
        [Browsable(false)]
        public EvacueeInfo Evacuee
        {
            get { return _parentInfo; }
        }

        /// <summary>
        /// Gets current evacuee information, which may not be the same as
        /// parent information populated in this class.
        /// </summary>
        [Browsable(false)]
        public EvacueeInfo CurrentEvacuee
        {
            get { return _evacueeInfo; }
        }

        /// <summary>
        /// Gets the number of tabs on this control.
        /// </summary>
        [Browsable(false)]
        public int TabCount
        {
            get { return _tabs.TabPages.Count; }
        }

        /// <summary>
        /// Gets the Trax ID to EvacueeInfo values that were deleted
        /// from the Family list box.
        /// </summary>
        public Dictionary<int, EvacueeInfo> FamilyMembersRemoved
        {
            get { return _familyRemoved; }
        }
        

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of EvacueeInformationControl.
        /// </summary>
        public EvacueeInformationControl()
        {
            _familyRemoved = new Dictionary<int, EvacueeInfo>();
            InitializeComponent();

            // These values replace the designer's DOB range when the control is built. The upper
            // bound is the date of construction, so a control kept open past midnight still caps
            // at the earlier day.
            _ctrlPersonalInfo.MaximumDOB = DateTime.Today;
            _ctrlPersonalInfo.MinimumDOB = new DateTime(1900, 1, 1);
        }

        #endregion

        #region EvacueeInfo Handling

        /// <summary>
        /// Populates the information in this control from <see cref="EvacueeInfo"/>,
        /// optionally linking this information to another.
        /// </summary>
        /// <param name="evacueeInfo">
        /// Evacuee information to read from.
        /// </param>
        /// <param name="selectedTraxID">
        /// Selected Evacuee Trax Id.
        /// </param>
        public void LoadEvacuee(EvacueeInfo evacueeInfo, int selectedTraxID)
        {
            Dictionary<string, EvacueeInfo> family;

            // The combo boxes are filled once per instance. _isPopulated is set inside Populate,
            // so later loads skip the lookup calls.
            if (!_isPopulated)
            {
                Populate();
            }

            // Initialize _evacueeInfo, but try to take information 
            // off of SelectedEvacuee
            _evacueeInfo = null;

            if (evacueeInfo == null)
            {
                _evacueeInfo = new EvacueeInfo();
                _evacueeInfo.InitializePii(null);
                _evacueeInfo.SaveSourceTriageValues();
            }
            else if (selectedTraxID != evacueeInfo.TraxID && selectedTraxID > 0)
            {
                if (evacueeInfo.FamilyMembers.Count > 0)
                {
                    family = evacueeInfo.FamilyMembers;
                }
                else if (evacueeInfo.Parent != null)
                {
                    family = evacueeInfo.Parent.FamilyMembers;
                }
                else
                {
                    family = new Dictionary<string, EvacueeInfo>();
                }

                foreach (var evacuee in family.Values)
                {
                    if (evacuee.TraxID == selectedTraxID)
                    {
                        _evacueeInfo = evacuee;
                        break;
                    }
                }
            }

            // If evacueeInfo was null, a blank evacuee was already created above. So this fallback
            // only applies to a non-null evacueeInfo that was not replaced by a family match.
            if (_evacueeInfo == null)
            {
                _evacueeInfo = evacueeInfo;
            }

            // Observe settings
            if (_evacueeInfo.SpecialNeeds.IsEmpty)
            {
                _evacueeInfo.SpecialNeeds.Set(_ctrlTrackInfo.SpecialNeeds);
            }

            // _parentInfo is always the head of the family. For a top-level evacuee that is the
            // evacuee itself.
            _parentInfo = _evacueeInfo.Parent == null ? _evacueeInfo : _evacueeInfo.Parent;

            // Initiallize _ctrlFamily
            _ctrlFamily.SetParent(_parentInfo);

            // Update the selection.
            _ctrlFamily.SelectFamilyMember(_evacueeInfo.IdentityCode, false);

            // isParent compares references, not identity codes.
            OnEvacueeSelected(_evacueeInfo, (_evacueeInfo == _parentInfo));
        }

        /// <summary>
        /// Raises the <see cref="EvacueeSelected"/> event.
        /// </summary>
        protected virtual void OnEvacueeSelected(EvacueeInfo evacuee, bool isParent)
        {
            if (EvacueeSelected != null)
            {
                EvacueeSelected(this, new EvacueeSelectedEventArgs(evacuee, isParent));
            }
        }

        /// <summary>
        /// Configures theis control from the specified parameters.
        /// </summary>
        /// <param name="settings">
        /// The application settings
        /// </param>
        /// <param name="incidentId">
        /// The incident id.
        /// </param>
        /// <param name="externalIncidentId">
        /// The external incident id.
        /// </param>
        /// <param name="defaultIncidentAssignmentId">
        /// The default incident assignment id.
        /// </param>
        public void Configure(GenericSettings settings, int incidentId, int externalIncidentId, int defaultIncidentAssignmentId)
        {
            _settings = settings;

            _ctrlFamily.Settings = settings;
            _ctrlFamily.IncidentID = incidentId;

            // Any non-positive external incident id becomes int.MinValue, so "no external
            // incident" always has one value when compared with _lastExternalIncidentId.
            _externalIncidentId = externalIncidentId > 0 ? externalIncidentId : int.MinValue;

            // A remembered assignment belongs to the incident it was picked under. When the
            // external incident changes, the remembered assignment is dropped so it can't be
            // offered as a default for another incident.
            if (_externalIncidentId != _lastExternalIncidentId)
            {
                _lastExternalIncidentId = _externalIncidentId;
                _lastSelectedIncidentAssignmentId = int.MinValue;
            }

            // Only an explicit default of 1 or more wins. Otherwise the assignment last saved from
            // this form is reused, which is int.MinValue after an incident change.
            _ctrlTrackInfo.DefaultIncidentAssignmentId = defaultIncidentAssignmentId < 1 ? _lastSelectedIncidentAssignmentId : defaultIncidentAssignmentId;
            // The destination last saved from any instance becomes the default for the next
            // evacuee.
            _ctrlTrackInfo.DefaultLocationId = _lastSelectedDestinationId;

            if (_settings != null)
            {
                _ctrlDLInfo.DefaultStateCode = _settings.OrgState;
            }
        }

        /// <summary>
        /// Saves the control's fields.
        /// </summary>
        public void SaveFields()
        {
            // Personal
            _evacueeInfo.Name.First = _ctrlPersonalInfo.FirstName;
            _evacueeInfo.Name.Middle = _ctrlPersonalInfo.MiddleName;
            _evacueeInfo.Name.Last = _ctrlPersonalInfo.LastName;
            _evacueeInfo.PersonPii.BirthDate = _ctrlPersonalInfo.DOB;
            _evacueeInfo.PersonPii.GenderCode = PiiHelper.ParseGenderCode(_ctrlPersonalInfo.GenderCode);
            _evacueeInfo.PersonPii.Gender = _ctrlPersonalInfo.GenderName;

            if (_ctrlPersonalInfo.ClassCode != String.Empty)
            {
                _evacueeInfo.Class.Set(_ctrlPersonalInfo.Class);
            }
            else
            {
                _evacueeInfo.Class.Clear();
            }

            // Address
            _ctrlAddressInfo.WriteTo(_evacueeInfo.PersonPii.Address);

            // Miscellaneous
            _evacueeInfo.IdentityCode = _ctrlTrackInfo.ID;
            _evacueeInfo.IncidentAssignmentID = _ctrlTrackInfo.IncidentAssignmentId;
            _evacueeInfo.Location.ID = _ctrlTrackInfo.LocationID;
            _evacueeInfo.Location.Name = _ctrlTrackInfo.LocationName;

            _evacueeInfo.SpecialNeeds.Set(_ctrlTrackInfo.SpecialNeeds);
            _evacueeInfo.Priority.Set(_ctrlTrackInfo.Priority);

            _ctrlDLInfo.WriteTo(_evacueeInfo.PersonPii.DriverLicense);

            // A license from source IDecode that holds a number is marked User once it has been
            // written back from this form.
            if (_evacueeInfo.PersonPii.DriverLicense.Source == IdSource.IDecode && !String.IsNullOrEmpty(_evacueeInfo.PersonPii.DriverLicense.Number))
            {
                _evacueeInfo.PersonPii.DriverLicense.Source = IdSource.User;
            }

            _evacueeInfo.PersonPii.SocialSecurityNumber = _ctrlMiscInfo.SSN;
            _evacueeInfo.PersonPii.MothersMaidenName = _ctrlMiscInfo.MothersMaidenName;

            // Family
            _parentInfo.AddFamilyMember(_evacueeInfo);

            // These become the defaults for the next Configure call and the next Populate, in this
            // instance or any other.
            _lastSelectedIncidentAssignmentId = _ctrlTrackInfo.IncidentAssignmentId;
            _lastSelectedDestinationId = _ctrlTrackInfo.LocationID;
        }

        /// <summary>
        /// Updates the fields in this control from the specified
        /// evacuee.
        /// </summary>
        /// <param name="evacuee"></param>
        public void UpdateFieldsFromEvacuee(EvacueeInfo evacuee)
        {
            
            // Only non-empty values from evacuee overwrite the fields, so a partial record never
            // blanks what is already entered. The name is copied only if some part of it is set.
            if (evacuee.Name.IsEmpty == false)
            {
                _ctrlPersonalInfo.FirstName = evacuee.Name.First;
                _ctrlPersonalInfo.MiddleName = evacuee.Name.Middle;
                _ctrlPersonalInfo.LastName = evacuee.Name.Last;
            }


            if (evacuee.PersonPii.BirthDate > DateTime.MinValue)
            {
                _ctrlPersonalInfo.DOB = evacuee.PersonPii.BirthDate;
            }

            if (evacuee.PersonPii.GenderCode != GenderCode.Unknown)
            {
                _ctrlPersonalInfo.GenderCode = PiiHelper.FormatGenderCode(evacuee.PersonPii.GenderCode);
            }

            var address = evacuee.PersonPii.Address;
            if (address.IsSet)
            {
                // The incoming address is completed from the current evacuee's address when the
                // state matches. The city is filled only if the incoming one is empty. Postal code
                // and lines are filled only when the city then also matches. This changes the
                // passed evacuee's address object, not a copy.
                if (address.StateTerritoryCode == _evacueeInfo.PersonPii.Address.StateTerritoryCode)
                {
                    if (string.IsNullOrEmpty(address.City))
                    {
                        address.City = _evacueeInfo.PersonPii.Address.City;
                    }

                    if (address.City == _evacueeInfo.PersonPii.Address.City)
                    {
                        if (string.IsNullOrEmpty(address.PostalCode))
                        {
                            address.PostalCode = _evacueeInfo.PersonPii.Address.PostalCode;
                        }

                        // Blank lines are trimmed first, so an address made only of empty lines
                        // takes the current evacuee's lines.
                        address.Lines.TrimEmptyLines();
                        if (address.Lines.Count < 1)
                        {
                            foreach (string line in _evacueeInfo.PersonPii.Address.Lines)
                            {
                                address.Lines.Add(line);
                            }
                        }
                    }
                }
            
                _ctrlAddressInfo.ReadFrom(address);
            }

            // A read-only identity code on the current evacuee is never replaced from another
            // record.
            if (evacuee.IdentityCode != string.Empty && !_evacueeInfo.IsIdentityCodeReadOnly)
            {
                _ctrlTrackInfo.ID = evacuee.IdentityCode;
            }

            // Location and assignment ids below 1 mean unset and leave the current selection
            // alone.
            if (evacuee.Location.ID > 0)
            {
                _ctrlTrackInfo.LocationID = evacuee.Location.ID;
            }

            if (evacuee.IncidentAssignmentID > 0)
            {
                _ctrlTrackInfo.IncidentAssignmentId = evacuee.IncidentAssignmentID;
            }

            if (!evacuee.SpecialNeeds.IsEmpty)
            {
                _ctrlTrackInfo.SpecialNeeds = evacuee.SpecialNeeds;
            }

            if (!evacuee.Priority.IsEmpty)
            {
                _ctrlTrackInfo.Priority = evacuee.Priority;
            }

            if (!evacuee.Class.IsEmpty)
            {
                _ctrlPersonalInfo.ClassCode = evacuee.Class.Code;
            }

            if (!string.IsNullOrEmpty(evacuee.PersonPii.SocialSecurityNumber))
            {
                _ctrlMiscInfo.SSN = evacuee.PersonPii.SocialSecurityNumber;
            }

            if (!string.IsNullOrEmpty(evacuee.PersonPii.MothersMaidenName))
            {
                _ctrlMiscInfo.MothersMaidenName = evacuee.PersonPii.MothersMaidenName;
            }

            _ctrlDLInfo.ReadFrom(evacuee.PersonPii.DriverLicense);
        }

        /// <summary>
        /// Updates the fields in this control.
        /// </summary>
        public void RefreshFields()
        {
            // Personal
            try
            {
                // RefreshFields can run before any LoadEvacuee call, for example from OnLoad. A
                // blank evacuee is loaded first so the fields below have a source.
                if (_evacueeInfo == null)
                {
                    LoadEvacuee(null, -1);
                }

                _ctrlPersonalInfo.FirstName = _evacueeInfo.Name.First;
                _ctrlPersonalInfo.MiddleName = _evacueeInfo.Name.Middle;
                _ctrlPersonalInfo.LastName = _evacueeInfo.Name.Last;
                _ctrlPersonalInfo.GenderCode = PiiHelper.FormatGenderCode(_evacueeInfo.PersonPii.GenderCode);

                // An error from the DOB setter is ignored here, so a birth date the control
                // rejects doesn't stop the rest of the fields from loading.
                try
                {
                    _ctrlPersonalInfo.DOB = _evacueeInfo.PersonPii.BirthDate;
                }
                catch { }

                _ctrlPersonalInfo.ClassCode = _evacueeInfo.Class.Code;

                // Address
                _ctrlAddressInfo.ReadFrom(_evacueeInfo.PersonPii.Address);

                // Miscellaneous
                _ctrlTrackInfo.ID = _evacueeInfo.IdentityCode;
                _ctrlTrackInfo.Priority = _evacueeInfo.Priority;
                _ctrlTrackInfo.LocationID = _evacueeInfo.Location.ID;
                _ctrlTrackInfo.SpecialNeeds = _evacueeInfo.SpecialNeeds;
                _ctrlTrackInfo.IncidentAssignmentId = _evacueeInfo.IncidentAssignmentID;
                _ctrlDLInfo.ReadFrom(_evacueeInfo.PersonPii.DriverLicense);
                _ctrlMiscInfo.SSN = _evacueeInfo.PersonPii.SocialSecurityNumber;
                _ctrlMiscInfo.MothersMaidenName = _evacueeInfo.PersonPii.MothersMaidenName;
                // The read-only flag is applied after ID is set, so the code can still be loaded
                // into a locked field.
                _ctrlTrackInfo.ReadOnlyIdentityCode = _evacueeInfo.IsIdentityCodeReadOnly;
            }
            catch { }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the controls combo boxes with default values.
        /// </summary>
        private void Populate()
        {
            int orgID = default(int);
            bool externalPriorities = false;
            bool externalGenders = false;
            bool externalSpecialNeeds = false;

            if (_settings != null)
            {
                orgID = _settings.OrgID;
                externalPriorities = _settings.ExternalTriagePriority;
                externalGenders = _settings.ExternalGender;
                externalSpecialNeeds = _settings.ExternalSpecialNeeds;
            }

            _isPopulated = true;
            _ctrlDLInfo.Populate();
            _ctrlAddressInfo.Populate();

            // Personal information control
            _ctrlPersonalInfo.Populate(NamedID.GetSortedGenders(externalGenders, orgID));

            NamedID[] incidentAssignments;

            if (_externalIncidentId > 0)
            {
                incidentAssignments = NamedID.GetIncidentAssignments(_externalIncidentId, 1, false);
            }
            else
            {
                incidentAssignments = NamedID.GetIncidentAssignments(_ctrlFamily.IncidentID, 1, false);
            }

            // Element 0 of the returned array is overwritten with the placeholder id -1, so the
            // first entry always reads "[Choose Assignment]".
            incidentAssignments[0] = new NamedID(-1, "[Choose Assignment]");
            _ctrlTrackInfo.Populate(NamedID.GetSortedPriorities(externalPriorities, orgID), NamedID.GetSortedSpecialNeeds(externalSpecialNeeds, orgID), incidentAssignments, orgID);
            // The destination last saved in the process is preselected when the lists are first
            // filled.
            _ctrlTrackInfo.LocationID = _lastSelectedDestinationId;
        }
        #endregion

        /// <summary>
        /// Validates this controls data.
        /// </summary>
        /// <param name="showNotification">
        /// Indicates whether a notification message should be showed to the
        /// user.
        /// </param>
        /// <returns>
        /// true if the contols data is valid; false otherwise.
        /// </returns>
        public bool ValidateUserData(bool showNotification)
        {
            List<string> messages = new List<string>();

            // Validate misc tab
            messages.AddRange(_ctrlTrackInfo.ValidateUserData());

            messages.AddRange(_ctrlPersonalInfo.ValidateUserData());
            messages.AddRange(_ctrlMiscInfo.ValidateUserData());

            // Data is valid only when no child control reported a message. The order above sets
            // the order of lines in the error detail.
            bool isValid = messages.Count < 1;

            if (isValid == false)
            {
                if (showNotification)
                {
                    var writer = new StringWriter();
                    foreach (string message in messages)
                    {
                        writer.WriteLine(message);
                    }
                    // A StringWriter keeps its text after Close, so ToString below still returns
                    // every line.
                    writer.Close();

                    using (ErrorForm dialog = new ErrorForm())
                    {
                        dialog.DefaultMessage = "The data entered is not valid.";
                        dialog.DefaultDetail = writer.ToString();
                        dialog.ShowDialog(this);
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Select the specified family member.
        /// </summary>
        /// <param name="familyMember">
        /// Specifies the family member.
        /// </param>
        /// <param name="addToFamilyList">
        /// Specifies whether the family member should be added to the
        /// family membership list. If this parameter is false then the type
        /// of the ediotr will be set to FamilyModificationType.None, which will
        /// prevent saving of the family membership list control.
        /// </param>
        /// <returns>
        /// True if the selection was changed; false otherwise.
        /// </returns>
        public bool SelectFamilyMember(EvacueeInfo familyMember, bool addToFamilyList)
        {
            // Validation always runs first, with the dialog shown. Invalid data blocks switching,
            // and false is returned so callers can cancel.
            bool isValid = ValidateUserData(true);

            // Bail out early if the selection hasn't changed.
            // We don't want to re-load what's already there.
            if (!isValid || _evacueeInfo.IdentityCode == familyMember.IdentityCode)
            {
                return isValid;
            }

            // The edits to the outgoing member are saved before _evacueeInfo is replaced.
            // Otherwise they would be lost.
            SaveFields();

            // A known member is looked up in the parent's own instances so edits land on the
            // stored object. Only an unknown member uses the passed instance.
            if (_parentInfo.IdentityCode == familyMember.IdentityCode)
            {
                _evacueeInfo = _parentInfo;
            }
            else if (_parentInfo.FamilyMembers.ContainsKey(familyMember.IdentityCode))
            {
                _evacueeInfo = _parentInfo.FamilyMembers[familyMember.IdentityCode];
            }
            else
            {
                _evacueeInfo = familyMember;

                // Take the address from the parent.
                if (!_evacueeInfo.PersonPii.Address.IsSet)
                {
                    _evacueeInfo.PersonPii.Address.CopyFrom(_parentInfo.PersonPii.Address);
                }

                // Inherit other settings from parent.
                if (_evacueeInfo.Location.ID < 1)
                {
                    _evacueeInfo.Location.Set(_parentInfo.Location);
                }

                if (_evacueeInfo.IncidentAssignmentID < 1)
                {
                    _evacueeInfo.IncidentAssignmentID = _parentInfo.IncidentAssignmentID;
                }

                // When addToFamilyList is false, the family control is not asked to add an entry,
                // as the summary describes.
                if (addToFamilyList)
                {
                    _ctrlFamily.AddFamilyMember(true);
                }
            }

            // Listeners are told of the new selection before the fields are reloaded from it.
            OnEvacueeSelected(_evacueeInfo, (_evacueeInfo == _parentInfo));

            RefreshFields();
            // The view always returns to the Evacuee tab after a switch.
            SelectedTab = EvacueeInfoTab.Evacuee;

            return isValid;
        }

        /// <summary>
        /// Update the the current displayed EvacueeInfo object
        /// to match the selected evacuee.
        /// </summary>
        private void UpdateFromSelectedEvacuee()
        {
            string code = _ctrlFamily.SelectedEvacuee.IdentityCode;
            if (code == _parentInfo.IdentityCode)
            {
                _evacueeInfo = _parentInfo;
            }
            else
            {
                // Any code other than the parent's is read from the parent's FamilyMembers by key.
                // The selected entry in the family list must already be in that dictionary.
                _evacueeInfo = _parentInfo.FamilyMembers[code];
            }
            RefreshFields();
        }

        #region Event Handlers
        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (FieldChanged != null)
            {
                // Listeners get the role text once, when the control loads, before the fields are
                // filled.
                FieldChanged(this, new FieldChangedEventArgs(FieldType.Role, Resources.TxtEvacueeRole));
            }

            // Fields are not refreshed in the designer, so no evacuee is created there.
            if (!DesignMode)
            {
                RefreshFields();
            }
        }

        /// <summary>
        /// Occurs when a field value on one of the child controls has changed.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="args">FieldChangedEventArgs</param>
        private void FieldInformationChanged(object sender, FieldChangedEventArgs args)
        {
            // Edits are mirrored onto the selected entry of the family list, so its display
            // follows typing. Middle name has no column there and is ignored. Every change is
            // still forwarded below.
            switch (args.Field)
            {
                case FieldType.FirstName:
                    _ctrlFamily.SelectedEvacuee.FirstName = args.Value;
                    break;
                case FieldType.LastName:
                    _ctrlFamily.SelectedEvacuee.LastName = args.Value;
                    break;
                case FieldType.ID:
                    _ctrlFamily.SelectedEvacuee.IdentityCode = args.Value;
                    break;
                case FieldType.Destination:
                    _ctrlFamily.SelectedEvacuee.Location = args.Value;
                    break;
                case FieldType.Class:
                    _ctrlFamily.SelectedEvacuee.Class = args.Value;
                    break;
                case FieldType.MiddleName:
                    break;
            }

            if (FieldChanged != null)
            {
                FieldChanged(this, args);
            }
        }

        /// <summary>
        /// Occurs before one of the tabs gets deselected.
        /// </summary>
        /// <param name="sender">
        /// The tab control that raised this event.
        /// </param>
        /// <param name="e">
        /// Event arguments that hold data for this event.
        /// </param>
        private void _tabs_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // An invalid entry reported by the personal information control blocks leaving the
            // tab. The stored entry is cleared after one warning, so the next attempt to leave
            // goes through unless a new one is reported.
            if (_invalidEntry != null && _invalidEntry.Control != null)
            {
                MessageForm.ShowMessage(ParentForm, _invalidEntry.Message, Resources.CapInvalidEntry, MessageBoxIcon.Warning);

                _invalidEntry.Control.Focus();
                _invalidEntry = null;

                e.Cancel = true;
            }
        }

        /// <summary>
        /// Occurs when the selected tab has changed.
        /// </summary>
        /// <param name="sender">
        /// The tab control that raised this event.
        /// </param>
        /// <param name="e">
        /// Event arguments that hold data for this event.
        /// </param>
        private void _tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabChanged != null)
            {
                TabChanged(this, new TabChangedEventArgs(SelectedTab));
            }
        }

        /// <summary>
        /// Handles adding adding or removing a family member.
        /// </summary>
        /// <param name="sender">
        /// The object that raised this event.
        /// </param>
        /// <param name="args">
        /// Event argument that hold data for this event.
        /// </param>
        private void _ctrlFamily_FamilyAdded(object sender, FamilyEventArgs args)
        {
            // A New request switches to a blank evacuee. If validation fails, the switch is
            // refused and the add is cancelled. Other kinds add the supplied evacuees to the
            // parent without changing the selection.
            if (args.ModType == FamilyModType.AddedNew)
            {
                EvacueeInfo evacInfo = new EvacueeInfo();
                evacInfo.InitializePii(null);
                args.Cancel = !SelectFamilyMember(evacInfo, false);
            }
            else
            {
                foreach (EvacueeInfo evacInfo in args.Evacuees)
                {
                    _parentInfo.AddFamilyMember(evacInfo);
                }
            }
        }

        /// <summary>
        /// Handles editing a family member.
        /// </summary>
        /// <param name="sender">
        /// The object that raised this event.
        /// </param>
        /// <param name="args">
        /// Event argument that hold data for this event.
        /// </param>
        private void _ctrlFamily_FamilyEdit(object sender, FamilyEventArgs args)
        {
            // Only the first item is edited. The switch is cancelled when validation fails. On
            // success, the list entry takes the destination name now shown.
            args.Cancel = !SelectFamilyMember(_parentInfo.LocateMember(args.Items[0].IdentityCode), false);
            if (!args.Cancel && _ctrlTrackInfo.LocationName != args.Items[0].Location)
            {
                args.Items[0].Location = _ctrlTrackInfo.LocationName;
            }
        }

        /// <summary>
        /// Handles removing a family member from the list box.
        /// </summary>
        /// <param name="sender">
        /// The object that raised this event.
        /// </param>
        /// <param name="args">
        /// Event argument that hold data for this event.
        /// </param>
        private void _ctrlFamily_FamilyRemoved(object sender, FamilyEventArgs args)
        {
            EvacueeInfo evacuee = _parentInfo.RemoveFamilyMember(args.Items[0].IdentityCode);
            // Only members with a positive TraxID are recorded as removed. Unsaved members are
            // simply dropped. Keying by TraxID keeps a repeated removal to one entry.
            if (evacuee != null && evacuee.TraxID > 0)
            {
                _familyRemoved[evacuee.TraxID] = evacuee;
            }

            // Did we remove the currently selected member?
            if (args.Items[0].IdentityCode == _evacueeInfo.IdentityCode)
            {
                UpdateFromSelectedEvacuee();
            }
        }
        /// <summary>
        /// Occurs when an invalid entry has been made in the 
        /// control.
        /// </summary>
        /// <param name="sender">
        /// The object that raised this event.
        /// </param>
        /// <param name="e">
        /// Event argument that hold data for this event.
        /// </param>
        private void _ctrlPersonalInfo_InvalidEntry(object sender, InvalidEntryEventArgs e)
        {
            _invalidEntry = e;
        }
        #endregion
    }
}
