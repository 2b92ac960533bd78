using Elledor.Tags;

namespace Elledor.Tags.IO
{
    /// <summary>
    /// Represents reading attempt result.
    /// </summary>
    public sealed class TagReadResult
    {
        /// <summary>
        /// Gets or sets the reading result code.
        /// </summary>
        public ReadResultCode ResultCode { get; set; }

        /// <summary>
        /// Gets or sets the tag that was read.
        /// </summary>
        public Tag Tag { get; set; }

        /// <summary>
        /// Gets or sets the verification result.
        /// </summary>
        public SignatureResult Verified { get; set; }
    }
}
