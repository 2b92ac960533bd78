/*
 * Edits a driver's license or state or military ID card through a number box, a state drop-down
 * and checkable pickers for the issue and expiry dates. ReadFrom copies an IDriverLicense into the
 * controls, and WriteTo copies them back. Both directions use DateTime.MinValue to mean an unset
 * date. Populate has to run before a state can be shown, because it binds the list that the
 * StateCode setter selects from. Each edit to an input is raised again as FieldChanged, tagged
 * with the field that changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Elledor.App.evacTRAX.Data;
using Elledor.Common.Pii;

namespace Elledor.App.evacTRAX.Controls
{
   public partial class DriversLicenseControl : UserControl
   {
      #region Constants and fields

      /// <summary>
      /// Used wherever no usable state code is given; the public setter replaces a blank value with
      /// "ZZ", so this field is not left blank through that path.
      /// </summary>
      private string _defaultStateCode = "ZZ";

      /// <summary>
      /// Filled by Populate; its values, sorted by name, become the combo box's data source.
      /// </summary>
      private IDictionary<string, NamedID> _states;

      #endregion

      #region Constructors

      public DriversLicenseControl()
      {
         InitializeComponent();

         // The Tags tell DataChangedHandler which field raised a change, since it reports the
         // sender's Tag as the FieldType.
         _txtNum.Tag = FieldType.DriversLicenseNumber;
         _cboState.Tag = FieldType.DriversLicenseState;
         _dtpIssued.Tag = FieldType.DriversLicenseIssued;
         _dtpExpires.Tag = FieldType.DriversLicenseExpires;

         _dtpIssued.ValueChanged += DataChangedHandler;
         _dtpExpires.ValueChanged += DataChangedHandler;
         _txtNum.TextChanged += DataChangedHandler;
         _txtNum.KeyPress += _txtNum_KeyPress;
         _cboState.SelectedIndexChanged += DataChangedHandler;
      }

      #endregion

      #region Events

      /// <summary>
      /// Public event signifying the value of a field has changed.
      /// </summary>
      [Description("Occurs when the value of one of the fields is changed.")]
      [Browsable(true)]
      [Category("Driver's License Information Changed")]
      public event FieldChangedEventHandler FieldChanged;

      #endregion

      #region Properties

      /// <summary>
      /// Default state code to select in the drop-down list.
      /// </summary>
      /// <value>
      /// Two character code mapping to a valid <see cref="NamedID"/>.
      /// </value>
      [DefaultValue("ZZ")]
      [Category("Driver's License Information")]
      [Description("The state code for the default state to select in the combo box.")]
      public string DefaultStateCode
      {
         get { return _defaultStateCode; }
         set
         {
            value = value.Trim();
            // Input that is only whitespace, such as "  ", trims to empty and resets the code to
            // "ZZ".
            _defaultStateCode = string.IsNullOrEmpty(value) ? "ZZ" : value;
         }
      }

      #endregion

      #region Private properties

      private string StateCode
      {
         // SelectedValue is the Code member of the bound NamedID; the getter returns an empty
         // string when nothing is selected, for example before Populate.
         get { return _cboState.SelectedValue == null ? string.Empty : (string)_cboState.SelectedValue; }
         set
         {
            // A null or blank code falls back to the default; assigning SelectedValue selects the
            // item whose Code matches.
            value = value == null ? _defaultStateCode : value.Trim();
            if(value.Length < 1) value = _defaultStateCode;
            _cboState.SelectedValue = value;
         }
      }

      private string StateName
      {
         // Name of the selected NamedID, which WriteTo stores next to the code.
         get { return _cboState.SelectedItem == null ? string.Empty : ((NamedID)_cboState.SelectedItem).Name; }
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Read the field values of an <see cref="IDriverLicense"/> identity card into the controls.
      /// </summary>
      /// <param name="license">Driver's license object to read field values from</param>
      public void ReadFrom(IDriverLicense license)
      {
         // A picker cannot hold a date below MinDate, so an unset DateTime.MinValue is shown as
         // today, and the next line clears the checkbox to mark the date as absent.
         _dtpExpires.Value = license.Expires < _dtpExpires.MinDate ? DateTime.Today : license.Expires;
         _dtpExpires.Checked = license.Expires > DateTime.MinValue;
         _dtpIssued.Value = license.Issued < _dtpIssued.MinDate ? DateTime.Today : license.Issued;
         _dtpIssued.Checked = license.Issued > DateTime.MinValue;
         _txtNum.Text = license.Number;
         StateCode = license.StateCode;
      }

      /// <summary>
      /// Write the control fields into an <see cref="IDriverLicense"/> identity card.
      /// </summary>
      /// <param name="license">Driver's license object to write field values to</param>
      public void WriteTo(IDriverLicense license)
      {
         // The number decides what is written: a blank or whitespace-only number clears every
         // field, even when dates or a state are set.
         string tNum = _txtNum.Text.Trim();
         if(!string.IsNullOrEmpty(tNum))
         {
            // An unchecked picker writes DateTime.MinValue, the same sentinel that ReadFrom treats
            // as no date.
            license.Expires = _dtpExpires.Checked ? _dtpExpires.Value : DateTime.MinValue;
            license.Issued = _dtpIssued.Checked ? _dtpIssued.Value : DateTime.MinValue;
            license.Number = tNum;
            license.StateCode = StateCode;
            license.StateName = StateName;
         }
         else
         {
            license.Expires = DateTime.MinValue;
            license.Issued = DateTime.MinValue;
            license.Number = null;
            license.StateCode = null;
            license.StateName = null;
         }
      }

      public void Populate()
      {
         _states = NamedID.GetStates();

         // Detached while binding so that setting DataSource raises no FieldChanged; it is
         // attached again before the default is selected, so that selection does raise it.
         _cboState.SelectedIndexChanged -= DataChangedHandler;
         _cboState.DisplayMember = "Name";
         _cboState.ValueMember = "Code";
         _cboState.DataSource = NamedID.GetValuesArray(_states.Values, new NamedIDComparer(NamedIDSortType.Name));
         _cboState.SelectedIndexChanged += DataChangedHandler;
         _cboState.SelectedValue = _defaultStateCode;
      }

      #endregion

      #region Event processing

      /// <summary>
      /// Handler for field changed events.
      /// </summary>
      private void DataChangedHandler(object sender, EventArgs e)
      {
         // No event arguments are built when there are no subscribers.
         if(FieldChanged == null) return;
         Control control = (Control)sender;
         // Text is what the control displays, so the combo box reports the state's name and the
         // pickers report the formatted date, not the underlying values.
         FieldChanged(this, new FieldChangedEventArgs((FieldType)control.Tag, control.Text));
      }

      #endregion

      #region Private methods

      private void _txtNum_KeyPress(object sender, KeyPressEventArgs e)
      {
         // Setting Handled discards the keystroke. Letters, digits, space, comma, period,
         // apostrophe, slash, backslash, hyphen and Backspace pass; only typed characters are
         // checked.
         e.Handled = !_textValidator.IsMatch(e.KeyChar.ToString()) && e.KeyChar != '.' && e.KeyChar != (char)Keys.Back;
      }

      #endregion

      #region Static fields

      /// <summary>
      /// Matches one allowed character, ignoring case, so upper and lower case letters both pass.
      /// </summary>
      private static readonly Regex _textValidator = new Regex("[a-z0-9,.'/\\\\\\- ]",
                                                               RegexOptions.Compiled | RegexOptions.Singleline |
                                                               RegexOptions.IgnoreCase);

      #endregion
   }
}
