using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
	/// <summary>
	/// WinForms test window the serial (037) and USB (009) settings dialogs open on a started
	/// IScanner: it shows, per scan, the bytes read, the symbology and the first and last
	/// character, as the WPF TESTScanner does. Closing it detaches from the scanner; the caller
	/// stops and closes the scanner itself.
	/// </summary>
	public class TestScanner : Form
	{
		private IScanner _Scanner;
		private Label lblBytesRead;
		private Label lblBarcodeType;
		private Label lblMessage;
		private Button btnClose;

		public TestScanner()
		{
			InitializeComponent();
		}

		public TestScanner(IScanner scanner)
			: this()
		{
			_Scanner = scanner;
			_Scanner.BarcodeScannedEvent += new EventHandler<BarcodeReadArgs>(_Scanner_BarcodeScannedEvent);
		}

		public string BytesRead { get { return lblBytesRead.Text; } }

		public string BarcodeType { get { return lblBarcodeType.Text; } }

		public string Message { get { return lblMessage.Text; } }

		private void _Scanner_BarcodeScannedEvent(object sender, BarcodeReadArgs e)
		{
			// Scanner events arrive on a pool thread; the labels are set on the window's thread.
			if (InvokeRequired)
			{
				if (IsHandleCreated && !IsDisposed)
					BeginInvoke(new EventHandler<BarcodeReadArgs>(_Scanner_BarcodeScannedEvent), sender, e);
				return;
			}
			try
			{
				lblBytesRead.Text = e.Data.Length.ToString();
				lblBarcodeType.Text = e.BarcodeType;
				if (e.Data.Length > 0)
				{
					byte firstByte = e.Data[0];
					byte lastByte = e.Data[e.Data.Length - 1];
					lblMessage.Text =
						string.Format("First Character Ascii {1}  {0}     Last Character Ascii {3}  {2}",
							  (char)firstByte, firstByte,
							  (char)lastByte, lastByte);
				}
				else
				{
					lblMessage.Text = string.Empty;
				}
			}
			catch (Exception MyError)
			{
				MessageBox.Show(MyError.Message, "Test Scan Error");
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (_Scanner != null)
			{
				_Scanner.BarcodeScannedEvent -= new EventHandler<BarcodeReadArgs>(_Scanner_BarcodeScannedEvent);
				_Scanner = null;
			}
			base.OnFormClosed(e);
		}

		private void InitializeComponent()
		{
			Label caption = new Label() { Text = "Scan a barcode to test the scanner.", Location = new Point(12, 12), Size = new Size(420, 20) };
			Label l1 = new Label() { Text = "Bytes Read:", Location = new Point(12, 44), Size = new Size(110, 20) };
			Label l2 = new Label() { Text = "Barcode Type:", Location = new Point(12, 70), Size = new Size(110, 20) };
			lblBytesRead = new Label() { Name = "lblBytesRead", Location = new Point(130, 44), Size = new Size(300, 20) };
			lblBarcodeType = new Label() { Name = "lblBarcodeType", Location = new Point(130, 70), Size = new Size(300, 20) };
			lblMessage = new Label() { Name = "lblMessage", Location = new Point(12, 100), Size = new Size(420, 20) };
			btnClose = new Button() { Name = "btnClose", Text = "Close", DialogResult = DialogResult.OK, Location = new Point(357, 132), Size = new Size(75, 26) };
			this.Controls.AddRange(new Control[] { caption, l1, l2, lblBytesRead, lblBarcodeType, lblMessage, btnClose });
			this.AcceptButton = btnClose;
			this.CancelButton = btnClose;
			this.ClientSize = new Size(444, 170);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Test Scanner";
		}
	}
}
