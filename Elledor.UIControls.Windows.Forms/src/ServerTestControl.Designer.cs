namespace Elledor.UIControls.Windows.Forms
{
    partial class ServerTestControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private System.Windows.Forms.Label _lblMsg;
        private System.Windows.Forms.ProgressBar _progress;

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
            this._lblMsg = new System.Windows.Forms.Label();
            this._progress = new System.Windows.Forms.ProgressBar();
            this._tableMainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.ColumnCount = 1;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.Controls.Add(this._lblMsg, 0, 0);
            this._tableMainLayout.Controls.Add(this._progress, 0, 1);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(0, 0);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 2;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.Size = new System.Drawing.Size(262, 119);
            this._tableMainLayout.TabIndex = 0;
            // 
            // _lblMsg
            // 
            this._lblMsg.AutoSize = true;
            this._lblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMsg.Location = new System.Drawing.Point(3, 0);
            this._lblMsg.Name = "_lblMsg";
            this._lblMsg.Size = new System.Drawing.Size(256, 96);
            this._lblMsg.TabIndex = 0;
            this._lblMsg.Text = "Server Status";
            this._lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _progress
            // 
            this._progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._progress.Location = new System.Drawing.Point(0, 96);
            this._progress.Margin = new System.Windows.Forms.Padding(0);
            this._progress.Name = "_progress";
            this._progress.Size = new System.Drawing.Size(262, 23);
            this._progress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this._progress.TabIndex = 1;
            // 
            // ServerTestControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this._tableMainLayout);
            this.Name = "ServerTestControl";
            this.Size = new System.Drawing.Size(262, 119);
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
