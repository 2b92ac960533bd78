using System.Linq;

namespace Elledor.App.Common.Barcode
{
    /// <summary>
    /// ASCII separator character defined in ISO 15434 and used to parse the 2d barcode record elements.
    /// </summary>
    public enum BarcodeSpecialChars : byte
    {
        /// <summary>
        /// The 0xF0 to 0xF4 values sit above the 7-bit ASCII range, so they cannot clash with
        /// printable data or the control separators below.
        /// </summary>
        ASC_ORIG_SEP = 0xF0,                    // ASCII separator delineates Format Header from Format Data
        ASC_PERSON = 0xF1,                      // Personnel Barcode
        ASC_EQUIPMENT = 0xF2,                   // Equipment Barcode
        ASC_ASSIGNMENT = 0xF3,                  // Assignment Barcode
        ASC_MEDICAL = 0xF4,                     // Medical Info Barcode
        /// <summary>
        /// Unlike the other type markers this is the printable letter 'P', so a patient marker can
        /// also occur inside ordinary text data.
        /// </summary>
        ASC_PATIENT = 0x50,                     // Patient Barcode ('P')
        FileSeparator = 0x1C,                   // Field Separator for International Data
        GroupSeparator = 0x1D,                  // Group Separator for for International Data
        RecordSeparator = 0x1E,                 // Record Separator for International Data
        UnitSeparator = 0x1F,                   // Unit Separator for International Data
        /// <summary>
        /// Control characters 0x1C to 0x1F and 0x04 are the standard ASCII separators used to split
        /// format records.
        /// </summary>
        EndOfTransmission = 0x4                 // End of Transmission Character
    }
}
