using Elledor.App.evacTRAX.Controls;
using Elledor.App.evacTRAX.Properties;
using System.Windows.Forms;

namespace Elledor.App.evacTRAX.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private MenuStrip _menuMain;
        private ToolStripMenuItem _menuFile;
        private ToolStripMenuItem _menuHelp;
        private ToolStripMenuItem _mitemHelpAbout;
        private ToolStripMenuItem _mitemFileExit;
        private GroupBox _grpActions;
        private Button _btnRegister;
        private Button _btnSend;
        private Button _btnUpdate;
        private ListView _lvwEvac;
        private ColumnHeader _colLastName;
        private ColumnHeader _colFirstName;
        private ColumnHeader _colLocation;
        private ColumnHeader _colID;
        private IncidentInfoControl _ctrlIncidentInfo;
        private ToolStripMenuItem _menuActions;
        private ToolStripMenuItem _mitemRegister;
        private ToolStripMenuItem _mitemActionsEdit;
        private ToolStripMenuItem _mitemSend;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem _mitemRefresh;
        private FlowLayoutPanel _flowActionsLayout;
        private FlowLayoutPanel _flowLeftDockLayout;
        private ToolStripMenuItem _mitemStart;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem _mitemPrint;
        private Button _btnPrint;
        private ToolStripComboBox toolStripComboBox1;
        private ToolStripMenuItem _mitemActionsGetConfig;
        private ETStatusBar _statBar;
        private ToolStripMenuItem _mitemEditOpts;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _mitemEditTestServer;
        private ColumnHeader _colClass;

        #region Windows Forms generated code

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
            this._menuMain = new System.Windows.Forms.MenuStrip();
            this._menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this._mitemEditOpts = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._mitemFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this._menuActions = new System.Windows.Forms.ToolStripMenuItem();
            this._mitemStart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this._mitemRegister = new System.Windows.Forms.ToolStripMenuItem();
            this._mitemActionsEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._mitemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._mitemEditTestServer = new System.Windows.Forms.ToolStripMenuItem();
            this._mitemSend = new System.Windows.Forms.ToolStripMenuItem();
            this._mitemActionsGetConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._mitemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this._menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this._mitemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this._grpActions = new System.Windows.Forms.GroupBox();
            this._flowActionsLayout = new System.Windows.Forms.FlowLayoutPanel();
            this._btnRegister = new System.Windows.Forms.Button();
            this._btnUpdate = new System.Windows.Forms.Button();
            this._btnPrint = new System.Windows.Forms.Button();
            this._btnSend = new System.Windows.Forms.Button();
            this._lvwEvac = new System.Windows.Forms.ListView();
            this._colLastName = new System.Windows.Forms.ColumnHeader();
            this._colFirstName = new System.Windows.Forms.ColumnHeader();
            this._colLocation = new System.Windows.Forms.ColumnHeader();
            this._colID = new System.Windows.Forms.ColumnHeader();
            this._colClass = new System.Windows.Forms.ColumnHeader();
            this._flowLeftDockLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this._statBar = new Elledor.App.evacTRAX.Controls.ETStatusBar();
            this._ctrlIncidentInfo = new Elledor.App.evacTRAX.Controls.IncidentInfoControl();
            this._menuMain.SuspendLayout();
            this._grpActions.SuspendLayout();
            this._flowActionsLayout.SuspendLayout();
            this._flowLeftDockLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menuMain
            // 
            this._menuMain.Font = Settings.Default.ApplicationFont;
            this._menuMain.Items.AddRange(new ToolStripItem[]
            {
                this._menuFile,
                this._menuActions,
                this._menuHelp
            });
            this._menuMain.Location = new System.Drawing.Point(0, 0);
            this._menuMain.Name = "_menuMain";
            this._menuMain.Size = new System.Drawing.Size(742, 26);
            this._menuMain.TabIndex = 2;
            this._menuMain.Text = "Main Menu";
            // 
            // _menuFile
            // 
            this._menuFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._menuFile.DropDownItems.AddRange(new ToolStripItem[]
            {
                this._mitemEditOpts,
                this.toolStripSeparator1,
                this._mitemFileExit
            });
            this._menuFile.Name = "_menuFile";
            this._menuFile.Size = new System.Drawing.Size(40, 22);
            this._menuFile.Text = "&File";
            // 
            // _mitemEditOpts
            // 
            this._mitemEditOpts.Name = "_mitemEditOpts";
            this._mitemEditOpts.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this._mitemEditOpts.Size = new System.Drawing.Size(172, 22);
            this._mitemEditOpts.Text = "&Options...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
            // 
            // _mitemFileExit
            // 
            this._mitemFileExit.Name = "_mitemFileExit";
            this._mitemFileExit.Size = new System.Drawing.Size(172, 22);
            this._mitemFileExit.Text = "E&xit...";
            // 
            // _menuActions
            // 
            this._menuActions.DropDownItems.AddRange(new ToolStripItem[]
            {
                this._mitemStart,
                this.toolStripSeparator5,
                this._mitemRegister,
                this._mitemActionsEdit,
                this._mitemPrint,
                this.toolStripSeparator3,
                this._mitemEditTestServer,
                this._mitemSend,
                this._mitemActionsGetConfig,
                this.toolStripSeparator4,
                this._mitemRefresh
            });
            this._menuActions.Name = "_menuActions";
            this._menuActions.Size = new System.Drawing.Size(94, 22);
            this._menuActions.Text = "&Actions";
            // 
            // _mitemStart
            // 
            this._mitemStart.Name = "_mitemStart";
            this._mitemStart.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this._mitemStart.Size = new System.Drawing.Size(227, 22);
            this._mitemStart.Text = "Start Incident";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(224, 6);
            // 
            // _mitemRegister
            // 
            this._mitemRegister.Enabled = false;
            this._mitemRegister.Name = "_mitemRegister";
            this._mitemRegister.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this._mitemRegister.Size = new System.Drawing.Size(227, 22);
            this._mitemRegister.Text = "&Register Evacuee...";
            // 
            // _mitemActionsEdit
            // 
            this._mitemActionsEdit.Enabled = false;
            this._mitemActionsEdit.Name = "_mitemActionsEdit";
            this._mitemActionsEdit.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this._mitemActionsEdit.Size = new System.Drawing.Size(227, 22);
            this._mitemActionsEdit.Text = "E&dit Evacuee...";
            // 
            // _mitemPrint
            // 
            this._mitemPrint.Enabled = false;
            this._mitemPrint.Name = "_mitemPrint";
            this._mitemPrint.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this._mitemPrint.Size = new System.Drawing.Size(227, 22);
            this._mitemPrint.Text = "&Print Badge...";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(224, 6);
            // 
            // _mitemEditTestServer
            // 
            this._mitemEditTestServer.Name = "_mitemEditTestServer";
            this._mitemEditTestServer.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this._mitemEditTestServer.Size = new System.Drawing.Size(227, 22);
            this._mitemEditTestServer.Text = "&Test Server";
            // 
            // _mitemSend
            // 
            this._mitemSend.Name = "_mitemSend";
            this._mitemSend.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this._mitemSend.Size = new System.Drawing.Size(227, 22);
            this._mitemSend.Text = "&Send to Server";
            // 
            // _mitemActionsGetConfig
            // 
            this._mitemActionsGetConfig.Name = "_mitemActionsGetConfig";
            this._mitemActionsGetConfig.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this._mitemActionsGetConfig.Size = new System.Drawing.Size(227, 22);
            this._mitemActionsGetConfig.Text = "&Get External Data";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(224, 6);
            // 
            // _mitemRefresh
            // 
            this._mitemRefresh.Name = "_mitemRefresh";
            this._mitemRefresh.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this._mitemRefresh.Size = new System.Drawing.Size(227, 22);
            this._mitemRefresh.Text = "Re&fresh Display";
            // 
            // _menuHelp
            // 
            this._menuHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._menuHelp.DropDownItems.AddRange(new ToolStripItem[]
            {
                this._mitemHelpAbout
            });
            this._menuHelp.Name = "_menuHelp";
            this._menuHelp.Size = new System.Drawing.Size(48, 22);
            this._menuHelp.Text = "&Help";
            // 
            // _mitemHelpAbout
            // 
            this._mitemHelpAbout.Name = "_mitemHelpAbout";
            this._mitemHelpAbout.Size = new System.Drawing.Size(114, 22);
            this._mitemHelpAbout.Text = "&About";
            // 
            // _grpActions
            // 
            this._grpActions.AutoSize = true;
            this._grpActions.Controls.Add(this._flowActionsLayout);
            this._grpActions.Location = new System.Drawing.Point(8, 3);
            this._grpActions.Margin = new System.Windows.Forms.Padding(0);
            this._grpActions.Name = "_grpActions";
            this._grpActions.Size = new System.Drawing.Size(112, 249);
            this._grpActions.TabIndex = 0;
            this._grpActions.TabStop = false;
            this._grpActions.Text = "Actions";
            // 
            // _flowActionsLayout
            // 
            this._flowActionsLayout.AutoSize = true;
            this._flowActionsLayout.Controls.Add(this._btnRegister);
            this._flowActionsLayout.Controls.Add(this._btnUpdate);
            this._flowActionsLayout.Controls.Add(this._btnPrint);
            this._flowActionsLayout.Controls.Add(this._btnSend);
            this._flowActionsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flowActionsLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flowActionsLayout.Location = new System.Drawing.Point(3, 22);
            this._flowActionsLayout.Name = "_flowActionsLayout";
            this._flowActionsLayout.Size = new System.Drawing.Size(106, 224);
            this._flowActionsLayout.TabIndex = 3;
            // 
            // _btnRegister
            // 
            this._btnRegister.Enabled = false;
            this._btnRegister.Location = new System.Drawing.Point(3, 3);
            this._btnRegister.Name = "_btnRegister";
            this._btnRegister.Size = Settings.Default.ButtonSize;
            this._btnRegister.TabIndex = 0;
            this._btnRegister.Text = "&Register";
            this._btnRegister.UseVisualStyleBackColor = true;
            // 
            // _btnUpdate
            // 
            this._btnUpdate.Enabled = false;
            this._btnUpdate.Location = new System.Drawing.Point(3, 59);
            this._btnUpdate.Name = "_btnUpdate";
            this._btnUpdate.Size = Settings.Default.ButtonSize;
            this._btnUpdate.TabIndex = 1;
            this._btnUpdate.Text = "E&dit";
            this._btnUpdate.UseVisualStyleBackColor = true;
            // 
            // _btnPrint
            // 
            this._btnPrint.Enabled = false;
            this._btnPrint.Location = new System.Drawing.Point(3, 115);
            this._btnPrint.Name = "_btnPrint";
            this._btnPrint.Size = Settings.Default.ButtonSize;
            this._btnPrint.TabIndex = 2;
            this._btnPrint.Text = "&Print";
            this._btnPrint.UseVisualStyleBackColor = true;
            // 
            // _btnSend
            // 
            this._btnSend.Location = new System.Drawing.Point(3, 171);
            this._btnSend.Name = "_btnSend";
            this._btnSend.Size = Settings.Default.ButtonSize;
            this._btnSend.TabIndex = 3;
            this._btnSend.Text = "Se&nd";
            this._btnSend.UseVisualStyleBackColor = true;
            // 
            // _lvwEvac
            // 
            this._lvwEvac.Columns.AddRange(new ColumnHeader[]
            {
                this._colLastName,
                this._colFirstName,
                this._colLocation,
                this._colID,
                this._colClass
            });
            this._lvwEvac.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lvwEvac.Enabled = false;
            this._lvwEvac.FullRowSelect = true;
            this._lvwEvac.GridLines = true;
            this._lvwEvac.HideSelection = false;
            this._lvwEvac.Location = new System.Drawing.Point(123, 121);
            this._lvwEvac.MultiSelect = false;
            this._lvwEvac.Name = "_lvwEvac";
            this._lvwEvac.Size = new System.Drawing.Size(619, 368);
            this._lvwEvac.TabIndex = 4;
            this._lvwEvac.UseCompatibleStateImageBehavior = false;
            this._lvwEvac.View = System.Windows.Forms.View.Details;
            // 
            // _colLastName
            // 
            this._colLastName.Text = "Last Name";
            this._colLastName.Width = 94;
            // 
            // _colFirstName
            // 
            this._colFirstName.Text = "First Name";
            this._colFirstName.Width = 97;
            // 
            // _colLocation
            // 
            this._colLocation.Text = "Location";
            this._colLocation.Width = 82;
            // 
            // _colID
            // 
            this._colID.Text = "ID";
            this._colID.Width = 26;
            // 
            // _colClass
            // 
            this._colClass.Text = "Class";
            this._colClass.Width = 316;
            // 
            // _flowLeftDockLayout
            // 
            this._flowLeftDockLayout.AutoSize = true;
            this._flowLeftDockLayout.Controls.Add(this._grpActions);
            this._flowLeftDockLayout.Dock = System.Windows.Forms.DockStyle.Left;
            this._flowLeftDockLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flowLeftDockLayout.Location = new System.Drawing.Point(0, 121);
            this._flowLeftDockLayout.Name = "_flowLeftDockLayout";
            this._flowLeftDockLayout.Padding = new System.Windows.Forms.Padding(8, 3, 3, 0);
            this._flowLeftDockLayout.Size = new System.Drawing.Size(123, 368);
            this._flowLeftDockLayout.TabIndex = 3;
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Items.AddRange(new object[]
            {
                "Item One",
                "Item Two",
                "Item Three",
                "Item Four",
                "Item Five"
            });
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(121, 23);
            // 
            // _statBar
            // 
            this._statBar.Font = Settings.Default.ApplicationFont;
            this._statBar.Location = new System.Drawing.Point(0, 489);
            this._statBar.Name = "_statBar";
            this._statBar.Size = new System.Drawing.Size(742, 27);
            this._statBar.TabIndex = 5;
            // 
            // _ctrlIncidentInfo
            // 
            this._ctrlIncidentInfo.AutoSize = true;
            this._ctrlIncidentInfo.ButtonSize = Settings.Default.ButtonSize;
            this._ctrlIncidentInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._ctrlIncidentInfo.Location = new System.Drawing.Point(0, 26);
            this._ctrlIncidentInfo.Name = "_ctrlIncidentInfo";
            this._ctrlIncidentInfo.Padding = new System.Windows.Forms.Padding(8, 0, 8, 6);
            this._ctrlIncidentInfo.Size = new System.Drawing.Size(742, 95);
            this._ctrlIncidentInfo.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(742, 516);
            this.Controls.Add(this._lvwEvac);
            this.Controls.Add(this._flowLeftDockLayout);
            this.Controls.Add(this._statBar);
            this.Controls.Add(this._ctrlIncidentInfo);
            this.Controls.Add(this._menuMain);
            this.DoubleBuffered = true;
            this.Font = Settings.Default.ApplicationFont;
            this.MainMenuStrip = this._menuMain;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "rapidTAG evac";
            this._menuMain.ResumeLayout(false);
            this._menuMain.PerformLayout();
            this._grpActions.ResumeLayout(false);
            this._grpActions.PerformLayout();
            this._flowActionsLayout.ResumeLayout(false);
            this._flowLeftDockLayout.ResumeLayout(false);
            this._flowLeftDockLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
