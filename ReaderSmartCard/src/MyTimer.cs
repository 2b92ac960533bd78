using System;
using System.Threading;

namespace Elledor.Scanner.Reader
{
    /// <summary> Custom Timer class using System.Threading.Timer
    /// </summary>
    public class MyTimer
    {
        private object _TimerLocker = new object();
        private System.Threading.Timer _Timer = null;
        private MyTimerTickEventHandler _Tick = null;
        /// <summary> Occurs each time the timer fires while it is running.
        /// </summary>
        public event MyTimerTickEventHandler Tick
        {
            add
            {
                MyTimerTickEventHandler oldHandler;
                MyTimerTickEventHandler newHandler;
                do
                {
                    // Lock-free add: re-read the current delegate and retry until no other thread
                    // has swapped it in between, so concurrent subscribers are never lost.
                    oldHandler = _Tick;
                    newHandler = (MyTimerTickEventHandler)Delegate.Combine(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this._Tick, newHandler, oldHandler) != oldHandler);
            }
            remove
            {
                MyTimerTickEventHandler oldHandler;
                MyTimerTickEventHandler newHandler;
                do
                {
                    // Same retry loop as add, so a concurrent add or remove is not overwritten.
                    oldHandler = _Tick;
                    newHandler = (MyTimerTickEventHandler)Delegate.Remove(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this._Tick, newHandler, oldHandler) != oldHandler);
            }
        }
        private bool _Run = false;
        private int _StartMilliseconds = 0;
        private int _IntervalMilliseconds;
        /// <summary> MyTimer class default constructor.
        /// </summary>
        public MyTimer() : this(String.Empty, 0, 1000) { }
        /// <summary> MyTimer object finalizer.
        /// </summary>
        ~MyTimer()
        {
            // Runs on the finalizer thread; the lock keeps this from racing a callback or
            // Start/Stop that still holds the timer.
            lock (_TimerLocker)
            {
                if (_Timer != null)
                {
                    _Timer.Dispose();
                    _Timer = null;
                }
            }
        }
        private string _Name = string.Empty;
        /// <summary>
        /// 1. name                     the name of the timer.
        /// 2. startMilliseconds        the amount of delay before starting the timer.
        /// 3. intervalMilliseconds     the amount of delay between timer event ticks.
        /// </summary>
        public MyTimer(string name, int startMilliseconds, int intervalMilliseconds)
        {
            Name = name;
            StartMilliseconds = startMilliseconds;
            IntervalMilliseconds = intervalMilliseconds;
        }
        /// <summary>
        /// Callbacks are serialized by the lock, so a tick can never overlap another tick or a
        /// Start/Stop call.
        /// </summary>
        internal void MyTimerCallBack(object state)
        {
            lock (_TimerLocker)
            {
                OnTick();
            }
        }
        private void OnTick()
        {
            // A tick already queued when StopTimer ran still arrives here; the flag makes it a
            // no-op.
            if (_Run)
            {
                //fire Tick event
                if (_Tick != null)
                {
                    MyTimerTickEventArgs e = new MyTimerTickEventArgs();
                    // A handler exception is swallowed so the timer is still re-armed below;
                    // without this one failing tick would stop polling for good.
                    try { _Tick(this, e); }
                    catch (Exception ex) { string errorMsg = ex.Message; }
                }

                // Checked again because a handler may call StopTimer during the tick; re-arming
                // then would undo the stop.
                if (_Run)
                {
                    // One-shot re-arm after the handler finishes, so the next tick comes
                    // IntervalMilliseconds after this one ends rather than at a fixed rate, and
                    // slow handlers never pile up.
                    _Timer.Change(IntervalMilliseconds, Timeout.Infinite);
                }
            }
        }
        /// <summary> Start the Timer object. 
        /// </summary>
        public void StartTimer()
        {
            lock (_TimerLocker)
            {
                if (_Timer == null)
                {
                    // Created with an infinite period so it fires once; OnTick re-arms it after
                    // each tick.
                    _Timer = new System.Threading.Timer(MyTimerCallBack, null, StartMilliseconds, Timeout.Infinite);
                }
                else
                {
                    _Timer.Change(StartMilliseconds, Timeout.Infinite);
                }
                // Set inside the lock with the arming, so a tick that fires right away sees the
                // timer as running.
                _Run = true;
            }
        }
        /// <summary> Stop the Timer object.
        /// </summary>
        public void StopTimer()
        {
            lock (_TimerLocker)
            {
                if (_Timer != null)
                {
                    // Disarms without disposing so StartTimer can re-arm the same timer.
                    _Timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                _Run = false;
            }
        }
        /// <summary> 0 - 60,000 milliseconds of delay allowed before firing the start of timer.
        /// </summary>
        public int StartMilliseconds
        {
            get { return _StartMilliseconds; }
            set
            {
                // Out-of-range values are ignored silently and the previous value is kept; the
                // default is 0.
                if (value >= 0 && value <= 60000)
                {
                    _StartMilliseconds = value;
                }
            }
        }
        /// <summary> 1 - 60,000 milliseconds of delay allowed before firing the next timer event tick.
        /// </summary>
        public int IntervalMilliseconds
        {
            get { return _IntervalMilliseconds; }
            set
            {
                // Out-of-range values are ignored silently; 0 is rejected because it would re-arm
                // with no delay.
                if (value >= 1 && value <= 60000)
                {
                    _IntervalMilliseconds = value;
                }
            }
        }
        /// <summary> Get/set the name of the MyTimer object.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            private set { _Name = value; }
        }
    }
}
