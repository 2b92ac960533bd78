using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace Elledor.Smartcard
{
	/// <summary>
	/// P/Invoke declarations for WinSCard and small helpers around them. Calls return the raw
	/// WinSCard status, and only SCARD_S_SUCCESS (0) means success.
	/// </summary>
	public class SmartcardNative
	{
	#region SCARD Definitions //--

		/// <summary>
		/// Card states as reported by SCardStatus. They are const, unlike the fields below, because
		/// IsCardPresent uses them as case labels, and C# accepts only constants there.
		/// </summary>
		public const uint SCARD_UNKNOWN = 0x00;
        public const uint SCARD_ABSENT = 0x01;
        public const uint SCARD_PRESENT = 0x02;
        public const uint SCARD_SWALLOWED = 0x03;
        public const uint SCARD_POWERED = 0x04;
        public const uint SCARD_NEGOTIABLE = 0x05;
        public const uint SCARD_SPECIFIC = 0x06;

		/// <summary>
		/// These values go straight to WinSCard and must match its definitions. They are static
		/// fields, not constants, so they cannot be used as switch labels.
		/// </summary>
		public static uint SCARD_SCOPE_USER = 0;
		public static uint SCARD_PROTOCOL_T0 = 0x0001;
		public static uint SCARD_PROTOCOL_T1 = 0x0002;

		/// <summary>
		/// Share modes for SCardConnect. SCARD_UNPOWER_CARD is a disconnect disposition that shares
		/// the value 2 with SCARD_SHARE_SHARED.
		/// </summary>
		public static uint SCARD_SHARE_EXCLUSIVE = 0x0001;
		public static uint SCARD_SHARE_SHARED = 0x0002;
		public static uint SCARD_UNPOWER_CARD = 0x0002;

		public static uint SCARD_S_SUCCESS = 0;
		public static uint SCARD_ERROR = 0xFFFFFFFF;
        public static uint MAX_SCARD_READER = 5;
 		
        /// <summary>
        /// Compare this with the uint a call returns, never with an int: 0x8010000C is larger than
        /// int.MaxValue.
        /// </summary>
        public static uint SCARD_E_NO_SMARTCARD = 0x8010000C;
		/// <summary>
		/// Signed so it can go through the ref int length of SCardListReaders. As a DWORD it reads
		/// 0xFFFFFFFF.
		/// </summary>
		public static int SCARD_AUTOALLOCATE = -1;
 
		/// <summary>
		/// Sequential layout of two 4-byte fields gives 8 bytes, the value SCardTransmitDLL stores
		/// in cbPciLength. As a class, it is marshalled to SCardTransmit as a pointer to the
		/// structure.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)] 
        internal class SCARD_IO_REQUEST 
        {
            internal uint dwProtocol;
            internal int cbPciLength;

            public SCARD_IO_REQUEST()
            {
                dwProtocol = 0;
            }
        }         
     
        /// <summary>
        /// No StructLayout attribute is needed: C# structs are sequential by default, so the fields
        /// marshal in declared order.
        /// </summary>
        internal struct SCARD_READERSTATE 
        {
          [MarshalAs(UnmanagedType.LPTStr)]
			internal string szReader;
			internal IntPtr pvUserData; // called cvUserData in pinvoke.net
			internal uint dwCurrentState;
            internal uint dwEventState;
			internal uint cbAtr;
			/// <summary>
			/// The ATR is marshalled inline as exactly 36 bytes, so a managed array passed in needs
			/// at least that length. cbAtr tells how many of the bytes are valid.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=36)]
			internal byte[] rgbAtr;
        }


		/// <summary>
		/// SCardEstablishContext allocates a communication context for future
		/// actions.
		///
		/// Syntax
		///     C
		///     WinSCard.h
		/// 
		///     WINSCARDAPI LONG WINAPI SCardEstablishContext(
		///         DWORD dwScope,          // in
		///         LPCVOID pvReserved1,    // in
		///         LPCVOID pvReserved2,    // in
		///         LPSCARDCONTEXT phContext // out
		///     );
		///
		/// Parameters
		///
		/// dwScope
		///     [In] Scope of the resource manager context. This may be one of the
		///     following values.
		///
		///   SCARD_SCOPE_USER      Scope in user space   
		///   SCARD_SCOPE_TERMINAL  Scope in resource manager. This value is not
		///                         supported.
		///   SCARD_SCOPE_SYSTEM    Scope in system space.
		///
		/// pvReserved1
		///     [In] Reserved for future use and must be NULL.
		/// 
		/// pvReserved2
		///     [In] Reserved for future use and must be NULL.
		///
		/// phContext
		///     [Out] Handle to the established resource manager context.
		///
		/// Returns
		///     Returns SCARD_S_SUCCESS if successful. Otherwise, returns an error
		///     code.
		///
		/// Remarks
		///      With the WinSCard API, a user activates an application that calls
		///      SCardEstablishContext to create a communications context to the
		///      resource manager. The application can specify whether the context
		///      should be a user, terminal, or system context. The resource
		///      manager then goes through each reader and determines if it has a
		///      smart card with which it is able to work, and if it does, gives
		///      that reader a listing in the registry.
		///      If the application is not designed for interacting with smart
		///      cards, SCardReleaseContext can end the context.
		/// 
		/// See Also:
		///	     SCardReleaseContext
		///
		/// </summary>
		/// <param name="dwScope"></param>
		/// <param name="pvReserved1"></param>
		/// <param name="pvReserved2"></param>
		/// <param name="phContext"></param>
		/// <returns></returns>
		[DllImport("WinSCard.dll", SetLastError = true)] 
		public static extern uint SCardEstablishContext(uint dwScope, IntPtr pvReserved1, IntPtr pvReserved2, ref IntPtr phContext);
 

		/// <summary>
		/// The SCardReleaseContext() function closes an established resource
		/// manager context, freeing any resources allocated under that context,
		/// including SCARDHANDLE objects and memory buffers allocated by any
		/// SCardXxx() function.
		///
		/// Syntax
        ///     WinSCard.h
        ///     
		///     LONG SCardReleaseContext(
		///         SCARDCONTEXT hContext // in
		///     );
        ///    
		/// Parameters
		///
		/// hContext
		/// [In] Handle to a resource manager context to be released. Returned by SCardEstablishContext.
		///
		/// Returns
		///     Returns SCARD_S_SUCCESS if successful. Otherwise, returns an error code.
		///
		/// Remarks
		///     Any procedure that did not release its SCARDHANDLE or other allocations before terminating, should call this function in its fault handler.
		/// See Also:
		///  SCardEstablishContext
		/// </summary>
		/// <param name="phContext"></param>
		/// <returns></returns>
		[DllImport("WinSCard.dll", SetLastError = true)] 
		public static extern uint SCardReleaseContext(IntPtr phContext);
 
		/// <summary>
		/// SCardListReaders provides the list of readers within a set of named
		/// reader groups, eliminating duplicates.
		///
		/// Syntax 
        ///    C
        ///    WinSCard.h
        /// 
		///     WINSCARDAPI LONG WINAPI SCardListReaders(
		///       SCARDCONTEXT hContext,  // in
		///       LPCSTR mszGroups,       // in - optional
		///       LPSTR mszReaders,       // out - use this parameter only to premier local readers
		///       LPDWORD pcchReaders     // in/out
		///     );
		///
		/// Parameters
		///
		/// hContext
		/// [In] Handle that identifies the resource manager context.
		///      The resource manager context is set by a previous call to
		///      SCardEstablishContext.
		///
		/// mszGroups
		/// [In] Names of the reader groups defined to the system, as a multi string.
		///      Use a NULL value to retrieve all readers defines in the system. If
		///      this value is "SCard$AllReaders\0\0" then SCardListReaders will
		///      list all readers. If a reader was added to the system without
		///      joining any group, then this reader will only appear if the all
		///      readers group is listed in mszGroups.
		///
		///      SCARD_ALL_READERS Passed as part of the list szGroup to search for
		///                        all of the SCARD_ALL_READERS.
		///
		/// mszReaders
		/// [Out] Multi string that lists the card readers within the supplied
		///       reader groups. A NULL value in this parameter indicates that the
		///       buffer be allocated by the function itself.
		///
		/// pcchReaders
		/// [In, Out] Length of the mszReaders buffer in characters, including any
		///           embedded NULL characters. See the Remarks section for more
		///           information about handling the mszReaders buffer.
		///  
		/// Returns
		///     Returns SCARD_S_SUCCESS if successful. Otherwise, returns an error
		///     code.
		///
		/// Remarks
		///     Call SCardListReaders with the pcchReaders parameter set to the
		///     special value SCARD_AUTOALLOCATE to have the resource manager
		///     allocate memory for the multi string buffer. To do this, the
		///     function is called with mszReaders set to NULL (the highest level of
		///     the buffer description). In this mode, dwChars parameter is set to 0
		///     and the callee internally calculates how much stack space the
		///     parameter will require.
		///
		///     The function is called a second time in this fashion,
		///     with mszReaders set to the stack point from the first call and
		///     dwChars set to the number allocated. Once this call has been made,
		///     the function returns SCARD_S_SUCESS if successful and a value
		///     of SCARD_E_INSUSFICIENT_BUFFER if it was not able to allocate
		///     enough buffer space. In this second mode, the dwChars value must be
		///     set exactly equal to the actual parameter buffer size.
		///
		///     This Win32 API does not allow the buffer size to be larger than the
		///     required size.
        /// 
        /// 
        ///     The caller must always free a buffer allocated using
        ///     SCARD_AUTOALLOCATE by passing the buffer pointer to SCardFreeMemory.
        ///     
        /// See Also:
        ///     SCardFreeMemory
		/// </summary>
		/// <param name="hContext"></param>
		/// <param name="mszGroups"></param>
		/// <param name="mszReaders"></param>
		/// <param name="pcchReaders"></param>
		/// <returns></returns>
		[DllImport("WinSCard.dll", SetLastError = true, CharSet = CharSet.Auto)] 
		internal static extern uint SCardListReaders(
		IntPtr hContext,
		String mszGroups,
		[Out] char[] mszReaders,
		ref int pcchReaders);
 
 
		/// <summary>
		/// SCardStatus provides the current status of a smart card in a reader.
		/// You can use it to retrieve the current reader state and protocol,
		/// and to retrieve the ATR string.
		/// 
		/// Syntax
		///  Visual C++.NET
		///  WinSCard.h
		/// 
		///  WINSCARDAPI LONG WINAPI SCardStatus(
		///      SCARDHANDLE hCard,      // in
		///      LPSTR szReaderName,     // out
		///      LPDWORD pcchReaderLen,  // in/out
		///      LPDWORD pdwState,       // out
		///      LPDWORD pdwProtocol,    // out
		///      LPBYTE pbAtr,           // out
		///      LPDWORD pcbAtrLen       // in/out
		///  );
		/// 
		/// Parameters 
		///     hCard
		///      [In] Handle that identifies the terminal connection. This value is
		///      returned from a previous call to SCardConnect.
		///
		///     szReaderName
		///      [Out] Multi-string that indicates the friendly name of the reader
		///      in use. The reader will be the one employed by the connection
		///      identified by hCard.
		///
		///     pcchReaderLen
		///      [In, Out] Length, in characters, of the mszReaderNames buffer.
		///
		///      NULL does not provide the reader name. Instead it provides the
		///      length of the buffer needed to accept the reader name.
		///
		///      See the Remarks section for more information about multi-string
		///      parameters.
		///
		///     pdwState
		///      [Out] Current state of the smart card in the reader. Upon success,
		///      this value will be one of these values.
		///
		///      SCARD_ABSENT         Card not present
		///      SCARD_PRESENT        Card inserted but not powered
		///      SCARD_SWALLOWED      Card inserted and partially powered
		///      SCARD_POWERED        Card inserted and fully powered, but not
		///                           negotiated
		///      SCARD_NEGOTIABLE     Card inserted and fully powered, protocol
		///                           the negotiable
		///      SCARD_SPECIFIC       Card inserted and fully powered, protocol
		///                           has been negotiated
		///
		///     NULL does not return the state, and so this parameter is ignored.
		///
		///     pdwProtocol
		///      [Out] Current protocol, if any (valid only if pdwState is
		///      SCARD_SPECIFIC):
		///
		///      SCARD_PROTOCOL_T0    T=0 is the active protocol.
		///      SCARD_PROTOCOL_T1    T=1 is the active protocol.
		///
		///      NULL does not return the protocol and so, this parameter is ignored.
		///
		///     pbAtr
		///      [Out] Buffer where the ATR of the card is to be returned. For more
		///      information, see the information about ATR strings in the Remarks
		///      section.
		///
		///      If pbAtrLen is set to NULL, pbAtr is ignored and the ATR is not
		///      returned. If the attribute is set to SCARD_AUTOALLOCATE, pbAtr will
		///      return a pointer to the pointer to the binary data. In this case,
		///      the you should free the buffer at the address by using
		///      SCardFreeMemory when it is no longer needed.
		///
		///     pcbAtrLen
		///      [In, Out] Length, in bytes, of the pbAtr buffer. If this value is
		///      set to SCARD_AUTOALLOCATE, the length attribute of pbAtr will
		///      return number of bytes in the buffer allocated for the ATR.
		///
		/// Returns
		///   Returns SCARD_S_SUCCESS if successful. Otherwise, returns an error code. 
		///
		/// </summary>
		/// <param name="hCard"></param>
		/// <param name="szReaderName"></param>
		/// <param name="pcchReaderLen"></param>
		/// <param name="pdwState"></param>
		/// <param name="pdwProtocol"></param>
		/// <param name="pbAtr"></param>
		/// <param name="pcbAtrLen"></param>
		/// <returns></returns>
		[DllImport("WinSCard.dll", SetLastError = true)] 
		internal static extern uint SCardStatus(IntPtr hCard, byte[] szReaderName,ref uint pcchReaderLen, out uint pdwState, out uint pdwProtocol, byte[] pbAtr, ref uint pcbAtrLen);
 
		/// <summary>
		/// SCardGetStatusChange provides immediate return from the function when
		/// a change in the status of a smart card in a set of readers is detected,
		/// allowing you to track multiple readers and to see which state they are
		/// in.
		///
		/// Syntax 
        ///     C
        ///     WinSCard.h
        ///
		///     WINSCARDAPI LONG WINAPI SCardGetStatusChange(
		///         SCARDCONTEXT hContext,        // in
		///         DWORD dwTimeout,              // in
		///         LPSCARD_READERSTATE rgReaderStates, // in/out - array of state structures
		///         DWORD cReaders                // in
		///     );
		/// 
		/// Parameters
		/// hContext
		///     [In] Handle that identifies the resource manager context.
		///     The resource manager context was set by a previous call to SCardEstablishContext.
		///
		/// dwState
		///     Time in milliseconds that the caller is willing to wait for an
		///     action to occur on one of the registered readers. If the caller
		///     does not wish to exit with a timeout, this value should be
		///     INFINITE.
		///
		///
		///     INFINITE Function blocks indefinitely. Use CancelSmartcard to
		///              release the event.
		///
		/// rgReaderStates
		///     [In, Out] Pointer to an array of SCARD_READERSTATE structures. This
		///     array must contain at least as many entries as are indicated in
		///     cReaders. For each reader identified in the array of reader display
		///     strings, the array also stores the reader's current and event state.
		/// 
		/// cReaders
		///     [In] Number of reader state structures in rgReaderStates.
		/// 
		/// 
		/// Returns
		///     Returns SCARD_S_SUCCESS if successful. Otherwise, returns an error
		///     code. 
		///
		/// </summary>
		/// <param name="hContext"></param>
		/// <param name="dwTimeout"></param>
		/// <param name="rgReaderStates"></param>
		/// <param name="cReaders"></param>
		/// <returns></returns>
		[DllImport("WinSCard.dll", SetLastError = true, CharSet = CharSet.Unicode)] 
		internal static extern uint SCardGetStatusChange(IntPtr hContext, uint dwTimeout,ref SCARD_READERSTATE rgReaderStates, uint cReaders);
 
 
		/// <summary>
		/// SCardConnect establishes a connection (using a specific resource
		/// manager context) between the calling application and a smart card
		/// contained by a specific reader. If no card exists in the specified
		/// reader, an error is returned.
		/// 
		/// Syntax
		///     WinSCard.h
		/// 
		///     ULONG WINAPI SCardConnect(
		///         SCARDCONTEXT hContext,        // in
		///         LPCSTR szReader,                  // in
		///         DWORD dwShareMode,              // in
		///         DWORD dwPreferredProtocols, // in
		///         LPSCARDHANDLE phCard,         // out
		///         LPDWORD pdwActiveProtocol     // out
		///     );
		/// 
		/// Parameters 
		/// hContext
		///     [In] Handle that identifies the resource manager context. The
		///     resource manager context is set by a previous call to SCardEstablishContext.
		///
		/// szReader
		///     [In] Multi-string that indicates reader to connect to.
		///
		/// dwShareMode
		///     [In] Mode of access for other applications. This can be one of the following:
		///
		///     SCARD_SHARE_EXCLUSIVE  Exclusive mode only
		///     SCARD_SHARE_SHARED     Shared mode only
		///     SCARD_SHARE_DIRECT     Raw mode only. Not warranted to be supported
		///                            for all drivers
		///
		/// dwPreferredProtocols
		///     [In] Protocols that are acceptable for use. The smartcard subsystem
		///     will select one of these by sending a PPS and negotiating with the
		///     card if more than one value is submitted. This can be a bitmask of
		///     the following values:
		///
		///     SCARD_PROTOCOL_T0           T=0 as the active protocol
		///     SCARD_PROTOCOL_T1           T=1 as the active protocol
		/// 
		/// phCard
		///     [Out] Handle of the newly established connection.
		///
		///  pdwActiveProtocol
		///     [Out] Value identifying the active protocol (SCARD_PROTOCOL_Tx). Set
		///     only if the access type is not direct.
		/// 
		/// Returns
		///     Returns SCARD_S_SUCCESS if successful. Otherwise, returns an error code. 
		///
		/// </summary>
		/// <param name="hContext"></param>
		/// <param name="szReader"></param>
		/// <param name="dwShareMode"></param>
		/// <param name="dwPreferredProtocols"></param>
		/// <param name="phCard"></param>
		/// <param name="pdwActiveProtocol"></param>
		/// <returns></returns>
		[DllImport("WinSCard.dll", SetLastError = true, CharSet = CharSet.Auto)] 
		public static extern uint SCardConnect(IntPtr hContext,string szReader, uint dwShareMode, uint dwPreferredProtocols, ref IntPtr phCard, ref uint pdwActiveProtocol);


        /// <summary>
        /// SCardTransmit sends a service request to the smart card and expects
        /// data to be returned from the card. The Smartcard subsystem sends the
        /// requests as formatted APDU data.
        /// 
        /// Syntax
        ///       WinSCard.h
        ///  
        ///       WINSCARDAPI LONG WINAPI SCardTransmit(
        ///         SCARDHANDLE hCard,            // in
        ///         LPCSCARD_IO_REQUEST pioSendPci, // in
        ///         LPCBYTE pbSendBuffer,           // in
        ///         DWORD cbSendLength,             // in
        ///         LPSCARD_IO_REQUEST pioRecvPci,  // in/out - optional
        ///         LPBYTE pbRecvBuffer,            // out
        ///         LPDWORD pcbRecvLength           // in/out
        ///       );
        ///  
        /// Parameters
        /// hCard
        ///     [In] Reference value obtained from a previous call to SCardConnect.
        ///
        /// pioSendPci
        ///     [In] Protocol Control Information structure for the protocol being
        ///     used in the transmission. The following pointer structures are
        ///     defined: SCARD_PCI_T0, SCARD_PCI_T1, and SCARD_PCI_RAW. These
        ///     have no additional fields. So, Structure Protocol Control
        ///     Information (PCI) is simple a list as follows:
        /// 
        ///     typedef struct {
        ///       unsigned long cbPciLength;
        ///       unsigned long dwProtocol;
        ///       unsigned long pvExtraBytes;
        ///     } SCARD_IO_REQUEST, *PSCARD_IO_REQUEST;
        /// 
        ///
        /// pbSendBuffer
        ///     [In] Actual data to be written to the card.
        ///
        /// cbSendLength
        ///     [In] Length of the pbSendBuffer buffer in bytes.
        ///
        /// pioRecvPci
        ///     [In] Protocol Control Information structure for the protocol in use.
        ///     The following pointer structures are defined: SCARD_PCI_T0,
        ///     SCARD_PCI_T1, and SCARD_PCI_RAW. This parameter is optional. This
        ///     parameter is only provided in special cases that extend the
        ///     SCardTransmit functionality.
        /// 
        ///     Most smart card readers do not define this type of extension and
        ///     would simply set this parameter to NULL. In cases in which the
        ///     extensions to this style exist, pioRecvPci should point to a SCARD_IO_REQUEST
        ///     structure with sufficient buffer space to receive the response.
        /// 
        ///     For example, a smart card might return a protocol format
        ///     different from the PCB supplied in Send (Example: T=0 for send,
        ///     T=1 for receive.) In this case, the detailed reply format can be
        ///     returned in pioRecvPci. This is typically an over-the-air
        ///     enhancement.
        /// 
        /// pbRecvBuffer
        ///     [Out] Buffer that contains the returned data from the smart card.
        ///
        /// pcbRecvLength
        ///     [In, Out] Length, in bytes, of the pbRecvBuffer buffer upon output
        ///     from the call and contains the length of all returned
        ///     out-parameter data upon output.
        /// 
        /// Returns
        ///     Returns SCARD_S_SUCCESS if successful. Otherwise, returns an error
        ///     code. 
        ///
        /// </summary>
        /// <param name="hCard"></param>
        /// <param name="pioSendPci"></param>
        /// <param name="pbSendBuffer"></param>
        /// <param name="cbSendLength"></param>
        /// <param name="pioRecvPci"></param>
        /// <param name="pbRecvBuffer"></param>
        /// <param name="pcbRecvLength"></param>
        /// <returns></returns>
		[DllImport("WinSCard.dll", SetLastError = true)] 
		private static extern uint SCardTransmit(IntPtr hCard,SCARD_IO_REQUEST pioSendPci, byte[] pbSendBuffer, int
			cbSendLength, byte[] pioRecvPci, byte[] pbRecvBuffer, ref
			int pcbRecvLength);

		/// <summary>
		/// SCardDisconnect terminates a connection previously opened between the
		/// caller and a smart card.
		///
		/// Syntax
		///     WinSCard.h
        /// 
		///     WINSCARDAPI LONG WINAPI SCardDisconnect(
		///         SCARDHANDLE hCard,     // in
		///         DWORD dwDisposition    // in
		///     );
        ///  
		/// Parameters
		///
		/// hCard
		///     [In] Handle that identifies the connection to the smart card. This
		///     handle is returned from a previous call to SCardConnect.
		///
		/// dwDisposition
		///     [In] Action to take on the card in the connected reader on close.
        ///      This may be one of the following:
		///      SCARD_LEAVE_CARD SCARD_UNPOWER_CARD                        
        ///
		/// Returns
		///     Returns SCARD_S_SUCCESS if successful. Otherwise, returns an error
		///     code.
        /// </summary>
        /// <param name="hCard"></param>
        /// <param name="dwDisposition"></param>
        /// <returns></returns>
		[DllImport("WinSCard.dll", SetLastError = true)] 
		private static extern uint SCardDisconnect(IntPtr hCard, uint dwDisposition);

        /// <summary>
        /// Always unpowers the card. No other disposition is reachable from outside this class.
        /// </summary>
        public static uint SCardDisconnect(IntPtr hCard)
        {
            return SCardDisconnect(hCard, SCARD_UNPOWER_CARD);
        }

		/// <summary>
		/// Pass-through to SCardConnect. The protocol written to pdwActiveProtocol is the value
		/// SCardTransmitDLL expects as activeProtocol.
		/// </summary>
		public static uint SCardConnectDLL(IntPtr hContext,
			string reader, 
			uint dwShareMode, 
			uint dwPreferredProtocols, 
			ref IntPtr phCard, 
			ref uint pdwActiveProtocol) 
		{
			return SCardConnect(hContext, reader, dwShareMode, 
				dwPreferredProtocols, 
				ref phCard, 
				ref pdwActiveProtocol);
		}

		/// <summary>
		/// The whole sendBuffer is sent. pcbRecvLength holds the recvBuffer size on entry and the
		/// reply length on return.
		/// </summary>
		public static uint SCardTransmitDLL(IntPtr hCard, 
			uint activeProtocol, 
			byte[] sendBuffer,
			byte[] recvBuffer,
			ref int pcbRecvLength) {

			SCARD_IO_REQUEST Transmit;
			Transmit=new SCARD_IO_REQUEST();
			Transmit.dwProtocol=activeProtocol;
			// 8 is the size of SCARD_IO_REQUEST: a 4-byte protocol plus this 4-byte length.
			Transmit.cbPciLength=8;
			
			// No receive PCI is passed, so only the data bytes come back.
			return SCardTransmit(hCard, Transmit, sendBuffer, 
				sendBuffer.Length, null, recvBuffer, ref pcbRecvLength);
		}

		/// <summary>
		/// Returns null when the first call fails or reports a negative length. Returns an empty
		/// array when the list holds no names.
		/// </summary>
		public static string[] SCardListReaders(IntPtr hContext) {
			// Put the smartcard readers NAMES in a list
			string[] readersName = null;

			// Retrieve the list the readers
			String groupNames = null;
			char [] readers= null;
			
			// The first call passes no buffer and SCARD_AUTOALLOCATE as the length. Only the
			// length it reports back is used, to size the buffer for the second call.
			int nameLength =  SmartcardNative.SCARD_AUTOALLOCATE;
			uint status = SCardListReaders(hContext, groupNames, readers, ref nameLength);

			if (status == SmartcardNative.SCARD_S_SUCCESS && nameLength >= 0) {
				readers = new char[nameLength];
				status = SCardListReaders(hContext, groupNames, readers, ref nameLength);

				ArrayList readersList = new ArrayList();
				char c;
				StringBuilder builder = new StringBuilder();
				// Splits the multi-string on NUL: "Reader A\0Reader B\0\0" yields "Reader A" and
				// "Reader B". Empty runs between NULs are skipped, and a name with no NUL after it
				// at the end of the buffer is not added.
				for(int index = 0; index < readers.Length;index++)
				{
					c = readers[index];
					if( c != '\0' )
					{
						builder.Append(c);
					}
					if( c == '\0' && builder.Length > 0 )
					{
						readersList.Add( builder.ToString() );
						builder = new StringBuilder();
					}
				}
				// ArrayList holds objects, so the typed ToArray is needed to get a string[].
				readersName = (string[])readersList.ToArray(typeof(string));
			}
			return readersName;
		}

		/// <summary>
		/// Only SCARD_PRESENT and SCARD_SPECIFIC count as present. A swallowed, powered or
		/// negotiable card, and any unlisted state, give false.
		/// </summary>
		public static bool IsCardPresent(IntPtr hcard) {
			bool result = false;
			// Get Card State
			uint pcchReaderLen = 100;
			byte[] szReaderName = new byte[pcchReaderLen];   
			uint pcbAtrLen = 32;
			byte[] pbAtr = new byte[pcbAtrLen];   
			uint pdwProtocol=0;
			uint pdwState = 0;                                 
			SCardStatus(hcard, szReaderName, ref pcchReaderLen, out pdwState, out  pdwProtocol, pbAtr, ref pcbAtrLen);

			switch (pdwState) {
				case SCARD_UNKNOWN:
					result = false;
					break;
				case SCARD_ABSENT:
					result = false;
					break;
				case SCARD_PRESENT:
					result = true;
					break;
				case SCARD_SWALLOWED:
					result = false;
					break;
				case SCARD_POWERED:
					result = false;
					break;
				case SCARD_NEGOTIABLE:
					result = false;
					break;
				case SCARD_SPECIFIC:
					result = true;
					break;
				default:
					result = false;
					break;
			}
			return result;
		}

		/**
		 * Retrieve the length from the bytes returned by the card
		 */
		private short GetLength(byte[] bytes) {
			return GetLength(bytes, 0);
		}

		/**
		 * Retrieve the length from the bytes returned by the card
		 */
		private short GetLength(byte[] bytes, int ofs) {
			// bytes[ofs] is the tag and bytes[ofs+1] starts the length. With bit 7 clear, that
			// byte is the length (0 to 127). With bit 7 set, exactly the next two bytes are read,
			// whatever count its low bits give.
			byte detailLength = (byte)( 0x80 & bytes[ofs+1] );
			byte[] length   = new byte[2];
			// The short form needs at least ofs+2 bytes and the long form ofs+4, or indexing
			// throws.
			if (detailLength == 0) {
				length[0] = bytes[ofs+1];
				length[1] = (byte)0x00;

			} else {
				length[1] = bytes[ofs+2];
				length[0] = bytes[ofs+3];
			}
			// ToInt16 uses machine byte order. On little-endian hardware length[0] is the low
			// byte, so 0x82 0x01 0x2C gives 0x012C = 300. Results of 0x8000 and up come out
			// negative.
			return BitConverter.ToInt16(length, 0);
		}

		/// <summary>
		/// True only on Windows CE; every other platform value gives false.
		/// </summary>
		internal static bool IsMobileDevice
		{ 
			get {
				bool ret = false;

				switch (Environment.OSVersion.Platform) {
		            case PlatformID.WinCE:
		                ret = true;
		                break;
		            case PlatformID.Win32S:
		                break;
		            case PlatformID.Win32Windows:
		                break;
		            case PlatformID.Win32NT:
		                break;
		            default:
		                break;
		        }

				return ret;
			}
		}
		#endregion //--
	}
}
