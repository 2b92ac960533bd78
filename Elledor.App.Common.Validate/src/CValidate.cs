using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Elledor.App.Common.Validate
{
    /// <summary>
    /// Content rules for text entry (keys allowed while typing, the check on the whole text and
    /// the text that tells the user what is expected) and tolerant date/time parsing for the
    /// barcode and date/time controls.
    /// </summary>
    public static class CValidate
    {
        private const string Digits = "0123456789";
        private const string Letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Backspace, Ctrl+A, Ctrl+C, Ctrl+V, Ctrl+X and Ctrl+Z: the controls filter KeyPress
        /// against the allowed list, so a filtered box must still let editing keys through.
        /// </summary>
        private const string EditKeys = "\b\u0001\u0003\u0016\u0018\u001a";
        private const string AlphanumericExtra = " -_./:";
        private const string CompanyNameExtra = " &.,'-()";
        /// <summary>Printable ASCII without the markup and escape characters.</summary>
        private const string BasicTextExcluded = "<>{}[]\\|^`~";
        /// <summary>Compact forms the barcodes write (yyyyMMdd, yyyyMMddHHmm, yyyyMMddHHmmss).</summary>
        private static readonly string[] CompactDateFormats = { "yyyyMMdd", "yyyyMMddHHmm", "yyyyMMddHHmmss" };
        private static readonly string[] TimeFormats = { "H:mm", "HH:mm", "H:mm:ss", "HH:mm:ss", "HHmm", "HHmmss", "h:mm tt", "h:mm:ss tt" };

        #region Allowed characters
        /// <summary>
        /// Characters a control accepts while typing for the content type. An empty string means
        /// no filtering (free text types); a non-empty list always holds the editing keys.
        /// </summary>
        public static string AllowedCharacters(ContentValidationType type)
        {
            string chars = TypedCharacters(type);
            return chars.Length == 0 ? string.Empty : chars + EditKeys;
        }

        private static string TypedCharacters(ContentValidationType type)
        {
            switch (type)
            {
                case ContentValidationType.Int16:
                case ContentValidationType.Int32:
                case ContentValidationType.Int64:
                    return Digits + "-";
                case ContentValidationType.Double:
                    return Digits + "-+.,eE";
                case ContentValidationType.Guid:
                    return Digits + "abcdefABCDEF-{}";
                case ContentValidationType.DateTime:
                    return Digits + "/-.: APMapm";
                case ContentValidationType.AlphaNumericNoSpecialCharacter:
                    return Letters + Digits + " ";
                case ContentValidationType.Alphanumeric:
                    return Letters + Digits + AlphanumericExtra;
                case ContentValidationType.PinPayNotifyCompanyName:
                    return Letters + Digits + CompanyNameExtra;
                case ContentValidationType.BasicText:
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder("\t\r\n");
                        for (char c = ' '; c <= '~'; c++)
                            if (BasicTextExcluded.IndexOf(c) < 0) sb.Append(c);
                        return sb.ToString();
                    }
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region Error strings
        /// <summary>
        /// Tells the user what the content type expects; callers append "; Minimum x" and
        /// "; Maximum y" themselves.
        /// </summary>
        public static string AllowedTypePatternErrorString(ContentValidationType type)
        {
            switch (type)
            {
                case ContentValidationType.Int16:
                    return string.Format("Whole number from {0} to {1}", Int16.MinValue, Int16.MaxValue);
                case ContentValidationType.Int32:
                    return string.Format("Whole number from {0} to {1}", Int32.MinValue, Int32.MaxValue);
                case ContentValidationType.Int64:
                    return string.Format("Whole number from {0} to {1}", Int64.MinValue, Int64.MaxValue);
                case ContentValidationType.Double:
                    return "Number";
                case ContentValidationType.Guid:
                    return "GUID (xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx)";
                case ContentValidationType.DateTime:
                    return "Date (MM/dd/yyyy or yyyyMMdd)";
                case ContentValidationType.AlphaNumericNoSpecialCharacter:
                    return "Letters, digits and spaces only";
                case ContentValidationType.Alphanumeric:
                    return "Letters, digits, spaces and - _ . / : only";
                case ContentValidationType.PinPayNotifyCompanyName:
                    return "Letters, digits, spaces and & . , ' - ( ) only";
                case ContentValidationType.BasicText:
                    return "Text without " + string.Join(" ", BasicTextExcluded.ToCharArray());
                case ContentValidationType.Ascii:
                    return "Plain ASCII text only";
                case ContentValidationType.Barcode:
                    return "Barcode characters only";
                case ContentValidationType.String:
                    return "Text without control characters";
                case ContentValidationType.Text:
                    return "Text without control characters other than tab and line breaks";
                case ContentValidationType.Image:
                    return "Image file path";
                default:
                    return "Invalid entry";
            }
        }
        #endregion

        #region ValidateText
        /// <summary>
        /// Checks a whole entry. Empty text passes only when nullable. Then: length (a maxLength
        /// of zero or less means no limit), the regular expression when one is given, the
        /// content type's rule, and minimum/maximum (numbers and dates compare by value, other
        /// types take them as a length range; bounds that do not parse are ignored).
        /// </summary>
        public static bool ValidateText(string text, int maxLength, ContentValidationType type, string regularExpression, bool isNullable, string minimum, string maximum)
        {
            if (text == null) text = string.Empty;
            if (text.Length == 0) return isNullable;

            if (maxLength > 0 && text.Length > maxLength) return false;

            if (!string.IsNullOrEmpty(regularExpression) && !Regex.IsMatch(text, regularExpression))
                return false;

            string value = text.Trim();
            switch (type)
            {
                case ContentValidationType.Int16:
                case ContentValidationType.Int32:
                case ContentValidationType.Int64:
                    {
                        long n;
                        if (!TryParseInteger(value, type, out n)) return false;
                        long bound;
                        if (TryParseInteger(minimum, ContentValidationType.Int64, out bound) && n < bound) return false;
                        if (TryParseInteger(maximum, ContentValidationType.Int64, out bound) && n > bound) return false;
                        return true;
                    }
                case ContentValidationType.Double:
                    {
                        double d;
                        if (!TryParseDouble(value, out d)) return false;
                        double bound;
                        if (TryParseDouble(minimum, out bound) && d < bound) return false;
                        if (TryParseDouble(maximum, out bound) && d > bound) return false;
                        return true;
                    }
                case ContentValidationType.DateTime:
                    {
                        DateTime dt;
                        if (!DateSafe(value, out dt)) return false;
                        DateTime bound;
                        if (!string.IsNullOrEmpty(minimum) && DateSafe(minimum, out bound) && dt < bound) return false;
                        if (!string.IsNullOrEmpty(maximum) && DateSafe(maximum, out bound) && dt > bound) return false;
                        return true;
                    }
                case ContentValidationType.Guid:
                    {
                        Guid g;
                        return Guid.TryParse(value, out g);
                    }
                default:
                    if (!ContentMatches(text, type)) return false;
                    int len;
                    if (int.TryParse(minimum, NumberStyles.Integer, CultureInfo.InvariantCulture, out len) && text.Length < len) return false;
                    if (int.TryParse(maximum, NumberStyles.Integer, CultureInfo.InvariantCulture, out len) && text.Length > len) return false;
                    return true;
            }
        }

        private static bool ContentMatches(string text, ContentValidationType type)
        {
            switch (type)
            {
                case ContentValidationType.String:
                    foreach (char c in text) if (char.IsControl(c)) return false;
                    return true;
                case ContentValidationType.Text:
                    foreach (char c in text) if (char.IsControl(c) && c != '\t' && c != '\r' && c != '\n') return false;
                    return true;
                case ContentValidationType.Ascii:
                    foreach (char c in text) if ((c < ' ' || c > '~') && c != '\t' && c != '\r' && c != '\n') return false;
                    return true;
                case ContentValidationType.Barcode:
                    // Printable ASCII, the ISO 15434 separators (EOT, FS, GS, RS, US) and the
                    // 0xF0-0xF4 header markers the barcodes use.
                    foreach (char c in text)
                        if ((c < ' ' || c > '~') && c != '\u0004' && (c < '\u001c' || c > '\u001f') && (c < '\u00f0' || c > '\u00f4')) return false;
                    return true;
                case ContentValidationType.Image:
                    return text.IndexOfAny(Path.GetInvalidPathChars()) < 0;
                case ContentValidationType.BasicText:
                case ContentValidationType.Alphanumeric:
                case ContentValidationType.AlphaNumericNoSpecialCharacter:
                case ContentValidationType.PinPayNotifyCompanyName:
                    string allowed = TypedCharacters(type);
                    foreach (char c in text) if (allowed.IndexOf(c) < 0) return false;
                    return true;
                default:
                    // None and NoContent: no content rule.
                    return true;
            }
        }

        private static bool TryParseInteger(string s, ContentValidationType type, out long value)
        {
            value = 0;
            if (string.IsNullOrEmpty(s)) return false;
            switch (type)
            {
                case ContentValidationType.Int16:
                    short i16;
                    if (!Int16.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i16)) return false;
                    value = i16; return true;
                case ContentValidationType.Int32:
                    int i32;
                    if (!Int32.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i32)) return false;
                    value = i32; return true;
                default:
                    return Int64.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        private static bool TryParseDouble(string s, out double value)
        {
            value = 0;
            if (string.IsNullOrEmpty(s)) return false;
            return Double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value)
                || Double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
        }
        #endregion

        #region Dates and times
        /// <summary>
        /// Parses a date with the barcode defaults (empty fails, compact forms allowed, local
        /// time). value is DateTime.MinValue when parsing fails.
        /// </summary>
        public static bool DateSafe(string text, out DateTime value)
        {
            value = DateTime.MinValue;
            return DateSafe(text, ref value, false, true, false);
        }

        /// <summary>
        /// Parses a date. Empty text returns allowEmpty and leaves value as is. With allowCompact,
        /// all-digit text of 8, 12 or 14 digits is read as yyyyMMdd[HHmm[ss]], the form the
        /// barcodes write. Other text is read with the current culture, then with the invariant
        /// (month/day/year) culture. universal reads the text as UTC. On failure value is left
        /// unchanged and false is returned.
        /// </summary>
        public static bool DateSafe(string text, ref DateTime value, bool allowEmpty, bool allowCompact, bool universal)
        {
            string s = text == null ? string.Empty : text.Trim();
            if (s.Length == 0) return allowEmpty;

            DateTimeStyles styles = universal ? (DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal) : DateTimeStyles.AssumeLocal;
            DateTime result;
            if (allowCompact && IsDigits(s))
            {
                if (DateTime.TryParseExact(s, CompactDateFormats, CultureInfo.InvariantCulture, styles, out result))
                {
                    value = result;
                    return true;
                }
                return false;
            }
            if (DateTime.TryParse(s, CultureInfo.CurrentCulture, styles, out result)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, styles, out result))
            {
                value = result;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The date in text, or defaultValue when text is empty or not a date.
        /// </summary>
        public static DateTime DateFromString(string text, DateTime defaultValue)
        {
            DateTime value = defaultValue;
            return DateSafe(text, ref value, false, true, false) ? value : defaultValue;
        }

        /// <summary>
        /// Parses a time of day: H:mm, H:mm:ss, HHmm, HHmmss (the barcode form) or h:mm tt. Empty
        /// or invalid text returns false and leaves value unchanged.
        /// </summary>
        public static bool TimeSafe(string text, ref TimeSpan value)
        {
            string s = text == null ? string.Empty : text.Trim();
            if (s.Length == 0) return false;
            DateTime result;
            if (DateTime.TryParseExact(s, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out result))
            {
                value = result.TimeOfDay;
                return true;
            }
            return false;
        }

        private static bool IsDigits(string s)
        {
            foreach (char c in s) if (c < '0' || c > '9') return false;
            return true;
        }
        #endregion
    }
}
