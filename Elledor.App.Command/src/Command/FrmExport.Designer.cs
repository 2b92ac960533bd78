namespace Elledor.App.Command
{
	partial class FrmExport
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExport));
			this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
			this._lblIncidents = new System.Windows.Forms.Label();
			this._lblExportPath = new System.Windows.Forms.Label();
			this._btnSearch = new System.Windows.Forms.Button();
			this._btnBrowse = new System.Windows.Forms.Button();
			this._txtExportPath = new System.Windows.Forms.TextBox();
			this._txtIncidents = new System.Windows.Forms.TextBox();
			this._lvIncidents = new System.Windows.Forms.ListView();
			this._colName = new System.Windows.Forms.ColumnHeader();
			this._colRunNumber = new System.Windows.Forms.ColumnHeader();
			this._colStartDate = new System.Windows.Forms.ColumnHeader();
			this._colEndDate = new System.Windows.Forms.ColumnHeader();
			this._colTraining = new System.Windows.Forms.ColumnHeader();
			this._grpFormats = new System.Windows.Forms.GroupBox();
			this._flowFormatLayout = new System.Windows.Forms.FlowLayoutPanel();
			this._btnFormatGzip = new System.Windows.Forms.RadioButton();
			this._btnFormatBzip2 = new System.Windows.Forms.RadioButton();
			this._btnFormatUncompressed = new System.Windows.Forms.RadioButton();
			this._dlgSelectPath = new System.Windows.Forms.SaveFileDialog();
			this._tableMainLayout.SuspendLayout();
			this._grpFormats.SuspendLayout();
			this._flowFormatLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tableMainLayout
			// 
			this._tableMainLayout.AutoSize = true;
			this._tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tableMainLayout.ColumnCount = 6;
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableMainLayout.Controls.Add(this._lblIncidents, 0, 0);
			this._tableMainLayout.Controls.Add(this._txtIncidents, 1, 0);
			this._tableMainLayout.Controls.Add(this._lvIncidents, 0, 3);
			this._tableMainLayout.Controls.Add(this._grpFormats, 0, 2);
			this._tableMainLayout.Controls.Add(this._lblExportPath, 0, 1);
			this._tableMainLayout.Controls.Add(this._txtExportPath, 1, 1);
			this._tableMainLayout.Controls.Add(this._btnSearch, 5, 0);
			this._tableMainLayout.Controls.Add(this._btnBrowse, 5, 1);
			this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tableMainLayout.Location = new System.Drawing.Point(5, 65);
			this._tableMainLayout.Name = "_tableMainLayout";
			this._tableMainLayout.RowCount = 4;
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableMainLayout.Size = new System.Drawing.Size(724, 194);
			this._tableMainLayout.TabIndex = 1;
			// 
			// _lblIncidents
			// 
			this._lblIncidents.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblIncidents.AutoSize = true;
			this._lblIncidents.Location = new System.Drawing.Point(3, 8);
			this._lblIncidents.Name = "_lblIncidents";
			this._lblIncidents.Size = new System.Drawing.Size(63, 17);
			this._lblIncidents.TabIndex = 1;
			this._lblIncidents.Text = "Incidents";
			// 
			// _lblExportPath
			// 
			this._lblExportPath.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._lblExportPath.AutoSize = true;
			this._lblExportPath.Location = new System.Drawing.Point(3, 41);
			this._lblExportPath.Name = "_lblExportPath";
			this._lblExportPath.Size = new System.Drawing.Size(82, 17);
			this._lblExportPath.TabIndex = 2;
			this._lblExportPath.Text = "Export Path";
			// 
			// _btnSearch
			// 
			this._btnSearch.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._btnSearch.Enabled = false;
			this._btnSearch.Location = new System.Drawing.Point(635, 3);
			this._btnSearch.Name = "_btnSearch";
			this._btnSearch.Size = new System.Drawing.Size(86, 27);
			this._btnSearch.TabIndex = 3;
			this._btnSearch.Text = "Search";
			this._btnSearch.UseVisualStyleBackColor = true;
			this._btnSearch.Click += new System.EventHandler(this._btnSearch_Click);
			// 
			// _btnBrowse
			// 
			this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._btnBrowse.Location = new System.Drawing.Point(663, 36);
			this._btnBrowse.Name = "_btnBrowse";
			this._btnBrowse.Size = new System.Drawing.Size(30, 27);
			this._btnBrowse.TabIndex = 4;
			this._btnBrowse.Text = "...";
			this._btnBrowse.UseVisualStyleBackColor = true;
			this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
			// 
			// _txtExportPath
			// 
			this._txtExportPath.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._tableMainLayout.SetColumnSpan(this._txtExportPath, 4);
			this._txtExportPath.Enabled = false;
			this._txtExportPath.Location = new System.Drawing.Point(91, 37);
			this._txtExportPath.Name = "_txtExportPath";
			this._txtExportPath.ReadOnly = true;
			this._txtExportPath.Size = new System.Drawing.Size(538, 24);
			this._txtExportPath.TabIndex = 6;
			// 
			// _txtIncidents
			// 
			this._txtIncidents.AcceptsReturn = true;
			this._txtIncidents.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._tableMainLayout.SetColumnSpan(this._txtIncidents, 4);
			this._txtIncidents.Location = new System.Drawing.Point(91, 4);
			this._txtIncidents.Name = "_txtIncidents";
			this._txtIncidents.Size = new System.Drawing.Size(538, 24);
			this._txtIncidents.TabIndex = 7;
			this._txtIncidents.TextChanged += new System.EventHandler(this._txtIncidents_TextChanged);
			// 
			// _lvIncidents
			// 
			this._lvIncidents.AllowColumnReorder = true;
			this._lvIncidents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this._colName,
				this._colRunNumber,
				this._colStartDate,
				this._colEndDate,
				this._colTraining});
			this._tableMainLayout.SetColumnSpan(this._lvIncidents, 6);
			this._lvIncidents.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lvIncidents.FullRowSelect = true;
			this._lvIncidents.HideSelection = false;
			this._lvIncidents.Location = new System.Drawing.Point(3, 125);
			this._lvIncidents.MultiSelect = false;
			this._lvIncidents.Name = "_lvIncidents";
			this._lvIncidents.Size = new System.Drawing.Size(718, 66);
			this._lvIncidents.TabIndex = 8;
			this._lvIncidents.UseCompatibleStateImageBehavior = false;
			this._lvIncidents.View = System.Windows.Forms.View.Details;
			// 
			// _colName
			// 
			this._colName.Text = "Description";
			this._colName.Width = 91;
			// 
			// _colRunNumber
			// 
			this._colRunNumber.Text = "Run Number";
			this._colRunNumber.Width = 101;
			// 
			// _colStartDate
			// 
			this._colStartDate.Text = "Start Date";
			this._colStartDate.Width = 90;
			// 
			// _colEndDate
			// 
			this._colEndDate.Text = "End Date";
			this._colEndDate.Width = 84;
			// 
			// _colTraining
			// 
			this._colTraining.Text = "Training";
			this._colTraining.Width = 110;
			// 
			// _grpFormats
			// 
			this._grpFormats.AutoSize = true;
			this._grpFormats.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tableMainLayout.SetColumnSpan(this._grpFormats, 6);
			this._grpFormats.Controls.Add(this._flowFormatLayout);
			this._grpFormats.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grpFormats.Location = new System.Drawing.Point(3, 69);
			this._grpFormats.Name = "_grpFormats";
			this._grpFormats.Size = new System.Drawing.Size(718, 50);
			this._grpFormats.TabIndex = 9;
			this._grpFormats.TabStop = false;
			this._grpFormats.Text = "Format";
			// 
			// _flowFormatLayout
			// 
			this._flowFormatLayout.AutoSize = true;
			this._flowFormatLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._flowFormatLayout.Controls.Add(this._btnFormatGzip);
			this._flowFormatLayout.Controls.Add(this._btnFormatBzip2);
			this._flowFormatLayout.Controls.Add(this._btnFormatUncompressed);
			this._flowFormatLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this._flowFormatLayout.Font = new System.Drawing.Font("Tahoma", 10F);
			this._flowFormatLayout.Location = new System.Drawing.Point(3, 20);
			this._flowFormatLayout.Name = "_flowFormatLayout";
			this._flowFormatLayout.Size = new System.Drawing.Size(712, 27);
			this._flowFormatLayout.TabIndex = 0;
			// 
			// _btnFormatGzip
			// 
			this._btnFormatGzip.AutoSize = true;
			this._btnFormatGzip.Checked = true;
			this._btnFormatGzip.Location = new System.Drawing.Point(3, 3);
			this._btnFormatGzip.Name = "_btnFormatGzip";
			this._btnFormatGzip.Size = new System.Drawing.Size(53, 21);
			this._btnFormatGzip.TabIndex = 0;
			this._btnFormatGzip.TabStop = true;
			this._btnFormatGzip.Text = "GZip";
			this._btnFormatGzip.UseVisualStyleBackColor = true;
			// 
			// _btnFormatBzip2
			// 
			this._btnFormatBzip2.AutoSize = true;
			this._btnFormatBzip2.Location = new System.Drawing.Point(62, 3);
			this._btnFormatBzip2.Name = "_btnFormatBzip2";
			this._btnFormatBzip2.Size = new System.Drawing.Size(60, 21);
			this._btnFormatBzip2.TabIndex = 1;
			this._btnFormatBzip2.TabStop = true;
			this._btnFormatBzip2.Text = "BZip2";
			this._btnFormatBzip2.UseVisualStyleBackColor = true;
			// 
			// _btnFormatUncompressed
			// 
			this._btnFormatUncompressed.AutoSize = true;
			this._btnFormatUncompressed.Location = new System.Drawing.Point(128, 3);
			this._btnFormatUncompressed.Name = "_btnFormatUncompressed";
			this._btnFormatUncompressed.Size = new System.Drawing.Size(117, 21);
			this._btnFormatUncompressed.TabIndex = 2;
			this._btnFormatUncompressed.TabStop = true;
			this._btnFormatUncompressed.Text = "Uncompressed";
			this._btnFormatUncompressed.UseVisualStyleBackColor = true;
			// 
			// _dlgSelectPath
			// 
			this._dlgSelectPath.DefaultExt = "cex";
			this._dlgSelectPath.Filter = "Command Export Files|*.cex;*.xml";
			this._dlgSelectPath.RestoreDirectory = true;
			this._dlgSelectPath.SupportMultiDottedExtensions = true;
			this._dlgSelectPath.Title = "Select Export File";
			// 
			// FrmExport
			// 
			this.ClientSize = new System.Drawing.Size(734, 264);
			this.Controls.Add(this._tableMainLayout);
			this.Font = new System.Drawing.Font("Tahoma", 10F);
			this.HeaderImage = Properties.Resources.FormTitles_exportIncident;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.MinimumSize = new System.Drawing.Size(750, 300);
			this.Name = "FrmExport";
			this.ShowIcon = true;
			this.Controls.SetChildIndex(this._tableMainLayout, 0);
			this._tableMainLayout.ResumeLayout(false);
			this._tableMainLayout.PerformLayout();
			this._grpFormats.ResumeLayout(false);
			this._grpFormats.PerformLayout();
			this._flowFormatLayout.ResumeLayout(false);
			this._flowFormatLayout.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
		private System.Windows.Forms.Label _lblIncidents;
		private System.Windows.Forms.Label _lblExportPath;
		private System.Windows.Forms.Button _btnSearch;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.TextBox _txtExportPath;
		private System.Windows.Forms.TextBox _txtIncidents;
		private System.Windows.Forms.SaveFileDialog _dlgSelectPath;
		private System.Windows.Forms.ListView _lvIncidents;
		private System.Windows.Forms.ColumnHeader _colName;
		private System.Windows.Forms.ColumnHeader _colRunNumber;
		private System.Windows.Forms.ColumnHeader _colStartDate;
		private System.Windows.Forms.ColumnHeader _colEndDate;
		private System.Windows.Forms.ColumnHeader _colTraining;
		private System.Windows.Forms.GroupBox _grpFormats;
		private System.Windows.Forms.FlowLayoutPanel _flowFormatLayout;
		private System.Windows.Forms.RadioButton _btnFormatGzip;
		private System.Windows.Forms.RadioButton _btnFormatBzip2;
		private System.Windows.Forms.RadioButton _btnFormatUncompressed;
	}
}
