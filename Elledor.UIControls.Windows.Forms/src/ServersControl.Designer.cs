namespace Elledor.UIControls.Windows.Forms
{
    partial class ServersControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _btnNew;
        private System.Windows.Forms.Button _btnEdit;
        private System.Windows.Forms.Button _btnTest;
        private System.Windows.Forms.Button _btnDelete;
        private ServerListView _lvServers;
        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;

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

        private void InitializeComponent()
        {
            this._btnNew = new System.Windows.Forms.Button();
            this._btnEdit = new System.Windows.Forms.Button();
            this._btnTest = new System.Windows.Forms.Button();
            this._btnDelete = new System.Windows.Forms.Button();
            this._lvServers = new ServerListView();
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._tableMainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnNew
            // 
            this._btnNew.Location = new System.Drawing.Point(462, 0);
            this._btnNew.Margin = new System.Windows.Forms.Padding(6, 0, 0, 3);
            this._btnNew.Name = "_btnNew";
            this._btnNew.Size = new System.Drawing.Size(75, 23);
            this._btnNew.TabIndex = 1;
            this._btnNew.Text = "New";
            this._btnNew.UseVisualStyleBackColor = true;
            this._btnNew.Click += new System.EventHandler(this._btnNew_Click);
            // 
            // _btnEdit
            // 
            this._btnEdit.Enabled = false;
            this._btnEdit.Location = new System.Drawing.Point(462, 29);
            this._btnEdit.Margin = new System.Windows.Forms.Padding(6, 3, 0, 3);
            this._btnEdit.Name = "_btnEdit";
            this._btnEdit.Size = new System.Drawing.Size(75, 23);
            this._btnEdit.TabIndex = 2;
            this._btnEdit.Text = "Edit";
            this._btnEdit.UseVisualStyleBackColor = true;
            this._btnEdit.Click += new System.EventHandler(this._btnEdit_Click);
            // 
            // _btnTest
            // 
            this._btnTest.Enabled = false;
            this._btnTest.Location = new System.Drawing.Point(462, 58);
            this._btnTest.Margin = new System.Windows.Forms.Padding(6, 3, 0, 3);
            this._btnTest.Name = "_btnTest";
            this._btnTest.Size = new System.Drawing.Size(75, 23);
            this._btnTest.TabIndex = 3;
            this._btnTest.Text = "Test";
            this._btnTest.UseVisualStyleBackColor = true;
            this._btnTest.Click += new System.EventHandler(this._btnTest_Click);
            // 
            // _btnDelete
            // 
            this._btnDelete.Enabled = false;
            this._btnDelete.Location = new System.Drawing.Point(462, 87);
            this._btnDelete.Margin = new System.Windows.Forms.Padding(6, 3, 0, 3);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new System.Drawing.Size(75, 23);
            this._btnDelete.TabIndex = 4;
            this._btnDelete.Text = "Delete";
            this._btnDelete.UseVisualStyleBackColor = true;
            this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            // 
            // _lvServers
            // 
            this._lvServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lvServers.FullRowSelect = true;
            this._lvServers.Location = new System.Drawing.Point(3, 3);
            this._lvServers.MultiSelect = false;
            this._lvServers.Name = "_lvServers";
            this._tableMainLayout.SetRowSpan(this._lvServers, 5);
            this._lvServers.Size = new System.Drawing.Size(450, 200);
            this._lvServers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._lvServers.TabIndex = 0;
            this._lvServers.UseCompatibleStateImageBehavior = false;
            this._lvServers.View = System.Windows.Forms.View.Details;
            this._lvServers.SelectedIndexChanged += new System.EventHandler(this._lvServers_SelectedIndexChanged);
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.ColumnCount = 2;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.Controls.Add(this._btnNew, 1, 0);
            this._tableMainLayout.Controls.Add(this._lvServers, 0, 0);
            this._tableMainLayout.Controls.Add(this._btnDelete, 1, 3);
            this._tableMainLayout.Controls.Add(this._btnTest, 1, 2);
            this._tableMainLayout.Controls.Add(this._btnEdit, 1, 1);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(0, 0);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 5;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMainLayout.Size = new System.Drawing.Size(537, 206);
            this._tableMainLayout.TabIndex = 0;
            // 
            // ServersControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._tableMainLayout);
            this.Name = "ServersControl";
            this.Size = new System.Drawing.Size(537, 206);
            this._tableMainLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
