namespace Elledor.App.Command
{
	partial class FrmImportExportProgress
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportExportProgress));
			this._lblProgress = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _lblProgress
			// 
			this._lblProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lblProgress.Location = new System.Drawing.Point(5, 65);
			this._lblProgress.Name = "_lblProgress";
			this._lblProgress.Size = new System.Drawing.Size(364, 74);
			this._lblProgress.TabIndex = 1;
			this._lblProgress.Text = "Initializing...";
			this._lblProgress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// FrmImportExportProgress
			// 
			this.ClientSize = new System.Drawing.Size(374, 144);
			this.Controls.Add(this._lblProgress);
			this.Font = new System.Drawing.Font("Tahoma", 10F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.MinimumSize = new System.Drawing.Size(390, 180);
			this.Name = "FrmImportExportProgress";
			this.ShowIcon = true;
			this.ShowSaveButton = false;
			this.Text = "COMMAND";
			this.Controls.SetChildIndex(this._lblProgress, 0);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Label _lblProgress;
	}
}
