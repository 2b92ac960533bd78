#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Elledor.UIControls.Windows.Forms
{
	/// <summary>
	/// Represents a dialog containing detail information for a TraxServer object.
	/// </summary>
	internal sealed class ServerDetailForm : Form
	{
		#region Fields (6)

		private IContainer components;
		private FlowLayoutPanel _flowButtonLayout;
		private Button _btnCancel;
		private Button _btnOk;
		private ServerDetailControl _ctrlServerInfo;
		private GroupBox _grpServer;

		#endregion Fields

		#region Constructors (1)

		/// <summary>
		/// Initializes a new instance of the <see cref="ServerDetailForm"/> class.
		/// </summary>
		/// <param name="server">The server information.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="server"/> is null.
		/// </exception>
		public ServerDetailForm(Server server)
		{
			// Checked before InitializeComponent so a null server fails before any controls are
			// built.
			if(server == null)
				throw new ArgumentNullException("server");

			//Initialize components.
			InitializeComponent();

			//Initialize fields.
			_ctrlServerInfo.Server = server;
			// A server with no TraxID has never been stored, so it is new; protected servers are
			// view-only; all others are editable.
			if(!server.TraxID.HasValue)
				this.Text = "New Server Details";
			else if(server.IsProtected)
				this.Text = "View Server Details";
			else
				this.Text = "Edit Server Details";
		}

		#endregion Constructors

		#region Properties (2)

		/// <summary>
		/// Gets or sets the size of the buttons.
		/// </summary>
		[Description("The size of the buttons on the form.")]
		[Category("Appearance")]
		[Browsable(true)]
		public Size ButtonSize
		{
			get { return _btnOk.Size; }
			set
			{
				// Both buttons always take the same size so the right-to-left flow panel keeps
				// them aligned; the getter reads the OK button as the shared value.
				_btnOk.Size = value;
				_btnCancel.Size = value;
			}
		}

		/// <summary>
		/// Gets or sets the base font for the control and all of its child controls. The font
		/// of a child control is inherited from the parent control.
		/// </summary>
		public override Font Font
		{
			get { return base.Font; }
			set
			{
				base.Font = value;
				// The detail control's labels use their own LabelFont, which InitializeComponent
				// sets explicitly, so a form font change must be forwarded or the labels keep the
				// old font.
				_ctrlServerInfo.LabelFont = value;
			}
		}

		#endregion Properties

		#region Methods (4)

		// Protected Methods (3) 

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Form.Shown"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnShown(EventArgs e)
		{
			// The dialog shows an icon only when its owner shows one, so it matches the owner
			// window; with no owner it keeps the ShowIcon = false set in InitializeComponent.
			if(Owner != null && Owner.ShowIcon && Owner.Icon != null)
			{
				ShowIcon = true;
				Icon = Owner.Icon;
			}
			base.OnShown(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Form.Closing"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"/> that contains the event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// The base handler runs first so any Closing subscriber can veto the close; a close
			// that is already cancelled never attempts a save.
			base.OnClosing(e);

			//Update settings if the user wants to save the changes. If the save fails
			//then give the user the oppurtunity to either cancel or correct the problem.
			if(!e.Cancel && DialogResult == DialogResult.OK && _ctrlServerInfo.Save() == null)
				e.Cancel = true;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and its child controls and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		// Private Methods (1) 

		/// <summary>
		/// Initializes the components.
		/// </summary>
		private void InitializeComponent()
		{
			this._flowButtonLayout = new System.Windows.Forms.FlowLayoutPanel();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOk = new System.Windows.Forms.Button();
			this._grpServer = new System.Windows.Forms.GroupBox();
			this._ctrlServerInfo = new ServerDetailControl();
			this._flowButtonLayout.SuspendLayout();
			this._grpServer.SuspendLayout();
			this.SuspendLayout();
			// 
			// _flowButtonLayout
			// 
			this._flowButtonLayout.AutoSize = true;
			this._flowButtonLayout.Controls.Add(this._btnCancel);
			this._flowButtonLayout.Controls.Add(this._btnOk);
			this._flowButtonLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._flowButtonLayout.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._flowButtonLayout.Location = new System.Drawing.Point(8, 164);
			this._flowButtonLayout.Margin = new System.Windows.Forms.Padding(0);
			this._flowButtonLayout.Name = "_flowButtonLayout";
			this._flowButtonLayout.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this._flowButtonLayout.Size = new System.Drawing.Size(263, 29);
			this._flowButtonLayout.TabIndex = 1;
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(188, 6);
			this._btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 9;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(107, 6);
			this._btnOk.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Size = new System.Drawing.Size(75, 23);
			this._btnOk.TabIndex = 8;
			this._btnOk.Text = "OK";
			this._btnOk.UseVisualStyleBackColor = true;
			// 
			// _grpServer
			// 
			this._grpServer.AutoSize = true;
			this._grpServer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._grpServer.Controls.Add(this._ctrlServerInfo);
			this._grpServer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grpServer.Location = new System.Drawing.Point(8, 8);
			this._grpServer.Name = "_grpServer";
			this._grpServer.Size = new System.Drawing.Size(263, 156);
			this._grpServer.TabIndex = 0;
			this._grpServer.TabStop = false;
			this._grpServer.Text = "Server Details";
			// 
			// _ctrlServerInfo
			// 
			this._ctrlServerInfo.AutoSize = true;
			this._ctrlServerInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ctrlServerInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ctrlServerInfo.HightlightRequiredFields = true;
			this._ctrlServerInfo.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._ctrlServerInfo.Location = new System.Drawing.Point(3, 16);
			this._ctrlServerInfo.Name = "_ctrlServerInfo";
			this._ctrlServerInfo.Size = new System.Drawing.Size(257, 137);
			this._ctrlServerInfo.TabIndex = 0;
			// 
			// ServerDetailForm
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(279, 201);
			this.Controls.Add(this._grpServer);
			this.Controls.Add(this._flowButtonLayout);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ServerDetailForm";
			this.Padding = new System.Windows.Forms.Padding(8);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Server Detail";
			this._flowButtonLayout.ResumeLayout(false);
			this._grpServer.ResumeLayout(false);
			this._grpServer.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Methods
	}
}
