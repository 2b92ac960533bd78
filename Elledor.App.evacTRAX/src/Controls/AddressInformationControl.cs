/*
 * Edits a postal address. ReadFrom copies an IAddress into four text boxes and two drop-down
 * lists, and WriteTo copies the trimmed values back. Populate has to run first: it fills the
 * country list, and each new country selection refills the state list through DataChangedHandler
 * and PopulateStates. The KeyDown and KeyPress handlers share the _specialKey flag, so a chord
 * found in _ignoredCodes lets the next typed character past the designer's regex filters. Text and
 * selection changes raise FieldChanged with the control's Tag and text when it has subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elledor.Common.Pii;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.evacTRAX.Controls {
    public partial class AddressInformationControl : UserControl {
        /// <summary>
        /// Country selected when CountryCode is set to null or empty. Populate replaces this
        /// starting value with the code of the "United States" entry.
        /// </summary>
        private String _defaultCountry = "ZZ";
        /// <summary>
        /// Only ContainsKey is ever read, so this works as a set of exact KeyData values. Each key
        /// maps to itself.
        /// </summary>
        private Dictionary<Keys, Keys> _ignoredCodes = //
            new Dictionary<Keys, Keys>(9);

        public AddressInformationControl() {
            const Keys copy   = Keys.C | Keys.Control;
            const Keys bkCopy = Keys.LButton | Keys.MButton | Keys.Back //
                              | Keys.Space | Keys.Control;
            const Keys cut    = Keys.X | Keys.Control;
            const Keys bkCut  = Keys.RButton | Keys.MButton | Keys.Back //
                              | Keys.Space | Keys.Shift;
            const Keys paste  = Keys.V | Keys.Control;
            const Keys bkPast = Keys.LButton | Keys.MButton | Keys.Back 
                              | Keys.Space | Keys.Shift;
            const Keys all    = Keys.A | Keys.Control;
            // KeyData is compared whole. Without these entries, control characters such as the one
            // Back or Ctrl+C produces would fail the regex, and KeyPress would mark them handled.
            _ignoredCodes[copy]          = copy;
            _ignoredCodes[bkCopy]        = bkCopy;
            _ignoredCodes[cut]           = cut;
            _ignoredCodes[bkCut]         = bkCut;
            _ignoredCodes[paste]         = paste;
            _ignoredCodes[bkPast]        = bkPast;
            _ignoredCodes[all]           = all;
            _ignoredCodes[Keys.Back]     = Keys.Back;
            _ignoredCodes[Keys.Delete]   = Keys.Delete;
            // The controls exist only after this call, so the Tag and MaxLength assignments must
            // follow it. The zip box's limit of 10 comes from the designer.
            this.InitializeComponent();
            _txtLine1.Tag    = FieldType.AddressLine1;
            _txtLine2.Tag    = FieldType.AddressLine2;
            _txtCity.Tag     = FieldType.City;
            _txtZip.Tag      = FieldType.ZipCode;
            _cboState.Tag    = FieldType.State;
            _cboCountry.Tag  = FieldType.Country;
            _txtLine1.MaxLength = 35;
            _txtLine2.MaxLength = 35;
            _txtCity.MaxLength  = 25;
            // Handlers are attached after the Tags are set, because DataChangedHandler casts Tag
            // to FieldType.
            this.ConnectEventHandlers();
        }

        /// <summary>Occurs when part of the address is changed.</summary>
        [System.ComponentModel.Category("Address Information Changed")]
        [System.ComponentModel.Description( //
            "Occurs when part of the address is changed.")]
        [System.ComponentModel.Browsable(true)]
        public event FieldChangedEventHandler FieldChanged;

        /// <summary>
        /// CountryCode is set before StateCode. A new country refills the state list and selects
        /// the no-state row, and only then can StateCode find its code. If Populate has not run,
        /// both setters return without selecting anything.
        /// </summary>
        public void ReadFrom(IAddress source) {
            // Only the lines the source has are copied. With one source line, Line 2 is cleared.
            if (source.Lines.Count > 0) {
                _txtLine1.Text = source.Lines[0];
            }
            if (source.Lines.Count > 1) {
                _txtLine2.Text = source.Lines[1];
            }
            else {
                _txtLine2.Text = String.Empty;
            }
            _txtZip.Text     = source.PostalCode;
            _txtCity.Text    = source.City;
            this.CountryCode = source.CountryCode;
            this.StateCode   = source.StateTerritoryCode;
        }

        public void WriteTo(IAddress destination) {
            if (destination.Lines.Count > 0) {
                destination.Lines.Clear();
            }
            String value = _txtLine1.Text.Trim();
            if (!String.IsNullOrEmpty(value)) {
                destination.Lines.Add(value);
            }
            value = _txtLine2.Text.Trim();
            if (!String.IsNullOrEmpty(value)) {
                destination.Lines.Add(value);
            }
            destination.City       = _txtCity.Text.Trim();
            destination.PostalCode = _txtZip.Text.Trim();
            // Country is written together with a state, or alone when its list holds only the
            // no-state row. Otherwise, with the no-state row selected, all four become null.
            value = this.StateCode;
            if (!String.IsNullOrEmpty(value)) {
                destination.StateTerritoryCode = value;
                destination.StateTerritoryName = _cboState.Text;
                destination.CountryCode        = this.CountryCode;
                destination.CountryName        = _cboCountry.Text;
            }
            else {
                destination.StateTerritoryCode = null;
                destination.StateTerritoryName = null;
                bool noStates = _cboState.Items.Count < 2;
                destination.CountryCode        = noStates ? this.CountryCode : null;
                destination.CountryName        = noStates ? _cboCountry.Text : null;
            }
        }

        /// <summary>
        /// Translates between the list's no-state code and String.Empty in both directions. A null
        /// SelectedValue is returned as null.
        /// </summary>
        private String StateCode {
            get {
                var value = (string) _cboState.SelectedValue;
                if (value == Resources.CodeNoState) {
                    return String.Empty;
                }
                return value;
            }
            set {
                if (_cboState.DataSource == null) {
                    return;
                }
                if (String.IsNullOrEmpty(value)) {
                    _cboState.SelectedValue = Resources.CodeNoState;
                }
                else {
                    _cboState.SelectedValue = value;
                }
            }
        }

        /// <summary>
        /// Empty input falls back to _defaultCountry. The setter does nothing until Populate has
        /// set a DataSource.
        /// </summary>
        private String CountryCode {
            get { return (String) _cboCountry.SelectedValue; }
            set {
                if (_cboCountry.DataSource == null) {
                    return;
                }
                if (String.IsNullOrEmpty(value)) {
                    _cboCountry.SelectedValue = _defaultCountry;
                }
                else {
                    _cboCountry.SelectedValue = value;
                }
            }
        }

        /// <summary>
        /// The handler is detached while the data source is bound, so binding neither loads states
        /// nor raises FieldChanged. It is reattached before the default is selected, so that
        /// selection loads the state list.
        /// </summary>
        public void Populate() {
            var values = NamedID.GetCountries();
            _defaultCountry = values["United States"].Code;
            _cboCountry.SelectedIndexChanged -= DataChangedHandler;
            _cboCountry.DisplayMember =  "Name";
            _cboCountry.ValueMember   =  "Code";
            _cboCountry.DataSource = NamedID.GetValuesArray(values.Values, //
                                            new NamedIDComparer(NamedIDSortType.Name));
            _cboCountry.SelectedIndexChanged += this.DataChangedHandler;
            _cboCountry.SelectedValue = _defaultCountry;
        }

        /// <summary>
        /// The no-state row is added before FillStateByCountry, so it is the first row. This is why
        /// WriteTo treats a count below 2 as a country without states. Selecting it at the end,
        /// after the handler is reattached, can raise FieldChanged for State.
        /// </summary>
        private void PopulateStates() {
            Int32 country = ((NamedID) _cboCountry.SelectedItem).ID;
            var table = new ReferenceTable();
            Reference reference = table.AddNewRow();
            reference.ReferenceID = -1;
            reference.Code = Resources.CodeNoState;
            reference.Description = Resources.ItemNoState;
            table.FillStateByCountry(country);
            _cboState.SelectedIndexChanged -= this.DataChangedHandler;
            _cboState.DisplayMember = Reference.C_DESCRIPTION;
            _cboState.ValueMember   = Reference.C_CODE;
            _cboState.DataSource    = table.DataTable;
            _cboState.SelectedIndexChanged += this.DataChangedHandler;
            _cboState.SelectedValue = Resources.CodeNoState;
        }

        private void ConnectEventHandlers() {
            var kbdHandler  = new KeyPressEventHandler(TextBoxKeyPressHandler);
            var dataHandler = new EventHandler(DataChangedHandler);
            _txtCity.KeyPress    += kbdHandler;
            _txtCity.KeyDown     += TextFieldKeyDownHandler;
            _txtCity.TextChanged += dataHandler;
            _txtZip.KeyPress     += ZipCodeKeyPressHandler;
            _txtZip.KeyDown      += TextFieldKeyDownHandler;
            _txtZip.TextChanged  += dataHandler;
            _txtLine1.KeyPress   += kbdHandler;
            _txtLine1.KeyDown    += TextFieldKeyDownHandler;
            _txtLine1.TextChanged += dataHandler;
            _txtLine2.KeyPress   += kbdHandler;
            _txtLine2.KeyDown    += TextFieldKeyDownHandler;
            _txtLine2.TextChanged += dataHandler;
            _cboState.SelectedIndexChanged   += dataHandler;
            _cboCountry.SelectedIndexChanged += dataHandler;
        }

        /// <summary>
        /// Starts at -2, which SelectedIndex never returns (no selection is -1), so the first
        /// country selection always loads states.
        /// </summary>
        private Int32 _loadedCountryIndex = -2;

        /// <summary>
        /// A country event whose index matches _loadedCountryIndex returns before raising
        /// FieldChanged. For the drop-downs, ctrl.Text is the displayed name, not the code.
        /// </summary>
        private void DataChangedHandler(Object sender, EventArgs e) {
            if (sender == _cboCountry) {
                if (_loadedCountryIndex == _cboCountry.SelectedIndex) {
                    return;
                }
                _loadedCountryIndex = _cboCountry.SelectedIndex;
                this.PopulateStates();
            }
            if (FieldChanged == null) {
                return;
            }
            var ctrl = (Control) sender;
            FieldChanged(this, new FieldChangedEventArgs( //
                                   (FieldType) ctrl.Tag, ctrl.Text));
        }

        /// <summary>
        /// Set by KeyDown and cleared by the next KeyPress. It is shared by all four text boxes.
        /// </summary>
        private Boolean _specialKey;

        private void TextFieldKeyDownHandler(Object sender, KeyEventArgs e) {
            if (_ignoredCodes.ContainsKey(e.KeyData)) {
                _specialKey = true;
            }
        }

        /// <summary>
        /// Marking the event handled drops the character. For example, '#' is rejected while '/'
        /// and ',' pass. The flag is reset on every press, so a chord exempts only one character.
        /// </summary>
        private void TextBoxKeyPressHandler(Object sender, KeyPressEventArgs e) {
            if (!_specialKey) {
                e.Handled = !_textValidator.IsMatch(e.KeyChar.ToString());
            }
            _specialKey = false;
        }

        /// <summary>
        /// Only letters, digits and '-' pass. The designer's CharacterCasing.Upper turns letters
        /// into capitals.
        /// </summary>
        private void ZipCodeKeyPressHandler(Object sender, KeyPressEventArgs e) {
            if (!_specialKey) {
                e.Handled = !_zipValidator.IsMatch(e.KeyChar.ToString());
            }
            _specialKey = false;
        }
    }
}
