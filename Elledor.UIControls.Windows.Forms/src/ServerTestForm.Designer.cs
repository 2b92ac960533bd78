namespace Elledor.UIControls.Windows.Forms
{
    partial class ServerTestForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private System.Windows.Forms.Button _btnClose;
        private ServerTestControl _ctrlTester;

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

        private void InitializeComponent()
        {
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._btnClose = new System.Windows.Forms.Button();
            this._ctrlTester = new ServerTestControl();
            this._tableMainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.ColumnCount = 1;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMainLayout.Controls.Add(this._ctrlTester, 0, 0);
            this._tableMainLayout.Controls.Add(this._btnClose, 0, 1);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(8, 8);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 2;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.Size = new System.Drawing.Size(301, 155);
            this._tableMainLayout.TabIndex = 0;
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnClose.Location = new System.Drawing.Point(226, 132);
            this._btnClose.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(75, 23);
            this._btnClose.TabIndex = 2;
            this._btnClose.Text = "Cancel";
            this._btnClose.UseVisualStyleBackColor = true;
            // 
            // _ctrlTester
            // 
            this._ctrlTester.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlTester.Location = new System.Drawing.Point(0, 0);
            this._ctrlTester.Margin = new System.Windows.Forms.Padding(0);
            this._ctrlTester.Name = "_ctrlTester";
            this._ctrlTester.Size = new System.Drawing.Size(301, 127);
            this._ctrlTester.TabIndex = 3;
            // 
            // ServerTestForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(317, 171);
            this.Controls.Add(this._tableMainLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerTestForm";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Testing Server...";
            this._tableMainLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
