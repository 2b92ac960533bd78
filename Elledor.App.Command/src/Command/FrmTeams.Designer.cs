namespace Elledor.App.Command
{
	partial class FrmTeams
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTeams));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.teamEditLandscape1 = new Elledor.UIControls.Windows.UserControls.Incident.TeamEditLandscape();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnSave = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnBack = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tabControl1.Location = new System.Drawing.Point(14, 67);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(397, 259);
			this.tabControl1.TabIndex = 4;
			this.tabControl1.TabStop = false;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.teamEditLandscape1);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Margin = new System.Windows.Forms.Padding(4);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(4);
			this.tabPage1.Size = new System.Drawing.Size(389, 230);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "ADD";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// teamEditLandscape1
			// 
			this.teamEditLandscape1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.teamEditLandscape1.Font = new System.Drawing.Font("Tahoma", 11F);
			this.teamEditLandscape1.IncidentID = int.MinValue;
			this.teamEditLandscape1.Location = new System.Drawing.Point(4, 4);
			this.teamEditLandscape1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.teamEditLandscape1.Name = "teamEditLandscape1";
			this.teamEditLandscape1.Size = new System.Drawing.Size(381, 222);
			this.teamEditLandscape1.TabIndex = 0;
			this.teamEditLandscape1.Values = null;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "spacer.ico");
			this.imageList1.Images.SetKeyName(1, "assignments_3.gif");
			// 
			// btnSave
			// 
			this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSave.IsMouseDown = false;
			this.btnSave.IsMouseOver = false;
			this.btnSave.Location = new System.Drawing.Point(63, 8);
			this.btnSave.Name = "btnSave";
			this.btnSave.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnSave_On;
			this.btnSave.Size = new System.Drawing.Size(42, 52);
			this.btnSave.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnSave_Off;
			this.btnSave.TabIndex = 12;
			this.btnSave.Text = "rolloverButton1";
			this.btnSave.Click += new System.EventHandler(this.tsbSave_Click);
			// 
			// btnBack
			// 
			this.btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnBack.IsMouseDown = false;
			this.btnBack.IsMouseOver = false;
			this.btnBack.Location = new System.Drawing.Point(14, 8);
			this.btnBack.Name = "btnBack";
			this.btnBack.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnBack_On;
			this.btnBack.Size = new System.Drawing.Size(42, 52);
			this.btnBack.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnBack_Off;
			this.btnBack.TabIndex = 11;
			this.btnBack.Text = "rolloverButton1";
			this.btnBack.Click += new System.EventHandler(this.tsbCancel_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(111, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(300, 52);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 13;
			this.pictureBox1.TabStop = false;
			// 
			// FrmTeams
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(423, 337);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmTeams";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "COMMAND";
			this.Load += new System.EventHandler(this.FrmTeams_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmTeams_KeyPress);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ImageList imageList1;
		private Elledor.UIControls.Windows.UserControls.Incident.TeamEditLandscape teamEditLandscape1;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnSave;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnBack;
		private System.Windows.Forms.PictureBox pictureBox1;
	}
}
