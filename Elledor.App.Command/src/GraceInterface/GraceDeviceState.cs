/*
 * Keeps the last known state of one device: identity, location, temperature and pressure readings,
 * and a GraceDeviceFlags object. Every setter except DeviceStatusID raises PropertyChanged.
 * ApplyUpdate reads a "Log" XML element into the object, CreateUpdate writes one in the same
 * shape, and Update copies the properties of another instance. Equality and the hash code depend
 * only on Name, so two states with the same Name count as equal whatever their other values.
 */
using System;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface
{
    public class GraceDeviceState : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Flags is created here so ApplyUpdate can set flag members without a null check. If Flags
        /// is later set to null, ApplyUpdate throws as soon as the log holds a flag element.
        /// </summary>
        public GraceDeviceState()
        {
            Flags = new GraceDeviceFlags();
        }

        private string _GroupID;
        public string GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; OnPropertyChanged("GroupID"); }
        }

        private string _UserID;
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; OnPropertyChanged("UserID"); }
        }

        private DateTime _LastUpdate;
        public DateTime LastUpdate
        {
            get { return _LastUpdate; }
            set { _LastUpdate = value; OnPropertyChanged("LastUpdate"); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        private int _Location;
        public int Location
        {
            get { return _Location; }
            set { _Location = value; OnPropertyChanged("Location"); }
        }

        private string _LocationName;
        public string LocationName
        {
            get { return _LocationName; }
            set { _LocationName = value; OnPropertyChanged("LocationName"); }
        }

        private string _LocationDescription;
        public string LocationDescription
        {
            get { return _LocationDescription; }
            set { _LocationDescription = value; OnPropertyChanged("LocationDescription"); }
        }

        private int _Temperature;
        public int Temperature
        {
            get { return _Temperature; }
            set { _Temperature = value; OnPropertyChanged("Temperature"); }
        }

        private int _Pressure;
        public int Pressure
        {
            get { return _Pressure; }
            set { _Pressure = value; OnPropertyChanged("Pressure"); }
        }

        private int _PressureTimeLeft;
        public int PressureTimeLeft
        {
            get { return _PressureTimeLeft; }
            set { _PressureTimeLeft = value; OnPropertyChanged("PressureTimeLeft"); }
        }

        private GraceDeviceFlags _Flags;
        public GraceDeviceFlags Flags
        {
            get { return _Flags; }
            // Replacing Flags raises only "Flags". Handlers attached to the old GraceDeviceFlags
            // instance will not hear later changes made on the new one.
            set { _Flags = value; OnPropertyChanged("Flags"); }
        }

        private Guid _DeviceStatusID;
        public Guid DeviceStatusID
        {
            get { return _DeviceStatusID; }
            // Unlike every other property here, this setter raises no PropertyChanged.
            set { _DeviceStatusID = value; }
        }

        /// <summary>
        /// Copies every property except DeviceStatusID, raising PropertyChanged for each one. Flags
        /// is assigned by reference, so afterwards both objects share one GraceDeviceFlags, and a
        /// flag change made through either object is seen by both. A null gds throws
        /// NullReferenceException on the first line.
        /// </summary>
        public void Update(GraceDeviceState gds)
        {
            GroupID = gds.GroupID;
            UserID = gds.UserID;
            LastUpdate = gds.LastUpdate;
            Name = gds.Name;
            Location = gds.Location;
            LocationName = gds.LocationName;
            LocationDescription = gds.LocationDescription;
            Temperature = gds.Temperature;
            Pressure = gds.Pressure;
            PressureTimeLeft = gds.PressureTimeLeft;
            Flags = gds.Flags;
        }

        /// <summary>
        /// The Group, UserID, Name, Date and Time attributes are read unconditionally. Each child
        /// element is optional: when one is missing, the matching property keeps its current value.
        /// A partial log therefore updates only the values it carries.
        /// </summary>
        public void ApplyUpdate(XElement log)
        {
            GroupID = log.GetStringAttribute("Group");
            UserID = log.GetStringAttribute("UserID");
            Name = log.GetStringAttribute("Name");

            string date = log.GetStringAttribute("Date");
            string time = log.GetStringAttribute("Time");

            // Date and Time are joined with a space and parsed under the invariant culture.
            // CreateUpdate writes them in invariant "MM/dd/yyyy" and "hh:mm:ss tt", so reading
            // back gives the same day and month whatever the current culture is.
            LastUpdate = Convert.ToDateTime(date + " " + time, System.Globalization.DateTimeFormatInfo.InvariantInfo);

            XElement OnlineStatusElement = log.Element("Online");
            // Each status flag is read as one byte and cast to its enum. A value with no named
            // enum member is still stored.
            if (OnlineStatusElement != null) Flags.Online = (OnlineStatus)OnlineStatusElement.GetBinaryValue();

            XElement AlarmStatusElement = log.Element("Alarm");
            if (AlarmStatusElement != null) Flags.Alarm = (AlarmStatus)AlarmStatusElement.GetBinaryValue();

            XElement EvacStatusElement = log.Element("Evac");
            if (EvacStatusElement != null) Flags.Evac = (EvacStatus)EvacStatusElement.GetBinaryValue();

            XElement ParStatusElement = log.Element("PAR");
            if (ParStatusElement != null) Flags.Par = (ParStatus)ParStatusElement.GetBinaryValue();

            XElement AutoParStatusElement = log.Element("AutoPAR");
            if (AutoParStatusElement != null) Flags.AutoPar = (AutoParStatus)AutoParStatusElement.GetBinaryValue();

            XElement RollCallStatusElement = log.Element("RollCall");
            if (RollCallStatusElement != null) Flags.RollCall = (RollCallStatus)RollCallStatusElement.GetBinaryValue();

            XElement TemperatureAlarmStatusElement = log.Element("TemperatureAlarm");
            if (TemperatureAlarmStatusElement != null) Flags.TemperatureAlarm = (TemperatureAlarmStatus)TemperatureAlarmStatusElement.GetBinaryValue();

            XElement PressureAlarmStatusElement = log.Element("PressureAlarm");
            if (PressureAlarmStatusElement != null) Flags.PressureAlarm = (PressureAlarmStatus)PressureAlarmStatusElement.GetBinaryValue();

            // The four numbers go through GetNumericValue. LocationName and LocationDescription
            // take the raw element text, so an empty element sets an empty string, not null.
            XElement LocationElement = log.Element("Location");
            if (LocationElement != null) Location = LocationElement.GetNumericValue();

            XElement TemperatureElement = log.Element("Temperature");
            if (TemperatureElement != null) Temperature = TemperatureElement.GetNumericValue();

            XElement PressureElement = log.Element("Pressure");
            if (PressureElement != null) Pressure = PressureElement.GetNumericValue();

            XElement PressureTimeLeftElement = log.Element("PressureTimeLeft");
            if (PressureTimeLeftElement != null) PressureTimeLeft = PressureTimeLeftElement.GetNumericValue();

            XElement LocationNameElement = log.Element("LocationName");
            if (LocationNameElement != null) LocationName = LocationNameElement.Value;

            XElement LocationDescriptionElement = log.Element("LocationDescription");
            if (LocationDescriptionElement != null) LocationDescription = LocationDescriptionElement.Value;

            XElement DeviceStatusIDElement = log.Element("DeviceStatusID");
            // Guid.Parse throws FormatException on malformed text. By then every earlier property
            // has already been set, so a bad ID leaves the object partly updated.
            if (DeviceStatusIDElement != null) DeviceStatusID = Guid.Parse(DeviceStatusIDElement.Value);
        }

        /// <summary>
        /// The output round-trips through ApplyUpdate. For example, 14:05:09 on 3 July 2024 is
        /// written as Date "07/03/2024" and Time "02:05:09 PM", and reads back as the same time.
        /// Milliseconds and DateTimeKind are dropped.
        /// </summary>
        public XElement CreateUpdate()
        {
            // Flag bytes are written as two uppercase hex digits, so 10 becomes "0A". Integers are
            // padded to four digits: 7 gives "0007", -5 gives "-0005" and 12345 stays "12345". A
            // null LocationName or LocationDescription adds no element at all, so the receiver's
            // ApplyUpdate keeps its old value. A null GroupID, UserID or Name makes XAttribute
            // throw ArgumentNullException.
            return new XElement("Log",
                new XAttribute("Date", LastUpdate.ToString("MM/dd/yyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo)),
                new XAttribute("Time", LastUpdate.ToString("hh:mm:ss tt", System.Globalization.DateTimeFormatInfo.InvariantInfo)),
                new XAttribute("Group", GroupID),
                new XAttribute("UserID", UserID),
                new XAttribute("Name", Name),
                new XElement("Online", ((byte)Flags.Online).ToString("X2")),
                new XElement("Alarm", ((byte)Flags.Alarm).ToString("X2")),
                new XElement("Evac", ((byte)Flags.Evac).ToString("X2")),
                new XElement("PAR", ((byte)Flags.Par).ToString("X2")),
                new XElement("AutoPAR", ((byte)Flags.AutoPar).ToString("X2")),
                new XElement("RollCall", ((byte)Flags.RollCall).ToString("X2")),
                new XElement("TemperatureAlarm", ((byte)Flags.TemperatureAlarm).ToString("X2")),
                new XElement("PressureAlarm", ((byte)Flags.PressureAlarm).ToString("X2")),
                new XElement("Location", Location.ToString("0000")),
                (LocationName == null) ? null : new XElement("LocationName", LocationName),
                (LocationDescription == null) ? null : new XElement("LocationDescription", LocationDescription),
                new XElement("Temperature", Temperature.ToString("0000")),
                new XElement("Pressure", Pressure.ToString("0000")),
                new XElement("PressureTimeLeft", PressureTimeLeft.ToString("0000")),
                new XElement("DeviceStatusID", DeviceStatusID.ToString()));
        }

        /// <summary>
        /// Returns true for the same reference, including two nulls, and false when only one side
        /// is null. Otherwise it compares Name with ordinal, case-sensitive string equality, so two
        /// states whose Names are both null are equal.
        /// </summary>
        public static bool operator==(GraceDeviceState lhs, GraceDeviceState rhs)
        {
            bool equal = false;
            
            if(System.Object.ReferenceEquals(lhs, rhs))
                equal = true;
            else if (((object)lhs == null) || ((object)rhs == null))
                equal = false;
            else if (lhs.Name == rhs.Name)
                equal = true;

            return equal;
        }

        /// <summary>
        /// Mirrors operator== case by case, so a != b is always the negation of a == b.
        /// </summary>
        public static bool operator!=(GraceDeviceState lhs, GraceDeviceState rhs)
        {
            bool notEqual = false;

            if (System.Object.ReferenceEquals(lhs, rhs))
                notEqual = false;
            else if (((object)lhs == null) || ((object)rhs == null))
                notEqual = true;
            else if (lhs.Name != rhs.Name)
                notEqual = true;

            return notEqual;
        }

        /// <summary>
        /// Returns false for null or for any object that is not a GraceDeviceState; otherwise it
        /// defers to operator==.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool res = false;

            GraceDeviceState gds = obj as GraceDeviceState;
            if (gds != null && this == gds)
                res = true;

            return res;
        }

        /// <summary>
        /// Hashes Name, mapping null to the empty string, which stays consistent with Name-based
        /// equality. Because Name is settable, it must not change while the object is a key in a
        /// hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return (_Name ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Behaves the same as in GraceDeviceFlags: nothing is raised without handlers, and
        /// handlers run synchronously.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

}
