/*
 * Counts down a whole number of minutes on a Windows Forms timer that ticks once a minute.
 * TimerStateChanged fires as the countdown moves from Started through the first and second warning
 * thresholds to Ended, or to Aborted when stopped early, and TimeRemainingChanged fires after
 * every tick. Tick is raised through the Windows message loop of the thread that created the
 * timer. Start resets the countdown, so an ended or aborted timer can run again; after Dispose,
 * Start and Stop throw ObjectDisposedException.
 */
using System;
namespace Elledor.App.Command.Timers {
    public class CommandTimer : IDisposable {
        public event CommandTimerEventHandler TimerStateChanged;
        public event CommandTimerEventHandler TimeRemainingChanged;

        private System.Windows.Forms.Timer _timer;

        public CommandTimer(int id, int time, string name) {
            State = TimerState.Initialized;

            Id = id;
            // A zero or negative time such as -5 becomes a one-minute countdown, so TimeRemaining
            // never starts at zero.
            Time = time < 1 ? 1 : time;
            TimeRemaining = Time;
            Name = name == null ? "Master" : name;

            _timer = new System.Windows.Forms.Timer();
            // Because of this interval, Time, TimeRemaining and both warning times count minutes.
            _timer.Interval = 60 * 1000; // 1 minute
            _timer.Tick += new EventHandler(TimerTicked);
        }

        /// <summary>
        /// The finalizer passes false, which releases nothing; only an explicit Dispose unhooks and
        /// disposes the Forms timer.
        /// </summary>
        ~CommandTimer() { Dispose(false); }

        #region Methods

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Setting _timer to null marks the object disposed, and the null check makes a second
        /// Dispose do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(disposing) {
                if(_timer != null) {
                    _timer.Tick -= new EventHandler(TimerTicked);
                    _timer.Dispose();
                    _timer = null;

                    TimerStateChanged = null;
                    TimeRemainingChanged = null;
                }
            }
        }

        #endregion

        #region Properties

        public int Id { get; private set; }
        public bool Mute { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public TimerState State { get; private set; }
        /// <summary>
        /// Both thresholds default to 0, which keeps TimerTicked from ever raising either warning.
        /// </summary>
        public int FirstWarningTime { get; set; }
        public int SecondWarningTime { get; set; }
        public int Time { get; private set; }
        public int TimeRemaining { get; private set; }

        #endregion

        #region Methods
        public void Start() {
            if(_timer == null)
                throw new ObjectDisposedException(typeof(CommandTimer).ToString());

            // Start on a running timer does nothing, so the countdown is not reset and no event
            // fires.
            if(!_timer.Enabled) {
                TimeRemaining = Time;
                
                // State changes before the timer is enabled, so handlers see Started before any
                // tick.
                UpdateState(TimerState.Started);
                _timer.Enabled = true;
            }
        }

        public void Stop() {
            if(_timer == null)
                throw new ObjectDisposedException(typeof(CommandTimer).ToString());

            if(_timer.Enabled) {
                // Stopping a running timer reports Aborted; a countdown that reached zero already
                // disabled itself in TimerTicked, so Stop leaves it Ended.
                _timer.Enabled = false;

                // Clear the state automatically
                if(State != TimerState.Ended)
                    UpdateState(TimerState.Aborted);
            }
        }

        #region Helper Methods

        /// <summary>
        /// Raises the event only on a real change; State already holds the new value and the args
        /// carry the old one.
        /// </summary>
        private void UpdateState(TimerState state) {
            if(State != state) {
                TimerState currState = State;
                State = state;

                if(TimerStateChanged != null)
                    TimerStateChanged.Invoke(this, new CommandTimerEventArgs(this, currState));
            }
        }

        /// <summary>
        /// With Time 10, FirstWarningTime 5 and SecondWarningTime 2, ticks leaving 9 to 6 keep
        /// Started, 5 switches to FirstWarning, 2 switches to SecondWarning, and 0 disables the
        /// timer and sets Ended.
        /// </summary>
        private void TimerTicked(object sender, EventArgs e) {
            TimeRemaining -= 1;

            if(TimeRemaining <= 0) {
                // Timer countdown has ended
                _timer.Enabled = false;
                UpdateState(TimerState.Ended);
            }
            else if(0 < TimeRemaining && TimeRemaining <= SecondWarningTime) {
                // Timer remaining time has entered the second warning time
                UpdateState(TimerState.SecondWarning);
            }
            else if(SecondWarningTime < TimeRemaining && TimeRemaining <= FirstWarningTime) {
                // Timer remaining time has entered the first warning time
                UpdateState(TimerState.FirstWarning);
            }

            // Raised after any state change from this tick, so the args carry the current state
            // rather than the previous one.
            if(TimeRemainingChanged != null)
                TimeRemainingChanged.Invoke(this, new CommandTimerEventArgs(this, State));
        }

        #endregion

        #endregion
    }
}
