/*
 * Holds the latest known state of one device and raises PropertyChanged when most of its
 * properties change. ApplyUpdate reads a Log element into the object. CreateUpdate writes the
 * state back out as a Log element in the same attribute and element layout, with flags as
 * two-digit hex and numbers padded to four digits. Equality and hashing are based on Name alone.
 * GraceDeviceFlags holds the eight status values. The XElementExtensions helpers turn a missing or
 * malformed node into an InvalidDataException.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Linq;
namespace Elledor.App.GraceInterface
{
    public class GraceDeviceState : INotifyPropertyChanged
    {
        private string _GroupID;
        public string GroupID { get { return _GroupID; } set { _GroupID = value; OnPropertyChanged("GroupID"); } }
        private string _UserID;
        public string UserID { get { return _UserID; } set { _UserID = value; OnPropertyChanged("UserID"); } }
        private DateTime _LastUpdate;
        public DateTime LastUpdate { get { return _LastUpdate; } set { _LastUpdate = value; OnPropertyChanged("LastUpdate"); } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; OnPropertyChanged("Name"); } }
        private int _Location;
        public int Location { get { return _Location; } set { _Location = value; OnPropertyChanged("Location"); } }
        private string _LocationName;
        public string LocationName { get { return _LocationName; } set { _LocationName = value; OnPropertyChanged("LocationName"); } }
        private string _LocationDescription;
        public string LocationDescription { get { return _LocationDescription; } set { _LocationDescription = value; OnPropertyChanged("LocationDescription"); } }
        private int _Temperature;
        public int Temperature { get { return _Temperature; } set { _Temperature = value; OnPropertyChanged("Temperature"); } }
        private int _Pressure;
        public int Pressure { get { return _Pressure; } set { _Pressure = value; OnPropertyChanged("Pressure"); } }
        private int _PressureTimeLeft;
        public int PressureTimeLeft { get { return _PressureTimeLeft; } set { _PressureTimeLeft = value; OnPropertyChanged("PressureTimeLeft"); } }
        private GraceDeviceFlags _Flags;
        public GraceDeviceFlags Flags { get { return _Flags; } set { _Flags = value; OnPropertyChanged("Flags"); } }
        private Guid _DeviceStatusID;
        /// <summary>
        /// Unlike the other setters, this one raises no PropertyChanged.
        /// </summary>
        public Guid DeviceStatusID { get { return _DeviceStatusID; } set { _DeviceStatusID = value; } }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is read twice, so a subscriber that detaches between the check and the call
        /// could cause a NullReferenceException.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Flags starts non-null so that ApplyUpdate can set individual flags on a new instance.
        /// </summary>
        public GraceDeviceState()
        {
            Flags = new GraceDeviceFlags();
        }

        /// <summary>
        /// Copies every property except DeviceStatusID, and each setter raises PropertyChanged even
        /// when the value is unchanged.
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

            // The reference is copied, so both states then share one GraceDeviceFlags, and a later
            // flag change through either one shows in both.
            Flags = gds.Flags;
        }

        /// <summary>
        /// Group, UserID, Name, Date and Time are required attributes; every child element is
        /// optional, and when one is missing the current value is kept.
        /// </summary>
        public void ApplyUpdate(XElement log)
        {
            // Setters run one by one, so an exception from a later parse leaves the properties set
            // so far in place.
            GroupID = log.GetStringAttribute("Group");
            UserID = log.GetStringAttribute("UserID");
            Name = log.GetStringAttribute("Name");

            // Date and Time are joined and parsed with Convert.ToDateTime under the invariant
            // culture, matching the month-first formats CreateUpdate writes. "03/04/2024" plus
            // "01:05:00 PM" reads as March 4 on every machine.
            String dateString = log.GetStringAttribute("Date");
            String timeString = log.GetStringAttribute("Time");
            LastUpdate = Convert.ToDateTime(dateString + " " + timeString, CultureInfo.InvariantCulture);

            XElement online = log.Element("Online");
            // Each flag is cast from a hex byte without a range check, for example "02" becomes
            // (OnlineStatus)2.
            if (online != null)
                Flags.Online = (OnlineStatus)online.GetBinaryValue();
            XElement alarm = log.Element("Alarm");
            if (alarm != null)
                Flags.Alarm = (AlarmStatus)alarm.GetBinaryValue();

            XElement evac = log.Element("Evac");
            if (evac != null)
                Flags.Evac = (EvacStatus)evac.GetBinaryValue();

            XElement par = log.Element("PAR");
            if (par != null)
                Flags.Par = (ParStatus)par.GetBinaryValue();

            XElement autoPar = log.Element("AutoPAR");
            if (autoPar != null)
                Flags.AutoPar = (AutoParStatus)autoPar.GetBinaryValue();

            XElement rollCall = log.Element("RollCall");
            if (rollCall != null)
                Flags.RollCall = (RollCallStatus)rollCall.GetBinaryValue();

            XElement temperatureAlarm = log.Element("TemperatureAlarm");
            if (temperatureAlarm != null)
                Flags.TemperatureAlarm = (TemperatureAlarmStatus)temperatureAlarm.GetBinaryValue();

            XElement pressureAlarm = log.Element("PressureAlarm");
            if (pressureAlarm != null)
                Flags.PressureAlarm = (PressureAlarmStatus)pressureAlarm.GetBinaryValue();

            XElement location = log.Element("Location");
            if (location != null)
                Location = location.GetNumericValue();

            XElement temperature = log.Element("Temperature");
            if (temperature != null)
                Temperature = temperature.GetNumericValue();

            XElement pressure = log.Element("Pressure");
            if (pressure != null)
                Pressure = pressure.GetNumericValue();

            var ptl = log.Element("PressureTimeLeft");
            if (ptl != null)
                PressureTimeLeft = ptl.GetNumericValue();

            var locationName = log.Element("LocationName");
            if (locationName != null)
                LocationName = locationName.Value;

            var locationDescription = log.Element("LocationDescription");
            if (locationDescription != null)
                LocationDescription = locationDescription.Value;

            // Guid.Parse throws FormatException here rather than InvalidDataException.
            var ds = log.Element("DeviceStatusID");
            if (ds != null)
                DeviceStatusID = Guid.Parse(ds.Value);
        }

        public XElement CreateUpdate()
        {
            // Time is written as 12-hour with AM/PM, so 13:05:00 on 4 March 2024 becomes Date
            // "03/04/2024" and Time "01:05:00 PM". Each flag is written as two hex digits, for
            // example 10 gives "0A". A Location of 7 becomes "0007" and -5 becomes "-0005". A null
            // LocationName or LocationDescription adds no element. GroupID, UserID and Name must
            // not be null, because XAttribute rejects a null value.
            return new XElement("Log",
                new XAttribute("Date", LastUpdate.ToString("MM/dd/yyyy", DateTimeFormatInfo.InvariantInfo)),
                new XAttribute("Time", LastUpdate.ToString("hh:mm:ss tt", DateTimeFormatInfo.InvariantInfo)),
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
                LocationName == null ? null : new XElement("LocationName", LocationName),
                LocationDescription == null ? null : new XElement("LocationDescription", LocationDescription),
                new XElement("Temperature", Temperature.ToString("0000")),
                new XElement("Pressure", Pressure.ToString("0000")),
                new XElement("PressureTimeLeft", PressureTimeLeft.ToString("0000")),
                new XElement("DeviceStatusID", DeviceStatusID.ToString())
                );
        }

        /// <summary>
        /// Two distinct instances are equal when their Names match, so two states that both have a
        /// null Name are equal, whatever their IDs.
        /// </summary>
        public static bool operator ==(GraceDeviceState lhs, GraceDeviceState rhs)
        {
            var returnValue = false;

            //Perform Reference Equals because an equals would call this function again and create an endless loop.
            if (Object.ReferenceEquals(lhs, rhs))
                returnValue = true;
            else if ((object)lhs == null || (object)rhs == null)
                returnValue = false;
            else if (lhs.Name == rhs.Name)
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Mirrors operator == case by case so that the two operators always give opposite results.
        /// </summary>
        public static bool operator !=(GraceDeviceState lhs, GraceDeviceState rhs)
        {
            var returnValue = false;

            //Perform Reference Equals because an equals would call this function again and create an endless loop.
            if (Object.ReferenceEquals(lhs, rhs))
                returnValue = false;
            else if ((object)lhs == null || (object)rhs == null)
                returnValue = true;
            else if (lhs.Name != rhs.Name)
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Non-GraceDeviceState arguments, including null, give false; otherwise the result is
        /// operator ==, which compares Names.
        /// </summary>
        public override bool Equals(object obj)
        {
            var returnValue = false;

            var other = obj as GraceDeviceState;
            if (other != null && this == other)
                returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Hashes Name only, to agree with Equals; a null Name hashes the same as an empty one.
        /// </summary>
        public override int GetHashCode()
        {
            return (_Name ?? String.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// Setting a flag raises PropertyChanged here, not on the owning GraceDeviceState, unless the
    /// whole Flags object is replaced.
    /// </summary>
    public class GraceDeviceFlags : INotifyPropertyChanged
    {
        private OnlineStatus _Online;
        public OnlineStatus Online { get { return _Online; } set { _Online = value; OnPropertyChanged("Online"); } }
        private AlarmStatus _Alarm;
        public AlarmStatus Alarm { get { return _Alarm; } set { _Alarm = value; OnPropertyChanged("Alarm"); } }
        private EvacStatus _Evac;
        public EvacStatus Evac { get { return _Evac; } set { _Evac = value; OnPropertyChanged("Evac"); } }
        private ParStatus _Par;
        public ParStatus Par { get { return _Par; } set { _Par = value; OnPropertyChanged("Par"); } }
        private AutoParStatus _AutoPar;
        public AutoParStatus AutoPar { get { return _AutoPar; } set { _AutoPar = value; OnPropertyChanged("AutoPar"); } }
        private RollCallStatus _RollCall;
        public RollCallStatus RollCall { get { return _RollCall; } set { _RollCall = value; OnPropertyChanged("RollCall"); } }
        private TemperatureAlarmStatus _TemperatureAlarm;
        public TemperatureAlarmStatus TemperatureAlarm { get { return _TemperatureAlarm; } set { _TemperatureAlarm = value; OnPropertyChanged("TemperatureAlarm"); } }
        private PressureAlarmStatus _PressureAlarm;
        public PressureAlarmStatus PressureAlarm { get { return _PressureAlarm; } set { _PressureAlarm = value; OnPropertyChanged("PressureAlarm"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public GraceDeviceFlags()
        {

        }
    }

    /// <summary>
    /// Every helper throws System.IO.InvalidDataException that names the missing or bad item, which
    /// GraceConnection relies on to reject malformed messages.
    /// </summary>
    public static class XElementExtensions
    {
        /// <summary>
        /// Only direct children are searched, so a matching name deeper in the tree is not found.
        /// </summary>
        public static XElement GetElement(this XElement parent, string name)
        {
            var element = parent.Element(name);
            if (element == null)
                throw new System.IO.InvalidDataException(name + " not found in " + parent.Name.LocalName);

            return element;
        }

        public static String GetStringAttribute(this XElement parent, String name)
        {
            var attribute = parent.Attribute(name);
            if (attribute == null)
                throw new System.IO.InvalidDataException("Attribute " + name + " not found in " + parent.Name.LocalName);

            return attribute.Value;
        }

        /// <summary>
        /// Exact "MM/dd/yyyy", so "3/4/2024" fails and "03/04/2024" parses as 4 March.
        /// </summary>
        public static DateTime GetDateAttribute(this XElement parent, String name)
        {
            var str = parent.GetStringAttribute(name);
            DateTime dt;
            if (!DateTime.TryParseExact(str, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                throw new System.IO.InvalidDataException("Could not parse date: " + str);

            return dt;
        }

        /// <summary>
        /// "hh" is 12-hour, so "13:05:00 PM" fails; "01:05:00 PM" returns a TimeSpan of 13:05:00.
        /// </summary>
        public static TimeSpan GetTimeAttribute(this XElement parent, String name)
        {
            var str = parent.GetStringAttribute(name);
            DateTime dt;
            if (!DateTime.TryParseExact(str, "hh:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                throw new System.IO.InvalidDataException("Could not parse time: " + str);

            return dt.TimeOfDay;
        }

        /// <summary>
        /// Hex without a "0x" prefix: "0A" gives 10, "FF" gives 255, and "100" fails because it is
        /// larger than a byte.
        /// </summary>
        public static byte GetBinaryValue(this XElement element)
        {
            var str = element.Value;
            byte value;
            if (!byte.TryParse(str, System.Globalization.NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                throw new System.IO.InvalidDataException("Could not parse two-digit hex string: " + str);

            return value;
        }

        /// <summary>
        /// Decimal under the current culture with default integer styles, so "0007" gives 7,
        /// "-0005" gives -5, and surrounding whitespace is allowed.
        /// </summary>
        public static int GetNumericValue(this XElement element)
        {
            var str = element.Value;
            int number;
            if (!int.TryParse(str, out number))
                throw new System.IO.InvalidDataException("Could not parse integer: " + str);
            return number;
        }
    }
}
