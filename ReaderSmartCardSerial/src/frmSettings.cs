/*
 * A modal dialog that lets the user pick a serial port from a list the caller supplies. The caller
 * sets SmartCardSerialPorts and SmartCardSerialPort before showing it. On load the combo box is
 * filled and the current port is preselected. OK writes the chosen item back to
 * SmartCardSerialPort.
 */
using System;
using System.Windows.Forms;

namespace Elledor.Scanner.Reader
{
	public class frmSettings : Form
	{
		#region Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
 
		private MainMenu mainMenu1;
		private ComboBox comboBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(21, 51);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(197, 21);
			this.comboBox1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(21, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(197, 20);
			this.label1.TabIndex = 3;
			this.label1.Text = "Ports";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(84, 234);
			this.btnOK.Name = "btnOK";
			// 22 high, not 20: Mono draws no text on a button less than 22 pixels high.
			this.btnOK.Size = new System.Drawing.Size(72, 22);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// frmSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBox1);
			this.Menu = this.mainMenu1;
			this.Name = "frmSettings";
			this.Text = "frmSettings";
			this.Load += new System.EventHandler(this.frmSettings_Load);
			this.ResumeLayout(false);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		public frmSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#region SmartCardSerialPorts
		private string[] _SmartCardSerialPorts;
		public string[] SmartCardSerialPorts
		{
			get
			{
				return _SmartCardSerialPorts;
			}
			set
			{
				_SmartCardSerialPorts = value;
			}
		}
		#endregion
		#region SmartCardSerialPort
		private string _SmartCardSerialPort;
		public string SmartCardSerialPort
		{
			get
			{
				return _SmartCardSerialPort;
			}
			set
			{
				_SmartCardSerialPort = value;
			}
		}
		#endregion

		private void frmSettings_Load(object sender, EventArgs e)
		{
			// names
			comboBox1.Items.Clear();
			if (SmartCardSerialPorts != null)
			{
				foreach (string s in SmartCardSerialPorts)
				{
					comboBox1.Items.Add(s);
				}
				// The current port is applied only when a port list was given.
				if (!string.IsNullOrEmpty(SmartCardSerialPort))
				{
					comboBox1.Text = SmartCardSerialPort;
				}
			}
		}

		/// <summary>
		/// Only SelectedIndex is checked, so text typed into the combo box is never accepted as a
		/// port.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// selection
			if (comboBox1.SelectedIndex < 0)
			{
				MessageBox.Show("Please select a Port.");
				return;
			}
			SmartCardSerialPort = (string)comboBox1.Items[comboBox1.SelectedIndex];
			// Setting DialogResult closes the modal form, so the caller's ShowDialog returns OK.
			// Any other way of closing leaves SmartCardSerialPort unchanged.
			this.DialogResult = DialogResult.OK;
		}
	}
}
