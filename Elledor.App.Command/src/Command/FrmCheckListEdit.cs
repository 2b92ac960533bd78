/*
 * Edits the checklist items of one incident in a modal dialog, using a list view bound to a
 * DataTable. On load the incident's items are fetched and bound. New, Edit, Delete and the two
 * move actions change the bound table, or replace it with a re-sorted copy, and then rebind the
 * list. Save copies every row into a fresh table, renumbering ordinals from 1, exposes it through
 * Values and closes with OK. Back or Escape closes with Cancel and leaves Values empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls;

namespace Elledor.App.Command
{
	public class FrmCheckListEdit : Form
	{
		/// <summary>
		/// Filled on load and bound as the list's first data source. Later actions read the table
		/// back from lvCheckList.DataSource, which the move actions replace with a sorted copy.
		/// </summary>
		private IncidentChecklistTable incidentChecklistTable = new IncidentChecklistTable();
		private Incident _incident;
		/// <summary>
		/// Stays an empty table until SaveForm passes validation; it then holds the renumbered rows
		/// returned by Values.
		/// </summary>
		private IncidentChecklistTable _Values = new IncidentChecklistTable();
		private IContainer components;
		private Elledor.UIControls.Windows.Controls.ElledorListView lvCheckList;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnBack;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnEdit;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnNew;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnDelete;
		private System.Windows.Forms.Panel panel1;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnMoveSelectionUp;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnMoveSelectionDown;
		private Elledor.UIControls.Windows.Controls.RolloverButton btnSave;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// The incident must not be null, because both load and ItemNew read its IncidentID.
		/// </summary>
		public FrmCheckListEdit(Incident incident)
		{
			InitializeComponent();
			_incident = incident;
		}

		private void tsbSave_Click(object sender, EventArgs e)
		{
			SaveForm();
		}

		private void tsbCancel_Click(object sender, EventArgs e)
		{
			CancelForm();
		}

		private void tsbNew_Click(object sender, EventArgs e)
		{
			ItemNew();
		}

		private void tsbEdit_Click(object sender, EventArgs e)
		{
			ItemEdit();
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			ItemDelete();
		}

		private void tsbMoveUp_Click(object sender, EventArgs e)
		{
			ItemMoveUp();
		}

		private void tsbMoveDown_Click(object sender, EventArgs e)
		{
			ItemMoveDown();
		}

		private void FrmCheckListEdit_Load(object sender, EventArgs e)
		{
			incidentChecklistTable.FillByIncident(_incident.IncidentID);

			//ListView
			lvCheckList.AllowColumnReorder = false;
			lvCheckList.HideSelection = false;
			lvCheckList.FullRowSelect = true;
			lvCheckList.CheckBoxes = false;
			lvCheckList.MultiSelect = true;
			lvCheckList.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;
			lvCheckList.elledorColumnAutoSize = true;
			lvCheckList.View = System.Windows.Forms.View.Details;
			lvCheckList.Columns.Add("Description");

			// The name serves as both display and value member, so selections are set and restored
			// by name text. ShowChecklistEditForm keeps names unique, ignoring case.
			lvCheckList.DisplayMember = new string[] { IncidentChecklist.C_NAME };
			lvCheckList.ValueMember = IncidentChecklist.C_NAME;
			lvCheckList.DataSource = incidentChecklistTable.DataTable;
		}

		private void FrmCheckListEdit_KeyPress(object sender, KeyPressEventArgs e)
		{
			// KeyPreview is set, so the form sees these keys first: 27 (Escape) cancels and 13
			// (Enter) saves.
			if (e.KeyChar == 27)
			{
				e.Handled = true; CancelForm();
			}
			if (e.KeyChar == 13)
			{
				e.Handled = true; SaveForm();
			}
		}

		private void FrmCheckListEdit_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true; ItemDelete();
			}
		}

		private void CancelForm()
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void SaveForm()
		{
			// When validation fails the dialog stays open and Values keeps its previous content.
			if (!this.ValidateControls()) return;

			IncidentChecklistTable itemTable = new IncidentChecklistTable();
			DataTable workTable = lvCheckList.DataSource;

			foreach (DataRow dataRow in workTable.Rows)
			{
				IncidentChecklist item = itemTable.NewRow();
				item.IncidentChecklistID = dataRow[IncidentChecklist.C_INCIDENTCHECKLISTID].ReadInt32();
				item.IncidentID = dataRow[IncidentChecklist.C_INCIDENTID].ReadInt32();
				item.IsChecked = dataRow[IncidentChecklist.C_ISCHECKED].Readbool();
				item.IsProtected = dataRow[IncidentChecklist.C_ISPROTECTED].Readbool();
				item.Name = dataRow[IncidentChecklist.C_NAME].ReadString();
				// Ordinals come from row position, not from the stored values, so three rows get
				// 1, 2 and 3 in the table's current order.
				item.Ordinal = (itemTable.Rows.Count + 1).ReadInt16();
				item.ParentIncidentChecklistID = dataRow[IncidentChecklist.C_PARENTINCIDENTCHECKLISTID].ReadInt32();
				itemTable.Add(item);
			}

			this._Values = itemTable;
			this.DialogResult = DialogResult.OK;
		}

		private void ItemNew()
		{
			// A null result means the edit dialog was cancelled, and nothing is added.
			string text = this.ShowChecklistEditForm(null);
			if (text != null)
			{
				DataRowCollection workRows = lvCheckList.DataSource.Rows;
				DataTable workTable = lvCheckList.DataSource;

				DataRow newRow = workTable.NewRow();
				newRow[IncidentChecklist.C_NAME] = text;
				// An empty list starts at ordinal 1. Otherwise the new ordinal is the last row's
				// ordinal plus one, so a last ordinal of 4 gives 5.
				if (workRows.Count < 1)
				{
					newRow[IncidentChecklist.C_ORDINAL] = 1;
				}
				else
				{
					newRow[IncidentChecklist.C_ORDINAL] = (workRows[workRows.Count - 1][IncidentChecklist.C_ORDINAL].ReadInt32() + 1);
				}
				newRow[IncidentChecklist.C_INCIDENTID] = _incident.IncidentID;
				workTable.Rows.Add(newRow);

				//display changes
				lvCheckList.DataSource = workTable;

				//set current row
				lvCheckList.elledorSelectedValues = new string[] { text };
			}
		}

		private void ItemEdit()
		{
			if (lvCheckList.SelectedItems.Count > 0)
			{
				// Only the first selected item is edited, and its Name is used as the key to find
				// the matching C_NAME row.
				var sourceText = lvCheckList.SelectedItems[0].Name;
				var text = this.ShowChecklistEditForm(sourceText);
				if (text != null)
				{
					DataView workView = new DataView(lvCheckList.DataSource);
					// The name is quoted through SqlString for the filter expression. CurrentRows
					// skips rows marked deleted.
					workView.RowFilter = string.Format("{0} = {1}", IncidentChecklist.C_NAME, DataUtility.SqlString(sourceText));
					workView.RowStateFilter = DataViewRowState.CurrentRows;
					if (workView.Count > 0)
					{
						workView[0][IncidentChecklist.C_NAME] = text;
					}

					//display changes
					lvCheckList.DataSource = workView.Table;

					//set current row
					lvCheckList.elledorSelectedValues = new string[] { text };
				}
			}
		}

		private string ShowChecklistEditForm(string sourceText)
		{
			string[] existingText;
			// When editing, the item's own name is left out of the reserved list so it can be
			// saved unchanged. That is why the array is one shorter.
			if (sourceText == null)
			{
				existingText = new string[lvCheckList.DataSource.Rows.Count];
			}
			else
			{
				existingText = new string[lvCheckList.DataSource.Rows.Count - 1];
			}
			int index = 0;
			string listText;
			foreach (DataRow row in lvCheckList.DataSource.Rows)
			{
				// A DBNull name becomes null through the as cast.
				listText = row[IncidentChecklist.C_NAME] as string;
				if (sourceText == null || sourceText != listText)
				{
					existingText[index++] = listText;
				}
			}
			using (var frm = new FrmEditText(
				new FrmEditText.ModelInformation
				{
					ModelName = "Incident",
					TableName = "IncidentChecklist",
					TableFieldName = IncidentChecklist.C_NAME,
					TableInstance = new IncidentChecklistTable(),
				})
			{
				Text = sourceText == null ? "New Checklist Item" : "Edit Checklist Item",
				LabelText = "Description",
				HeaderImage = (Image)Properties.Resources.FormTitles_ChecklistItem,
				SourceText = sourceText,
				AllowEmptyText = false
			})
			{
				// Matching ignores case, so "Pump" is rejected as a duplicate of "pump".
				frm.ReservedText.ComparisonType = StringComparison.InvariantCultureIgnoreCase;
				frm.ReservedText.ErrorMessage = "Duplicate Entry";
				frm.ReservedText.SetReservedStrings(existingText);
				// After OK the dialog's SourceText holds the entered text; any other result
				// returns null.
				return frm.ShowDialog(this) == DialogResult.OK ? frm.SourceText : null;
			}
		}

		private void ItemDelete()
		{
			if (lvCheckList.SelectedItems.Count > 0)
			{
				DataTable workTable = lvCheckList.DataSource;

				// Walking backwards means rows that Delete removes at once do not shift the
				// indexes still to be visited. AcceptChanges then purges the deleted rows so table
				// indexes match list positions again.
				for (int selectedIndex = lvCheckList.SelectedItems.Count - 1; selectedIndex >= 0; selectedIndex--)
				{
					workTable.Rows[lvCheckList.SelectedItems[selectedIndex].Index].Delete();
				}
				workTable.AcceptChanges();

				//display changes
				lvCheckList.DataSource = workTable;
			}
		}

		/// <summary>
		/// The list begins with an edge sentinel followed by selected indexes walked away from that
		/// edge. The result is the first position whose index plus Offset does not land on the
		/// previous entry, which is the first item not already packed against the edge. For
		/// example, [-1,0,1,3] with -1 returns 3, so only index 3 moves. It returns -1 when every
		/// item is packed.
		/// </summary>
		private int FirstValidMove(List<int> li, int Offset)
		{
			int retVal = -1;
			for (int i = 1; i < li.Count; i++)
			{
				if (li[i] + Offset != li[i - 1])
				{
					retVal = i;
					break;
				}
			}
			return retVal;
		}

		private void ItemMoveUp()
		{
			if (lvCheckList.SelectedItems.Count > 0)
			{
				List<int> list = new List<int>();
				// -1 stands for the top edge, so a selection starting at index 0 cannot move up.
				list.Add(-1);

				int selectedIndex;
				for (selectedIndex = 0; selectedIndex < lvCheckList.SelectedItems.Count; selectedIndex++)
				{
					list.Add(lvCheckList.SelectedItems[selectedIndex].Index);
				}
				selectedIndex = FirstValidMove(list, -1);
				if (selectedIndex > 0)
				{
					// The selection is kept by name, because rebinding the copied table clears it.
					string[] saveSelection = lvCheckList.elledorSelectedValues;

					DataTable workTable = lvCheckList.DataSource;
					for (int i = selectedIndex; i < list.Count; i++)
					{
						// The row swaps ordinals with the row above, and a copy sorted by ordinal
						// replaces the table. This makes Rows indexes follow the new order before
						// the next selected row is handled.
						int swapOrdinal = workTable.Rows[list[i]][IncidentChecklist.C_ORDINAL].ReadInt32();
						workTable.Rows[list[i]][IncidentChecklist.C_ORDINAL] = workTable.Rows[list[i] - 1][IncidentChecklist.C_ORDINAL].ReadInt32();
						workTable.Rows[list[i] - 1][IncidentChecklist.C_ORDINAL] = swapOrdinal;
						DataView view = new DataView(workTable, "", IncidentChecklist.C_ORDINAL, DataViewRowState.CurrentRows);
						//Reset
						workTable = view.ToTable();
					}

					lvCheckList.DataSource = workTable;
					lvCheckList.elledorSelectedValues = saveSelection;
				}
			}
		}

		private void ItemMoveDown()
		{
			if (lvCheckList.SelectedItems.Count > 0)
			{
				List<int> li = new List<int>();
				// The item count stands for the bottom edge, and indexes are added in descending
				// order. With 5 items and 3 and 4 selected, [5,4,3] is fully packed and nothing
				// moves.
				li.Add(lvCheckList.Items.Count);

				int selectedIndex;
				for (selectedIndex = lvCheckList.SelectedItems.Count - 1; selectedIndex >= 0; selectedIndex--)
				{
					li.Add(lvCheckList.SelectedItems[selectedIndex].Index);
				}

				selectedIndex = FirstValidMove(li, +1);
				if (selectedIndex > 0)
				{
					string[] saveSelection = lvCheckList.elledorSelectedValues;

					DataTable workTable = lvCheckList.DataSource;
					for (int i = selectedIndex; i < li.Count; i++)
					{
						// This mirrors ItemMoveUp, swapping ordinals with the row below and then
						// re-sorting into a new table.
						int swapOrdinal = workTable.Rows[li[i]][IncidentChecklist.C_ORDINAL].ReadInt32();
						workTable.Rows[li[i]][IncidentChecklist.C_ORDINAL] = workTable.Rows[li[i] + 1][IncidentChecklist.C_ORDINAL].ReadInt32();
						workTable.Rows[li[i] + 1][IncidentChecklist.C_ORDINAL] = swapOrdinal;
						DataView view = new DataView(workTable, "", IncidentChecklist.C_ORDINAL, DataViewRowState.CurrentRows);
						//Reset
						workTable = view.ToTable();
					}

					lvCheckList.DataSource = workTable;
					lvCheckList.elledorSelectedValues = saveSelection;
				}
			}
		}

		/// <summary>
		/// Read this after an OK result; otherwise it is the empty table set at construction.
		/// </summary>
		public IncidentChecklistTable Values
		{
			get { return _Values; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the controls and wires Back to cancel, plus Save, New, Edit, Delete and the move
		/// buttons to their handlers. It also hooks the form's Load, KeyPress and KeyUp events.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCheckListEdit));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lvCheckList = new Elledor.UIControls.Windows.Controls.ElledorListView();
			this.btnSave = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnMoveSelectionDown = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnMoveSelectionUp = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnDelete = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnEdit = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnNew = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnBack = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panel1.Location = new System.Drawing.Point(236, 43);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(86, 16);
			this.panel1.TabIndex = 14;
			// 
			// lvCheckList
			// 
			this.lvCheckList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvCheckList.DisplayMember = new string[0];
			this.lvCheckList.Font = new System.Drawing.Font("Tahoma", 10F);
			this.lvCheckList.HideSelection = false;
			this.lvCheckList.Location = new System.Drawing.Point(12, 64);
			this.lvCheckList.Name = "lvCheckList";
			this.lvCheckList.Size = new System.Drawing.Size(662, 324);
			this.lvCheckList.elledorAutoCleanDirty = false;
			this.lvCheckList.elledorCheckedMax = -1;
			this.lvCheckList.elledorCheckedMin = 0;
			this.lvCheckList.elledorCheckedValues = new string[0];
			this.lvCheckList.elledorColorBackgroundMember = "";
			this.lvCheckList.elledorColorForgroundMember = "";
			this.lvCheckList.elledorColumnAutoSize = false;
			this.lvCheckList.elledorErrorMaxChecked = "";
			this.lvCheckList.elledorErrorMaxSelected = "";
			this.lvCheckList.elledorErrorMinChecked = "";
			this.lvCheckList.elledorErrorMinSelected = "";
			this.lvCheckList.elledorErrPrvdrBlinkRate = 250;
			this.lvCheckList.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
			this.lvCheckList.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("lvCheckList.elledorErrPrvdrIcon")));
			this.lvCheckList.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
			this.lvCheckList.elledorErrPrvdrIconAlignmentControl = this.lvCheckList;
			this.lvCheckList.elledorErrPrvdrIconPadding = 2;
			this.lvCheckList.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.lvCheckList.elledorImageIndexFieldName = "";
			this.lvCheckList.elledorInValidValues = new string[0];
			this.lvCheckList.elledorIsDirty = false;
			this.lvCheckList.elledorModel = "";
			this.lvCheckList.elledorReadOnly = false;
			this.lvCheckList.elledorSelectedMax = -1;
			this.lvCheckList.elledorSelectedMin = 0;
			this.lvCheckList.elledorSelectedValues = new string[0];
			this.lvCheckList.elledorTableFieldName = "";
			this.lvCheckList.elledorTableName = "";
			this.lvCheckList.elledorTitle = "";
			this.lvCheckList.elledorValidateActive = true;
			this.lvCheckList.elledorValidateErrorMsg = "";
			this.lvCheckList.TabIndex = 4;
			this.lvCheckList.UseCompatibleStateImageBehavior = false;
			this.lvCheckList.ValueMember = "";
			// 
			// btnSave
			// 
			this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSave.IsMouseDown = false;
			this.btnSave.IsMouseOver = false;
			this.btnSave.Location = new System.Drawing.Point(52, 12);
			this.btnSave.Name = "btnSave";
			this.btnSave.RolloverImage = ((System.Drawing.Image)(resources.GetObject("btnSave.RolloverImage")));
			this.btnSave.Size = new System.Drawing.Size(38, 53);
			this.btnSave.StandardImage = ((System.Drawing.Image)(resources.GetObject("btnSave.StandardImage")));
			this.btnSave.TabIndex = 17;
			this.btnSave.Text = "rolloverButton1";
			this.btnSave.Click += new System.EventHandler(this.tsbSave_Click);
			// 
			// btnMoveSelectionDown
			// 
			this.btnMoveSelectionDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnMoveSelectionDown.IsMouseDown = false;
			this.btnMoveSelectionDown.IsMouseOver = false;
			this.btnMoveSelectionDown.Location = new System.Drawing.Point(278, 12);
			this.btnMoveSelectionDown.Name = "btnMoveSelectionDown";
			this.btnMoveSelectionDown.RolloverImage = ((System.Drawing.Image)(resources.GetObject("btnMoveSelectionDown.RolloverImage")));
			this.btnMoveSelectionDown.Size = new System.Drawing.Size(34, 28);
			this.btnMoveSelectionDown.StandardImage = ((System.Drawing.Image)(resources.GetObject("btnMoveSelectionDown.StandardImage")));
			this.btnMoveSelectionDown.TabIndex = 16;
			this.btnMoveSelectionDown.Text = "rolloverButton1";
			this.btnMoveSelectionDown.Click += new System.EventHandler(this.tsbMoveDown_Click);
			// 
			// btnMoveSelectionUp
			// 
			this.btnMoveSelectionUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnMoveSelectionUp.IsMouseDown = false;
			this.btnMoveSelectionUp.IsMouseOver = false;
			this.btnMoveSelectionUp.Location = new System.Drawing.Point(246, 12);
			this.btnMoveSelectionUp.Name = "btnMoveSelectionUp";
			this.btnMoveSelectionUp.RolloverImage = ((System.Drawing.Image)(resources.GetObject("btnMoveSelectionUp.RolloverImage")));
			this.btnMoveSelectionUp.Size = new System.Drawing.Size(30, 28);
			this.btnMoveSelectionUp.StandardImage = ((System.Drawing.Image)(resources.GetObject("btnMoveSelectionUp.StandardImage")));
			this.btnMoveSelectionUp.TabIndex = 15;
			this.btnMoveSelectionUp.Text = "rolloverButton1";
			this.btnMoveSelectionUp.Click += new System.EventHandler(this.tsbMoveUp_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.IsMouseDown = false;
			this.btnDelete.IsMouseOver = false;
			this.btnDelete.Location = new System.Drawing.Point(182, 12);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnDelete_On;
			this.btnDelete.Size = new System.Drawing.Size(38, 53);
			this.btnDelete.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnDelete_Off;
			this.btnDelete.TabIndex = 13;
			this.btnDelete.Text = "rolloverButton1";
			this.btnDelete.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnEdit.IsMouseDown = false;
			this.btnEdit.IsMouseOver = false;
			this.btnEdit.Location = new System.Drawing.Point(138, 12);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnEdit_On;
			this.btnEdit.Size = new System.Drawing.Size(38, 53);
			this.btnEdit.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnEdit_Off;
			this.btnEdit.TabIndex = 12;
			this.btnEdit.Text = "rolloverButton1";
			this.btnEdit.Click += new System.EventHandler(this.tsbEdit_Click);
			// 
			// btnNew
			// 
			this.btnNew.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNew.IsMouseDown = false;
			this.btnNew.IsMouseOver = false;
			this.btnNew.Location = new System.Drawing.Point(103, 2);
			this.btnNew.Name = "btnNew";
			this.btnNew.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnNew_On;
			this.btnNew.Size = new System.Drawing.Size(38, 53);
			this.btnNew.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnNew_Off;
			this.btnNew.TabIndex = 11;
			this.btnNew.Text = "rolloverButton1";
			this.btnNew.Click += new System.EventHandler(this.tsbNew_Click);
			// 
			// btnBack
			// 
			this.btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnBack.IsMouseDown = false;
			this.btnBack.IsMouseOver = false;
			this.btnBack.Location = new System.Drawing.Point(12, 12);
			this.btnBack.Name = "btnBack";
			this.btnBack.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnBack_On;
			this.btnBack.Size = new System.Drawing.Size(38, 53);
			this.btnBack.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnBack_Off;
			this.btnBack.TabIndex = 8;
			this.btnBack.Text = "rolloverButton1";
			this.btnBack.Click += new System.EventHandler(this.tsbCancel_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(388, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(205, 24);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 18;
			this.pictureBox1.TabStop = false;
			// 
			// FrmCheckListEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(686, 400);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lvCheckList);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnMoveSelectionDown);
			this.Controls.Add(this.btnMoveSelectionUp);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.btnBack);
			this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "FrmCheckListEdit";
			this.ShowInTaskbar = false;
			this.Text = "COMMAND";
			this.Load += new System.EventHandler(this.FrmCheckListEdit_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmCheckListEdit_KeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmCheckListEdit_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
