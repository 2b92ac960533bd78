namespace Elledor.App.Command
{
	partial class FrmImportProgress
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportProgress));
			this.SuspendLayout();
			// 
			// FrmImportProgress
			// 
			this.ClientSize = new System.Drawing.Size(374, 144);
			this.HeaderImage = global::Elledor.App.Command.Properties.Resources.FormTitles_importIncident;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmImportProgress";
			this.ShowIcon = true;
			this.Text = "COMMAND";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
