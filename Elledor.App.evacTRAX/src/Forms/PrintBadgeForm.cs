/*
 * Lets the user choose a family head and any of their dependents, then turns each chosen evacuee
 * into a badge, either by printing it through a badge design or by encoding it onto a smart card.
 * Setting Evacuee fills a sorted, multi-select list. List selection and the validity of the
 * settings control decide whether the Print/Encode button is enabled. Print either hands off to
 * Encode or opens a print job. In both paths GenerateTag validates and serialises a tag for each
 * selected person, and the first failure aborts the whole batch. Because the button carries
 * DialogResult.OK, the form closes after a click unless a failure has set _noClose, which
 * OnClosing uses to cancel that one close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.evacTRAX.Data;
using Elledor.Common.BadgePrinting;
using Elledor.Common.Configuration;
using Elledor.Common.Pii;
using Elledor.Tags;
using Elledor.Tags.IO;
using Elledor.Tags.Validation;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.evacTRAX.Forms
{
	internal class PrintBadgeForm : Form
	{
		/// <summary>
		/// Always the family head: when a dependent is assigned, its parent is stored here instead.
		/// </summary>
		private EvacueeInfo _evacuee;
		/// <summary>
		/// One-shot flag: set on any print or encode failure so the close triggered by the OK
		/// button is cancelled once, keeping the dialog open for a retry.
		/// </summary>
		private bool _noClose;

		private EnvironmentConfig _envConfig;
		/// <summary>
		/// Name of the smart-card encoder whose entry matches the configured settings, or null when
		/// none matched; a null or empty name keeps the button disabled in smart-card mode.
		/// </summary>
		private string _encoderName;

		public EvacueeInfo Evacuee
		{
			get { return _evacuee; }
			set
			{
				// The head is added first and then its dependents, but the list is Sorted, so it
				// shows them by display text. The evacuee that was actually passed in, head or
				// dependent, ends up selected.
				if (value == null) throw new ArgumentNullException();

				// Update reference
				_evacuee = (value.Parent != null) ? value.Parent : value;

				// Add to list
				_lstEvacuees.BeginUpdate();
				_lstEvacuees.SelectedItems.Clear();

				_lstEvacuees.Items.Add(_evacuee);
				foreach (EvacueeInfo dependent in _evacuee.FamilyMembers.Values)
				{ _lstEvacuees.Items.Add(dependent); }

				_lstEvacuees.EndUpdate();

				// Select target
				_lstEvacuees.SelectedItems.Add(value);
			}
		}
		public int IncidentID { get; set; }
		public String IncidentName { get; set; }

		/// <summary>
		/// Chains to the main constructor so the controls exist before the Evacuee setter fills the
		/// list; IncidentID is set first because CreateEvacueeInfo receives it.
		/// </summary>
		internal PrintBadgeForm(int incidentId, int traxID, EnvironmentConfig envConfig)
			: this(envConfig)
		{
			IncidentID = incidentId;
			Evacuee = DataHelper.CreateEvacueeInfo(IncidentID, traxID, Program.Config);
		}

		public PrintBadgeForm(EnvironmentConfig envConfig = null)
		{
			_noClose = false;

			IncidentID = -1;
			IncidentName = String.Empty;

			InitializeComponent();
			Icon = Properties.Resources.ApplicationIcon;

			var outputConfig = Program.Config.OutputConfig;
			// The same button serves both modes; only its label changes here, and Print chooses
			// the path at click time.
			if (outputConfig.OutputType == TagOutputType.SmartCard)
			{
				_btnPrint.Text = Properties.Resources.LblEncodeButton;
			}
			else
			{
				_btnPrint.Text = Properties.Resources.LblPrintButton;
			}

			_ctrlSettings.InitializeData();
			_ctrlSettings.AddPrintConfig(Program.Config.PrintConfig);
			// Recomputes the button state whenever the settings control reports a change in
			// validity, combining it with whether anything is selected.
			_ctrlSettings.ValidityChanged += (s, e) =>
			{
				_btnPrint.Enabled = e.Valid && (_lstEvacuees.SelectedIndices.Count > 0);
			};
			// The print settings can only be edited when output goes to a printer; in smart-card
			// mode the control is shown but disabled.
			_ctrlSettings.Enabled = (Program.Config.OutputConfig.OutputType == TagOutputType.Printer);

			if (Program.Config.UseSmartCardReader)
			{
                // This instance is used only to find the encoder by name; Encode creates its own
                // instance for the actual job.
                var printer = new CIBadgePrinting()
                {
                    SupportFargoEncoding = false,
                    SupportIDCentre = false,
                    SupportIDDesigner = false,
                    SupportSmartCardEncoding = true,
                    SupportAssignments = false,
                    SupportEquipment = false,
                    SupportEvacuees = true,
                    SupportPeople = false
                };
				// Short-circuits, so the encoder is looked up only when both the project and the
				// badge can be selected and smart-card settings exist. The lookup reads the "Name"
				// key of the parsed settings and compares it with each non-empty printer name.
				if (printer.SelectProject("Evacuee Encoding")
					&& printer.SelectBadge("Evacuees")
					&& !String.IsNullOrEmpty(Program.Config.SmartCardSettings))
				{
					Dictionary<String, String> settings = Elledor.App.Common.Validate.Conversion.ConvertToDictionary(Program.Config.SmartCardSettings);
					_encoderName = printer.Printers()
						.Where(p => !String.IsNullOrEmpty(p) && settings["Name"].Equals(p))
						.FirstOrDefault();
				}
			}


			// In printer mode the button needs a selection and valid settings. In smart-card mode
			// it needs a selection and a found encoder, but only if SupportSmartCard is set;
			// otherwise the button state is left unchanged.
			_lstEvacuees.SelectedIndexChanged += (sender, e) =>
			{
				if (Program.Config.OutputConfig.OutputType == TagOutputType.Printer)
				{
					_btnPrint.Enabled =
						_lstEvacuees.SelectedIndices.Count > 0 &&
						_ctrlSettings.ValidateCurrentSelections();
				}
				else
				{
					if (Program.SupportSmartCard)
					{
						_btnPrint.Enabled =
							_lstEvacuees.SelectedIndices.Count > 0 &&
							!String.IsNullOrEmpty(_encoderName);
					}
				}
			};

			// Supplies the ScanHandler that Encode passes to the printer; a default instance is
			// used when none is given.
			_envConfig = envConfig ?? new EnvironmentConfig();
		}

		public void SelectAll()
		{
			_lstEvacuees.SelectedItems.Clear();
			// Adding each item one by one raises SelectedIndexChanged, so the button state follows
			// along.
			for (int i = 0; i < _lstEvacuees.Items.Count; i++)
			{
				_lstEvacuees.SelectedItems.Add(_lstEvacuees.Items[i]);
			}
		}

		public void SelectNone()
		{
			_lstEvacuees.SelectedItems.Clear();
		}

		public void SelectHead()
		{
			_lstEvacuees.SelectedItems.Clear();
			_lstEvacuees.SelectedItems.Add(_evacuee);
		}

		/// <summary>
		/// Does nothing when the identity code matches no family member, so the current selection
		/// stays as it is.
		/// </summary>
		public void SelectEvacuee(String identityCode)
		{
			EvacueeInfo target = _evacuee.LocateMember(identityCode);
			if (target != null)
			{
				_lstEvacuees.SelectedItems.Clear();
				_lstEvacuees.SelectedItems.Add(target);
			}
		}

		/// <summary>
		/// The base is called first so Closing subscribers still run. The flag is then reset, so
		/// after a failed print cancels one close, the next close (for example Cancel) succeeds.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			if (_noClose)
			{
				e.Cancel = _noClose;
				_noClose = false;
			}
		}

		private void SelectionButtonHandler(Object sender, EventArgs e)
		{
			if (sender == _btnSelectAll)
			{ SelectAll(); }
			else if (sender == _btnSelectNone)
			{ SelectNone(); }
			else if (sender == _btnSelectHead)
			{ SelectHead(); }
		}

		/// <summary>
		/// Builds one CPrintData per selected evacuee, holding four name and ID text fields plus
		/// the tag bytes under "Barcode", and sends them in a single managed job to _encoderName. A
		/// null tag stops the loop without another message, because GenerateTag has already shown
		/// one.
		/// </summary>
		void Encode(object sender, EventArgs e)
		{
			try
			{
                var printer = new CIBadgePrinting();
				if (printer.SelectProject("Evacuee Encoding"))
				{
					if (printer.SelectBadge("Evacuees"))
					{
						List<CPrintData> fields = new List<CPrintData>(_lstEvacuees.SelectedItems.Count);

						bool generated = true;
						byte[] barcode;
						foreach (EvacueeInfo evacuee in _lstEvacuees.SelectedItems)
						{
							barcode = GenerateTag(evacuee);
							if (barcode == null)
							{
								generated = false;
								_noClose = true;
								break;
							}

							fields.Add(new CPrintData()
							{
								TextData = new Dictionary<string, CTextData>(4)
								{
									{ "FirstName", new CTextData(evacuee.Name.First)},
									{ "IdentityCode", new CTextData(evacuee.IdentityCode)},
									{ "LastName", new CTextData(evacuee.Name.Last)},
									{ "MiddleName", new CTextData(evacuee.Name.Middle)},
								},
								ByteData = new Dictionary<string, CByteData>(1)
								{
									{ "Barcode", new CByteData("Barcode", String.Empty, barcode)}
								},
							});
						}

						if (generated)
						{
							// The comparer has to be assigned before ManagedPrintProcessData runs
							// the job.
							printer.CardIdentityPersonnelBarcodeComparer = _envConfig.ScanHandler;
							int result = printer.ManagedPrintProcessData(String.Empty, 1, 1, false, _encoderName, fields, this);
							// Any nonzero result is treated as failure and keeps the dialog open.
							if (result != 0)
							{
								_noClose = true;
								MessageForm.Show(this, Properties.Resources.FailedDesignOpen, Properties.Resources.CapPrintError, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
					}
					else
					{
						_noClose = true;
						MessageForm.Show(this, Properties.Resources.FailedDesignSelect, Properties.Resources.CapPrintError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					_noClose = true;
					MessageForm.Show(this, Properties.Resources.FailedProjectSelect, Properties.Resources.CapPrintError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				_noClose = true;
				ErrorForm.ShowError(this, Properties.Resources.CapPrintError, ex);
			}

			// The result is set explicitly because Encode can be reached from a click handler and
			// must leave OK as the outcome only on success.
			if (!_noClose)
			{
				DialogResult = DialogResult.OK;
			}
		}

		void Print(Object sender, EventArgs e)
		{
			// Smart-card output goes to Encode only when the program supports smart cards;
			// otherwise it falls through to the printer path.
			if (Program.Config.OutputConfig.OutputType == TagOutputType.SmartCard && Program.SupportSmartCard)
			{
				Encode(sender, e);
				return;
			}

			CIBadgePrinting printer = _ctrlSettings.BadgePrinter;
			IPrintConfig config = _ctrlSettings.SelectedConfig;

			String jobTitle = String.Format(Properties.Resources.PrintJobTitle, ProductName, _evacuee.Name);
			// Project, badge design and output are opened in order, and any one failing skips the
			// whole job with a single "open design" error.
			if (printer.SelectProject(config.BadgeProject)
				&& printer.SelectBadge(config.BadgeDesign)
				&& printer.OpenOutput(false, jobTitle, 1, (short)config.Copies, false, config.BadgePrinter))
			{
				byte[] barcode;
				bool valid = true;

				foreach (EvacueeInfo evacuee in _lstEvacuees.SelectedItems)
				{
					barcode = GenerateTag(evacuee);
					// A null barcode aborts the batch; no badges are sent even if earlier rows
					// were already filled.
					if (barcode == null) { valid = false; break; }

					try { FillBadgeFields(evacuee, barcode); }
					catch (Exception ex)
					{
						ErrorForm.ShowError(this, Properties.Resources.ErrUnexpected, ex);
						valid = false;
						break;
					}
				}

				// CloseOutput is attempted only when every row was filled. Otherwise, or if
				// closing fails, CancelOutput discards the job.
				if (valid && printer.CloseOutput())
				{
					try
					{
						// The chosen configuration is copied back and saved only after a
						// successful print. A save failure is reported but does not keep the
						// dialog open.
						Program.Config.PrintConfig.CopyPrintConfig(config);
						Program.Config.Save();
					}
					catch (Exception ex)
					{
						ErrorForm.ShowError(this,
							String.Format(Properties.Resources.ErrSettingsNotSaved, Environment.NewLine), ex);
					}
				}
				else
				{
					printer.CancelOutput();

					_noClose = true;
					MessageForm.Show(this,
						Properties.Resources.ErrPrint,
						Properties.Resources.CapPrintError,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				_noClose = true;
				MessageForm.Show(this,
					Properties.Resources.ErrOpenDesign,
					Properties.Resources.CapErrOpenDesign,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Adds one row to the badge printer's table and fills it for this evacuee, so the table
		/// gains one row per selected person. Optional values are written only when present:
		/// address lines by count, birth date when above MinValue, and licence data only when
		/// IsSet.
		/// </summary>
		private void FillBadgeFields(EvacueeInfo evacuee, byte[] barcode)
		{
			DataRow fields = _ctrlSettings.BadgePrinter.Table.NewRow();
			_ctrlSettings.BadgePrinter.Table.Rows.Add(fields);

			// The barcode bytes are stored as text with a "Base64:" prefix.
			fields.SetField(IncidentPTag.Fields.Patient_Barcode, "Base64:" + Convert.ToBase64String(barcode));
			fields.SetField(IncidentPTag.Fields.ID, evacuee.IdentityCode);

			fields.SetField(IncidentPTag.Fields.Destination, evacuee.Location.Name);
			fields.SetField(IncidentPTag.Fields.Incident_Name, IncidentName);
			fields.SetField(IncidentPTag.Fields.Organization_ID, Program.Config.OrgCode);
			fields.SetField(IncidentPTag.Fields.Organization_Type_Code, Program.Config.OrgType);
			fields.SetField(IncidentPTag.Fields.Organization_Type, Program.Config.OrgTypeName);
			fields.SetField(IncidentPTag.Fields.Organization_Name, Program.Config.OrgName);
			fields.SetField(IncidentPTag.Fields.Organization_State, Program.Config.OrgStateName);
			fields.SetField(IncidentPTag.Fields.Organization_State_Code, Program.Config.OrgState);
			fields.SetField(IncidentPTag.Fields.Organization_Country, Program.Config.OrgCountryName);
			fields.SetField(IncidentPTag.Fields.Organization_Country_Code, Program.Config.OrgCountry);

			fields.SetField(IncidentPTag.Fields.First_Name, evacuee.Name.First);
			fields.SetField(IncidentPTag.Fields.Middle_Initial, evacuee.Name.MiddleInitial);
			fields.SetField(IncidentPTag.Fields.Last_Name, evacuee.Name.Last);
			// The formatted name variants depend on EvacueeInfo's Name.ToString patterns, for
			// example "L, F m." for last name, first name and middle initial.
			fields.SetField(IncidentPTag.Fields.Name_First_Last, evacuee.Name.ToString("F L"));
			fields.SetField(IncidentPTag.Fields.Name_First_Mi, evacuee.Name.ToString("F m."));
			fields.SetField(IncidentPTag.Fields.Name_First_Mi_Last, evacuee.Name.ToString("F m. L"));
			fields.SetField(IncidentPTag.Fields.Name_Last_First, evacuee.Name.ToString("L, F"));
			fields.SetField(IncidentPTag.Fields.Name_Last_First_Mi, evacuee.Name.ToString("L, F m."));
			fields.SetField(IncidentPTag.Fields.SSN, evacuee.PersonPii.SocialSecurityNumber);
			fields.SetField(IncidentPTag.Fields.Mothers_Maiden_Name, evacuee.PersonPii.MothersMaidenName);
			fields.SetField(IncidentPTag.Fields.Gender, evacuee.PersonPii.Gender);
			fields.SetField(IncidentPTag.Fields.Gender_Code, PiiHelper.FormatGenderCode(evacuee.PersonPii.GenderCode));

			fields.SetField(IncidentPTag.Fields.Triage_Level, evacuee.Priority.Name);
			fields.SetField(IncidentPTag.Fields.Triage_Code, evacuee.Priority.Code);
			fields.SetField(IncidentPTag.Fields.Special_Need, evacuee.SpecialNeeds.Name);
			fields.SetField(IncidentPTag.Fields.Class, evacuee.Class.Name);

			if (evacuee.PersonPii.Address.Lines.Count > 0)
			{ fields.SetField(IncidentPTag.Fields.Address_1, evacuee.PersonPii.Address.Lines[0]); }
			if (evacuee.PersonPii.Address.Lines.Count > 1)
			{ fields.SetField(IncidentPTag.Fields.Address_2, evacuee.PersonPii.Address.Lines[1]); }
			fields.SetField(IncidentPTag.Fields.City, evacuee.PersonPii.Address.City);
			fields.SetField(IncidentPTag.Fields.State, evacuee.PersonPii.Address.StateTerritoryName);
			fields.SetField(IncidentPTag.Fields.State_Code, evacuee.PersonPii.Address.StateTerritoryCode);
			fields.SetField(IncidentPTag.Fields.Country, evacuee.PersonPii.Address.CountryName);
			fields.SetField(IncidentPTag.Fields.Country_Code, evacuee.PersonPii.Address.CountryCode);
			fields.SetField(IncidentPTag.Fields.Zip, evacuee.PersonPii.Address.PostalCode);

			fields.SetField(IncidentPTag.Fields.Blood_Type, PiiHelper.FormatBloodType(evacuee.PersonPii.MedicalInformation.BloodType));
			fields.SetField(IncidentPTag.Fields.BP_Normal, evacuee.PersonPii.MedicalInformation.BloodPressure);

            if (evacuee.PersonPii.BirthDate > DateTime.MinValue)
			{ fields.SetField(IncidentPTag.Fields.DOB, evacuee.PersonPii.BirthDate.ToShortDateString()); }

            if (evacuee.PersonPii.DriverLicense.IsSet)
			{
				fields.SetField(IncidentPTag.Fields.Drivers_License_Number, evacuee.PersonPii.DriverLicense.Number);
				fields.SetField(IncidentPTag.Fields.Drivers_License_State, evacuee.PersonPii.DriverLicense.StateCode);

                if (evacuee.PersonPii.DriverLicense.Expires > DateTime.MinValue)
				{ fields.SetField(IncidentPTag.Fields.Drivers_License_Expiration, evacuee.PersonPii.DriverLicense.Expires.ToShortDateString()); }
			}
		}

		/// <summary>
		/// Maps the evacuee onto a Patient tag and serialises it. Address, special need, triage and
		/// birth date are added only when set. If validation fails, a dialog shows the error tree
		/// and null is returned, which both Print and Encode treat as a signal to abort.
		/// </summary>
		private byte[] GenerateTag(EvacueeInfo evacuee)
		{
			var paddr = evacuee.PersonPii.Address;
			var triage = evacuee.Priority;
			var needs = evacuee.SpecialNeeds.Code;

            var tag = new Patient
            {
                Class = evacuee.Class.Code,
                FirstName = evacuee.Name.First,
                IdentityCode = evacuee.IdentityCode,
                LastName = evacuee.Name.Last,
                ParentIdentityCode = (evacuee.Parent != null) ? evacuee.Parent.IdentityCode : null,
                TriageTime = evacuee.LastTriageTime,
            };

            if (paddr.IsSet)
            {
                var postal = new PostalAddress
                {
                    City = paddr.City,
                    CountryCode = paddr.CountryCode,
                    PostalCode = paddr.PostalCode,
                    TerritoryCode = paddr.StateTerritoryCode,
                };

                foreach(var line in paddr.Lines)
                {
                    postal.Lines.Add(line);
                }

                tag.Address = postal;
            }

            // Any gender code other than Male or Female maps to Unknown, while the free-text
            // gender is kept in every case.
            switch (evacuee.PersonPii.GenderCode)
            {
                case GenderCode.Male:
                    tag.Gender = new CodedGenderValue(Elledor.Tags.Gender.Male, evacuee.PersonPii.Gender);
                    break;
                case GenderCode.Female:
                    tag.Gender = new CodedGenderValue(Elledor.Tags.Gender.Female, evacuee.PersonPii.Gender);
                    break;
                default:
                    tag.Gender = new CodedGenderValue(Elledor.Tags.Gender.Unknown, evacuee.PersonPii.Gender);
                    break;
            }

            if (!String.IsNullOrEmpty(needs))
            {
                tag.SpecialNeeds.Add(needs);
            }

            if (!String.IsNullOrEmpty(triage.Code))
            {
                tag.Triage = new CodedTriageValue(triage.Code, triage.Name);
            }

            if (evacuee.PersonPii.BirthDate != DateTime.MinValue)
            {
                tag.BirthDate = evacuee.PersonPii.BirthDate;
            }

            string message;
            byte[] result = GetTagBytes(tag, out message);
            if (result == null)
            {
                using (ErrorForm dlg = new ErrorForm ())
                {
                    dlg.Text = Properties.Resources.CapBarcodeError;
                    dlg.DefaultMessage = Properties.Resources.ErrBarcodeCreation;
                    dlg.DefaultDetail = message;
                    dlg.ShowDialog(this);
                }
            }

            return result;
		}

		/// <summary>
		/// Casts to Patient, so any other tag type throws. When validation finds errors it returns
		/// null with a formatted message; otherwise it returns the bytes from Tag.Write and a null
		/// message.
		/// </summary>
		private static byte[] GetTagBytes(Object tag, out String message)
		{
			byte[] result = null;
			message = null;

			ICollection<ValidationError> errors = ((Patient)tag).Validate();
			if (errors.Count > 0)
			{
				using (StringWriter writer = new StringWriter())
				{
					WriteErrors(writer, errors);
					message = writer.ToString();
				}
			}
			else
			{
				result = Elledor.Tags.Tag.Write(((Patient)tag));
			}

			return result;
		}

		/// <summary>
		/// Writes one line per error and recurses into its causes, indenting indent × level spaces.
		/// With the defaults, a top-level error gets no indent, its cause gets 2 spaces and that
		/// cause's cause gets 4.
		/// </summary>
		private static void WriteErrors(TextWriter writer, ICollection<ValidationError> errors, int indent = 2, int level = 0)
		{
			foreach (var error in errors)
			{
				writer.Write(new String(' ', indent * level));
				writer.WriteLine("Field '{0}' ({1}): {2}", error.Field.Name, error.Result, error.Message);

				if (error.Causes != null)
				{ WriteErrors(writer, error.Causes, indent, level + 1); }
			}
		}

		/// <summary>
		/// Only the designer's component container is disposed here; controls are disposed through
		/// the base Form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private GroupBox _grpEvacueeInfo;
		private TableLayoutPanel _tableMainLayout;
		private FlowLayoutPanel _flowButtonLayout;
		private Button _btnCancel;
		private Button _btnPrint;
		private TableLayoutPanel _tableEvacueesLayout;
		private Button _btnSelectAll;
		private Button _btnSelectNone;
		private Button _btnSelectHead;
		private ListBox _lstEvacuees;
		private PrintSettingsControl _ctrlSettings;

		/// <summary>
		/// Both buttons carry a DialogResult, so a click closes the form unless OnClosing cancels
		/// it. The Print label set here is overwritten in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this._grpEvacueeInfo = new GroupBox();
			this._tableEvacueesLayout = new TableLayoutPanel();
			this._btnSelectAll = new Button();
			this._btnSelectNone = new Button();
			this._btnSelectHead = new Button();
			this._lstEvacuees = new ListBox();
			this._tableMainLayout = new TableLayoutPanel();
			this._flowButtonLayout = new FlowLayoutPanel();
			this._btnCancel = new Button();
			this._btnPrint = new Button();
			this._ctrlSettings = new PrintSettingsControl();

			this._grpEvacueeInfo.SuspendLayout();
			this._tableEvacueesLayout.SuspendLayout();
			this._tableMainLayout.SuspendLayout();
			this._flowButtonLayout.SuspendLayout();
			this.SuspendLayout();

			this._grpEvacueeInfo.AutoSize = true;
			this._grpEvacueeInfo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._grpEvacueeInfo.Controls.Add(this._tableEvacueesLayout);
			this._grpEvacueeInfo.Dock = DockStyle.Fill;
			this._grpEvacueeInfo.Location = new System.Drawing.Point(3, 3);
			this._grpEvacueeInfo.Name = "_grpEvacueeInfo";
			this._grpEvacueeInfo.Size = new System.Drawing.Size(539, 202);
			this._grpEvacueeInfo.TabIndex = 1;
			this._grpEvacueeInfo.TabStop = false;
			this._grpEvacueeInfo.Text = "Selected Evacuees";

			this._tableEvacueesLayout.AutoSize = true;
			this._tableEvacueesLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._tableEvacueesLayout.ColumnCount = 2;
			this._tableEvacueesLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._tableEvacueesLayout.ColumnStyles.Add(new ColumnStyle());
			this._tableEvacueesLayout.Controls.Add(this._btnSelectAll, 1, 0);
			this._tableEvacueesLayout.Controls.Add(this._btnSelectNone, 1, 1);
			this._tableEvacueesLayout.Controls.Add(this._btnSelectHead, 1, 2);
			this._tableEvacueesLayout.Controls.Add(this._lstEvacuees, 0, 0);
			this._tableEvacueesLayout.Dock = DockStyle.Fill;
			this._tableEvacueesLayout.Location = new System.Drawing.Point(3, 22);
			this._tableEvacueesLayout.Name = "_tableEvacueesLayout";
			this._tableEvacueesLayout.RowCount = 3;
			this._tableEvacueesLayout.RowStyles.Add(new RowStyle());
			this._tableEvacueesLayout.RowStyles.Add(new RowStyle());
			this._tableEvacueesLayout.RowStyles.Add(new RowStyle());
			this._tableEvacueesLayout.Size = new System.Drawing.Size(533, 177);
			this._tableEvacueesLayout.TabIndex = 1;

			this._btnSelectAll.Location = new System.Drawing.Point (430, 3);
			this._btnSelectAll.Name = "_btnSelectAll";
			this._btnSelectAll.Size = Properties.Settings.Default.ButtonSize;
			this._btnSelectAll.TabIndex = 0;
			this._btnSelectAll.Text = "All";
			this._btnSelectAll.UseVisualStyleBackColor = true;
			this._btnSelectAll.Click += new EventHandler(SelectionButtonHandler);

			this._btnSelectNone.Location = new System.Drawing.Point (430, 59);
			this._btnSelectNone.Name = "_btnSelectNone";
			this._btnSelectNone.Size = Properties.Settings.Default.ButtonSize;
			this._btnSelectNone.TabIndex = 1;
			this._btnSelectNone.Text = "None";
			this._btnSelectNone.UseVisualStyleBackColor = true;
			this._btnSelectNone.Click += new EventHandler(SelectionButtonHandler);

			this._btnSelectHead.Location = new System.Drawing.Point (430, 115);
			this._btnSelectHead.Name = "_btnSelectHead";
			this._btnSelectHead.Size = Properties.Settings.Default.ButtonSize;
			this._btnSelectHead.TabIndex = 2;
			this._btnSelectHead.Text = "Only Head";
			this._btnSelectHead.UseVisualStyleBackColor = true;
			this._btnSelectHead.Click += new EventHandler(SelectionButtonHandler);

			this._lstEvacuees.Dock = DockStyle.Fill;
			this._lstEvacuees.FormattingEnabled = true;
			this._lstEvacuees.ItemHeight = 18;
			this._lstEvacuees.Location = new System.Drawing.Point(3, 3);
			this._lstEvacuees.Name = "_lstEvacuees";
			this._tableEvacueesLayout.SetRowSpan(this._lstEvacuees, 3);
			this._lstEvacuees.SelectionMode = SelectionMode.MultiExtended;
			this._lstEvacuees.Size = new System.Drawing.Size(421, 171);
			this._lstEvacuees.Sorted = true;
			this._lstEvacuees.TabIndex = 3;

			this._tableMainLayout.AutoSize = true;
			this._tableMainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._tableMainLayout.ColumnCount = 1;
			this._tableMainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._tableMainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			this._tableMainLayout.Controls.Add(this._grpEvacueeInfo, 0, 0);
			this._tableMainLayout.Controls.Add(this._flowButtonLayout, 0, 2);
			this._tableMainLayout.Controls.Add(this._ctrlSettings, 0, 1);
			this._tableMainLayout.Dock = DockStyle.Fill;
			this._tableMainLayout.Location = new System.Drawing.Point(8, 8);
			this._tableMainLayout.Name = "_tableMainLayout";
			this._tableMainLayout.RowCount = 3;
			this._tableMainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._tableMainLayout.RowStyles.Add(new RowStyle());
			this._tableMainLayout.RowStyles.Add(new RowStyle());
			this._tableMainLayout.Size = new System.Drawing.Size(545, 398);
			this._tableMainLayout.TabIndex = 2;

			this._flowButtonLayout.AutoSize = true;
			this._flowButtonLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._flowButtonLayout.Controls.Add(this._btnCancel);
			this._flowButtonLayout.Controls.Add(this._btnPrint);
			this._flowButtonLayout.Dock = DockStyle.Fill;
			this._flowButtonLayout.FlowDirection = FlowDirection.RightToLeft;
			this._flowButtonLayout.Location = new System.Drawing.Point(3, 342);
			this._flowButtonLayout.Name = "_flowButtonLayout";
			this._flowButtonLayout.Size = new System.Drawing.Size(539, 53);
			this._flowButtonLayout.TabIndex = 2;

			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point (439, 3);
			this._btnCancel.Margin = new Padding (3, 3, 0, 0);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = Properties.Settings.Default.ButtonSize;
			this._btnCancel.TabIndex = 0;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;

			this._btnPrint.DialogResult = DialogResult.OK;
			this._btnPrint.Location = new System.Drawing.Point (333, 3);
			this._btnPrint.Margin = new Padding (3, 3, 3, 0);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = Properties.Settings.Default.ButtonSize;
			this._btnPrint.TabIndex = 1;
			this._btnPrint.Text = "Print";
			this._btnPrint.UseVisualStyleBackColor = true;
			this._btnPrint.Click += new System.EventHandler(Print);

			this._ctrlSettings.AutoSize = true;
			this._ctrlSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._ctrlSettings.Dirty = false;
			this._ctrlSettings.Dock = DockStyle.Fill;
            this._ctrlSettings.EnableConfigChooser = false;
			this._ctrlSettings.EnablePrintingCheckbox = false;
			this._ctrlSettings.EnableProjectSelection = false;
            this._ctrlSettings.LabelFont = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold);
			this._ctrlSettings.Location = new System.Drawing.Point (4, 213);
			this._ctrlSettings.ManagedOptions = "";
			this._ctrlSettings.Margin = new Padding (4, 5, 4, 5);
			this._ctrlSettings.MaxCopies = new decimal (new int[] { 5,0,0,0 });
			this._ctrlSettings.Name = "_ctrlSettings";
			this._ctrlSettings.Size = new System.Drawing.Size(537, 121);
			this._ctrlSettings.SupportFargoEncoding = false;
			this._ctrlSettings.SupportIDCentre = false;
			this._ctrlSettings.SupportSmartCardEncoding = false;
			this._ctrlSettings.TabIndex = 3;
			this._ctrlSettings.Text = "Print Settings";

			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(561, 414);
			this.Controls.Add(this._tableMainLayout);
			this.Font = Properties.Settings.Default.ApplicationFont;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintBadgeForm";
			this.Padding = new Padding(8);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Print Evacuee Badge";

			this._grpEvacueeInfo.ResumeLayout(false);
			this._grpEvacueeInfo.PerformLayout();
			this._tableEvacueesLayout.ResumeLayout(false);
			this._tableMainLayout.ResumeLayout(false);
			this._tableMainLayout.PerformLayout();
			this._flowButtonLayout.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	};
}
