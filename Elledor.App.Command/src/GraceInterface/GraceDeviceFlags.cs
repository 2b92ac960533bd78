/*
 * Holds eight status values for one device. Each value has a backing field and a property whose
 * setter stores the value and then raises PropertyChanged with that property's name. Setters raise
 * the event on every assignment, even when the value is unchanged, so listeners see each write and
 * not only real changes.
 */
namespace Elledor.App.GraceInterface
{
    public class GraceDeviceFlags : System.ComponentModel.INotifyPropertyChanged
    {
        public GraceDeviceFlags()
        { }

        private OnlineStatus _Online;
        public OnlineStatus Online
        {
            get { return _Online; }
            set { _Online = value; OnPropertyChanged("Online"); }
        }

        private AlarmStatus _Alarm;
        public AlarmStatus Alarm
        {
            get { return _Alarm; }
            set { _Alarm = value; OnPropertyChanged("Alarm"); }
        }

        private EvacStatus _Evac;
        public EvacStatus Evac
        {
            get { return _Evac; }
            set { _Evac = value; OnPropertyChanged("Evac"); }
        }

        private ParStatus _Par;
        public ParStatus Par
        {
            get { return _Par; }
            set { _Par = value; OnPropertyChanged("Par"); }
        }

        private AutoParStatus _AutoPar;
        public AutoParStatus AutoPar
        {
            get { return _AutoPar; }
            set { _AutoPar = value; OnPropertyChanged("AutoPar"); }
        }

        private RollCallStatus _RollCall;
        public RollCallStatus RollCall
        {
            get { return _RollCall; }
            set { _RollCall = value; OnPropertyChanged("RollCall"); }
        }

        private TemperatureAlarmStatus _TemperatureAlarm;
        public TemperatureAlarmStatus TemperatureAlarm
        {
            get { return _TemperatureAlarm; }
            set { _TemperatureAlarm = value; OnPropertyChanged("TemperatureAlarm"); }
        }

        private PressureAlarmStatus _PressureAlarm;
        public PressureAlarmStatus PressureAlarm
        {
            get { return _PressureAlarm; }
            set { _PressureAlarm = value; OnPropertyChanged("PressureAlarm"); }
        }

        /// <summary>
        /// Raises the event only when at least one handler is attached. Handlers run synchronously
        /// on the thread that called the setter, before that setter returns.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Listeners subscribe to this instance only. A GraceDeviceState that replaces its Flags
        /// object does not carry these subscriptions over to the new instance.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

}
