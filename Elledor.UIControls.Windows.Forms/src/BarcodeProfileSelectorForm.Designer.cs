namespace Elledor.UIControls.Windows.Forms
{
    partial class BarcodeProfileSelectorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._pnlProfiles = new System.Windows.Forms.Panel();
            this._cboProfiles = new System.Windows.Forms.ComboBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._lblMsg = new System.Windows.Forms.Label();
            this._mainLayout.SuspendLayout();
            this._pnlProfiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainLayout
            // 
            this._mainLayout.AutoSize = true;
            this._mainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainLayout.ColumnCount = 3;
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._mainLayout.Controls.Add(this._pnlProfiles, 0, 1);
            this._mainLayout.Controls.Add(this._btnCancel, 2, 2);
            this._mainLayout.Controls.Add(this._btnOk, 1, 2);
            this._mainLayout.Controls.Add(this._lblMsg, 0, 0);
            this._mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainLayout.Location = new System.Drawing.Point(5, 5);
            this._mainLayout.Name = "_mainLayout";
            this._mainLayout.RowCount = 3;
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._mainLayout.Size = new System.Drawing.Size(337, 100);
            this._mainLayout.TabIndex = 0;
            // 
            // _pnlProfiles
            // 
            this._pnlProfiles.AutoSize = true;
            this._pnlProfiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainLayout.SetColumnSpan(this._pnlProfiles, 3);
            this._pnlProfiles.Controls.Add(this._cboProfiles);
            this._pnlProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlProfiles.Location = new System.Drawing.Point(3, 48);
            this._pnlProfiles.Name = "_pnlProfiles";
            this._pnlProfiles.Size = new System.Drawing.Size(331, 21);
            this._pnlProfiles.TabIndex = 0;
            // 
            // _cboProfiles
            // 
            this._cboProfiles.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboProfiles.FormattingEnabled = true;
            this._cboProfiles.Location = new System.Drawing.Point(0, 0);
            this._cboProfiles.Name = "_cboProfiles";
            this._cboProfiles.Size = new System.Drawing.Size(331, 21);
            this._cboProfiles.TabIndex = 0;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(259, 75);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOk
            // 
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.Location = new System.Drawing.Point(178, 75);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 2;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            // 
            // _lblMsg
            // 
            this._lblMsg.AutoSize = true;
            this._mainLayout.SetColumnSpan(this._lblMsg, 3);
            this._lblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMsg.Location = new System.Drawing.Point(3, 3);
            this._lblMsg.Margin = new System.Windows.Forms.Padding(3);
            this._lblMsg.Name = "_lblMsg";
            this._lblMsg.Size = new System.Drawing.Size(331, 39);
            this._lblMsg.TabIndex = 3;
            this._lblMsg.Text = "An unrecognized barcode has been scanned.\r\nPlease assign a profile name for the b" +
                "arcode from the list below.\r\nSelecting \'Unknown\' or hitting \'Cancel\' will invali" +
                "date the scan.";
            this._lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BarcodeProfileSelectorForm
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(347, 110);
            this.Controls.Add(this._mainLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BarcodeProfileSelectorForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose a Barcode Profile";
            this._mainLayout.ResumeLayout(false);
            this._mainLayout.PerformLayout();
            this._pnlProfiles.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _mainLayout;
        private System.Windows.Forms.Panel _pnlProfiles;
        private System.Windows.Forms.ComboBox _cboProfiles;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Label _lblMsg;
    }
}
