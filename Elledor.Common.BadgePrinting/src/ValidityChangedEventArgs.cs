// PrintSettingsControl raises ValidityChanged with this class (030's PrintBadgeForm reads e.Valid).
using System;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// Whether the printer, project and design selections are now all valid.
    /// </summary>
    public class ValidityChangedEventArgs : EventArgs
    {
        public ValidityChangedEventArgs(bool valid)
        {
            Valid = valid;
        }

        public bool Valid { get; private set; }
    }
}
