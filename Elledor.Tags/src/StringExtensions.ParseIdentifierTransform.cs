/*
 * Trims leading and trailing whitespace while keeping inner whitespace, then applies the optional
 * transform; null, empty or all-whitespace input yields null.
 */
using System;
using System.Text.RegularExpressions;

namespace Elledor.Tags
{
    public static partial class StringExtensions
    {
        public static string ParseIdentifier(this string self, Func<string, string> transform)
        {
            if (String.IsNullOrEmpty(self))
                return null;

            // For example, "  ab  cd " yields "ab  cd".
            var m = Regex.Match(self, @"^\s*(?<trim>\S+(\s+\S+)*)\s*$", RegexOptions.Compiled | RegexOptions.Singleline);
            if (!m.Success)
                return null;

            var s = m.Groups["trim"].Value;
            if (transform == null)
                return s;

            return transform(s);
        }
    }
}
