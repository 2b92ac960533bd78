/*
 * Holds the settings for one line of a design area: page and record placement, position and size,
 * rotation, colors, image brightness and contrast, font, field binding and vignette options. Most
 * numeric fields start at int.MinValue or double.MinValue, so any value never assigned reads back
 * as that extreme rather than as zero. A handful start at working values instead: rotation,
 * offset, center and pad/trim at 0, font size at 9 and the vignette fields at 100, 10000 or 0.
 * Objects are built empty and filled through the setters, or filled in one step by the long
 * constructor. Clone gives an independent copy.
 */
using System;
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
	public class clsDesignAreaLine : ICloneable
	{
		
		/// <summary>
		/// Left at int.MinValue until set, so a line never given a page can be told apart from one
		/// on page 0.
		/// </summary>
		private int _intPAGENUMBER = int.MinValue;
		public int intPAGENUMBER {
			get {
				return this._intPAGENUMBER;
			}
			set {
				this._intPAGENUMBER = value;
			}
		}
		private int _intRecordNumber = int.MinValue;
		public int intRecordNumber {
			get {
				return this._intRecordNumber;
			}
			set {
				this._intRecordNumber = value;
			}
		}
		private int _intDesignArea = int.MinValue;
		public int intDesignArea {
			get {
				return this._intDesignArea;
			}
			set {
				this._intDesignArea = value;
			}
		}
		private string _strLineType = null;
		public string strLineType {
			get {
				return this._strLineType;
			}
			set {
				this._strLineType = value;
			}
		}
		/// <summary>
		/// Declared as int despite its prefix, so any fractional position must be converted before
		/// it is stored here; the Y, height and width fields below are the same.
		/// </summary>
		private int _sngXPOSITIONIN = int.MinValue;
		public int sngXPOSITIONIN {
			get {
				return this._sngXPOSITIONIN;
			}
			set {
				this._sngXPOSITIONIN = value;
			}
		}
		private int _sngYPOSITIONIN = int.MinValue;
		public int sngYPOSITIONIN {
			get {
				return this._sngYPOSITIONIN;
			}
			set {
				this._sngYPOSITIONIN = value;
			}
		}
		/// <summary>
		/// Starts at 0, unlike the position fields, so a line with no rotation assigned reads as
		/// unrotated rather than int.MinValue.
		/// </summary>
		private int _intROTATION = 0;
		public int intROTATION {
			get {
				return this._intROTATION;
			}
			set {
				this._intROTATION = value;
			}
		}
		/// <summary>
		/// The color fields start at int.MinValue, while the vignette background constant further
		/// down starts at 0.
		/// </summary>
		private int _lngCOLOR = int.MinValue;
		public int lngCOLOR {
			get {
				return this._lngCOLOR;
			}
			set {
				this._lngCOLOR = value;
			}
		}
		private int _lngBACKGROUNDCOLOR = int.MinValue;
		public int lngBACKGROUNDCOLOR {
			get {
				return this._lngBACKGROUNDCOLOR;
			}
			set {
				this._lngBACKGROUNDCOLOR = value;
			}
		}
		private int _lngKEEPCOLOR = int.MinValue;
		public int lngKEEPCOLOR {
			get {
				return this._lngKEEPCOLOR;
			}
			set {
				this._lngKEEPCOLOR = value;
			}
		}
		/// <summary>
		/// Brightness and contrast use double.MinValue as their starting value, the double
		/// counterpart of the int.MinValue default used elsewhere.
		/// </summary>
		private double _dblBRIGHTNESS = double.MinValue;
		public double dblBRIGHTNESS {
			get {
				return this._dblBRIGHTNESS;
			}
			set {
				this._dblBRIGHTNESS = value;
			}
		}
		private double _dblCONTRAST = double.MinValue;
		public double dblCONTRAST {
			get {
				return this._dblCONTRAST;
			}
			set {
				this._dblCONTRAST = value;
			}
		}
		private int _intImageDPI = int.MinValue;
		public int intImageDPI {
			get {
				return this._intImageDPI;
			}
			set {
				this._intImageDPI = value;
			}
		}
		private int _sngHEIGHTIN = int.MinValue;
		public int sngHEIGHTIN {
			get {
				return this._sngHEIGHTIN;
			}
			set {
				this._sngHEIGHTIN = value;
			}
		}
		private int _sngWIDTHIN = int.MinValue;
		public int sngWIDTHIN {
			get {
				return this._sngWIDTHIN;
			}
			set {
				this._sngWIDTHIN = value;
			}
		}
		private string _strFont = null;
		public string strFont {
			get {
				return this._strFont;
			}
			set {
				this._strFont = value;
			}
		}
		/// <summary>
		/// Starts at 9 rather than a sentinel, so a line with no size assigned reads as 9.
		/// </summary>
		private float _sngFONTSIZE = 9f;
		public float sngFONTSIZE {
			get {
				return this._sngFONTSIZE;
			}
			set {
				this._sngFONTSIZE = value;
			}
		}
		private string _strFIELDNAME_INDEX = null;
		public string strFIELDNAME_INDEX {
			get {
				return this._strFIELDNAME_INDEX;
			}
			set {
				this._strFIELDNAME_INDEX = value;
			}
		}
		/// <summary>
		/// Starts at int.MinValue here, whereas clsVerify starts its field of the same name at 0.
		/// </summary>
		private int _intMAXLENGTH = int.MinValue;
		public int intMAXLENGTH {
			get {
				return this._intMAXLENGTH;
			}
			set {
				this._intMAXLENGTH = value;
			}
		}
		/// <summary>
		/// Offset, center and pad/trim all start at 0.
		/// </summary>
		private int _intOFFSET = 0;
		public int intOFFSET {
			get {
				return this._intOFFSET;
			}
			set {
				this._intOFFSET = value;
			}
		}
		private int _intCENTER = 0;
		public int intCENTER {
			get {
				return this._intCENTER;
			}
			set {
				this._intCENTER = value;
			}
		}
		private int _intPADTRIM = 0;
		public int intPADTRIM {
			get {
				return this._intPADTRIM;
			}
			set {
				this._intPADTRIM = value;
			}
		}
		private string _strDESCRIPTION = null;
		public string strDESCRIPTION {
			get {
				return this._strDESCRIPTION;
			}
			set {
				this._strDESCRIPTION = value;
			}
		}
		private string _strDELETEYN = null;
		public string strDELETEYN {
			get {
				return this._strDELETEYN;
			}
			set {
				this._strDELETEYN = value;
			}
		}
		private string _strDEFAULTDATA = null;
		public string strDEFAULTDATA {
			get {
				return this._strDEFAULTDATA;
			}
			set {
				this._strDEFAULTDATA = value;
			}
		}
		private string _strFONTBI = null;
		public string strFONTBI {
			get {
				return this._strFONTBI;
			}
			set {
				this._strFONTBI = value;
			}
		}
		private int _intVerificationNumber = int.MinValue;
		public int intVerificationNumber {
			get {
				return this._intVerificationNumber;
			}
			set {
				this._intVerificationNumber = value;
			}
		}
		private int _lngTEXTFOREGROUND = int.MinValue;
		public int lngTEXTFOREGROUND {
			get {
				return this._lngTEXTFOREGROUND;
			}
			set {
				this._lngTEXTFOREGROUND = value;
			}
		}
		private int _lngVignetteConstant = int.MinValue;
		public int lngVignetteConstant {
			get {
				return this._lngVignetteConstant;
			}
			set {
				this._lngVignetteConstant = value;
			}
		}
		private string _strVignetteFONTBI = null;
		public string strVignetteFONTBI {
			get {
				return this._strVignetteFONTBI;
			}
			set {
				this._strVignetteFONTBI = value;
			}
		}
		private int _lngVignetteBackgroundConstant = 0;
		public int lngVignetteBackgroundConstant {
			get {
				return this._lngVignetteBackgroundConstant;
			}
			set {
				this._lngVignetteBackgroundConstant = value;
			}
		}
		private string _strVignetteBackgroundFONTBI = null;
		public string strVignetteBackgroundFONTBI {
			get {
				return this._strVignetteBackgroundFONTBI;
			}
			set {
				this._strVignetteBackgroundFONTBI = value;
			}
		}
		private int _lngVignetteObject = int.MinValue;
		public int lngVignetteObject {
			get {
				return this._lngVignetteObject;
			}
			set {
				this._lngVignetteObject = value;
			}
		}
		/// <summary>
		/// Starts at 100, while the fade percent further down starts at 0.
		/// </summary>
		private int _intVignetteObjectPercent = 100;
		public int intVignetteObjectPercent {
			get {
				return this._intVignetteObjectPercent;
			}
			set {
				this._intVignetteObjectPercent = value;
			}
		}
		/// <summary>
		/// Both vignette offsets start at 10000 rather than 0 or a sentinel, so code reading them
		/// cannot treat 0 as "not set".
		/// </summary>
		private int _intVignetteXOffset = 10000;
		public int intVignetteXOffset {
			get {
				return this._intVignetteXOffset;
			}
			set {
				this._intVignetteXOffset = value;
			}
		}
		private int _intVignetteYOffset = 10000;
		public int intVignetteYOffset {
			get {
				return this._intVignetteYOffset;
			}
			set {
				this._intVignetteYOffset = value;
			}
		}
		private int _intVignetteRoundCorners = 0;
		public int intVignetteRoundCorners {
			get {
				return this._intVignetteRoundCorners;
			}
			set {
				this._intVignetteRoundCorners = value;
			}
		}
		private int _intVignetteObjectFadePercent = 0;
		public int intVignetteObjectFadePercent {
			get {
				return this._intVignetteObjectFadePercent;
			}
			set {
				this._intVignetteObjectFadePercent = value;
			}
		}

		/// <summary>
		/// Leaves every field at its initializer value.
		/// </summary>
		public clsDesignAreaLine()
		{
		}

		/// <summary>
		/// Parameters follow the field order one for one, and every field is overwritten here, so
		/// none of the initializer defaults survive. Calling the empty constructor first adds
		/// nothing beyond those initializers.
		/// </summary>
		public clsDesignAreaLine(int pAGENUMBER, int recordNumber, int designArea, string lineType, int xPOSITIONIN, int yPOSITIONIN, int rOTATION, int cOLOR, int bACKGROUNDCOLOR, int kEEPCOLOR, double bRIGHTNESS, double cONTRAST, int imageDPI, int hEIGHTIN, int wIDTHIN, string font, float fONTSIZE, string fIELDNAME_INDEX, int mAXLENGTH, int oFFSET, int cENTER, int pADTRIM, string dESCRIPTION, string dELETEYN, string dEFAULTDATA, string fONTBI, int verificationNumber, int tEXTFOREGROUND, int vignetteConstant, string vignetteFONTBI, int vignetteBackgroundConstant, string vignetteBackgroundFONTBI, int vignetteObject, int vignetteObjectPercent, int vignetteXOffset, int vignetteYOffset, int vignetteRoundCorners, int vignetteObjectFadePercent) : this()
		{
			this.intPAGENUMBER = pAGENUMBER;
			this.intRecordNumber = recordNumber;
			this.intDesignArea = designArea;
			this.strLineType = lineType;
			this.sngXPOSITIONIN = xPOSITIONIN;
			this.sngYPOSITIONIN = yPOSITIONIN;
			this.intROTATION = rOTATION;
			this.lngCOLOR = cOLOR;
			this.lngBACKGROUNDCOLOR = bACKGROUNDCOLOR;
			this.lngKEEPCOLOR = kEEPCOLOR;
			this.dblBRIGHTNESS = bRIGHTNESS;
			this.dblCONTRAST = cONTRAST;
			this.intImageDPI = imageDPI;
			this.sngHEIGHTIN = hEIGHTIN;
			this.sngWIDTHIN = wIDTHIN;
			this.strFont = font;
			this.sngFONTSIZE = fONTSIZE;
			this.strFIELDNAME_INDEX = fIELDNAME_INDEX;
			this.intMAXLENGTH = mAXLENGTH;
			this.intOFFSET = oFFSET;
			this.intCENTER = cENTER;
			this.intPADTRIM = pADTRIM;
			this.strDESCRIPTION = dESCRIPTION;
			this.strDELETEYN = dELETEYN;
			this.strDEFAULTDATA = dEFAULTDATA;
			this.strFONTBI = fONTBI;
			this.intVerificationNumber = verificationNumber;
			this.lngTEXTFOREGROUND = tEXTFOREGROUND;
			this.lngVignetteConstant = vignetteConstant;
			this.strVignetteFONTBI = vignetteFONTBI;
			this.lngVignetteBackgroundConstant = vignetteBackgroundConstant;
			this.strVignetteBackgroundFONTBI = vignetteBackgroundFONTBI;
			this.lngVignetteObject = vignetteObject;
			this.intVignetteObjectPercent = vignetteObjectPercent;
			this.intVignetteXOffset = vignetteXOffset;
			this.intVignetteYOffset = vignetteYOffset;
			this.intVignetteRoundCorners = vignetteRoundCorners;
			this.intVignetteObjectFadePercent = vignetteObjectFadePercent;
		}

		/// <summary>
		/// Every field is a value type or a string, and strings cannot be changed in place, so
		/// changing any property on the copy leaves the original untouched.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
