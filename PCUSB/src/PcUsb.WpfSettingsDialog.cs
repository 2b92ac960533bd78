/*
 * Lists USB HID devices next to the reader devices stored in the settings dictionary, and lets the
 * user name, type, save, delete and test them in a borderless modal window built around this
 * lookless Selector. Show fills Readers from the reader-type enum, then PopulateControls merges
 * the deserialized "ConnectedDevices" entry with a WMI scan of attached devices, and then the
 * control is wrapped in a transparent window and shown modally. Selecting an item copies its name,
 * type and auto-load flag into the DeviceName, DeviceType and AutoLoad dependency properties,
 * which act as the edit buffer that SaveForm reads back. Save and Delete write through the
 * ConfigManager when it is initialized, re-serialize the result into the settings dictionary and
 * rebuild the list. The buttons and the drag thumb come from the template and are wired in
 * OnApplyTemplate.
 */
namespace Elledor.Scanner.Reader
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Management;
    using System.Collections.ObjectModel;
    using Microsoft.Win32;
    using System.Configuration;
    using Elledor.Scanner.Reader.ReaderPCExt;

    /// <summary>
    /// Names that OnApplyTemplate looks up with GetTemplateChild; a template that lacks one of the
    /// buttons or the thumb leaves that action unwired instead of failing.
    /// </summary>
    [TemplatePart(Name = "PART_Close", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Refresh", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Delete", Type = typeof(Button))]
    [TemplatePart(Name = "PART_DragWidget", Type = typeof(Thumb))]
    [TemplatePart(Name = "PART_Save", Type = typeof(Button))]
    [TemplatePart(Name = "PART_WindowClose", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Test", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Container", Type = typeof(Window))]
    public class PcUsb : Selector
    {
        /// <summary>
        /// Key/value reader settings whose "ConnectedDevices" entry holds the serialized
        /// ConfiguredHardware; PopulateControls and DeleteForm read it, and SaveForm and DeleteForm
        /// write it back.
        /// </summary>
        private IDictionary<string, string> _ReaderSettings;
        private ConfigManager __ConfManager;
        /// <summary>
        /// Created lazily on first use, and used only on the paths guarded by the static
        /// ConfigManager.Initialized flag.
        /// </summary>
        private ConfigManager _ConfManager {
            get {
                if (__ConfManager == null) {
                    __ConfManager = new ConfigManager();
                }
                return __ConfManager;
            }
            set { __ConfManager = value; }
        }
        public static readonly DependencyProperty CaptionProperty;
        public static readonly DependencyProperty ReadersProperty;

        public static readonly DependencyProperty DeviceNameProperty;
        public static readonly DependencyProperty DeviceTypeProperty;
        public static readonly DependencyProperty AutoLoadProperty;

        /// <summary>
        /// Initializes the <see cref="PcUsb"/> class.
        /// </summary>
        static PcUsb()
        {

            // Default title text when the host sets no Caption.
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(PcUsb), new UIPropertyMetadata("Usb Reader"));

            // No default value is registered, so the instance constructor assigns each control its
            // own dictionary and InitSelector fills it.
            ReadersProperty = DependencyProperty.Register("Readers", typeof(IDictionary<string, string>), typeof(PcUsb));

            DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(PcUsb), new UIPropertyMetadata(string.Empty));
            DeviceTypeProperty = DependencyProperty.Register("DeviceType", typeof(string), typeof(PcUsb), new UIPropertyMetadata(string.Empty));
            AutoLoadProperty = DependencyProperty.Register("AutoLoad", typeof(bool), typeof(PcUsb), new UIPropertyMetadata(false));

            // Points the default style key at PcUsb so the theme style for this type supplies the
            // template holding the PART_ elements.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PcUsb),
                new FrameworkPropertyMetadata(typeof(PcUsb)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PcUsb"/> class.
        /// </summary>
        public PcUsb()
        {
            // Starts empty so TryGetValue lookups work even when no settings dictionary is passed
            // in.
            _ReaderSettings = new Dictionary<string, string>();
            // PopulateControls casts ItemsSource to Collection<object>, which works because
            // ObservableCollection<object> derives from it; assigning another collection type
            // would make that cast yield null and items.Clear throw.
            ItemsSource = new ObservableCollection<object>();
            Readers = new Dictionary<string, string>();
        }

        /// <summary>
        /// This method is invoked when the <see cref="E:System.Windows.Controls.Primitives.Selector.SelectionChanged"/> event is raised within the <see cref="T:System.Windows.Controls.Primitives.Selector"/> derived instance.
        /// </summary>
        /// <param name="e">Contains information about the raised event, including a reference to the originating
        ///             object handled by this look-less implementation.</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // The base call keeps the Selector's normal SelectionChanged handling before the edit
            // fields are refreshed.
            base.OnSelectionChanged(e);

            // Only USBSettingsDialogDevice items are copied; a null selection leaves the previous
            // name, type and auto-load values in the edit fields.
            USBSettingsDialogDevice d = this.SelectedItem as USBSettingsDialogDevice;
            if (d != null)
            {
                DeviceName = d.Dev_Name;
                // Stored as the enum member name, for example "FingerPrint", the same form as the
                // Readers keys and as SaveForm writes into devicetype.
                DeviceType = d.Dev_Type.ToString ();
                AutoLoad = d.Dev_AutoLoad;
            }

        }

        /// <summary>
        /// A null dictionary keeps the empty one made by the default constructor; otherwise the
        /// caller's own instance is kept, so later writes are visible to the caller.
        /// </summary>
        public PcUsb(IDictionary<string, string> dict) : 
            this()
        {
            if (dict != null)
                _ReaderSettings = dict;
        }

        /// <summary>
        /// Returns true when CloseForm set DialogResult, and false when the window is closed
        /// another way.
        /// </summary>
        public Nullable<bool> Show()
        {
            Nullable<bool> result = default(Nullable<bool>);

            // Order matters: Readers is filled first, the item list second, and only then is the
            // window created and given this control as its content.
            InitSelector();
            PopulateControls();
            InitializePcUsb(null);

            if (Container != null)
            {
                result = Container.ShowDialog();
                // Detaches the control from the finished window so the control is no longer that
                // window's content.
                Container.Content = null;
            }

            return result;
        }

        #region Private Methods
        private void InitSelector()
        {
            // Every enum value gets a display name, and values without a case fall back to their
            // own member name; keys are overwritten, so calling this again does not add
            // duplicates.
            Enum_ReaderType[] rts = (Enum_ReaderType[])Enum.GetValues(typeof(Enum_ReaderType));
            string E;
            foreach (Enum_ReaderType rt in rts)
            {
                E = rt.ToString();
                switch (rt)
                {
                    case Enum_ReaderType.ContactlessReader:
                        this.Readers[E] = "Contact-less Reader";
                        break;
                    case Enum_ReaderType.ContactReader:
                        this.Readers[E] = "Contact Reader";
                        break;
                    case Enum_ReaderType.FingerPrint:
                        this.Readers[E] = "Finger Print Scanner";
                        break;
                    case Enum_ReaderType.Iris:
                        this.Readers[E] = "Iris Scanner";
                        break;
                    case Enum_ReaderType.MagStripe:
                        this.Readers[E] = "Magnetic Stripe Reader";
                        break;
                    case Enum_ReaderType.SmartCard:
                        this.Readers[E] = "Smart Card Reader";
                        break;
                    default:
                        this.Readers[E] = E;
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: configured devices first, each marked connected or not,
        /// then attached devices that are not listed yet, and finally the first item is selected.
        /// </summary>
        private void PopulateControls()
        {
            Collection<object> items = this.ItemsSource as Collection<object>;
            // Clearing first makes Refresh and the readback after Save or Delete show the current
            // state and not accumulate entries.
            items.Clear();

            // Generate the List of Attached USB Devices
            Dictionary<String, USBAttachedDevices> Attached = AttachedUSB();

            // Load the Configured Hardware
            ConfiguredHardware ReaderConfiguration = null;
            String Configuration = null;
            // Without a "ConnectedDevices" entry no configuration is loaded and only the attached
            // devices appear.
            if (_ReaderSettings.TryGetValue( "ConnectedDevices", out Configuration))
            {
                ReaderConfiguration = ConfiguredHardware.StringDeSerialize("ConnectedDevices", _ReaderSettings["ConnectedDevices"]);
            }
            PeriphCollection Devices = ReaderConfiguration == null ? null : ReaderConfiguration.Devices;
            // // Device Properties
            if (Devices != null)
            {
                foreach (PeriphConfigElement dev in Devices)
                {
                    try
                    {
                        USBSettingsDialogDevice DE = new USBSettingsDialogDevice ();
                        DE.Dev_Available = "Untested";
                        DE.Dev_Device = dev.deviceid;
                        // Attached is keyed by the id from its "HID" onward, as built in
                        // AttachedUSB, so a stored deviceid counts as connected only when it is in
                        // that same form.
                        if (Attached.ContainsKey(dev.deviceid))
                        {
                            DE.Dev_Connected = "Yes";
                        }
                        else
                        {
                            DE.Dev_Connected = "No";
                        }
                        DE.Dev_Name = dev.Name;
                        if (dev.deviceautoload)
                        {
                            DE.Dev_AutoLoad = true;
                        }
                        else
                        {
                            DE.Dev_AutoLoad = false;
                        }
                        // Case-insensitive parse of the stored type name; an empty or unknown name
                        // throws, and the surrounding catch then drops that device from the list.
                        DE.Dev_Type = (Enum_ReaderType)Enum.Parse(typeof(Enum_ReaderType), dev.devicetype, true);

                        // add in the generic information it is available
                        if (Attached.ContainsKey(dev.deviceid))
                        {
                            // The inner catch keeps the item even if copying the registry details
                            // fails.
                            try
                            {
                                DE.Dev_Class = Attached[dev.deviceid].DevClass;
                                DE.Dev_Description = Attached[dev.deviceid].DevDescription;
                                DE.Dev_Mfg = Attached[dev.deviceid].DevMfg;
                                DE.Dev_Service = Attached[dev.deviceid].DevService;
                            }
                            catch { }
                        }
                        else
                        {
                            DE.Dev_Class = "";
                            DE.Dev_Description = "";
                            DE.Dev_Mfg = "";
                            DE.Dev_Service = "";
                        }

                        // into the settings box we go...

                        Collection<object> i2 = this.ItemsSource as Collection<object>;
                        // Configured devices are added before the detected ones, so when both
                        // exist the configured entry is the one shown.
                        i2.Add (DE);

                    }
                    catch { }
                }
            }

            // Now loop thru the list of detected devices and add those into the list if not yet found
            USBSettingsDialogDevice DET;
            foreach (USBAttachedDevices attachdev in Attached.Values)
            {
                DET = new USBSettingsDialogDevice (attachdev);
                // Relies on USBSettingsDialogDevice equality to spot a device that was already
                // added from the configuration, using a fresh instance built from the same
                // attached record.
                if (!this.Items.Contains(DET))
                {
                    USBSettingsDialogDevice DE2 = new USBSettingsDialogDevice (attachdev);
                    DE2.Dev_Available = "Untested";
                    DE2.Dev_Connected = "Yes";
                    DE2.Dev_Name = "";
                    DE2.Dev_AutoLoad = false;
                    // A detected-only device gets an empty name, no auto-load and the enum value 0
                    // as its type until the user saves it.
                    DE2.Dev_Type = 0;

                    // into the settings box we go...
                    Collection<object> i3 = this.ItemsSource as Collection<object>;
                    i3.Add (DE2);
                }
            }

            // select the first item if possible
            Collection<object> c = this.ItemsSource as Collection<object>;
            if (c != null && c.Count > 0)
            {
                // Setting SelectedItem raises OnSelectionChanged, which loads the first item into
                // the edit fields.
                this.SelectedItem = c[0];
            }


        }

        /// <summary>
        /// Queries WMI for USB controller-to-device links with a 10-second enumeration timeout,
        /// keeps the devices whose id contains "HID", reads their registry details, and skips the
        /// Keyboard and Mouse classes.
        /// </summary>
        public Dictionary<String, USBAttachedDevices> AttachedUSB()
        {
            // This is the combined list of drivers to ignore, this is used for the cac reader...
            List<string> notScannerClasses = new List<String>();
            notScannerClasses.Add("Keyboard"); // keyboard
            notScannerClasses.Add("Mouse"); // mouse

            Dictionary<String, USBAttachedDevices> Attached = new Dictionary<String, USBAttachedDevices>();
            ManagementScope objManagementScope = new ManagementScope(@"root\CIMV2");
            WqlObjectQuery query = new WqlObjectQuery("Select * From Win32_USBControllerDevice");
            EnumerationOptions enumerationOptions = new EnumerationOptions();
            enumerationOptions.Timeout = new TimeSpan(0, 0, 10);

            using (ManagementObjectSearcher Searcher = new ManagementObjectSearcher(objManagementScope, query, enumerationOptions))
            {
                foreach (ManagementObject queryObj in Searcher.Get())
                {
                    using (ManagementObject MO = queryObj)
                    {
                        // This is the search that will return a list of anything attached to a USB port
                        string USB = queryObj.Properties["Dependent"].Value.ToString().Split('=')[1].Trim('"');

                        // Now Go look into the registry to see if it is what we are looking for...
                        int Start = USB.IndexOf("HID");
                        if (Start >= 0)
                        {
                            // Collapsing the doubled backslashes gives the real key, for example
                            // SYSTEM\CurrentControlSet\Enum\HID\VID_1234&PID_5678\7&AB&0&0000,
                            // while the dictionary key below keeps the doubled form.
                            string Device = String.Format(@"SYSTEM\CurrentControlSet\Enum\{0}", USB.Trim('"').Replace(@"\\", @"\"));
                            // Ids that do not start with "HID" lose their prefix, so the key
                            // always begins at "HID".
                            USB = USB.Substring(Start);

                            string DevClass = (string)GetRegistryValueLocalMachine(Device, "Class", String.Empty);
                            // A missing Class value comes back as an empty string, which is not in
                            // the exclusion list, so such devices are kept.
                            if (notScannerClasses.IndexOf(DevClass) < 0)
                            {
                                Attached.Add(USB,
                                    new USBAttachedDevices(USB, 
                                    (String)GetRegistryValueLocalMachine(Device, "Class", String.Empty),
                                    (String)GetRegistryValueLocalMachine(Device, "DeviceDesc", String.Empty),
                                    (String)GetRegistryValueLocalMachine(Device, "Mfg", String.Empty), 
                                    (String)GetRegistryValueLocalMachine(Device, "Service", String.Empty)));
                            }
                        }
                    } // Using
                }
            }

            return Attached;
        }

        /// <summary>
        /// Opens the key read-only and returns oDefault when either the key or the named value is
        /// missing; errors from opening are not caught here, and the finally block only makes sure
        /// the key is closed.
        /// </summary>
        private static object GetRegistryValueLocalMachine(String sKey, String sName, object oDefault)
        {
            RegistryKey keyParam = null;
            object valParam = oDefault;
            try { 
                keyParam = Registry.LocalMachine.OpenSubKey(sKey,false);
                if (keyParam != null)
                    valParam = keyParam.GetValue(sName, oDefault);
            } 
            finally {
                if (keyParam != null)
                {
                    keyParam.Close();
                    keyParam = null;
                }
            } // Finally

            return valParam;
        }
       

        #endregion

        #region Overridables

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>        
        public override void OnApplyTemplate()
        {
            // Each part is looked up by name and wired only if the template provides it.
            base.OnApplyTemplate();

            Close = (Button)GetTemplateChild("PART_Close");
            if (Close != null)
            {
                Close.Click += Close_Click;
            }

            WindowClose = (Button)GetTemplateChild("PART_WindowClose");
            if (WindowClose != null)
            {
                WindowClose.Click += WindowClose_Click;
            }

            Test = (Button)GetTemplateChild("PART_Test");
            if (Test != null)
            {
                Test.Click += Test_Click;
            }

            Refresh = (Button)GetTemplateChild("PART_Refresh");
            if (Refresh != null)
            {
                Refresh.Click += Refresh_Click;
            }

            Save = (Button)GetTemplateChild("PART_Save");
            if (Save != null)
            {
                Save.Click += Save_Click;
            }

            Delete = (Button)GetTemplateChild("PART_Delete");
            if (Delete != null)
            {
                Delete.Click+=Delete_Click;
            }

            // The thumb lets the user move the borderless window, since it has no title bar.
            DragWidget = (Thumb)GetTemplateChild("PART_DragWidget");
            if (DragWidget != null)
            {
                DragWidget.DragDelta += DragWidget_DragDelta;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Closing this way also sets DialogResult to true, like the Close button does.
        /// </summary>
        private void WindowClose_Click(object sender, RoutedEventArgs e)
        {
            CloseForm();
        }
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            DeleteForm();
        }
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            // Rescans the attached devices and reloads the saved configuration without changing
            // anything.
            PopulateControls();
        }
        private void Test_Click(object sender, RoutedEventArgs e)
        {
            // Tests the device id of the current selection; when nothing is selected the click
            // does nothing.
            USBSettingsDialogDevice d = this.SelectedItem as USBSettingsDialogDevice;
            if (d != null)
            {
                TestDevice(d.Dev_Device);
            }
        }
        /// <summary>
        /// Opens the device as a USBHID scanner, starts reading, shows the test window, and then
        /// terminates the reader; any exception is swallowed and makes the method return false.
        /// </summary>
        private bool TestDevice (String sDevice)
        {
            bool success = false;
            try
            {
                IScanner s = new USBHID(sDevice);
                s.InitializeReader();
                s.StartRead();
                TESTScanner T = new TESTScanner(s);
                T.Show();
                // show if the box worked...
                s.TerminateReader();
                success = true;
            }
            catch
            { }

            return success;
        }
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SaveForm();
        }

        /// <summary>
        /// Needs a selected item with a non-empty device id and a non-empty DeviceName; it reads
        /// the configuration, updates or adds the entry, saves it, and reloads the list.
        /// </summary>
        private void SaveForm()
        {
            try
            {
                var EnabledDevices = this.SelectedItem as USBSettingsDialogDevice;
                if (EnabledDevices != null)
                {
                    string Device = EnabledDevices.Dev_Device;
                    if (Device.Length > 0)
                    {
                        string OriginalName = EnabledDevices.Dev_Name;
                        string Name = this.DeviceName;
                        if (Name.Length <= 0)
                        {
                            MessageBox.Show("A name is required", "Save Error");
                            return;
                        }
                        // load the existing configuration, from the config manager when it is initialized
                        ConfiguredHardware DeviceConf = null;
                        String Configuration = null;
                        // When the ConfigManager is initialized its hardware section takes
                        // priority; otherwise the dictionary entry is used.
                        if (ConfigManager.Initialized)
                        {
                            DeviceConf = _ConfManager.GetHardwareSection();
                        }
                        else if (_ReaderSettings.TryGetValue("ConnectedDevices", out Configuration))
                        {
                            DeviceConf = ConfiguredHardware.StringDeSerialize("ConnectedDevices", _ReaderSettings["ConnectedDevices"]);
                        }

                        // With no configuration yet, a new ConfiguredHardware is filled through
                        // its first device entry and, under a ConfigManager, is registered as the
                        // "ConnectedDevices" section.
                        if (DeviceConf == null)
                        {
                            DeviceConf = new ConfiguredHardware();
                            DeviceConf.Devices[0].Name = Name;
                            DeviceConf.Devices[0].deviceid = Device;
                            DeviceConf.Devices[0].deviceautoload = this.AutoLoad;
                            DeviceConf.Devices[0].devicetype = this.DeviceType;

                            if (ConfigManager.Initialized)
                            {
                                _ConfManager.AddSection("ConnectedDevices", DeviceConf);
                            }
                        } // device configuration does not exist

                        else // already exists
                        {
                            // Same name: update the entry in place, or add it if it is missing.
                            // Different name: remove the old entry and add a new one. A
                            // detected-only device has the name "", so saving it as "Front" takes
                            // the rename path, skips the removal, and adds "Front".
                            if (OriginalName.CompareTo(Name) == 0)
                            {
                                if (DeviceConf.Devices[Name] != null)
                                {
                                    DeviceConf.Devices[Name].Name = Name;
                                    DeviceConf.Devices[Name].deviceid = Device;
                                    DeviceConf.Devices[Name].deviceautoload = this.AutoLoad;
                                    DeviceConf.Devices[Name].devicetype = this.DeviceType;
                                }
                                else
                                {
                                    DeviceConf.Devices.Add(new PeriphConfigElement(Name, Device, this.AutoLoad, this.DeviceType));
                                }
                            } else {
                                // Remove the old value
								if (OriginalName.Length > 0) { 
                                	DeviceConf.Devices.Remove(OriginalName);
								} 
                                DeviceConf.Devices.Add(new PeriphConfigElement(Name, Device, this.AutoLoad, this.DeviceType));
                            }
                        }

                        // With a config manager the section is saved there. The serialized
                        // string also goes back into the caller's dictionary, which is the
                        // same instance passed to the constructor, so the caller sees the change.
                        if (ConfigManager.Initialized)
                        {
                            _ConfManager.SaveSection("ConnectedDevices");
                        }
                        _ReaderSettings["ConnectedDevices"] = DeviceConf.StringSerialize("ConnectedDevices");

                        // Readback the new configuration
                        PopulateControls();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad configuration string, is reported in a message box
                // and the list is not reloaded.
                MessageBox.Show(ex.Message, "Save Error!");
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Setting DialogResult on a window opened with ShowDialog closes it and makes ShowDialog
        /// return true, even when nothing was saved.
        /// </summary>
        private void CloseForm()
        {
            if (Container != null)
                Container.DialogResult = true;
        }


        /// <summary>
        /// Removes the configured entry whose deviceid matches the selected item,
        /// case-insensitively, and persists the result; it acts only when the dictionary holds a
        /// "ConnectedDevices" entry, even if the ConfigManager is initialized.
        /// </summary>
        private void DeleteForm()
        {
            try
            {
                var EnabledDevices = this.SelectedItem as USBSettingsDialogDevice;
                if (EnabledDevices != null)
                {
                    string Device = EnabledDevices.Dev_Device;
                    if (Device.Length > 0)
                    {
                        // load the existing configuration
                        ConfiguredHardware DeviceConf = null;
                        String Configuration = null;
                        if (_ReaderSettings.TryGetValue("ConnectedDevices", out Configuration))
                        {
                            // The dictionary entry only gates this step; the configuration itself
                            // still comes from the ConfigManager when it is initialized.
                            DeviceConf = ConfigManager.Initialized ? _ConfManager.GetHardwareSection() : ConfiguredHardware.StringDeSerialize("ConnectedDevices", _ReaderSettings["ConnectedDevices"]);
                            try
                            {
                                string deviceName = string.Empty;
                                foreach (PeriphConfigElement currentElement in DeviceConf.Devices)
                                {
                                    if (Device.Equals(currentElement.deviceid, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        deviceName = currentElement.Name;
                                        break;
                                    }
                                }
                                // No configured entry for this device means there is nothing to
                                // delete, and the early return also skips the reload.
                                if (deviceName.Length <= 0)
                                {
                                    return;
                                }
                                if (DeviceConf.Devices[deviceName] == null)
                                {
                                    return;
                                }
                                else
                                {
                                    DeviceConf.Devices.Remove(deviceName);
                                }
                                if (ConfigManager.Initialized)
                                {
                                    _ConfManager.SaveSection("ConnectedDevices");
                                }
                                _ReaderSettings["ConnectedDevices"] = DeviceConf.StringSerialize("ConnectedDevices");
                            }
                            catch { }

                            // Readback the new configuration
                            PopulateControls();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Delete Error!");
            }
        }


        /// <summary>
        /// Moves the window by the drag distance reported by the thumb.
        /// </summary>
        private void DragWidget_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (Container != null)
            {
                Container.Left = Container.Left + e.HorizontalChange;
                Container.Top = Container.Top + e.VerticalChange;
            }
        }

        #endregion

        #region Protected Properties
        /// <summary>
        /// These are assigned by OnApplyTemplate and InitializePcUsb, and stay null until then.
        /// </summary>
        protected Thumb DragWidget { get; private set; }
        protected Window Container { get; private set; }
        protected Button Close { get; private set; }
        protected Button WindowClose { get; private set; }
        protected Button Test { get; private set; }
        protected Button Refresh { get; private set; }
        protected Button Save { get; private set; }
        protected Button Delete {get; private set;}
        #endregion

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }


        public IDictionary<string, string> Readers {
            get {
                return (IDictionary<string, string>)GetValue(ReadersProperty);
            }
            // Only this control replaces the dictionary; outside code can still read it, for
            // example through binding.
            private set { SetValue(ReadersProperty, value); }
        }


        /// <summary>
        /// Edit buffer that OnSelectionChanged fills and SaveForm reads as the name to store.
        /// </summary>
        public string DeviceName {
            get {
                return (string)GetValue(DeviceNameProperty);
            }
            set { SetValue(DeviceNameProperty, value); }
        }

        public string DeviceType
        {
            get
            {
                return (string)GetValue(DeviceTypeProperty);
            }
            set { SetValue(DeviceTypeProperty, value); }
        }

        /// <summary>
        /// Edit buffer for the auto-load flag that SaveForm writes into deviceautoload.
        /// </summary>
        public bool AutoLoad
        {
            get
            {
                return (bool)GetValue(AutoLoadProperty);
            }
            set { SetValue(AutoLoadProperty, value); }
        }

        /// <summary>
        /// Creates the window and, when it has an owner, centres it on that owner by hand; without
        /// an owner it leaves placement to CenterOwner. For an owner at (100, 50) sized 800×600 and
        /// a 400×300 window, Top = 50 + 300 − 150 = 200 and Left = 100 + 400 − 200 = 300.
        /// </summary>
        protected void InitializePcUsb(Window owner)
        {
            Container = CreateContainer();

            Rect area = new Rect();
            if (Container != null && Container.Owner != null)
            {
                area = new Rect(Container.Owner.Left,
                                Container.Owner.Top,
                                Container.Owner.Width,
                                Container.Owner.Height);
            }
            else
            {
                Container.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                return;
            }
            Container.Top = area.Y + (area.Height / 2) - (Container.Height / 2);
            Container.Left = area.X + (area.Width / 2) - (Container.Width / 2);
            Container.ShowInTaskbar = false;
        }

        /// <summary>
        /// Builds a transparent, borderless window that sizes to its content and cannot be resized;
        /// WPF needs WindowStyle None when AllowsTransparency is true.
        /// </summary>
        private Window CreateContainer()
        {
            Window result = new Window();

            result.AllowsTransparency = true;
            result.Background = Brushes.Transparent;
            result.Content = this;

            FrameworkElement owner = ResolveOwner();

            if (owner != null)
            {
                // Window.GetWindow turns the resolved element into its hosting window so the
                // dialog stays above it.
                result.Owner = Window.GetWindow(owner);
            }

            result.ShowInTaskbar = false;
            result.SizeToContent = SizeToContent.WidthAndHeight;
            result.ResizeMode = ResizeMode.NoResize;
            result.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            result.WindowStyle = WindowStyle.None;

            return result;
        }


        /// <summary>
        /// Prefers the application's active window, falls back to its first window, and returns
        /// null when there is no application or no window.
        /// </summary>
        private static FrameworkElement ResolveOwner()
        {
            FrameworkElement result = null;

            if (Application.Current != null)
            {
                foreach (Window window in Application.Current.Windows)
                {
                    if (window.IsActive)
                    {
                        result = window;
                        break;
                    }
                }
            }

            if (result == null && Application.Current != null && Application.Current.Windows.Count > 0)
            {
                result = Application.Current.Windows[0];
            }

            return result;
        }
    }
}
