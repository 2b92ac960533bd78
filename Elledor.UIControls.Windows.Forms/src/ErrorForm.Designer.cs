namespace Elledor.UIControls.Windows.Forms
{
    partial class ErrorForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._tableContentLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblMsg = new System.Windows.Forms.Label();
            this._btnDetails = new System.Windows.Forms.Button();
            this._btnClose = new System.Windows.Forms.Button();
            this._txtDetail = new System.Windows.Forms.TextBox();
            this._tableContentLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableContentLayout
            // 
            this._tableContentLayout.AutoSize = true;
            this._tableContentLayout.ColumnCount = 3;
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableContentLayout.Controls.Add(this._lblMsg, 0, 0);
            this._tableContentLayout.Controls.Add(this._btnDetails, 1, 1);
            this._tableContentLayout.Controls.Add(this._btnClose, 2, 1);
            this._tableContentLayout.Controls.Add(this._txtDetail, 0, 2);
            this._tableContentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableContentLayout.Location = new System.Drawing.Point(0, 0);
            this._tableContentLayout.Name = "_tableContentLayout";
            this._tableContentLayout.Padding = new System.Windows.Forms.Padding(8);
            this._tableContentLayout.RowCount = 3;
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableContentLayout.Size = new System.Drawing.Size(422, 264);
            this._tableContentLayout.TabIndex = 0;
            // 
            // _lblMsg
            // 
            this._lblMsg.AutoSize = true;
            this._tableContentLayout.SetColumnSpan(this._lblMsg, 3);
            this._lblMsg.Location = new System.Drawing.Point(11, 8);
            this._lblMsg.Name = "_lblMsg";
            this._lblMsg.Size = new System.Drawing.Size(75, 13);
            this._lblMsg.TabIndex = 0;
            this._lblMsg.Text = "Error Message";
            // 
            // _btnDetails
            // 
            this._btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnDetails.Location = new System.Drawing.Point(255, 24);
            this._btnDetails.Name = "_btnDetails";
            this._btnDetails.Size = new System.Drawing.Size(75, 23);
            this._btnDetails.TabIndex = 1;
            this._btnDetails.Text = "Details";
            this._btnDetails.UseVisualStyleBackColor = true;
            this._btnDetails.Click += new System.EventHandler(this._btnDetails_Click);
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnClose.Location = new System.Drawing.Point(336, 24);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 2;
            this._btnClose.Text = "Close";
            this._btnClose.UseVisualStyleBackColor = true;
            // 
            // _txtDetail
            // 
            this._tableContentLayout.SetColumnSpan(this._txtDetail, 3);
            this._txtDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtDetail.Location = new System.Drawing.Point(11, 53);
            this._txtDetail.Multiline = true;
            this._txtDetail.Name = "_txtDetail";
            this._txtDetail.ReadOnly = true;
            this._txtDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtDetail.Size = new System.Drawing.Size(400, 200);
            this._txtDetail.TabIndex = 3;
            this._txtDetail.Visible = false;
            // 
            // ErrorForm
            // 
            this.AcceptButton = this._btnClose;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._btnClose;
            this.ClientSize = new System.Drawing.Size(422, 264);
            this.Controls.Add(this._tableContentLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error";
            this._tableContentLayout.ResumeLayout(false);
            this._tableContentLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Drawing.Size _buttonSize;
        private System.Exception _ex;

        private System.Windows.Forms.TableLayoutPanel _tableContentLayout;
        private System.Windows.Forms.Label _lblMsg;
        private System.Windows.Forms.Button _btnDetails;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.TextBox _txtDetail;
    }
}
