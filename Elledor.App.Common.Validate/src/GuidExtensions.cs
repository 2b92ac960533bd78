using System;

namespace Elledor.App.Common.Validate
{
    /// <summary>
    /// GUID text helpers (licence keys in 023). GetGuid with out lives here and GetGuid with ref
    /// in GuidRefExtensions, because one class cannot overload on ref/out alone.
    /// </summary>
    public static class GuidExtensions
    {
        /// <summary>True when the trimmed text is a GUID in any of the standard formats.</summary>
        public static bool IsGuid(this string text)
        {
            Guid value;
            return GetGuid(text, out value);
        }

        /// <summary>Parses the trimmed text; Guid.Empty and false when it is not a GUID.</summary>
        public static bool GetGuid(this string text, out Guid value)
        {
            value = Guid.Empty;
            return !string.IsNullOrEmpty(text) && Guid.TryParse(text.Trim(), out value);
        }
    }

    public static class GuidRefExtensions
    {
        /// <summary>Parses the trimmed text into value; value is left as is when it is not a GUID.</summary>
        public static bool GetGuid(this string text, ref Guid value)
        {
            Guid parsed;
            if (!GuidExtensions.GetGuid(text, out parsed)) return false;
            value = parsed;
            return true;
        }
    }
}
