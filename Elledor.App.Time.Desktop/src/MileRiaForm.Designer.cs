using Elledor.Common.Time.Desktop.Ui;

namespace Elledor.App.Time.Desktop {
	public partial class MileRiaForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._timeSettings = new TimeSettingsControl();
			this.SuspendLayout();
			// 
			// _timeSettings
			// 
			this._timeSettings.AutoSize = true;
			this._timeSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._timeSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this._timeSettings.Location = new System.Drawing.Point(0, 0);
			this._timeSettings.Name = "_timeSettings";
			this._timeSettings.Size = new System.Drawing.Size(513, 466);
			this._timeSettings.TabIndex = 0;
			// 
			// MileRiaForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(513, 466);
			this.Controls.Add(this._timeSettings);
			this.Name = "MileRiaForm";
			this.Text = "Time Service Settings";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private TimeSettingsControl _timeSettings;
	}
}
