using System.Security.Cryptography;
using Elledor.Tags;

namespace Elledor.Tags.IO
{
    /// <summary>
    /// Provides options for writing tag data.
    /// </summary>
    public sealed class TagWriteOptions
    {
        /// <summary>
        /// When set, no stream header is written before the tag data.
        /// </summary>
        public bool NoStreamHeader { get; set; }

        /// <summary>
        /// Instructs writer to write length at the tag beginning when writing tag data.
        /// </summary>
        public bool WriteLength { get; set; }

        /// <summary>
        /// Gets or sets the hash algorithm to use.
        /// </summary>
        public HashAlgorithm HashAlgorithm { get; set; }
    }
}
