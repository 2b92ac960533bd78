/*
 * Detects a card on a PC/SC reader, classifies it from its ATR and opens a connection object of
 * the matching class, all through SmartcardNative calls. The handles hContext, hCard and
 * hActiveProtocol are shared state. OpenConnection fills them and passes them to the connection it
 * creates, and CloseConnection disconnects the card and releases the context, so each successful
 * OpenConnection needs a later CloseConnection. GetReaders and GetStatusChange each work in a
 * short-lived context of their own. The public members are virtual, so subclasses can replace
 * detection and connection.
 */
using System;

namespace Elledor.Smartcard
{
    public class SmartcardManager : ISmartcardManager
    {
        #region Fields
        protected IntPtr hContext = IntPtr.Zero;
        protected IntPtr hCard = IntPtr.Zero;
        protected UInt32 hActiveProtocol;
        /// <summary>
        /// Bit masks tested against the reader state words that SCardGetStatusChange fills in.
        /// </summary>
        private static UInt32 SCARD_STATE_EMPTY = 0x00000010;
        private static UInt32 SCARD_STATE_PRESENT = 0x00000020;
        #endregion

        #region Properties
        /// <summary>
        /// Read only in OpenConnection, where it chooses between the two DESFire connection
        /// classes.
        /// </summary>
        public bool UseNfc { get; set; }
        #endregion

        #region Methods

        #region Private Methods
        /// <summary>  
        /// Check for a Card State Change
        /// </summary>
        /// <param name="reader">Smartcard Reader Name on local host</param>
        /// <param name="cardType">Returns the Card Type</param>
        private CardState GetStatusChange(string reader, out CardType cardType)
        {
            CardState state = CardState.CardStateEmpty;
            cardType = CardType.UNKNOWN;
            // EstablishContext writes into hContext, so the caller's handle is saved here and
            // restored in finally after the temporary context is released. Without this, an open
            // connection's context field would be left holding a released handle.
            IntPtr savedContext = hContext;

            try
            {
                EstablishContext();

                SmartcardNative.SCARD_READERSTATE rgscRdrState = new SmartcardNative.SCARD_READERSTATE();
                rgscRdrState.szReader = reader;
                rgscRdrState.pvUserData = System.IntPtr.Zero;
                rgscRdrState.dwCurrentState = SCARD_STATE_EMPTY;   // initial state
                rgscRdrState.dwEventState = SCARD_STATE_EMPTY;
                // After the call, cbAtr is read back as the length of the card's ATR, and that
                // length selects the branch below.
                rgscRdrState.cbAtr = 36;

                uint result = SmartcardNative.SCardGetStatusChange(hContext, 0, ref rgscRdrState, 1);

                // Only the present bit is kept. Any state without it leaves the result as
                // CardStateEmpty and cardType as UNKNOWN.
                UInt16 currState = (UInt16)(rgscRdrState.dwEventState & SCARD_STATE_PRESENT);

                // depending on state 
                if (currState == SCARD_STATE_PRESENT)
                {
                    state = CardState.CardStatePresent;
                    // A 20-byte ATR is read as iClass: bytes 13 and 14 form a big-endian code, so
                    // atr[13] 0x00 and atr[14] 0x1A give 0x001A, which is ICLASS16KS. An unlisted
                    // code leaves UNKNOWN, but the state is still present.
                    if (rgscRdrState.cbAtr == 20)
                    {
                        Byte[] atr = new byte[20];
                        System.Buffer.BlockCopy(rgscRdrState.rgbAtr, 0, atr, 0, 20);

                        short tidPCD = (short)((atr[13] << 8) | (atr[14]));

                        switch (tidPCD)
                        {
                            case 0x0018:    //Picopass 2k/2s
                                cardType = CardType.ICLASS2KS;
                                break;
                            case 0x001A:    //Picopass 16k/4
                                cardType = CardType.ICLASS16KS;
                                break;
                            case 0x001C:    //Picopass 16k/2+2
                                cardType = CardType.ICLASS8x2KS;
                                break;
                            case 0x001D:    //Picopass 32k 16-16
                                cardType = CardType.ICLASS32KS_16_16;
                                break;
                            case 0x001E:    //Picopass 32k 16-8x2
                                cardType = CardType.ICLASS32KS_16_8x2;
                                break;
                            case 0x001F:    //Picopass 32k 8x2-16
                                cardType = CardType.ICLASS32KS_8x2_16;
                                break;
                            case 0x0020:    //Picopass 32k 8x2-8x2
                                cardType = CardType.ICLASS32KS_8x2_8x2;
                                break;

                            case 0x0000:
                            default:
                                cardType = CardType.UNKNOWN;
                                break;
                        }
                    }
                    else if (rgscRdrState.cbAtr == 6)
                    {
                        // A 6-byte ATR counts as DESFire when it equals either of two fixed
                        // patterns, tried in turn; if neither matches, cardType ends as UNKNOWN.
                        // An ATR of any other length also keeps UNKNOWN.
                        cardType = CardType.MIFARE_DESFire;
                        byte[] match = { 0x3B, 0x81, 0x80, 0x01, 0x80, 0x80 };

                        for (int i = 0; i < 6; i++)
                        {
                            if (match[i] != rgscRdrState.rgbAtr[i])
                            {
                                cardType = CardType.UNKNOWN;
                                break;
                            }
                        }
                        if (cardType == CardType.UNKNOWN)
                        {
                            cardType = CardType.MIFARE_DESFire;
                            byte[] match2 = { 0x3B, 0x81, 0x80, 0x01, 0x8F, 0x8F };
                            
                            for (int i = 0; i < 6; i++)
                            {
                                if (match2[i] != rgscRdrState.rgbAtr[i])
                                {
                                    cardType = CardType.UNKNOWN;
                                    break;
                                }
                            }
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The temporary context is released even when the status call throws.
                ReleaseContext();
                hContext = savedContext;
            }

            return state;
        }

        // Compare the ATR of the card to the known ATR
        private bool IsATREqual(byte[] readATR, byte[] matchATR)
        {
            bool tmp = true;

            if (readATR.Length != matchATR.Length)
            {
                return false;
            }

            for (int i = 0; i < matchATR.Length; i++)
            {
                if (readATR[i] != matchATR[i])
                {
                    tmp = false;
                    break;
                }
            }

            return tmp;
        }
        #endregion Private Methods

        #region Protected Methods
        /// <summary>
        /// Get a string array of smartcard readers 
        /// </summary>
        public virtual string[] GetReaders()
        {
            // Readers are listed in a temporary context that is released before the method
            // returns.
            EstablishContext();
            string[] readers = SmartcardNative.SCardListReaders(hContext);
            ReleaseContext();

            return readers;
        }

        private UInt32 EstablishContext()
        {
            return SmartcardNative.SCardEstablishContext(SmartcardNative.SCARD_SHARE_SHARED,
                                           System.IntPtr.Zero,
                                           System.IntPtr.Zero,
                                           ref hContext);
        }

        private UInt32 ReleaseContext()
        {
            return SmartcardNative.SCardReleaseContext(hContext);
        }

        /// <summary>
        /// Asks for exclusive access with either T0 or T1 allowed. The negotiated protocol lands in
        /// hActiveProtocol and is handed to the connection object.
        /// </summary>
        private UInt32 Connect(string reader)
        {
            return SmartcardNative.SCardConnectDLL(hContext,
                                               reader,
                                               SmartcardNative.SCARD_SHARE_EXCLUSIVE,
                                               (SmartcardNative.SCARD_PROTOCOL_T0 | SmartcardNative.SCARD_PROTOCOL_T1),
                                               ref hCard,
                                               ref hActiveProtocol);
        }

        private UInt32 Disconnect()
        {
            // hCard is zeroed after disconnecting, so later hCard != IntPtr.Zero checks treat the
            // card as not connected.
            uint retval = SmartcardNative.SCardDisconnect(hCard);
            hCard = IntPtr.Zero;
            return retval;
        }
        #endregion
        #endregion Methods

        #region Public Methods

        #region UID/Card Comparison Methods
        /// <summary>
        /// Check if the UID is empty or null, all cards UIDs can not be 0
        /// </summary>
        public bool IsUIDEmptyOrNull(byte[] UID)
        {
            // Returns true for null, for an empty array and for an array of zeros; any non-zero
            // byte makes it false.
            bool tmp = true;
            if (UID == null)
            {
                return true;
            }

            for (int i = 0; i < UID.Length; i++)
            {
                if (UID[i] != 0)
                {
                    tmp = false;
                    break;
                }
            }
            return tmp;
        }

        /// <summary>
        /// Compare two UIDs for a match
        /// </summary>
        public bool CompareUID(byte[] prevUID, byte[] UID)
        {
            // Null on either side gives false. Otherwise the arrays match only with equal length
            // and equal bytes, so two empty arrays match.
            bool tmp = true;

            if ( (prevUID == null) || (UID == null) )
                return false;

            if (UID.Length == prevUID.Length)
            {
                for (int i = 0; i < UID.Length; i++)
                {
                    if (UID[i] != prevUID[i])
                    {
                        tmp = false;
                        break;
                    }
                }
            }
            else
            {
                tmp = false;
            }
            return tmp;
        }
        #endregion

        /// <summary>
        /// Test for a card in the field
        /// </summary>
        public virtual bool IsCardPresent(string reader)
        {
            CardType cardType = CardType.UNKNOWN;
            // Only presence counts here; the card type found by GetStatusChange is discarded.
            CardState state = GetStatusChange(reader, out cardType);

            return (state == CardState.CardStatePresent);
        }

        /// <summary>
        /// Open a Connection to the Smartcard
        /// </summary>
        public virtual IConnection OpenConnection(string reader)
        {
            IConnection cardConnection = null;
            CardType cardType = CardType.UNKNOWN;
            // The status check runs first in its own context and then restores hContext. When no
            // card is present, the method returns null without connecting.
            CardState state = GetStatusChange(reader, out cardType);

            if (state == CardState.CardStatePresent)
            {
                UInt32 retVal = 0;
                try
                {
                    // A fresh context is made for the connection and stays open for the returned
                    // object until CloseConnection.
                    retVal = EstablishContext();
                    if (retVal != 0)
                        throw new SmartcardContextException("SmartcardManager, unable to Establish Context with Reader: (EstablishContext)" + retVal.ToString());

                    retVal = Connect(reader);
                    if (retVal != 0)
                        throw new SmartcardConnectException("SmartcardManager, unable to Establish connection with Reader: (Connect)" + retVal.ToString());

                    // Only the listed types get a connection. ICLASS16KS, ICLASS32KS_16_16,
                    // ICLASS32KS_16_8x2 and UNKNOWN fall to default and end in
                    // SmartcardUnsupportedCardType.
                    switch (cardType)
                    {
                        case CardType.ICLASS2KS:
                        case CardType.ICLASS8x2KS:
                        case CardType.ICLASS32KS_8x2_16:
                        case CardType.ICLASS32KS_8x2_8x2:
                            cardConnection = new iClassConnection(hContext, hCard, hActiveProtocol);
                            break;
                        case CardType.MIFARE_DESFire:
                            // UseNfc selects the ISO NFC DESFire implementation
                            if(!UseNfc)
                                cardConnection = new DESFire(hContext, hCard, hActiveProtocol);
                            else
                                cardConnection = new Elledor.Smartcard.Nfc.DesfireIsoNfc(hContext, hCard, hActiveProtocol);
                            break;
                        default:
                            break;
                    }

                    if (cardConnection != null)
                    {
                        cardConnection.SetCardType(cardType);
                    }
                    else
                    {
                        throw new SmartcardUnsupportedCardType("Unsupported Card Type: " + cardType.ToString());
                    }
                }
                catch (System.Exception ex)
                {
                    // On any failure, the card is disconnected and the context released when their
                    // handles are set. Each handle is zeroed even if its release throws, and the
                    // caught exception is then thrown again.
                    try
                    {
                        if (hCard != IntPtr.Zero)
                            Disconnect();
                    }
                    finally
                    {
                        hCard = IntPtr.Zero;
                    }

                    try
                    {
                        if (hContext != IntPtr.Zero)
                            ReleaseContext();
                    }
                    finally
                    {
                        hContext = IntPtr.Zero;
                    }

                    cardConnection = null;
                    throw ex;
                }
            }
            return cardConnection;
        }

        /// <summary>
        /// Close an Open Connection to the Smartcard, MUST call this
        /// after calling OpenConnection, or some Resources on the Smartcard
        /// system could be left open.
        /// </summary>
        public virtual void CloseConnection()
        {
            // Disconnect runs before the context is released, and ReleaseContext sits in finally
            // so it runs even if Disconnect throws.
            try
            {
                Disconnect();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                ReleaseContext();
            }
        }

        /// <summary>
        /// Each char is cast to a byte, keeping only its low 8 bits, then formatted by GetAsString.
        /// For example, "AB" gives "41 42 ", and null gives an empty string.
        /// </summary>
        public String HexEncode(String data)
        {
            if (data != null)
            {
                char[] ch = data.ToCharArray();
                byte[] bytes = new byte[ch.Length];
                for (int i = 0; i < ch.Length; i++)
                {
                    bytes[i] = (byte)ch[i];
                }

                return PIVSmartCard.GetAsString(bytes);
            }
            return string.Empty;
        }

        public static string ErrorText(SmartcardResult result)
        {
            // Returns null for Success and for any value not listed. Several codes share one
            // message, such as the connection-related group at the end.
            string txt = null;
            switch (result)
            {
                case SmartcardResult.Error_ApplicationNotFound:
                    txt = "Smartcard not provisioned, Application Not Found";
                    break;
                case SmartcardResult.Error_AuthenticatePage:
                    txt = "Smartcard Authentication Error";
                    break;
                 case SmartcardResult.Error_MemoryTooSmall:
               case SmartcardResult.Error_PersonnelExceedsCapacity:
                    txt = "Error encoding, data exceeds Smartcard capacity";
                    break;
                 case SmartcardResult.Error_MedicalExceedsCapacity:
                    txt = "Error encoding, medical data exceeds Smartcard capacity";
                    break;
                case SmartcardResult.Error_ReadingBlock:
                    txt = "Error reading Smartcard data";
                    break;
                case SmartcardResult.Error_WritingBlock:
                    txt = "Error writing Smartcard data";
                    break;
                case SmartcardResult.Error_ApplicationIdentityChange:
                    txt = "Error writing Smartcard data, Identities different";
                    break;
                case SmartcardResult.Error_ContainerNotFound:
                    txt = "Container not found on Smartcard";
                    break;
                case SmartcardResult.Error_MedicalContainerNotFound:
                    txt = "Medical Container not found on Smartcard";
                    break;
                case SmartcardResult.Error_CompanyContainerNotFound:
                    txt = "Company Container not found on Smartcard";
                    break;
                case SmartcardResult.Error_CannotEncodeCompanyContainerExists:
                    txt = "Cannot encode, company container type exists";
                    break;
                case SmartcardResult.Error_CannotEncodeAnotherContainerTypeExists:
                    txt = "Cannot encode, single container type exists";
                    break;

               case SmartcardResult.Success:
                    break;
                case SmartcardResult.Error_SelectingPage:
                case SmartcardResult.Error_EstablishingContext:
                case SmartcardResult.Error_ConnectingCard:
                case SmartcardResult.Error_EstablishSecureSession:
                case SmartcardResult.Error_DisconnectingCard:
                case SmartcardResult.Error_NotAllowed:
                    txt = "Error establishing Smarcard connection";
                    break;
            }
            return txt;
        }

             #endregion Public Methods
    }
}
