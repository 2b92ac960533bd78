namespace Elledor.UIControls.Windows.Forms
{
    partial class FrmServerDetails
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._ctrlServerInfo = new Elledor.UIControls.Windows.Forms.ServerDetailControl();
            this.SuspendLayout();
            // 
            // _ctrlServerInfo
            // 
            this._ctrlServerInfo.AutoSize = true;
            this._ctrlServerInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlServerInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlServerInfo.HightlightRequiredFields = true;
            this._ctrlServerInfo.LabelFont = new System.Drawing.Font("Tahoma", 11.25F);
            this._ctrlServerInfo.Location = new System.Drawing.Point(5, 70);
            this._ctrlServerInfo.Name = "_ctrlServerInfo";
            this._ctrlServerInfo.Size = new System.Drawing.Size(364, 186);
            this._ctrlServerInfo.TabIndex = 1;
            // 
            // FrmServerDetails
            // 
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(374, 261);
            this.Controls.Add(this._ctrlServerInfo);
            this.HeaderImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.FormTitles_serverdetails;
            this.Name = "FrmServerDetails";
            this.Controls.SetChildIndex(this._ctrlServerInfo, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private ServerDetailControl _ctrlServerInfo;
    }
}
