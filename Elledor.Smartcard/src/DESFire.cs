/*
 * Drives a contactless card through PC/SC transmit calls to keep up to three data files inside one
 * application, the one named by appID. The public entry points WriteData, ReadData, GetMaxSize and
 * ContainerItems first select that application and run a three-pass authentication, which leaves a
 * session key in the session field. ChangeKey and ChangeFileSettings encrypt with that session
 * key, so they depend on an earlier AuthenticateApplication. Every card command passes through
 * SendWrappedCommand, which either sends it raw or wraps it in an ISO 7816-4 APDU depending on
 * DESFireNative, and callers read byte 0 of each reply as the card status. Stored data carries a
 * 4-byte header that WriteData adds and ReadDataFile strips, and both reads and writes are split
 * into chunks of about 60 bytes per exchange.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using Elledor.Smartcard;

namespace Elledor.Smartcard
{
    /// <summary>
    /// Holds the PC/SC card handle, the active protocol and the per-instance session key, so one
    /// instance works with one connected card at a time.
    /// </summary>
    public class DESFire : IConnection, IContainerItems
    {
        #region members

        /// <summary>
        /// Size in bytes used when creating the General and Medical files (File1 and File2), and,
        /// minus the 4-byte header, the fallback maximum reported by GetMaxSize.
        /// </summary>
        internal const int SIZE_GENERAL_EV1 = 512;

        /// <summary>
        /// Size in bytes of the Company file (File3), used in the same two places as
        /// SIZE_GENERAL_EV1.
        /// </summary>
        internal const int SIZE_COMPANY_EV1 = 2048;

        /// <summary>
        /// Three-byte application identifier selected before each read, write and size query, and
        /// created by SetApplicationKeys when it cannot be selected.
        /// </summary>
        protected static byte[] appID = new byte[] { 245, 50, 64 };
        /// <summary>
        /// File numbers 0, 1 and 2 for the General, Medical and Company containers; GetFile maps
        /// flags to them, and GetCardContainers matches the same numeric values in the card's file
        /// list.
        /// </summary>
        private static byte File1 = 0x00;
        private static byte File2 = 0x01;
        private static byte File3 = 0x02;

        /// <summary>
        /// WriteData stores BasePrefix followed by one of the Container bytes at the start of each
        /// file, while ReadDataFile compares only the first byte with BasePrefix before trusting
        /// the length field.
        /// </summary>
        public static byte BasePrefix = 0x53;
        public static byte Container1 = 0x10;  // General
        public static byte Container2 = 0x12;  // Medical
        public static byte Container3 = 0x14;  // Company

        protected IntPtr _hContext;
        protected IntPtr _hCard;
        protected UInt32 _hActiveProtocol;
        /// <summary>
        /// When true, commands go to the card as raw frames; when false, SendWrappedCommand wraps
        /// each one in an APDU and WriteDataFile shrinks its frames by 5 bytes.
        /// </summary>
        protected bool DESFireNative;

        /// <summary>
        /// 16-byte session key set by AuthenticateApplication and used by ChangeKey and
        /// ChangeFileSettings; it stays null until the first authentication.
        /// </summary>
        private byte[] session = null;
        /// <summary>
        /// Response bytes requested per read exchange, status byte included, so each chunk carries
        /// 58 data bytes on mobile devices and 59 otherwise.
        /// </summary>
        private int readBufferSize = SmartcardNative.IsMobileDevice ? 59 : 60;

        private CardType _CardType = CardType.MIFARE_DESFire;
        /// <summary>
        /// Total frame length for WriteDataFile in native mode; the wrapped path uses 5 bytes less.
        /// </summary>
        private int _maxWriteLen = 60;
        /// <summary>
        /// Used to authenticate key 0 at the top level and, right after CreateApplication, inside
        /// the new application before ChangeKey replaces that key.
        /// </summary>
        protected byte[] masterKey = new byte[] { 
            00, 00, 00, 00, 00, 00, 00, 00, 
            00, 00, 00, 00, 00, 00, 00, 00
        };
        /// <summary>
        /// SetApplicationKeys installs this key in the application, and every later authentication
        /// against appID uses it.
        /// </summary>
        protected byte[] appKey = new byte[] { 
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        /// <summary>
        /// Only stored and returned by GetApplicationKey and SetApplicationKey; no card operation
        /// here reads it.
        /// </summary>
        private ApplicationKey_enum _ApplicationKey = ApplicationKey_enum.Salamander;

        #endregion

        #region constructors

        /// <summary>
        /// Leaves the handles and the protocol at zero, so transmit calls reach a card only once a
        /// derived class sets them or overrides Transceive.
        /// </summary>
        public DESFire()
        {
        }

        /// <summary>
        /// Takes the handles from an existing PC/SC context and connection; this class neither
        /// opens nor releases them.
        /// </summary>
        public DESFire(IntPtr hContext, IntPtr hCard, uint hActiveProtocol)
        {
            _hContext = hContext;
            _hCard = hCard;
            _hActiveProtocol = hActiveProtocol;
        }

        #endregion

        #region IConnection Members

        public CardType GetCardType()
        {
            return _CardType;
        }

        public void SetCardType(CardType type)
        {
            _CardType = type;
        }

        /// <summary>
        /// Sends the reader-level get-data command FF CA 00 00 00 straight through
        /// SCardTransmitDLL, bypassing SendWrappedCommand. A 9-byte reply is taken as a 7-byte UID
        /// followed by two status bytes. On any error or any other length, the returned 7 bytes
        /// stay zero.
        /// </summary>
        public virtual byte[] GetCardUID()
        {
            byte[] sendData = new byte[5];
            byte[] recvData = new byte[9];
            int recvLen = 9;
            sendData[0] = 0xFF;
            sendData[1] = 0xCA;
            sendData[2] = 0x00;
            sendData[3] = 0x00;
            sendData[4] = 0x00;
            uint ret = SmartcardNative.SCardTransmitDLL(
                _hCard,
                _hActiveProtocol,
                sendData,
                recvData,
                ref recvLen);
            byte[] UID = new byte[7];
            if (ret == 0 && recvLen == 9)
            {
                Buffer.BlockCopy(recvData, 0, UID, 0, 7);
                
            }
            return UID;
        }

        /// <summary>
        /// Sends 0x5A followed by the first three bytes of AppID. A failed transmit call and a
        /// non-zero card status both map to Error_ApplicationNotFound.
        /// </summary>
        public SmartcardResult SelectApplicaiton(byte[] AppID)
        {
            SmartcardResult result = SmartcardResult.Success;
            byte[] command = new byte[4];
            int responseLength = 1;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0x5A;
            command[i++] = AppID[0];
            command[i++] = AppID[1];
            command[i++] = AppID[2];
            UInt32 status = SendWrappedCommand(command,
                command.Length, response, ref responseLength);
            if (status != 0 || response[0] != 0)
            {
                result = SmartcardResult.Error_ApplicationNotFound;
            }
            return result;
        }

        /// <summary>
        /// Sends 0x6A with room for 58 reply bytes, but the reply and its status are discarded, so
        /// the caller receives nothing.
        /// </summary>
        public void GetApplicationIDs()
        {
            byte[] command = new byte[1];
            int responseLength = 58;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0x6A;
            SendWrappedCommand(command, command.Length, response, ref responseLength);
        }

        /// <summary>
        /// Collects three reply frames: the first answers 0x60 and the next two are requested with
        /// 0xAF. Each whole buffer, status byte included, is formatted with
        /// PIVSmartCard.GetAsString as a numbered line ending in CRLF. Transmit results are not
        /// checked, and the third buffer holds 15 bytes rather than 8.
        /// </summary>
        public string GetVersion()
        {
            // get version
            byte[] command = new byte[1];
            int responseLength = 8;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0x60;

            StringBuilder sb = new StringBuilder();
            SendWrappedCommand(
                command, command.Length, response, ref responseLength);
            sb.Append(
                string.Format("1: {0}\r\n", PIVSmartCard.GetAsString(response)));

            // get the remaining version frames
            command = new byte[1];
            responseLength = 8;
            response = new byte[responseLength];
            i = 0;
            command[i++] = 0xAF;
            SendWrappedCommand(
                command, command.Length, response, ref responseLength);
            sb.Append(
                string.Format("2: {0}\r\n", PIVSmartCard.GetAsString(response)));

            command = new byte[1];
            responseLength = 15;
            response = new byte[responseLength];
            i = 0;
            command[i++] = 0xAF;
            SendWrappedCommand(
                command, command.Length, response, ref responseLength);
            sb.Append(
                string.Format("3: {0}\r\n", PIVSmartCard.GetAsString(response)));
            return sb.ToString();
        }

        /// <summary>
        /// Runs a three-pass authentication for KeyNumber. The card's encrypted challenge is
        /// deciphered into nonce1, and the reader sends its own random number followed by nonce1
        /// rotated left, enciphered. It then checks the card's reply, rotated right by one byte,
        /// against its number. The session key is built even when the check fails, so the result
        /// must be checked before ChangeKey or ChangeFileSettings is used.
        /// </summary>
        public SmartcardResult AuthenticateApplication(byte[] key, byte KeyNumber)
        {
            SmartcardResult result = SmartcardResult.Success;
            byte[] command = new byte[2];
            int responseLength = 9;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0x0A;
            command[i++] = KeyNumber;
            SendWrappedCommand(command, command.Length, response, ref responseLength);

            // first response block will be random encrypted number
            // create array of random number
            byte[] bin1 = new byte[8];
            // Byte 0 is the status, so the 8-byte challenge starts at offset 1; the transmit
            // result of this step is not checked.
            Buffer.BlockCopy(response, 1, bin1, 0, 8);
            byte[] bin2 = Decipher(bin1, key); // IV = 0 (8 times 0x00)

            // the reader generates another random number
            byte[] nonce1 = new byte[8];
            Buffer.BlockCopy(bin2, 0, nonce1, 0, 8);
            byte[] nonce2 = new byte[8];
            // rotate nonce1 one byte left
            Buffer.BlockCopy(bin2, 1, nonce2, 0, 7);
            nonce2[7] = bin2[0];

            // send this random number back to the DESFire card
            command = new byte[17];
            responseLength = 9;
            response = new byte[responseLength];
            i = 0;
            command[i++] = 0xAF;
            byte[] number = new byte[8];
            // Fresh random bytes on each call, so every authentication produces a different
            // session key.
            RandomNumberGenerator rnd = RandomNumberGenerator.Create();
            rnd.GetBytes(number);
            // Payload of the second frame: 8 random bytes followed by the rotated card nonce, 16
            // bytes in all, so Cipher chains two blocks and the command totals 0xAF plus 16 = 17
            // bytes.
            byte[] subkey = new byte[16];
            for (int j = 0; j < 8; j++)
            {
                subkey[j] = number[j];
                subkey[j + 8] = nonce2[j];
            }
            byte[] bin4 = Cipher(subkey, key);
            Buffer.BlockCopy(bin4, 0, command, 1, 16);
            SendWrappedCommand(command, command.Length, response, ref responseLength);

            // the card will encrypt nonce 2 (that the reader has send) with
            // the transfer key and send it back to the reader
            byte[] bin31 = new byte[8];
            Buffer.BlockCopy(response, 1, bin31, 0, 8);
            byte[] bin3 = Decipher(bin31, key);
            // Undoes the card's one-byte left rotation by moving the last deciphered byte to the
            // front, e.g. 22 33 44 55 66 77 88 11 becomes 11 22 33 44 55 66 77 88, which must
            // equal number.
            byte[] keyTest = new byte[8];
            Buffer.BlockCopy(bin3, 0, keyTest, 1, 7);
            keyTest[0] = bin3[7];

            // the reader can now compare if the rotate of nonce1 is indeed nonce_a
            for (int j = 0; j < number.Length; j++)
            {
                if (number[j] != keyTest[j])
                {
                    result = SmartcardResult.Error_AuthenticatePage;
                    break;
                }
            }

            // session key
            session = new byte[16];
            Buffer.BlockCopy(number, 0, session, 0, 4);
            Buffer.BlockCopy(nonce1, 0, session, 4, 4);
            Buffer.BlockCopy(number, 0, session, 8, 4);
            Buffer.BlockCopy(nonce1, 0, session, 12, 4);
            
            return result;
        }

        /// <summary>
        /// Sends 0x45 with room for 3 bytes; the reply is not returned.
        /// </summary>
        public void GetKeySettings()
        {
            byte[] command = new byte[1];
            int responseLength = 3;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0x45;
            SendWrappedCommand(command, command.Length, response, ref responseLength);
        }

        /// <summary>
        /// Sends 0xCA with the three AID bytes, a fixed settings byte 0x0F and a key count of 1.
        /// Only the card status decides the result, and any non-zero status is reported as
        /// Error_ApplicationNotFound whatever its cause.
        /// </summary>
        public SmartcardResult CreateApplication(byte[] AppID)
        {
            byte[] command = new byte[6];
            int responseLength = 1;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0xCA;
            command[i++] = AppID[0];
            command[i++] = AppID[1];
            command[i++] = AppID[2];
            // key settings
            command[i++] = 0x0F;
            // number of keys
            command[i++] = 0x01;
            SendWrappedCommand(command, command.Length, response, ref responseLength);

            if (response[0] == 0x00)
                return SmartcardResult.Success;

            return SmartcardResult.Error_ApplicationNotFound;
        }

        /// <summary>
        /// Sends 0xDA with the three AID bytes; neither the transmit result nor the card status is
        /// reported.
        /// </summary>
        public void DeleteApplication(byte[] AppID)
        {
            byte[] command = new byte[4];
            int responseLength = 1;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0xDA;
            command[i++] = AppID[0];
            command[i++] = AppID[1];
            command[i++] = AppID[2];
            SendWrappedCommand(command,
                command.Length, response, ref responseLength);
        }

        /// <summary>
        /// Success needs both a zero transmit result and a zero card status. Only
        /// ResetApplicationKeys calls this, after authenticating at the top level.
        /// </summary>
        private SmartcardResult FormatPICC()
        {
            byte[] command = new byte[1];
            int responseLength = 1;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0xFC;
            UInt32 status = SendWrappedCommand(command,
                command.Length, response, ref responseLength);
            return status != 0 || response[0] != 0 ? SmartcardResult.Error_Default : SmartcardResult.Success;
        }

        /// <summary>
        /// Sends 0x6F with room for a status byte and two IDs. On status 0 it returns the bytes
        /// actually received after the status, using the updated responseLength; for example, 3
        /// received bytes give a 2-byte array. On any other status it returns null.
        /// </summary>
        public byte[] GetFileIDs()
        {
            byte[] command = new byte[1];
            int responseLength = 3;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0x6F;
            SendWrappedCommand(command, command.Length, response, ref responseLength);
            byte[] fileIDs = null;
            if (response[0] == 0x00)
            {
                fileIDs = new byte[responseLength - 1];
                Buffer.BlockCopy(response, 1, fileIDs, 0, responseLength - 1);
            }
            return fileIDs;
        }

        /// <summary>
        /// Used to test whether a file answers: status 0x00 gives Success, 0xF0 gives
        /// Error_SelectingPage and anything else gives Error_Default. The settings bytes themselves
        /// are dropped.
        /// </summary>
        public SmartcardResult GetFileSettings(byte file)
        {
            byte[] command = new byte[2];
            int responseLength = 8;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0xF5;
            command[i++] = file;
            SendWrappedCommand(command, command.Length, response, ref responseLength);

            if (response[0] == 0x00)
                return SmartcardResult.Success;

            if (response[0] == 0xF0)
                return SmartcardResult.Error_SelectingPage;

            return SmartcardResult.Error_Default;
        }

        /// <summary>
        /// Replaces key 0 of the selected application. A 24-byte block is run through Cipher with
        /// the current session key: the 16 key bytes, a Crc16 checksum (low byte first) and 6 zero
        /// bytes. That gives three chained blocks behind 0xC4 and key number 0x00. Any non-zero
        /// status maps to Error_AuthenticatePage.
        /// </summary>
        public SmartcardResult ChangeKey(byte[] key)
        {
            byte[] command = new byte[26];
            int responseLength = 1;
            byte[] response = new byte[responseLength];
            byte[] KeyData = new byte[24];
            // the key itself
            Buffer.BlockCopy(key, 0, KeyData, 0, 16);
            Crc16 calc = new Crc16();
            UInt16 crcKey = calc.ComputeChecksumA(key);
            // calculate crc of khe key 
            KeyData[16] = (byte)(crcKey >> 0);
            KeyData[17] = (byte)(crcKey >> 8);
            // padding
            KeyData[18] = 0x00;
            KeyData[19] = 0x00;
            KeyData[20] = 0x00;
            KeyData[21] = 0x00;
            KeyData[22] = 0x00;
            KeyData[23] = 0x00;

            int i = 0;
            command[i++] = 0xC4;
            command[i++] = 0x00;
            byte[] temp = Cipher(KeyData, session);
            Buffer.BlockCopy(temp, 0, command, 2, 24);

            SendWrappedCommand(command, command.Length, response, ref responseLength);

            if (response[0] == 0x00)
                return SmartcardResult.Success;

            return SmartcardResult.Error_AuthenticatePage;
        }

        /// <summary>
        /// Sends 0x5F for file 0x00 with one 8-byte block, run through Cipher with the session key.
        /// The block holds three zero settings bytes, their checksum (low byte first) and three
        /// zero pad bytes. The card status is neither checked nor returned.
        /// </summary>
        public void ChangeFileSettings()
        {
            byte[] command = new byte[10];
            int responseLength = 1;
            byte[] response = new byte[responseLength];
            byte[] fileSettings = new byte[] { 0x00, 0x00, 0x00 };
            byte[] data = new byte[8];
            Buffer.BlockCopy(fileSettings, 0, data, 0, 3);
            Crc16 calc = new Crc16();
            UInt16 crc = calc.ComputeChecksumA(fileSettings);
            // calculate crc of the file settings
            data[3] = (byte)(crc >> 0);
            data[4] = (byte)(crc >> 8);

            // padding
            data[5] = 0x00;
            data[6] = 0x00;
            data[7] = 0x00;

            int i = 0;
            command[i++] = 0x5F;
            command[i++] = 0x00;
            byte[] temp = Cipher(data, session);
            Buffer.BlockCopy(temp, 0, command, 2, 8);

            SendWrappedCommand(command, command.Length, response, ref responseLength);
            return;
        }

        /// <summary>
        /// Sends 0xDF with the file number; the outcome is not reported.
        /// </summary>
        public void DeleteFile(byte file)
        {
            byte[] command = new byte[2];
            int responseLength = 1;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0xDF;
            command[i++] = file;
            SendWrappedCommand(command, command.Length, response, ref responseLength);
        }

        /// <summary>
        /// Sends 0xCD with the file number, three fixed zero bytes, then the low three bytes of
        /// size in little-endian order. For example, 512 (0x200) becomes 00 02 00 and 2048 becomes
        /// 00 08 00. Bits above 24 are dropped, and the card status is ignored.
        /// </summary>
        public void CreateFile(byte file, int size)
        {
            byte[] command = new byte[8];
            int responseLength = 1;
            byte[] response = new byte[responseLength];
            byte[] sizeArray = new byte[4];
            for (int i = 0; i <= 3; i++)
            {
                sizeArray[i] = (byte)(size >> (i * 8) & 0xFF);
            }
            int j = 0;
            command[j++] = 0xCD;
            command[j++] = file;
            command[j++] = 0x00;
            command[j++] = 0x00;
            command[j++] = 0x00;
            command[j++] = sizeArray[0];
            command[j++] = sizeArray[1];
            command[j++] = sizeArray[2];
            SendWrappedCommand(command, command.Length, response, ref responseLength);
        }

        /// <summary>
        /// Flags are tested in the order General, Medical, Company, and the first match wins. A
        /// combined General|Company value therefore maps to File1, and a value with none of the
        /// three flags also falls back to File1.
        /// </summary>
        protected byte GetFile(CardContainer type)
        {
            if ((type & CardContainer.General) == CardContainer.General)
            {
                return File1;
            }
            if ((type & CardContainer.Medical) == CardContainer.Medical)
            {
                return File2;
            }
            if ((type & CardContainer.Company) == CardContainer.Company)
            {
                return File3;
            }
            return File1;
        }

        /// <summary>
        /// Writes the whole file in one chained transfer starting at offset 0. data is zero-padded
        /// or cut to the size the card reports for the file, so null data overwrites the file with
        /// zeros.
        /// </summary>
        public SmartcardResult WriteDataFile(byte[] data, CardContainer type)
        {
            SmartcardResult result = SmartcardResult.Success;
            int maxLength = -1;
            // GetMaxSize selects and authenticates again, which also renews the session key. If it
            // fails, maxLength stays -1 and any non-null data is rejected as too large.
            GetMaxSize(type, out maxLength);
            // maxLength already excludes 4 bytes, and WriteData passes data that includes its own
            // 4-byte header. A 512-byte file therefore accepts 508 bytes here, which leaves 504
            // bytes of payload.
            if (data != null && data.Length > maxLength)
                return SmartcardResult.Error_MemoryTooSmall;

            int maxWriteLen = _maxWriteLen;
            if (!DESFireNative)
                maxWriteLen -= 5;
            byte[] sizeBin = GetContainerSize(type);

            // This is the full file size from the card rather than the header-reduced maximum, so
            // dataToWrite covers the whole file.
            int size = BitConverter.ToInt32(sizeBin, 0);
            byte[] dataToWrite = new byte[size];
            if (data != null)
            {
                Buffer.BlockCopy(data, 0, dataToWrite, 0,
                    data.Length > size ? size : data.Length);
            }
            // First frame: 0x3D, the file number, three zero offset bytes, three length bytes
            // copied from the card's size, then maxWriteLen - 8 data bytes (52 native, 47
            // wrapped). index then points at the next unsent byte.
            int commandLenWrite = maxWriteLen;
            byte[] commandWrite = new byte[commandLenWrite];
            int responseLen = 1;
            byte[] responseByte = new byte[responseLen];
            int i = 0;
            commandWrite[i++] = 0x3D;
            commandWrite[i++] = GetFile(type);  //file_id
            commandWrite[i++] = 0x00;
            commandWrite[i++] = 0x00;
            commandWrite[i++] = 0x00;
            commandWrite[i++] = sizeBin[0];
            commandWrite[i++] = sizeBin[1];
            commandWrite[i++] = sizeBin[2];
            int index = maxWriteLen - 8;
            Buffer.BlockCopy(dataToWrite, 0, commandWrite, 8, index);
            UInt32 status = SendWrappedCommand(commandWrite,
                commandWrite.Length, responseByte, ref responseLen);

            // Only two statuses of the first frame, 0xF0 and 0xBE, map to errors, and its transmit
            // result is not checked.
            if (responseByte[0] == 0xf0)
                return SmartcardResult.Error_NotAllowed;

            if (responseByte[0] == 0xbe)
                return SmartcardResult.Error_MemoryTooSmall;

            // send the remaining data
            while (responseByte[0] != 0)
            {
                int length = maxWriteLen - 1;
                // The last frame is trimmed to whatever remains of dataToWrite.
                if (index + length > dataToWrite.Length)
                {
                    length = dataToWrite.Length - index;
                }

                commandWrite = new byte[length + 1];
                commandWrite[0] = 0xAF;
                responseLen = 1;
                responseByte = new byte[responseLen];
                Buffer.BlockCopy(dataToWrite, index, commandWrite, 1, length);
                index += length;
                status = SendWrappedCommand(commandWrite, commandWrite.Length, responseByte, ref responseLen);
                if (status != 0 || (responseByte[0] != 0x00 && responseByte[0] != 0xAF))
                {
                    result = SmartcardResult.Error_WritingBlock;
                    break;
                }
            }
                
            return result;
        }

        /// <summary>
        /// Reads the file settings with 0xF5 and takes reply bytes 5 to 7 as a little-endian 24-bit
        /// size. The fourth byte is left zero, so BitConverter.ToInt32 reads it correctly on a
        /// little-endian host. On a non-zero status the result is all zeros.
        /// </summary>
        private byte[] GetContainerSize(CardContainer type)
        {
            byte[] command = new byte[2];
            int responseLength = 8;
            byte[] response = new byte[responseLength];
            command[0] = 0xF5;
            command[1] = GetFile(type);
            SendWrappedCommand(
                command, command.Length, response, ref responseLength);
            byte[] size = new byte[4];
            if (response[0].Equals(0x00))
            {
                size[0] = response[5];
                size[1] = response[6];
                size[2] = response[7];
            }
            return size;
        }

        /// <summary>
        /// Reads the whole file in chunks of readBufferSize - 1 bytes, then strips the 4-byte
        /// header written by WriteData. As a side effect, it stores the container's two header
        /// bytes in FileID.
        /// </summary>
        private SmartcardResult ReadDataFile(CardContainer type, out byte[] Data)
        {
            Data = null;
            this.FileID = GetFileID(type);
            byte[] sizeBin = GetContainerSize(type);
            int size = BitConverter.ToInt32(sizeBin, 0);
            byte[] dataFile = new byte[size];
            byte[] commandLenRead = new byte[8];
            int responseLenRead = readBufferSize;
            byte[] responseByte = new byte[responseLenRead];
            int jrl = 0;
            commandLenRead[jrl++] = 0xBD;
            commandLenRead[jrl++] = GetFile(type);
            commandLenRead[jrl++] = 0x00;
            commandLenRead[jrl++] = 0x00;
            commandLenRead[jrl++] = 0x00;
            commandLenRead[jrl++] = 0x00;
            commandLenRead[jrl++] = 0x00;
            commandLenRead[jrl++] = 0x00;
            // Command layout: 0xBD, the file number, a 3-byte little-endian offset at bytes 2 to 4
            // and a 3-byte length at bytes 5 to 7. Only byte 5 of the length is ever set, so each
            // request asks for at most 255 bytes.
            commandLenRead[5] = (byte)(responseLenRead - 1);
            UInt32 rl2 = SendWrappedCommand(
                commandLenRead, commandLenRead.Length, responseByte, ref responseLenRead);

            // Each chunk must come back with a zero transmit result and status 0x00, or the read
            // stops with Error_ReadingBlock.
            if (rl2 != 0 || responseByte[0] != 0)
                return SmartcardResult.Error_ReadingBlock;

            // length counts the data bytes received so far and also serves as the next offset.
            int length = responseLenRead - 1;
            Buffer.BlockCopy(responseByte, 1, dataFile, 0, responseLenRead - 1);
            // get more data
            while (responseByte[0] == 0 && size - length > 0)
            {
                if (size - length > readBufferSize)
                    responseLenRead = readBufferSize;
                else
                    responseLenRead = size - length + 1;
                responseByte = new byte[responseLenRead];
                byte[] newOffset = new byte[4] { 0, 0, 0, 0 };
                for (int i = 0; i <= 3; i++)
                {
                    newOffset[i] = (byte)(length >> (i * 8) & 0xFF);
                }
                commandLenRead[2] = newOffset[0];
                commandLenRead[3] = newOffset[1];
                commandLenRead[4] = newOffset[2];
                commandLenRead[5] = (byte)(responseLenRead - 1);
                rl2 = SendWrappedCommand(
                    commandLenRead, commandLenRead.Length, responseByte, ref responseLenRead);
                if (rl2 != 0 || responseByte[0] != 0)
                    return SmartcardResult.Error_ReadingBlock;
                Buffer.BlockCopy(responseByte, 1, dataFile, length, responseLenRead - 1);
                length += responseLenRead - 1;
            }
            // Only the prefix byte is compared. Bytes 2 and 3 hold a big-endian length, read by
            // swapping them for BitConverter on a little-endian host, so 01 2C gives 300. A
            // negative length, or one that runs past the file, gives Error_ReadingBlock. If the
            // prefix does not match, the call still returns Success but Data stays null.
            if (dataFile.Length >= 4 && dataFile[0] == BasePrefix)
            {
                byte[] dataSize = new byte[2];
                dataSize[0] = dataFile[3];
                dataSize[1] = dataFile[2];
                Int16 dataLength = BitConverter.ToInt16(dataSize, 0);
                if (dataLength < 0 || dataLength > dataFile.Length - 4)
                    return SmartcardResult.Error_ReadingBlock;
                Data = new byte[dataLength];
                Buffer.BlockCopy(dataFile, 4, Data, 0, dataLength);
            }
            return SmartcardResult.Success;
        }

        /// <summary>
        /// Header bytes of the container last read by ReadDataFile, which is the only place in this
        /// class that sets it.
        /// </summary>
        public byte[] FileID
        {
            get;
            set;
        }

        #endregion

        #region required methods

        /// <summary>
        /// In wrapped mode, a command c0 c1..cn becomes 90 c0 00 00 n c1..cn 00, so 5A a b c
        /// becomes 90 5A 00 00 03 a b c 00. A one-byte command becomes 90 c0 00 00 00. The reply is
        /// then reordered to the native layout: status byte first, data after it.
        /// </summary>
        private UInt32 SendWrappedCommand(byte[] command, int commandLen,
            byte[] receivedData, ref int receivedDataLen)
        {
            byte[] commandByte = null;
            int receivedLen = receivedDataLen;
            if (DESFireNative)
            {
                commandByte = command;
            }
            else
            {
                commandByte = new byte[command.Length + (command.Length > 1 ? 5 : 4)];
                commandByte[0] = 0x90;
                commandByte[1] = command[0];
                commandByte[2] = 0x00;
                commandByte[3] = 0x00;
                if (command.Length > 1)
                {
                    commandByte[4] = (byte)(command.Length - 1);
                    Buffer.BlockCopy(
                        command, 1, commandByte, 5, command.Length - 1);
                }
                commandByte[commandByte.Length - 1] = 0x00;
                // One byte more than the caller expects, because a wrapped reply ends in two
                // status bytes instead of starting with one.
                receivedLen++;
            }

            byte[] recvData = new byte[receivedLen];
            // send command and receive the data
            UInt32 ret = Transceive(commandByte, recvData, ref receivedLen);

            if (!DESFireNative)
            {
                // The second status byte becomes byte 0, and the data that came before both status
                // bytes shifts to start at index 1. For example, 8 data bytes followed by s1 s2
                // yields s2 then the 8 bytes, with receivedDataLen 9.
                receivedData[0] = recvData[receivedLen - 1];
                receivedDataLen = receivedLen - 1;
                // When only the two status bytes came back, there is no data to move.
                if (receivedLen > 2)
                {
                    receivedLen--;
                    Buffer.BlockCopy(recvData, 0, receivedData,
                        1, receivedLen - 1);
                }
            }
            else
            {
                // Native replies are copied unchanged, and callers read their first byte as the
                // status.
                Buffer.BlockCopy(recvData, 0, receivedData, 0, receivedLen);
            }
            return ret;
        }

        /// <summary>
        /// Single transmit point for every command that goes through SendWrappedCommand; a derived
        /// class can override it to use another transport.
        /// </summary>
        protected virtual UInt32 Transceive(byte[] sendData, byte[] receivedData, ref int receivedDataLen)
        {
            return SmartcardNative.SCardTransmitDLL(
                _hCard,
                _hActiveProtocol,
                sendData,
                receivedData,
                ref receivedDataLen);
        }

        /// <summary>
        /// IV = 0 (8 times 0x00)
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte[] Decipher(byte[] data, byte[] key)
        {
            // CBC decryption: each 8-byte block goes through performDecrypt and is XORed with the
            // previous ciphertext block, using a zero IV for the first block. For two blocks C1
            // C2, the result is D(C1) followed by D(C2) XOR C1. Bytes past the last whole block
            // stay zero in the output.
            byte[] bitBlokk = new byte[8];
            byte[] tmp1 = new byte[8];
            byte[] tmp2 = new byte[8];
            byte[] IV = new byte[8];
            byte[] cipher = new byte[data.Length];

            IV = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
            for (int i = 0; i < data.Length / 8; i++)
            {                
                Buffer.BlockCopy(data, 8 * i, bitBlokk, 0, 8);
                // 2 key triple des, CBC mode, no padding
                tmp1 = performDecrypt(bitBlokk, key);

                for (int j = 0; j < 8; j++)
                {
                    tmp2[j] = (byte)(tmp1[j] ^ IV[j]);
                }
                // IV is the original cypher...
                Buffer.BlockCopy(bitBlokk, 0, IV, 0, 8);
                Buffer.BlockCopy(tmp2, 0, cipher, 8 * i, 8);
            }
            return cipher;
        }

        /// <summary>
        /// Runs one raw 3DES step with key through the non-public _NewEncryptor factory of
        /// TripleDESCryptoServiceProvider, found by reflection. The arguments are the key, the
        /// provider's current Mode, a zero IV, its FeedbackSize and 1. The input is extended by 8
        /// zero bytes, and only the outLen bytes the transform reports are returned. Cipher and
        /// Decipher use the first 8 of them.
        /// </summary>
        private byte[] performDecrypt(byte[] data, byte[] key)
        {
            int offset = data.Length + 8;
            byte[] plainBytes = null;
            byte[] paddedBytes = new byte[offset];
            Buffer.BlockCopy(data, 0, paddedBytes, 0, data.Length);
            
            int outLen = 0;
            TripleDES tdes = TripleDES.Create();
            byte[] IV = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
            byte[] paddingByte = IV;
            TripleDESCryptoServiceProvider cryptoServiceProvider =
                tdes as TripleDESCryptoServiceProvider;
            MethodInfo cryptMethod = cryptoServiceProvider.GetType().GetMethod(
                "_NewEncryptor",
                BindingFlags.NonPublic | BindingFlags.Instance);
            object[] encParams = new object[]
            {
                key,
                cryptoServiceProvider.Mode,
                paddingByte,
                cryptoServiceProvider.FeedbackSize,
                1
            };
            ICryptoTransform ct = cryptMethod.Invoke(
                cryptoServiceProvider, encParams) as ICryptoTransform;
            plainBytes = new byte[data.Length + 8];
            outLen = ct.TransformBlock(paddedBytes, 0, paddedBytes.Length, plainBytes, 0);
            byte[] returnValue = new byte[outLen];
            Buffer.BlockCopy(plainBytes, 0, returnValue, 0, outLen);
            return returnValue;
        }

        /// <summary>
        /// CBC mode, no padding
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte[] Cipher(byte[] data, byte[] key)
        {
            // Each 8-byte block is XORed with the previous output block (zero for the first) and
            // then passed through performDecrypt. That output becomes both the cipher block and
            // the next chaining value. As in Decipher, bytes past the last whole block stay zero.
            byte[] cipher = new byte[data.Length];
            byte[] tmp1 = new byte[8];
            byte[] bitBlokk = new byte[8];
            byte[] xored = new byte[8];
            byte[] IV = new byte[8];

            for (int i = 0; i < data.Length / 8; i++)
            {                
                Buffer.BlockCopy(data, 8 * i, bitBlokk, 0, 8);
                for (int j = 0; j < 8; j++)
                {
                    xored[j] = (byte)(bitBlokk[j] ^ IV[j]);
                }
                // 2 key triple des, CBC mode, no padding
                tmp1 = performDecrypt(xored, key);
                Buffer.BlockCopy(tmp1, 0, IV, 0, 8);
                Buffer.BlockCopy(tmp1, 0, cipher, 8 * i, 8);
            }
            return cipher;
        }

        /// <summary>
        /// Builds a transform through the same reflected factory as performDecrypt, with 0 as the
        /// final argument.
        /// </summary>
        private byte[] performEncrypt(byte[] data, byte[] key)
        {
            byte[] encryptedBytes = new byte[data.Length + 8];
            byte[] plainBytes = null;
            int outLen = 0;
            TripleDES tdes = TripleDES.Create();
            byte[] IV = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
            byte[] paddingByte = IV;
            TripleDESCryptoServiceProvider cryptoServiceProvider =
                tdes as TripleDESCryptoServiceProvider;
            MethodInfo cryptMethod = cryptoServiceProvider.GetType().GetMethod(
                "_NewEncryptor",
                BindingFlags.NonPublic | BindingFlags.Instance);
            object[] encParams = new object[]
            {
                key,
                cryptoServiceProvider.Mode,
                paddingByte,
                cryptoServiceProvider.FeedbackSize,
                0
            };
            ICryptoTransform ct = cryptMethod.Invoke(
                cryptoServiceProvider, encParams) as ICryptoTransform;

            plainBytes = new byte[data.Length + 8];
            outLen = ct.TransformBlock(encryptedBytes, 0, encryptedBytes.Length,
                plainBytes, 0);
            byte[] returnValue = new byte[outLen];
            Buffer.BlockCopy(plainBytes, 0, returnValue, 0, outLen);
            return returnValue;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Sets up a card in this order: authenticate with masterKey at the top level (AID 00 00
        /// 00), create appID, select it, and authenticate with masterKey again. It then installs
        /// appKey through ChangeKey, which uses the session from that second authentication. The
        /// first failing step's result is returned unchanged.
        /// </summary>
        public virtual SmartcardResult SetApplicationKeys()
        {
            SmartcardResult ret;

            byte[] aid = new byte[3] { 0x00, 0x00, 0x00 };
            ret = SelectApplicaiton(aid);
            if (ret != SmartcardResult.Success)
                return ret;
            ret = AuthenticateApplication(masterKey, 0x00);
            if (ret != SmartcardResult.Success)
                return ret;

            // fresh tag?
            ret = CreateApplication(appID);
            if (ret != SmartcardResult.Success)
                return ret;

            if (ret == SmartcardResult.Success)
            {
                ret = SelectApplicaiton(appID);
                if (ret != SmartcardResult.Success)
                    return ret;
                ret = AuthenticateApplication(masterKey, 0x00);
                if (ret != SmartcardResult.Success)
                    return ret;

                ret = ChangeKey(appKey);
                if (ret != SmartcardResult.Success)
                    return ret;
            }
            return SmartcardResult.Success;
        }

        /// <summary>
        /// Authenticates with masterKey at the top level and then formats the card. The results of
        /// the select and authenticate steps are overwritten, so only the format status reaches the
        /// caller.
        /// </summary>
        public SmartcardResult ResetApplicationKeys()
        {
            SmartcardResult result;
            byte[] aid = new byte[3] { 0x00, 0x00, 0x00 };
            result = SelectApplicaiton(aid);
            result = AuthenticateApplication(masterKey, 0x00);
            return FormatPICC();
        }

        /// <summary>
        /// Opens the application with appKey and reports which containers exist. Any select or
        /// authentication failure yields default(CardContainer) rather than an error code.
        /// </summary>
        public CardContainer ContainerItems()
        {
            SmartcardResult res = SmartcardResult.Error_Default;
            res = SelectApplicaiton(appID);
            if (res == SmartcardResult.Success)
            {
                res = AuthenticateApplication(appKey, 0x00);
            }
            if (res == SmartcardResult.Success)
            {
                return GetCardContainers();
            }
            else
            {
                return default(CardContainer);
            }
        }

        /// <summary>
        /// Lists file IDs with 0x6F into a 4-byte buffer (status plus up to three IDs) and confirms
        /// IDs 0, 1 and 2 with GetFileSettings before setting their flags. The loop walks the whole
        /// buffer, not the received length, so unfilled slots still hold 0 and can trigger a check
        /// of file 0. The flag test skips repeats. If nothing is confirmed, CardContainer.None is
        /// ORed in, which AllocateFile and GetMaxSize use to create files or report default sizes.
        /// </summary>
        private CardContainer GetCardContainers()
        {
            byte[] command = new byte[1];
            int responseLength = 4;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0x6F;
            SendWrappedCommand(command, command.Length, response, ref responseLength);

            bool hasContainers = false;
            CardContainer type = default(CardContainer);
            for (int index = 1; index < response.Length; index++)
            {
                switch (response[index])
                {
                    case 0x00:
                        if ((type & CardContainer.General) == CardContainer.General)
                            continue;
                        if (GetFileSettings(
                            Convert.ToByte(0)) == SmartcardResult.Success)
                        {
                            hasContainers = true;
                            type = type | CardContainer.General;
                        }
                        continue;
                    case 0x01:
                        if ((type & CardContainer.Medical) == CardContainer.Medical)
                            continue;
                        if (GetFileSettings(
                            Convert.ToByte(1)) == SmartcardResult.Success)
                        {
                            hasContainers = true;
                            type = type | CardContainer.Medical;
                        }
                        continue;
                    case 0x02:
                        if ((type & CardContainer.Company) == CardContainer.Company)
                            continue;
                        if (GetFileSettings(
                            Convert.ToByte(2)) == SmartcardResult.Success)
                        {
                            hasContainers = true;
                            type = type | CardContainer.Company;
                        }
                        continue;
                    default:
                        continue;
                }
            }
            if (hasContainers == false)
            {
                type = type | CardContainer.None;
            }
            return type;
        }

        /// <summary>
        /// Returns false if any byte of containerID differs from the start of receivedData, or if
        /// the big-endian 16-bit value just after it lies outside 1..0x100. For example, ID 53 10
        /// with data 53 10 00 20 gives 32, so the result is true. A null or empty ID skips the
        /// prefix check and reads the length from bytes 0 and 1.
        /// </summary>
        private bool ExpectedContainer(byte[] receivedData, byte[] containerID)
        {
            bool bret = true;
            int id1 = (containerID == null) ? 0 : containerID.Length;
            if ((id1 > 0) && (receivedData.Length >= id1))
            {
                for (int index = 0; index < containerID.Length; index++)
                {
                    if (!receivedData[index].Equals(containerID[index]))
                    {
                        bret = false;
                    }
                }
            }
            Int16 iRet = (Int16)(receivedData[id1] << 8);
            iRet += receivedData[id1 + 1];
            if (iRet < 0x01 || iRet > 0x100)
            {
                bret = false;
            }
            return bret;
        }

        
        public ApplicationKey_enum GetApplicationKey()
        {
            return _ApplicationKey;
        }

        public void SetApplicationKey(ApplicationKey_enum key)
        {
            _ApplicationKey = key;
        }


        /// <summary>
        /// Opens the application with appKey, then reads the first requested container the card
        /// confirms, checking General, Medical and Company in that order. A combined flag value
        /// therefore reads only one file. Error_FileNotFound means none of the requested containers
        /// was confirmed.
        /// </summary>
        public SmartcardResult ReadData(CardContainer type, out byte[] data)
        {
            data = null;
            SmartcardResult result = SmartcardResult.Error_Default;
            result = SelectApplicaiton(appID);
            if (result != SmartcardResult.Success)
            {
                return result;
            }
            result = AuthenticateApplication(appKey, 0x00);
            if (result != SmartcardResult.Success)
            {
                return result;
            }

            CardContainer cardContainer = GetCardContainers();

            if (((type & CardContainer.General) == CardContainer.General)
                && ((cardContainer & CardContainer.General) == CardContainer.General))
            {
                return result = ReadDataFile(CardContainer.General, out data);
            }
            if (((type & CardContainer.Medical) == CardContainer.Medical)
                && ((cardContainer & CardContainer.Medical) == CardContainer.Medical))
            {
                return result = ReadDataFile(CardContainer.Medical, out data);
            }
            if (((type & CardContainer.Company) == CardContainer.Company)
                && ((cardContainer & CardContainer.Company) == CardContainer.Company))
            {
                return result = ReadDataFile(CardContainer.Company, out data);
            }

            return SmartcardResult.Error_FileNotFound;
        }

        /// <summary>
        /// Prepends the 4-byte header: two bytes from GetFileID, then the length big-endian, so 300
        /// bytes of General data get BasePrefix, Container1, 01, 2C. If the application cannot be
        /// selected, SetApplicationKeys sets it up first. The method then authenticates with
        /// appKey, makes sure the file exists, and writes. Null data leaves newBin null, which
        /// WriteDataFile turns into a zero-filled file.
        /// </summary>
        public virtual SmartcardResult WriteData(byte[] data, CardContainer type)
        {
            byte[] newBin = null;
            // we add 4 octets at the beginning of that file:
            // the first two octets hold the container ID
            // and the next two the length of the data
            if (data != null)
            {
                newBin = new byte[data.Length + 4];
                // first two octets is the container ID
                byte[] fileID = GetFileID(type);
                Buffer.BlockCopy(fileID, 0, newBin, 0, 2);
                Int16 length = (Int16)data.Length;
                newBin[2] = (byte)(length >> 8);
                newBin[3] = (byte)length;
                Buffer.BlockCopy(data, 0, newBin, 4, data.Length);
            }
            SmartcardResult result = SmartcardResult.Error_Default;
            result = SelectApplicaiton(appID);
            if (result != SmartcardResult.Success)
            {
                result = SetApplicationKeys();
                if (result != SmartcardResult.Success)
                {
                    return result;
                }
            }
            result = AuthenticateApplication(appKey, 0x00);
            if (result != SmartcardResult.Success)
            {
                return result;
            }        
            result = AllocateFile(type);
            if (result != SmartcardResult.Success)
            {
                return result;
            }
            return WriteDataFile(newBin, type);
        }

        /// <summary>
        /// On a card flagged None, a General or Medical request creates both File1 and File2 at 512
        /// bytes, and a Company request creates File3 at 2048. Otherwise, General and Medical need
        /// both files already present and Company needs File3, or Error_NotAllowed is returned.
        /// CreateFile outcomes are not checked, and a type with none of the three flags returns
        /// Success.
        /// </summary>
        private SmartcardResult AllocateFile(CardContainer type)
        {
            SmartcardResult result = SmartcardResult.Success;
            CardContainer container = GetCardContainers();
            if ((type & CardContainer.General) == CardContainer.General
                || (type & CardContainer.Medical) == CardContainer.Medical)
            {
                if ((container & CardContainer.None) == CardContainer.None)
                {
                    CreateFile(File1, SIZE_GENERAL_EV1);
                    CreateFile(File2, SIZE_GENERAL_EV1);
                }
                else if ((container & CardContainer.General) != CardContainer.General
                    || (container & CardContainer.Medical) != CardContainer.Medical)
                {
                    result = SmartcardResult.Error_NotAllowed;
                }
            }
            else if ((type & CardContainer.Company) == CardContainer.Company)
            {
                if ((container & CardContainer.None) == CardContainer.None)
                {
                    CreateFile(File3, SIZE_COMPANY_EV1);
                }
                else if ((container & CardContainer.Company) != CardContainer.Company)
                {
                    result = SmartcardResult.Error_NotAllowed;
                }
            }
            return result;
        }

        /// <summary>
        /// Matches exact values only, so a combined or unknown flag value falls to the last line,
        /// which pairs BasePrefix with File1's number.
        /// </summary>
        public byte[] GetFileID(CardContainer type)
        {
            switch (type)
            {
                case CardContainer.General:
                    return new byte[2] { BasePrefix, Container1 };
                case CardContainer.Medical:
                    return new byte[2] { BasePrefix, Container2 };
                case CardContainer.Company:
                    return new byte[2] { BasePrefix, Container3 };
            }
            return new byte[2] { BasePrefix, File1 };
        }

        /// <summary>
        /// Sends 0x6E and reads the three bytes after the status as a little-endian size, so 00 1E
        /// 00 gives 7680. Returns -1 on a non-zero status.
        /// </summary>
        public int GetMemSize()
        {
            byte[] command = new byte[1];
            int responseLength = 4;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0x6E;
            SendWrappedCommand(
                command, command.Length, response, ref responseLength);
            int memSize = -1;
            if (response[0].Equals(0x00))
            {
                byte[] tempSize = new byte[4];
                tempSize[0] = response[1];
                tempSize[1] = response[2];
                tempSize[2] = response[3];
                memSize = BitConverter.ToInt32(tempSize, 0);
            }
            return memSize;
        }

        /// <summary>
        /// Retrieves the maximum size for the data 
        /// stored on the specified container.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public SmartcardResult GetMaxSize(CardContainer type, out int size)
        {
            // Selects and authenticates with appID and appKey, then reads the file size from its
            // settings and subtracts the 4-byte header, so 512 gives 508.
            size = -1;
            SmartcardResult result = SmartcardResult.Error_Default;
            result = SelectApplicaiton(appID);
            if (result != SmartcardResult.Success)
            {
                return result;
            }
            result = AuthenticateApplication(appKey, 0x00);
            if (result != SmartcardResult.Success)
            {
                return result;
            }

            byte[] command = new byte[2];
            int responseLength = 8;
            byte[] response = new byte[responseLength];
            int i = 0;
            command[i++] = 0xF5;
            command[i++] = GetFile(type);
            SendWrappedCommand(
                command, command.Length, response, ref responseLength);

            if (response[0] == 0x00)
            {
                byte[] bin = new byte[4];
                bin[0] = response[5];
                bin[1] = response[6];
                bin[2] = response[7];
                size = BitConverter.ToInt32(bin, 0);
                size = size - 4;
                return SmartcardResult.Success;
            }
            else if (response[0] == 0xF0)
            {
                // check container availability in the case of 
                // keys don't match!!
                CardContainer cardContainer = GetCardContainers();
                if ((cardContainer & CardContainer.None) == CardContainer.None)
                {
                    if (type == CardContainer.General
                        || type == CardContainer.Medical)
                    {
                        size = SIZE_GENERAL_EV1 - 4;
                    }
                    else if (type == CardContainer.Company)
                    {
                        size = SIZE_COMPANY_EV1 - 4;
                    }
                    return SmartcardResult.Success;
                }
                else 
                {
                    // When other containers are present, Medical and Company get their own error
                    // codes and every other type gets Error_ContainerNotFound.
                    if (type == CardContainer.Medical)
                        return SmartcardResult.Error_MedicalContainerNotFound;
                    if (type == CardContainer.Company)
                        return SmartcardResult.Error_CompanyContainerNotFound;
                }
                return SmartcardResult.Error_ContainerNotFound;
            }
            // Any other status is reported as Error_Default, with size left at -1.
            return SmartcardResult.Error_Default;
        }

        #endregion
        
    }  

}
