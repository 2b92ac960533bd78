namespace Elledor.UIControls.Windows.Forms
{
    /// <summary>
    /// Valid server protocols.
    /// </summary>
    public enum ServerProtocol
    {
        /// <summary>
        /// Unknown protocol.
        /// </summary>
        unknown,
        /// <summary>
        /// Hypertext transfer protocol.
        /// </summary>
        http,
        /// <summary>
        /// Secure hypertext transfer protocol.
        /// </summary>
        https
    }
}
