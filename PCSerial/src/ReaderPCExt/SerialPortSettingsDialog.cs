/*
 * Shows a list that merges serial devices saved in the "SerialSettings" section with the port
 * names the supplied SerialPort reports, and edits one device at a time. PopulateControls rebuilds
 * the shared DevicesDictionary and the list from storage. Selecting a row copies that entry into
 * the name, combo and checkbox controls. Save writes those controls back as a device matched by
 * name, Delete removes the selected key, and both then rebuild the list. Each read or write picks
 * its store through ConfigManager.Initialized, and Done reports through DialogResult whether
 * anything was saved or deleted. InitControls must fill the option combos before PopulateControls
 * so that selecting a row can find their values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Elledor.App.Common;
using Elledor.App.Common.Validate;
using Elledor.UIControls;
using Elledor.UIControls.Windows.Controls;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
    /// <summary>
    /// Edits the serial devices stored in the "SerialSettings" section. When ConfigManager is
    /// initialized the section is read and written through ConfManager. Otherwise it is stored as a
    /// serialized string in ReaderSettings.
    /// </summary>
    public class SerialPortSettingsDialog : Form
    {
        /// <summary>
        /// This port instance only supplies port names and the option lists for the combos.
        /// </summary>
        public SerialPortSettingsDialog()
        {
            // targetSerialPort is first read in the Load handler, so it only has to be set before
            // the form is shown.
            InitializeComponent();
            targetSerialPort = new SerialPort();
        }

        /// <summary>
        /// The caller's port supplies the option lists. Its PortName picks the initially selected
        /// row.
        /// </summary>
        public SerialPortSettingsDialog(SerialPort ownerSerialPort)
        {
            InitializeComponent();
            // The dialog reads option lists and PortName from this port. Test builds its own port,
            // so none of this dialog's methods open or close this one.
            targetSerialPort = ownerSerialPort;
        }

        /// <summary>
        /// Wired to Load in InitializeComponent. All data loading starts here, once, before the
        /// form first appears.
        /// </summary>
        private void SerialPortSettingsForm_Load(object sender, EventArgs e)
        {
            // Clears the designer placeholder text.
            tsslSerialPort.Text = "";

            InitControls();
        }

        /// <summary>
        /// Sets validation rules and option lists, then loads devices. Its final row selection
        /// raises lvDevices_SelectedIndexChanged, which sets combo values, so the combos have to be
        /// filled before that point.
        /// </summary>
        private void InitControls()
        {
            //Make the ListView Look like a table with standard Windows column selection.
            lvDevices.View = View.Details;
            lvDevices.CheckBoxes = false;
            lvDevices.elledorColumnAutoSize = true;
            lvDevices.FullRowSelect = true;
            // Keeps the chosen row highlighted while focus is in the edit controls below it.
            lvDevices.HideSelection = false;

            //Name
            txtName.MaxLength = 255;
            // Overrides the designer's nullable setting, so the name is required.
            txtName.elledorIsNullable = false;
            // Each control anchors its own error icon on its left edge.
            txtName.elledorErrPrvdrIconAlignmentControl = txtName;
            txtName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            txtName.elledorTextContentType = ContentValidationType.PinPayNotifyCompanyName;

            //PortName
            cboPortName.elledorErrPrvdrIconAlignmentControl = cboPortName;
            cboPortName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            // DropDownList stops the user from typing, so Text read in SaveForm is always one of
            // the filled items or empty. The same holds for every combo below.
            cboPortName.DropDownStyle = ComboBoxStyle.DropDownList;
            cboPortName.elledorSelectedMin = 1; //force user to select something

            //BaudRate
            cboBaudRate.elledorErrPrvdrIconAlignmentControl = cboBaudRate;
            cboBaudRate.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            cboBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
            cboBaudRate.elledorSelectedMin = 1; //force user to select something
            // The option lists come from targetSerialPort, so a caller-supplied port decides which
            // baud rates can be chosen and saved.
            CommonMethods.Fill(cboBaudRate, targetSerialPort.BaudRatesArray);
            // These defaults are the same values PopulateControls gives unconfigured ports.
            cboBaudRate.elledorSelectedValues = new string[] { "9600" };

            //DataBits
            cboDataBits.elledorErrPrvdrIconAlignmentControl = cboDataBits;
            cboDataBits.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            cboDataBits.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDataBits.elledorSelectedMin = 1; //force user to select something
            CommonMethods.Fill(cboDataBits, targetSerialPort.DataBitsArray);
            cboDataBits.elledorSelectedValues = new string[] { "8" };

            //Parity
            cboParity.elledorErrPrvdrIconAlignmentControl = cboParity;
            cboParity.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            cboParity.DropDownStyle = ComboBoxStyle.DropDownList;
            cboParity.elledorSelectedMin = 1; //force user to select something
            CommonMethods.Fill(cboParity, targetSerialPort.ParityArray);
            cboParity.elledorSelectedValues = new string[] { "None" };

            //StopBits
            cboStopBits.elledorErrPrvdrIconAlignmentControl = cboStopBits;
            cboStopBits.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            cboStopBits.DropDownStyle = ComboBoxStyle.DropDownList;
            cboStopBits.elledorSelectedMin = 1; //force user to select something
            CommonMethods.Fill(cboStopBits, targetSerialPort.StopBitsArray);
            cboStopBits.elledorSelectedValues = new string[] { "One" };

            //Handshake
            cboHandShake.elledorErrPrvdrIconAlignmentControl = cboHandShake;
            cboHandShake.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;
            cboHandShake.DropDownStyle = ComboBoxStyle.DropDownList;
            cboHandShake.elledorSelectedMin = 1; //force user to select something
            CommonMethods.Fill(cboHandShake, targetSerialPort.HandshakeArray);
            cboHandShake.elledorSelectedValues = new string[] { "None" };

            //All done, yes notification for change events (those controls that get populated on load will not fire)
            InitValuesLoaded = true;
            PopulateControls();
            // Row keys are device Names. This only selects a row for an unconfigured port, or for
            // a saved device whose Name equals the port name.
            lvDevices.elledorSelectedValues = new string[] { targetSerialPort.PortName };
        }

        /// <summary>
        /// Rebuilds DevicesDictionary from scratch. Saved devices go in first, keyed by Name. Then
        /// each detected port that is not already a key is added, keyed by its port name. A saved
        /// device named like a port, e.g. "COM3", therefore hides the detected COM3 row.
        /// </summary>
        private void PopulateControls()
        {
            // Get ALL serial ports currently possible on box.
            CommonMethods.Fill(cboPortName, targetSerialPort.PortNamesArray);
            // With no ports present the combo stays empty, and elledorSelectedMin = 1 then blocks
            // validation.
            if (targetSerialPort.PortNamesArray.Length > 0)
                cboPortName.elledorSelectedValues = new string[] { targetSerialPort.PortNamesArray[0] };

            //Load the Dictionary / list with the ports that are possible which we will use to initialize the lvDevices
            DevicesDictionary.Clear();
            // Drops port names that are reported more than once.
            Dictionary<string, string> possibleDevices = new Dictionary<string, string>();
            // Key and value are both the port name. Only Values is read below.
            foreach (string portName in targetSerialPort.PortNamesArray)
            {
                if (!possibleDevices.ContainsKey(portName))
                {
                    possibleDevices.Add(portName, portName);
                }
            }

            // Get configuration information...
            SerialPortSettings serialSettings = null;
            //  this is in the reader config file if we use app.config for the reader... normally it is put into the application configuration file
            if (ConfigManager.Initialized)
            {
                // A failed read is ignored. The list then shows only detected ports.
                try
                {
                    serialSettings = ConfManager.GetSerialSettingsSection("SerialSettings");
                }
                catch { }
            }
            else
            {
                string iniSerialSetting = null;
                // An absent key means no saved devices.
                if (ReaderSettings.TryGetValue("SerialSettings", out iniSerialSetting))
                {
                    // A deserialization exception here is not caught in this method. It reaches
                    // the caller, which for Save and Delete is their error message box.
                    serialSettings = SerialPortSettings.StringDeSerialize("SerialSettings", ReaderSettings["SerialSettings"]);
                }
            }

            // Stays null when the ConfManager read failed or ReaderSettings has no
            // "SerialSettings" key.
            if (serialSettings != null)
            {
                foreach (SerialPortConfigElement serialportConfigElement in serialSettings.serialportCollection)
                {
                    if (!DevicesDictionary.ContainsKey(serialportConfigElement.Name))
                    {
                        // An element that fails while copying is skipped. A duplicate Name in the
                        // configuration is never added, so the first one wins.
                        try
                        {
                            SerialPortSettingsDialogDevice newDevice = new SerialPortSettingsDialogDevice();
                            // Copies every stored field so the list and the edit controls can show
                            // the saved values without going back to the section.
                            newDevice.COMPortName = serialportConfigElement.COMPortName;
                            newDevice.deviceautoload = serialportConfigElement.deviceautoload;
                            newDevice.Name = serialportConfigElement.Name;
                            newDevice.SerialPortBaudRate = serialportConfigElement.SerialPortBaudRate;
                            newDevice.SerialPortDataBits = serialportConfigElement.SerialPortDataBits;
                            newDevice.SerialPortHandshake = serialportConfigElement.SerialPortHandshake;
                            newDevice.SerialPortParity = serialportConfigElement.SerialPortParity;
                            newDevice.SerialPortStopBits = serialportConfigElement.SerialPortStopBits;
                            // Marks an entry read from the configuration. Only these entries get
                            // the detail columns and fill txtName when selected.
                            newDevice.UnInitilized = false;
                            DevicesDictionary.Add(newDevice.Name, newDevice);
                        }
                        catch { }
                    }
                }
            }

            // Add in the available com ports which currently are not defined as 'devices' in the config file.
            foreach (string device in possibleDevices.Values)
            {
                if (!DevicesDictionary.ContainsKey(device))
                {
                    try
                    {
                        SerialPortSettingsDialogDevice newDevice = new SerialPortSettingsDialogDevice();
                        // An unconfigured port gets Name equal to COMPortName. Its key and its
                        // Name are therefore the same string.
                        newDevice.COMPortName = device;
                        newDevice.deviceautoload = false;
                        newDevice.Name = device;
                        newDevice.SerialPortBaudRate = 9600;
                        newDevice.SerialPortDataBits = 8;
                        newDevice.SerialPortParity = "None";
                        newDevice.SerialPortStopBits = "One";
                        newDevice.SerialPortHandshake = "None";
                        // Marks a detected port with no saved entry. Its defaults match the combo
                        // defaults set in InitControls.
                        newDevice.UnInitilized = true;
                        DevicesDictionary.Add(newDevice.COMPortName, newDevice);
                    }
                    catch { }
                }
            }
            // Populate the List view which shows our serial port devices...
            PopulatelvDevices();
        }

        /// <summary>
        /// Turns DevicesDictionary into a key-to-cells map and hands it to CommonMethods.Fill,
        /// which builds the rows.
        /// </summary>
        private void PopulatelvDevices()
        {
            // Put the devices into the list view control. This will include all com ports on the pc.
            // Those which were configured as devices will have more data in the list
            // than normal pc com ports,
            Dictionary<string, List<string>> devices = new Dictionary<string, List<string>>();
            // Every DevicesDictionary key equals that device's Name, so Names are unique and the
            // devices.Add below cannot collide. Example: saved "Scanner1" on COM3 at 9600, 8,
            // None, One, None with autoload gives
            // ["COM3","Scanner1","Yes","9600","8","None","One","None"]. Unconfigured COM4 gives
            // ["COM4","COM4"].
            foreach (SerialPortSettingsDialogDevice device in DevicesDictionary.Values)
            {
                List<string> deviceData = new List<string>();
                deviceData.Add(device.COMPortName);
                deviceData.Add(device.Name);
                // Unconfigured ports get only the port and name cells. Their last six columns stay
                // blank.
                if (!device.UnInitilized)
                {
                    // deviceautoload is shown as the "Use Device" column.
                    deviceData.Add(device.deviceautoload == true ? "Yes" : "No");
                    deviceData.Add(device.SerialPortBaudRate.ToString());
                    deviceData.Add(device.SerialPortDataBits.ToString());
                    deviceData.Add(device.SerialPortParity);
                    deviceData.Add(device.SerialPortStopBits);
                    deviceData.Add(device.SerialPortHandshake);
                }

                // Rows are keyed by Name. lvDevices_SelectedIndexChanged, Delete and the reselects
                // after Save and Refresh all look rows up by this key.
                devices.Add(device.Name, deviceData);
            }

            // The columns are rebuilt on every fill. Their order must match deviceData: port,
            // name, then the six detail cells.
            lvDevices.DataSource = null;
            // Without Clear, every refill would append a second set of eight columns.
            lvDevices.Columns.Clear();
            lvDevices.Columns.Add("COM Port");
            lvDevices.Columns.Add("Description");
            lvDevices.Columns.Add("Use Device");
            lvDevices.Columns.Add("Baud Rate");
            lvDevices.Columns.Add("Data Bits");
            lvDevices.Columns.Add("Parity");
            lvDevices.Columns.Add("Stop Bits");
            lvDevices.Columns.Add("Handshake");

            CommonMethods.Fill(lvDevices, devices);
        }

        /// <summary>
        /// Clears a previous test result once a setting has changed, so an old status does not
        /// appear to describe the new values.
        /// </summary>
        private void OnSerialPortSettingChanged()
        {
            tsslSerialPort.Text = "";
        }

        private void TestTheSerialPort()
        {
            // Stays empty when an exception is thrown before any state is set, so the finally
            // block then blanks the label.
            string sState = string.Empty;
            // Builds a separate port from the current combo selections, leaving targetSerialPort
            // untouched. Handshake, parity and stop bits are parsed as enum member names. Text
            // that is not a member name throws, and the message ends up in the status label.
            SerialPort sPort = new SerialPort();

            try
            {
                sPort.PortName = CommonMethods.SelectedValue(cboPortName);
                sPort.BaudRate = CommonMethods.ReadInt32(CommonMethods.SelectedValue(cboBaudRate));
                sPort.DataBits = CommonMethods.ReadInt32(CommonMethods.SelectedValue(cboDataBits));
                sPort.Handshake = (System.IO.Ports.Handshake)Enum.Parse(typeof(System.IO.Ports.Handshake), CommonMethods.SelectedValue(cboHandShake));
                sPort.Parity = (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), CommonMethods.SelectedValue(cboParity));
                sPort.StopBits = (System.IO.Ports.StopBits)Enum.Parse(typeof(System.IO.Ports.StopBits), CommonMethods.SelectedValue(cboStopBits));

                // A false result skips the test form and shows the red failure text.
                if (sPort.InitializeReader())
                {
                    // Reading starts before the test form opens, so the test form receives data as
                    // soon as it is shown.
                    sPort.StartRead();
                    tsslSerialPort.ForeColor = Color.Green;
                    sState = "Serial port is ENABLED on " + sPort.PortName;
                    // Written before ShowDialog so the green status is visible while the test form
                    // is open.
                    tsslSerialPort.Text = sState;

                    TestScanner sForm = new TestScanner(sPort);
                    // ShowDialog blocks, so the port keeps reading while the test form is open. It
                    // is stopped and closed after the test form closes.
                    sForm.ShowDialog();

                    // Reached only after the test form has closed.
                    sPort.StopRead();
                    sPort.Close();
                }
                else
                {
                    tsslSerialPort.ForeColor = Color.Red;
                    sState = "Serial port failed to initialize.";
                    tsslSerialPort.Text = sState;
                }
            }
            catch (Exception ex)
            {
                // The message is shown by the finally block below.
                tsslSerialPort.ForeColor = Color.Red;
                sState = ex.Message;
            }
            finally
            {
                // Always writes the final state. On an exception this is the exception message.
                tsslSerialPort.Text = sState;
            }
        }

        private void cbo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting changes are ignored until InitControls has finished loading.
            if (InitValuesLoaded)
            {
                OnSerialPortSettingChanged();
            }
        }

        /// <summary>
        /// Copies the selected entry into the edit controls. A later Save then matches it by the
        /// name left in txtName.
        /// </summary>
        private void lvDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when the selection is not a known key, for example while the list is being
            // refilled.
            string deviceKey = CommonMethods.SelectedValue(lvDevices);
            try
            {
                if (!DevicesDictionary.ContainsKey(deviceKey)) return;
                // Unconfigured ports keep the defaults given in PopulateControls, so the combos
                // show 9600, 8, None, One, None.
                if (DevicesDictionary[deviceKey].UnInitilized)
                {
                    // An unconfigured port leaves the name empty. txtName is not nullable, so the
                    // user must type a name before saving.
                    txtName.Text = "";
                }
                else
                {
                    txtName.Text = DevicesDictionary[deviceKey].Name;
                }
                // Populate the details of this Serial port on the form
                cboPortName.elledorSelectedValues = new string[] { DevicesDictionary[deviceKey].COMPortName };
                cboBaudRate.elledorSelectedValues = new string[] { DevicesDictionary[deviceKey].SerialPortBaudRate.ToString() };
                cboDataBits.elledorSelectedValues = new string[] { DevicesDictionary[deviceKey].SerialPortDataBits.ToString() };
                cboParity.elledorSelectedValues = new string[] { DevicesDictionary[deviceKey].SerialPortParity };
                cboStopBits.elledorSelectedValues = new string[] { DevicesDictionary[deviceKey].SerialPortStopBits };
                cboHandShake.elledorSelectedValues = new string[] { DevicesDictionary[deviceKey].SerialPortHandshake };
                // Save stores this as deviceautoload.
                chkAutoLoad.Checked = DevicesDictionary[deviceKey].deviceautoload;
            }
            catch { }
        }

        #region Toolstrip event handlers

        //Need to be able to Test the settings
        private void tsbTest_Click(object sender, EventArgs e)
        {
            // Removes validation icons left from an earlier Save. Test itself runs no validation.
            CommonMethods.ErrPrvdrClear(this);
            TestTheSerialPort();
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            // All Save logic, including its error handling, is in SaveForm.
            SaveForm();
        }

        private void tsbDone_Click(object sender, EventArgs e)
        {
            // OK tells the caller that something was saved or deleted and it should reload.
            // Setting DialogResult closes the dialog when it is shown modally.
            if (DevicesSettingsUpdated)
            {
                // DevicesSettingsUpdated is never reset, so one save or delete keeps the result OK
                // for the rest of the dialog's life.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }

        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            // Clears icons from an earlier failed Save.
            CommonMethods.ErrPrvdrClear(this);
            // The selection is read before PopulateControls clears and refills the list.
            string selectedPortName = CommonMethods.SelectedValue(lvDevices);
            PopulateControls();
            // If the old row still exists, the reselect below raises
            // lvDevices_SelectedIndexChanged, which fills these again. The cleared values remain
            // only when that row is gone.
            txtName.Text = string.Empty;
            chkAutoLoad.Checked = false;
            // An empty key means no row was selected, and nothing is reselected.
            if (selectedPortName.Length > 0)
                lvDevices.elledorSelectedValues = new string[] { selectedPortName };
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Delete needs no validation, so old icons are only cleared here.
                CommonMethods.ErrPrvdrClear(this);
                // Get configuration information...
                SerialPortSettings serialSettings = null;
                //  this is in the reader config file if we use app.config for the reader... normally it is put into the application configuration file
                if (ConfigManager.Initialized)
                {
                    try
                    {
                        // Same store choice as PopulateControls and SaveForm. All three must
                        // decide the same way, or Delete would edit a different store from the one
                        // the list was built from.
                        serialSettings = ConfManager.GetSerialSettingsSection("SerialSettings");
                    }
                    catch { }
                }
                else
                {
                    string iniSerialSetting = null;
                    if (ReaderSettings.TryGetValue("SerialSettings", out iniSerialSetting))
                    {
                        serialSettings = SerialPortSettings.StringDeSerialize("SerialSettings", ReaderSettings["SerialSettings"]);
                    }
                }

                // When there are no saved devices nothing is removed and the list is not reloaded.
                if (serialSettings != null && serialSettings.serialportCollection.Count > 0)
                {
                    try
                    {
                        // Removes by the selected row's key, which for saved devices is their
                        // Name.
                        serialSettings.serialportCollection.Remove(CommonMethods.SelectedValue(lvDevices));
                        if (ConfigManager.Initialized)
                        {
                            // The ConfManager path saves the section in place. The other path
                            // reserializes it into ReaderSettings.
                            ConfManager.SaveSection("SerialSettings");
                        }
                        else
                        {
                            // The updated section replaces the whole "SerialSettings" string.
                            ReaderSettings["SerialSettings"] = serialSettings.StringSerialize("SerialSettings");
                        }
                    }
                    catch { }

                    //All Done, reload the devices.
                    DevicesSettingsUpdated = true;
                    // Runs even when the remove or save above failed silently. The list is rebuilt
                    // from whatever the configuration now holds.
                    PopulateControls();
                    // The deleted row is gone, so the first remaining row is selected.
                    if (lvDevices.Items.Count > 0) lvDevices.Items[0].Selected = true;

                }
            }
            catch (Exception exp)
            {
                // Errors not caught by the inner blocks, such as a failed deserialization, end
                // here.
                MessageBox.Show(exp.Message, "Delete Error");
            }
        }

        #endregion Toolstrip event handlers

        /// <summary>
        /// Saves the edited fields as a device, matched by name. The section is created when none
        /// exists yet.
        /// </summary>
        private void SaveForm()
        {
            // Reads the section, finds or creates the element for txtName, copies the controls
            // into it, writes the section back and reloads the list.
            try
            {
                CommonMethods.ErrPrvdrClear(this);
                // isAppend is true when an existing section was read, so the ConfManager path
                // saves it in place. isUpdate is true when an existing element is being edited
                // rather than added.
                bool isAppend = false;
                bool isUpdate = false;

                // Invalid controls abort the save before the configuration is touched.
                if (!CommonMethods.ValidateControls(this)) return;

                //Get or create the setting object.
                // Get configuration information...
                SerialPortSettings serialSettings = null;
                if (ConfigManager.Initialized)
                {
                    try
                    {
                        serialSettings = ConfManager.GetSerialSettingsSection("SerialSettings");
                    }
                    catch { }
                }
                else
                {
                    string iniSerialSetting = null;
                    if (ReaderSettings.TryGetValue("SerialSettings", out iniSerialSetting))
                    {
                        serialSettings = SerialPortSettings.StringDeSerialize("SerialSettings", ReaderSettings["SerialSettings"]);
                    }
                }

                //New or Update check.
                SerialPortConfigElement newSerialPort = null;
                // No section could be read. isAppend stays false, so the ConfManager path below
                // adds a new section instead of saving an existing one.
                if (serialSettings == null)
                {
                    serialSettings = new SerialPortSettings();
                    isUpdate = false;
                    if (serialSettings.serialportCollection.Count > 0)
                    {
                        newSerialPort = serialSettings.serialportCollection[0];
                        isUpdate = true;
                    }
                    else
                    {
                        newSerialPort = new SerialPortConfigElement();
                    }
                }
                else if (serialSettings.serialportCollection.Count < 1)
                {
                    isAppend = true; // wont be a match, wont be able to find an element in an empty list.
                    if (serialSettings.serialportCollection.Count > 0)
                    {
                        newSerialPort = serialSettings.serialportCollection[0];
                        isUpdate = true;
                    }
                    else
                    {
                        newSerialPort = new SerialPortConfigElement();
                    }
                }
                else
                {
                    // The section exists and holds devices, so it is saved in place whether or not
                    // a name matches.
                    isAppend = true;
                    foreach (SerialPortConfigElement dev in serialSettings.serialportCollection)
                    {
                        // Devices are matched by name ignoring case, so "Scanner1" and "SCANNER1"
                        // edit the same entry. Changing the name saves a new entry and leaves the
                        // old one in place.
                        if (dev.Name.Equals(txtName.Text, StringComparison.InvariantCultureIgnoreCase))
                        {
                            newSerialPort = dev;
                            isUpdate = true;
                            break;
                        }
                    }

                    if (!isUpdate)
                    {
                        newSerialPort = new SerialPortConfigElement();
                    }
                }

                //Make the changes
                newSerialPort.Name = txtName.Text;
                // Combo Text is stored, so saved values are the displayed strings.
                newSerialPort.COMPortName = cboPortName.Text;
                // Convert.ToInt32 throws on non-numeric text. The exception is shown in the Save
                // Error box.
                newSerialPort.SerialPortBaudRate = Convert.ToInt32(cboBaudRate.Text);
                // Data bits go through the same Convert.ToInt32 as the baud rate.
                newSerialPort.SerialPortDataBits = Convert.ToInt32(cboDataBits.Text);
                newSerialPort.SerialPortHandshake = cboHandShake.Text;
                newSerialPort.SerialPortParity = cboParity.Text;
                newSerialPort.SerialPortStopBits = cboStopBits.Text;
                // The checkbox value is stored as deviceautoload, shown as "Use Device" in the
                // list.
                newSerialPort.deviceautoload = chkAutoLoad.Checked;

                //Save it back...
                if (!isUpdate)
                {
                    // Only unmatched elements are added. A matched element was edited in place
                    // inside the collection.
                    serialSettings.serialportCollection.Add(newSerialPort);
                }

                if (ConfigManager.Initialized)
                {
                    // isAppend is false only when no section was read at the top of SaveForm.
                    if (!isAppend)
                    {
                        // The section object built in this call is added under "SerialSettings".
                        ConfManager.AddSection("SerialSettings", serialSettings);
                    }
                    else
                    {
                        // Saves the section that GetSerialSettingsSection returned earlier in this
                        // call and that was edited above.
                        ConfManager.SaveSection("SerialSettings");
                    }
                }
                else
                {
                    // Without ConfigManager, the whole section is reserialized into ReaderSettings
                    // under "SerialSettings". The caller reads it back through the ReaderSettings
                    // property.
                    ReaderSettings["SerialSettings"] = serialSettings.StringSerialize("SerialSettings");
                }

                //All Done, reload the devices.
                DevicesSettingsUpdated = true;
                // Rebuilds the list so that the saved entry appears with its detail columns.
                PopulateControls();
                // Reselects the saved row by its Name, which is its row key.
                lvDevices.elledorSelectedValues = new string[] { txtName.Text };
            }
            catch (Exception exp)
            {
                // Also catches failures from the store writes and from the rebuild after saving.
                MessageBox.Show(exp.Message, "Save Error");
            }

        }

        #region Properties

        /// <summary>
        /// The store used when ConfigManager is not initialized. The caller sets it before showing
        /// the dialog and reads it afterwards.
        /// </summary>
        public IDictionary<string, string> ReaderSettings
        {
            // The ReaderSettings store holds the serialized "SerialSettings" string that
            // PopulateControls, Save and Delete read and write when ConfigManager is not
            // initialized.
            get { return _ReaderSettings; }
            set { _ReaderSettings = value; }
        }
        public string CallingAppExe
        {
            // Returns the path captured by the field initializer when the dialog was constructed.
            get { return _callingAppExe; }
        }

        /// <summary>
        /// Created on first use, one per dialog.
        /// </summary>
        public ConfigManager ConfManager
        {

            get
            {
                // Save and Delete read a section and then call SaveSection or AddSection through
                // this same cached instance.
                if (_confManager == null)
                {
                    _confManager = new ConfigManager();
                }
                return _confManager;
            }
        }

        #endregion Properties

        #region Declarations

        /// <summary>
        /// Starts as an empty dictionary, so without a caller-supplied store the dialog begins with
        /// no saved devices.
        /// </summary>
        private IDictionary<string, string> _ReaderSettings = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by device Name. Rebuilt in full by every PopulateControls call and read by
        /// lvDevices_SelectedIndexChanged.
        /// </summary>
        private Dictionary<string, SerialPortSettingsDialogDevice> DevicesDictionary = new Dictionary<string, SerialPortSettingsDialogDevice>();
        private bool DevicesSettingsUpdated = false; // if there is a change, it will have to refresh the caller app on done
        /// <summary>
        /// Assigned in both constructors. It supplies the option lists, the detected port names and
        /// the initial row selection.
        /// </summary>
        private SerialPort targetSerialPort = null;
        /// <summary>
        /// Read only by cbo_SelectedIndexChanged.
        /// </summary>
        private bool InitValuesLoaded = false;
        /// <summary>
        /// Null until the ConfManager getter first runs.
        /// </summary>
        private ConfigManager _confManager = null;

        /// <summary>
        /// Evaluated when the dialog is constructed.
        /// </summary>
        private string _callingAppExe = Assembly.GetEntryAssembly().Location;

        #endregion Declarations

        #region IDispose Implemented

        /// <summary>
        /// Controls added to the form are disposed by base.Dispose. Only the components container
        /// is handled here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.Label baudRateLabel;
        private System.Windows.Forms.Label dataBitsLabel;
        private System.Windows.Forms.Label parityLabel;
        private System.Windows.Forms.Label stopBitsLabel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Shows the Test result in green or red. Load and setting changes clear it.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel tsslSerialPort;
        private System.Windows.Forms.Label lblHandShake;
        /// <summary>
        /// Row keys are device Names, and every selection lookup in this form uses them.
        /// </summary>
        private Elledor.UIControls.Windows.Controls.ElledorListView lvDevices;
        private CheckBox chkAutoLoad;
        /// <summary>
        /// Its text is the name Save matches on, ignoring case.
        /// </summary>
        private ElledorTextBox txtName;
        private Label lblName;
        /// <summary>
        /// Refilled from the detected port names on every PopulateControls call.
        /// </summary>
        private ElledorComboBox cboPortName;

        /// <summary>
        /// The five option combos are filled once in InitControls and keep their items across
        /// refreshes.
        /// </summary>
        private ElledorComboBox cboBaudRate;

        private ElledorComboBox cboDataBits;

        private ElledorComboBox cboParity;

        private ElledorComboBox cboStopBits;

        private ElledorComboBox cboHandShake;

        /// <summary>
        /// Holds the picture and the five action buttons, all docked to the left.
        /// </summary>
        private Panel panel1;
        /// <summary>
        /// Each button's Click goes to the matching tsb handler above.
        /// </summary>
        private Elledor.UIControls.Windows.Controls.RolloverButton btnDelete;
        private Elledor.UIControls.Windows.Controls.RolloverButton btnRefresh;
        private Elledor.UIControls.Windows.Controls.RolloverButton btnSave;
        private Elledor.UIControls.Windows.Controls.RolloverButton btnTest;
        private Elledor.UIControls.Windows.Controls.RolloverButton btnDone;
        private PictureBox pictureBox1;

        #endregion IDispose Implemented

        /// <summary>
        /// Several designer values here, such as nullability and icon alignment, are overridden in
        /// InitControls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerialPortSettingsDialog));
            this.portLabel = new System.Windows.Forms.Label();
            this.baudRateLabel = new System.Windows.Forms.Label();
            this.dataBitsLabel = new System.Windows.Forms.Label();
            this.parityLabel = new System.Windows.Forms.Label();
            this.stopBitsLabel = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslSerialPort = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblHandShake = new System.Windows.Forms.Label();
            this.lvDevices = new Elledor.UIControls.Windows.Controls.ElledorListView();
            this.chkAutoLoad = new System.Windows.Forms.CheckBox();
            this.txtName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.cboPortName = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.cboBaudRate = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.cboDataBits = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.cboParity = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.cboStopBits = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.cboHandShake = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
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
            // portLabel
            //
            this.portLabel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.portLabel.Location = new System.Drawing.Point(145, 254);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(92, 18);
            this.portLabel.TabIndex = 5;
            this.portLabel.Text = "Port";
            this.portLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // baudRateLabel
            //
            this.baudRateLabel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.baudRateLabel.Location = new System.Drawing.Point(145, 283);
            this.baudRateLabel.Name = "baudRateLabel";
            this.baudRateLabel.Size = new System.Drawing.Size(92, 18);
            this.baudRateLabel.TabIndex = 6;
            this.baudRateLabel.Text = "Baud Rate";
            this.baudRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // dataBitsLabel
            //
            this.dataBitsLabel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataBitsLabel.Location = new System.Drawing.Point(145, 312);
            this.dataBitsLabel.Name = "dataBitsLabel";
            this.dataBitsLabel.Size = new System.Drawing.Size(92, 18);
            this.dataBitsLabel.TabIndex = 7;
            this.dataBitsLabel.Text = "Data Bits";
            this.dataBitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // parityLabel
            //
            this.parityLabel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parityLabel.Location = new System.Drawing.Point(145, 341);
            this.parityLabel.Name = "parityLabel";
            this.parityLabel.Size = new System.Drawing.Size(92, 18);
            this.parityLabel.TabIndex = 8;
            this.parityLabel.Text = "Parity";
            this.parityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // stopBitsLabel
            //
            this.stopBitsLabel.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stopBitsLabel.Location = new System.Drawing.Point(145, 370);
            this.stopBitsLabel.Name = "stopBitsLabel";
            this.stopBitsLabel.Size = new System.Drawing.Size(92, 18);
            this.stopBitsLabel.TabIndex = 9;
            this.stopBitsLabel.Text = "Stop Bits";
            this.stopBitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslSerialPort});
            this.statusStrip1.Location = new System.Drawing.Point(0, 428);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(741, 22);
            this.statusStrip1.TabIndex = 14;
            this.statusStrip1.Text = "statusStrip1";
            //
            // tsslSerialPort
            //
            this.tsslSerialPort.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsslSerialPort.Name = "tsslSerialPort";
            this.tsslSerialPort.Size = new System.Drawing.Size(77, 17);
            this.tsslSerialPort.Text = "tsslSerialPort";
            //
            // lblHandShake
            //
            this.lblHandShake.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHandShake.Location = new System.Drawing.Point(145, 399);
            this.lblHandShake.Name = "lblHandShake";
            this.lblHandShake.Size = new System.Drawing.Size(92, 18);
            this.lblHandShake.TabIndex = 16;
            this.lblHandShake.Text = "Hand Shake";
            this.lblHandShake.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lvDevices
            //
            this.lvDevices.DisplayMember = new string[0];
            this.lvDevices.Location = new System.Drawing.Point(16, 74);
            this.lvDevices.Name = "lvDevices";
            this.lvDevices.Size = new System.Drawing.Size(713, 143);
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
            this.lvDevices.elledorSelectedMin = 0;
            this.lvDevices.elledorSelectedValues = new string[0];
            this.lvDevices.elledorTableFieldName = "";
            this.lvDevices.elledorTableName = "";
            this.lvDevices.elledorTitle = "";
            this.lvDevices.elledorValidateActive = true;
            this.lvDevices.elledorValidateErrorMsg = "";
            this.lvDevices.TabIndex = 17;
            this.lvDevices.UseCompatibleStateImageBehavior = false;
            this.lvDevices.ValueMember = "";
            this.lvDevices.SelectedIndexChanged += new System.EventHandler(this.lvDevices_SelectedIndexChanged);
            //
            // chkAutoLoad
            //
            this.chkAutoLoad.AutoSize = true;
            this.chkAutoLoad.Checked = true;
            this.chkAutoLoad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoLoad.Location = new System.Drawing.Point(474, 224);
            this.chkAutoLoad.Name = "chkAutoLoad";
            this.chkAutoLoad.Size = new System.Drawing.Size(88, 22);
            this.chkAutoLoad.TabIndex = 19;
            this.chkAutoLoad.Text = "Auto Load";
            this.chkAutoLoad.UseVisualStyleBackColor = true;
            //
            // txtName
            //
            this.txtName.Location = new System.Drawing.Point(260, 223);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(175, 23);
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
            this.txtName.elledorIsNullable = true;
            this.txtName.elledorModel = "";
            this.txtName.elledorReadOnly = false;
            this.txtName.elledorTableFieldName = "";
            this.txtName.elledorTableName = "";
            this.txtName.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Alphanumeric;
            this.txtName.elledorTextMaximum = "";
            this.txtName.elledorTextMinimum = "";
            this.txtName.elledorTextRegularExpression = "";
            this.txtName.elledorTitle = "";
            this.txtName.elledorValidateActive = true;
            this.txtName.elledorValidateErrorMsg = "";
            this.txtName.TabIndex = 20;
            //
            // lblName
            //
            this.lblName.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(145, 227);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(92, 18);
            this.lblName.TabIndex = 21;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cboPortName
            //
            this.cboPortName.DataSource = null;
            this.cboPortName.FormattingEnabled = true;
            this.cboPortName.Location = new System.Drawing.Point(260, 253);
            this.cboPortName.Name = "cboPortName";
            this.cboPortName.Size = new System.Drawing.Size(175, 26);
            this.cboPortName.elledorAutoCleanDirty = false;
            this.cboPortName.elledorColorBackgroundMember = "";
            this.cboPortName.elledorColorForgroundMember = "";
            this.cboPortName.elledorErrorMaxSelected = "";
            this.cboPortName.elledorErrorMinSelected = "";
            this.cboPortName.elledorErrorTextValidationMsg = "";
            this.cboPortName.elledorErrPrvdrBlinkRate = 250;
            this.cboPortName.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboPortName.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboPortName.elledorErrPrvdrIcon")));
            this.cboPortName.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboPortName.elledorErrPrvdrIconAlignmentControl = this.cboPortName;
            this.cboPortName.elledorErrPrvdrIconPadding = 2;
            this.cboPortName.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboPortName.elledorInValidValues = new string[0];
            this.cboPortName.elledorIsDirty = false;
            this.cboPortName.elledorIsNullable = true;
            this.cboPortName.elledorModel = "";
            this.cboPortName.elledorReadOnly = false;
            this.cboPortName.elledorSelectedMax = -1;
            this.cboPortName.elledorSelectedMin = 0;
            this.cboPortName.elledorSelectedValues = new string[0];
            this.cboPortName.elledorTableFieldName = "";
            this.cboPortName.elledorTableName = "";
            this.cboPortName.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Alphanumeric;
            this.cboPortName.elledorTextMaximum = "";
            this.cboPortName.elledorTextMinimum = "";
            this.cboPortName.elledorTextRegularExpression = "";
            this.cboPortName.elledorTitle = "";
            this.cboPortName.elledorValidateActive = true;
            this.cboPortName.elledorValidateErrorMsg = "";
            this.cboPortName.TabIndex = 22;
            //
            // cboBaudRate
            //
            this.cboBaudRate.DataSource = null;
            this.cboBaudRate.FormattingEnabled = true;
            this.cboBaudRate.Location = new System.Drawing.Point(260, 282);
            this.cboBaudRate.Name = "cboBaudRate";
            this.cboBaudRate.Size = new System.Drawing.Size(175, 26);
            this.cboBaudRate.elledorAutoCleanDirty = false;
            this.cboBaudRate.elledorColorBackgroundMember = "";
            this.cboBaudRate.elledorColorForgroundMember = "";
            this.cboBaudRate.elledorErrorMaxSelected = "";
            this.cboBaudRate.elledorErrorMinSelected = "";
            this.cboBaudRate.elledorErrorTextValidationMsg = "";
            this.cboBaudRate.elledorErrPrvdrBlinkRate = 250;
            this.cboBaudRate.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboBaudRate.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboBaudRate.elledorErrPrvdrIcon")));
            this.cboBaudRate.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboBaudRate.elledorErrPrvdrIconAlignmentControl = this.cboBaudRate;
            this.cboBaudRate.elledorErrPrvdrIconPadding = 2;
            this.cboBaudRate.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboBaudRate.elledorInValidValues = new string[0];
            this.cboBaudRate.elledorIsDirty = false;
            this.cboBaudRate.elledorIsNullable = true;
            this.cboBaudRate.elledorModel = "";
            this.cboBaudRate.elledorReadOnly = false;
            this.cboBaudRate.elledorSelectedMax = -1;
            this.cboBaudRate.elledorSelectedMin = 0;
            this.cboBaudRate.elledorSelectedValues = new string[0];
            this.cboBaudRate.elledorTableFieldName = "";
            this.cboBaudRate.elledorTableName = "";
            this.cboBaudRate.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Alphanumeric;
            this.cboBaudRate.elledorTextMaximum = "";
            this.cboBaudRate.elledorTextMinimum = "";
            this.cboBaudRate.elledorTextRegularExpression = "";
            this.cboBaudRate.elledorTitle = "";
            this.cboBaudRate.elledorValidateActive = true;
            this.cboBaudRate.elledorValidateErrorMsg = "";
            this.cboBaudRate.TabIndex = 23;
            //
            // cboDataBits
            //
            this.cboDataBits.DataSource = null;
            this.cboDataBits.FormattingEnabled = true;
            this.cboDataBits.Location = new System.Drawing.Point(260, 311);
            this.cboDataBits.Name = "cboDataBits";
            this.cboDataBits.Size = new System.Drawing.Size(175, 26);
            this.cboDataBits.elledorAutoCleanDirty = false;
            this.cboDataBits.elledorColorBackgroundMember = "";
            this.cboDataBits.elledorColorForgroundMember = "";
            this.cboDataBits.elledorErrorMaxSelected = "";
            this.cboDataBits.elledorErrorMinSelected = "";
            this.cboDataBits.elledorErrorTextValidationMsg = "";
            this.cboDataBits.elledorErrPrvdrBlinkRate = 250;
            this.cboDataBits.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboDataBits.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboDataBits.elledorErrPrvdrIcon")));
            this.cboDataBits.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboDataBits.elledorErrPrvdrIconAlignmentControl = this.cboDataBits;
            this.cboDataBits.elledorErrPrvdrIconPadding = 2;
            this.cboDataBits.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboDataBits.elledorInValidValues = new string[0];
            this.cboDataBits.elledorIsDirty = false;
            this.cboDataBits.elledorIsNullable = true;
            this.cboDataBits.elledorModel = "";
            this.cboDataBits.elledorReadOnly = false;
            this.cboDataBits.elledorSelectedMax = -1;
            this.cboDataBits.elledorSelectedMin = 0;
            this.cboDataBits.elledorSelectedValues = new string[0];
            this.cboDataBits.elledorTableFieldName = "";
            this.cboDataBits.elledorTableName = "";
            this.cboDataBits.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Alphanumeric;
            this.cboDataBits.elledorTextMaximum = "";
            this.cboDataBits.elledorTextMinimum = "";
            this.cboDataBits.elledorTextRegularExpression = "";
            this.cboDataBits.elledorTitle = "";
            this.cboDataBits.elledorValidateActive = true;
            this.cboDataBits.elledorValidateErrorMsg = "";
            this.cboDataBits.TabIndex = 24;
            //
            // cboParity
            //
            this.cboParity.DataSource = null;
            this.cboParity.FormattingEnabled = true;
            this.cboParity.Location = new System.Drawing.Point(260, 340);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(175, 26);
            this.cboParity.elledorAutoCleanDirty = false;
            this.cboParity.elledorColorBackgroundMember = "";
            this.cboParity.elledorColorForgroundMember = "";
            this.cboParity.elledorErrorMaxSelected = "";
            this.cboParity.elledorErrorMinSelected = "";
            this.cboParity.elledorErrorTextValidationMsg = "";
            this.cboParity.elledorErrPrvdrBlinkRate = 250;
            this.cboParity.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboParity.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboParity.elledorErrPrvdrIcon")));
            this.cboParity.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboParity.elledorErrPrvdrIconAlignmentControl = this.cboParity;
            this.cboParity.elledorErrPrvdrIconPadding = 2;
            this.cboParity.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboParity.elledorInValidValues = new string[0];
            this.cboParity.elledorIsDirty = false;
            this.cboParity.elledorIsNullable = true;
            this.cboParity.elledorModel = "";
            this.cboParity.elledorReadOnly = false;
            this.cboParity.elledorSelectedMax = -1;
            this.cboParity.elledorSelectedMin = 0;
            this.cboParity.elledorSelectedValues = new string[0];
            this.cboParity.elledorTableFieldName = "";
            this.cboParity.elledorTableName = "";
            this.cboParity.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Alphanumeric;
            this.cboParity.elledorTextMaximum = "";
            this.cboParity.elledorTextMinimum = "";
            this.cboParity.elledorTextRegularExpression = "";
            this.cboParity.elledorTitle = "";
            this.cboParity.elledorValidateActive = true;
            this.cboParity.elledorValidateErrorMsg = "";
            this.cboParity.TabIndex = 25;
            //
            // cboStopBits
            //
            this.cboStopBits.DataSource = null;
            this.cboStopBits.FormattingEnabled = true;
            this.cboStopBits.Location = new System.Drawing.Point(260, 369);
            this.cboStopBits.Name = "cboStopBits";
            this.cboStopBits.Size = new System.Drawing.Size(175, 26);
            this.cboStopBits.elledorAutoCleanDirty = false;
            this.cboStopBits.elledorColorBackgroundMember = "";
            this.cboStopBits.elledorColorForgroundMember = "";
            this.cboStopBits.elledorErrorMaxSelected = "";
            this.cboStopBits.elledorErrorMinSelected = "";
            this.cboStopBits.elledorErrorTextValidationMsg = "";
            this.cboStopBits.elledorErrPrvdrBlinkRate = 250;
            this.cboStopBits.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboStopBits.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboStopBits.elledorErrPrvdrIcon")));
            this.cboStopBits.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboStopBits.elledorErrPrvdrIconAlignmentControl = this.cboStopBits;
            this.cboStopBits.elledorErrPrvdrIconPadding = 2;
            this.cboStopBits.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboStopBits.elledorInValidValues = new string[0];
            this.cboStopBits.elledorIsDirty = false;
            this.cboStopBits.elledorIsNullable = true;
            this.cboStopBits.elledorModel = "";
            this.cboStopBits.elledorReadOnly = false;
            this.cboStopBits.elledorSelectedMax = -1;
            this.cboStopBits.elledorSelectedMin = 0;
            this.cboStopBits.elledorSelectedValues = new string[0];
            this.cboStopBits.elledorTableFieldName = "";
            this.cboStopBits.elledorTableName = "";
            this.cboStopBits.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Alphanumeric;
            this.cboStopBits.elledorTextMaximum = "";
            this.cboStopBits.elledorTextMinimum = "";
            this.cboStopBits.elledorTextRegularExpression = "";
            this.cboStopBits.elledorTitle = "";
            this.cboStopBits.elledorValidateActive = true;
            this.cboStopBits.elledorValidateErrorMsg = "";
            this.cboStopBits.TabIndex = 26;
            //
            // cboHandShake
            //
            this.cboHandShake.DataSource = null;
            this.cboHandShake.FormattingEnabled = true;
            this.cboHandShake.Location = new System.Drawing.Point(260, 399);
            this.cboHandShake.Name = "cboHandShake";
            this.cboHandShake.Size = new System.Drawing.Size(175, 26);
            this.cboHandShake.elledorAutoCleanDirty = false;
            this.cboHandShake.elledorColorBackgroundMember = "";
            this.cboHandShake.elledorColorForgroundMember = "";
            this.cboHandShake.elledorErrorMaxSelected = "";
            this.cboHandShake.elledorErrorMinSelected = "";
            this.cboHandShake.elledorErrorTextValidationMsg = "";
            this.cboHandShake.elledorErrPrvdrBlinkRate = 250;
            this.cboHandShake.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboHandShake.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboHandShake.elledorErrPrvdrIcon")));
            this.cboHandShake.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboHandShake.elledorErrPrvdrIconAlignmentControl = this.cboHandShake;
            this.cboHandShake.elledorErrPrvdrIconPadding = 2;
            this.cboHandShake.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboHandShake.elledorInValidValues = new string[0];
            this.cboHandShake.elledorIsDirty = false;
            this.cboHandShake.elledorIsNullable = true;
            this.cboHandShake.elledorModel = "";
            this.cboHandShake.elledorReadOnly = false;
            this.cboHandShake.elledorSelectedMax = -1;
            this.cboHandShake.elledorSelectedMin = 0;
            this.cboHandShake.elledorSelectedValues = new string[0];
            this.cboHandShake.elledorTableFieldName = "";
            this.cboHandShake.elledorTableName = "";
            this.cboHandShake.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Alphanumeric;
            this.cboHandShake.elledorTextMaximum = "";
            this.cboHandShake.elledorTextMinimum = "";
            this.cboHandShake.elledorTextRegularExpression = "";
            this.cboHandShake.elledorTitle = "";
            this.cboHandShake.elledorValidateActive = true;
            this.cboHandShake.elledorValidateErrorMsg = "";
            this.cboHandShake.TabIndex = 27;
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
            this.panel1.Size = new System.Drawing.Size(713, 60);
            this.panel1.TabIndex = 28;
            //
            // pictureBox1
            //
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(263, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(215, 24);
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
            // SerialPortSettingsDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 450);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cboHandShake);
            this.Controls.Add(this.cboStopBits);
            this.Controls.Add(this.cboParity);
            this.Controls.Add(this.cboDataBits);
            this.Controls.Add(this.cboBaudRate);
            this.Controls.Add(this.cboPortName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.chkAutoLoad);
            this.Controls.Add(this.lvDevices);
            this.Controls.Add(this.lblHandShake);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.stopBitsLabel);
            this.Controls.Add(this.parityLabel);
            this.Controls.Add(this.dataBitsLabel);
            this.Controls.Add(this.baudRateLabel);
            this.Controls.Add(this.portLabel);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SerialPortSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Serial Port Settings";
            this.Load += new System.EventHandler(this.SerialPortSettingsForm_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
