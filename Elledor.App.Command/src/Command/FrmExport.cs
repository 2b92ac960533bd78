/*
 * Lists the incidents loaded for application code "C" and lets the user find one by description,
 * choose a compression format and pick a target file. It then exports the selected incident
 * through a modal progress dialog. The list is filled once in the constructor, and typing in the
 * search box only enables Search. Save either runs a search (when the search box has focus) or
 * checks the selection and path and then starts the export. ExportFormat is read from the radio
 * buttons each time it is asked for, and UseFormatSelector only shows or hides them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.Command
{
	internal partial class FrmExport : FrmGeneric
	{
		public FrmExport()
		{
			InitializeComponent();

			// Its DataTable is disposed in the finally block even if filling fails, so each list
			// item keeps its own copies of the values it shows.
			var incidentTable = new IncidentTable();
			try
			{
				incidentTable.FillByApplicationCode("C", IncidentTable.IncidentColumn.Name, false);

				for (int i = 0; i < incidentTable.DataTable.Rows.Count; ++i)
				{
					var lvItem = new IncidentListViewItem(incidentTable[i]);
					_lvIncidents.Items.Add(lvItem);
				}
			}
			finally
			{
				incidentTable.DataTable.Dispose();
			}

			UIHelper.AutoResizeListViewColumns(_lvIncidents);
		}

		[Category("Export Attributes"),
		DefaultValue(ImportExportFormat.GZip),
		Description("Selects the format to use when the data is exported.")]
		public ImportExportFormat ExportFormat
		{
			get
			{
				// BZip2 is tested first and Uncompressed is the fallback, so with no button
				// checked the result is Uncompressed.
				if (_btnFormatBzip2.Checked)
				{
					return ImportExportFormat.BZip2;
				}

				return _btnFormatGzip.Checked ? ImportExportFormat.GZip : ImportExportFormat.Uncompressed;
			}
			set
			{
				switch (value)
				{
					case ImportExportFormat.BZip2:
						_btnFormatBzip2.Checked = true;
						break;
					case ImportExportFormat.GZip:
						_btnFormatGzip.Checked = true;
						break;
					case ImportExportFormat.Uncompressed:
						_btnFormatUncompressed.Checked = true;
						break;
				}
			}
		}

		private bool _useFormatSelector = true;
		[Category("Appearance"),
		Description("Whether the form should display a format selector to the user."),
		DefaultValue(true)]
		public bool UseFormatSelector
		{
			get
			{
				return _useFormatSelector;
			}
			set
			{
				// Hiding the group leaves the checked button unchanged, so ExportFormat still
				// returns that choice (GZip by default) while the selector is hidden.
				if (value != _useFormatSelector)
				{
					_grpFormats.Visible = value;
					_useFormatSelector = value;
				}
			}
		}

		protected override void OnLabelFontChanged(EventArgs e)
		{
			base.OnLabelFontChanged(e);

			_lblExportPath.Font = LabelFont;
			_lblIncidents.Font = LabelFont;
			_grpFormats.Font = LabelFont;
		}

		private void _btnSearch_Click(object sender, EventArgs e)
		{
			if (_txtIncidents.Text.Length > 0)
			{
				var incidentItems = new System.Collections.Generic.List<IncidentListViewItem>();
				if (_lvIncidents.Items != null)
				{
					foreach (ListViewItem lvItem in _lvIncidents.Items)
					{
						incidentItems.Add((IncidentListViewItem)lvItem);
					}
				}

				// The search starts just after the selected item so repeated clicks step through
				// the matches; with 5 items and item 4 selected, i becomes 5 and wraps to 0.
				int i = 0;
				if (_lvIncidents.SelectedIndices != null && _lvIncidents.SelectedIndices.Count > 0)
				{
					i = _lvIncidents.SelectedIndices[0] + 1;
					if (i >= _lvIncidents.Items.Count)
					{
						i = 0;
					}
				}

				// This is a case-insensitive substring match on Description; the copied list keeps
				// the ListView order, so the index found addresses the same item in _lvIncidents.
				int index = incidentItems.FindIndex(i, s => s.Description.ToLower().Contains(_txtIncidents.Text.ToLower()));
				if (index < 0 && i > 0)
				{
					// If the FindIndex did not find anything, rerun the search from the top
					index = incidentItems.FindIndex(0, s => s.Description.ToLower().Contains(_txtIncidents.Text.ToLower()));
				}

				if (index >= 0)
				{
					_lvIncidents.Items[index].Selected = true;
					_lvIncidents.Items[index].EnsureVisible();
					_lvIncidents.Focus();
				}
			}
		}

		private void _txtIncidents_TextChanged(object sender, EventArgs e)
		{
			_btnSearch.Enabled = _txtIncidents.Text.Length > 0;
		}

		protected override void OnSaveClicked()
		{
			base.OnSaveClicked();

			// Reset the DialogResult so the dialog stays open after Save is clicked.
			DialogResult = DialogResult.None;

			if (_txtIncidents.Focused)
			{
				// Perform a search if the user is typing in the search edit box.
				_btnSearch_Click(_btnSearch, EventArgs.Empty);
			}
			else
			{
				// If the user clicks on Save and it's not from searching, check to make sure at least one incident is selected
				if (_lvIncidents.SelectedItems.Count < 1)
				{
					MessageForm.ShowMessage(this, "You must first select an incident to export.", "No Incident Selected", MessageBoxIcon.Exclamation);
				}
				else
				{
					// An empty path prompts for a file; cancelling returns with the form still
					// open and nothing exported.
					if (_txtExportPath.Text.Length < 1)
					{
						if (_dlgSelectPath.ShowDialog(this) != DialogResult.OK)
						{
							return;
						}
					}

					_txtExportPath.Text = _dlgSelectPath.FileName;

					var selected = (IncidentListViewItem)_lvIncidents.SelectedItems[0];
					// The progress dialog starts the export once it is shown, and ShowDialog
					// blocks here until it closes.
					using (var frmProgress = new FrmExportProgress(_txtExportPath.Text, selected.IncidentId, ExportFormat))
					{
						frmProgress.ShowDialog(this);
					}
				}
			}
		}

		private void _btnBrowse_Click(object sender, EventArgs e)
		{
			// Make sure the user selects a file
			if (_dlgSelectPath.ShowDialog(this) == DialogResult.OK)
			{
				_txtExportPath.Text = _dlgSelectPath.FileName;
			}
		}
	}
}
