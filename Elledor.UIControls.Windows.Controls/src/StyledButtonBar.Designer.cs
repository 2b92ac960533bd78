using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Controls
{
	public partial class StyledButtonBar : UserControl
	{
		HoverButton _btnCancel;
		HoverButton _btnOk;
		Label _lblHeader;
		/// <summary>
		/// Five columns; column 2 takes all spare width. Buttons sit in columns 3 and 4 in the
		/// standard style, or in columns 0 and 1 left of the header.
		/// </summary>
		TableLayoutPanel _tableMainLayout;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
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
			_lblHeader = new System.Windows.Forms.Label();
			_tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
			_btnOk = new HoverButton();
			_btnCancel = new HoverButton();
			_tableMainLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lblHeader
			// 
			_lblHeader.AutoSize = true;
			_lblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
			_lblHeader.Location = new System.Drawing.Point(3, 0);
			_lblHeader.Name = "_lblHeader";
			_lblHeader.Size = new System.Drawing.Size(208, 89);
			_lblHeader.TabIndex = 2;
			_lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _tableMainLayout
			// 
			_tableMainLayout.AutoSize = true;
			_tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_tableMainLayout.ColumnCount = 5;
			_tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_tableMainLayout.Controls.Add(_btnOk, 3, 0);
			_tableMainLayout.Controls.Add(_btnCancel, 4, 0);
			_tableMainLayout.Controls.Add(_lblHeader, 2, 0);
			_tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			_tableMainLayout.Location = new System.Drawing.Point(0, 0);
			_tableMainLayout.Margin = new System.Windows.Forms.Padding(0);
			_tableMainLayout.Name = "_tableMainLayout";
			_tableMainLayout.RowCount = 1;
			_tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_tableMainLayout.Size = new System.Drawing.Size(376, 89);
			_tableMainLayout.TabIndex = 3;
			// 
			// _btnOk
			// 
			_btnOk.Anchor = System.Windows.Forms.AnchorStyles.None;
			_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			_btnOk.Location = new System.Drawing.Point(217, 33);
			_btnOk.Name = "_btnOk";
			_btnOk.Size = new System.Drawing.Size(75, 23);
			_btnOk.TabIndex = 0;
			_btnOk.Text = "OK";
			_btnOk.UseVisualStyleBackColor = true;
			// 
			// _btnCancel
			// 
			_btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_btnCancel.Location = new System.Drawing.Point(298, 33);
			_btnCancel.Name = "_btnCancel";
			_btnCancel.Size = new System.Drawing.Size(75, 23);
			_btnCancel.TabIndex = 1;
			_btnCancel.Text = "Cancel";
			_btnCancel.UseVisualStyleBackColor = true;
			// 
			// StyledButtonBar
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(_tableMainLayout);
			this.Name = "StyledButtonBar";
			this.Size = new System.Drawing.Size(376, 89);
			_tableMainLayout.ResumeLayout(false);
			_tableMainLayout.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
