using System;

namespace Elledor.Common.ScanHandling
{
    /// <summary>
    /// Base for scan events whose handlers can set Handled to mark the event as dealt with.
    /// </summary>
    public class HandledEventArgs : EventArgs
    {
        /// <summary>
        /// Get or set whether the Barcode event has been handled by the user
        /// </summary>
        public bool Handled { get; set; }
    }
}
