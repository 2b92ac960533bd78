namespace Elledor.App.Command
{
    partial class FrmOptions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOptions));
            this._tabsOptions = new System.Windows.Forms.TabControl();
            this._tpgServer = new System.Windows.Forms.TabPage();
            this._ctrlServers = new Elledor.UIControls.Windows.Forms.CtrlServers();
            this._flowCmdTimerStatus = new System.Windows.Forms.FlowLayoutPanel();
            this._lblCmdTimer = new System.Windows.Forms.Label();
            this._lblCmdTimerStatus = new System.Windows.Forms.Label();
            this._tpgOrg = new System.Windows.Forms.TabPage();
            this._ctrlOrgInfo = new Elledor.UIControls.Windows.Forms.OrgInfoControl();
            this._tpgScanners = new System.Windows.Forms.TabPage();
            this._tableScanCfgLayout = new System.Windows.Forms.TableLayoutPanel();
            this._btnSerialCfg = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnUsbCfg = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnSmartCardCfg = new Elledor.UIControls.Windows.Controls.HoverButton();
            this.cbUseSmartCardReader = new System.Windows.Forms.CheckBox();
            this.cbUseUSBReader = new System.Windows.Forms.CheckBox();
            this.cbUseSerialReader = new System.Windows.Forms.CheckBox();
            this._btnSmartCardSerialCfg = new Elledor.UIControls.Windows.Controls.HoverButton();
            this.cbUseSmartCardSerialReader = new System.Windows.Forms.CheckBox();
            this._tpgPrinting = new System.Windows.Forms.TabPage();
            this.cboOutputType = new System.Windows.Forms.ComboBox();
            this.lblOutputType = new System.Windows.Forms.Label();
            this._ctrlPrintSettings = new Elledor.Common.BadgePrinting.PrintSettingsControl();
            this._tpgTime = new System.Windows.Forms.TabPage();
            this._ctrlTimeSettings = new Elledor.Common.Time.Desktop.Ui.TimeSettingsControl();
            this._cmdTimerController = new System.ServiceProcess.ServiceController("CommandTimer");
            this._tabsOptions.SuspendLayout();
            this._tpgServer.SuspendLayout();
            this._flowCmdTimerStatus.SuspendLayout();
            this._tpgOrg.SuspendLayout();
            this._tpgScanners.SuspendLayout();
            this._tableScanCfgLayout.SuspendLayout();
            this._tpgPrinting.SuspendLayout();
            this._tpgTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabsOptions
            // 
            this._tabsOptions.Controls.Add(this._tpgServer);
            this._tabsOptions.Controls.Add(this._tpgOrg);
            this._tabsOptions.Controls.Add(this._tpgScanners);
            this._tabsOptions.Controls.Add(this._tpgPrinting);
            this._tabsOptions.Controls.Add(this._tpgTime);
            this._tabsOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabsOptions.Location = new System.Drawing.Point(5, 65);
            this._tabsOptions.Name = "_tabsOptions";
            this._tabsOptions.SelectedIndex = 0;
            this._tabsOptions.Size = new System.Drawing.Size(636, 445);
            this._tabsOptions.TabIndex = 1;
            // 
            // _tpgServer
            // 
            this._tpgServer.Controls.Add(this._ctrlServers);
            this._tpgServer.Controls.Add(this._flowCmdTimerStatus);
            this._tpgServer.Location = new System.Drawing.Point(4, 27);
            this._tpgServer.Name = "_tpgServer";
            this._tpgServer.Padding = new System.Windows.Forms.Padding(3);
            this._tpgServer.Size = new System.Drawing.Size(628, 414);
            this._tpgServer.TabIndex = 1;
            this._tpgServer.Text = "Server";
            this._tpgServer.UseVisualStyleBackColor = true;
            // 
            // _ctrlServers
            // 
            this._ctrlServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlServers.Location = new System.Drawing.Point(3, 3);
            this._ctrlServers.Name = "_ctrlServers";
            this._ctrlServers.Size = new System.Drawing.Size(622, 390);
            this._ctrlServers.TabIndex = 0;
            // 
            // _flowCmdTimerStatus
            // 
            this._flowCmdTimerStatus.AutoSize = true;
            this._flowCmdTimerStatus.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._flowCmdTimerStatus.Controls.Add(this._lblCmdTimer);
            this._flowCmdTimerStatus.Controls.Add(this._lblCmdTimerStatus);
            this._flowCmdTimerStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._flowCmdTimerStatus.Location = new System.Drawing.Point(3, 393);
            this._flowCmdTimerStatus.Name = "_flowCmdTimerStatus";
            this._flowCmdTimerStatus.Size = new System.Drawing.Size(622, 18);
            this._flowCmdTimerStatus.TabIndex = 1;
            // 
            // _lblCmdTimer
            // 
            this._lblCmdTimer.AutoSize = true;
            this._lblCmdTimer.Location = new System.Drawing.Point(3, 0);
            this._lblCmdTimer.Name = "_lblCmdTimer";
            this._lblCmdTimer.Size = new System.Drawing.Size(169, 18);
            this._lblCmdTimer.TabIndex = 0;
            this._lblCmdTimer.Text = "Command Timer Status:";
            // 
            // _lblCmdTimerStatus
            // 
            this._lblCmdTimerStatus.AutoSize = true;
            this._lblCmdTimerStatus.Location = new System.Drawing.Point(178, 0);
            this._lblCmdTimerStatus.Name = "_lblCmdTimerStatus";
            this._lblCmdTimerStatus.Size = new System.Drawing.Size(61, 18);
            this._lblCmdTimerStatus.TabIndex = 1;
            this._lblCmdTimerStatus.Text = "Stopped";
            // 
            // _tpgOrg
            // 
            this._tpgOrg.Controls.Add(this._ctrlOrgInfo);
            this._tpgOrg.Location = new System.Drawing.Point(4, 22);
            this._tpgOrg.Name = "_tpgOrg";
            this._tpgOrg.Padding = new System.Windows.Forms.Padding(3);
            this._tpgOrg.Size = new System.Drawing.Size(192, 74);
            this._tpgOrg.TabIndex = 0;
            this._tpgOrg.Text = "Organization";
            this._tpgOrg.UseVisualStyleBackColor = true;
            // 
            // _ctrlOrgInfo
            // 
            this._ctrlOrgInfo.Dirty = false;
            this._ctrlOrgInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlOrgInfo.LabelFont = new System.Drawing.Font("Tahoma", 11.25F);
            this._ctrlOrgInfo.Location = new System.Drawing.Point(3, 3);
            this._ctrlOrgInfo.Name = "_ctrlOrgInfo";
            this._ctrlOrgInfo.Size = new System.Drawing.Size(186, 68);
            this._ctrlOrgInfo.TabIndex = 0;
            // 
            // _tpgScanners
            // 
            this._tpgScanners.Controls.Add(this._tableScanCfgLayout);
            this._tpgScanners.Location = new System.Drawing.Point(4, 27);
            this._tpgScanners.Name = "_tpgScanners";
            this._tpgScanners.Padding = new System.Windows.Forms.Padding(3);
            this._tpgScanners.Size = new System.Drawing.Size(628, 414);
            this._tpgScanners.TabIndex = 2;
            this._tpgScanners.Text = "Scanners";
            this._tpgScanners.UseVisualStyleBackColor = true;
            // 
            // _tableScanCfgLayout
            // 
            this._tableScanCfgLayout.AutoSize = true;
            this._tableScanCfgLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableScanCfgLayout.ColumnCount = 6;
            this._tableScanCfgLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableScanCfgLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableScanCfgLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableScanCfgLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableScanCfgLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableScanCfgLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableScanCfgLayout.Controls.Add(this._btnSerialCfg, 1, 1);
            this._tableScanCfgLayout.Controls.Add(this._btnUsbCfg, 2, 1);
            this._tableScanCfgLayout.Controls.Add(this._btnSmartCardCfg, 3, 1);
            this._tableScanCfgLayout.Controls.Add(this.cbUseSmartCardReader, 3, 2);
            this._tableScanCfgLayout.Controls.Add(this.cbUseUSBReader, 2, 2);
            this._tableScanCfgLayout.Controls.Add(this.cbUseSerialReader, 1, 2);
            this._tableScanCfgLayout.Controls.Add(this._btnSmartCardSerialCfg, 4, 1);
            this._tableScanCfgLayout.Controls.Add(this.cbUseSmartCardSerialReader, 4, 2);
            this._tableScanCfgLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableScanCfgLayout.Location = new System.Drawing.Point(3, 3);
            this._tableScanCfgLayout.Name = "_tableScanCfgLayout";
            this._tableScanCfgLayout.RowCount = 4;
            this._tableScanCfgLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableScanCfgLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableScanCfgLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._tableScanCfgLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableScanCfgLayout.Size = new System.Drawing.Size(622, 408);
            this._tableScanCfgLayout.TabIndex = 2;
            // 
            // _btnSerialCfg
            // 
            this._btnSerialCfg.AutoSize = true;
            this._btnSerialCfg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnSerialCfg.Location = new System.Drawing.Point(84, 140);
            this._btnSerialCfg.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._btnSerialCfg.MouseOutImage = global::Elledor.App.Command.Properties.Resources.ImgScanCfgOff;
            this._btnSerialCfg.MouseOverImage = global::Elledor.App.Command.Properties.Resources.ImgScanCfgOn;
            this._btnSerialCfg.Name = "_btnSerialCfg";
            this._btnSerialCfg.PreventNotifyDefaultChanges = true;
            this._btnSerialCfg.Size = new System.Drawing.Size(115, 88);
            this._btnSerialCfg.TabIndex = 0;
            this._btnSerialCfg.Text = "Serial Scanners";
            this._btnSerialCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btnSerialCfg.UseVisualStyleBackColor = true;
            // 
            // _btnUsbCfg
            // 
            this._btnUsbCfg.AutoSize = true;
            this._btnUsbCfg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnUsbCfg.Location = new System.Drawing.Point(205, 140);
            this._btnUsbCfg.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._btnUsbCfg.MouseOutImage = global::Elledor.App.Command.Properties.Resources.ImgScanCfgOff;
            this._btnUsbCfg.MouseOverImage = global::Elledor.App.Command.Properties.Resources.ImgScanCfgOn;
            this._btnUsbCfg.Name = "_btnUsbCfg";
            this._btnUsbCfg.PreventNotifyDefaultChanges = true;
            this._btnUsbCfg.Size = new System.Drawing.Size(109, 88);
            this._btnUsbCfg.TabIndex = 1;
            this._btnUsbCfg.Text = "USB Scanners";
            this._btnUsbCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btnUsbCfg.UseVisualStyleBackColor = true;
            // 
            // _btnSmartCardCfg
            // 
            this._btnSmartCardCfg.AutoSize = true;
            this._btnSmartCardCfg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnSmartCardCfg.Location = new System.Drawing.Point(320, 140);
            this._btnSmartCardCfg.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._btnSmartCardCfg.MouseOutImage = global::Elledor.App.Command.Properties.Resources.ImgScanCfgOff;
            this._btnSmartCardCfg.MouseOverImage = global::Elledor.App.Command.Properties.Resources.ImgScanCfgOn;
            this._btnSmartCardCfg.Name = "_btnSmartCardCfg";
            this._btnSmartCardCfg.PreventNotifyDefaultChanges = true;
            this._btnSmartCardCfg.Size = new System.Drawing.Size(87, 88);
            this._btnSmartCardCfg.TabIndex = 2;
            this._btnSmartCardCfg.Text = "SmartCard";
            this._btnSmartCardCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btnSmartCardCfg.UseVisualStyleBackColor = true;
            // 
            // cbUseSmartCardReader
            // 
            this.cbUseSmartCardReader.AutoSize = true;
            this.cbUseSmartCardReader.Location = new System.Drawing.Point(320, 234);
            this.cbUseSmartCardReader.Name = "cbUseSmartCardReader";
            this.cbUseSmartCardReader.Size = new System.Drawing.Size(77, 22);
            this.cbUseSmartCardReader.TabIndex = 3;
            this.cbUseSmartCardReader.Text = "Enabled";
            this.cbUseSmartCardReader.UseVisualStyleBackColor = true;
            this.cbUseSmartCardReader.CheckedChanged += new System.EventHandler(this.cbUse_CheckedChanged);
            // 
            // cbUseUSBReader
            // 
            this.cbUseUSBReader.AutoSize = true;
            this.cbUseUSBReader.Location = new System.Drawing.Point(205, 234);
            this.cbUseUSBReader.Name = "cbUseUSBReader";
            this.cbUseUSBReader.Size = new System.Drawing.Size(77, 22);
            this.cbUseUSBReader.TabIndex = 4;
            this.cbUseUSBReader.Text = "Enabled";
            this.cbUseUSBReader.UseVisualStyleBackColor = true;
            this.cbUseUSBReader.CheckedChanged += new System.EventHandler(this.cbUse_CheckedChanged);
            // 
            // cbUseSerialReader
            // 
            this.cbUseSerialReader.AutoSize = true;
            this.cbUseSerialReader.Location = new System.Drawing.Point(84, 234);
            this.cbUseSerialReader.Name = "cbUseSerialReader";
            this.cbUseSerialReader.Size = new System.Drawing.Size(77, 22);
            this.cbUseSerialReader.TabIndex = 5;
            this.cbUseSerialReader.Text = "Enabled";
            this.cbUseSerialReader.UseVisualStyleBackColor = true;
            this.cbUseSerialReader.CheckedChanged += new System.EventHandler(this.cbUse_CheckedChanged);
            // 
            // _btnSmartCardSerialCfg
            // 
            this._btnSmartCardSerialCfg.AutoSize = true;
            this._btnSmartCardSerialCfg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnSmartCardSerialCfg.Location = new System.Drawing.Point(413, 140);
            this._btnSmartCardSerialCfg.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._btnSmartCardSerialCfg.MouseOutImage = global::Elledor.App.Command.Properties.Resources.ImgScanCfgOff;
            this._btnSmartCardSerialCfg.MouseOverImage = global::Elledor.App.Command.Properties.Resources.ImgScanCfgOn;
            this._btnSmartCardSerialCfg.Name = "_btnSmartCardSerialCfg";
            this._btnSmartCardSerialCfg.PreventNotifyDefaultChanges = true;
            this._btnSmartCardSerialCfg.Size = new System.Drawing.Size(125, 88);
            this._btnSmartCardSerialCfg.TabIndex = 6;
            this._btnSmartCardSerialCfg.Text = "SmartCard Serial";
            this._btnSmartCardSerialCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btnSmartCardSerialCfg.UseVisualStyleBackColor = true;
            // 
            // cbUseSmartCardSerialReader
            // 
            this.cbUseSmartCardSerialReader.AutoSize = true;
            this.cbUseSmartCardSerialReader.Location = new System.Drawing.Point(413, 234);
            this.cbUseSmartCardSerialReader.Name = "cbUseSmartCardSerialReader";
            this.cbUseSmartCardSerialReader.Size = new System.Drawing.Size(77, 22);
            this.cbUseSmartCardSerialReader.TabIndex = 7;
            this.cbUseSmartCardSerialReader.Text = "Enabled";
            this.cbUseSmartCardSerialReader.UseVisualStyleBackColor = true;
            this.cbUseSmartCardSerialReader.CheckedChanged += new System.EventHandler(this.cbUse_CheckedChanged);
            // 
            // _tpgPrinting
            // 
            this._tpgPrinting.Controls.Add(this.cboOutputType);
            this._tpgPrinting.Controls.Add(this.lblOutputType);
            this._tpgPrinting.Controls.Add(this._ctrlPrintSettings);
            this._tpgPrinting.Location = new System.Drawing.Point(4, 22);
            this._tpgPrinting.Name = "_tpgPrinting";
            this._tpgPrinting.Size = new System.Drawing.Size(628, 414);
            this._tpgPrinting.TabIndex = 3;
            this._tpgPrinting.Text = "Printing";
            this._tpgPrinting.UseVisualStyleBackColor = true;
            // 
            // cboOutputType
            // 
            this.cboOutputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOutputType.FormattingEnabled = true;
            this.cboOutputType.Location = new System.Drawing.Point(130, 248);
            this.cboOutputType.Name = "cboOutputType";
            this.cboOutputType.Size = new System.Drawing.Size(171, 26);
            this.cboOutputType.TabIndex = 2;
            // 
            // lblOutputType
            // 
            this.lblOutputType.AutoSize = true;
            this.lblOutputType.Location = new System.Drawing.Point(16, 248);
            this.lblOutputType.Name = "lblOutputType";
            this.lblOutputType.Size = new System.Drawing.Size(92, 18);
            this.lblOutputType.TabIndex = 1;
            this.lblOutputType.Text = "Output Type";
            // 
            // _ctrlPrintSettings
            // 
            this._ctrlPrintSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ctrlPrintSettings.Dirty = false;
            this._ctrlPrintSettings.EnableBorder = false;
            this._ctrlPrintSettings.EnablePrintingCheckbox = false;
            this._ctrlPrintSettings.EnableProjectSelection = false;
            this._ctrlPrintSettings.LabelFont = new System.Drawing.Font("Tahoma", 11.25F);
            this._ctrlPrintSettings.Location = new System.Drawing.Point(3, 3);
            this._ctrlPrintSettings.ManagedOptions = "";
            this._ctrlPrintSettings.Name = "_ctrlPrintSettings";
            this._ctrlPrintSettings.Size = new System.Drawing.Size(622, 204);
            this._ctrlPrintSettings.SupportFargoEncoding = false;
            this._ctrlPrintSettings.SupportIDCentre = false;
            this._ctrlPrintSettings.SupportSmartCardEncoding = false;
            this._ctrlPrintSettings.TabIndex = 0;
            this._ctrlPrintSettings.Text = "Print Settings";
            // 
            // _tpgTime
            // 
            this._tpgTime.Controls.Add(this._ctrlTimeSettings);
            this._tpgTime.Location = new System.Drawing.Point(4, 22);
            this._tpgTime.Name = "_tpgTime";
            this._tpgTime.Size = new System.Drawing.Size(192, 74);
            this._tpgTime.TabIndex = 4;
            this._tpgTime.Text = "Time";
            this._tpgTime.UseVisualStyleBackColor = true;
            // 
            // _ctrlTimeSettings
            // 
            this._ctrlTimeSettings.AutoSize = true;
            this._ctrlTimeSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlTimeSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlTimeSettings.EnableSyncMethods = false;
            this._ctrlTimeSettings.EnableTimeServiceCommands = false;
            this._ctrlTimeSettings.Location = new System.Drawing.Point(0, 0);
            this._ctrlTimeSettings.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._ctrlTimeSettings.Name = "_ctrlTimeSettings";
            this._ctrlTimeSettings.Size = new System.Drawing.Size(192, 74);
            this._ctrlTimeSettings.TabIndex = 0;
            // 
            // _cmdTimerController: named in its constructor (Mono's ServiceName setter calls the unimplemented Close).
            // 
            // 
            // FrmOptions
            // 
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(646, 515);
            this.Controls.Add(this._tabsOptions);
            this.HeaderImage = global::Elledor.App.Command.Properties.Resources.form_options;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOptions";
            this.ShowIcon = true;
            this.Controls.SetChildIndex(this._tabsOptions, 0);
            this._tabsOptions.ResumeLayout(false);
            this._tpgServer.ResumeLayout(false);
            this._tpgServer.PerformLayout();
            this._flowCmdTimerStatus.ResumeLayout(false);
            this._flowCmdTimerStatus.PerformLayout();
            this._tpgOrg.ResumeLayout(false);
            this._tpgScanners.ResumeLayout(false);
            this._tpgScanners.PerformLayout();
            this._tableScanCfgLayout.ResumeLayout(false);
            this._tableScanCfgLayout.PerformLayout();
            this._tpgPrinting.ResumeLayout(false);
            this._tpgPrinting.PerformLayout();
            this._tpgTime.ResumeLayout(false);
            this._tpgTime.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl _tabsOptions;
        private System.Windows.Forms.TabPage _tpgOrg;
        private System.Windows.Forms.TabPage _tpgServer;
        private Elledor.UIControls.Windows.Forms.OrgInfoControl _ctrlOrgInfo;
        private Elledor.UIControls.Windows.Forms.CtrlServers _ctrlServers;
        private System.Windows.Forms.TabPage _tpgScanners;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnSerialCfg;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnUsbCfg;
        private System.Windows.Forms.TableLayoutPanel _tableScanCfgLayout;
        private System.Windows.Forms.TabPage _tpgPrinting;
        private Elledor.Common.BadgePrinting.PrintSettingsControl _ctrlPrintSettings;
        private System.Windows.Forms.TabPage _tpgTime;
        private Elledor.Common.Time.Desktop.Ui.TimeSettingsControl _ctrlTimeSettings;
        private System.Windows.Forms.FlowLayoutPanel _flowCmdTimerStatus;
        private System.Windows.Forms.Label _lblCmdTimer;
        private System.Windows.Forms.Label _lblCmdTimerStatus;
        private System.ServiceProcess.ServiceController _cmdTimerController;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnSmartCardCfg;
        private System.Windows.Forms.CheckBox cbUseSmartCardReader;
        private System.Windows.Forms.CheckBox cbUseUSBReader;
        private System.Windows.Forms.CheckBox cbUseSerialReader;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnSmartCardSerialCfg;
        private System.Windows.Forms.CheckBox cbUseSmartCardSerialReader;
        private System.Windows.Forms.ComboBox cboOutputType;
        private System.Windows.Forms.Label lblOutputType;
    }
}
