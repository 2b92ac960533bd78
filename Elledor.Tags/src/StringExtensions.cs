using System;
using System.Diagnostics.CodeAnalysis;

namespace Elledor.Tags
{
    /// <summary>
    /// Provides extensions for the <see cref="string"/>
    /// class that are primarily used by this assembly.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "5")]
    public static partial class StringExtensions
    {
        /// <summary>
        /// Normalizes identifiers. Null, empty and whitespace-only input all map to null; anything
        /// else is trimmed and upper-cased with the invariant culture, so " ab " becomes "AB".
        /// </summary>
        public static string ParseIdentifier(this string source)
        {
            return source.ParseIdentifier(s => s.ToUpperInvariant());
        }
    }
}
