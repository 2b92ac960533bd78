namespace Elledor.UIControls.Windows.Forms
{
    sealed partial class EditServersForm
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
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrlServers = new Elledor.UIControls.Windows.Forms.ServersControl();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOk = new System.Windows.Forms.Button();
            this._tableMainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.ColumnCount = 3;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.Controls.Add(this._ctrlServers, 0, 0);
            this._tableMainLayout.Controls.Add(this._btnCancel, 2, 1);
            this._tableMainLayout.Controls.Add(this._btnOk, 1, 1);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(5, 5);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 2;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.Size = new System.Drawing.Size(442, 256);
            this._tableMainLayout.TabIndex = 0;
            // 
            // _ctrlServers
            // 
            this._ctrlServers.AutoSize = true;
            this._ctrlServers.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlServers.ButtonSizes = new System.Drawing.Size(75, 23);
            this._tableMainLayout.SetColumnSpan(this._ctrlServers, 3);
            this._ctrlServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlServers.Location = new System.Drawing.Point(3, 3);
            this._ctrlServers.Name = "_ctrlServers";
            this._ctrlServers.Size = new System.Drawing.Size(436, 221);
            this._ctrlServers.TabIndex = 0;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(364, 230);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOk
            // 
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.Location = new System.Drawing.Point(283, 230);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            // 
            // EditServersForm
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(452, 266);
            this.Controls.Add(this._tableMainLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditServersForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Available Servers";
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Drawing.Size _buttonSize;

        private Elledor.UIControls.Windows.Forms.ServersControl _ctrlServers;
        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOk;
    }
}
