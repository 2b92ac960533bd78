namespace Elledor.UIControls.Windows.Forms
{
    partial class DisplayResultsForm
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
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblMsg = new System.Windows.Forms.Label();
            this._btnOk = new System.Windows.Forms.Button();
            this._lstResults = new System.Windows.Forms.ListBox();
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
            this._tableMainLayout.Controls.Add(this._btnOk, 0, 2);
            this._tableMainLayout.Controls.Add(this._lstResults, 0, 1);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(8, 8);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 3;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.Size = new System.Drawing.Size(426, 300);
            this._tableMainLayout.TabIndex = 0;
            // 
            // _lblMsg
            // 
            this._lblMsg.AutoSize = true;
            this._lblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMsg.Location = new System.Drawing.Point(3, 0);
            this._lblMsg.Name = "_lblMsg";
            this._lblMsg.Size = new System.Drawing.Size(420, 13);
            this._lblMsg.TabIndex = 0;
            this._lblMsg.Text = "Explanation of results";
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.Location = new System.Drawing.Point(351, 277);
            this._btnOk.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 2;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            // 
            // _lstResults
            // 
            this._lstResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lstResults.FormattingEnabled = true;
            this._lstResults.Location = new System.Drawing.Point(3, 16);
            this._lstResults.Name = "_lstResults";
            this._lstResults.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this._lstResults.Size = new System.Drawing.Size(420, 251);
            this._lstResults.Sorted = true;
            this._lstResults.TabIndex = 1;
            // 
            // DisplayResultsForm
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._btnOk;
            this.ClientSize = new System.Drawing.Size(442, 316);
            this.Controls.Add(this._tableMainLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplayResultsForm";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Results";
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private System.Windows.Forms.Label _lblMsg;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.ListBox _lstResults;
    }
}
