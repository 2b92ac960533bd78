using System.Windows.Forms;
namespace Elledor.App.GraceInterface
{
    partial class WPFFormDetails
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
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.gracePassDetail1 = new Elledor.App.GraceInterface.GracePassDetail();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.AutoSize = true;
            this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost.Location = new System.Drawing.Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(593, 304);
            this.elementHost.TabIndex = 0;
            this.elementHost.Child = this.gracePassDetail1;
            // 
            // WPFFormDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(593, 304);
            this.Controls.Add(this.elementHost);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WPFFormDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Grace PASS Device";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WPFFormDetails_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Integration.ElementHost elementHost;
        public GracePassDetail gracePassDetail1;
    }
}
