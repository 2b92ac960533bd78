using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;

namespace Elledor.Common.Pii
{
	/// <summary>
	///     A collection of helper methods for working with <see cref="PiiObject"/>s.
	/// </summary>
	public static class PiiHelper
	{
		/// <summary>
		///     Creates an instance of the class defined by the <paramref name="type"/>.
		/// </summary>
		/// <param name="type">The PII mapping type.</param>
		/// <returns>An instance of the <see cref="PiiObject"/> subclass.</returns>
		public static PiiObject CreatePiiObject(PiiType type)
		{
			// Only the two record kinds are mapped; any other PiiType value throws rather than
			// returning null.
			switch (type)
			{
				case PiiType.Organization:
					return new OrganizationPii();
				case PiiType.Person:
					return new PersonPii();
				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		///     Writes an <see cref="PiiObject"/> to an XML document.
		/// </summary>
		/// <param name="piiObj">The <see cref="PiiObject"/>.</param>
		/// <param name="xWriter">
		///     The <see cref="XmlWriter"/> used to write the results to.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///     Thrown when either <paramref name="piiObj"/> or
		///     <paramref name="xWriter"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="ArgumentException">
		///     Thrown when the <paramref name="xWriter"/> is not ready to accept a
		///     new element.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		///     Thrown when <see cref="PiiObject.WriteXml"/> fails due to an
		///     invalid operation.
		/// </exception>
		public static void WritePiiObject(PiiObject piiObj, XmlWriter xWriter)
		{
			// No null checks are made here; a null piiObj fails on this call, and any writer
			// checks are left to WriteXml.
			piiObj.WriteXml(xWriter);
		}

		/// <summary>
		///     Gets a string with the XML representation of the
		///     <see cref="PiiObject"/> with white space and new line indentations
		///     suppressed.
		/// </summary>
		/// <param name="piiObj"><see cref="PiiObject"/>.</param>
		/// <returns>XML string.</returns>
		/// <exception cref="ArgumentNullException">
		///     The <paramref name="piiObj"/> is <see langword="null"/>.
		/// </exception>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times.")]
		public static string GetPiiString(PiiObject piiObj)
		{
			// The StringWriter is created outside the using block so its buffer can still be read
			// after the XmlWriter is closed.
			StringWriter sw = new StringWriter();
			XmlWriterSettings xws = new XmlWriterSettings();
			xws.Indent = false;
			xws.NewLineOnAttributes = false;
			// Omitting the declaration and indentation keeps the result a single compact element
			// string that can be embedded or compared directly.
			xws.OmitXmlDeclaration = true;
			using (XmlWriter xw = XmlWriter.Create(sw, xws))
			{
				WritePiiObject(piiObj, xw);
				// Closing the XmlWriter flushes its buffered output into the StringWriter;
				// ToString below would miss the tail without it.
				xw.Close();
			}	// Technically, I via this implementation possibility dispose it 2 times, but its a well know pattern
			sw.Close();
			// StringWriter.ToString still returns the buffered text after Close, so reading it
			// here is valid.
			return sw.ToString();
		}

		/// <summary>
		///     Writes out an element with a value that is formatted depending on the
		///     type of <paramref name="value"/>.
		/// </summary>
		/// <param name="xWriter">The <see cref="XmlWriter"/>.</param>
		/// <param name="elementName">The element name.</param>
		/// <param name="value">
		///     The element value.  Note that any object types defined in this class
		///     <see cref="PiiHelper"/> can be referenced appropriately.
		/// </param>
		internal static void WriteFormatted(XmlWriter xWriter, string elementName, object value)
		{
			// Null values write no element at all, so absent fields leave no empty tag in the
			// output.
			if (value == null)
				return;

			Type valueType = value.GetType();

			if (valueType == typeof(DateTime))
			{
				DateTime date = (DateTime)value;
				// MinValue and MaxValue are treated as "no date" and write nothing; ParseDate
				// returns MinValue on bad input, so an unparsed date round-trips as absent.
				if (DateTime.MinValue < date && date < DateTime.MaxValue)
					xWriter.WriteElementString(elementName, FormatDate(date));
			}
			else if (valueType == typeof(BloodType))
			{
				BloodType type = (BloodType)value;
				// Unknown blood type is omitted, while GenderCode below is always written,
				// including "U" for Unknown.
				if (type != BloodType.Unknown)
					xWriter.WriteElementString(elementName, FormatBloodType(type));
			}
			else if (valueType == typeof(GenderCode))
				xWriter.WriteElementString(elementName, FormatGenderCode((GenderCode)value));
			else if (valueType == typeof(string))
			{
				// don't write null or empty strings
				string s = (string)value;
				// Empty strings are dropped as well as null ones, so an empty string and a missing
				// value read back the same.
				if (!String.IsNullOrEmpty(s))
					xWriter.WriteElementString(elementName, s);
			}
			else
			{
				xWriter.WriteStartElement(elementName);
				// Other types go through XmlWriter.WriteValue, which throws for types it cannot
				// convert to XML text.
				xWriter.WriteValue(value);
				xWriter.WriteEndElement();
			}
		}


		/// <summary>
		///		Gets the piiObject built from the given XmlReader.
		/// </summary>
		/// <param name="xReader">XmlReader</param>
		/// <returns>piiObject</returns>
		public static PiiObject ReadPiiObject(XmlReader xReader)
		{
			PiiObject returnobj;

			// The person root is matched on "PII" in any case, but the organisation root only on
			// the exact name "OrgPii".
			if (xReader.IsStartElement() && "PII".Equals(xReader.Name, StringComparison.OrdinalIgnoreCase))
				returnobj = new PersonPii();
			else if (xReader.IsStartElement("OrgPii"))
				returnobj = new OrganizationPii();
			else
				throw new ArgumentException("The XmlReader is not positioned at a supported node.", "xReader");

			// ReadXml starts with the reader still on the root element that selected the type.
			returnobj.ReadXml(xReader);
			return returnobj;
		}

		/// <summary>
		///     Formats the <see cref="GenderCode"/> into "M", "F", or "U".
		/// </summary>
		/// <param name="code">The <see cref="GenderCode"/>.</param>
		/// <returns>
		///     <see langword="M"/> = Male, <see langword="F"/> = Female, <see langword="U"/> = Unknown.
		/// </returns>
		public static string FormatGenderCode(GenderCode code)
		{
			switch (code)
			{
				case GenderCode.Unknown:
					return "U";
				case GenderCode.Female:
					return "F";
				case GenderCode.Male:
					return "M";
				default:
					// Values outside the three known codes fall back to the enum name, so output
					// is not limited to one letter.
					return code.ToString();
			}
		}


		/// <summary>
		///     Determines whether a string is able to be parsed as a
		///     <see cref="GenderCode"/>.
		/// </summary>
		/// <param name="code">A string.</param>
		/// <returns>
		///     <see langword="true"/> if the to parse a string as a
		///     <see cref="GenderCode"/>; otherwise, <see langword="false"/>.
		/// </returns>
		public static bool ParsableGenderCode(string code)
		{
			bool parsable = false;

			if (!String.IsNullOrEmpty(code))
				if (Regex.IsMatch(code, "^\\s*((U(NKNOWN)?)|(F(EMALE)?)|(M(ALE)?))\\s*$", RegexOptions.IgnoreCase))
					parsable = true;

			return parsable;
		}


		/// <summary>
		///     Parses a string and gets the equivalent <see cref="GenderCode"/>.
		/// </summary>
		/// <param name="code">
		///     A string to parse.
		/// </param>
		/// <returns>
		///     Either <see cref="GenderCode.Male"/>, <see cref="GenderCode.Female"/>, or
		///     <see cref="GenderCode.Unknown"/>
		/// </returns>
		public static GenderCode ParseGenderCode(string code)
		{
			if (String.IsNullOrEmpty(code)) // guard clause
				return GenderCode.Unknown;
			else if (!Regex.IsMatch(code, "^\\s*((U(NKNOWN)?)|(F(EMALE)?)|(M(ALE)?))\\s*$", RegexOptions.IgnoreCase))
				return GenderCode.Unknown;
			else
			{
				// at this point, we know the string isn't null or empty
				// and that it is parseable
				char c = ' ';
				// The loop leaves c on the first non-white-space character; the regex above
				// ensures one exists and is U, F or M.
				for (int i = 0; Char.IsWhiteSpace(c) && i < code.Length; c = code[i++])
					;
				// now c contains the first character in our string that isn't
				// whitespace -- only whitespace characters are valid on either end
				switch (Char.ToUpperInvariant(c))
				{
					case 'U':
						return GenderCode.Unknown;
					case 'F':
						return GenderCode.Female;
					case 'M':
						return GenderCode.Male;
					default:
						return GenderCode.Unknown;
				}
			}
		}


		/// <summary>
		///     Formats the <see cref="BloodType"/>.
		/// </summary>
		/// <param name="type">The <see cref="BloodType"/> to format.</param>
		/// <returns>A string.</returns>
		public static string FormatBloodType(BloodType type)
		{
			switch (type)
			{
				case BloodType.ABNegative:
					return "AB-";
				case BloodType.ABPositive:
					return "AB+";
				case BloodType.ANegative:
					return "A-";
				case BloodType.APositive:
					return "A+";
				case BloodType.BNegative:
					return "B-";
				case BloodType.BPositive:
					return "B+";
				case BloodType.ONegative:
					return "O-";
				case BloodType.OPositive:
					return "O+";
				default:
					// Unknown and any other unlisted value are written as the enum name rather
					// than a symbol.
					return type.ToString();
			}
		}


		/// <summary>
		///     Determines whether the string can be parsed into a
		///     <see cref="BloodType"/>.
		/// </summary>
		/// <param name="type">The string.</param>
		/// <returns>
		///     <see langword="true"/> if the string can be parsed into a
		///     <see cref="BloodType"/>; otherwise, <see langword="false"/>.
		/// </returns>
		public static bool ParsableBloodType(string type)
		{
			bool parsable = false;
			if (!String.IsNullOrEmpty(type))
				if (Regex.IsMatch(type, "^\\s*(O|B|(AB?))(\\+|-)\\s*$", RegexOptions.IgnoreCase))
					parsable = true;

			return parsable;
		}


		/// <summary>
		///     Converts a string into a <see cref="BloodType"/>.
		/// </summary>
		/// <param name="type">The string.</param>
		/// <returns>
		///     The associated <see cref="BloodType"/>, or <see cref="BloodType.Unknown"/> if the
		///     string cannot be converted.
		/// </returns>
		public static BloodType ParseBloodType(string type)
		{
			// Unlike the gender parser, only null is checked here; an empty string falls to the
			// regex, which rejects it.
			if (type == null) // guard clause
				return BloodType.Unknown;
			else if (!Regex.IsMatch(type, "^\\s*(O|B|(AB?))(\\+|-)\\s*$", RegexOptions.IgnoreCase))
				return BloodType.Unknown;
			else
			{
				// at this point, we know the string isn't null or empty
				// and that it is parseable
				type = type.Trim().ToUpper();
				switch (type)
				{
					case "A+":
						return BloodType.APositive;
					case "A-":
						return BloodType.ANegative;
					case "AB+":
						return BloodType.ABPositive;
					case "AB-":
						return BloodType.ABNegative;
					case "B+":
						return BloodType.BPositive;
					case "B-":
						return BloodType.BNegative;
					case "O+":
						return BloodType.OPositive;
					case "O-":
						return BloodType.ONegative;
					default:
						return BloodType.Unknown;
				}
			}
		}
		

		/// <summary>
		/// Formats the date into a string (yyyyMMdd).
		/// </summary>
		/// <param name="date">DateTime</param>
		/// <returns>A string</returns>
		public static string FormatDate(DateTime date)
		{
			// Eight digits, e.g. 15 March 2021 becomes "20210315"; the time of day is dropped.
			return date.ToString("yyyyMMdd");
		}


		/// <summary>
		/// Parsers the date.
		/// </summary>
		/// <param name="date">Date time.</param>
		/// <returns>DateTime</returns>
		public static DateTime ParseDate(string date)
		{
			DateTime returnDate;
			try
			{
				// The input must be exactly eight digits in the same layout FormatDate writes; a
				// null string throws ArgumentNullException, which is not caught here.
				returnDate = DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal);
			}
			catch (FormatException)
			{
				// MinValue stands for "no date", matching the range check in WriteFormatted that
				// skips writing it.
				returnDate = DateTime.MinValue;
			}

			return returnDate;
		}

		/// <summary>
		/// Determines whether [is parseable addresstype] [the specified addresstype].
		/// </summary>
		/// <param name="addresstype">The addresstype to be passed in.</param>
		/// <returns><c>true</c> if [is parseable addresstype] [the specified addresstype]; otherwise, <c>false</c>.</returns>
		public static bool ParsableAddressType(string addresstype)
		{
			bool convertable = false;
			if (!String.IsNullOrEmpty(addresstype))
				if (ParseAddressType(addresstype) == Pii.addressType.Other)
				{
					if (addresstype.ToUpper().Equals(Pii.addressType.Other.ToString().ToUpper())) 
						convertable = true;
				}
				else
					convertable = true;
			return convertable;
		}

		/// <summary>
		/// Parses the address type.
		/// </summary>
		/// <param name="addresstype">The addresstype.</param>
		/// <returns>addresstype</returns>
		public static addressType ParseAddressType(string addresstype)
		{
			addressType returnaddresstype = addressType.Other;

			if (String.IsNullOrEmpty(addresstype)) // guard clause
				return returnaddresstype;
			
			// Matching is case-insensitive but not trimmed, so " home" falls through to Other.
			switch (addresstype.ToUpper())
			{
				case "HOME":
					returnaddresstype = addressType.Home;
					break;
				case "MAILING":
					returnaddresstype = addressType.Mailing;
					break;
				case "OTHER":
					returnaddresstype = addressType.Other;
					break;
				case "WORK":
					returnaddresstype = addressType.Work;
					break;
				default:
					returnaddresstype = addressType.Other;
					break;
			}

			return returnaddresstype;
		}

		/// <summary>
		/// Determines whether [is parseable idSource] [the specified idSource].
		/// </summary>
		/// <param name="idSource">The idSource to be passed in.</param>
		/// <returns><c>true</c> if [is parseable idSource] [the specified addresstype]; otherwise, <c>false</c>.</returns>
		public static bool ParsableIdSource(string idSource)
		{
			bool idSourceConvertable = false;
			if (!String.IsNullOrEmpty(idSource))
				if (ParseIdSource(idSource) == IdSource.Unknown)
				{
					if (idSource.ToUpper().Equals(IdSource.Unknown.ToString().ToUpper())) 
						idSourceConvertable = true;
				}
				else
					idSourceConvertable = true;
			return idSourceConvertable;
		}

		/// <summary>
		/// Parses the IDSource.
		/// </summary>
		/// <param name="idSource">The idSource.</param>
		/// <returns>IDSource</returns>
		public static IdSource ParseIdSource(string idSource)
		{
			IdSource returnidSource = IdSource.Unknown;

			if (String.IsNullOrEmpty(idSource)) // guard clause
				return returnidSource;

			// Matching ignores case but not surrounding white space.
			switch (idSource.ToUpper())
			{
				case "IDECODE":
					returnidSource = IdSource.IDecode;
					break;
				case "OTHER":
					returnidSource = IdSource.Other;
					break;
				case "PIV":
					returnidSource = IdSource.Piv;
					break;
				case "USER":
					returnidSource = IdSource.User;
					break;
				case "UNKNOWN":
					returnidSource = IdSource.Unknown;
					break;
				default:
					returnidSource = IdSource.Unknown;
					break;
			}

			return returnidSource;
		}

		/// <summary>
		/// Determines whether a string is able to be parsed as a
		/// <see cref="BloodPressure"/>.
		/// </summary>
		/// <param name="bloodPressure">A string.</param>
		/// <returns>
		///  <c>true</c> if [is parseable bloodPressure] [the specified bloodPressure]; otherwise, <c>false</c>.
		/// <see langword="true"/> if the to parse a string as a
		/// <see cref="BloodPressure"/>; otherwise, <see langword="false"/>.
		/// </returns>
		public static bool ParsableBloodPressure(string bloodPressure)
		{
			bool parsable = false;

			try
			{
				// Parsability is decided by whether BloodPressure.Parse throws; any exception,
				// including on null, gives false.
				BloodPressure bp = BloodPressure.Parse(bloodPressure);
				parsable = true;
			}
			catch { }

			return parsable;
		}

		/// <summary>
		/// Determines whether [is parseable unitOfMeasure] [the specified unitOfMeasure].
		/// </summary>
		/// <param name="unitOfMeasure">The unitOfMeasure to be passed in.</param>
		/// <returns><c>true</c> if [is parseable unitOfMeasure] [the specified unitOfMeasure]; otherwise, <c>false</c>.</returns>
		public static bool ParsableUnitOfMeasure(string unitOfMeasure)
		{
			bool unitOfMeasureConvertable = false;
			if (!String.IsNullOrEmpty(unitOfMeasure))
				if (ParseUnitOfMeasure(unitOfMeasure) == UnitOfMeasure.Unspecified)
				{
					if (unitOfMeasure.ToUpper().Equals(UnitOfMeasure.Unspecified.ToString().ToUpper())) 
						unitOfMeasureConvertable = true;
				}
				else
					unitOfMeasureConvertable = true;
			return unitOfMeasureConvertable;
		}

		/// <summary>
		/// Parses the unitOfMeasure.
		/// </summary>
		/// <param name="unitOfMeasure">The unitOfMeasure.</param>
		/// <returns>UnitOfMeasure</returns>
		public static UnitOfMeasure ParseUnitOfMeasure(string unitOfMeasure)
		{
			UnitOfMeasure returnUnitOfMeasure = UnitOfMeasure.Unspecified;

			if (String.IsNullOrEmpty(unitOfMeasure)) // guard clause
				return returnUnitOfMeasure;

			// Only plural unit names match, e.g. "meters"; "meter" or "m" give Unspecified.
			switch (unitOfMeasure.ToUpper())
			{
				case "MILLIMETERS":
					returnUnitOfMeasure = UnitOfMeasure.Millimeters;
					break;
				case "CENTIMETERS":
					returnUnitOfMeasure = UnitOfMeasure.Centimeters;
					break;
				case "METERS":
					returnUnitOfMeasure = UnitOfMeasure.Meters;
					break;
				case "KILOMETERS":
					returnUnitOfMeasure = UnitOfMeasure.Kilometers;
					break;
				case "INCHES":
					returnUnitOfMeasure = UnitOfMeasure.Inches;
					break;
				case "FEET":
					returnUnitOfMeasure = UnitOfMeasure.Feet;
					break;
				case "YARDS":
					returnUnitOfMeasure = UnitOfMeasure.Yards;
					break;
				case "MILES":
					returnUnitOfMeasure = UnitOfMeasure.Miles;
					break;
				case "MILLIGRAMS":
					returnUnitOfMeasure = UnitOfMeasure.Milligrams;
					break;
				case "GRAMS":
					returnUnitOfMeasure = UnitOfMeasure.Grams;
					break;
				case "KILOGRAMS":
					returnUnitOfMeasure = UnitOfMeasure.Kilograms;
					break;
				case "OUNCES":
					returnUnitOfMeasure = UnitOfMeasure.Ounces;
					break;
				case "POUNDS":
					returnUnitOfMeasure = UnitOfMeasure.Pounds;
					break;
				case "YEARS":
					returnUnitOfMeasure = UnitOfMeasure.Years;
					break;
				case "UNSPECIFIED":
					returnUnitOfMeasure = UnitOfMeasure.Unspecified;
					break;
				default:
					returnUnitOfMeasure = UnitOfMeasure.Unspecified;
					break;
			}

			return returnUnitOfMeasure;
		}

		/// <summary>
		/// Merges a new person record into the original and returns the original instance itself,
		/// changed in place.
		/// </summary>
		public static PiiObject Resolve (PersonPii originalpii, PersonPii newpii)
		{
			PersonPii returnpii = originalpii;

			if (newpii.Address != new Address())
			{

			}

			// take the birth date from the new record if it is set
			if (newpii.BirthDate > DateTime.MinValue)
			{
				returnpii.BirthDate = newpii.BirthDate;
			}

			if (newpii.CreditCard != new CreditCard())
			{

			}

			if (newpii.DriverLicense != new DriverLicense())
			{

			}

			if (!String.IsNullOrEmpty(newpii.EmailAddress))
			{

			}

			if (!String.IsNullOrEmpty(newpii.EyeColor))
			{

			}

			if (newpii.FaxPhone != null)
			{

			}

			// take the gender from the new record if it is set
			if (!String.IsNullOrEmpty(newpii.Gender))
			{
				returnpii.Gender = newpii.Gender;
			}

			if (newpii.GenderCode != GenderCode.Unknown)
			{

			}

			if (!String.IsNullOrEmpty(newpii.HairColor))
			{

			}

			if (!newpii.Height.Magnitude.Equals(new Measurement().Magnitude) && !newpii.Height.Units.Equals(new Measurement().Units))
			{

			}

			if (newpii.HomePhone != null)
			{

			}

			if (newpii.MedicalInformation != new MedicalInformation())
			{

			}

			if (newpii.MilitaryId != new MilitaryId())
			{

			}

			if (newpii.MobilePhone != null)
			{

			}

			if (!String.IsNullOrEmpty(newpii.MothersMaidenName))
			{

			}

			if (!String.IsNullOrEmpty(newpii.SocialSecurityNumber))
			{

			}

			if (!newpii.Weight.Magnitude.Equals(new Measurement().Magnitude) && !newpii.Weight.Units.Equals(new Measurement().Units))
			{

			}

			if (newpii.WorkPhone != null)
			{

			}

			return returnpii;
		}
	}
}
