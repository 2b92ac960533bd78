/*
 * A Windows Forms control that shows the current incident's name, run number and evacuee count,
 * and lets the user start, end or edit an incident. The start/end button and clicks on the name or
 * number boxes build IncidentData snapshots and, where needed, show EditIncidentForm. They then
 * raise IncidentStarted, IncidentEnded or IncidentInfoChanged with an IncidentEventArgs that any
 * handler can cancel. Only when the event is not cancelled does the control copy the new values
 * into its four NamedID fields and refresh the text. UpdateIncident loads state directly without
 * raising events, and _isStarted decides which event a click raises and which inner controls are
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Forms;
using Elledor.Common.Startup;
using Elledor.Common.Interfaces.Data;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.evacTRAX.Controls
{
	/// <summary>
	/// Represents events dealing with incidents.
	/// </summary>
	/// <param name="type">The event type.</param>
	/// <param name="oldValues">The previous or current incident data.</param>
	/// <param name="newValues">The new or proposed incident data.</param>
	sealed class IncidentEventArgs: EventArgs
	{
		/// <summary>
		/// Starts false, and handlers may set it to true. The control checks it after raising the
		/// event and, if it is true, leaves its own state unchanged.
		/// </summary>
		private bool _cancel;
		private IncidentEventType _type;
		/// <summary>
		/// For IncidentStarted this is null. For IncidentEnded and IncidentChanged it is a copy of
		/// the control's values from before the change.
		/// </summary>
		private IncidentData _oldValues;
		private IncidentData _newValues;

		#region Properties

		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
		public IncidentEventType EventType
		{
			get { return _type; }
		}
		public IncidentData OldValues
		{
			get { return _oldValues; }
		}
		public IncidentData NewValues
		{
			get { return _newValues; }
		}

		#endregion

		internal IncidentEventArgs(IncidentEventType type, IncidentData oldValues, IncidentData newValues)
		{
			_cancel = false;
			_type = type;
			_oldValues = oldValues;
			_newValues = newValues;
		}
	}

	internal class IncidentInfoControl: UserControl, IIncidentData
	{
		/// <summary>
		/// These four objects are created once and afterwards only changed in place through ID, Set
		/// or Clear. The public getters return these same instances, so callers always see the
		/// current state.
		/// </summary>
		private NamedID _externalIncident = new NamedID();
		private NamedID _defaultAssignment = new NamedID();
		private NamedID _incidentDevice = new NamedID();
		private NamedID _incident = new NamedID();

		#region Private objects

		private IContainer components = null;
		private GroupBox _grpInfo;
		private TableLayoutPanel _layout;
		private Button _btnStart;
		private Label _lblName;
		private Label _lblNumber;
		private TextBox _txtName;
		private TextBox _txtNum;
		private TextBox _txtPar;
		private Label _lblPar;

		#endregion

		/// <summary>
		/// These are the backing delegates for the three events, changed only through the custom
		/// accessors below and read directly when an event is raised.
		/// </summary>
		private IncidentEventHandler _eventStart;
		private IncidentEventHandler _eventEnd;
		private IncidentEventHandler _eventChanged;

		/// <summary>
		/// ButtonClicked flips this field directly rather than through IsStarted, so it calls
		/// ToggleControls itself afterwards.
		/// </summary>
		private bool _isStarted;
		private IOrganization _org;

		private delegate void EnableDelegate(bool enabled);

		#region Events

		#region IncidentStarted

		/// <summary>
		/// Occurs when an incident is started.
		/// </summary>
		[Category("Incident Events")]
		[Browsable(true)]
		[Description("Occurs when an incident is started.")]
		public event IncidentEventHandler IncidentStarted
		{
			// This is a lock-free compare-and-swap loop. It combines the delegate it read with the
			// new handler, and stores the result only if _eventStart still holds what was read. If
			// another thread changed it in between, CompareExchange returns the newer value and
			// the loop retries with that value.
			add
			{
				IncidentEventHandler handler = _eventStart;
				IncidentEventHandler updated;

				do
				{
					updated = handler;
					IncidentEventHandler current = (IncidentEventHandler)Delegate.Combine(updated, value);
					handler = System.Threading.Interlocked.CompareExchange<IncidentEventHandler>(ref _eventStart, current, updated);
				}
				while (handler != updated);
			}
			// This is the same compare-and-swap loop, using Delegate.Remove so that a concurrent
			// subscribe or unsubscribe is not lost.
			remove
			{
				IncidentEventHandler handler = _eventStart;
				IncidentEventHandler updated;

				do
				{
					updated = handler;
					IncidentEventHandler current = (IncidentEventHandler)Delegate.Remove(updated, value);
					handler = System.Threading.Interlocked.CompareExchange<IncidentEventHandler>(ref _eventStart, current, updated);
				}
				while (handler != updated);
			}
		}

		#endregion

		#region IncidentEnded

		/// <summary>
		/// Occurs when an incident is ended.
		/// </summary>
		[Category("Incident Events")]
		[Browsable(true)]
		[Description("Occurs when an incident is ended.")]
		public event IncidentEventHandler IncidentEnded
		{
			// This is the same compare-and-swap subscription loop as IncidentStarted, working on
			// _eventEnd.
			add
			{
				IncidentEventHandler handler = _eventEnd;
				IncidentEventHandler updated;

				do
				{
					updated = handler;
					IncidentEventHandler current = (IncidentEventHandler)Delegate.Combine(updated, value);
					handler = System.Threading.Interlocked.CompareExchange<IncidentEventHandler>(ref _eventEnd, current, updated);
				}
				while (handler != updated);
			}
			remove
			{
				IncidentEventHandler handler = _eventEnd;
				IncidentEventHandler updated;

				do
				{
					updated = handler;
					IncidentEventHandler current = (IncidentEventHandler)Delegate.Remove(updated, value);
					handler = System.Threading.Interlocked.CompareExchange<IncidentEventHandler>(ref _eventEnd, current, updated);
				}
				while (handler != updated);
			}
		}

		#endregion

		#region IncidentInfoChanged

		/// <summary>
		/// Occurs when the incident name or run number is changed.
		/// </summary>
		[Category("Incident Events")]
		[Browsable(true)]
		[Description("Occurs when the incident name or run number is changed.")]
		public event IncidentEventHandler IncidentInfoChanged
		{
			// This is the same compare-and-swap subscription loop, working on _eventChanged.
			add
			{
				IncidentEventHandler handler = _eventChanged;
				IncidentEventHandler updated;

				do
				{
					updated = handler;
					IncidentEventHandler current = (IncidentEventHandler)Delegate.Combine(updated, value);
					handler = System.Threading.Interlocked.CompareExchange<IncidentEventHandler>(ref _eventChanged, current, updated);
				}
				while (handler != updated);
			}
			remove
			{
				IncidentEventHandler handler = _eventChanged;
				IncidentEventHandler updated;

				do
				{
					updated = handler;
					IncidentEventHandler current = (IncidentEventHandler)Delegate.Remove(updated, value);
					handler = System.Threading.Interlocked.CompareExchange<IncidentEventHandler>(ref _eventChanged, current, updated);
				}
				while (handler != updated);
			}
		}

		#endregion

		#endregion

		#region Public properties

		#region ButtonSize

		/// <summary>
		/// The size at which buttons are rendered.
		/// </summary>
		[Browsable(true)]
		[Category("Appearance")]
		[Description("The size at which buttons are rendered.")]
		public Size ButtonSize
		{
			// Only the start/end button is sized, because it is the control's only button.
			get { return _btnStart.Size; }
			set { _btnStart.Size = value; }
		}

		#endregion

		#region Incident

		/// <summary>
		/// The primary incident with which this control is associated.
		/// </summary>
		[Browsable(false)]
		public NamedID Incident
		{
			get { return _incident; }
		}

		#endregion

		#region ExternalIncident

		/// <summary>
		/// The optional external incident with which this control is associated.
		/// </summary>
		[Browsable(false)]
		public NamedID ExternalIncident
		{
			get { return _externalIncident; }
		}

		#endregion

		#region IncidentAssignment

		/// <summary>
		/// The default assignment for new evacuation events.
		/// </summary>
		[Browsable(false)]
		public NamedID IncidentAssignment
		{
			get { return _defaultAssignment; }
		}

		#endregion

		#region Device

		/// <summary>
		/// The device associated with the current incident.
		/// </summary>
		[Browsable(false)]
		public NamedID Device
		{
			get { return _incidentDevice; }
		}

		#endregion

		#region Par

		/// <summary>
		/// The evacuee count for the current incident.
		/// </summary>
		[Browsable(true)]
		[Category("Incident Data")]
		[DefaultValue(0)]
		[Description("The evacuee count for the current incident.")]
		public Int32 Par
		{
			// The value is parsed from the text box on every read. Convert.ToInt32 throws a
			// FormatException if the text is not a whole number.
			get { return Convert.ToInt32(_txtPar.Text); }
			set { _txtPar.Text = value.ToString(); }
		}

		#endregion

		#region IsStarted

		/// <summary>
		/// Indicates whether an incident has been started.
		/// </summary>
		[Browsable(true)]
		[Category("Incident Data")]
		[DefaultValue(false)]
		[Description("Indicates whether an incident has been started.")]
		public Boolean IsStarted
		{
			get { return _isStarted; }
			set
			{
				// Going through the setter keeps the button caption and the enabled state of the
				// fields in step with the flag.
				_isStarted = value;
				ToggleControls();
			}
		}

		#endregion

		#region Organization

		/// <summary>
		/// The organization with which this incident is associated.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IOrganization Organization
		{
			get { return _org; }
			set { _org = value; }
		}

		#endregion

		#endregion

		public IncidentInfoControl()
		{
			InitializeComponent();

			// This uses the property rather than the field so that ToggleControls runs. That
			// replaces the designer's "&Start" caption with the resource text and disables the
			// fields.
			IsStarted = false;
			_txtName.Text = Properties.Resources.NoIncidentName;
			_txtNum.Text = Properties.Resources.NoIncidentNum;

			// Add event handling
			_btnStart.Click += ButtonClicked;
			// Both boxes share one handler, which tells them apart by sender to decide whether the
			// run number can be edited.
			_txtName.Click += IncidentInfo_Click;
			_txtNum.Click += IncidentInfo_Click;
		}

		#region UpdateIncident

		/// <summary>
		/// Updates this control to interact with the values provided.
		/// </summary>
		/// <param name="incident">The main incident to which this control now applies.</param>
		/// <param name="externalIncident">An additional, connected incident to which this control now applies.</param>
		/// <param name="device">The device records that each evacuee record must be associated with.</param>
		public void UpdateIncident(Incident incident, Incident externalIncident, IncidentDevice device)
		{
			// No events are raised here, so subscribers are not told of incidents loaded this way.
			// The started state comes from the incident's InProgress flag.
			if (incident != null)
			{
				_incident.ID = incident.IncidentID;
				_incident.Name = incident.Name;
				_incident.Code = incident.RunNumber;
				_txtName.Text = _incident.Name;
				_txtNum.Text = _incident.Code;
				IsStarted = incident.InProgress;
			}
			else
			{
				_incident.Clear();
				_txtName.Text = Properties.Resources.NoIncidentName;
				_txtNum.Text = Properties.Resources.NoIncidentNum;
				// The evacuee count is reset only when there is no incident. Loading a real
				// incident leaves the current count in place.
				_txtPar.Text = "0";
				IsStarted = false;
			}

			if (externalIncident != null)
			{
				_externalIncident.ID = externalIncident.IncidentID;
				_externalIncident.Name = externalIncident.Name;
				_externalIncident.Code = externalIncident.RunNumber;
				// This appends to whatever name was just shown, including the placeholder when
				// incident is null. For example, "Fire" with an external incident "Flood" displays
				// "Fire - Flood".
				_txtName.Text += " - " + _externalIncident.Name;
			}
			else
			{
				_externalIncident.Clear();
			}

			if (device != null)
			{
				_incidentDevice.ID = device.IncidentDeviceID;
				_incidentDevice.Name = device.DeviceName;
				_incidentDevice.Code = device.DeviceUID;
			}
			else
			{
				_incidentDevice.Clear();
			}
		}

		#endregion

		#region ToggleControls

		/// <summary>
		/// Ensures that controls which require an incident be active are shown as such.
		/// </summary>
		private void ToggleControls()
		{
			// With no incident in progress, the name, number and count fields and their labels are
			// greyed out, and the button offers to start.
			_btnStart.Text = (_isStarted) ? Properties.Resources.TxtBtnEndIncident : Properties.Resources.TxtBtnStartIncident;
			_txtName.Enabled = _isStarted;
			_txtNum.Enabled = _isStarted;
			_txtPar.Enabled = _isStarted;
			_lblName.Enabled = _isStarted;
			_lblNumber.Enabled = _isStarted;
			_lblPar.Enabled = _isStarted;
		}

		#endregion

		#region ClickButton

		/// <summary>
		/// Simulates the clicking of the start/end incident button.
		/// </summary>
		public void ClickButton()
		{
			// This runs exactly the same path as a real click, including the org check, the dialog
			// and the events.
			ButtonClicked(this, new EventArgs());
		}

		#endregion

		#region ButtonClicked

		/// <summary>
		/// Handles the starting or ending of an incident.
		/// </summary>
		/// <param name="sender">The object on which the event occurred.</param>
		/// <param name="e">Data associated with the event.</param>
		private void ButtonClicked(Object sender, EventArgs e)
		{
			IncidentEventType type;
			IncidentEventHandler handler;
			IncidentData oldValues, newValues;

			// When ending, newValues stays a fresh IncidentData, and its fields are what get
			// copied into the control's state once the event succeeds.
			if (_isStarted)
			{
				type = IncidentEventType.IncidentEnded;
				handler = _eventEnd;
				newValues = new IncidentData();
				oldValues = new IncidentData();

				// oldValues receives copies of the live state, so handlers see what is being ended
				// even after the fields change.
				oldValues.Device.Set(_incidentDevice);
				oldValues.Incident.Set(_incident);
				oldValues.ExternalIncident.Set(_externalIncident);
				oldValues.IncidentAssignment.Set(_defaultAssignment);
			}
			else
			{
				type = IncidentEventType.IncidentStarted;
				handler = _eventStart;
				oldValues = null;

				// Starting requires an organization with OrgID of 1 or more. Otherwise the user
				// gets a message and no event is raised.
				if (_org == null || _org.OrgID < 1)
				{
					MessageForm.Show(ParentForm, Properties.Resources.MsgNoOrgInfo, Properties.Resources.CapNoOrgInfo, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				newValues = new IncidentData();

				// Generate a new time-based incident number
				newValues.Incident.Code = DateTime.UtcNow.ToString(EvacueeInfo.GeneratedIDFormat);
				// The default name is the product name, a space and the generated code, and the
				// user can change it in the dialog below.
				newValues.Incident.Name = String.Format("{0} {1}", ProductName, newValues.Incident.Code);
				newValues.Device.Name = Environment.MachineName;
				newValues.Device.Code = ApplicationStartup.MacAddress;

				// Cancelling the dialog returns without raising any event. On OK, the dialog's
				// Values object replaces newValues.
				using (EditIncidentForm form = new EditIncidentForm(_org.OrgID, newValues, false))
				{
					if (form.ShowDialog(ParentForm) != DialogResult.OK)
						return;
					newValues = form.Values;
				}
			}

			// The handler was picked before the dialog was shown, so a handler subscribed while
			// the dialog was open is not called this time.
			IncidentEventArgs args = new IncidentEventArgs(type, oldValues, newValues);
			if (handler != null)
				handler(this, args);
			// A cancelled start or end leaves _isStarted, the evacuee count and the incident
			// fields exactly as they were.
			if (args.Cancel)
				return;

			// The evacuee count goes back to "0" on both start and end.
			_isStarted = !_isStarted;
			_txtPar.Text = "0";
			_incident.Set(newValues.Incident);
			_externalIncident.Set(newValues.ExternalIncident);
			_defaultAssignment.Set(newValues.IncidentAssignment);
			_incidentDevice.Set(newValues.Device);

			// Only an incident ID above zero counts as a real incident. Anything else, such as
			// after ending, shows the placeholder texts.
			if (_incident.ID > 0)
			{
				_txtNum.Text = _incident.Code;

				if (_externalIncident.ID > 0)
					_txtName.Text = _incident.Name + " - " + _externalIncident.Name;
				else
					_txtName.Text = _incident.Name;
			}
			else
			{
				_txtName.Text = Properties.Resources.NoIncidentName;
				_txtNum.Text = Properties.Resources.NoIncidentNum;
			}

			// This is needed because _isStarted was flipped directly above rather than through the
			// IsStarted setter.
			ToggleControls();
		}

		#endregion

		#region IncidentInfo_Click

		/// <summary>
		/// Handles updating the incident information (if at all).
		/// </summary>
		/// <param name="sender">The object on which the event occurred.</param>
		/// <param name="args">Data associated with the event.</param>
		private void IncidentInfo_Click(Object sender, EventArgs args)
		{
			// Only a click on the number box allows the run number to be edited in the dialog.
			Boolean editIncNum = (sender == _txtNum);
			// If no organization is set, Int32.MinValue is passed to the dialog in place of an org
			// ID.
			Int32 orgID = (_org != null) ? _org.OrgID : Int32.MinValue;

			// Load existing information
			IncidentData oldValues, newValues = new IncidentData();
			// Here newValues holds a copy of the current state, and oldValues later receives the
			// dialog's edited result or null.
			newValues.Incident.Set(_incident);
			newValues.Device.Set(_incidentDevice);
			newValues.ExternalIncident.Set(_externalIncident);
			newValues.IncidentAssignment.Set(_defaultAssignment);

			using (EditIncidentForm form = new EditIncidentForm(orgID, newValues, editIncNum))
			{
				form.AllowExternalIncidentSelection = false;
				// Picking an external incident is turned off when editing, so only the existing
				// external link can be kept.
				oldValues = (form.ShowDialog(ParentForm) != DialogResult.OK) ? null : form.Values;
			}

			// The pre-dialog copy goes out as the event's OldValues and the edited values as
			// NewValues. This is the reverse of the local variable names.
			if (oldValues != null && newValues != oldValues)
			{
				IncidentEventArgs eventArgs = new IncidentEventArgs(IncidentEventType.IncidentChanged, newValues, oldValues);
				if (_eventChanged != null)
					_eventChanged(this, eventArgs);
				// A cancelled change keeps the displayed name and number and all four NamedID
				// fields as they were.
				if (eventArgs.Cancel)
					return;

				// All four parts are applied, and the name display is rebuilt with the " - "
				// external suffix only when the external incident ID is above zero.
				_incident.Set(oldValues.Incident);
				_externalIncident.Set(oldValues.ExternalIncident);
				_defaultAssignment.Set(oldValues.IncidentAssignment);
				_incidentDevice.Set(oldValues.Device);
				_txtNum.Text = _incident.Code;

				if (_externalIncident.ID > 0)
					_txtName.Text = _incident.Name + " - " + _externalIncident.Name;
				else
					_txtName.Text = _incident.Name;
			}
		}

		#endregion

		#region Designer code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only the designer's components container is disposed here, and the base class
			// handles the child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._grpInfo = new System.Windows.Forms.GroupBox();
			this._layout = new System.Windows.Forms.TableLayoutPanel();
			this._btnStart = new System.Windows.Forms.Button();
			this._lblName = new System.Windows.Forms.Label();
			this._lblNumber = new System.Windows.Forms.Label();
			this._txtName = new System.Windows.Forms.TextBox();
			this._txtNum = new System.Windows.Forms.TextBox();
			this._txtPar = new System.Windows.Forms.TextBox();
			this._lblPar = new System.Windows.Forms.Label();
			this._grpInfo.SuspendLayout();
			this._layout.SuspendLayout();
			this.SuspendLayout();
			// 
			// _grpInfo
			// 
			this._grpInfo.AutoSize = true;
			this._grpInfo.Controls.Add(this._layout);
			this._grpInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grpInfo.Location = new System.Drawing.Point(3, 3);
			this._grpInfo.Name = "_grpInfo";
			this._grpInfo.Size = new System.Drawing.Size(482, 76);
			this._grpInfo.TabIndex = 0;
			this._grpInfo.TabStop = false;
			this._grpInfo.Text = "Incident Information";
			// 
			// _layout
			// 
			this._layout.AutoSize = true;
			this._layout.ColumnCount = 5;
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._layout.Controls.Add(this._btnStart, 0, 0);
			this._layout.Controls.Add(this._lblName, 1, 0);
			this._layout.Controls.Add(this._lblNumber, 1, 1);
			this._layout.Controls.Add(this._txtName, 2, 0);
			this._layout.Controls.Add(this._txtNum, 2, 1);
			this._layout.Controls.Add(this._txtPar, 4, 1);
			this._layout.Controls.Add(this._lblPar, 3, 1);
			this._layout.Dock = System.Windows.Forms.DockStyle.Fill;
			this._layout.Location = new System.Drawing.Point(3, 16);
			this._layout.Name = "_layout";
			this._layout.RowCount = 2;
			this._layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._layout.Size = new System.Drawing.Size(476, 57);
			this._layout.TabIndex = 0;
			// 
			// _btnStart
			// 
			this._btnStart.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._btnStart.Location = new System.Drawing.Point(3, 17);
			this._btnStart.Name = "_btnStart";
			this._layout.SetRowSpan(this._btnStart, 2);
			this._btnStart.Size = new System.Drawing.Size(75, 23);
			this._btnStart.TabIndex = 0;
			this._btnStart.Text = "&Start";
			this._btnStart.UseVisualStyleBackColor = true;
			// 
			// _lblName
			// 
			this._lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._lblName.AutoSize = true;
			this._lblName.Location = new System.Drawing.Point(84, 7);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(44, 13);
			this._lblName.TabIndex = 1;
			this._lblName.Text = "Name";
			// 
			// _lblNumber
			// 
			this._lblNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._lblNumber.AutoSize = true;
			this._lblNumber.Location = new System.Drawing.Point(84, 36);
			this._lblNumber.Name = "_lblNumber";
			this._lblNumber.Size = new System.Drawing.Size(44, 13);
			this._lblNumber.TabIndex = 3;
			this._lblNumber.Text = "Number";
			// 
			// _txtName
			// 
			this._txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._txtName.BackColor = System.Drawing.SystemColors.Window;
			this._layout.SetColumnSpan(this._txtName, 3);
			this._txtName.Location = new System.Drawing.Point(134, 4);
			this._txtName.MaxLength = 50;
			this._txtName.Name = "_txtName";
			this._txtName.ReadOnly = true;
			this._txtName.Size = new System.Drawing.Size(339, 20);
			this._txtName.TabIndex = 2;
			// 
			// _txtNum
			// 
			this._txtNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._txtNum.BackColor = System.Drawing.SystemColors.Window;
			this._txtNum.Location = new System.Drawing.Point(134, 32);
			this._txtNum.MaxLength = 50;
			this._txtNum.Name = "_txtNum";
			this._txtNum.ReadOnly = true;
			this._txtNum.Size = new System.Drawing.Size(146, 20);
			this._txtNum.TabIndex = 4;
			// 
			// _txtPar
			// 
			this._txtPar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._txtPar.BackColor = System.Drawing.SystemColors.Window;
			this._txtPar.Location = new System.Drawing.Point(373, 32);
			this._txtPar.Name = "_txtPar";
			this._txtPar.ReadOnly = true;
			this._txtPar.Size = new System.Drawing.Size(100, 20);
			this._txtPar.TabIndex = 6;
			this._txtPar.Text = "0";
			this._txtPar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _lblPar
			// 
			this._lblPar.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblPar.AutoSize = true;
			this._lblPar.Location = new System.Drawing.Point(286, 36);
			this._lblPar.Name = "_lblPar";
			this._lblPar.Size = new System.Drawing.Size(81, 13);
			this._lblPar.TabIndex = 5;
			this._lblPar.Text = "Evacuee Count";
			// 
			// IncidentInfoControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this._grpInfo);
			this.Name = "IncidentInfoControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(488, 82);
			this._grpInfo.ResumeLayout(false);
			this._grpInfo.PerformLayout();
			this._layout.ResumeLayout(false);
			this._layout.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
