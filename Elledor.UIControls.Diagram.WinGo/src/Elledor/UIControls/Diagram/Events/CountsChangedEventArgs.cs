using System;

namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// Carries the on-scene PAR counts after the diagram changed.
    /// </summary>
    public class CountsChangedEventArgs : EventArgs
    {
        public ParCounts ParCounts { get; set; }
    }
}
