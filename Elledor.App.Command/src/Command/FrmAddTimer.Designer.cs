namespace Elledor.App.Command
{
    partial class FrmAddTimer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddTimer));
            this._lblTime = new System.Windows.Forms.Label();
            this._nudTime = new System.Windows.Forms.NumericUpDown();
            this._nudWarning1 = new System.Windows.Forms.NumericUpDown();
            this._lblWarning1 = new System.Windows.Forms.Label();
            this._nudWarning2 = new System.Windows.Forms.NumericUpDown();
            this._lblWarning2 = new System.Windows.Forms.Label();
            this._lblNote = new System.Windows.Forms.Label();
            this._txtNote = new System.Windows.Forms.TextBox();
            this._btnSave = new Elledor.UIControls.Windows.Controls.RolloverButton();
            this._btnBack = new Elledor.UIControls.Windows.Controls.RolloverButton();
            this._pbxHeader = new System.Windows.Forms.PictureBox();
            this._chkAlarm = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._nudTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudWarning1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudWarning2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbxHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblTime
            // 
            this._lblTime.AutoSize = true;
            this._lblTime.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTime.Location = new System.Drawing.Point(11, 65);
            this._lblTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblTime.Name = "_lblTime";
            this._lblTime.Size = new System.Drawing.Size(150, 17);
            this._lblTime.TabIndex = 3;
            this._lblTime.Text = "Total Time (Minutes)";
            // 
            // _nudTime
            // 
            this._nudTime.Location = new System.Drawing.Point(33, 87);
            this._nudTime.Margin = new System.Windows.Forms.Padding(4);
            this._nudTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudTime.Name = "_nudTime";
            this._nudTime.Size = new System.Drawing.Size(107, 26);
            this._nudTime.TabIndex = 0;
            this._nudTime.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this._nudTime.Leave += new System.EventHandler(this._nudTime_Leave);
            // 
            // _nudWarning1
            // 
            this._nudWarning1.Location = new System.Drawing.Point(195, 87);
            this._nudWarning1.Margin = new System.Windows.Forms.Padding(4);
            this._nudWarning1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudWarning1.Name = "_nudWarning1";
            this._nudWarning1.Size = new System.Drawing.Size(107, 26);
            this._nudWarning1.TabIndex = 1;
            this._nudWarning1.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._nudWarning1.Leave += new System.EventHandler(this._nudWarning1_Leave);
            this._nudWarning1.Enter += new System.EventHandler(this._nudWarning1_Enter);
            // 
            // _lblWarning1
            // 
            this._lblWarning1.AutoSize = true;
            this._lblWarning1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblWarning1.Location = new System.Drawing.Point(167, 65);
            this._lblWarning1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblWarning1.Name = "_lblWarning1";
            this._lblWarning1.Size = new System.Drawing.Size(162, 17);
            this._lblWarning1.TabIndex = 4;
            this._lblWarning1.Text = "1st Warning (Minutes)";
            // 
            // _nudWarning2
            // 
            this._nudWarning2.Location = new System.Drawing.Point(357, 87);
            this._nudWarning2.Margin = new System.Windows.Forms.Padding(4);
            this._nudWarning2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudWarning2.Name = "_nudWarning2";
            this._nudWarning2.Size = new System.Drawing.Size(107, 26);
            this._nudWarning2.TabIndex = 2;
            this._nudWarning2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudWarning2.Enter += new System.EventHandler(this._nudWarning2_Enter);
            // 
            // _lblWarning2
            // 
            this._lblWarning2.AutoSize = true;
            this._lblWarning2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblWarning2.Location = new System.Drawing.Point(330, 65);
            this._lblWarning2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblWarning2.Name = "_lblWarning2";
            this._lblWarning2.Size = new System.Drawing.Size(167, 17);
            this._lblWarning2.TabIndex = 5;
            this._lblWarning2.Text = "2nd Warning (Minutes)";
            // 
            // _lblNote
            // 
            this._lblNote.AutoSize = true;
            this._lblNote.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNote.Location = new System.Drawing.Point(11, 117);
            this._lblNote.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblNote.Name = "_lblNote";
            this._lblNote.Size = new System.Drawing.Size(42, 17);
            this._lblNote.TabIndex = 7;
            this._lblNote.Text = "Note";
            // 
            // _txtNote
            // 
            this._txtNote.Location = new System.Drawing.Point(33, 142);
            this._txtNote.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._txtNote.MaxLength = 100;
            this._txtNote.Name = "_txtNote";
            this._txtNote.Size = new System.Drawing.Size(269, 26);
            this._txtNote.TabIndex = 8;
            // 
            // _btnSave
            // 
            this._btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnSave.IsMouseDown = false;
            this._btnSave.IsMouseOver = false;
            this._btnSave.Location = new System.Drawing.Point(56, 8);
            this._btnSave.Name = "_btnSave";
            this._btnSave.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnSave_On;
            this._btnSave.Size = new System.Drawing.Size(38, 47);
            this._btnSave.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnSave_Off;
            this._btnSave.TabIndex = 12;
            this._btnSave.Text = "rolloverButton1";
            this._btnSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // _btnBack
            // 
            this._btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnBack.IsMouseDown = false;
            this._btnBack.IsMouseOver = false;
            this._btnBack.Location = new System.Drawing.Point(12, 8);
            this._btnBack.Name = "_btnBack";
            this._btnBack.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnBack_On;
            this._btnBack.Size = new System.Drawing.Size(38, 47);
            this._btnBack.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnBack_Off;
            this._btnBack.TabIndex = 11;
            this._btnBack.Text = "rolloverButton1";
            this._btnBack.Click += new System.EventHandler(this.tsbCancel_Click);
            // 
            // _pbxHeader
            // 
            this._pbxHeader.Image = ((System.Drawing.Image)(resources.GetObject("_pbxHeader.Image")));
            this._pbxHeader.Location = new System.Drawing.Point(159, 12);
            this._pbxHeader.Name = "_pbxHeader";
            this._pbxHeader.Size = new System.Drawing.Size(185, 24);
            this._pbxHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._pbxHeader.TabIndex = 13;
            this._pbxHeader.TabStop = false;
            // 
            // _chkAlarm
            // 
            this._chkAlarm.AutoSize = true;
            this._chkAlarm.Checked = true;
            this._chkAlarm.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkAlarm.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this._chkAlarm.Location = new System.Drawing.Point(357, 142);
            this._chkAlarm.Name = "_chkAlarm";
            this._chkAlarm.Size = new System.Drawing.Size(116, 21);
            this._chkAlarm.TabIndex = 14;
            this._chkAlarm.Text = "Alarm Sound";
            this._chkAlarm.UseVisualStyleBackColor = true;
            // 
            // FrmAddTimer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 180);
            this.Controls.Add(this._chkAlarm);
            this.Controls.Add(this._pbxHeader);
            this.Controls.Add(this._btnSave);
            this.Controls.Add(this._btnBack);
            this.Controls.Add(this._txtNote);
            this.Controls.Add(this._lblNote);
            this.Controls.Add(this._nudWarning2);
            this.Controls.Add(this._lblWarning2);
            this.Controls.Add(this._nudWarning1);
            this.Controls.Add(this._lblWarning1);
            this.Controls.Add(this._nudTime);
            this.Controls.Add(this._lblTime);
            this.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAddTimer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "COMMAND";
            this.Load += new System.EventHandler(this.FrmAddTimer_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmAddTimer_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this._nudTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudWarning1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudWarning2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbxHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _lblTime;
        private System.Windows.Forms.NumericUpDown _nudTime;
        private System.Windows.Forms.NumericUpDown _nudWarning1;
        private System.Windows.Forms.Label _lblWarning1;
        private System.Windows.Forms.NumericUpDown _nudWarning2;
        private System.Windows.Forms.Label _lblWarning2;
        private System.Windows.Forms.Label _lblNote;
        private System.Windows.Forms.TextBox _txtNote;
        private Elledor.UIControls.Windows.Controls.RolloverButton _btnSave;
        private Elledor.UIControls.Windows.Controls.RolloverButton _btnBack;
        private System.Windows.Forms.PictureBox _pbxHeader;
        private System.Windows.Forms.CheckBox _chkAlarm;
    }
}
