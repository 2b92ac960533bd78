namespace Elledor.UIControls.Windows.Forms
{
    partial class CtrlServers
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._btnNew = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnEdit = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnTest = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnDelete = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._lvServers = new ServerListView();
            this._tableMainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.ColumnCount = 2;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.Controls.Add(this._btnNew, 1, 0);
            this._tableMainLayout.Controls.Add(this._btnEdit, 1, 1);
            this._tableMainLayout.Controls.Add(this._btnTest, 1, 2);
            this._tableMainLayout.Controls.Add(this._btnDelete, 1, 3);
            this._tableMainLayout.Controls.Add(this._lvServers, 0, 0);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(0, 0);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 5;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.Size = new System.Drawing.Size(432, 260);
            this._tableMainLayout.TabIndex = 0;
            // 
            // _btnNew
            // 
            this._btnNew.Location = new System.Drawing.Point(379, 3);
            this._btnNew.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._btnNew.MouseOutImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnAdd_Off;
            this._btnNew.MouseOverImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnAdd_On;
            this._btnNew.Name = "_btnNew";
            this._btnNew.PreventNotifyDefaultChanges = true;
            this._btnNew.Size = new System.Drawing.Size(50, 50);
            this._btnNew.TabIndex = 0;
            this._btnNew.UseVisualStyleBackColor = true;
            this._btnNew.Click += new System.EventHandler(this.ServersModButtonHandler);
            // 
            // _btnEdit
            // 
            this._btnEdit.Enabled = false;
            this._btnEdit.Location = new System.Drawing.Point(379, 59);
            this._btnEdit.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._btnEdit.MouseOutImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnEdit_Off;
            this._btnEdit.MouseOverImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnEdit_On;
            this._btnEdit.Name = "_btnEdit";
            this._btnEdit.PreventNotifyDefaultChanges = true;
            this._btnEdit.Size = new System.Drawing.Size(50, 50);
            this._btnEdit.TabIndex = 1;
            this._btnEdit.UseVisualStyleBackColor = true;
            this._btnEdit.Click += new System.EventHandler(this.ServersModButtonHandler);
            // 
            // _btnTest
            // 
            this._btnTest.Enabled = false;
            this._btnTest.Location = new System.Drawing.Point(379, 115);
            this._btnTest.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._btnTest.MouseOutImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.server_test_gray;
            this._btnTest.MouseOverImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.server_test_orange;
            this._btnTest.Name = "_btnTest";
            this._btnTest.PreventNotifyDefaultChanges = true;
            this._btnTest.Size = new System.Drawing.Size(50, 50);
            this._btnTest.TabIndex = 2;
            this._btnTest.UseVisualStyleBackColor = true;
            this._btnTest.Click += new System.EventHandler(this._btnTest_Click);
            // 
            // _btnDelete
            // 
            this._btnDelete.Enabled = false;
            this._btnDelete.Location = new System.Drawing.Point(379, 171);
            this._btnDelete.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Flat;
            this._btnDelete.MouseOutImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnDelete_Off;
            this._btnDelete.MouseOverImage = global::Elledor.UIControls.Windows.Forms.Properties.Resources.BtnDelete_On;
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.PreventNotifyDefaultChanges = true;
            this._btnDelete.Size = new System.Drawing.Size(50, 50);
            this._btnDelete.TabIndex = 3;
            this._btnDelete.UseVisualStyleBackColor = true;
            this._btnDelete.Click += new System.EventHandler(this.ServersModButtonHandler);
            // 
            // _lvServers
            // 
            this._lvServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lvServers.FullRowSelect = true;
            this._lvServers.Location = new System.Drawing.Point(3, 3);
            this._lvServers.MultiSelect = false;
            this._lvServers.Name = "_lvServers";
            this._tableMainLayout.SetRowSpan(this._lvServers, 5);
            this._lvServers.Size = new System.Drawing.Size(370, 254);
            this._lvServers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._lvServers.TabIndex = 4;
            this._lvServers.UseCompatibleStateImageBehavior = false;
            this._lvServers.View = System.Windows.Forms.View.Details;
            this._lvServers.SelectedIndexChanged += new System.EventHandler(this._lvServers_SelectedIndexChanged);
            // 
            // CtrlServers
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this._tableMainLayout);
            this.Name = "CtrlServers";
            this.Size = new System.Drawing.Size(432, 260);
            this._tableMainLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnNew;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnEdit;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnTest;
        private Elledor.UIControls.Windows.Controls.HoverButton _btnDelete;
        private ServerListView _lvServers;
    }
}
