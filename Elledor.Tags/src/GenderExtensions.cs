using System.Text.RegularExpressions;

namespace Elledor.Tags
{
	/// <summary>
	/// Provides extension functionalities for the <see cref="Gender"/> enum
	/// </summary>
	public static class GenderExtensions
	{
		/// <summary>
		/// Returns the string representation of the specified gender code
		/// </summary>
		/// <param name="self">The <see cref="Gender"/> to convert to string representation</param>
		/// <returns>The values <see cref="System.String"/> of the gender code</returns>
		public static string ToStringCode(this Gender self)
		{
			switch(self)
			{
				case Gender.Male:
					return "M";

				case Gender.Female:
					return "F";

				default:
					return "U";
			}
		}

		/// <summary>
		/// Converts the <see cref="System.String"/> value to its <see cref="Gender"/> representation
		/// </summary>
		/// <param name="self">The <see cref="System.String"/> to convert</param>
		/// <returns>The converted <see cref="Gender"/></returns>
		public static Gender ToGender(this string self)
		{
			Gender gender;
			TryParseGender(self, out gender);
			return gender;
		}

		/// <summary>
		/// Attempts to parse the <see cref="System.String"/> value to its <see cref="Gender"/> representation
		/// </summary>
		/// <param name="self">The <see cref="System.String"/> to convert</param>
		/// <param name="gender">The converted <see cref="Gender"/></param>
		/// <returns><see cref="System.Boolean"/> value indicating if the parsing operation succeeded</returns>
		public static bool TryParseGender(this string self, out Gender gender)
		{
			if(!string.IsNullOrEmpty(self))
			{
				// The \b anchors match a whole word, so "m" or "female" match but "mx" does not;
				// the first word that matches anywhere in the string wins.
				var match = Regex.Match(self, @"\b(?<code>m(?:ale)?|f(?:emale)?|u(?:nknown)?|n(?:one)?)\b", RegexOptions.Compiled | RegexOptions.IgnoreCase);

				if(match.Success)
				{
					self = match.Groups["code"].Value;
					// Only the first letter is looked at; "u", "unknown", "n" and "none" all fall
					// through to Unknown, yet still report success.
					switch(self[0])
					{
						case 'M':
						case 'm':
							gender = Gender.Male;
							break;

						case 'F':
						case 'f':
							gender = Gender.Female;
							break;

						default:
							gender = Gender.Unknown;
							break;
					}
					return true;
				}
			}

			// Null, empty or unmatched input gives Unknown and false, so ToGender returns Unknown
			// for these as well.
			gender = Gender.Unknown;
			return false;
		}
	}
}
