using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elledor.UIControls.Map;

namespace Elledor.UIControls.Map
{
	public partial class ElledorCommandMap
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSetIncidentLocation = new System.Windows.Forms.Button();
            this.numRadius = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.chkCompanies = new System.Windows.Forms.CheckBox();
            this.chkPatients = new System.Windows.Forms.CheckBox();
            this.chkIncident = new System.Windows.Forms.CheckBox();
            this.chkResponders = new System.Windows.Forms.CheckBox();
            this.chkEquipment = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRadius)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(938, 451);
            this.webBrowser.TabIndex = 3;
            this.webBrowser.Url = new System.Uri("", System.UriKind.Relative);
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.btnSetIncidentLocation);
            this.groupBox4.Controls.Add(this.numRadius);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox4.Location = new System.Drawing.Point(191, 0);
            this.groupBox4.MinimumSize = new System.Drawing.Size(0, 54);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(152, 100);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Incident Region";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(118, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "mi";
            // 
            // btnSetIncidentLocation
            // 
            this.btnSetIncidentLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetIncidentLocation.Location = new System.Drawing.Point(6, 71);
            this.btnSetIncidentLocation.Name = "btnSetIncidentLocation";
            this.btnSetIncidentLocation.Size = new System.Drawing.Size(140, 23);
            this.btnSetIncidentLocation.TabIndex = 3;
            this.btnSetIncidentLocation.Text = "Set Incident Location";
            this.btnSetIncidentLocation.UseVisualStyleBackColor = true;
            this.btnSetIncidentLocation.Click += new System.EventHandler(this.btnSetIncidentLocation_Click);
            // 
            // numRadius
            // 
            this.numRadius.DecimalPlaces = 1;
            this.numRadius.Location = new System.Drawing.Point(52, 35);
            this.numRadius.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numRadius.Name = "numRadius";
            this.numRadius.Size = new System.Drawing.Size(60, 21);
            this.numRadius.TabIndex = 2;
            this.numRadius.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRadius.ValueChanged += new System.EventHandler(this.numRadius_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 37);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Radius";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnRefresh);
            this.groupBox3.Controls.Add(this.chkCompanies);
            this.groupBox3.Controls.Add(this.chkPatients);
            this.groupBox3.Controls.Add(this.chkIncident);
            this.groupBox3.Controls.Add(this.chkResponders);
            this.groupBox3.Controls.Add(this.chkEquipment);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox3.Location = new System.Drawing.Point(343, 0);
            this.groupBox3.MinimumSize = new System.Drawing.Size(0, 100);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(183, 100);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "View";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(96, 71);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // chkCompanies
            // 
            this.chkCompanies.AutoSize = true;
            this.chkCompanies.Checked = true;
            this.chkCompanies.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCompanies.Location = new System.Drawing.Point(96, 43);
            this.chkCompanies.Name = "chkCompanies";
            this.chkCompanies.Size = new System.Drawing.Size(78, 17);
            this.chkCompanies.TabIndex = 4;
            this.chkCompanies.Text = "Companies";
            this.chkCompanies.UseVisualStyleBackColor = true;
            this.chkCompanies.CheckedChanged += new System.EventHandler(this.chkCompanies_CheckedChanged);
            // 
            // chkPatients
            // 
            this.chkPatients.AutoSize = true;
            this.chkPatients.Checked = true;
            this.chkPatients.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPatients.Location = new System.Drawing.Point(8, 66);
            this.chkPatients.Name = "chkPatients";
            this.chkPatients.Size = new System.Drawing.Size(65, 17);
            this.chkPatients.TabIndex = 3;
            this.chkPatients.Text = "Patients";
            this.chkPatients.UseVisualStyleBackColor = true;
            this.chkPatients.CheckedChanged += new System.EventHandler(this.chkPatients_CheckedChanged);
            // 
            // chkIncident
            // 
            this.chkIncident.AutoSize = true;
            this.chkIncident.Checked = true;
            this.chkIncident.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncident.Location = new System.Drawing.Point(96, 20);
            this.chkIncident.Name = "chkIncident";
            this.chkIncident.Size = new System.Drawing.Size(65, 17);
            this.chkIncident.TabIndex = 2;
            this.chkIncident.Text = "Incident";
            this.chkIncident.UseVisualStyleBackColor = true;
            this.chkIncident.CheckedChanged += new System.EventHandler(this.chkIncident_CheckedChanged);
            // 
            // chkResponders
            // 
            this.chkResponders.AutoSize = true;
            this.chkResponders.Checked = true;
            this.chkResponders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkResponders.Location = new System.Drawing.Point(8, 43);
            this.chkResponders.Name = "chkResponders";
            this.chkResponders.Size = new System.Drawing.Size(83, 17);
            this.chkResponders.TabIndex = 1;
            this.chkResponders.Text = "Responders";
            this.chkResponders.UseVisualStyleBackColor = true;
            this.chkResponders.CheckedChanged += new System.EventHandler(this.chkPersonnel_CheckedChanged);
            // 
            // chkEquipment
            // 
            this.chkEquipment.AutoSize = true;
            this.chkEquipment.Checked = true;
            this.chkEquipment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEquipment.Location = new System.Drawing.Point(8, 20);
            this.chkEquipment.Name = "chkEquipment";
            this.chkEquipment.Size = new System.Drawing.Size(76, 17);
            this.chkEquipment.TabIndex = 0;
            this.chkEquipment.Text = "Equipment";
            this.chkEquipment.UseVisualStyleBackColor = true;
            this.chkEquipment.CheckedChanged += new System.EventHandler(this.chkEquipment_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnFind);
            this.groupBox1.Controls.Add(this.txtAddress);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Find Location";
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFind.Location = new System.Drawing.Point(110, 71);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 2;
            this.btnFind.Text = "Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // txtAddress
            // 
            this.txtAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress.Location = new System.Drawing.Point(9, 19);
            this.txtAddress.Multiline = true;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(176, 46);
            this.txtAddress.TabIndex = 1;
            this.txtAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddress_KeyPress);
            this.txtAddress.Enter += new System.EventHandler(this.txtAddress_Enter);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox3);
            this.panel2.Controls.Add(this.groupBox4);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel2.Location = new System.Drawing.Point(0, 451);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(938, 100);
            this.panel2.TabIndex = 5;
            // 
            // ElledorCommandMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ElledorCommandMap";
            this.Size = new System.Drawing.Size(938, 551);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRadius)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
		private WebBrowser webBrowser;
		private GroupBox groupBox4;
		private NumericUpDown numRadius;
		private Label label3;
		private GroupBox groupBox3;
		private CheckBox chkIncident;
		private CheckBox chkResponders;
		private CheckBox chkEquipment;
		private GroupBox groupBox1;
		private Button btnFind;
		private TextBox txtAddress;
		private Button btnSetIncidentLocation;
		private Label label4;
		private Panel panel2;
		private CheckBox chkPatients;
		private CheckBox chkCompanies;
		private Button btnRefresh;
	}
}
