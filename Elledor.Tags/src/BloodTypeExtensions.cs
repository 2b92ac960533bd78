using System;
using System.Text.RegularExpressions;

namespace Elledor.Tags
{
	/// <summary>
	/// Extension methods for <see cref="BloodType"/> values.
	/// </summary>
	public static class BloodTypeExtensions
	{
		/// <summary>
		/// Parses the given string and tries to create a new <see cref="BloodType"/>.
		/// </summary>
		/// <param name="self">The string to parse.</param>
		/// <returns><b>AB+</b>, <b>AB-</b>, <b>A+</b>, <b>A-</b>, <b>B+</b>, <b>B-</b>, <b>O+</b>, <b>O-</b>, or <see cref="Tags.BloodType.Unknown"/>.</returns>
		public static BloodType ToBloodType(this string self)
		{
			BloodType result;
			// The out value is Unknown on failure, so unparsable input maps to Unknown rather than
			// an error.
			TryParseBloodType(self, out result);
			return result;
		}

		/// <summary>Parses the given string value and tries to get the appropriate <see cref="BloodType"/>.</summary>
		/// <param name="self">The string value to be parsed.</param>
		/// <param name="t">An out parameter is set to the <see cref="Tags.BloodType"/> value if the return value is <c>true</c>.</param>
		/// <returns><c>true</c> if s was parsed successfully; otherwise, <c>false</c>.</returns>
		public static bool TryParseBloodType(this string self, out BloodType t)
		{
			// Regex.Match throws on a null string. Letters match in any case, with optional
			// surrounding whitespace.
			var m = Regex.Match(self, @"\A\s*(ab?|b|o)(\+|-)\s*\z", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
			if (!m.Success)
			{
				t = BloodType.Unknown;
				return false;
			}
			// Builds the enum name from the letters and sign, e.g. " ab+ " becomes "abPositive",
			// which the case-insensitive parse maps to ABPositive.
			t = (BloodType)Enum.Parse(typeof(BloodType), m.Groups[1].Value + (m.Groups[2].Value[0] == '+' ? "Positive" : "Negative"), true);
			return true;
		}

		/// <summary>
		/// Converts this <see cref="BloodType"/> value to a string.
		/// </summary>
		public static string GetString(this BloodType t)
		{
			switch (t)
			{
				case BloodType.ABNegative: return "AB-";
				case BloodType.ABPositive: return "AB+";
				case BloodType.ANegative: return "A-";
				case BloodType.APositive: return "A+";
				case BloodType.BNegative: return "B-";
				case BloodType.BPositive: return "B+";
				case BloodType.ONegative: return "O-";
				case BloodType.OPositive: return "O+";
				// Unknown and any other value give null.
				default: return null;
			}
		}
	}
}
