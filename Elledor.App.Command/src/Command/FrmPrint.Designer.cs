namespace Elledor.App.Command
{
    partial class FrmPrint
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrint));
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrlSettings = new Elledor.Common.BadgePrinting.PrintSettingsControl();
            this._grpItemDetails = new System.Windows.Forms.GroupBox();
            this._tableDetailsLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblName = new System.Windows.Forms.Label();
            this._lblId = new System.Windows.Forms.Label();
            this._lblOrgId = new System.Windows.Forms.Label();
            this._lblMoreInfo = new System.Windows.Forms.Label();
            this._tableMainLayout.SuspendLayout();
            this._grpItemDetails.SuspendLayout();
            this._tableDetailsLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.ColumnCount = 1;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.Controls.Add(this._ctrlSettings, 0, 1);
            this._tableMainLayout.Controls.Add(this._grpItemDetails, 0, 0);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(5, 65);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 2;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.Size = new System.Drawing.Size(401, 233);
            this._tableMainLayout.TabIndex = 1;
            // 
            // _ctrlSettings
            // 
            this._ctrlSettings.AutoSize = true;
            this._ctrlSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlSettings.Dirty = false;
            this._ctrlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlSettings.EnableConfigChooser = false;
            this._ctrlSettings.EnablePrintingCheckbox = false;
            this._ctrlSettings.EnableProjectSelection = false;
            this._ctrlSettings.LabelFont = new System.Drawing.Font("Tahoma", 11.25F);
            this._ctrlSettings.Location = new System.Drawing.Point(3, 106);
            this._ctrlSettings.ManagedOptions = "";
            this._ctrlSettings.Name = "_ctrlSettings";
            this._ctrlSettings.Size = new System.Drawing.Size(395, 124);
            this._ctrlSettings.SupportFargoEncoding = false;
            this._ctrlSettings.SupportIDCentre = false;
            this._ctrlSettings.SupportSmartCardEncoding = false;
            this._ctrlSettings.TabIndex = 8;
            this._ctrlSettings.Text = "Settings";
            // 
            // _grpItemDetails
            // 
            this._grpItemDetails.AutoSize = true;
            this._grpItemDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._grpItemDetails.Controls.Add(this._tableDetailsLayout);
            this._grpItemDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grpItemDetails.Location = new System.Drawing.Point(3, 3);
            this._grpItemDetails.Name = "_grpItemDetails";
            this._grpItemDetails.Size = new System.Drawing.Size(395, 97);
            this._grpItemDetails.TabIndex = 9;
            this._grpItemDetails.TabStop = false;
            this._grpItemDetails.Text = "Item";
            // 
            // _tableDetailsLayout
            // 
            this._tableDetailsLayout.AutoSize = true;
            this._tableDetailsLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableDetailsLayout.ColumnCount = 1;
            this._tableDetailsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableDetailsLayout.Controls.Add(this._lblName, 0, 1);
            this._tableDetailsLayout.Controls.Add(this._lblId, 0, 2);
            this._tableDetailsLayout.Controls.Add(this._lblOrgId, 0, 3);
            this._tableDetailsLayout.Controls.Add(this._lblMoreInfo, 0, 0);
            this._tableDetailsLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this._tableDetailsLayout.Location = new System.Drawing.Point(3, 22);
            this._tableDetailsLayout.Name = "_tableDetailsLayout";
            this._tableDetailsLayout.RowCount = 4;
            this._tableDetailsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDetailsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDetailsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDetailsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDetailsLayout.Size = new System.Drawing.Size(389, 72);
            this._tableDetailsLayout.TabIndex = 0;
            // 
            // _lblName
            // 
            this._lblName.AutoSize = true;
            this._lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblName.Location = new System.Drawing.Point(3, 18);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(383, 18);
            this._lblName.TabIndex = 3;
            this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblId
            // 
            this._lblId.AutoSize = true;
            this._lblId.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblId.Location = new System.Drawing.Point(3, 36);
            this._lblId.Name = "_lblId";
            this._lblId.Size = new System.Drawing.Size(383, 18);
            this._lblId.TabIndex = 1;
            this._lblId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblOrgId
            // 
            this._lblOrgId.AutoSize = true;
            this._lblOrgId.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblOrgId.Location = new System.Drawing.Point(3, 54);
            this._lblOrgId.Name = "_lblOrgId";
            this._lblOrgId.Size = new System.Drawing.Size(383, 18);
            this._lblOrgId.TabIndex = 7;
            this._lblOrgId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lblMoreInfo
            // 
            this._lblMoreInfo.AutoSize = true;
            this._lblMoreInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblMoreInfo.Location = new System.Drawing.Point(3, 0);
            this._lblMoreInfo.Name = "_lblMoreInfo";
            this._lblMoreInfo.Size = new System.Drawing.Size(383, 18);
            this._lblMoreInfo.TabIndex = 8;
            this._lblMoreInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmPrint
            // 
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(411, 303);
            this.Controls.Add(this._tableMainLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HeaderImage = ((System.Drawing.Image)(resources.GetObject("$this.HeaderImage")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmPrint";
            this.ShowIcon = true;
            this.UsePrintMode = true;
            this.Controls.SetChildIndex(this._tableMainLayout, 0);
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            this._grpItemDetails.ResumeLayout(false);
            this._grpItemDetails.PerformLayout();
            this._tableDetailsLayout.ResumeLayout(false);
            this._tableDetailsLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private System.Windows.Forms.Label _lblId;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.Label _lblOrgId;
        private Elledor.Common.BadgePrinting.PrintSettingsControl _ctrlSettings;
        private System.Windows.Forms.GroupBox _grpItemDetails;
        private System.Windows.Forms.TableLayoutPanel _tableDetailsLayout;
        private System.Windows.Forms.Label _lblMoreInfo;
    }
}
