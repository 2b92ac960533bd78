using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Elledor.Scanner.Reader.ReaderPCExt;
namespace Elledor.Scanner.Reader
{
    #region Metadata

    /// <summary>
    /// Defines the visual interface for the PcSerial object.
    /// </summary>
    [TemplatePart(Name = "PART_WindowClose", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Save", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Container", Type = typeof(Window))]
    [TemplatePart(Name = "PART_Close", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Delete", Type = typeof(Button))]
    [TemplatePart(Name = "PART_DragWidget", Type = typeof(Thumb))]
    [TemplatePart(Name = "PART_Test", Type = typeof(Button))]
    #endregion

    public class PcSerial : Selector
    {
        /// <summary>
        /// Backing store for ReaderSettings. All reads and writes of reader configurations go
        /// through the single key "SerialSettings", which holds the whole collection as serialized
        /// text.
        /// </summary>
        private IDictionary<string, string> _ReaderSettings;
        /// <summary>
        /// Gets the drag area of the widget.
        /// </summary>
        /// <value>The drag widget.</value>
        protected Thumb DragWidget { get; private set; }

        /// <summary>
        /// Gets the window this element occupies.
        /// </summary>
        /// <value>The container.</value>
        protected Window Container { get; private set; }

        /// <summary>
        /// Gets the OK button (of type <see cref="Button"/>).
        /// <para />
        /// This property can be null.
        /// </summary>
        /// <value>The close.</value>
        protected Button Close { get; private set; }

        /// <summary>
        /// Gets the Close button (of type <see cref="Button"/>).
        /// <para />
        /// This property can be null.
        /// </summary>
        /// <value>The close.</value>
        protected Button WindowClose { get; private set; }

        /// <summary>
        /// Gets the Test button (of type <see cref="Button"/>).
        /// <para />
        /// This property can be null.
        /// </summary>
        /// <value>The test.</value>
        protected Button Test { get; private set; }

        /// <summary>
        /// Gets the Save button (of type <see cref="Button"/>).
        /// <para />
        /// This property can be null.
        /// </summary>
        /// <value>The save.</value>
        protected Button Save { get; private set; }

        /// <summary>
        /// Gets the Refresh button (of type <see cref="Button"/>).
        /// <para />
        /// This property can be null.
        /// </summary>
        /// <value>The refresh.</value>
        protected Button Refresh { get; private set; }

        /// <summary>
        /// Gets the Delete button (of type <see cref="Button"/>).
        /// <para />
        /// This property can be null.
        /// </summary>
        /// <value>The delete.</value>
        protected Button Delete { get; private set; }

        /// <summary>
        /// Gets or sets the Reader settings.
        /// </summary>
        /// <value>The reader settings.</value>
        public IDictionary<string, string> ReaderSettings
        {
            get { return _ReaderSettings; }
            set { _ReaderSettings = value; }
        }

        /// <summary>
        /// Identifies the <see cref="Caption"/> dependency property.
        /// </summary>
        /// <returns>The identifier for the <see cref="Caption"/> dependency property.</returns>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register
            (
                "Caption", 
                typeof(string), 
                typeof(PcSerial), 
                new UIPropertyMetadata("Serial Reader")
            );

        /// <summary>
        /// Identifies the <see cref="DeviceName"/> dependency property.
        /// </summary>
        /// <returns>The identifier for the <see cref="DeviceName"/> dependency property.</returns>
        public static readonly DependencyProperty DeviceNameProperty =
            DependencyProperty.Register("DeviceName", typeof(string), typeof(PcSerial), new PropertyMetadata(string.Empty));


        /// <summary>
        /// Identifies the <see cref="Port"/> dependency property.
        /// </summary>
        /// <returns>The identifier for the <see cref="Port"/> dependency property.</returns>
        public static readonly DependencyProperty PortProperty =
            DependencyProperty.Register("Port", typeof(string), typeof(PcSerial), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="BaudRate"/> dependency property.
        /// </summary>
        /// <returns>The identifier for the <see cref="BaudRate"/> dependency property.</returns>
        public static readonly DependencyProperty BaudRateProperty =
            DependencyProperty.Register("BaudRate", typeof(int?), typeof(PcSerial), new PropertyMetadata(int.MinValue));

        /// <summary>
        /// Identifies the <see cref="DataBits"/> dependency property.
        /// </summary>
        /// <returns>The identifier for the <see cref="DataBits"/> dependency property.</returns>
        public static readonly DependencyProperty DataBitsProperty =
            DependencyProperty.Register("DataBits", typeof(int?), typeof(PcSerial), new PropertyMetadata(int.MinValue));

        /// <summary>
        /// Identifies the <see cref="Parity"/> dependency property.
        /// </summary>
        /// <returns>The identifier for the <see cref="Parity"/> dependency property.</returns>
        public static readonly DependencyProperty ParityProperty =
            DependencyProperty.Register("Parity", typeof(string), typeof(PcSerial), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="StopBits"/> dependency property.
        /// </summary>
        /// <returns>The identifier for the <see cref="StopBits"/> dependency property.</returns>
        public static readonly DependencyProperty StopBitsProperty =
            DependencyProperty.Register("StopBits", typeof(string), typeof(PcSerial), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="HandShake"/> dependency property.
        /// </summary>
        /// <returns>The identifier for the <see cref="HandShake"/> dependency property.</returns>
        public static readonly DependencyProperty HandShakeProperty =
            DependencyProperty.Register("HandShake", typeof(string), typeof(PcSerial), new PropertyMetadata(string.Empty));



        /// <summary>
        /// Specifies the key for the <see cref="TargetSerialPort"/> dependency
        /// property.
        /// </summary>
        private static readonly DependencyPropertyKey TargetSerialPortPropertyKey = DependencyProperty.RegisterReadOnly
            (
                "TargetSerialPort",
                typeof(SerialPort),
                typeof(PcSerial),
                new PropertyMetadata(new SerialPort())
            );

        /// <summary>
        /// Identifies the <see cref="TargetSerialPort"/> dependency
        /// property.
        /// </summary>
        /// <returns>
        /// Identifies the SerialPort dependency property.
        /// </returns>
        public static readonly DependencyProperty TargetSerialPortProperty = TargetSerialPortPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="AutoLoad"/> dependency property.
        /// </summary>
        /// <returns>
        /// Identifies the AutoLoad dependency property.
        /// </returns>
        public static readonly DependencyProperty AutoLoadProperty = DependencyProperty.Register
            (
                "AutoLoad",
                typeof(bool),
                typeof(PcSerial),
                new UIPropertyMetadata(false)
            );


        /// <summary>
        /// Initializes the <see cref="PcSerial"/> class.
        /// </summary>
        static PcSerial()
        {
            // Points the default style key at this type so the theme style for PcSerial is
            // applied, and with it the template that supplies the PART_ elements.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PcSerial), new FrameworkPropertyMetadata(typeof(PcSerial)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PcSerial"/> class.
        /// </summary>
        public PcSerial()
        {
            // Starts with an empty store, so ReaderSettings is not null unless a caller later
            // assigns null through the property.
            _ReaderSettings = new Dictionary<string, string>();
            // PopulateControls casts ItemsSource to Collection<object> and clears it in place. If
            // ItemsSource is replaced with anything that is not a Collection<object>, that cast
            // yields null and the Clear call throws.
            this.ItemsSource = new ObservableCollection<object>();
        }

        /// <summary>
        /// Copies the selected saved entry into the editable properties, which SaveForm reads back.
        /// When nothing is selected, or the item is not a SerialPortSettingsDialogDevice, every
        /// field is reset.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            SerialPortSettingsDialogDevice VSerial = SelectedItem as SerialPortSettingsDialogDevice;
            if (VSerial != null)
            {
                DeviceName = VSerial.Name;
                Port = VSerial.COMPortName;
                BaudRate = VSerial.SerialPortBaudRate;
                DataBits = VSerial.SerialPortDataBits;
                Parity = VSerial.SerialPortParity;
                StopBits = VSerial.SerialPortStopBits;
                HandShake = VSerial.SerialPortHandshake;
                AutoLoad = VSerial.deviceautoload;
            }
            else
            {
                DeviceName = null;
                Port = null;
                BaudRate = null;
                DataBits = null;
                Parity = null;
                StopBits = null;
                HandShake = null;
                AutoLoad = false;
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PcSerial"/> class.
        /// </summary>
        /// <param name="dict">The collection of profiles to display.</param>
        public PcSerial(IDictionary<string, string> dict)
            : this()
        {
            // A null dictionary keeps the empty one created by the parameterless constructor. A
            // non-null dictionary is kept by reference, so saves and deletes write straight into
            // the caller's instance.
            if (dict != null)
            {
                _ReaderSettings = dict;
            }
        }

        /// <summary>
        /// Displays the <see cref="PcSerial"/> dialog to the end user..
        /// </summary>
        /// <returns>true if the end-user accepted the dialog..</returns>
        public bool? Show()
        {
            // Result stays null only when there is no container window. Otherwise it is what
            // ShowDialog returns once the window closes.
            bool? Result = null;
            // The list is filled before the window is created, so the dialog opens with saved
            // entries and port names already shown.
            PopulateControls();
            // A new container window is built on every call.
            this.InitializePcSerial(null);

            if (Container != null)
            {
                Result = Container.ShowDialog();
                Container.Content = null;
            }

            return Result;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Every part is optional: a missing part leaves its property null and that action
            // unavailable. A part of the wrong type makes the direct cast throw
            // InvalidCastException.
            base.OnApplyTemplate();

            this.Close = (Button)this.GetTemplateChild("PART_Close");

            if (this.Close != null)
            {
                this.Close.Click += Close_Click;
            }

            this.WindowClose = (Button)this.GetTemplateChild("PART_WindowClose");

            if (this.WindowClose != null)
            {
                this.WindowClose.Click += WindowClose_Click;
            }

            this.Test = (Button)this.GetTemplateChild("PART_Test");

            if (this.Test != null)
            {
                this.Test.Click += Test_Click;
            }

            this.Save = (Button)this.GetTemplateChild("PART_Save");

            if (this.Save != null)
            {
                this.Save.Click += Save_Click;
            }

            this.Refresh = (Button)this.GetTemplateChild("PART_Refresh");

            if (this.Refresh != null)
            {
                this.Refresh.Click += Refresh_Click;
            }

            this.Delete = (Button)this.GetTemplateChild("PART_Delete");

            if (this.Delete != null)
            {
                this.Delete.Click += Delete_Click;
            }

            // The window has no title bar (WindowStyle.None), so dragging this thumb is how the
            // dialog is moved.
            this.DragWidget = (Thumb)this.GetTemplateChild("PART_DragWidget");

            if (this.DragWidget != null)
            {
                DragWidget.DragDelta += DragWidget_DragDelta;
            }
        }

        /// <summary>
        /// Both close buttons only close the container; neither saves pending edits.
        /// </summary>
        private void WindowClose_Click(object sender, RoutedEventArgs e)
        {
            if (this.Container != null)
            {
                Container.Close();
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            DeleteForm();
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            PopulateControls();
        }

        /// <summary>
        /// Moves the whole container window by the drag offsets. This does nothing when the control
        /// is not hosted in a container.
        /// </summary>
        private void DragWidget_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (this.Container != null)
            {
                Container.Left += e.HorizontalChange;
                Container.Top += e.VerticalChange;
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SaveForm();
        }

        private void Test_Click(object sender, RoutedEventArgs e)
        {
            TestForm();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            if (this.Container != null)
            {
                Container.Close();
            }
        }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the device name.
        /// </summary>
        public string DeviceName
        {
            get { return (string)GetValue(DeviceNameProperty); }
            set { SetValue(DeviceNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the port name.
        /// </summary>
        public string Port
        {
            get { return (string)GetValue(PortProperty); }
            set { SetValue(PortProperty, value); }
        }

        /// <summary>
        /// Gets or sets the baud rate.
        /// </summary>
        public int? BaudRate
        {
            get { return (int?)GetValue(BaudRateProperty); }
            set { SetValue(BaudRateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the data bits.
        /// </summary>
        public int? DataBits
        {
            get { return (int?)GetValue(DataBitsProperty); }
            set { SetValue(DataBitsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        public string Parity
        {
            get { return (string)GetValue(ParityProperty); }
            set { SetValue(ParityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        public string StopBits
        {
            get { return (string)GetValue(StopBitsProperty); }
            set { SetValue(StopBitsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the handshake.
        /// </summary>
        public string HandShake
        {
            get { return (string)GetValue(HandShakeProperty); }
            set { SetValue(HandShakeProperty, value); }
        }

        /// <summary>
        /// Gets the target serial port.
        /// </summary>
        public SerialPort TargetSerialPort
        {
            // Until the private setter is used, this returns the metadata default: a single
            // SerialPort, created once at registration and shared by all PcSerial instances.
            get { return (SerialPort)GetValue(TargetSerialPortProperty); }
            private set { SetValue(TargetSerialPortProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the device loads automatically.
        /// </summary>
        public bool AutoLoad
        {
            get { return (bool)GetValue(AutoLoadProperty); }
            set { SetValue(AutoLoadProperty, value); }
        }

        /// <summary>
        /// Merges the edited fields into the stored collection. An entry whose Name matches
        /// DeviceName, ignoring case, is updated in place; otherwise a new entry is appended. The
        /// whole collection is then serialized back under "SerialSettings".
        /// </summary>
        private void SaveForm()
        {
            try
            {
                // isUpdate is true when mySerialSetingItem is already part of serialportCollection.
                // It is then updated in place and not added a second time.
                bool isUpdate = false;
                SerialPortSettings mySerialSetings = null;
                string ret = null;
                // With no stored text under the key, mySerialSetings stays null and a new settings
                // object is started below.
                if (ReaderSettings.TryGetValue("SerialSettings", out ret))
                {
                    mySerialSetings = SerialPortSettings.StringDeSerialize("SerialSettings", ReaderSettings["SerialSettings"]);
                }
                SerialPortConfigElement mySerialSetingItem = null;

                // On a fresh settings object, an entry it already contains is reused as the
                // target; otherwise a new element is created.
                if (mySerialSetings == null)
                {
                    mySerialSetings = new SerialPortSettings();
                    if (mySerialSetings.serialportCollection.Count > 0)
                    {
                        mySerialSetingItem = mySerialSetings.serialportCollection[0];
                        isUpdate = true;
                    }
                    else
                    {
                        mySerialSetingItem = new SerialPortConfigElement();
                    }
                }
                else if (mySerialSetings.serialportCollection.Count < 1)
                {
                    if (mySerialSetings.serialportCollection.Count > 0)
                    {
                        mySerialSetingItem = mySerialSetings.serialportCollection[0];
                        isUpdate = true;
                    }
                    else
                    {
                        mySerialSetingItem = new SerialPortConfigElement();
                    }

                }
                else
                {
                    // Example: DeviceName "reader1" matches a stored "Reader1". That entry is
                    // overwritten, and its Name takes the new casing "reader1".
                    foreach (SerialPortConfigElement myConfigItem in mySerialSetings.serialportCollection)
                    {
                        if (myConfigItem.Name.Equals(DeviceName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            mySerialSetingItem = myConfigItem;
                            isUpdate = true;
                            break;
                        }
                    }


                    if (!isUpdate)
                    {
                        mySerialSetingItem = new SerialPortConfigElement();
                    }
                }

                // Nothing is written unless every field is set and differs from its registered
                // default (empty string, int.MinValue). An incomplete form returns without any message.
                if (!string.IsNullOrEmpty(DeviceName) && !string.IsNullOrEmpty(Port) && BaudRate.HasValue && BaudRate != int.MinValue && DataBits.HasValue && DataBits != int.MinValue && !string.IsNullOrEmpty(HandShake) && !string.IsNullOrEmpty(Parity) && !string.IsNullOrEmpty(StopBits))
                {
                    mySerialSetingItem.Name = DeviceName;
                    mySerialSetingItem.COMPortName = Port;
                    mySerialSetingItem.SerialPortBaudRate = Convert.ToInt32(BaudRate);
                    mySerialSetingItem.SerialPortDataBits = Convert.ToInt32(DataBits);
                    mySerialSetingItem.SerialPortHandshake = HandShake;
                    mySerialSetingItem.SerialPortParity = Parity;
                    mySerialSetingItem.SerialPortStopBits = StopBits;
                    mySerialSetingItem.deviceautoload = AutoLoad;
                    if (!isUpdate)
                    {
                        mySerialSetings.serialportCollection.Add(mySerialSetingItem);
                    }
                    // The serialized text replaces the previous value under the key. Rebuilding
                    // the list afterwards removes the selected item, which clears the selection
                    // and, through OnSelectionChanged, resets the edit fields.
                    ReaderSettings["SerialSettings"] = mySerialSetings.StringSerialize("SerialSettings");
                    // Populate  Control
                    PopulateControls();
                }
            }
            catch (Exception err)
            {
                // Any failure is reported here, including unreadable stored text. An exception
                // before the assignment to ReaderSettings leaves the stored text unchanged.
                MessageBox.Show(err.Message, "Save Error WPF");
            }
        }
        /// <summary>
        /// Opens the selected entry's port with its stored settings and shows the scan test window.
        /// Nothing happens when no entry is selected or InitializeReader returns false. Exceptions
        /// end the test without a message box.
        /// </summary>
        private void TestForm()
        {
            string sErrorMessage = string.Empty;

            // SerialPort here is not System.IO.Ports.SerialPort, since that namespace is not
            // imported; only the enum types below come from System.IO.Ports.
            SerialPort mySerialPort = new SerialPort();
            try
            {
                SerialPortSettingsDialogDevice VSerial = SelectedItem as SerialPortSettingsDialogDevice;
                if (VSerial != null)
                {
                    mySerialPort.PortName = VSerial.COMPortName;
                    mySerialPort.BaudRate = VSerial.SerialPortBaudRate;
                    mySerialPort.DataBits = VSerial.SerialPortDataBits;
                    // Enum.Parse is case-sensitive here and throws on null or unknown names. The
                    // stored strings must therefore be exact enum names such as "None" or "One".
                    mySerialPort.Handshake = (System.IO.Ports.Handshake)Enum.Parse(typeof(System.IO.Ports.Handshake), VSerial.SerialPortHandshake);
                    mySerialPort.Parity = (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), VSerial.SerialPortParity);
                    mySerialPort.StopBits = (System.IO.Ports.StopBits)Enum.Parse(typeof(System.IO.Ports.StopBits), VSerial.SerialPortStopBits);

                    if (mySerialPort.InitializeReader())
                    {
                        // Reading starts before the test window is created. It stops, and the port
                        // is closed, as soon as Show returns, so the port stays open only while
                        // that call lasts.
                        mySerialPort.StartRead();
                        var TestReader = new TESTScanner(mySerialPort);
                        TestReader.Show();
                        mySerialPort.StopRead();
                        mySerialPort.Close();
                    }
                }
            }
            catch (Exception ioex)
            {
                sErrorMessage = ioex.Message;
            }
        }
        /// <summary>
        /// Removes the selected entry by its Name and writes the collection back. Nothing changes
        /// when the key is missing, the stored collection is empty, or nothing is selected.
        /// </summary>
        private void DeleteForm()
        {
            try
            {
                SerialPortSettings mySerialSetings = null;
                string ret = null;
                if (ReaderSettings.TryGetValue("SerialSettings", out ret))
                {
                    mySerialSetings = SerialPortSettings.StringDeSerialize("SerialSettings", ReaderSettings["SerialSettings"]);
                }

                if (mySerialSetings != null)
                {
                    if (mySerialSetings.serialportCollection.Count > 0)
                    {
                        // Errors from the removal or serialization are swallowed so the list is
                        // still rebuilt. In either case the stored text is left unchanged.
                        try
                        {
                            SerialPortSettingsDialogDevice VSerial = SelectedItem as SerialPortSettingsDialogDevice;
                            if (VSerial != null)
                            {
                                mySerialSetings.serialportCollection.Remove(VSerial.Name);
                                ReaderSettings["SerialSettings"] = mySerialSetings.StringSerialize("SerialSettings");
                            }
                        }
                        catch { }
                        // Populate  Control
                        PopulateControls();
                    }
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Delete Error WPF");
            }
        }
        /// <summary>
        /// Rebuilds the list: saved configurations first, then one entry for each name in
        /// TargetSerialPort.PortNamesArray with fixed defaults. A port used by a saved
        /// configuration is listed again as a port entry.
        /// </summary>
        private void PopulateControls()
        {
            // ObservableCollection<object> derives from Collection<object>, so the collection set
            // in the constructor passes this cast, and Clear notifies the bound list.
            var myCollection = ItemsSource as Collection<object>;
            // The list is cleared before the store is read, so a failure further down leaves it
            // empty.
            myCollection.Clear();
            SerialPortSettings mySerialSetings = null;
            string ret = null;
            if (ReaderSettings.TryGetValue("SerialSettings", out ret))
            {
                mySerialSetings = SerialPortSettings.StringDeSerialize("SerialSettings", ReaderSettings["SerialSettings"]);
            }
            if (mySerialSetings != null)
            {
                // An entry that fails to convert is skipped without notice.
                foreach (SerialPortConfigElement myConfigItem in mySerialSetings.serialportCollection)
                {
                    try
                    {
                        SerialPortSettingsDialogDevice deviceMapping = new SerialPortSettingsDialogDevice(myConfigItem.COMPortName,
                                                           myConfigItem.SerialPortBaudRate,
                                                           myConfigItem.SerialPortDataBits,
                                                            myConfigItem.SerialPortHandshake,
                                                            myConfigItem.SerialPortParity,
                                                            myConfigItem.SerialPortStopBits,
                                                            myConfigItem.deviceautoload,
                                                            myConfigItem.Name,
                                                            false);
                        myCollection.Add(deviceMapping);
                    }
                    catch { }
                }
            }

            foreach (string myConfigItem in TargetSerialPort.PortNamesArray)
            {
                try
                {
                    // Example: port "COM3" is listed with Name "COM3", 9600 baud, 8 data bits,
                    // handshake "None", parity "None", stop bits "One" and UnInitilized true.
                    // These strings parse as System.IO.Ports enum names in TestForm.
                    SerialPortSettingsDialogDevice NotfoundDevice = new SerialPortSettingsDialogDevice(myConfigItem,
                                                       9600,
                                                       8,
                                                       "None",
                                                       "None",
                                                       "One",
                                                       false,
                                                       myConfigItem,
                                                       true);
                    myCollection.Add(NotfoundDevice);
                }
                catch { }
            }
        }

        /// <summary>
        ///   Initializes the <see cref="PcSerial"/> class.
        ///   This allows the child <see cref="Control"/> to be anchored to a given owner.
        /// </summary>
        /// <param name="owner">
        ///   The owner of this instance or null, if the owner should be automatically detected.
        /// </param>
        protected void InitializePcSerial(Window owner)
        {

            // CreateContainer always returns a window, so Container is not null below.
            this.Container = this.CreateContainer();

            Rect? ownerRect = null;

            // Centers on the owner by hand. Without an owner, CenterOwner is set and the method
            // returns early.
            if ((this.Container != null) && (this.Container.Owner != null))
            {
                ownerRect = new Rect(this.Container.Owner.Left, this.Container.Owner.Top, this.Container.Owner.Width, this.Container.Owner.Height);
            }
            else
            {
                this.Container.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                return;
            }

            if ((this.Container != null) && (ownerRect != null))
            {
                // Example: owner Top 100, owner Height 600 and dialog Height 200 give Top = 100 +
                // 300 - 100 = 300. Left is derived the same way from the widths.
                this.Container.Top = ownerRect.Value.Y + (ownerRect.Value.Height / 2) - (this.Container.Height / 2);
                this.Container.Left = ownerRect.Value.X + (ownerRect.Value.Width / 2) - (this.Container.Width / 2);
            }

            this.Container.ShowInTaskbar = false;
        }

        /// <summary>
        /// Creates a container window for the dialog.
        /// </summary>
        /// <returns>Returns the newly created instance of <see cref="Window"/>.</returns>
        private Window CreateContainer()
        {
            // The control becomes the window's content. AllowsTransparency with a transparent
            // background leaves the visible frame to the template.
            Window retValue = new Window()
            {
                AllowsTransparency = true,
                Background = Brushes.Transparent,
                Content = this
            };

            var owner = ResolveOwner();

            if (owner != null)
            {
                // ResolveOwner already returns a Window, and GetWindow returns that same window.
                retValue.Owner = Window.GetWindow(owner);
            }

            retValue.ShowInTaskbar = false;
            retValue.SizeToContent = SizeToContent.WidthAndHeight;
            retValue.ResizeMode = ResizeMode.NoResize;
            retValue.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Must stay None: WPF throws when a window with AllowsTransparency set to true uses
            // any other style.
            retValue.WindowStyle = WindowStyle.None;

            return retValue;
        }

        /// <summary>
        /// Attempts to resolve which <see cref="FrameworkElement"/> to focus on for this instance.
        /// Defaults to the active window, otherwise the first window available.
        /// </summary>
        /// <returns>
        /// Instance of <see cref="FrameworkElement"/>.
        /// </returns>
        private static FrameworkElement ResolveOwner()
        {
            // Returns null when there is no WPF Application; the dialog then has no owner.
            FrameworkElement retValue = null;

            if (Application.Current != null)
            {
                foreach (Window window in Application.Current.Windows)
                {
                    if (window.IsActive)
                    {
                        retValue = window;
                        break;
                    }
                }
            }

            // no active window, default to first one found
            if (retValue == null && Application.Current != null && Application.Current.Windows.Count > 0)
            {
                // This is the first entry of the application's window collection, not necessarily
                // the main window.
                retValue = Application.Current.Windows[0];
            }

            return retValue;
        }
    }
}
