using Elledor.Tags;

namespace Elledor.Tags.IO
{
    /// <summary>
    /// Provides options for reading tag data.
    /// </summary>
    public sealed class TagReadOptions
    {
        /// <summary>
        /// Controls how the stream header is handled when tag data is read.
        /// </summary>
        public StreamHeaderMode HeaderMode { get; set; }
    }
}
