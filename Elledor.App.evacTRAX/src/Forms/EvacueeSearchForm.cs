/*
 * A dialog that searches one incident's evacuees by last name, first name, identity code and
 * location, and hands the rows the user selects back to the caller. The constructor loads the
 * location list and the patient class names once, in a single transaction. Each Search click then
 * queries again through _evacuees, drops identity codes registered with AddCurrentMember, turns
 * class codes into names, and refills the list view. Search and ColumnClicked share the
 * EvacueeSummaryComparer set in the constructor. Codes must be added before the user searches,
 * since rows already listed are not filtered again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using System.Diagnostics;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Views.Incident;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Forms;

using Elledor.App.evacTRAX.Controls;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;

namespace Elledor.App.evacTRAX.Forms
{
	public class EvacueeSearchForm : Form
	{
		#region Member Variables

		/// <summary>
		/// Maps a patient class code to its named entry. It stays null when the constructor's load
		/// fails, which Search checks before every lookup.
		/// </summary>
		private IDictionary<string , NamedID>	_classes;

		private LocationTable					_locations;
		/// <summary>
		/// One summary object is reused by every Search: FillByVictim loads it, and its rows are
		/// then read back by index.
		/// </summary>
		private IncidentVictimSummary			_evacuees;

		/// <summary>
		/// Key and value are both the identity code; only the key lookup in Search is used.
		/// </summary>
		private SortedDictionary<string , string>	_currentMembers;

		private int								_incidentID;
		/// <summary>
		/// Holds only the last value assigned through ButtonSize. It stays Size.Empty until that
		/// setter runs, even though the designer gives the buttons 75x23.
		/// </summary>
		private Size							_buttonSize;

		#endregion

		#region Constructor

		public EvacueeSearchForm( int incidentID , int orgTraxID )
		{
			_incidentID		= incidentID;

			_evacuees		= new IncidentVictimSummary();
			_currentMembers	= new SortedDictionary<string,string>();

			// The first row is a "no location" entry with ID -1; it is added before the fill so it
			// stays at the top of the list and is selected by default.
			_locations = new LocationTable();
			Location location = _locations.AddNewRow();
			location.LocationID	= -1;
			location.Name = Resources.NullAssignment;

			ConnectionFactory					factory			= null;
			System.Data.Common.DbConnection		connection		= null;
			System.Data.Common.DbTransaction	transaction		= null;

			try
			{
				// Locations and patient classes are read in one transaction. On failure the error
				// is only traced, so the form still opens with just the -1 row and no classes.
				factory		= new ConnectionFactory( "Incident" );
				connection	= factory.Open();
				transaction	= connection.BeginTransaction();

				_locations.Transaction	= transaction;
				_locations.FillByOrg( orgTraxID , false , new string[] { "S" , "H" } );

				_classes = NamedID.GetPatientClasses( transaction );
			}
			catch( Exception e )
			{
				if( transaction != null )
					transaction.Rollback();

				Trace.WriteLine( string.Format( "{0}: An error occurred in the evacuee search form while loading data - {1}" , DateTime.Now , e ) );
			}
			finally
			{
				if( transaction != null )
				{
					transaction.Dispose();
					transaction				= null;
					_locations.Transaction	= null;
				}

				// The connection goes back to the factory even after a failure, and the
				// transaction is detached from the table so it is not reused once disposed.
				if( factory != null && connection != null )
				{
					factory.ReturnConnection( connection );
					connection = null;
				}

				factory = null;
			}

			// Controls are created only after the data load, so _cboLoc can be bound below to the
			// table that now holds the -1 row and any loaded locations.
			InitializeComponent();
			Icon						= Resources.ApplicationIcon;
			// Search and ColumnClicked both cast ListViewItemSorter back to this comparer type;
			// assigning a sorter of another type would make those casts throw.
			_lvResults.ListViewItemSorter	= new EvacueeSummaryComparer();
			_lvResults.ColumnClick			+= ColumnClicked;
			_btnSearch.Click				+= Search;

			_cboLoc.DisplayMember	= Elledor.DataAccess.Model.Incident.Location.C_NAME;
			_cboLoc.ValueMember		= Elledor.DataAccess.Model.Incident.Location.C_LOCATIONID;
			_cboLoc.DataSource		= _locations.DataTable;
			// Selects the -1 entry, so no location filter applies until the user picks one.
			_cboLoc.SelectedValue	= -1;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Identity codes added here are left out of every later search. Adding a code again has no
		/// effect.
		/// </summary>
		public void AddCurrentMember( string identityCode )
		{
			// SortedDictionary does not accept a null key, so a null identityCode throws here.
			_currentMembers[identityCode] = identityCode;
		}

		#endregion

		#region Overridden Methods

		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );
			// Columns are sized to their content once the form is visible, and again after every
			// Search.
			UIHelper.AutoResizeListViewColumns( _lvResults );
		}

		#endregion

		#region Private Methods

		private void Search( object sender , EventArgs e )
		{
			// Any ID below 1, including the -1 entry, means no filter: null is passed instead of
			// the location text.
			int		locationID	= Convert.ToInt32( _cboLoc.SelectedValue );

			// When SelectedValue is null, Convert.ToInt32 returns 0, which also falls under the
			// no-filter case. The name and code fields are trimmed, so text made only of spaces is
			// passed as an empty string.
			_evacuees.FillByVictim( _incidentID , _txtLName.Text.Trim() , _txtFName.Text.Trim() , _txtIdentityCode.Text.Trim() , locationID < 1 ? null : _cboLoc.Text.Trim() );

			// Redrawing is suspended until EndUpdate, so the list does not repaint once for each
			// added item.
			_lvResults.BeginUpdate();
			_lvResults.Items.Clear();

			for( int i = 0 ; i < _evacuees.DataTable.Rows.Count ; i++ )
			{
				IncidentVictimSummaryRow row			= _evacuees[i];
				String identityCode		= row.IdentityCode;

				// People already in the group are skipped, so the count shown below covers only
				// addable evacuees.
				if( !_currentMembers.ContainsKey( identityCode ) )
				{
					EvacueeSummaryItem summaryItem = new EvacueeSummaryItem();

					summaryItem.TraxID			= row.TraxID;
					summaryItem.LastName		= row.LastName;
					summaryItem.FirstName		= row.FirstName;
					summaryItem.Location		= row.Location;
					summaryItem.IdentityCode	= identityCode;

					// _classes is null when loading failed, and an unknown class code shows as
					// blank instead of throwing.
					if( _classes != null && _classes.ContainsKey( row.Class ) )
						summaryItem.Class	= _classes[row.Class].Name;
					else
						summaryItem.Class	= string.Empty;

					_lvResults.Items.Add( summaryItem );
				}
			}

			_lvResults.EndUpdate();

			// The count is taken after filtering. For example, 5 rows returned with 2 of them
			// already members gives a label of 3.
			_lblResults.Text = string.Format( Resources.TxtSearchResults , _lvResults.Items.Count );

			// Each new search resets sorting to last name ascending, whatever column was clicked
			// before.
			EvacueeSummaryComparer	comp = (EvacueeSummaryComparer)_lvResults.ListViewItemSorter;
			comp.Column			= EvacueeSummaryComparerColumn.LastName;
			comp.IsAscending	= true;
			_lvResults.Sort();
			UIHelper.AutoResizeListViewColumns( _lvResults );
		}

		private void ColumnClicked( object sender , ColumnClickEventArgs e )
		{
			// Example: after a search the list is sorted by last name ascending. Clicking Last
			// Name switches to descending, and then clicking First Name sorts by first name, still
			// descending.
			EvacueeSummaryComparer				comp		= (EvacueeSummaryComparer)_lvResults.ListViewItemSorter;
			// Relies on the comparer's column enum values matching the list view column order
			// (last name, first name, location, ID, class).
			EvacueeSummaryComparerColumn		column		= (EvacueeSummaryComparerColumn)e.Column;

			// Clicking the current column again reverses the direction; a new column keeps the
			// current direction.
			if( comp.Column == column )
				comp.IsAscending	= !comp.IsAscending;
			else
				comp.Column			= column;

			_lvResults.Sort();
		}

		#endregion

		#region Dispose Method

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Returns an empty array when nothing is selected. Every item is an EvacueeSummaryItem
		/// because Search adds only that type.
		/// </summary>
		public EvacueeSummaryItem[] SelectedEvacuees
		{
			// Builds a new array on each read, so later searches that clear the list do not change
			// an array already returned.
			get
			{
				EvacueeSummaryItem[]	values	= new EvacueeSummaryItem[_lvResults.SelectedItems.Count];

				for( int i = 0 ; i < values.Length ; i++ )
					values[i]	= (EvacueeSummaryItem)_lvResults.SelectedItems[i];

				return values;
			}
		}

		public Size ButtonSize
		{
			get { return _buttonSize; }
			// Applies one size to all three buttons. The getter returns only the stored field, so
			// sizes set on a button directly are not reflected in it.
			set
			{
				_buttonSize			= value;
				
				_btnOk.Size			= value;
				_btnCancel.Size		= value;
				_btnSearch.Size		= value;
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOk = new System.Windows.Forms.Button();
			this._lblFName = new System.Windows.Forms.Label();
			this._lblLName = new System.Windows.Forms.Label();
			this._lblIdentityCode = new System.Windows.Forms.Label();
			this._lblLoc = new System.Windows.Forms.Label();
			this._txtFName = new System.Windows.Forms.TextBox();
			this._txtLName = new System.Windows.Forms.TextBox();
			this._txtIdentityCode = new System.Windows.Forms.TextBox();
			this._pnlLoc = new System.Windows.Forms.Panel();
			this._cboLoc = new System.Windows.Forms.ComboBox();
			this._btnSearch = new System.Windows.Forms.Button();
			this._lvResults = new System.Windows.Forms.ListView();
			this._colLName = new System.Windows.Forms.ColumnHeader();
			this._colFName = new System.Windows.Forms.ColumnHeader();
			this._colLoc = new System.Windows.Forms.ColumnHeader();
			this._colID = new System.Windows.Forms.ColumnHeader();
			this._colClass = new System.Windows.Forms.ColumnHeader();
			this._lblResults = new System.Windows.Forms.Label();
			this._tableMainLayout.SuspendLayout();
			this._pnlLoc.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tableMainLayout
			// 
			this._tableMainLayout.AutoSize = true;
			this._tableMainLayout.ColumnCount = 4;
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableMainLayout.Controls.Add(this._btnCancel, 3, 6);
			this._tableMainLayout.Controls.Add(this._btnOk, 2, 6);
			this._tableMainLayout.Controls.Add(this._lblFName, 0, 0);
			this._tableMainLayout.Controls.Add(this._lblLName, 0, 1);
			this._tableMainLayout.Controls.Add(this._lblIdentityCode, 0, 2);
			this._tableMainLayout.Controls.Add(this._lblLoc, 0, 3);
			this._tableMainLayout.Controls.Add(this._txtFName, 1, 0);
			this._tableMainLayout.Controls.Add(this._txtLName, 1, 1);
			this._tableMainLayout.Controls.Add(this._txtIdentityCode, 1, 2);
			this._tableMainLayout.Controls.Add(this._pnlLoc, 1, 3);
			this._tableMainLayout.Controls.Add(this._btnSearch, 3, 4);
			this._tableMainLayout.Controls.Add(this._lvResults, 0, 5);
			this._tableMainLayout.Controls.Add(this._lblResults, 0, 6);
			this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tableMainLayout.Location = new System.Drawing.Point(8, 8);
			this._tableMainLayout.Name = "_tableMainLayout";
			this._tableMainLayout.RowCount = 7;
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableMainLayout.Size = new System.Drawing.Size(526, 500);
			this._tableMainLayout.TabIndex = 0;
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(448, 477);
			this._btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 11;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(367, 477);
			this._btnOk.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(75, 23);
			this._btnOk.TabIndex = 10;
			this._btnOk.Text = "Add";
			this._btnOk.UseVisualStyleBackColor = true;
			// 
			// _lblFName
			// 
			this._lblFName.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblFName.AutoSize = true;
			this._lblFName.Location = new System.Drawing.Point(15, 6);
			this._lblFName.Name = "_lblFName";
			this._lblFName.Size = new System.Drawing.Size(60, 13);
			this._lblFName.TabIndex = 0;
			this._lblFName.Text = "First Name:";
			// 
			// _lblLName
			// 
			this._lblLName.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblLName.AutoSize = true;
			this._lblLName.Location = new System.Drawing.Point(14, 32);
			this._lblLName.Name = "_lblLName";
			this._lblLName.Size = new System.Drawing.Size(61, 13);
			this._lblLName.TabIndex = 2;
			this._lblLName.Text = "Last Name:";
			// 
			// _lblIdentityCode
			// 
			this._lblIdentityCode.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblIdentityCode.AutoSize = true;
			this._lblIdentityCode.Location = new System.Drawing.Point(3, 58);
			this._lblIdentityCode.Name = "_lblIdentityCode";
			this._lblIdentityCode.Size = new System.Drawing.Size(72, 13);
			this._lblIdentityCode.TabIndex = 4;
			this._lblIdentityCode.Text = "Identity Code:";
			// 
			// _lblLoc
			// 
			this._lblLoc.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._lblLoc.AutoSize = true;
			this._lblLoc.Location = new System.Drawing.Point(24, 85);
			this._lblLoc.Name = "_lblLoc";
			this._lblLoc.Size = new System.Drawing.Size(51, 13);
			this._lblLoc.TabIndex = 6;
			this._lblLoc.Text = "Location:";
			// 
			// _txtFName
			// 
			this._txtFName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tableMainLayout.SetColumnSpan(this._txtFName, 3);
			this._txtFName.Location = new System.Drawing.Point(81, 3);
			this._txtFName.Name = "_txtFName";
			this._txtFName.Size = new System.Drawing.Size(442, 20);
			this._txtFName.TabIndex = 1;
			// 
			// _txtLName
			// 
			this._txtLName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tableMainLayout.SetColumnSpan(this._txtLName, 3);
			this._txtLName.Location = new System.Drawing.Point(81, 29);
			this._txtLName.Name = "_txtLName";
			this._txtLName.Size = new System.Drawing.Size(442, 20);
			this._txtLName.TabIndex = 3;
			// 
			// _txtIdentityCode
			// 
			this._txtIdentityCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tableMainLayout.SetColumnSpan(this._txtIdentityCode, 3);
			this._txtIdentityCode.Location = new System.Drawing.Point(81, 55);
			this._txtIdentityCode.Name = "_txtIdentityCode";
			this._txtIdentityCode.Size = new System.Drawing.Size(442, 20);
			this._txtIdentityCode.TabIndex = 5;
			// 
			// _pnlLoc
			// 
			this._pnlLoc.AutoSize = true;
			this._pnlLoc.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tableMainLayout.SetColumnSpan(this._pnlLoc, 3);
			this._pnlLoc.Controls.Add(this._cboLoc);
			this._pnlLoc.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pnlLoc.Location = new System.Drawing.Point(81, 81);
			this._pnlLoc.Name = "_pnlLoc";
			this._pnlLoc.Size = new System.Drawing.Size(442, 21);
			this._pnlLoc.TabIndex = 10;
			// 
			// _cboLoc
			// 
			this._cboLoc.Dock = System.Windows.Forms.DockStyle.Top;
			this._cboLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboLoc.FormattingEnabled = true;
			this._cboLoc.Location = new System.Drawing.Point(0, 0);
			this._cboLoc.Name = "_cboLoc";
			this._cboLoc.Size = new System.Drawing.Size(442, 21);
			this._cboLoc.TabIndex = 0;
			// 
			// _btnSearch
			// 
			this._btnSearch.Location = new System.Drawing.Point(448, 108);
			this._btnSearch.Name = "_btnSearch";
			this._btnSearch.Size = new System.Drawing.Size(75, 23);
			this._btnSearch.TabIndex = 7;
			this._btnSearch.Text = "&Search";
			this._btnSearch.UseVisualStyleBackColor = true;
			// 
			// _lvResults
			// 
			this._lvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colLName,
            this._colFName,
            this._colLoc,
            this._colID,
            this._colClass});
			this._tableMainLayout.SetColumnSpan(this._lvResults, 4);
			this._lvResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lvResults.FullRowSelect = true;
			this._lvResults.Location = new System.Drawing.Point(3, 137);
			this._lvResults.Name = "_lvResults";
			this._lvResults.ShowGroups = false;
			this._lvResults.Size = new System.Drawing.Size(520, 334);
			this._lvResults.TabIndex = 8;
			this._lvResults.UseCompatibleStateImageBehavior = false;
			this._lvResults.View = System.Windows.Forms.View.Details;
			// 
			// _colLName
			// 
			this._colLName.Text = "Last Name";
			this._colLName.Width = 76;
			// 
			// _colFName
			// 
			this._colFName.Text = "First Name";
			this._colFName.Width = 78;
			// 
			// _colLoc
			// 
			this._colLoc.Text = "Location";
			// 
			// _colID
			// 
			this._colID.Text = "ID";
			// 
			// _colClass
			// 
			this._colClass.Text = "Class";
			// 
			// _lblResults
			// 
			this._lblResults.AutoSize = true;
			this._tableMainLayout.SetColumnSpan(this._lblResults, 2);
			this._lblResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lblResults.Location = new System.Drawing.Point(3, 474);
			this._lblResults.Name = "_lblResults";
			this._lblResults.Size = new System.Drawing.Size(358, 26);
			this._lblResults.TabIndex = 9;
			this._lblResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EvacueeSearchForm
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(542, 516);
			this.Controls.Add(this._tableMainLayout);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EvacueeSearchForm";
			this.Padding = new System.Windows.Forms.Padding(8);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Existing Family Member";
			this._tableMainLayout.ResumeLayout(false);
			this._tableMainLayout.PerformLayout();
			this._pnlLoc.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Form Components

		/// <summary>
		/// Designer container, released by Dispose only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOk;
		private System.Windows.Forms.Label _lblFName;
		private System.Windows.Forms.Label _lblLName;
		private System.Windows.Forms.Label _lblIdentityCode;
		private System.Windows.Forms.Label _lblLoc;
		private System.Windows.Forms.Button _btnSearch;
		private System.Windows.Forms.TextBox _txtFName;
		private System.Windows.Forms.TextBox _txtLName;
		private System.Windows.Forms.TextBox _txtIdentityCode;
		private System.Windows.Forms.Panel _pnlLoc;
		private System.Windows.Forms.ComboBox _cboLoc;
		private System.Windows.Forms.ListView _lvResults;
		private System.Windows.Forms.ColumnHeader _colLName;
		private System.Windows.Forms.ColumnHeader _colFName;
		private System.Windows.Forms.ColumnHeader _colLoc;
		private System.Windows.Forms.ColumnHeader _colID;
		private System.Windows.Forms.Label _lblResults;
		private System.Windows.Forms.ColumnHeader _colClass;

		#endregion
	}
}
