using System;

namespace Elledor.Smartcard.Nfc
{
	/// <summary>
	/// Type Name Format: The TNF field is used to indicate the structure of the Type field.
	/// <see cref="http://developer.android.com/reference/android/nfc/NdefRecord.html"/>
	/// </summary>
	public enum Tnf : byte
	{
		/// <summary>
		/// Values fill the 3-bit TNF field of an NDEF record header, so 7 is the largest.
		/// </summary>
		EMPTY = 0x00,

		WELL_KNOWN = 0x01,

		MIME_MEDIA = 0x02,

		ABSOLUTE_URI = 0x03,

		EXTERNAL_TYPE = 0x04,

		UNKNOWN = 0x05,

		UNCHANGED = 0x06,

		RESERVED = 0x07
	}
}
