/*
 * Event signature, arguments and states that CommandTimer reports.
 */
using System;

namespace Elledor.App.Command.Timers {
    public delegate void CommandTimerEventHandler(object sender, CommandTimerEventArgs e);

    public class CommandTimerEventArgs : EventArgs {
        public CommandTimerEventArgs(CommandTimer source, TimerState previousState) {
            Timer = source;
            PreviousState = previousState;
        }

        public CommandTimer Timer { get; private set; }
        /// <summary>
        /// For TimerStateChanged this is the state before the change; for TimeRemainingChanged
        /// CommandTimer passes its current state.
        /// </summary>
        public TimerState PreviousState { get; private set; }
    }

    public enum TimerState {
        Initialized,
        Started,
        FirstWarning,
        SecondWarning,
        Ended,
        Aborted
    }
}
