/*
 * Registers a new evacuee or edits an existing one, along with their family members, across the
 * tabs of an information control, while a summary strip above mirrors each field edit. The
 * constructor loads a passed-in, blank or database-read evacuee and wires the handlers. Barcode
 * scans arrive through a scan handler that is attached on load and detached on close, and they are
 * marshalled onto the UI thread. Finish checks identity codes over one pooled connection, then
 * commits each person in their own transaction and records the successes in Changes. The _noClose
 * flag, set by Finish and read in OnClosing, keeps the dialog open when duplicate identity codes
 * are found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Elledor.App.evacTRAX.Controls;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;
using Elledor.App.evacTRAX.Scanning;
using Elledor.Common.ScanHandling;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Forms;


namespace Elledor.App.evacTRAX.Forms
{
	public class EvacueeForm : Form, IEvacueeScanDestination
	{
		private int _incidentId;
		private int _incidentDeviceId;
		private readonly string _scanDestID;
		private bool _hookedToScanner;
		/// <summary>
		/// Read in OnClosing to cancel the close that the Finish button's OK DialogResult starts.
		/// Finish sets it and Cancel clears it.
		/// </summary>
		private bool _noClose;

		// This is use to track which members have been added or updated.
		private List<EvacueeInfo> _changes;

		// The scan handler for barcode scanning purposes.
		private EvacueeScanHandler _scanHandler;

		private IContainer components;
		private Button _btnCancel;
		private Button _btnFinish;
		private EvacueeSummaryControl _ctrlSummary;
		private EvacueeInformationControl _ctrlEvacueeInfo;
		private Button _btnNext;
		private Button _btnPrev;
		private TableLayoutPanel _tableMainLayout;
		private CheckBox _chkPrint;

		#region Implement IScanDestination

		public bool IsAttached
		{
			get { return _hookedToScanner; }
			set { _hookedToScanner = value; }
		}


		public string ScanDestinationID
		{
			get { return _scanDestID; }
		}

		#endregion Implement IScanDestination

		#region Implement IEvacueeScanDestination

		public EvacueeInfo ParentEvacuee
		{
			get
			{
				return _ctrlEvacueeInfo.Evacuee;
			}
		}


		public EvacueeInfo CurrentEvacuee
		{
			get 
			{
				return _ctrlEvacueeInfo.CurrentEvacuee;
			}
		}

		#endregion Implement IEvacueeScanDestination

		// Those that chose to print the tag immediately.
		public bool PrintWhenComplete
		{
			get { return _chkPrint.Checked; }
		}

		// Members that were added or updated.
		public EvacueeInfo[] Changes
		{
			get
			{
				// Returns a fresh array, so later commits do not alter a snapshot already handed
				// out.
				return _changes.ToArray();
			}
		}


		public EvacueeInfoTab SelectedTab
		{
			get
			{
				return _ctrlEvacueeInfo.SelectedTab;
			}
			set
			{
				_ctrlEvacueeInfo.SelectedTab = value;
			}
		}


		internal EvacueeForm
		(
			int incidentId,
			int incidentDeviceId,
			int externalIncidentId,
			int defaultIncidentAssignmentId,
			int evacueeTraxId,
			EvacueeInfo evacuee,
			EvacueeScanHandler scanHandler
		)
		{
			_incidentId = incidentId;
			_incidentDeviceId = incidentDeviceId;
			_changes = new List<EvacueeInfo>();
			_scanDestID = new Guid().ToString();

			// Any id below 1 means no stored record, so 0 or -1 both open the form in New mode.
			var isNew = evacueeTraxId < 1;

			InitializeComponent();

			Icon = Resources.ApplicationIcon;

			// Head of family is the default.
			_ctrlSummary.Type = Resources.FamilyTypeHead;

			// View details
			_ctrlEvacueeInfo.Configure(Program.Config, _incidentId, externalIncidentId, defaultIncidentAssignmentId);
			_ctrlEvacueeInfo.EvacueeSelected += EvacueeSelectedHandler;

			var outputConfig = Program.Config.OutputConfig;

			// The "Print when finished" check box text.
			if (outputConfig.OutputType == TagOutputType.SmartCard)
			{
				_chkPrint.Text = Resources.LblEncodeCheckbox;
			}
			else
			{
				_chkPrint.Text = Resources.LblPrintCheckbox;
			}

			// Change the title of the dialog depending on user intent.
			if (isNew)
			{
				Text += " (New)";
				// A new registration takes the configured automatic-output default, while an edit
				// always starts with output off.
				_chkPrint.Checked = outputConfig.IsAutomatic;
			}
			else
			{
				Text += " (Edit)";
				_chkPrint.Checked = false;
			}

			// Load the current evacuee. Won't be null if came from scanning.
			if (evacuee != null)
			{
				_ctrlEvacueeInfo.LoadEvacuee(evacuee, evacuee.TraxID);
			}
			else
			{
				// Generate a new evacuee.
				EvacueeInfo person;

				if (isNew)
				{
					person = new EvacueeInfo();
					person.InitializePii(null);
				}
				else
				{
					person = DataHelper.CreateEvacueeInfo(_incidentId, evacueeTraxId, Program.Config);
				}

				// Only evacuees built here get this call; an evacuee passed in from a scan is
				// loaded as it is.
				person.SaveSourceTriageValues();

				_ctrlEvacueeInfo.LoadEvacuee(person, person.TraxID);
			}

			// Sets the initial Finish state here, because FieldChanged re-validates only once the
			// form is visible.
			_btnFinish.Enabled = _ctrlEvacueeInfo.ValidateUserData(false);
			_btnFinish.Click += _btnFinish_Click;
			_btnCancel.Click += _btnCancel_Click;
			_btnNext.Click += NavButtonClicked;
			_btnPrev.Click += NavButtonClicked;

			// Hook up event handlers for Evacuee control.
			_ctrlEvacueeInfo.FieldChanged += _ctrlEvacueeInfo_FieldChanged;
			_ctrlEvacueeInfo.TabChanged += _ctrlEvacueeInfo_TabChanged;

			_scanHandler = scanHandler;

			// Overrides default heading terminology for Priority Level/Acuity.
			CustomizeControls();
		}

		#region Headings

		/// <summary>
		/// Overrides form-wide terms, as determined by an AppRule setting.
		/// </summary>
		private void CustomizeControls()
		{
			// Tests a single flag bit: when it is clear the label reads "Priority", and when it is
			// set it reads "Acuity".
			if ((Program.Config.AppRules & AppRules.TriageLevelLabel) == 0)
			{
				_ctrlEvacueeInfo.TrackInfo.PriorityCodeLabel = "Priority";
			}
			else
			{
				_ctrlEvacueeInfo.TrackInfo.PriorityCodeLabel = "Acuity";
			}
		}
		#endregion Headings

		#region Scan handling

		public void EvacueeScanned(object sender, EvacueeScannedEventArgs e)
		{
			if (e.IsError)
			{
				// Re-enters this whole method on the UI thread. BeginInvoke returns at once, so
				// the scanner's thread is not held while the dialog is open.
				if (InvokeRequired)
				{
					// The message dialog is owned by this form, so it is shown on the UI thread.
					BeginInvoke((MethodInvoker)delegate { EvacueeScanned(sender, e); });
					return;
				}

				if (e.Error != null)
				{
					Trace.WriteLine(string.Format("{0}: Barcode parsing error - {1}", DateTime.Now, e.Error));
				}

				MessageForm.ShowMessage(
					this,
					e.ErrorMessage,
					e.ErrorCaption, 
					MessageBoxIcon.Exclamation);
			}
			else
			{
				if (InvokeRequired)
				{
					// Only the parsed evacuee is passed across to the UI thread, not the event
					// args.
					BeginInvoke(new EvacueeInfoDelegate(HandleSuccessfulScan), e.Evacuee);
				}
				else
				{
					HandleSuccessfulScan(e.Evacuee);
				}
			}
		}

		#endregion Scan handling


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Paired with Detach in OnClosed, so the form receives scans only while it is loaded
			// and not yet closed.
			_scanHandler.Attach(this);
		}


		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = _noClose;

			base.OnClosing(e);
		}


		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			_scanHandler.Detach(this);
		}


		// Scanning.
		private void HandleSuccessfulScan(EvacueeInfo evacuee)
		{
			// Scanning is only allowed for existing family members.
			if (SelectedTab == EvacueeInfoTab.Family)
			{
				// Add or change a family member.
				_ctrlEvacueeInfo.SelectFamilyMember(evacuee, true);
			}
			// Never allow overwriting of existing evacuee with scanned form.
			else if (_ctrlEvacueeInfo.CurrentEvacuee.TraxID > 0)
			{
				// A scanned evacuee never replaces a record that already has a TraxID.
				MessageForm.ShowMessage(
					this,
					Resources.MsgScanOnlyNew,
					Resources.CapWarning,
					MessageBoxIcon.Exclamation);
			}
			else
			{
				// Confirm overwriting of new evacuee.
				var result = MessageForm.Show(
                    this,
					string.Format(Resources.MsgConfirmOverwrite, Environment.NewLine),
					Resources.CapConfirmOverwrite,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);

				if (result == DialogResult.No)
				{
					return;
				}

				// Update evacuee information from the scanned form.
				_ctrlEvacueeInfo.UpdateFieldsFromEvacuee(evacuee);
			}
		}


		// Next (>) or Prev (<) tab button clicked.
		private void NavButtonClicked(object sender, EventArgs e)
		{
			// Both tab-changing buttons share this handler. Stepping past the first or last tab is
			// prevented only because TabChanged disables the button at each end.
			if (sender == _btnNext)
			{
				++_ctrlEvacueeInfo.SelectedTab;
			}
			else if (sender == _btnPrev)
			{
				--_ctrlEvacueeInfo.SelectedTab;
			}
		}


		// Required to enable/disable navigation buttons.
		private void _ctrlEvacueeInfo_TabChanged(object sender, TabChangedEventArgs args)
		{
			// With a TabCount of 4, index 0 disables Previous, indexes 1 and 2 enable both
			// buttons, and index 3 disables Next.
			int idx = (int)args.SelectedTab;

			if (idx < 1)
			{
				_btnPrev.Enabled = false;
				_btnNext.Enabled = true;
			}
			else if (idx < _ctrlEvacueeInfo.TabCount - 1)
			{
				_btnPrev.Enabled = true;
				_btnNext.Enabled = true;
			}
			else
			{
				_btnPrev.Enabled = true;
				_btnNext.Enabled = false;
			}
		}


		/// <summary>
		/// Test to see if there are other evacuees with the same identity code.
		/// </summary>
		/// <returns>False if there was some problem accessing the database.</returns>
		private bool TestIdentityCodes(EvacueeInfo evacuee, DbConnection c)
		{
			// Keep a strong reference.
			var evacuees = new EvacueeInfo[evacuee.FamilyMembers.Count + 1];
			// Collects a display string for each person whose code is already taken by a different
			// record.
			ICollection<string> list = new LinkedList<string>();

			// The head of the family sits at index 0 and the family members follow from index 1,
			// so all of them are checked in one pass.
			evacuees[0] = evacuee;
			
			evacuee.FamilyMembers.Values.CopyTo(evacuees, 1);

			// The lookups run inside this transaction. It is disposed at the end of the block
			// without a commit.
			using (DbTransaction transaction = c.BeginTransaction())
			{
				// Keep allocation and disposal to a minimum.
				var table = new TraxPersonTable { Transaction = transaction };

				foreach (var member in evacuees)
				{
					table.Clear();

					// FillBy doesn't return in some cases where we want existing records removed.
					table.FillByUniqueID(int.MinValue, member.IdentityCode);

					if (table.DataTable.Rows.Count > 0)
					{
						// Skip the evacuee being edited.
						if (member.TraxID < 1 || (member.TraxID > 0 && table[0].TraxID != member.TraxID))
						{
							// List evacuees that have the same identity code.
							list.Add(member.ToString());
						}
					}
				}
			}

			if (list.Count < 1)
			{
				return true;
			}

			// Offer to remedy by showing list of evacuees to delete.
			using (var dupeForm = new DisplayResultsForm("Duplicate Identity Codes"))
			{
				dupeForm.ButtonSize = Settings.Default.ButtonSize;
				dupeForm.Font = Settings.Default.ApplicationFont;

				dupeForm.Message = "The following evacuees have identity codes that are already in use.";
				dupeForm.AddResults(list);
				dupeForm.ShowDialog(this);
			}

			// Returns false only after duplicates have been shown. Database exceptions are not
			// caught here and pass up to the caller.
			return false;
		}


		#region Event Handlers

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			// Clears any block left by an earlier failed Finish, so Cancel can always close the
			// form.
			_noClose = false;
		}


		private void _btnFinish_Click(object sender, EventArgs e)
		{
			// Pushes the edited control values into the evacuee objects before they are checked
			// and saved.
			_ctrlEvacueeInfo.SaveFields();

			var vic = _ctrlEvacueeInfo.Evacuee;

			// Traffic will use the same connection from this point until the close of this method.
			ConnectionFactory cf = new ConnectionFactory("Incident");
			DbConnection cx = cf.Open();

			// Identity codes should not collide.
			try
			{
				_noClose = !TestIdentityCodes(vic, cx);
			}
			catch (Exception ex)
			{
				Trace.WriteLine("There was an error searching for duplicate IDs: " + ex.ToString());
				// When the duplicate check throws, it is treated as passed and saving goes ahead.
				_noClose = false;
			}

			// We're done, or something went wrong, so we won't close the form.
			if (_noClose)
			{
				cf.ReturnConnection(cx);
				return;
			}

			// Dealt with deleted members first.
			foreach (var member in _ctrlEvacueeInfo.FamilyMembersRemoved)
			{
				// Removed members are committed before the head of the family is saved.
				CommitEvacuee(member.Value, cx);
			}

			// Cancel's the operation. The database rejects null IDs.
			if (!CommitEvacuee(vic, cx) && vic.FamilyMembers.Count > 0 && vic.TraxID < 1)
			{
				// Reached only when the save failed for a new head of family who has members.
				// Detaching the members lets them still be committed on their own below.
				ErrorForm.ShowError(this, Resources.ErrNoParentSave, null);

				// Set the family member entities to null, they can't stand alone.
				foreach (var member in vic.FamilyMembers)
				{
					member.Value.Parent = null;
				}
			}

			// Family members may still be added to the database if they have
			// been added since the complete initialization of the parent evacuee.
			foreach (var member in vic.FamilyMembers)
			{
				// Members are committed whether or not the head saved. Each failure shows its own
				// error and leaves that member out of Changes.
				CommitEvacuee(member.Value, cx);
			}

			// Done.
			cf.ReturnConnection(cx);
		}


		private void EvacueeSelectedHandler(object sender, EvacueeSelectedEventArgs e)
		{
			// Any value other than true shows the family-member type.
			_ctrlSummary.Type = e.IsParent == true ? Resources.FamilyTypeHead : Resources.FamilyTypeMember;
		}


		private delegate void EvacueeInfoDelegate(EvacueeInfo evacuee);


		/// <summary>
		/// Save an evacuee by it's changes to the database.
		/// </summary>
		private bool CommitEvacuee(EvacueeInfo vic, DbConnection c)
		{
			// Kept outside the try block so that the catch and finally blocks can roll back and
			// dispose a transaction that has started.
			DbTransaction t = null;

			try
			{
				t = c.BeginTransaction();
				// Age is derived from the date of birth before every save.
				vic.SetAgeFromDOB();
				vic.Save(_incidentId, _incidentDeviceId, t);
				t.Commit();
			}
			catch (Exception ex)
			{
				if (t != null)
				{
					t.Rollback();
				}

				ErrorForm.ShowError(this, string.Format(Resources.ErrNoEvacueeSave, vic.Name, vic.IdentityCode), ex);

				return false;
			}
			finally
			{
				if (t != null)
				{
					t.Dispose();
				}
			}

			// Reached only after a commit succeeds, so Changes holds only people who were saved.
			_changes.Add(vic);
			return true;
		}


		private void _ctrlEvacueeInfo_FieldChanged(object sender, FieldChangedEventArgs args)
		{
			if (Visible)
			{
				_btnFinish.Enabled = _ctrlEvacueeInfo.ValidateUserData(false);
			}

			// The summary is updated even while the form is hidden, so it matches the values
			// loaded in the constructor.
			_ctrlSummary.SetField(args.Field, args.Value);
		}

		#endregion Event Handlers

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}


		/// <summary>
		/// Row 0 holds the summary, row 1 the information control, which takes the spare height,
		/// and row 2 the buttons. Column 0 takes the spare width, which pushes the buttons to the
		/// right. Enter triggers Finish and Escape triggers Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this._btnFinish = new Button();
			this._btnCancel = new Button();
			this._btnNext = new Button();
			this._btnPrev = new Button();
			this._tableMainLayout = new TableLayoutPanel();
			this._ctrlEvacueeInfo = new EvacueeInformationControl();
			this._ctrlSummary = new EvacueeSummaryControl();
			this._chkPrint = new CheckBox();
			this._tableMainLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// _btnFinish
			// 
			this._btnFinish.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnFinish.AutoSize = true;
			this._btnFinish.DialogResult = DialogResult.OK;
			this._btnFinish.Location = new Point(523, 458);
			this._btnFinish.Name = "_btnFinish";
			this._btnFinish.Size = Settings.Default.ButtonSize;
			this._btnFinish.TabIndex = 5;
			this._btnFinish.Text = "Finish";
			this._btnFinish.UseVisualStyleBackColor = true;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = DialogResult.Cancel;
			this._btnCancel.Location = new Point(629, 458);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = Settings.Default.ButtonSize;
			this._btnCancel.TabIndex = 6;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnNext
			// 
			this._btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnNext.AutoSize = true;
			this._btnNext.Location = new Point(405, 458);
			this._btnNext.Margin = new Padding(3, 3, 15, 3);
			this._btnNext.Name = "_btnNext";
			this._btnNext.Size = Settings.Default.ButtonSize;
			this._btnNext.TabIndex = 4;
			this._btnNext.Text = "Next >";
			this._btnNext.UseVisualStyleBackColor = true;
			// 
			// _btnPrev
			// 
			this._btnPrev.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._btnPrev.AutoSize = true;
			this._btnPrev.Enabled = false;
			this._btnPrev.Location = new Point(299, 458);
			this._btnPrev.Name = "_btnPrev";
			this._btnPrev.Size = Settings.Default.ButtonSize;
			this._btnPrev.TabIndex = 3;
			this._btnPrev.Text = "< Previous";
			this._btnPrev.UseVisualStyleBackColor = true;
			// 
			// _tableMainLayout
			// 
			this._tableMainLayout.AutoSize = true;
			this._tableMainLayout.ColumnCount = 5;
			this._tableMainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._tableMainLayout.ColumnStyles.Add(new ColumnStyle());
			this._tableMainLayout.ColumnStyles.Add(new ColumnStyle());
			this._tableMainLayout.ColumnStyles.Add(new ColumnStyle());
			this._tableMainLayout.ColumnStyles.Add(new ColumnStyle());
			this._tableMainLayout.Controls.Add(this._btnPrev, 1, 2);
			this._tableMainLayout.Controls.Add(this._ctrlEvacueeInfo, 0, 1);
			this._tableMainLayout.Controls.Add(this._btnNext, 2, 2);
			this._tableMainLayout.Controls.Add(this._ctrlSummary, 0, 0);
			this._tableMainLayout.Controls.Add(this._btnFinish, 3, 2);
			this._tableMainLayout.Controls.Add(this._btnCancel, 4, 2);
			this._tableMainLayout.Controls.Add(this._chkPrint, 0, 2);
			this._tableMainLayout.Dock = DockStyle.Fill;
			this._tableMainLayout.Location = new Point(5, 0);
			this._tableMainLayout.Name = "_tableMainLayout";
			this._tableMainLayout.RowCount = 3;
			this._tableMainLayout.RowStyles.Add(new RowStyle());
			this._tableMainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._tableMainLayout.RowStyles.Add(new RowStyle());
			this._tableMainLayout.Size = new Size(732, 511);
			this._tableMainLayout.TabIndex = 0;
			// 
			// _ctrlEvacueeInfo
			// 
			this._ctrlEvacueeInfo.AutoSize = true;
			this._ctrlEvacueeInfo.ButtonSize = Settings.Default.ButtonSize;
			this._tableMainLayout.SetColumnSpan(this._ctrlEvacueeInfo, 5);
			this._ctrlEvacueeInfo.Dock = DockStyle.Fill;
			this._ctrlEvacueeInfo.Location = new Point(3, 88);
			this._ctrlEvacueeInfo.Name = "_ctrlEvacueeInfo";
			this._ctrlEvacueeInfo.Size = new Size(726, 364);
			this._ctrlEvacueeInfo.TabIndex = 1;
			this._ctrlEvacueeInfo.TabSize = new Size(74, 27);
			// 
			// _ctrlSummary
			// 
			this._ctrlSummary.AutoSize = true;
			this._ctrlSummary.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._tableMainLayout.SetColumnSpan(this._ctrlSummary, 5);
			this._ctrlSummary.DOB = "";
			this._ctrlSummary.Dock = DockStyle.Fill;
			this._ctrlSummary.FirstName = null;
			this._ctrlSummary.Gender = "";
			this._ctrlSummary.ID = "";
			this._ctrlSummary.LastName = null;
			this._ctrlSummary.Location = new Point(3, 3);
			this._ctrlSummary.MiddleName = null;
			this._ctrlSummary.Name = "_ctrlSummary";
			this._ctrlSummary.Role = "";
			this._ctrlSummary.Size = new Size(726, 79);
			this._ctrlSummary.TabIndex = 0;
			this._ctrlSummary.TabStop = false;
			this._ctrlSummary.Type = "";
			// 
			// _chkPrint
			// 
			this._chkPrint.Anchor = AnchorStyles.Left;
			this._chkPrint.AutoSize = true;
			this._chkPrint.Location = new Point(3, 472);
			this._chkPrint.Name = "_chkPrint";
			this._chkPrint.Size = new Size(147, 22);
			this._chkPrint.TabIndex = 2;
			this._chkPrint.Text = "Print when finished";
			this._chkPrint.UseVisualStyleBackColor = true;
			// 
			// EvacueeForm
			// 
			this.AcceptButton = this._btnFinish;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(742, 516);
			this.Controls.Add(this._tableMainLayout);
			this.DoubleBuffered = true;
			this.Font = Settings.Default.ApplicationFont;
			this.Margin = new Padding(4, 5, 4, 5);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(640, 480);
			this.Name = "EvacueeForm";
			this.Padding = new Padding(5, 0, 5, 5);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Evacuee Registration Information";
			this._tableMainLayout.ResumeLayout(false);
			this._tableMainLayout.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Designer
	}
}
