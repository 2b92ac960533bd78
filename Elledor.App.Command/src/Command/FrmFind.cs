/*
 * A search dialog that looks up entities of one incident by text and lets the user pick one
 * result. Pressing Enter in the text box or clicking Find runs ProcessFind. ProcessFind fills the
 * list from IncidentTable.FindIncidentEntity and asks ViewManager for each hit's assignment and
 * chart. Selecting a row stores its TraxID in SelectedTraxID and raises ItemSelected, so a caller
 * can react without closing the dialog. Double-clicking a row stores the TraxID and sets
 * DialogResult to OK. In both IncidentID and SelectedTraxID, Int32.MinValue means "none".
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Diagram;
using Elledor.App.Command.Properties;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.Command
{
    public class FrmFind : Elledor.UIControls.Windows.Forms.FrmGeneric
    {
        #region Events

        public event EventHandler ItemSelected;

        #endregion Events

        #region Construction

        public FrmFind(int incidentID, IElledorViewManager viewManager)
        {
            InitializeComponent();

            // With no accept button, Enter does not trigger a form default button, so the text
            // box's KeyPress handler can run the search instead.
            this.AcceptButton = null;
            this.Icon = Elledor.App.Command.Properties.Resources.IncidentIcon;

            this.IncidentID = incidentID;
            this.ViewManager = viewManager;
            // Int32.MinValue marks that no result has been chosen yet; callers should check for it
            // after the dialog closes.
            this.SelectedTraxID = Int32.MinValue;
        }

        #endregion Construction

        #region Properties

        public int IncidentID { get; set; }
        public IElledorViewManager ViewManager { get; set; }


        public int SelectedTraxID { get; set; }

        #endregion Properties

        #region Methods

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focusing the text box once the form is visible lets the user start typing a query
            // straight away.
            _txtFind.Focus();
        }

        #endregion Methods

        #region Events handling

        private void _btnFind_Click(object sender, EventArgs e)
        {
            // Selecting the existing text means the next keystroke replaces the previous query
            // instead of adding to it.
            _txtFind.SelectAll();
            this.ProcessFind();
        }

        private void _txtFind_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Marking the key handled stops the text box from processing the Enter character
                // itself.
                e.Handled = true;
                _txtFind.SelectAll();
                this.ProcessFind();
            }
        }

        private void _lvResults_DoubleClick(object sender, EventArgs e)
        {
            //Select the item and close the dialog
            if (_lvResults.SelectedItems.Count > 0)
            {
                // Tag holds the boxed TraxID that ProcessFind stored, so the unboxing cast to int
                // matches. Setting DialogResult closes a modal dialog with OK.
                this.SelectedTraxID = (int)_lvResults.SelectedItems[0].Tag;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void _lvResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Select the item and notify listeners
            if (_lvResults.SelectedItems.Count > 0)
            {
                // The event also fires when the selection is cleared; the count check skips that
                // case, so SelectedTraxID keeps the last chosen value.
                this.SelectedTraxID = (int)_lvResults.SelectedItems[0].Tag;

                if (ItemSelected != null)
                {
                    this.ItemSelected(this, new EventArgs());
                }

            }
        }

        #endregion Event handling

        #region Implementation

        private void ProcessFind()
        {
            // No search runs when no incident is set or the query is empty, and the existing
            // results stay in the list.
            if ((this.IncidentID == Int32.MinValue) || (String.IsNullOrEmpty(_txtFind.Text)))
            {
                return;
            }

            //Clear the results
            _lvResults.Items.Clear();

            Elledor.DataAccess.Model.Incident.IncidentTable findTable = null;

            // BeginUpdate suspends repainting while rows are added; the finally block calls
            // EndUpdate even if the query or a row cast throws.
            _lvResults.BeginUpdate();

            try
            {
                findTable = new Elledor.DataAccess.Model.Incident.IncidentTable();
                findTable.FindIncidentEntity(_txtFind.Text, this.IncidentID);

                foreach (DataRow row in findTable.DataTable.Rows)
                {
                    // Direct casts require TraxID, SearchKey and TraxType to hold non-null values
                    // of these types; a DBNull value throws InvalidCastException.
                    int traxID = (Int32)row["TraxID"];

                    string chartName = String.Empty;
                    string assignment = String.Empty;
                    this.ViewManager.FindParentInfo(traxID, out assignment, out chartName);
                    // An empty assignment from FindParentInfo is shown as the Post location.
                    if (assignment == string.Empty) assignment = IncidentHelper.Locations.Post;

                    ListViewItem lvi = new ListViewItem((String)row["SearchKey"]);

                    lvi.Tag = traxID;
                    // Subitems are added in column order (Name, Type, Assignment, Chart), so each
                    // value lands under the matching header.
                    lvi.SubItems.Add((String)row["TraxType"]);
                    lvi.SubItems.Add(assignment);
                    lvi.SubItems.Add(chartName);
                    _lvResults.Items.Add(lvi);
                }
            }
            finally
            {
                _lvResults.EndUpdate();

                if (findTable != null)
                {
                    // The table is disposed on every exit path once it has been created, including
                    // when row processing fails.
                    findTable.DataTable.Dispose();
                    findTable = null;
                }
            }
        }

        #endregion Implementation

        #region Generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three layout rows: the label, then the text box beside the Find button, then the
        /// results list, which fills the remaining height.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFind));
			this._layout = new System.Windows.Forms.TableLayoutPanel();
			this._lvResults = new System.Windows.Forms.ListView();
			this._colName = new System.Windows.Forms.ColumnHeader();
			this._colType = new System.Windows.Forms.ColumnHeader();
			this._colAssignment = new System.Windows.Forms.ColumnHeader();
			this._colChart = new System.Windows.Forms.ColumnHeader();
			this._lblFind = new System.Windows.Forms.Label();
			this._txtFind = new System.Windows.Forms.TextBox();
			this._btnFind = new System.Windows.Forms.Button();
			this._layout.SuspendLayout();
			this.SuspendLayout();
			// 
			// _layout
			// 
			this._layout.AutoSize = true;
			this._layout.ColumnCount = 2;
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._layout.Controls.Add(this._lvResults, 0, 2);
			this._layout.Controls.Add(this._lblFind, 0, 0);
			this._layout.Controls.Add(this._txtFind, 0, 1);
			this._layout.Controls.Add(this._btnFind, 1, 1);
			this._layout.Dock = System.Windows.Forms.DockStyle.Fill;
			this._layout.Location = new System.Drawing.Point(5, 65);
			this._layout.Name = "_layout";
			this._layout.RowCount = 3;
			this._layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._layout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._layout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._layout.Size = new System.Drawing.Size(591, 302);
			this._layout.TabIndex = 1;
			// 
			// _lvResults
			// 
			this._lvResults.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this._lvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colName,
            this._colType,
            this._colAssignment,
            this._colChart});
			this._layout.SetColumnSpan(this._lvResults, 2);
			this._lvResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lvResults.Font = new System.Drawing.Font("Tahoma", 10F);
			this._lvResults.FullRowSelect = true;
			this._lvResults.GridLines = true;
			this._lvResults.Location = new System.Drawing.Point(3, 53);
			this._lvResults.MultiSelect = false;
			this._lvResults.Name = "_lvResults";
			this._lvResults.Size = new System.Drawing.Size(585, 246);
			this._lvResults.TabIndex = 3;
			this._lvResults.UseCompatibleStateImageBehavior = false;
			this._lvResults.View = System.Windows.Forms.View.Details;
			this._lvResults.SelectedIndexChanged += new System.EventHandler(this._lvResults_SelectedIndexChanged);
			this._lvResults.DoubleClick += new System.EventHandler(this._lvResults_DoubleClick);
			// 
			// _colName
			// 
			this._colName.Text = "Name";
			this._colName.Width = 174;
			// 
			// _colType
			// 
			this._colType.Text = "Type";
			this._colType.Width = 131;
			// 
			// _colAssignment
			// 
			this._colAssignment.Text = "Assignment";
			this._colAssignment.Width = 156;
			// 
			// _colChart
			// 
			this._colChart.Text = "Chart";
			this._colChart.Width = 109;
			// 
			// _lblFind
			// 
			this._lblFind.AutoSize = true;
			this._layout.SetColumnSpan(this._lblFind, 2);
			this._lblFind.Location = new System.Drawing.Point(3, 0);
			this._lblFind.Name = "_lblFind";
			this._lblFind.Size = new System.Drawing.Size(39, 18);
			this._lblFind.TabIndex = 0;
			this._lblFind.Text = "Find:";
			// 
			// _txtFind
			// 
			this._txtFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._txtFind.Location = new System.Drawing.Point(3, 21);
			this._txtFind.Name = "_txtFind";
			this._txtFind.Size = new System.Drawing.Size(501, 26);
			this._txtFind.TabIndex = 1;
			this._txtFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._txtFind_KeyPress);
			// 
			// _btnFind
			// 
			this._btnFind.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._btnFind.Location = new System.Drawing.Point(510, 21);
			this._btnFind.Name = "_btnFind";
			this._btnFind.Size = new System.Drawing.Size(78, 26);
			this._btnFind.TabIndex = 2;
			this._btnFind.Text = "Find";
			this._btnFind.UseVisualStyleBackColor = true;
			this._btnFind.Click += new System.EventHandler(this._btnFind_Click);
			// 
			// FrmFind
			// 
			this.ClientSize = new System.Drawing.Size(601, 372);
			this.Controls.Add(this._layout);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HeaderImage = ((System.Drawing.Image)(resources.GetObject("$this.HeaderImage")));
			this.MinimumSize = new System.Drawing.Size(607, 400);
			this.Name = "FrmFind";
			this.ShowIcon = true;
			this.Controls.SetChildIndex(this._layout, 0);
			this._layout.ResumeLayout(false);
			this._layout.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        private System.Windows.Forms.TableLayoutPanel _layout;
        private System.Windows.Forms.Label _lblFind;
        private System.Windows.Forms.TextBox _txtFind;
        private System.Windows.Forms.Button _btnFind;
        private System.Windows.Forms.ListView _lvResults;
        private System.Windows.Forms.ColumnHeader _colName;
        private System.Windows.Forms.ColumnHeader _colType;
        private System.Windows.Forms.ColumnHeader _colAssignment;
        private System.Windows.Forms.ColumnHeader _colChart;

        #endregion
    }
}
