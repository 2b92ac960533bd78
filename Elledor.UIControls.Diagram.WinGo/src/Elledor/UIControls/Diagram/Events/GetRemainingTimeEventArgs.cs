using System;

namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// Asks the host for the time left on the timer of an entity; the handler fills TimeRemaining
    /// (minutes) and leaves it unchanged when there is no timer.
    /// </summary>
    public class GetRemainingTimeEventArgs : EventArgs
    {
        public int TraxID { get; set; }
        public int TimeRemaining { get; set; }
    }
}
