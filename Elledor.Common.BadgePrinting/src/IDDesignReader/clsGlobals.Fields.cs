/*
 * Bundles the file information with four lookup tables, keyed by int, of constants, INI entries,
 * printer groups and special characters. The public constructor leaves all of them null.
 */
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
	public class clsGlobals
	{
		
		private clsFileInfo _clsFileInfo = null;
		internal System.Collections.Generic.Dictionary<int, clsConstant> _Constants = null;
		internal System.Collections.Generic.Dictionary<int, clsINI> _INIs = null;
		internal System.Collections.Generic.Dictionary<int, clsPrinterGroup> _PrinterGroups = null;
		internal System.Collections.Generic.Dictionary<int, clsSpecialChar> _SpecialChars = null;

		public clsGlobals()
		{
		}

		/// <summary>
		/// Stores the given references as they are, so the caller and this object share the same
		/// dictionaries.
		/// </summary>
		internal clsGlobals(clsFileInfo fileInfo, System.Collections.Generic.Dictionary<int, clsConstant> constants, System.Collections.Generic.Dictionary<int, clsINI> inis, System.Collections.Generic.Dictionary<int, clsPrinterGroup> printerGroups, System.Collections.Generic.Dictionary<int, clsSpecialChar> specialChars) : this()
		{
			this._clsFileInfo = fileInfo;
			this._Constants = constants;
			this._INIs = inis;
			this._PrinterGroups = printerGroups;
			this._SpecialChars = specialChars;
		}
	}
}
