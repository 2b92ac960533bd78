namespace Elledor.App.Command
{
    partial class FrmPar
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPar));
            this.lvParCheck = new Elledor.UIControls.Windows.Controls.ElledorListView();
            this.btnSave = new Elledor.UIControls.Windows.Controls.RolloverButton();
            this.btnBack = new Elledor.UIControls.Windows.Controls.RolloverButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lvParCheck
            // 
            this.lvParCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvParCheck.DisplayMember = new string[0];
            this.lvParCheck.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvParCheck.Location = new System.Drawing.Point(14, 66);
            this.lvParCheck.Name = "lvParCheck";
            this.lvParCheck.Size = new System.Drawing.Size(305, 198);
            this.lvParCheck.elledorAutoCleanDirty = false;
            this.lvParCheck.elledorCheckedMax = -1;
            this.lvParCheck.elledorCheckedMin = 0;
            this.lvParCheck.elledorCheckedValues = new string[0];
            this.lvParCheck.elledorColorBackgroundMember = "";
            this.lvParCheck.elledorColorForgroundMember = "";
            this.lvParCheck.elledorColumnAutoSize = false;
            this.lvParCheck.elledorErrorMaxChecked = "";
            this.lvParCheck.elledorErrorMaxSelected = "";
            this.lvParCheck.elledorErrorMinChecked = "";
            this.lvParCheck.elledorErrorMinSelected = "";
            this.lvParCheck.elledorErrPrvdrBlinkRate = 250;
            this.lvParCheck.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.lvParCheck.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("lvParCheck.elledorErrPrvdrIcon")));
            this.lvParCheck.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.lvParCheck.elledorErrPrvdrIconAlignmentControl = this.lvParCheck;
            this.lvParCheck.elledorErrPrvdrIconPadding = 2;
            this.lvParCheck.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.lvParCheck.elledorImageIndexFieldName = "";
            this.lvParCheck.elledorInValidValues = new string[0];
            this.lvParCheck.elledorIsDirty = false;
            this.lvParCheck.elledorModel = "";
            this.lvParCheck.elledorReadOnly = false;
            this.lvParCheck.elledorSelectedMax = -1;
            this.lvParCheck.elledorSelectedMin = 0;
            this.lvParCheck.elledorSelectedValues = new string[0];
            this.lvParCheck.elledorTableFieldName = "";
            this.lvParCheck.elledorTableName = "";
            this.lvParCheck.elledorTitle = "";
            this.lvParCheck.elledorValidateActive = true;
            this.lvParCheck.elledorValidateErrorMsg = "";
            this.lvParCheck.TabIndex = 16;
            this.lvParCheck.UseCompatibleStateImageBehavior = false;
            this.lvParCheck.ValueMember = "";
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
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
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
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(121, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(185, 24);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 17;
            this.pictureBox1.TabStop = false;
            // 
            // FrmPar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(333, 276);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lvParCheck);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnBack);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.Name = "FrmPar";
            this.ShowInTaskbar = false;
            this.Text = "COMMAND";
            this.Load += new System.EventHandler(this.FrmPar_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Elledor.UIControls.Windows.Controls.RolloverButton btnSave;
        private Elledor.UIControls.Windows.Controls.RolloverButton btnBack;
        private Elledor.UIControls.Windows.Controls.ElledorListView lvParCheck;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
