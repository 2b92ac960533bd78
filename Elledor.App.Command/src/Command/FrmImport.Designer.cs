namespace Elledor.App.Command
{
   partial class FrmImport
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImport));
         this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
         this._lblImportFrom = new System.Windows.Forms.Label();
         this._btnBrowse = new System.Windows.Forms.Button();
         this._txtImportPath = new System.Windows.Forms.TextBox();
         this._dlgImportFile = new System.Windows.Forms.OpenFileDialog();
         this._tableMainLayout.SuspendLayout();
         this.SuspendLayout();
         // 
         // _tableMainLayout
         // 
         this._tableMainLayout.AutoSize = true;
         this._tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._tableMainLayout.ColumnCount = 3;
         this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._tableMainLayout.Controls.Add(this._lblImportFrom, 0, 0);
         this._tableMainLayout.Controls.Add(this._btnBrowse, 2, 0);
         this._tableMainLayout.Controls.Add(this._txtImportPath, 1, 0);
         this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
         this._tableMainLayout.Location = new System.Drawing.Point(5, 65);
         this._tableMainLayout.Name = "_tableMainLayout";
         this._tableMainLayout.RowCount = 2;
         this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this._tableMainLayout.Size = new System.Drawing.Size(527, 34);
         this._tableMainLayout.TabIndex = 1;
         // 
         // _lblImportFrom
         // 
         this._lblImportFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this._lblImportFrom.AutoSize = true;
         this._lblImportFrom.Location = new System.Drawing.Point(3, 8);
         this._lblImportFrom.Name = "_lblImportFrom";
         this._lblImportFrom.Size = new System.Drawing.Size(86, 17);
         this._lblImportFrom.TabIndex = 0;
         this._lblImportFrom.Text = "Import From";
         // 
         // _btnBrowse
         // 
         this._btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.None;
         this._btnBrowse.Location = new System.Drawing.Point(494, 3);
         this._btnBrowse.Name = "_btnBrowse";
         this._btnBrowse.Size = new System.Drawing.Size(30, 27);
         this._btnBrowse.TabIndex = 1;
         this._btnBrowse.Text = "...";
         this._btnBrowse.UseVisualStyleBackColor = true;
         this._btnBrowse.Click += new System.EventHandler(this._btnBrowse_Click);
         // 
         // _txtImportPath
         // 
         this._txtImportPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this._txtImportPath.Location = new System.Drawing.Point(95, 4);
         this._txtImportPath.Name = "_txtImportPath";
         this._txtImportPath.ReadOnly = true;
         this._txtImportPath.Size = new System.Drawing.Size(393, 24);
         this._txtImportPath.TabIndex = 2;
         // 
         // _dlgImportFile
         // 
         this._dlgImportFile.FileName = "openFileDialog1";
         this._dlgImportFile.Filter = "Command Export Files|*.cex;*.xml|All Files|*.*";
         this._dlgImportFile.RestoreDirectory = true;
         this._dlgImportFile.SupportMultiDottedExtensions = true;
         this._dlgImportFile.Title = "Select File to Import";
         // 
         // FrmImport
         // 
         this.ClientSize = new System.Drawing.Size(537, 104);
         this.Controls.Add(this._tableMainLayout);
         this.Font = new System.Drawing.Font("Tahoma", 10F);
         this.HeaderImage = global::Elledor.App.Command.Properties.Resources.FormTitles_importIncident;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
         this.MinimumSize = new System.Drawing.Size(553, 140);
         this.Name = "FrmImport";
         this.ShowIcon = true;
         this.Text = "COMMAND";
         this.Controls.SetChildIndex(this._tableMainLayout, 0);
         this._tableMainLayout.ResumeLayout(false);
         this._tableMainLayout.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
      private System.Windows.Forms.Label _lblImportFrom;
      private System.Windows.Forms.Button _btnBrowse;
      private System.Windows.Forms.TextBox _txtImportPath;
      private System.Windows.Forms.OpenFileDialog _dlgImportFile;
   }
}
