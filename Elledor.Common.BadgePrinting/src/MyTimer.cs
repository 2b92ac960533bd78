/*
 * Wraps a DispatcherTimer and raises its own Tick event with a MyTimerTickEventArgs carrying the
 * timer's name. StartTimer creates the underlying timer on first use and reuses it afterwards,
 * while StopTimer detaches and stops it. Each tick passes through OnTick, which drops the event
 * while a previous handler run is still in progress and swallows handler exceptions.
 */
using System;
using System.Windows.Threading;

namespace Elledor.Common.BadgePrinting
{
    class MyTimer
    {
        private DispatcherTimer _Timer = null;
        private bool _Busy = false;
        private int _StartMilliseconds = 0;
        private int _IntervalMilliseconds = 0;
        private string _Name = string.Empty;

        public delegate void MyTimerTickEventHandler(object sender, MyTimerTickEventArgs e);
        public event MyTimerTickEventHandler Tick;

        /// <summary>
        /// Defaults to an empty name, no start delay and a one-second interval.
        /// </summary>
        public MyTimer() : this(string.Empty, 0, 1000)
        {
        }

        public MyTimer(string name, int startMilliseconds, int intervalMilliseconds)
        {
            Name = name;
            StartMilliseconds = startMilliseconds;
            IntervalMilliseconds = intervalMilliseconds;
        }

        ~MyTimer()
        {
            if (_Timer != null)
            {
                _Timer = null;
            }
        }

        /// <summary>
        /// A lock alone would not stop a nested tick on the same thread, since Monitor locks are
        /// reentrant. The _Busy flag is what drops a tick arriving while a handler is still
        /// running, for instance when a handler pumps the dispatcher.
        /// </summary>
        private void OnTick()
        {
            if (Tick != null)
            {
                lock (this)
                {
                    if (!_Busy)
                    {
                        _Busy = true;
                        MyTimerTickEventArgs e = new MyTimerTickEventArgs(Name);
                        try
                        {
                            Tick(this, e);
                        }
                        catch (Exception)
                        {
                        }
                        // This line is also reached after any Exception from a handler, because
                        // the catch swallows it, so a throwing handler does not block later ticks.
                        _Busy = false;
                    }
                }
            }
        }

        public void StartTimer()
        {
            if (_Timer == null)
            {
                _Timer = new DispatcherTimer();
                _Timer.Interval = new TimeSpan(0, 0, 0, 0, IntervalMilliseconds);
                _Timer.Tick += _Timer_Tick;
                _Timer.Start();
            }
            else
            {
                // Reapplies IntervalMilliseconds, so a changed interval takes effect only on the
                // next StartTimer call.
                _Timer.Interval = new TimeSpan(0, 0, 0, 0, IntervalMilliseconds);
                // Remove any existing subscription first so the handler is attached only once.
                _Timer.Tick -= _Timer_Tick;
                _Timer.Tick += _Timer_Tick;
                _Timer.Start();
            }
        }

        private void _Timer_Tick(object sender, EventArgs e)
        {
            OnTick();
        }

        public void StopTimer()
        {
            if (_Timer != null)
            {
                _Timer.Interval = new TimeSpan(0, 0, 0, 0, 0 /* Milliseconds */);
                // Detaching here is why StartTimer re-adds the handler when it reuses the existing
                // timer.
                _Timer.Tick -= _Timer_Tick;
                _Timer.Stop();
            }
        }

        public int StartMilliseconds
        {
            get { return _StartMilliseconds; }

            set {
                // Values outside 0 to 60000 are ignored silently, and the previous value stays.
                if (value >= 0 && value <= 60000)
                        _StartMilliseconds = value;
            }
        }

        public int IntervalMilliseconds
        {
            get { return _IntervalMilliseconds; }

            set
            {
                // Values outside 1 to 60000 are ignored; for example, passing 0 to the constructor
                // leaves the field at its initial 0.
                if (value >= 1 && value <= 60000)
                    _IntervalMilliseconds = value;
            }
        }

        public string Name
        {
            get { return _Name; }

            private set { _Name = value; }
        }
    }
}
