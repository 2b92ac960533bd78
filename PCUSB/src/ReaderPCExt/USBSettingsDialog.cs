/*
 * Shows a Windows Forms dialog that lists USB devices by merging the devices `PCUSB` reports as
 * attached with the entries of a "ConnectedDevices" hardware section. The user can name a device,
 * pick its type, set auto-load, and then save, delete or test it. Each handler reads the hardware
 * section from `ConfigManager` when `ConfigManager.Initialized` is set; otherwise it reads a
 * serialized string in `ReaderSettings` and writes the result back to that same source.
 * `PopulateControls` rebuilds `DevicesDictionary`, keyed by device id, and that dictionary feeds
 * both the list view and the selection handler. Device-added notifications are subscribed on Load
 * and dropped on FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Elledor.App.Common.Validate;
using Elledor.UIControls;
using Elledor.UIControls.Windows.Controls;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
	public class USBSettingsDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the serialized hardware section under the key "ConnectedDevices", used only while
		/// `ConfigManager` is not initialized; the host reads it back after the dialog closes.
		/// </summary>
		private IDictionary<string, string> _ReaderSettings = new Dictionary<string, string>();
		private string USBStatusMessage = string.Empty;
		/// <summary>
		/// Keyed by device id and cleared and refilled on each `PopulateControls` call, so a test
		/// result stored in `Dev_Available` survives only until the next refresh resets it to
		/// "Untested".
		/// </summary>
		private Dictionary<string, USBSettingsDialogDevice> DevicesDictionary = new Dictionary<string, USBSettingsDialogDevice>();

		private PCUSB _PCUSB;
		/// <summary>
		/// Set after a save or delete reaches its final step; `CloseForm` turns it into
		/// `DialogResult.OK`, otherwise `Cancel`.
		/// </summary>
		private bool DevicesSettingsUpdated = false;

		public event System.EventHandler USBDeviceConfigurationChanged;

		private string _callingAppExe;

		/// <summary>
		/// Created on first use by the `ConfManager` property.
		/// </summary>
		private ConfigManager _confManager;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Elledor.UIControls.Windows.Controls.ElledorComboBox cboDeviceType;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblDeviceType;
		private System.Windows.Forms.CheckBox chkAutoLoad;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel tsslUSBStatus;
		private Elledor.UIControls.Windows.Controls.ElledorListView lvDevices;
		private Elledor.UIControls.Windows.Controls.ElledorTextBox txtName;
		private System.Windows.Forms.Panel panel1;
		private RolloverButton btnSave;
		private RolloverButton btnTest;
		private RolloverButton btnDone;
		private RolloverButton btnDelete;
		private RolloverButton btnRefresh;
		private PictureBox pictureBox1;

		public USBSettingsDialog(PCUSB pcUSB)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			_PCUSB = pcUSB;
			// `GetCallingAssembly` here is the assembly whose code called this constructor, so the
			// path is that of the code creating the dialog.
			this.CallingAppExe = System.Reflection.Assembly.GetCallingAssembly().Location;
		}

		/// <summary>
		/// Settings for the device as retrieved from the Config System in the parent app.
		/// These settings are configured by the device.
		/// </summary>
		public IDictionary<string, string> ReaderSettings
		{
			get
			{
				return this._ReaderSettings;
			}
			set
			{
				this._ReaderSettings = value;
			}
		}

		#region Form Events

		private void USBSettingsDialog_Load(object sender, System.EventArgs e)
		{
			// Register for device changes
			_PCUSB.ReaderDeviceAdded += new IReaderDeviceAddedEventHandler(_PCUSB_ReaderDeviceAdded);

			// The subscription comes first so that devices added while the list is being built
			// still trigger a repopulate.
			InitControls();
		}

		private void _PCUSB_ReaderDeviceAdded(object sender, IReaderDeviceAddedEventArgs e)
		{
			// `ReaderDeviceAdded` may be raised on a non-UI thread. The handler re-enters itself
			// through `Invoke` on the UI thread, where `InvokeRequired` is false, and only then
			// touches the controls.
			if (this.InvokeRequired)
			{
				base.Invoke(new IReaderDeviceAddedEventHandler(_PCUSB_ReaderDeviceAdded), new object[] { sender, e });
				return;
			}

			PopulateControls();
		}
		#endregion

		#region Button Events

		void tsbSave_Click(object sender, System.EventArgs e)
		{
			SaveForm();
		}

		void tsbDone_Click(object sender, System.EventArgs e)
		{
			CloseForm();
		}
		void tsbTest_Click(object sender, System.EventArgs e)
		{
			CommonMethods.ErrPrvdrClear(this);

			// An empty selection yields an empty string, and nothing is tested.
			string sDevice = CommonMethods.SelectedValue(lvDevices);
			if (sDevice.Length > 0)
			{
				bool bTestWorks = Test(sDevice);
				// Rebuilding the list shows the new Available value; the tested device is then
				// reselected so the user stays on the same row.
				PopulatelvDevices();
				this.lvDevices.elledorSelectedValues = new string[] { sDevice };

				// A success is reported only in the status bar; a failure also pops up the message
				// set by `Test`.
				if (!bTestWorks)
				{
					MessageBox.Show(this.USBStatusMessage, "USB Status");
				}
			}
		}

		private void tsbRefresh_Click(object sender, System.EventArgs e)
		{
			CommonMethods.ErrPrvdrClear(this);
			PopulateControls();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Setting `DialogResult` on a modally shown form closes it, so Done both closes the dialog
		/// and reports whether anything was saved or deleted.
		/// </summary>
		private void CloseForm()
		{
			CommonMethods.ErrPrvdrClear(this);
			if (DevicesSettingsUpdated)
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}
		private void SaveForm()
		{
			try
			{
				CommonMethods.ErrPrvdrClear(this);
				// Stops on any control failing its own validation rules before anything is read or
				// written.
				if (!CommonMethods.ValidateControls(this))
				{
					return;
				}

				string sKey = CommonMethods.SelectedValue(lvDevices);
				if (sKey.Length > 0)
				{
					// The name currently stored for this device, or "" for an attached device not
					// yet in the configuration; a key missing from the dictionary throws and lands
					// in the outer catch.
					string sDevName = this.DevicesDictionary[sKey].Dev_Name;
					string sName = this.txtName.Text;
					// A blank name is refused, because entries in the section are looked up and
					// removed by name.
					if (sName.Length <= 0)
					{
						this.txtName.Focus();
						MessageBox.Show("A name is required", "Save Error");
						return;
					}
					ConfiguredHardware Devices = null;
					// A failing `GetHardwareSection` is swallowed and leaves `Devices` null, which
					// the next step treats as no section at all.
					if (ConfigManager.Initialized)
					{
						try
						{
							Devices = ConfManager.GetHardwareSection();
						}
						catch { }
					}
					else
					{
						string tmpstring = null;
						if (ReaderSettings.TryGetValue("ConnectedDevices", out tmpstring))
						{
							Devices = ConfiguredHardware.StringDeSerialize("ConnectedDevices",
								ReaderSettings["ConnectedDevices"]);
						}
					}
					// With no existing section, a new `ConfiguredHardware` is created, its entry
					// at index 0 is filled in, and the section is registered with `ConfigManager`
					// when that is in use.
					if (Devices == null)
					{
						Devices = new ConfiguredHardware();
						Devices.Devices[0].Name = sName;
						Devices.Devices[0].deviceid = sKey;
						Devices.Devices[0].deviceautoload = chkAutoLoad.Checked;
						Devices.Devices[0].devicetype = CommonMethods.SelectedValue(cboDeviceType);

						if (ConfigManager.Initialized)
						{
							ConfManager.AddSection("ConnectedDevices", Devices);
						}
					}
					else
					{
						// If the name is unchanged, the entry with that name is updated in place,
						// or added if it is absent.
						if (sDevName.CompareTo(sName) == 0)
						{
							if (Devices.Devices[sName] != null)
							{
								Devices.Devices[sName].Name = sName;
								Devices.Devices[sName].deviceid = sKey;
								Devices.Devices[sName].deviceautoload = chkAutoLoad.Checked;
								Devices.Devices[sName].devicetype = CommonMethods.SelectedValue(cboDeviceType);
							}
							else
							{
								Devices.Devices.Add(new PeriphConfigElement(sName, sKey
									, chkAutoLoad.Checked
									, CommonMethods.SelectedValue(cboDeviceType)));
							}
						}
						else
						{
							// A rename removes the entry under the old name and adds a new one.
							// For example, device id "abc" stored as "Front" and saved as "Lobby":
							// "Front" is removed and "Lobby" is added with id "abc".
							if (sDevName.Length > 0)
							{
								Devices.Devices.Remove(sDevName);
							}
							Devices.Devices.Add(new PeriphConfigElement(sName, sKey
								, chkAutoLoad.Checked
								, CommonMethods.SelectedValue(cboDeviceType)));
						}
					}
					// The section is written back to whichever source it came from.
					if (ConfigManager.Initialized)
					{
						ConfManager.SaveSection("ConnectedDevices");
					}
					else
					{
						ReaderSettings["ConnectedDevices"] = Devices.StringSerialize("ConnectedDevices");
					}
					DevicesSettingsUpdated = true;
					// The list is rebuilt from the saved data, then the saved device is reselected
					// so the editor keeps showing it.
					PopulateControls();
					this.lvDevices.elledorSelectedValues = new string[] { sKey };
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message, "Save Error!");
			}
		}

		/// <summary>
		/// Opens the device, calls `InitializeReader` before `StartRead`, shows the modal
		/// `TestScanner` window, and closes communication afterwards. It returns true only if every
		/// step completed without throwing, and it records "Yes" or "No" in the device's
		/// `Dev_Available`.
		/// </summary>
		private bool Test(string sDevice)
		{
			bool bRetVal = false;
			this.USBStatusMessage = string.Empty;
			try
			{
				USBHID scanner = new USBHID(sDevice);
				scanner.InitializeReader();
				// Start asynchronously receiving data from USB IRUA device
				// NOTE: Must be called after InitializeReader method.
				scanner.StartRead();

				TestScanner Test = new TestScanner(scanner);
				Test.ShowDialog();
				this.USBStatusMessage = "Device connected successfully.";
				// Terminate asynchronous communication with the USB IRUA device.
				scanner.TerminateReader();

				bRetVal = true;
				try
				{
					// Guarded because the device id may not be a key of `DevicesDictionary`; a
					// missing key must not turn a passed test into a failure.
					this.DevicesDictionary[sDevice].Dev_Available = "Yes";
				}
				catch { }
			}
			catch (SystemException ex)
			{
				this.USBStatusMessage = ex.Message;
				try
				{
					this.DevicesDictionary[sDevice].Dev_Available = "No";
				}
				catch { }
			}
			catch (Exception ex)
			{
				this.USBStatusMessage = ex.Message;
				try
				{
					this.DevicesDictionary[sDevice].Dev_Available = "No";
				}
				catch { }
			}
			finally
			{
				// Runs on success and on failure alike, so the status bar always shows the latest
				// outcome.
				this.tsslUSBStatus.Text = USBStatusMessage;
			}
			return bRetVal;
		}
		
		public void RaiseConfigurationChange()
		{
			// With no subscribers the event field is null, and the call is skipped.
			if (this.USBDeviceConfigurationChanged != null)
			{
				EventArgs ea = new EventArgs();
				this.USBDeviceConfigurationChanged(this, ea);
			}
		}

		public string CallingAppExe
		{
			get
			{
				return this._callingAppExe;
			}
			set
			{
				this._callingAppExe = value;
			}
		}
		#endregion

		#region Control Methods

		private ConfigManager ConfManager
		{
			get
			{
				if (_confManager == null)
				{
					_confManager = new ConfigManager();
				}
				return _confManager;
			}

		}

		/// <summary>
		/// Sets up the list view, fills the type dropdown, and then performs the first population
		/// of the device list.
		/// </summary>
		private void InitControls()
		{
			this.lvDevices.View = View.Details;
			this.lvDevices.CheckBoxes = false;
			this.lvDevices.elledorColumnAutoSize = true;
			this.lvDevices.FullRowSelect = true;
			this.lvDevices.HideSelection = false;

			//Device Type dropdown
			Enum_ReaderType[] ArrDeviceType = (Enum_ReaderType[])Enum.GetValues(typeof(Enum_ReaderType));
			// Keys are the enum member names, which are stored as `devicetype`; values are display
			// labels, and members without a case show their own name.
			Dictionary<string, string> DeviceType = new Dictionary<string, string>(ArrDeviceType.Length);

			string sDeviceType;
			foreach (Enum_ReaderType deviceType in ArrDeviceType)
			{
				sDeviceType = deviceType.ToString();
				switch (deviceType)
				{
					case Enum_ReaderType.ContactlessReader:
						DeviceType[sDeviceType] = "Contact-less Reader";
						break;
					case Enum_ReaderType.ContactReader:
						DeviceType[sDeviceType] = "Contact Reader";
						break;
					case Enum_ReaderType.FingerPrint:
						DeviceType[sDeviceType] = "Finger Print Scanner";
						break;
					case Enum_ReaderType.Iris:
						DeviceType[sDeviceType] = "Iris Scanner";
						break;
					case Enum_ReaderType.MagStripe:
						DeviceType[sDeviceType] = "Magnetic Stripe Reader";
						break;
					case Enum_ReaderType.SmartCard:
						DeviceType[sDeviceType] = "Smart Card Reader";
						break;
					default:
						DeviceType[sDeviceType] = sDeviceType;
						break;
				}
			}
			cboDeviceType.elledorSelectedMin = 1;
			CommonMethods.Fill(cboDeviceType, DeviceType);
			// Preselects the entry whose key is "Scanner", the type used when the user does not
			// pick one.
			cboDeviceType.elledorSelectedValues = new string[] { "Scanner" };

			PopulateControls();
		}

		/// <summary>
		/// Builds one row per device. Configured devices come first, with their stored name, type
		/// and auto-load, plus device-manager details when the id is attached. Attached devices
		/// missing from the configuration follow.
		/// </summary>
		private void PopulateControls()
		{
			DevicesDictionary.Clear();

			// Get devices from device manager
			System.Collections.Generic.Dictionary<string, USBAttachedDevices> DevManagerDevices = _PCUSB.AttachedUSB();

			// get devices from config
			ConfiguredHardware Devices = null;
			if (ConfigManager.Initialized)
			{
				try
				{
					Devices = ConfManager.GetHardwareSection();
				}
				catch { }
			}
			else
			{
				string tmpstring = null;
				if (ReaderSettings.TryGetValue("ConnectedDevices", out tmpstring))
				{
					Devices = ConfiguredHardware.StringDeSerialize("ConnectedDevices",
						ReaderSettings["ConnectedDevices"]);
				}
			}
			// A missing or unreadable section leaves `configDevices` null, and only attached
			// devices get listed.
			PeriphCollection configDevices = (Devices == null) ? null : Devices.Devices;

			USBSettingsDialogDevice Dev;

			// Devices in Config
			if (configDevices != null)
			{
				foreach (PeriphConfigElement cfgDevice in configDevices)
				{
					// Each entry is wrapped on its own. If `Add` throws, for example on a second
					// entry with the same `deviceid`, only that entry is dropped and the loop
					// continues.
					try
					{
						Dev = new USBSettingsDialogDevice();
						Dev.Dev_Available = "Untested";
						Dev.Dev_Device = cfgDevice.deviceid;
						// Connected means the configured id is among the ids the device manager
						// reports now.
						if (DevManagerDevices.ContainsKey(cfgDevice.deviceid))
						{
							Dev.Dev_Connected = "Yes";
						}
						else
						{
							Dev.Dev_Connected = "No";
						}
						Dev.Dev_Name = cfgDevice.Name;
						if (cfgDevice.deviceautoload)
						{
							Dev.Dev_AutoLoad = "Yes";
						}
						else
						{
							Dev.Dev_AutoLoad = "No";
						}
						Dev.Dev_Type = cfgDevice.devicetype;
						// add in device manager info
						if (DevManagerDevices.ContainsKey(cfgDevice.deviceid))
						{
							try
							{
								Dev.Dev_Class = DevManagerDevices[cfgDevice.deviceid].DevClass;
								Dev.Dev_Description = DevManagerDevices[cfgDevice.deviceid].DevDescription;
								Dev.Dev_Mfg = DevManagerDevices[cfgDevice.deviceid].DevMfg;
								Dev.Dev_Service = DevManagerDevices[cfgDevice.deviceid].DevService;
							}
							catch { }
						}
						else
						{
							Dev.Dev_Class = "";
							Dev.Dev_Description = "";
							Dev.Dev_Mfg = "";
							Dev.Dev_Service = "";
						}
						DevicesDictionary.Add(Dev.Dev_Device, Dev);
					}
					catch { }
				}
			}
			// Devices in DevMgr, not in Config
			foreach (USBAttachedDevices devManDevice in DevManagerDevices.Values)
			{
				// Skips ids already added from the configuration, so each device id appears once.
				if (!DevicesDictionary.ContainsKey(devManDevice.DevDevice))
				{
					Dev = new USBSettingsDialogDevice();
					Dev.Dev_Available = "Untested";
					Dev.Dev_Device = devManDevice.DevDevice;
					Dev.Dev_Connected = "Yes";
					Dev.Dev_Name = "";
					Dev.Dev_AutoLoad = "No";
					Dev.Dev_Type = "";
					Dev.Dev_Class = devManDevice.DevClass;
					Dev.Dev_Description = devManDevice.DevDescription;
					Dev.Dev_Mfg = devManDevice.DevMfg;
					Dev.Dev_Service = devManDevice.DevService;
					DevicesDictionary[Dev.Dev_Device] = Dev;
				}
			}
			PopulatelvDevices();
		}

		/// <summary>
		/// Rebuilds the list view from `DevicesDictionary`. The order of the values added for each
		/// row must match the order of the columns added below. Rows are keyed by device id, the
		/// same key the other handlers use to look up `DevicesDictionary`.
		/// </summary>
		private void PopulatelvDevices()
		{
			// Detaches the old data before the columns are rebuilt.
			this.lvDevices.DataSource = null;

			Dictionary<string, List<string>> dicDevices = new Dictionary<string, List<string>>();

			foreach (USBSettingsDialogDevice Dev in this.DevicesDictionary.Values)
			{
				List<string> deviceProperties = new List<string>();
				deviceProperties.Add(Dev.Dev_Name);
				deviceProperties.Add(Dev.Dev_Type);
				deviceProperties.Add(Dev.Dev_AutoLoad);
				deviceProperties.Add(Dev.Dev_Connected);
				deviceProperties.Add(Dev.Dev_Available);
				deviceProperties.Add(Dev.Dev_Device);
				deviceProperties.Add(Dev.Dev_Class);
				deviceProperties.Add(Dev.Dev_Description);
				deviceProperties.Add(Dev.Dev_Mfg);
				deviceProperties.Add(Dev.Dev_Service);
				dicDevices.Add(Dev.Dev_Device, deviceProperties);
			}
			try
			{
				this.lvDevices.Columns.Clear();
				this.lvDevices.Columns.Add("Name");
				this.lvDevices.Columns.Add("Type");
				this.lvDevices.Columns.Add("Use Device");
				this.lvDevices.Columns.Add("Connected");
				this.lvDevices.Columns.Add("Available");
				this.lvDevices.Columns.Add("Device");
				this.lvDevices.Columns.Add("Class");
				this.lvDevices.Columns.Add("Description");
				this.lvDevices.Columns.Add("Mfg");
				this.lvDevices.Columns.Add("Service");
				CommonMethods.Fill(this.lvDevices, dicDevices);
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message, "Show Devices Error");
			}
		}


		#endregion

		#region Event Methods

		/// <summary>
		/// Copies the selected device into the editing controls. A device with an empty type leaves
		/// the dropdown on its previous choice, and only "Yes" checks auto-load.
		/// </summary>
		private void lvDevices_SelectedIndexChanged(object sender, EventArgs e)
		{
			string sKey = CommonMethods.SelectedValue(lvDevices);
			try
			{
				// Guards selection changes that yield a key missing from `DevicesDictionary`, such
				// as an empty selection.
				if (!DevicesDictionary.ContainsKey(sKey))
				{
					return;
				}
				this.txtName.Text = DevicesDictionary[sKey].Dev_Name;
				if (DevicesDictionary[sKey].Dev_Type.Length > 0)
				{
					cboDeviceType.elledorSelectedValues = new string[] { DevicesDictionary[sKey].Dev_Type };
				}
				this.chkAutoLoad.Checked = (DevicesDictionary[sKey].Dev_AutoLoad.CompareTo("Yes") == 0) ? true : false;
			}
			catch { }
		}


		#endregion


		#region Windows Form Designer generated code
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


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(USBSettingsDialog));
			this.lblName = new System.Windows.Forms.Label();
			this.lblDeviceType = new System.Windows.Forms.Label();
			this.chkAutoLoad = new System.Windows.Forms.CheckBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tsslUSBStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.txtName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
			this.lvDevices = new Elledor.UIControls.Windows.Controls.ElledorListView();
			this.cboDeviceType = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnDelete = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnRefresh = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnSave = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnTest = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.btnDone = new Elledor.UIControls.Windows.Controls.RolloverButton();
			this.statusStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblName.Location = new System.Drawing.Point(25, 248);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(117, 22);
			this.lblName.TabIndex = 3;
			this.lblName.Text = "Device Name";
			// 
			// lblDeviceType
			// 
			this.lblDeviceType.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDeviceType.Location = new System.Drawing.Point(25, 288);
			this.lblDeviceType.Name = "lblDeviceType";
			this.lblDeviceType.Size = new System.Drawing.Size(117, 22);
			this.lblDeviceType.TabIndex = 5;
			this.lblDeviceType.Text = "Device Type";
			// 
			// chkAutoLoad
			// 
			this.chkAutoLoad.AutoSize = true;
			this.chkAutoLoad.Checked = true;
			this.chkAutoLoad.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAutoLoad.Location = new System.Drawing.Point(634, 247);
			this.chkAutoLoad.Name = "chkAutoLoad";
			this.chkAutoLoad.Size = new System.Drawing.Size(107, 26);
			this.chkAutoLoad.TabIndex = 6;
			this.chkAutoLoad.Text = "Auto Load";
			this.chkAutoLoad.UseVisualStyleBackColor = true;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslUSBStatus});
			this.statusStrip1.Location = new System.Drawing.Point(0, 329);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(775, 22);
			this.statusStrip1.TabIndex = 15;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// tsslUSBStatus
			// 
			this.tsslUSBStatus.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsslUSBStatus.Name = "tsslUSBStatus";
			this.tsslUSBStatus.Size = new System.Drawing.Size(0, 17);
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(149, 249);
			this.txtName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(418, 26);
			this.txtName.elledorAutoCleanDirty = false;
			this.txtName.elledorErrorTextValidationMsg = "";
			this.txtName.elledorErrPrvdrBlinkRate = 250;
			this.txtName.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
			this.txtName.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtName.elledorErrPrvdrIcon")));
			this.txtName.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
			this.txtName.elledorErrPrvdrIconAlignmentControl = this.txtName;
			this.txtName.elledorErrPrvdrIconPadding = 2;
			this.txtName.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.txtName.elledorIsDirty = false;
			this.txtName.elledorIsNullable = false;
			this.txtName.elledorModel = "";
			this.txtName.elledorReadOnly = false;
			this.txtName.elledorTableFieldName = "";
			this.txtName.elledorTableName = "";
			this.txtName.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.AlphaNumericNoSpecialCharacter;
			this.txtName.elledorTextMaximum = "";
			this.txtName.elledorTextMinimum = "";
			this.txtName.elledorTextRegularExpression = "";
			this.txtName.elledorTitle = "";
			this.txtName.elledorValidateActive = true;
			this.txtName.elledorValidateErrorMsg = "";
			this.txtName.TabIndex = 17;
			// 
			// lvDevices
			// 
			this.lvDevices.DisplayMember = new string[0];
			this.lvDevices.Location = new System.Drawing.Point(12, 72);
			this.lvDevices.Name = "lvDevices";
			this.lvDevices.Size = new System.Drawing.Size(751, 169);
			this.lvDevices.elledorAutoCleanDirty = false;
			this.lvDevices.elledorCheckedMax = -1;
			this.lvDevices.elledorCheckedMin = 0;
			this.lvDevices.elledorCheckedValues = new string[0];
			this.lvDevices.elledorColorBackgroundMember = "";
			this.lvDevices.elledorColorForgroundMember = "";
			this.lvDevices.elledorColumnAutoSize = false;
			this.lvDevices.elledorErrorMaxChecked = "";
			this.lvDevices.elledorErrorMaxSelected = "";
			this.lvDevices.elledorErrorMinChecked = "";
			this.lvDevices.elledorErrorMinSelected = "";
			this.lvDevices.elledorErrPrvdrBlinkRate = 250;
			this.lvDevices.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
			this.lvDevices.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("lvDevices.elledorErrPrvdrIcon")));
			this.lvDevices.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
			this.lvDevices.elledorErrPrvdrIconAlignmentControl = this.lvDevices;
			this.lvDevices.elledorErrPrvdrIconPadding = 2;
			this.lvDevices.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.lvDevices.elledorImageIndexFieldName = "";
			this.lvDevices.elledorInValidValues = new string[0];
			this.lvDevices.elledorIsDirty = false;
			this.lvDevices.elledorModel = "";
			this.lvDevices.elledorReadOnly = false;
			this.lvDevices.elledorSelectedMax = -1;
			this.lvDevices.elledorSelectedMin = 1;
			this.lvDevices.elledorSelectedValues = new string[0];
			this.lvDevices.elledorTableFieldName = "";
			this.lvDevices.elledorTableName = "";
			this.lvDevices.elledorTitle = "";
			this.lvDevices.elledorValidateActive = true;
			this.lvDevices.elledorValidateErrorMsg = "";
			this.lvDevices.TabIndex = 16;
			this.lvDevices.UseCompatibleStateImageBehavior = false;
			this.lvDevices.ValueMember = "";
			this.lvDevices.SelectedIndexChanged += new System.EventHandler(this.lvDevices_SelectedIndexChanged);
			// 
			// cboDeviceType
			// 
			this.cboDeviceType.DataSource = null;
			this.cboDeviceType.FormattingEnabled = true;
			this.cboDeviceType.Location = new System.Drawing.Point(149, 285);
			this.cboDeviceType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.cboDeviceType.Name = "cboDeviceType";
			this.cboDeviceType.Size = new System.Drawing.Size(418, 30);
			this.cboDeviceType.elledorAutoCleanDirty = false;
			this.cboDeviceType.elledorColorBackgroundMember = "";
			this.cboDeviceType.elledorColorForgroundMember = "";
			this.cboDeviceType.elledorErrorMaxSelected = "";
			this.cboDeviceType.elledorErrorMinSelected = "";
			this.cboDeviceType.elledorErrorTextValidationMsg = "";
			this.cboDeviceType.elledorErrPrvdrBlinkRate = 250;
			this.cboDeviceType.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
			this.cboDeviceType.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboDeviceType.elledorErrPrvdrIcon")));
			this.cboDeviceType.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
			this.cboDeviceType.elledorErrPrvdrIconAlignmentControl = this.cboDeviceType;
			this.cboDeviceType.elledorErrPrvdrIconPadding = 2;
			this.cboDeviceType.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.cboDeviceType.elledorInValidValues = new string[0];
			this.cboDeviceType.elledorIsDirty = false;
			this.cboDeviceType.elledorIsNullable = true;
			this.cboDeviceType.elledorModel = "";
			this.cboDeviceType.elledorReadOnly = false;
			this.cboDeviceType.elledorSelectedMax = -1;
			this.cboDeviceType.elledorSelectedMin = 0;
			this.cboDeviceType.elledorSelectedValues = new string[0];
			this.cboDeviceType.elledorTableFieldName = "";
			this.cboDeviceType.elledorTableName = "";
			this.cboDeviceType.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.AlphaNumericNoSpecialCharacter;
			this.cboDeviceType.elledorTextMaximum = "";
			this.cboDeviceType.elledorTextMinimum = "";
			this.cboDeviceType.elledorTextRegularExpression = "";
			this.cboDeviceType.elledorTitle = "";
			this.cboDeviceType.elledorValidateActive = true;
			this.cboDeviceType.elledorValidateErrorMsg = "";
			this.cboDeviceType.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.btnRefresh);
			this.panel1.Controls.Add(this.btnSave);
			this.panel1.Controls.Add(this.btnTest);
			this.panel1.Controls.Add(this.btnDone);
			this.panel1.Location = new System.Drawing.Point(12, 7);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(751, 60);
			this.panel1.TabIndex = 20;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(283, 18);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(185, 24);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 13;
			this.pictureBox1.TabStop = false;
			// 
			// btnDelete
			// 
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnDelete.IsMouseDown = false;
			this.btnDelete.IsMouseOver = false;
			this.btnDelete.Location = new System.Drawing.Point(193, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.RolloverImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.RolloverImage")));
			this.btnDelete.Size = new System.Drawing.Size(65, 60);
			this.btnDelete.StandardImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.StandardImage")));
			this.btnDelete.TabIndex = 12;
			this.btnDelete.Text = "rolloverButton1";
			this.btnDelete.Click += new System.EventHandler(this.tsbDelete_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnRefresh.IsMouseDown = false;
			this.btnRefresh.IsMouseOver = false;
			this.btnRefresh.Location = new System.Drawing.Point(142, 0);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.RolloverImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.RolloverImage")));
			this.btnRefresh.Size = new System.Drawing.Size(51, 60);
			this.btnRefresh.StandardImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.StandardImage")));
			this.btnRefresh.TabIndex = 11;
			this.btnRefresh.Text = "rolloverButton1";
			this.btnRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
			// 
			// btnSave
			// 
			this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSave.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSave.IsMouseDown = false;
			this.btnSave.IsMouseOver = false;
			this.btnSave.Location = new System.Drawing.Point(91, 0);
			this.btnSave.Name = "btnSave";
			this.btnSave.RolloverImage = ((System.Drawing.Image)(resources.GetObject("btnSave.RolloverImage")));
			this.btnSave.Size = new System.Drawing.Size(51, 60);
			this.btnSave.StandardImage = ((System.Drawing.Image)(resources.GetObject("btnSave.StandardImage")));
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "rolloverButton1";
			this.btnSave.Click += new System.EventHandler(this.tsbSave_Click);
			// 
			// btnTest
			// 
			this.btnTest.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnTest.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnTest.IsMouseDown = false;
			this.btnTest.IsMouseOver = false;
			this.btnTest.Location = new System.Drawing.Point(41, 0);
			this.btnTest.Name = "btnTest";
			this.btnTest.RolloverImage = ((System.Drawing.Image)(resources.GetObject("btnTest.RolloverImage")));
			this.btnTest.Size = new System.Drawing.Size(50, 60);
			this.btnTest.StandardImage = ((System.Drawing.Image)(resources.GetObject("btnTest.StandardImage")));
			this.btnTest.TabIndex = 9;
			this.btnTest.Text = "rolloverButton1";
			this.btnTest.Click += new System.EventHandler(this.tsbTest_Click);
			// 
			// btnDone
			// 
			this.btnDone.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDone.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnDone.IsMouseDown = false;
			this.btnDone.IsMouseOver = false;
			this.btnDone.Location = new System.Drawing.Point(0, 0);
			this.btnDone.Name = "btnDone";
			this.btnDone.RolloverImage = ((System.Drawing.Image)(resources.GetObject("btnDone.RolloverImage")));
			this.btnDone.Size = new System.Drawing.Size(41, 60);
			this.btnDone.StandardImage = ((System.Drawing.Image)(resources.GetObject("btnDone.StandardImage")));
			this.btnDone.TabIndex = 7;
			this.btnDone.Text = "rolloverButton1";
			this.btnDone.Click += new System.EventHandler(this.tsbDone_Click);
			// 
			// USBSettingsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(775, 351);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lvDevices);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.chkAutoLoad);
			this.Controls.Add(this.lblDeviceType);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.cboDeviceType);
			this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "USBSettingsDialog";
			this.ShowInTaskbar = false;
			this.Text = "USB Settings";
			this.Load += new System.EventHandler(this.USBSettingsDialog_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.USBSettingsDialog_FormClosing);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Removing a new delegate instance works because delegates compare equal by target and
		/// method; this stops the `PCUSB` instance from calling back into a closed form.
		/// </summary>
		private void USBSettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Unregister from device changes
			_PCUSB.ReaderDeviceAdded -= new IReaderDeviceAddedEventHandler(_PCUSB_ReaderDeviceAdded);
		}

		/// <summary>
		/// Removes the selected device's entry from the hardware section and persists the change. A
		/// device that is not configured, or a missing section, leaves the section untouched.
		/// </summary>
		void tsbDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sKey = CommonMethods.SelectedValue(lvDevices);
				if (sKey.Length > 0)
				{
					ConfiguredHardware Devices = null;
					if (ConfigManager.Initialized)
					{
						try
						{
							Devices = ConfManager.GetHardwareSection();
						}
						catch { }
					}
					else
					{
						string tmpstring = null;
						if (ReaderSettings.TryGetValue("ConnectedDevices", out tmpstring))
						{
							Devices = ConfiguredHardware.StringDeSerialize("ConnectedDevices",
								ReaderSettings["ConnectedDevices"]);
						}
					}
					if (Devices == null)
					{
						return;
					}
					else
					{
						// find name key in config
						try
						{
							string sDelKey = string.Empty;
							// The section is keyed by name, so the entry is found through its
							// device id, compared case-insensitively, to get the name that
							// `Remove` needs.
							foreach (PeriphConfigElement Dev in Devices.Devices)
							{
								if (sKey.Equals(Dev.deviceid, StringComparison.InvariantCultureIgnoreCase))
								{
									sDelKey = Dev.Name;
									break;
								}
							}
							if (sDelKey.Length <= 0)
							{
								return;
							}

							// delete device from config
							if (Devices.Devices[sDelKey] == null)
							{
								return;
							}
							else
							{
								Devices.Devices.Remove(sDelKey);

								if (ConfigManager.Initialized)
								{
									ConfManager.SaveSection("ConnectedDevices");
								}
								else
								{
									ReaderSettings["ConnectedDevices"] = Devices.StringSerialize("ConnectedDevices");
								}
							}
						}
						catch { }
					}
					DevicesSettingsUpdated = true;
					// Rebuilds the list; a deleted device that is still attached reappears as an
					// unconfigured row.
					PopulateControls();
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message, "Delete Error!");
			}
		}
	}
}
