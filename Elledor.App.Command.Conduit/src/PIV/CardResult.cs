namespace Elledor.PIV
{
    /// <summary>
    /// Multiple checks are run against the smart card when we attempt to read it in order to determine if our reading
    /// procedures can be trusted and conform to government specifications. An instance of this class represents the
    /// overall result of these checks.
    /// </summary>
    public enum CardResult
    {
        /// <summary>
        /// The checks have finished and the card is not in accordance with government specifications in some way.
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// The checks have finished and the card has at least one issue that doesn't prevent us from successfully using the card
        /// but still should be noted and tracked.
        /// </summary>
        ValidWithWarnings,
        /// <summary>
        /// All checks have finished and the card is in full accordance with government specifications.
        /// </summary>
        Valid
    }
}
