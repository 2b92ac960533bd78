/*
 * Holds a fixed table of fourteen reader definitions and exposes it only through explicitly
 * implemented, read-only ICollection<ReaderAssembly> members, so callers must cast the instance to
 * that interface or enumerate it. Each entry pairs a "type name, assembly name" string with
 * platforms, a description, a source kind and a required flag. ReaderAssembly later splits that
 * string into the type part and a .dll file name. GetDescription maps the same strings back to
 * descriptions without reading the table. The two static source tests sort Enum_ReaderSourceObject
 * values for ReaderAssembly.IsSmartCardReader and IsBarcodeReader.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elledor.Scanner.Reader
{
	/// <summary>
	/// Defined Readers
	/// </summary>
	public class DefinedReaders : ICollection<ReaderAssembly>
  {
		/// <summary>
		/// Each string is "full type name, assembly name"; for example TYPE_PCUSB yields the type
		/// part Elledor.Scanner.Reader.PCUSB and the file PCUSB.dll through ReaderAssembly.
		/// </summary>
		private const string TYPE_PCUSB = "Elledor.Scanner.Reader.PCUSB, PCUSB";
		private const string TYPE_PCUSB_WPF = "Elledor.Scanner.Reader.ReaderPCUSBWpf, PCUSB";
		private const string TYPE_PCSERIAL = "Elledor.Scanner.Reader.PCSerial, PCSerial";
		private const string TYPE_PCSERIAL_WPF = "Elledor.Scanner.Reader.PCSerialWPF, PCSerial";
		private const string TYPE_MOTO_BC = "Elledor.Scanner.Reader.ReaderSymbolMobile15, ReaderSymbolMobile15";
		private const string TYPE_MOTO_FPSCR = "Elledor.Scanner.Reader.ReaderSymbolBSCR, ReaderSymbolMobile15";
		private const string TYPE_MOTO_AMESYS = "Elledor.Scanner.Reader.ReaderAmesys, ReaderSmartCard";
		private const string TYPE_SC = "Elledor.Scanner.Reader.ReaderSmartCard, ReaderSmartCard";
		private const string TYPE_SC_WPF = "Elledor.Scanner.Reader.ReaderSmartCardWPF, ReaderSmartCardWPF";
		private const string TYPE_DAP_SC = "Elledor.Scanner.Reader.SmartCardAntenna, ReaderSmartCard";
		private const string TYPE_DAP_BC = "Elledor.Scanner.Reader.DapReader, ReaderDAPScanner";
		private const string TYPE_SC_SERIAL = "Elledor.Scanner.Reader.ReaderSmartCardSerial, ReaderSmartCardSerial";
		private const string TYPE_DATALOGIC_META = "Elledor.Devices.Datalogic.DatalogicReader, ReaderDatalogic";
    private const string TYPE_LABCAL = "Elledor.Devices.Labcal.LabcalReader, ReaderLabcal";

		/// <summary>
		/// WPF and non-WPF variants share a description, so D_USB, D_SERIAL and D_SC each appear on
		/// two table entries.
		/// </summary>
		private const string D_USB = "USB Reader";
		private const string D_SERIAL = "Serial Reader";
		private const string D_MOTO_BC = "Motorola Barcode Reader";
		private const string D_MOTO_FPSCR = "Motorola Smartcard Reader";
		private const string D_MOTO_AMESYS = "Motorola HF RFID Reader";
		private const string D_SC = "SmartCard";
		private const string D_DAP_SC = "DAP Smartcard Reader";
		private const string D_DAP_BC = "DAP Barcode Reader";
		private const string D_SC_SERIAL = "SmartCard Serial";
		private const string D_DATALOGIC_META = "Datalogic Meta Device";
    private const string D_LABCAL = "Crossmatch Technologies Be.U";

    /// <summary>
    /// Add, Clear and Remove all throw NotSupportedException, which matches IsReadOnly returning
    /// true; the table changes only by editing _Readers.
    /// </summary>
    void ICollection<ReaderAssembly>.Add(ReaderAssembly item)
    {
      throw new NotSupportedException();
    }

    void ICollection<ReaderAssembly>.Clear()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// ReaderAssembly does not overload ==, so this compares references: only the instances held in
    /// _Readers match, and a new ReaderAssembly built from the same constants returns false.
    /// </summary>
    bool ICollection<ReaderAssembly>.Contains(ReaderAssembly item)
    {
      foreach (var reader in _Readers)
      {
        if (reader == item)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Delegates to Array.CopyTo, which throws if array is null or has fewer than Count slots from
    /// arrayIndex onward.
    /// </summary>
    void ICollection<ReaderAssembly>.CopyTo(
      ReaderAssembly[] array,
      int arrayIndex)
    {
      _Readers.CopyTo(array, arrayIndex);
    }

    int ICollection<ReaderAssembly>.Count
    {
      get { return _Readers.Length; }
    }

    bool ICollection<ReaderAssembly>.IsReadOnly
    {
      get { return true; }
    }

    bool ICollection<ReaderAssembly>.Remove(ReaderAssembly item)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Both enumerators walk _Readers in declaration order.
    /// </summary>
    IEnumerator<ReaderAssembly> IEnumerable<ReaderAssembly>.
      GetEnumerator()
    {
      return ((IEnumerable<ReaderAssembly>)_Readers).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<ReaderAssembly>)_Readers).GetEnumerator();
    }

		/// <summary>
		/// Gets reader description by type name
		/// </summary>
		public static string GetDescription(string typeName)
		{
			// Matching is exact and case-sensitive, so spacing must agree with the constants:
			// "Elledor.Scanner.Reader.PCUSB,PCUSB" without the space, or a null typeName, matches
			// nothing.
			if (typeName == TYPE_PCUSB || typeName == TYPE_PCUSB_WPF)
			{
				return D_USB;
			}

			if (typeName == TYPE_PCSERIAL || typeName == TYPE_PCSERIAL_WPF)
			{
				return D_SERIAL;
			}

			if (typeName == TYPE_MOTO_BC)
			{
				return D_MOTO_BC;
			}

			if (typeName == TYPE_MOTO_FPSCR)
			{
				return D_MOTO_FPSCR;
			}

			if (typeName == TYPE_MOTO_AMESYS)
			{
				return D_MOTO_AMESYS;
			}

			if (typeName == TYPE_SC || typeName == TYPE_SC_WPF)
			{
				return D_SC;
			}

			if (typeName == TYPE_DAP_SC)
			{
				return D_DAP_SC;
			}

			if (typeName == TYPE_DAP_BC)
			{
				return D_DAP_BC;
			}

			if (typeName == TYPE_SC_SERIAL)
			{
				return D_SC_SERIAL;
			}

			if (typeName == TYPE_DATALOGIC_META)
			{
				return D_DATALOGIC_META;
			}

      if (typeName == TYPE_LABCAL)
      {
        return D_LABCAL;
      }

			// Unknown type names return an empty string, not null.
			return string.Empty;
		}

    /// <summary>
    /// Determines whether is IReader barcode source
    /// </summary>
    public static bool IsBarcodeSource(Enum_ReaderSourceObject source)
    {
      // BeU and PsionWAP count as barcode sources even though no table entry uses them.
      // SmartCardAmesys is in neither this list nor the smart card list, so the TYPE_MOTO_AMESYS
      // entry reports false for both categories.
      switch (source)
      {
        case Enum_ReaderSourceObject.PCSerial:
        case Enum_ReaderSourceObject.PCUSB:
        case Enum_ReaderSourceObject.DAPDeviceBarcode:
        case Enum_ReaderSourceObject.DatalogicMetaDevice:
        case Enum_ReaderSourceObject.SymbolDeviceBarcode:
        case Enum_ReaderSourceObject.BeU:
        case Enum_ReaderSourceObject.PsionWAP:
        case Enum_ReaderSourceObject.LabcalBarcode:
          {
            return true;
          }
        default:
          {
            return false;
          }
      }
    }

    /// <summary>
    /// Determines whether is IReader smart card source
    /// </summary>
    public static bool IsSmartCardSource(Enum_ReaderSourceObject source)
    {
      // Unknown, every barcode source and SmartCardAmesys fall through to default and return
      // false.
      switch (source)
      {
        case Enum_ReaderSourceObject.SmartCard:
        case Enum_ReaderSourceObject.SymbolBSCR:
        case Enum_ReaderSourceObject.SmartCardAntenna:
        case Enum_ReaderSourceObject.SmartCardSerial:
          {
            return true;
          }
        default:
          {
            return false;
          }
      }
    }

    /// <summary>
    /// This is an instance field, so each DefinedReaders builds its own array of new ReaderAssembly
    /// objects. Five entries pass true for required: TYPE_MOTO_BC, TYPE_MOTO_FPSCR, TYPE_DAP_BC,
    /// TYPE_DATALOGIC_META and TYPE_LABCAL.
    /// </summary>
    readonly ReaderAssembly[] _Readers = new[]
    {
      new ReaderAssembly(
        TYPE_PCUSB, new[] { "PC" }, D_USB,
        Enum_ReaderSourceObject.PCUSB, false),
      new ReaderAssembly(
        TYPE_PCUSB_WPF, new[] { "WPF" }, D_USB,
        Enum_ReaderSourceObject.PCUSB, false),

      new ReaderAssembly(
        TYPE_PCSERIAL, new[] { "PC" }, D_SERIAL,
        Enum_ReaderSourceObject.PCSerial, false),
      new ReaderAssembly(
        TYPE_PCSERIAL_WPF, new[] { "WPF" }, D_SERIAL,
        Enum_ReaderSourceObject.PCSerial, false),

      new ReaderAssembly(
        TYPE_MOTO_BC, new[] { "Symbol" }, D_MOTO_BC,
        Enum_ReaderSourceObject.SymbolDeviceBarcode, true),
      new ReaderAssembly(
        TYPE_MOTO_FPSCR, new[] { "Symbol" }, D_MOTO_FPSCR,
        Enum_ReaderSourceObject.SymbolBSCR, true),
      new ReaderAssembly(
        TYPE_MOTO_AMESYS, new[] { "Symbol" }, D_MOTO_AMESYS,
        Enum_ReaderSourceObject.SmartCardAmesys, false),

      new ReaderAssembly(
        TYPE_SC, new[] { "PC" }, D_SC,
        Enum_ReaderSourceObject.SmartCard, false),
      new ReaderAssembly(
        TYPE_DAP_SC, new[] { "DAP" }, D_DAP_SC,
        Enum_ReaderSourceObject.SmartCardAntenna, false),
      new ReaderAssembly(
        TYPE_DAP_BC, new[] { "DAP" }, D_DAP_BC,
        Enum_ReaderSourceObject.DAPDeviceBarcode, true),

      new ReaderAssembly(
        TYPE_SC_SERIAL, new[] { "PC" }, D_SC_SERIAL,
        Enum_ReaderSourceObject.SmartCardSerial, false),
      new ReaderAssembly(
        TYPE_SC_WPF, new[] { "WPF" }, D_SC,
        Enum_ReaderSourceObject.SmartCard, false),

      new ReaderAssembly(
        TYPE_DATALOGIC_META, new[] { "Datalogic" }, D_DATALOGIC_META,
        Enum_ReaderSourceObject.DatalogicMetaDevice, true),

      new ReaderAssembly(
        TYPE_LABCAL, new[] { "Labcal" }, D_LABCAL,
        Enum_ReaderSourceObject.LabcalBarcode, true)
    };
	}
}
