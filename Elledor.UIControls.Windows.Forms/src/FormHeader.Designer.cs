namespace Elledor.UIControls.Windows.Forms
{
    partial class FormHeader
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._lblHeaderText = new System.Windows.Forms.Label();
            this._tableButtonLayout = new System.Windows.Forms.TableLayoutPanel();
            this._btnApply = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnBack = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnSave = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._tableButtonLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblHeaderText
            // 
            this._lblHeaderText.BackColor = System.Drawing.Color.Transparent;
            this._lblHeaderText.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblHeaderText.Location = new System.Drawing.Point(120, 0);
            this._lblHeaderText.Name = "_lblHeaderText";
            this._lblHeaderText.Size = new System.Drawing.Size(177, 60);
            this._lblHeaderText.TabIndex = 0;
            this._lblHeaderText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _tableButtonLayout
            // 
            this._tableButtonLayout.AutoSize = true;
            this._tableButtonLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableButtonLayout.ColumnCount = 3;
            this._tableButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._tableButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._tableButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._tableButtonLayout.Controls.Add(this._btnApply, 2, 0);
            this._tableButtonLayout.Controls.Add(this._btnBack, 0, 0);
            this._tableButtonLayout.Controls.Add(this._btnSave, 1, 0);
            this._tableButtonLayout.Dock = System.Windows.Forms.DockStyle.Left;
            this._tableButtonLayout.Location = new System.Drawing.Point(0, 0);
            this._tableButtonLayout.Margin = new System.Windows.Forms.Padding(0);
            this._tableButtonLayout.Name = "_tableButtonLayout";
            this._tableButtonLayout.RowCount = 1;
            this._tableButtonLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this._tableButtonLayout.Size = new System.Drawing.Size(120, 60);
            this._tableButtonLayout.TabIndex = 1;
            // 
            // _btnApply
            // 
            this._btnApply.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this._btnApply.Enabled = false;
            this._btnApply.Location = new System.Drawing.Point(80, 0);
            this._btnApply.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.ControlOut;
            this._btnApply.Margin = new System.Windows.Forms.Padding(0);
            this._btnApply.MouseOutImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.apply;
            this._btnApply.MouseOverImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.apply_on;
            this._btnApply.Name = "_btnApply";
            this._btnApply.PreventNotifyDefaultChanges = true;
            this._btnApply.Size = new System.Drawing.Size(40, 60);
            this._btnApply.TabIndex = 2;
            this._btnApply.UseVisualStyleBackColor = true;
            this._btnApply.Visible = false;
            // 
            // _btnBack
            // 
            this._btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnBack.Location = new System.Drawing.Point(0, 0);
            this._btnBack.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.ControlOut;
            this._btnBack.Margin = new System.Windows.Forms.Padding(0);
            this._btnBack.MouseOutImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnBack_Off;
            this._btnBack.MouseOverImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnBack_On;
            this._btnBack.Name = "_btnBack";
            this._btnBack.PreventNotifyDefaultChanges = true;
            this._btnBack.Size = new System.Drawing.Size(40, 60);
            this._btnBack.TabIndex = 0;
            this._btnBack.UseVisualStyleBackColor = true;
            // 
            // _btnSave
            // 
            this._btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnSave.Location = new System.Drawing.Point(40, 0);
            this._btnSave.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.ControlOut;
            this._btnSave.Margin = new System.Windows.Forms.Padding(0);
            this._btnSave.MouseOutImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnSave_Off;
            this._btnSave.MouseOverImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnSave_On;
            this._btnSave.Name = "_btnSave";
            this._btnSave.PreventNotifyDefaultChanges = true;
            this._btnSave.Size = new System.Drawing.Size(40, 60);
            this._btnSave.TabIndex = 1;
            this._btnSave.UseVisualStyleBackColor = true;
            // 
            // FormHeader
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this._lblHeaderText);
            this.Controls.Add(this._tableButtonLayout);
            this.Name = "FormHeader";
            this.Size = new System.Drawing.Size(297, 60);
            this._tableButtonLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _lblHeaderText;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnBack;
        private System.Windows.Forms.TableLayoutPanel _tableButtonLayout;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnSave;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnApply;
    }
}
