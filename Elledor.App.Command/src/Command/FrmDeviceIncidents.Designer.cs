namespace Elledor.App.Command
{
    partial class FrmDeviceIncidents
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDeviceIncidents));
            this.lvDeviceIncidents = new System.Windows.Forms.ListView();
            this._colDevName = new System.Windows.Forms.ColumnHeader();
            this._colDevUid = new System.Windows.Forms.ColumnHeader();
            this._colIncidentId = new System.Windows.Forms.ColumnHeader();
            this._colIncidentName = new System.Windows.Forms.ColumnHeader();
            this._colIncidentNum = new System.Windows.Forms.ColumnHeader();
            this._colInProgress = new System.Windows.Forms.ColumnHeader();
            this._header = new Elledor.UIControls.Windows.Forms.FormHeader();
            this.SuspendLayout();
            // 
            // lvDeviceIncidents
            // 
            this.lvDeviceIncidents.CheckBoxes = true;
            this.lvDeviceIncidents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colDevName,
            this._colDevUid,
            this._colIncidentId,
            this._colIncidentName,
            this._colIncidentNum,
            this._colInProgress});
            this.lvDeviceIncidents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDeviceIncidents.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvDeviceIncidents.FullRowSelect = true;
            this.lvDeviceIncidents.Location = new System.Drawing.Point(5, 65);
            this.lvDeviceIncidents.Margin = new System.Windows.Forms.Padding(4);
            this.lvDeviceIncidents.MultiSelect = false;
            this.lvDeviceIncidents.Name = "lvDeviceIncidents";
            this.lvDeviceIncidents.Size = new System.Drawing.Size(706, 286);
            this.lvDeviceIncidents.TabIndex = 3;
            this.lvDeviceIncidents.UseCompatibleStateImageBehavior = false;
            this.lvDeviceIncidents.View = System.Windows.Forms.View.Details;
            this.lvDeviceIncidents.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvDeviceIncidents_ItemCheck);
            // 
            // _colDevName
            // 
            this._colDevName.Text = "Device Name";
            this._colDevName.Width = 110;
            // 
            // _colDevUid
            // 
            this._colDevUid.Text = "Device UID";
            this._colDevUid.Width = 101;
            // 
            // _colIncidentId
            // 
            this._colIncidentId.Text = "Incident ID";
            this._colIncidentId.Width = 100;
            // 
            // _colIncidentName
            // 
            this._colIncidentName.Text = "Incident Name";
            this._colIncidentName.Width = 137;
            // 
            // _colIncidentNum
            // 
            this._colIncidentNum.Text = "Incident Number";
            this._colIncidentNum.Width = 136;
            // 
            // _colInProgress
            // 
            this._colInProgress.Text = "In Progress";
            this._colInProgress.Width = 106;
            // 
            // _header
            // 
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.Image = Properties.Resources.Add_Device_To_Incident;
            this._header.Location = new System.Drawing.Point(5, 5);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(706, 60);
            this._header.TabIndex = 11;
            // 
            // FrmDeviceIncidents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(716, 356);
            this.Controls.Add(this.lvDeviceIncidents);
            this.Controls.Add(this._header);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDeviceIncidents";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "COMMAND";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView lvDeviceIncidents;
        private System.Windows.Forms.ColumnHeader _colDevName;
        private System.Windows.Forms.ColumnHeader _colDevUid;
        private System.Windows.Forms.ColumnHeader _colIncidentId;
        private System.Windows.Forms.ColumnHeader _colIncidentName;
        private System.Windows.Forms.ColumnHeader _colIncidentNum;
        private System.Windows.Forms.ColumnHeader _colInProgress;
        private Elledor.UIControls.Windows.Forms.FormHeader _header;
    }
}
