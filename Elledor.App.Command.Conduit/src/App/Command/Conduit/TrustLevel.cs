namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// The TrustLevel enumeration indicates how far a person's identity can be trusted.
    /// </summary>
    public enum TrustLevel
    {
        /// <summary>
        /// None sits below Low at minus one, so comparisons by value rank a person without trust
        /// lowest.
        /// </summary>
        None = -1,
        Low = 0,
        Medium = 1,
        High = 2,
    }
}
