using System;
using Elledor.Smartcard.Nfc;

namespace Elledor.Smartcard
{
    /// <summary>
    /// Smartcard types supported
    /// </summary>
	public enum CardType : int {
        UNKNOWN = 0,
		ICLASS_UNKNOWN = 1,
		
        ICLASS2KS = 24,
        ICLASS16KS = 26,
		
        ICLASS8x2KS = 28,
		ICLASS32KS_16_16 = 29,
		ICLASS32KS_16_8x2 = 30,
		ICLASS32KS_8x2_16 = 31,
		ICLASS32KS_8x2_8x2 = 32,

        MIFARE_DESFire = 48,
        MIFARE_DESFire2K = 49,
        MIFARE_DESFire4K = 50,
        MIFARE_DESFire8K = 51,

        TiTagIt = 0X12,
        NxpIcodeSLI = 0X14,
        NxpIcodeSLIS = 0X103,

        MIFARE_ULTRALIGHT = 3,

        /// <summary>
        /// Same value as ICLASS_UNKNOWN (1), so a switch cannot list both, and GetConnection takes
        /// its iCLASS branch for MIFARE_1K.
        /// </summary>
        MIFARE_1K = 1,

        MIFARE_4K = 2
    }

    /// <summary>
    /// Presence indicator of a smart card within a reader.
    /// </summary>
    [Flags]
	public enum CardContainer : int {
        /// <summary>
        /// Flags start at 1, not 0, so None is a bit of its own and can be set together with
        /// others. General | Medical is 6.
        /// </summary>
        None = 1,
		General  = 2 ,
        Medical = 4,
        Company  = 8,
    }

    /// <summary>
    /// Setting the presence of a smart card.
    /// </summary>
    public enum CardState : int {
		/// <summary>
		/// Card not present.
		/// </summary>
		CardStateEmpty = 16,

        /// <summary>
        /// Card inserted but not powered.
        /// </summary>
        CardStatePresent = 32,
    }

	public enum ApplicationKey_enum : int {
		Factory   = 0,
		Salamander = 1
	}
}
