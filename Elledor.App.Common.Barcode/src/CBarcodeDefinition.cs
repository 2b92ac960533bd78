/*
 * Defines the abstract base for a barcode layout made of named groups of typed fields, starting
 * with a fixed header group, and converts between those field values and one text string.
 * Subclasses add their groups through AddGroup and read or write values through the typed
 * GetFieldValue and SetFieldValue helpers. ValidateData checks every field, joins fields into
 * groups and groups into text ending in an end-of-transmission character, and stores that text in
 * BarcodeData once every identifier field has passed. Parse runs the other way: it slices scanned
 * text back into the fields, then calls ValidateData in parsing mode. Handles wraps Parse for
 * callers that try several definitions.
 */
using System;
using System.Collections.Generic;
using Elledor.App.Common.Validate;
using System.Text;

namespace Elledor.App.Common.Barcode
{
	/// <summary>
	/// Each instance owns its own group dictionary, so values set on one barcode object are held
	/// apart from every other instance.
	/// </summary>
	public abstract class CBarcodeDefinition : ICBarcodeBase
	{
		#region Class Constants
		public const string GRPNAME_HEADER = "Header";
		public const string FLDNAME_COMPPREFIX = "BarcodeCompliancePrefix";
		public const string FLDNAME_FORMAT = "BarcodeFormat";
		public const string FLDNAME_VERSION = "BarcodeVersion";
		public const string FLDNAME_EXPIREUTC = "BarcodeExpirationUTC";
		/// <summary>
		/// Upper bound for BarcodeLength and the initial capacity of the builder in ValidateData;
		/// the BarcodeLength setter rejects anything above it.
		/// </summary>
		protected internal const int MAX_LENGTH = 256;
		#endregion

		#region Private Members
		/// <summary>
		/// Groups keyed by GroupName. ValidateData writes groups, and Parse reads them, in this
		/// dictionary's enumeration order, so the group order in the text follows it.
		/// </summary>
		private Dictionary<string, CBarcodeGroup> _InstanceBarcodeGroups = new Dictionary<string, CBarcodeGroup>();
		private string _barcodeData;
		/// <summary>
		/// Cached windows-1252 encoding of _barcodeData. It is cleared whenever BarcodeData changes
		/// and rebuilt lazily by BarcodeDataBytes.
		/// </summary>
		private byte[] _barcodeBytes;
		/// <summary>
		/// Maximum length of the generated text, compared at the end of ValidateData; starts at
		/// MAX_LENGTH.
		/// </summary>
		private int _BarcodeLength = MAX_LENGTH;
		#endregion


		#region ICBARCODEBASE Interface
		/// <summary>
		/// Sub classes should return a string that uniquely defines the bar code . This string should 
		/// help any caller determine how to utilize the barcode. This string is not part of the barcode 
		/// scan data. IT is here to help determine the correct barcode definition to utilize.
		/// </summary>
		/// <returns></returns>
		public abstract string BarcodeIdentity();

		/// <summary>
		/// Flattens every group into one map from field name to the object returned by CloneMe.
		/// Field names must be unique across all groups, because Dictionary.Add throws
		/// ArgumentException on a repeated key.
		/// </summary>
		public Dictionary<string, CBarcodeField> FieldDefinitions()
		{
			Dictionary<string, CBarcodeField> fieldDefinition = new Dictionary<string, CBarcodeField>();
			foreach (CBarcodeGroup group in _InstanceBarcodeGroups.Values)
			{
				foreach (CBarcodeField field in group.GroupFields.Values)
				{
					fieldDefinition.Add(field.FieldName, field.CloneMe());
				}
			}
			return fieldDefinition;
		}
		#endregion


		#region Constructor
		protected CBarcodeDefinition(BarcodeFactory.BarcodeType barcodeType)
		{
			// The enum value is narrowed to a byte and used as one character, so a value of 65
			// becomes the format string "A". That character is both the default and the only valid
			// constant for the format field. The version field accepts "01" or "02" and defaults
			// to "02". The expiration defaults to "0", the placeholder the DateTimeString rules
			// accept for an absent date when the field is optional.
			string sBarcodeType = ((char)(byte)barcodeType).ToString();
			//add header group
			AddGroup(
				new CBarcodeGroup("Barcode Header", GRPNAME_HEADER, 7, 18, false,
						  new CBarcodeField("Barcode Compliance Prefix",
							FLDNAME_COMPPREFIX,
							"ELLEDOR",
							BarcodeValueType.Constant,
							7,
							7,
							true,
							false,
							new string[] {"ELLEDOR"},
							true,
							true),
						  new CBarcodeField("Barcode Format",
							FLDNAME_FORMAT,
							sBarcodeType,
							BarcodeValueType.Constant,
							1,
							1,
							true,
							false,
							new string[] { sBarcodeType },
							true,
							true),
						  new CBarcodeField("Barcode Version",
							FLDNAME_VERSION,
							"02",
							BarcodeValueType.Constant,
							2,
							2,
							true,
							false,
							new string[] {"01", "02"},
							true,
							true),
						  new CBarcodeField("Barcode Expiration Universal Time",
							FLDNAME_EXPIREUTC,
							"0",
							BarcodeValueType.DateTimeString,
							1,
							12,
							14,
							false,
							false,
							new string[0],
							true)
						)//end new CBarcodeGroup
				);
		}
		#endregion


		#region Properties
		public string BarcodeData
		{
			get { return _barcodeData; }
			set
			{
				// Assigning the same string keeps the cached bytes; a different string, including
				// null, drops them.
				if (value != _barcodeData) // only allocate a new byte[] if the existing string is changing.
				{
					_barcodeData = value;
					_barcodeBytes = null;	// previous byte[] is invalid.
				}
			}
		}

		///<summary>
		/// BarcodeDataBytes property returns the barcode string as byte[]. The property setter must be used to assign the 
		/// barcode string to BarcodeData property.
		///</summary>
		public byte[] BarcodeDataBytes
		{
			get
			{
				// Encodes with code page 1252 on the first read after a change and caches the
				// result; when BarcodeData is null or empty the property returns null.
				if (_barcodeBytes == null && !string.IsNullOrEmpty(_barcodeData))
				{
					_barcodeBytes = System.Text.Encoding.GetEncoding("windows-1252").GetBytes(_barcodeData);
					return _barcodeBytes;
				}
				return _barcodeBytes; // null check done in method.
			}
		}

		public int BarcodeLengthMax
		{
			// Reports the fixed MAX_LENGTH, not the configurable BarcodeLength.
			get { return MAX_LENGTH; }
		}

		public DateTime BCExpiresUTC
		{
			// Reads the header expiration through the DateTimeString path of GetFieldValue. The
			// setter writes yyyyMMddHHmm, or "0" for DateTime.MinValue and MaxValue, so seconds
			// are lost on a round trip.
			get { return (DateTime)GetFieldValue(GRPNAME_HEADER, FLDNAME_EXPIREUTC, typeof(DateTime)); }
			set { SetFieldValue(GRPNAME_HEADER, FLDNAME_EXPIREUTC, value); }
		}
		/// <summary>
		/// Local Kind
		/// </summary>
		public DateTime BCExpires
		{
			// Converts around BCExpiresUTC so the stored text holds universal time;
			// ToUniversalTime treats a value of Unspecified kind as local.
			get { return this.BCExpiresUTC.ToLocalTime(); }
			set { this.BCExpiresUTC = value.ToUniversalTime(); }
		}

		public string BCVersion
		{
			// Version text is trimmed on write; ValidateData later rejects anything other than the
			// listed constants.
			get { return GetFieldValue(GRPNAME_HEADER, FLDNAME_VERSION); }
			set { SetFieldValue(GRPNAME_HEADER, FLDNAME_VERSION, value); }
		}

		#endregion


		#region Group related Helper methods
		protected void AddGroup(CBarcodeGroup group)
		{
			// Dictionary.Add throws ArgumentException when a group with the same GroupName already
			// exists.
			_InstanceBarcodeGroups.Add(group.GroupName, group);
		}

		protected CBarcodeGroup GetGroup(string name)
		{
			// Returns null rather than throwing for an unknown group name.
			if(_InstanceBarcodeGroups.ContainsKey(name))
			{
				return _InstanceBarcodeGroups[name];
			}
			return null;
		}
		#endregion


		#region Field related Helper methods
		protected CBarcodeField GetField(string groupName, string fieldName)
		{
			// Returns null when either the group or the field name is unknown. Callers that use
			// the result directly must pass existing names.
			CBarcodeGroup group = GetGroup(groupName);
			if(null != group)
			{
				if(group.GroupFields.ContainsKey(fieldName))
				{
					return group.GroupFields[fieldName];
				}
			}
			return null;
		}

		protected string GetFieldValue(string groupName, string fieldName)
		{
			// With a wrong group or field name, GetField returns null and this line throws
			// NullReferenceException.
			return GetField(groupName, fieldName).FieldValue;
		}

		/// <summary>
		/// Splits a multi-record field on the record separator U+001E and drops empty pieces, so
		/// "A", RS, RS, "B" yields two entries, A and B. A missing field or an empty value gives an
		/// empty list rather than null.
		/// </summary>
		protected List<string> GetFieldRecords(string groupName, string fieldName)
		{
			List<string> sbResult;
			CBarcodeField field = GetField(groupName, fieldName);

			if (field == null)
			{
				return new List<string>(0);
			}

			string sRecord = field.FieldValue;
			if (String.IsNullOrEmpty(sRecord))
			{
				return new List<string>(0);
			}

			// parse by record seperator.
			string[] entries = sRecord.Split('\u001E');
			sbResult = new List<string>(entries.Length);
			foreach (string entry in entries)
			{
				if (!String.IsNullOrEmpty(entry))
				{
					sbResult.Add(entry);
				}
			}
			return sbResult;
		}

		/// <summary>
		/// Converts the stored text to the requested CLR type. resultType must match the field's
		/// value type, or an ArgumentException follows. Alpha, Constant and Unknown fields throw
		/// NotSupportedException.
		/// </summary>
		protected object GetFieldValue(string groupName, string fieldName, Type resultType)
		{
			bool bTypeMismatch = false;
			object oResult = null;

			CBarcodeField field = GetField(groupName, fieldName);

			switch (field.ValueType)
			{
				case BarcodeValueType.Date:
				case BarcodeValueType.DateTime:
				case BarcodeValueType.DateTimeString:
				case BarcodeValueType.YearDateTimeString:
					// expected: fields is System.DateTime
					if (resultType != typeof(DateTime))
					{ bTypeMismatch = true; break; }
					else
					{
						DateTime result = new DateTime();
						// On failure, result is returned as DateSafe left it. Only a successful
						// parse of a Date field has its time part removed.
						if (CValidate.DateSafe(field.FieldValue, ref result, false, true, false))
						{
							if (field.ValueType == BarcodeValueType.Date)
							{
								oResult = result.Date; //throw out time information for date.
							}
							else
							{
								oResult = result;
							}
						}
						else
						{
							oResult = result;
						}
					}

					break;
				case BarcodeValueType.Numeric:
				case BarcodeValueType.Year:
					// expected: field is Int32
					if (resultType != typeof(int)) { bTypeMismatch = true; break; }
					else
					{
						int nResult = 0;
						try
						{
							nResult = Int32.Parse(field.FieldValue);
						}
						catch
						{
							// An unparsable or empty value maps to Int32.MinValue, the same
							// sentinel that SetFieldValue(int) turns back into an empty field.
							nResult = Int32.MinValue;
						}
						oResult = nResult;
					}
					break;
				case BarcodeValueType.Time:
					// expected: field is TimeSpan.
					if (resultType != typeof(TimeSpan)) { bTypeMismatch = true; break; }
					else
					{
						TimeSpan time = new TimeSpan();
						// The return value of TimeSafe is ignored, so a bad time yields whatever
						// it left in time.
						CValidate.TimeSafe(field.FieldValue, ref time);
						oResult = time;
					}
					break;
				case BarcodeValueType.Unknown:
				default:
					throw new NotSupportedException("The field's type is not supported by this method.");
			}

			if (bTypeMismatch)
			{
				throw new ArgumentException(String.Format("The field does not support conversion to {0}.", resultType.FullName));
			}

			return oResult;
		}

		protected void SetFieldValue(string groupName, string fieldName, string value)
		{
			// Stores the trimmed text, with null becoming empty. No checks run until ValidateData.
			GetField(groupName, fieldName).FieldValue = value != null ? value.Trim() : string.Empty;
		}

		protected void SetFieldValue(string groupName, string fieldName, DateTime value)
		{
			// The format and the out-of-range text depend on the field type. Date uses yyyyMMdd
			// and empty. DateTimeString uses yyyyMMddHHmm and "0". DateTime and YearDateTimeString
			// use yyyyMMddHHmmss and empty. The goto statements share the range check while
			// keeping the format chosen above.
			string sDefaultDateTime = "yyyyMMddHHmmss";
			string sDefaultNonSupporttedValue = string.Empty;
			CBarcodeField field = GetField(groupName, fieldName);
			if(null==field) { throw new ArgumentException("The field does not exist."); }

			switch (field.ValueType)
			{
				case BarcodeValueType.Date:
					sDefaultDateTime = "yyyyMMdd";
					goto case BarcodeValueType.DateTime;
				case BarcodeValueType.DateTimeString:
					sDefaultDateTime = "yyyyMMddHHmm";
					sDefaultNonSupporttedValue = "0";
					goto case BarcodeValueType.DateTime;
				case BarcodeValueType.DateTime:
				case BarcodeValueType.YearDateTimeString:
					// Both bounds are exclusive, so DateTime.MinValue, including
					// default(DateTime), or DateTime.MaxValue writes the placeholder text instead
					// of a date.
					if (DateTime.MinValue < value && value < DateTime.MaxValue) //# Test DateTime supported range
					{
						field.FieldValue = value.ToString(sDefaultDateTime);
					}
					else  // DateTime not supported
					{
						field.FieldValue = sDefaultNonSupporttedValue;
					}
                    break;
				default:
					throw new ArgumentException("The field's type is not supported.");
			}
		}

        protected void SetFieldValue(string groupName, string fieldName, int value)
        {
            CBarcodeField field = GetField(groupName, fieldName);

            switch (field.ValueType)
            {
                case BarcodeValueType.Numeric:
                case BarcodeValueType.Year:
					// Int32.MinValue is the empty sentinel; any other value is written as its
					// decimal text.
					field.FieldValue = (value == Int32.MinValue) ? string.Empty : value.ToString();
					break;
                default:
                    throw new ArgumentException("The field's type is not supported.");
            }
		}

		protected void SetFieldValue(string groupName, string fieldName, TimeSpan value)
		{
			CBarcodeField field = GetField(groupName, fieldName);
			switch (field.ValueType)
			{
				case BarcodeValueType.Time:
					// TimeSpan.MinValue clears the field. Otherwise only the hour, minute and
					// second components are written as six digits, so days are dropped: one day, 2
					// h, 3 min and 4 s becomes 020304.
					if (value == TimeSpan.MinValue)
					{
						field.FieldValue = string.Empty;
					}
					else
					{
						field.FieldValue = string.Format("{0:D2}{1:D2}{2:D2}",
							value.Hours, value.Minutes, value.Seconds);
					}
					break;
				default:
					throw new ArgumentException("The field's type is not supported.");
			}
		}
		#endregion

		#region ICBarcode Implemented Methods
		public int BarcodeLength
		{
			get { return _BarcodeLength; }
			set
			{
				// Values outside 1 to MAX_LENGTH are ignored without error, leaving the previous
				// length in place.
				if (value > 0 && value <= MAX_LENGTH)
				{
					_BarcodeLength = value;
				}
			}
		}

		public string GenerateBarcode()
		{
			return GenerateBarcode(false);
		}

		/// <summary>
		/// Returns BarcodeData after a successful validation; ValidateData refreshes that text only
		/// once every identifier field has passed. On failure it returns an empty string, and the
		/// messages are discarded.
		/// </summary>
		public virtual string GenerateBarcode(bool bIgnoreLength)
		{
			IList<string> messages;
			bool recognized;

			if (!ValidateData(bIgnoreLength, out recognized, out messages, false))
			{
				return string.Empty;
			}

			return BarcodeData;
		}

		public byte[] GenerateBarcodeBytes()
		{
			return GenerateBarcodeBytes(false);
		}

		public virtual byte[] GenerateBarcodeBytes(bool bIgnoreLength)
		{
			IList<string> messages;
			bool recognized;

			// Returns null rather than an empty array when validation fails.
			if (!ValidateData(bIgnoreLength, out recognized, out messages, false))
			{
				return null;
			}

			// Each char is cast to a byte, keeping its low 8 bits. This can differ from the
			// windows-1252 encoding used by BarcodeDataBytes for characters above 0x7F that code
			// page maps differently, such as the euro sign.
			byte[] result = new byte[BarcodeData.Length];
			for (int i = 0; i < BarcodeData.Length; ++i)
			{
				result[i] = (byte)BarcodeData[i];
			}

			return result;
		}

		public virtual bool Handles(string sBarcodeData, out IList<string> sbMsg, out bool RecognizedBarcode)
		{
			// Parse fills the fields and validates them. When every identifier field matched, the
			// trimmed input replaces the string ValidateData rebuilt, so BarcodeData keeps the
			// scanned text. The returned flag can be false even when the barcode was recognized.
			bool parsedOK = Parse(sBarcodeData, out RecognizedBarcode, out sbMsg);

			if (RecognizedBarcode)
			{
				this.BarcodeData = sBarcodeData.Trim();
			}

			return parsedOK;
		}
		#endregion

		#region Validation and Generation
		public bool ValidateData(out IList<string> sMsg)
		{
			return ValidateData(false, out sMsg);
		}

		public bool ValidateData(bool ignoreLength, out IList<string> sMsg)
		{
			bool result;
			return ValidateData(ignoreLength, out result, out sMsg, false);
		}

		/// <summary>
		/// Validates each record of each field by its value type and, in the same pass, assembles
		/// the barcode text from the trimmed values. ValidatingParsedData switches the upper length
		/// limit from MaxLength to MaxParsingLength. A field that fails still appends its value, so
		/// the text is built even when the result is false.
		/// </summary>
		protected virtual bool ValidateData(bool ignoreLength, out bool recognizedBarcode, 
			out IList<string> messages, bool ValidatingParsedData)
		{
			bool bResult = true;
			// Counts the fields flagged BarcodeIdentifier; each passing record decrements the
			// count, and recognition requires it to reach exactly zero. A definition with no
			// identifier fields starts at Int32.MaxValue, so it is never recognized here and never
			// updates BarcodeData.
			int barcodeIdentifierCount = 0;
			messages = new List<string>();
			recognizedBarcode = false;

			foreach (CBarcodeGroup group in _InstanceBarcodeGroups.Values)
			{
				foreach (CBarcodeField field in group.GroupFields.Values)
				{
					if (field.BarcodeIdentifier)
						barcodeIdentifierCount++;
				}
			}
			if (barcodeIdentifierCount == 0)
				barcodeIdentifierCount = Int32.MaxValue;

			if (this.BarcodeLength < 1 || this.BarcodeLength > CBarcodeDefinition.MAX_LENGTH)
			{
				this.BarcodeLength = CBarcodeDefinition.MAX_LENGTH;
			}

            // Capacity is only a starting size; the builder grows past it, and the length limit is
            // checked after the text is complete.
            StringBuilder sbResult
                = new StringBuilder(this.BarcodeLengthMax);

			//## Build a barcode.
			//## Construct new barcode string by:
			//## -Iterate groups
			//##-Iterate fields
			//##--Validate field
			//##--Add field to group
			//-Add group to result
			foreach (CBarcodeGroup group in _InstanceBarcodeGroups.Values)
			{
				StringBuilder sbGroup = new StringBuilder();

				foreach (CBarcodeField field in group.GroupFields.Values)
				{
					// A field may hold several records separated by U+001E; only groups with
					// MultipleFields accept more than one.
					string[] fieldValue = field.FieldValue.Split('\u001E');

					if (fieldValue.Length > 1 && !group.MultipleFields)
					{
						messages.Add(String.Format("Field {0}: Barcode Group {1} - {2}: MultipleFields not supported.",
							field.FieldName, group.GroupName, group.GroupDescription));
						bResult = false;
						// The whole field is skipped, so none of its records are emitted or
						// counted toward recognition.
						continue; //end loop
					}

					foreach (string record in fieldValue)
					{
						string sVal = record.Trim();
						int iLength = field.MaxLength;

						if (ValidatingParsedData)
						{
							// In parsing mode the upper bound comes from MaxParsingLength instead
							// of MaxLength.
							iLength = field.MaxParsingLength;
						}

						switch (field.ValueType)
						{
							case BarcodeValueType.Alpha:
								if (sVal.Length <= 0)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} is required, must be {2}-{3} chars.",
												field.FieldName, field.FieldDescription, field.MinLength.ToString(), iLength.ToString()));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else
								{
									if (sVal.Length < field.MinLength ||
										sVal.Length > iLength)
									{
										messages.Add(String.Format("Field {0}: {1} must be {2}-{3} chars. '{4}'",
											field.FieldName,
											field.FieldDescription,
											field.MinLength.ToString(),
											iLength.ToString(),
											field.FieldValue));
										bResult = false;
									}
									else
									{
										if (field.ForceUpperCase)
										{
											// Only the emitted text is upper-cased;
											// field.FieldValue keeps its original case.
											sVal = sVal.ToUpper();
											if (field.BarcodeIdentifier)
												barcodeIdentifierCount--;
										}
										else
										{
											if (field.BarcodeIdentifier)
												barcodeIdentifierCount--;
										}
									}
								}
								break;

							case BarcodeValueType.Constant:
								if (sVal.Length <= 0)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} is required, must be {2}-{3} chars.",
												field.FieldName, field.FieldDescription, field.MinLength.ToString(), iLength.ToString()));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else
								{
									bool bMatch = false;
									StringBuilder sbList = new StringBuilder();
									// Matching is exact and case-sensitive. sbList collects the
									// constants checked so far for the message, which is the full
									// list whenever no match is found.
									foreach (string sConst in field.ValidConstants)
									{
										sbList.Append(string.Format("\n{0}", sConst));
										if (sVal.Equals(sConst))
										{
											bMatch = true;
											break;
										}
									}
									if (!bMatch)
									{
										messages.Add(String.Format("Field {0}: {1} contains an invalid value, expected: {2} got  '{3}'",
												field.FieldName, field.FieldDescription, sbList.ToString(), field.FieldValue));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								break;

							// Empty values follow the Required rule, and non-empty ones must be
							// MinLength to the limit long. A required field is always tested as a
							// date. An optional one accepts "0" as a placeholder, rejects any
							// other single character and tests the rest. The year checks read
							// field.FieldValue rather than the trimmed record.
							case BarcodeValueType.YearDateTimeString:
								if (sVal.Length <= 0)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} is required, must be {2}-{3} chars.",
												field.FieldName, field.FieldDescription, field.MinLength.ToString(), iLength.ToString()));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (sVal.Length < field.MinLength ||
										 sVal.Length > iLength)
								{
									messages.Add(String.Format("Field {0}: {1} must be {2}-{3} chars. '{4}'",
											field.FieldName,
											field.FieldDescription,
											field.MinLength.ToString(),
											iLength.ToString(),
											field.FieldValue));
									bResult = false;
								}
								else if (field.Required)
								{
									//If length==4 then this must be a year field.  Adjust the fieldValue to be a midnight Jan of the year.
									if (field.FieldValue.Length == 4)
									{
										// A four-character value, a bare year yyyy, is rewritten
										// in the field itself to 01/01/yyyy before the date test,
										// so validation changes the stored value; the emitted text
										// still uses the original sVal.
										field.FieldValue = string.Format("01/01/{0}", field.FieldValue);
									}

									if (!SafeDateTimeTest(field.FieldValue, field))
									{
										messages.Add(String.Format("Field {0}: {1} is not a valid date '{2}'",
														field.FieldName, field.FieldDescription, field.FieldValue));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (sVal.Length == 1 && field.FieldValue != "0")
								{
									messages.Add(String.Format("Field {0}: {1} is not valid '{2}'",
													   field.FieldName, field.FieldDescription, field.FieldValue));
									bResult = false;
								}
								else if (sVal.Length > 0 && field.FieldValue != "0")
								{
									//If length==4 then this must be a year field.  Adjust the fieldValue to be a midnight Jan of the year.
									if (field.FieldValue.Length == 4)
									{
										field.FieldValue = string.Format("01/01/{0}", field.FieldValue);
									}

									if (!SafeDateTimeTest(field.FieldValue, field))
									{
										messages.Add(String.Format("Field {0}: {1} is not a valid date '{2}'",
														field.FieldName, field.FieldDescription, field.FieldValue));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else
								{
									if (field.BarcodeIdentifier)
										barcodeIdentifierCount--;
								}
								break;
							// Follows the same rules as YearDateTimeString without the year
							// rewrite. The header expiration field uses this type, so its default
							// "0" passes when that field is optional.
							case BarcodeValueType.DateTimeString:
								if (sVal.Length <= 0)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} is required, must be {2}-{3} chars.",
												field.FieldName, field.FieldDescription, field.MinLength.ToString(), iLength.ToString()));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (sVal.Length < field.MinLength ||
										 sVal.Length > iLength)
								{
									messages.Add(String.Format("Field {0}: {1} must be {2}-{3} chars. '{4}'",
											field.FieldName,
											field.FieldDescription,
											field.MinLength.ToString(),
											iLength.ToString(),
											field.FieldValue));
									bResult = false;
								}
								else if (field.Required)
								{
									if (!SafeDateTimeTest(field.FieldValue, field))
									{
										messages.Add(String.Format("Field {0}: {1} is not a valid date '{2}'",
														field.FieldName, field.FieldDescription, field.FieldValue));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (sVal.Length == 1 && field.FieldValue != "0")
								{
									messages.Add(String.Format("Field {0}: {1} is not valid '{2}'",
													   field.FieldName, field.FieldDescription, field.FieldValue));
									bResult = false;
								}
								else if (sVal.Length > 0 && field.FieldValue != "0")
								{
									if (!SafeDateTimeTest(field.FieldValue, field))
									{
										messages.Add(String.Format("Field {0}: {1} is not a valid date '{2}'",
														field.FieldName, field.FieldDescription, field.FieldValue));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else
								{
									if (field.BarcodeIdentifier)
										barcodeIdentifierCount--;
								}
								break;
							// Date has no length bounds; only the date test on the trimmed record
							// applies.
							case BarcodeValueType.Date:
								if (sVal.Length <= 0)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} is required", 
											field.FieldName, field.FieldDescription));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (!SafeDateTimeTest(sVal, field))
								{
									messages.Add(String.Format("Field {0}: {1} is not a valid date '{2}'",
										field.FieldName,
										field.FieldDescription,
										field.FieldValue));
									bResult = false;
								}
								else
								{
									if (field.BarcodeIdentifier)
										barcodeIdentifierCount--;
								}
								break;
							case BarcodeValueType.DateTime:
								// For DateTime, a one-character value is treated like an empty
								// one, so "0" counts as absent rather than going to the date test.
								if (sVal.Length <= 1)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} is required", 
											field.FieldName, field.FieldDescription));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (!SafeDateTimeTest(sVal, field))
								{
									messages.Add(String.Format("Field {0}: {1} is not a valid date '{2}'",
										field.FieldName,
										field.FieldDescription,
										field.FieldValue));
									bResult = false;
								}
								else
								{
									if (field.BarcodeIdentifier)
										barcodeIdentifierCount--;
								}
								break;
							// Length bounds are checked first, then the text must parse as Int32.
							case BarcodeValueType.Year:
								if (sVal.Length <= 0)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} must be 4 chars '{2}'",
											field.FieldName, field.FieldDescription, field.FieldValue));
										bResult = false;
									}

									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (sVal.Length < field.MinLength || sVal.Length > iLength)
								{
									messages.Add(String.Format("Field {0}: {1} must be {2}-{3} chars. '{4}'",
											field.FieldName,
											field.FieldDescription,
											field.MinLength.ToString(),
											iLength.ToString(),
											field.FieldValue));
									bResult = false;
								}
								else if (!SafeInt32Test(sVal, field))
								{
									messages.Add(String.Format("Field {0}: {1} is not a valid year '{2}'",
										field.FieldName,
										field.FieldDescription,
										field.FieldValue));
									bResult = false;
								}
								else
								{
									if (field.BarcodeIdentifier)
										barcodeIdentifierCount--;
								}
								break;

							// Numeric has no length check; any text Int32.Parse accepts passes,
							// including a leading sign.
							case BarcodeValueType.Numeric:
								if (sVal.Length <= 0)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} is required, must be {2}-{3} chars.",
												field.FieldName, field.FieldDescription, field.MinLength.ToString(), iLength.ToString()));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (!SafeInt32Test(sVal, field))
								{
									messages.Add(String.Format("Field {0}: {1} is not a valid number '{2}'",
										field.FieldName,
										field.FieldDescription,
										field.FieldValue));
									bResult = false;
								}
								else
								{
									if (field.BarcodeIdentifier)
										barcodeIdentifierCount--;
								}
								break;

							// Time values pass when CValidate.TimeSafe accepts the trimmed record.
							case BarcodeValueType.Time:
								if (sVal.Length <= 0)
								{
									if (field.Required)
									{
										messages.Add(String.Format("Field {0}: {1} is required, must be {2}-{3} chars.",
												field.FieldName, field.FieldDescription, field.MinLength.ToString(), iLength.ToString()));
										bResult = false;
									}
									else
									{
										if (field.BarcodeIdentifier)
											barcodeIdentifierCount--;
									}
								}
								else if (!SafeTimeSpanTest(sVal, field))
								{
									messages.Add(String.Format("Field {0}: {1} is not a valid time '{2}'",
										field.FieldName,
										field.FieldDescription,
										field.FieldValue));
									bResult = false;
								}
								else
								{
									if (field.BarcodeIdentifier)
										barcodeIdentifierCount--;
								}
								break;
							default:
								// Any value type without a case above, such as Unknown, fails
								// validation here instead of throwing.
								messages.Add(String.Format("Field {0}: {1} ValueType not supported {2}  value  '{3}'",
												field.FieldName, field.FieldDescription,
												field.ValueType.ToString(), field.FieldValue));
								bResult = false;
								break;
						}// end switch fieldValue type

						// Empty records add nothing. In a MultipleFields group, records are joined
						// by U+001E. In other groups, field values are concatenated with no
						// separator, and Parse reads them back by MaxLength offsets.
						if (sVal.Length > 0)
						{
							if (group.MultipleFields && sbGroup.Length > 0)
							{
								sbGroup.Append('\u001E');
							}
							sbGroup.Append(sVal);
						}
					}// end record loop foreach
				}// end field foreach loop


				//## Add valid group to result, add group seperator where needed.
				if (sbResult.Length > 0)
				{
					// Groups are joined by U+001D, written only once the result already holds
					// text.
					sbResult.Append('\u001D');
				}

				sbResult.Append(sbGroup.ToString());
			}

			//# append barcode end of text; end of transmission.
			sbResult.Append('\u0004');


			// The measured length includes the trailing U+0004. On overflow, an identity string is
			// built for the message from whichever barcode interfaces this object implements. Each
			// Insert(0, ...) puts its text in front, so an organization barcode that is also an
			// assignment and a personnel barcode reads Personnel Barcode, then Assignment Barcode,
			// then country, state, type and ID.
			if (sbResult.Length > this.BarcodeLength && (!ignoreLength))
			{
				StringBuilder sbId = new StringBuilder();
				if (this is IBarcodeOrganization)
				{
					sbId.Append(String.Format("{0}, {1}, {2}, {3}",
						((IBarcodeOrganization)this).ORGCountry,
						((IBarcodeOrganization)this).ORGState,
						((IBarcodeOrganization)this).ORGType,
						((IBarcodeOrganization)this).ORGID));
					if (this is IAssignmentBarcode)
					{
						sbId.Insert(0, String.Format("Assignment Barcode {0}, ", ((IAssignmentBarcode)this).Assignment));
					}
					else if (this is IEquipmentBarcode)
					{
						sbId.Insert(0, String.Format("Equipment Barcode {0}, {1}, ",
							((IEquipmentBarcode)this).EID,
							((IEquipmentBarcode)this).Description));
					}
					if (this is IMedicalBarcode)
					{
						sbId.Insert(0, String.Format("Medical Barcode {0}, ", ((IMedicalBarcode)this).PID));
					}
					if (this is IPersonnelBarcode)
					{
						sbId.Insert(0, String.Format("Personnel Barcode {0}, {1}, {2}, ",
							((IPersonnelBarcode)this).PID,
							((IPersonnelBarcode)this).FirstName,
							((IPersonnelBarcode)this).LastName));
					}
				}
				else if (this is IPatientBarcode)
				{
					sbId.Append(String.Format("PatientBarcode {0}, {1} {2}",
						((IPatientBarcode)this).IdentityCode,
						((IPatientBarcode)this).FirstName,
						((IPatientBarcode)this).LastName));
				}
				messages.Add(String.Format("Length Error: Barcode length is {0} must be {1} chars or less. Identity-{2}",
					sbResult.Length,
					this.BarcodeLength,
					sbId.ToString()));
				bResult = false;
			}

			// Recognition depends only on the identifier fields, so BarcodeData can be updated
			// even when other fields failed and bResult is false.
			if (barcodeIdentifierCount == 0)
			{
				recognizedBarcode = true;
				this.BarcodeData = sbResult.ToString();
			}

			return bResult;
		}

		/// <summary>
		/// Expects text ending in U+0004 with exactly one U+001D-separated piece per group;
		/// otherwise it returns false with no messages and no recognition. Any exception, including
		/// one from null input or from ValidateData, also yields false.
		/// </summary>
		protected virtual bool Parse(string sBarcodeData, out bool recognizedBarcode, out IList<string> messages)
		{
			bool result = false;
			messages = new List<string>();
			recognizedBarcode = false;

			try
			{
				//## Simple qualification test in multiple areas in this method.
				if (sBarcodeData.Length > 0 && sBarcodeData[sBarcodeData.Length - 1] == '\u0004')
				{
					string[] txtHeader, txtGroups;
					int grpIdx;
					CBarcodeGroup group;
					string[] txtFields;

					// Separate message from end of text character.
					txtHeader = sBarcodeData.Split('\u0004');
					// Parse message by groups.
					txtGroups = txtHeader[0].Split('\u001D');

					//# Verify honest to goodness good barcode; number of expected groups
					if (txtGroups.Length == _InstanceBarcodeGroups.Count)
					{
						grpIdx = 0;

						// Groups are paired with pieces by position in the dictionary's
						// enumeration order, the same order ValidateData uses to write them.
						foreach (var item in _InstanceBarcodeGroups.Values)
						{
							group = item;
							if (group.MultipleFields)
							{
								foreach (var fldItem in group.GroupFields.Values)
								{
									try
									{
										// Each field of a MultipleFields group receives the whole
										// group text, separators included; ValidateData splits it
										// into records afterwards.
										fldItem.FieldValue = txtGroups[grpIdx];
									}
									catch
									{
									}
								}

							}
							else
							{
								// Only the text before the first U+001E is sliced; each field is
								// read at a fixed offset.
								txtFields = txtGroups[grpIdx].Split('\u001E');

								// The cursor advances by each field's full MaxLength even when
								// less was read. With MaxLength values 7, 1 and 2, the fields
								// start at offsets 0, 7 and 8, and the next one at 10.
								int iIndex = 0;
								int fldIdx = 0;
								CBarcodeField field;
								int length;

								foreach (var fldItem in group.GroupFields.Values)
								{
									fldIdx++;
									try
									{
										field = fldItem;
										// adjust if default length longer than remaining data.
										length = field.MaxLength;

										// The last read is shortened when the data runs out. A
										// field starting at or past the end gets a length of zero
										// or less and keeps its previous value.
										if (txtFields[0].Length - iIndex < length)
										{
											length = txtFields[0].Length - iIndex;
										}

										if (length > 0)
										{
											// barcode field is special cases: need to be able to bypass length trim.
											if (fldIdx == group.GroupFields.Count)
											{
												// Only the final field, and only when marked
												// DontTruncateData, may take everything that remains
												// beyond its MaxLength.
												if (field.DontTruncateData && txtFields[0].Length - iIndex > length)
												{
													length = txtFields[0].Length - iIndex;
												}
											}

											field.FieldValue = txtFields[0].Substring(iIndex, length);
										}
									}
									catch
									{
										// don't set field value
									}
									//# Increment start cursor
									iIndex += fldItem.MaxLength;
								}
							}
							grpIdx++;
						}

						// Validation uses the parsing length limits, still enforces BarcodeLength,
						// and sets recognition and BarcodeData.
						result = ValidateData(false, out recognizedBarcode, out messages, true);
					}
				}
			}
			catch
			{
				result = false;
			}

			return result;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Used by ValidateData. Like the other Safe helpers, it throws ArgumentException for a
		/// field of another value type and otherwise reports only whether the text converts.
		/// </summary>
		protected static bool SafeTimeSpanTest(string fieldValue, CBarcodeField field)
		{
			TimeSpan result = new TimeSpan();
			switch (field.ValueType)
			{
				case BarcodeValueType.Time:
					return CValidate.TimeSafe(fieldValue, ref result);
				default:
					throw new ArgumentException("The field does not support System.TimeSpan.");
			}
		}

		protected static bool SafeDateTimeTest(string fieldValue, CBarcodeField field)
		{
			DateTime result = new DateTime();
			switch (field.ValueType)
			{
				case BarcodeValueType.Date:
				case BarcodeValueType.DateTime:
				case BarcodeValueType.DateTimeString:
				case BarcodeValueType.YearDateTimeString:
					// DateSafe is called with the same flag values as in GetFieldValue, so
					// validation and reading accept the same date text.
					return CValidate.DateSafe(fieldValue, ref result, false, true, false);
				default:
					throw new ArgumentException("The field's type does not support System.DateTime.");
			}
		}

		protected static bool SafeInt32Test(string fieldValue, CBarcodeField field)
		{
			bool bResult;
			switch (field.ValueType)
			{
				case BarcodeValueType.Numeric:
				case BarcodeValueType.Year:
					try
					{
						// Any exception from Int32.Parse, including overflow beyond the Int32
						// range or a format error, counts as invalid.
						Int32.Parse(fieldValue);
						bResult = true;
					}
					catch
					{
						bResult = false;
					}
					break;
				default:
					throw new ArgumentException("The specified field does not support System.Int32.");
			}
			return bResult;
		}
		#endregion
	}//end class
}//end namespace
