namespace Elledor.UIControls.Windows.Forms
{
	partial class FrmGeneric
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
		protected override void Dispose ( bool disposing )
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
		void InitializeComponent ()
		{
			_header = new FormHeader();
			SuspendLayout();
			_header.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			_header.Dock = System.Windows.Forms.DockStyle.Top;
			_header.Font = Properties.Settings.Default.DialogHeaderFont;
			_header.Image = null;
			_header.Location = new System.Drawing.Point(5, 5);
			_header.Name = "_header";
			_header.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
			_header.Size = new System.Drawing.Size(390, 60);
			_header.TabIndex = 0;
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			ClientSize = new System.Drawing.Size(400, 327);
			Controls.Add(_header);
			Font = Properties.Settings.Default.DialogFont;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FrmGeneric";
			Padding = new System.Windows.Forms.Padding(5);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "COMMAND";
			ResumeLayout(false);
		}
		#endregion

		private FormHeader _header;
	}
}
