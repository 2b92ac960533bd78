using System;
using System.Runtime.InteropServices;

namespace Elledor.Smartcard
{
	/// <summary>
	/// Direct imports from wce_stelhost.dll with no wrapping. Each call returns an int, and most
	/// also report a status word through the ref Status argument.
	/// </summary>
	public class SmartcardAmesys
	{
		#region Methods //--

		/// <summary>
		/// Initializes the library, sets the serial port address, sets the polling parameters, looks for a reader, enables it and sets the frequency to a default value
		/// 
		/// pollparam value : 0x00 	Poll Port, Poll remote port, Poll Baudrate, Do not change the frequency 
		///					  0x01 	Poll Port, Poll remote port, Poll Baudrate, Set frequency to 13.56 MHz
		///					  0x02	Poll Port, Poll remote port, Poll Baudrate, Set frequency to 27.12 MHz 
		///					  0x03	Poll Port, Poll remote port, Poll Baudrate, Set frequency to 40.68 MHz
		///					  0x04	Poll Port, Poll remote port, Poll Baudrate, Set frequency to 81.36 MHz
		///					  0x10	Poll Port, Do not poll Baudrate, Do not change the frequency
		///					  0x11	Poll Port, Do not poll Baudrate, Set frequency to 13.56 MHz 
		///		           	  0x20	Do not poll Port, Poll remote port, Do not poll Baudrate 
		///					  0xFF	Do not poll Port, Do not poll Baudrate, Do not change the frequency, Poll remote port	
		/// </summary>		
		/// <param name="PortAddr"></param>
		/// <param name="PollParam"></param>
		/// <returns></returns>
		[DllImport("wce_stelhost.dll")]
		public static extern int SH_Init_Library(Byte PortAddr, System.IntPtr PollParam);

		/// <summary>
		/// Remove the library
		/// </summary>
		[DllImport("wce_stelhost.dll")]
		public static extern void SH_Exit_Library();
		   
		/// <summary>
		/// Checks for cards presence
		/// </summary>
		/// <returns></returns>
		[DllImport("wce_stelhost.dll")]
		public static extern int SH_TAG_IsCardPresent(UInt16 Pollmask, UInt16 TIFSize, Byte[] TIFData, ref UInt16 Status);

		[DllImport("wce_stelhost.dll")]
		public static extern int SH_TAG_Enumerate(UInt16 Params, UInt16 TIFSize, Byte[] TIFData, ref UInt16 Status);

		[DllImport("wce_stelhost.dll")]
		public static extern int SH_TAG_Select(Byte CID, UInt16 Params, UInt16 TIFSize, Byte[] TIFData, UInt16 ATSSize, Byte[] ATSData, ref UInt16 Status);

		/// <summary>
		/// OutData is sent, and InData is filled by the native side. Byte arrays are blittable and
		/// pinned for the call, so InData must already hold at least InSize bytes.
		/// </summary>
		[DllImport("wce_stelhost.dll")]
		public static extern int SH_TAG_Transceive(Byte PCF, UInt16 TimeOut, UInt16 OutSize, Byte[] OutData, UInt16 HostDelay, UInt16 InSize, Byte[] InData, ref UInt16 Status);

		[DllImport("wce_stelhost.dll")]
		public static extern int SH_ISO14443A_Request(UInt16 REQA, Byte[] ATQA, ref UInt16 Status);

		[DllImport("wce_stelhost.dll")]
		public static extern int SH_ISO14443A_Anticollision(UInt16 CLn, Byte[] UID, ref UInt16 Status);

		/// <summary>
		/// SCardLen and SCardSize give the lengths of SCardDisc and SCardData, so each array must
		/// be at least that long.
		/// </summary>
		[DllImport("wce_stelhost.dll")]
		public static extern int SH_SCARD_Discover(Byte SCardCID,UInt16 SCardParam, 
							UInt16 SCardLen, Byte[] SCardDisc,
							UInt16 SCardDelay, UInt16 SCardSize,
							Byte[] SCardData, ref UInt16 SCardStatus);

		[DllImport("wce_stelhost.dll")]
		public static extern int SH_TAG_Deselect(Byte PCF, UInt16 TimeOut, UInt16 HostDelay, ref UInt16 Status);

		[DllImport("wce_stelhost.dll")]
		public static extern int SH_Reset_Reader(ref UInt16 Status);

		[DllImport("wce_stelhost.dll")]
		public static extern int SH_Set_RFDriver(UInt16 Driver, ref UInt16 Status);
		#endregion
	}
}
