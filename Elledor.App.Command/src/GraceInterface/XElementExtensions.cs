/*
 * Extension methods that read required XML elements, attributes and values. They throw
 * InvalidDataException naming the missing item or the unparsable text instead of returning null or
 * a default. The date and time readers call GetStringAttribute, so a missing attribute and a
 * malformed one raise the same exception type.
 */
namespace Elledor.App.GraceInterface {
	using System;
	using System.Xml.Linq;
	using System.IO;
	using System.Globalization;

	public static class XElementExtensions 
	{
	    /// <summary>
	    /// Returns the first direct child with this name. The string converts to an XName with no
	    /// namespace, so a child in a namespace is reported as not found.
	    /// </summary>
	    public static XElement GetElement(this XElement parent, string name)
	    {
	        var element = parent.Element(name);
	        if (element == null) {
	            throw new InvalidDataException(String.Format("{0} not found in {1}", name, parent.Name.LocalName));
			}
	        return element;
	    }

		public static string GetStringAttribute(this XElement parent, string name) {
			var attribute = parent.Attribute(name);
			if (attribute == null) {
				throw new InvalidDataException(String.Format("Attribute {0} not found in {1}", name, parent.Name.LocalName));
			}
			return attribute.Value;
		}

		public static DateTime GetDateAttribute(this XElement parent, string name) {
			var value = parent.GetStringAttribute(name);
			DateTime result;
			// Requires exactly a two-digit month, a two-digit day and a four-digit year, separated
			// by slashes. Any other layout throws.
			if (!DateTime.TryParseExact(value, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result)) {
				throw new InvalidDataException(String.Format("Could not parse date: {0}", value));
			}
			return result;
		}

		public static TimeSpan GetTimeAttribute(this XElement parent, string name) {
			var value = parent.GetStringAttribute(name);
			DateTime result;
			// Parses a 12-hour clock with an AM or PM designator and keeps only the time of day.
			// For example, "01:30:00 PM" gives 13:30:00.
			if (!DateTime.TryParseExact(value, "hh:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out result)) {
				throw new InvalidDataException(String.Format("Could not parse time: {0}", value));
			}
			return result.TimeOfDay;
		}

		public static byte GetBinaryValue(this XElement element) {
			var value = element.Value;
			byte result;
			// Accepts hex digits without a 0x prefix or surrounding spaces. "1F" gives 31, while
			// "100" exceeds a byte and throws.
			if (!byte.TryParse(value, System.Globalization.NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result)) {
				throw new InvalidDataException("Could not parse two-digit hex string: " + value);
			}
			return result;
		}

		public static int GetNumericValue(this XElement element) {
			var value = element.Value;
			int result;
			// Uses the current culture and default integer styles, so a leading sign and
			// surrounding whitespace are accepted.
			if (!int.TryParse(value, out result)) {
				throw new InvalidDataException("Could not parse integer: " + value);
			}
			return result;
		}
	}
}
