namespace Elledor.UIControls.Windows.Forms
{
	partial class FrmServerTest
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			this._ctrlTester = new Elledor.UIControls.Windows.Forms.ServerTestControl();
			this.SuspendLayout();
			// 
			// _ctrlTester
			// 
			this._ctrlTester.AutoSize = true;
			this._ctrlTester.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ctrlTester.Location = new System.Drawing.Point(5, 70);
			this._ctrlTester.Name = "_ctrlTester";
			this._ctrlTester.Size = new System.Drawing.Size(390, 96);
			this._ctrlTester.TabIndex = 1;
			// 
			// FrmServerTest
			// 
			this.ClientSize = new System.Drawing.Size(400, 171);
			this.Controls.Add(this._ctrlTester);
            this.HeaderImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.FormTitles_testserver;
            this.Name = "FrmServerTest";
			this.ShowSaveButton = false;
			this.Controls.SetChildIndex(this._ctrlTester, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        private ServerTestControl _ctrlTester;
	}
}
