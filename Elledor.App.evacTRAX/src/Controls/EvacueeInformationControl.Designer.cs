namespace Elledor.App.evacTRAX.Controls
{
    partial class EvacueeInformationControl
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
            this._tabs = new System.Windows.Forms.TabControl();
            this._tpgEvacuee = new System.Windows.Forms.TabPage();
            this._tableEvacueeLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrlPersonalInfo = new PersonalInformationControl();
            this._ctrlAddressInfo = new AddressInformationControl();
            this._tpgTrack = new System.Windows.Forms.TabPage();
            this._ctrlTrackInfo = new TrackInformationControl();
            this._tpgMisc = new System.Windows.Forms.TabPage();
            this._tableMiscLayout = new System.Windows.Forms.TableLayoutPanel();
            this._ctrlDLInfo = new DriversLicenseControl();
            this._ctrlMiscInfo = new MiscellaneousInformationControl();
            this._tpgFamily = new System.Windows.Forms.TabPage();
            this._ctrlFamily = new FamilyMembershipControl();
            this._tabs.SuspendLayout();
            this._tpgEvacuee.SuspendLayout();
            this._tableEvacueeLayout.SuspendLayout();
            this._tpgTrack.SuspendLayout();
            this._tpgMisc.SuspendLayout();
            this._tableMiscLayout.SuspendLayout();
            this._tpgFamily.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabs
            // 
            this._tabs.Controls.Add(this._tpgEvacuee);
            this._tabs.Controls.Add(this._tpgTrack);
            this._tabs.Controls.Add(this._tpgMisc);
            this._tabs.Controls.Add(this._tpgFamily);
            this._tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabs.Location = new System.Drawing.Point(0, 0);
            this._tabs.Multiline = true;
            this._tabs.Name = "_tabs";
            this._tabs.SelectedIndex = 0;
            this._tabs.Size = new System.Drawing.Size(500, 263);
            this._tabs.TabIndex = 1;
            this._tabs.TabStop = false;
            this._tabs.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this._tabs_Deselecting);
            this._tabs.SelectedIndexChanged += new System.EventHandler(this._tabs_SelectedIndexChanged);
            // 
            // _tpgEvacuee
            // 
            this._tpgEvacuee.Controls.Add(this._tableEvacueeLayout);
            this._tpgEvacuee.Location = new System.Drawing.Point(4, 22);
            this._tpgEvacuee.Name = "_tpgEvacuee";
            this._tpgEvacuee.Size = new System.Drawing.Size(492, 237);
            this._tpgEvacuee.TabIndex = 0;
            this._tpgEvacuee.Text = "Evacuee";
            this._tpgEvacuee.UseVisualStyleBackColor = true;
            // 
            // _tableEvacueeLayout
            // 
            this._tableEvacueeLayout.AutoSize = true;
            this._tableEvacueeLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableEvacueeLayout.ColumnCount = 1;
            this._tableEvacueeLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableEvacueeLayout.Controls.Add(this._ctrlPersonalInfo, 0, 0);
            this._tableEvacueeLayout.Controls.Add(this._ctrlAddressInfo, 0, 1);
            this._tableEvacueeLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableEvacueeLayout.Location = new System.Drawing.Point(0, 0);
            this._tableEvacueeLayout.Margin = new System.Windows.Forms.Padding(0);
            this._tableEvacueeLayout.Name = "_tableEvacueeLayout";
            this._tableEvacueeLayout.RowCount = 2;
            this._tableEvacueeLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableEvacueeLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableEvacueeLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableEvacueeLayout.Size = new System.Drawing.Size(492, 237);
            this._tableEvacueeLayout.TabIndex = 0;
            // 
            // _ctrlPersonalInfo
            // 
            this._ctrlPersonalInfo.AutoSize = true;
            this._ctrlPersonalInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlPersonalInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlPersonalInfo.GenderCode = "";
            this._ctrlPersonalInfo.Location = new System.Drawing.Point(3, 3);
            this._ctrlPersonalInfo.MaximumDOB = new System.DateTime(2008, 2, 5, 0, 0, 0, 0);
            this._ctrlPersonalInfo.MinimumDOB = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this._ctrlPersonalInfo.Name = "_ctrlPersonalInfo";
            this._ctrlPersonalInfo.Size = new System.Drawing.Size(486, 99);
            this._ctrlPersonalInfo.TabIndex = 0;
            this._ctrlPersonalInfo.FieldChanged += new FieldChangedEventHandler(this.FieldInformationChanged);
            this._ctrlPersonalInfo.InvalidEntry += new InvalidEntryEventHandler(this._ctrlPersonalInfo_InvalidEntry);
            // 
            // _ctrlAddressInfo
            // 
            this._ctrlAddressInfo.AutoSize = true;
            this._ctrlAddressInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlAddressInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._ctrlAddressInfo.Location = new System.Drawing.Point(3, 108);
            this._ctrlAddressInfo.Name = "_ctrlAddressInfo";
            this._ctrlAddressInfo.Size = new System.Drawing.Size(486, 125);
            this._ctrlAddressInfo.TabIndex = 1;
            // 
            // _tpgTrack
            // 
            this._tpgTrack.Controls.Add(this._ctrlTrackInfo);
            this._tpgTrack.Location = new System.Drawing.Point(4, 22);
            this._tpgTrack.Name = "_tpgTrack";
            this._tpgTrack.Padding = new System.Windows.Forms.Padding(3);
            this._tpgTrack.Size = new System.Drawing.Size(492, 237);
            this._tpgTrack.TabIndex = 3;
            this._tpgTrack.Text = "Track";
            this._tpgTrack.UseVisualStyleBackColor = true;
            // 
            // _ctrlTrackInfo
            // 
            this._ctrlTrackInfo.AutoSize = true;
            this._ctrlTrackInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlTrackInfo.DefaultPriorityCode = global::Elledor.App.evacTRAX.Properties.Settings.Default.DefaultPriorityCode;
            this._ctrlTrackInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._ctrlTrackInfo.Location = new System.Drawing.Point(3, 3);
            this._ctrlTrackInfo.LocationID = int.MinValue;
            this._ctrlTrackInfo.Name = "_ctrlTrackInfo";
            this._ctrlTrackInfo.Size = new System.Drawing.Size(486, 127);
            this._ctrlTrackInfo.TabIndex = 1;
            this._ctrlTrackInfo.FieldChanged += new FieldChangedEventHandler(this.FieldInformationChanged);
            // 
            // _tpgMisc
            // 
            this._tpgMisc.Controls.Add(this._tableMiscLayout);
            this._tpgMisc.Location = new System.Drawing.Point(4, 22);
            this._tpgMisc.Name = "_tpgMisc";
            this._tpgMisc.Size = new System.Drawing.Size(192, 74);
            this._tpgMisc.TabIndex = 1;
            this._tpgMisc.Text = "Miscellaneous";
            this._tpgMisc.UseVisualStyleBackColor = true;
            // 
            // _tableMiscLayout
            // 
            this._tableMiscLayout.AutoSize = true;
            this._tableMiscLayout.ColumnCount = 1;
            this._tableMiscLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMiscLayout.Controls.Add(this._ctrlDLInfo, 0, 1);
            this._tableMiscLayout.Controls.Add(this._ctrlMiscInfo, 0, 0);
            this._tableMiscLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMiscLayout.Location = new System.Drawing.Point(0, 0);
            this._tableMiscLayout.Name = "_tableMiscLayout";
            this._tableMiscLayout.RowCount = 2;
            this._tableMiscLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMiscLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMiscLayout.Size = new System.Drawing.Size(192, 74);
            this._tableMiscLayout.TabIndex = 4;
            // 
            // _ctrlDLInfo
            // 
            this._ctrlDLInfo.AutoSize = true;
            this._ctrlDLInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlDLInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._ctrlDLInfo.Location = new System.Drawing.Point(3, 54);
            this._ctrlDLInfo.Name = "_ctrlDLInfo";
            this._ctrlDLInfo.Size = new System.Drawing.Size(186, 17);
            this._ctrlDLInfo.TabIndex = 1;
            // 
            // _ctrlMiscInfo
            // 
            this._ctrlMiscInfo.AutoSize = true;
            this._ctrlMiscInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlMiscInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._ctrlMiscInfo.Location = new System.Drawing.Point(3, 3);
            this._ctrlMiscInfo.Name = "_ctrlMiscInfo";
            this._ctrlMiscInfo.Size = new System.Drawing.Size(186, 45);
            this._ctrlMiscInfo.TabIndex = 0;
            this._ctrlMiscInfo.FieldChanged += new FieldChangedEventHandler(this.FieldInformationChanged);
            // 
            // _tpgFamily
            // 
            this._tpgFamily.Controls.Add(this._ctrlFamily);
            this._tpgFamily.Location = new System.Drawing.Point(4, 40);
            this._tpgFamily.Name = "_tpgFamily";
            this._tpgFamily.Size = new System.Drawing.Size(192, 56);
            this._tpgFamily.TabIndex = 4;
            this._tpgFamily.Text = "Family";
            this._tpgFamily.UseVisualStyleBackColor = true;
            // 
            // _ctrlFamily
            // 
            this._ctrlFamily.AutoSize = true;
            this._ctrlFamily.ButtonSize = new System.Drawing.Size(0, 0);
            this._ctrlFamily.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlFamily.Location = new System.Drawing.Point(0, 0);
            this._ctrlFamily.Name = "_ctrlFamily";
            this._ctrlFamily.Size = new System.Drawing.Size(192, 56);
            this._ctrlFamily.TabIndex = 0;
            this._ctrlFamily.FamilyEdit += new FamilyEventHandler(this._ctrlFamily_FamilyEdit);
            this._ctrlFamily.FamilyRemoved += new FamilyEventHandler(this._ctrlFamily_FamilyRemoved);
            this._ctrlFamily.FamilyAdded += new FamilyEventHandler(this._ctrlFamily_FamilyAdded);
            // 
            // EvacueeInformationControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this._tabs);
            this.Name = "EvacueeInformationControl";
            this.Size = new System.Drawing.Size(500, 263);
            this._tabs.ResumeLayout(false);
            this._tpgEvacuee.ResumeLayout(false);
            this._tpgEvacuee.PerformLayout();
            this._tableEvacueeLayout.ResumeLayout(false);
            this._tableEvacueeLayout.PerformLayout();
            this._tpgTrack.ResumeLayout(false);
            this._tpgTrack.PerformLayout();
            this._tpgMisc.ResumeLayout(false);
            this._tpgMisc.PerformLayout();
            this._tableMiscLayout.ResumeLayout(false);
            this._tableMiscLayout.PerformLayout();
            this._tpgFamily.ResumeLayout(false);
            this._tpgFamily.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl _tabs;
        private System.Windows.Forms.TabPage _tpgEvacuee;
        private System.Windows.Forms.TabPage _tpgTrack;
        private System.Windows.Forms.TabPage _tpgMisc;
        private System.Windows.Forms.TabPage _tpgFamily;
        private System.Windows.Forms.TableLayoutPanel _tableEvacueeLayout;
        private System.Windows.Forms.TableLayoutPanel _tableMiscLayout;
        private PersonalInformationControl _ctrlPersonalInfo;
        private AddressInformationControl _ctrlAddressInfo;
        private DriversLicenseControl _ctrlDLInfo;
        private FamilyMembershipControl _ctrlFamily;
        private MiscellaneousInformationControl _ctrlMiscInfo;
        private TrackInformationControl _ctrlTrackInfo;

    }
}
