namespace Elledor.PIV
{
    /// <summary>
    /// Enumerated type for the card applet or type.
    /// </summary>
    public enum SmartcardApplet
    {
        /// <summary>
        /// Unspecified is zero, so a default value names no applet.
        /// </summary>
        Unspecified = 0,
        PIV,
        TWIC,
        CHUID,
    }
}
