namespace Elledor.App.Command
{
	partial class FrmExportProgress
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExportProgress));
			this.SuspendLayout();
			// 
			// FrmExportProgress
			// 
			this.ClientSize = new System.Drawing.Size(374, 144);
			this.HeaderImage = Properties.Resources.FormTitles_exportIncident;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmExportProgress";
			this.ShowIcon = true;
			this.Text = "COMMAND";
			this.ResumeLayout(false);
		}
	}
}
