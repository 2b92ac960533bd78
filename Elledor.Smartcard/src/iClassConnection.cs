using System;
using Container = Elledor.Smartcard.DataContainer.Container;
using System.Text;
using System.Security.Cryptography;

using System.IO;

using System.Runtime.InteropServices;

namespace Elledor.Smartcard {
    public class iClassConnection : IConnection, IContainerItems {
        private const uint MAX_BUFFER_SIZE = 128;

        public const byte SM_SESSION_READ = 0;
        public const byte SM_SESSION_WRITE = 255;

        public const byte SM_SUCCESS = 0;
        public const byte SM_ERROR = 1;
        public const byte SM_WRONG_HDH = 2;
        public const byte SM_WRONG_SIG = 3;
        public const byte SM_WRONG_LENGTH = 4;


        protected IntPtr _hContext;
        protected IntPtr _hCard;
        protected uint _hActiveProtocol;
        private ApplicationKey_enum _ApplicationKey = ApplicationKey_enum.Salamander;

        private bool encrypt = false;
        protected CardType _CardType;

        #region section environment local variables

        private byte[] bHDH = new byte[2];
        private byte[] bRDH = new byte[2];
        private byte[] bSessionKey = new byte[16];

        private uint bSendBufferLen = 0;
        private byte[] bSendBuffer = new byte[MAX_BUFFER_SIZE];
        private uint bRecvBufferLen = 0;
        private byte[] bRecvBuffer = new byte[MAX_BUFFER_SIZE];
        private int bTmp;

        internal static byte[] readerkey_read = new byte[]{ 0x00, 0x00, 0x00, 0x00, 
														     0x00, 0x00, 0x00, 0x00, 
														     0x00, 0x00, 0x00, 0x00, 
														     0x00, 0x00, 0x00, 0x00};

        internal static byte[] readerkey_write = new byte[]{ 0x00, 0x00, 0x00, 0x00, 
														     0x00, 0x00, 0x00, 0x00,
														     0x00, 0x00, 0x00, 0x00, 
														     0x00, 0x00, 0x00, 0x00 };

        internal static byte[] cardkey0d_elledor = new byte[] {	0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey0c_elledor = new byte[] {	0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };

        internal static byte[] cardkey1d_elledor = new byte[] {	0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey1c_elledor = new byte[] {	0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };

        internal static byte[] cardkey2d_elledor = new byte[] {	0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey2c_elledor = new byte[] {	0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };

        internal static byte[] cardkey3d_elledor = new byte[] {	0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey3c_elledor = new byte[] {	0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };

        internal static byte[] cardkey0c = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey1d = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey1c = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey2d = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey2c = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey3d = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey3c = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey4d = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey4c = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey5d = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey5c = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey6d = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey6c = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey7d = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey7c = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };
        internal static byte[] cardkey0d = new byte[] {		0x00, 0x00, 0x00, 0x00, 
															        0x00, 0x00, 0x00, 0x00 };

        private byte[] bTempBuffer = new byte[MAX_BUFFER_SIZE];
        #endregion

        private byte[] bOutTempBuffer;
        private byte[] iv = new byte[8];
        private int iOutTmp;

        private bool _isSecureTransmit = false;

        [System.Runtime.InteropServices.DllImport("winscard.dll", SetLastError = true)]
        private static extern uint SCardTransmit(IntPtr hCard, SCARD_IO_REQUEST pioSendPci, byte[] pbSendBuffer, int cbSendLength, byte[] pioRecvPci, byte[] pbRecvBuffer, ref int pcbRecvLength);

        [DllImport("scardsyn.dll", EntryPoint = "SCardCLICCTransmit", SetLastError = true)]
        public extern static uint SCardCLICCTransmitPC(
            IntPtr hCard,
            [MarshalAs(UnmanagedType.LPArray,
                       ArraySubType = UnmanagedType.U1,
                       SizeParamIndex = 2)] byte[] pucSendData,
            UInt32 ulSendDataBufLen,
            [MarshalAs(UnmanagedType.LPArray,
                       ArraySubType = UnmanagedType.U1,
                       SizeParamIndex = 4)] byte[] pucReceivedData,
            ref UInt32 pulReceivedDataBufLen);

        [DllImport("scsyce.dll", EntryPoint = "SCardCLICCTransmit", SetLastError = true)]
        public extern static uint SCardCLICCTransmitCE(
            IntPtr hCard,
            [MarshalAs(UnmanagedType.LPArray,
                       ArraySubType = UnmanagedType.U1,
                       SizeParamIndex = 2)] byte[] pucSendData,
            UInt32 ulSendDataBufLen,
            [MarshalAs(UnmanagedType.LPArray,
                       ArraySubType = UnmanagedType.U1,
                       SizeParamIndex = 4)] byte[] pucReceivedData,
            ref UInt32 pulReceivedDataBufLen);

        [StructLayout(LayoutKind.Sequential)]
            internal class SCARD_IO_REQUEST
        {
            internal uint dwProtocol = 0;
            internal int cbPciLength = 0;
        }

        private static System.PlatformID _PlatformWinCE = PlatformID.Xbox;

        public iClassConnection(IntPtr hContext, IntPtr hCard, uint hActiveProtocol)
        {
            _hContext = hContext;
            _hCard = hCard;
            _hActiveProtocol = hActiveProtocol;
        }

        #region Section for functions of the IDataCard

        public IntPtr Card
        {
            get
            {
                return _hCard;
            }
        }

        /// <summary>
        /// Returns the current application key.
        /// </summary>
        /// <returns>ApplicationKey value that indicates the current application store.</returns>
        public ApplicationKey_enum GetApplicationKey()
        {
            return _ApplicationKey;
        }

        /// <summary>
        /// Sets the current application key.
        /// </summary>
        /// <param name="key">ApplicationKey value that indicates the current application store.</param>
        public void SetApplicationKey(ApplicationKey_enum key)
        {
            _ApplicationKey = key;
        }

        /// <summary>
        /// Returns the current card type.
        /// </summary>
        /// <returns>CardType value that indicates the current card type.</returns>
        public CardType GetCardType()
        {
            return _CardType;
        }
        /// <summary>
        /// Sets the current card type.
        /// </summary>
        /// <param name="type">CardType value that indicates the current card type.</param>
        public void SetCardType(CardType type)
        {
            _CardType = type;
        }

        /// <summary>
        /// Connects to the specfied reader.
        /// </summary>
        /// <param name="reader">String with name of the reader to be connected with.</param>
        /// <returns>unsigned long value with resulting conenction code. zero if succeeded or other value if failed.</returns>
        public uint Connect(string reader)
        {
            return SmartcardNative.SCardConnectDLL(_hContext, reader, SmartcardNative.SCARD_SHARE_EXCLUSIVE, SmartcardNative.SCARD_PROTOCOL_T0 | SmartcardNative.SCARD_PROTOCOL_T1, ref _hCard, ref _hActiveProtocol);
        }


        private static Boolean PlatformWinCE
        {
            get
            {
                Boolean retVal = true;
                if (_PlatformWinCE == PlatformID.Xbox) //check current os value
                {
                    //if WinCE
                    //then set platform

                    if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
                    {
                        _PlatformWinCE = PlatformID.WinCE;
                    }
                    else
                        _PlatformWinCE = PlatformID.Win32NT;
                }

                retVal = (_PlatformWinCE == PlatformID.WinCE);

                return retVal;
            }

        }

        /// <summary>
        /// Calls low level transmit command.
        /// </summary>
        public static uint PlatformTransmit(IntPtr hpvtCard, byte[] pucSendData, uint ulSendDataBufLen, byte[] pucReceiveData, ref uint pulReceivedDataBufLen)
        {
            uint retVal;

            if (PlatformWinCE)
            {
                retVal = SCardCLICCTransmitCE(hpvtCard, pucSendData, ulSendDataBufLen, pucReceiveData, ref pulReceivedDataBufLen);
            }
            else
            {
                retVal = SCardCLICCTransmitPC(hpvtCard, pucSendData, ulSendDataBufLen, pucReceiveData, ref pulReceivedDataBufLen);
        }


            return retVal;
        }


        /// <summary>
        /// Transmit funtion to send command and receive answer.
        /// </summary>
        /// <param name="pucSendData">Byte array with the transmit data.</param>
        /// <param name="ulSendDataBufLen">Length of the transmit byte array.</param>
        /// <param name="pucReceiveData">Byte array to receive back data byte array.</param>
        /// <param name="pulReceivedDataBufLen">out-reference to length of received data array.</param>
        /// <returns>unsigned long value with resulting transmit code. zero if succeeded or other value if failed.</returns>
        public virtual uint Transmit(byte[] pucSendData, uint ulSendDataBufLen, byte[] pucReceiveData, ref uint pulReceivedDataBufLen)
        {
            uint result = 0;
            if (!_isSecureTransmit)
            {
                result = PlatformTransmit(_hCard, pucSendData, ulSendDataBufLen, pucReceiveData, ref pulReceivedDataBufLen);
            }
            else
            {
                result = SecureModeTransmit(_hCard, pucSendData, (byte)ulSendDataBufLen, pucReceiveData, ref pulReceivedDataBufLen);
            }

            return result;
        }

        /// <summary>
        /// Read Card UID.
        /// </summary>
        /// <returns>Returns UID bytes.</returns>
        public byte[] GetCardUID()
        {
            byte[] PC_CARD_UID_TEMPLATE = new byte[] { 0x80, 0xA6, 0x01, 0x04, 0x01, 0x00, 0x08 };
            byte[] dataReceived = new byte[10];
            uint recevedDataLen = 10;

            uint ret = Transmit(PC_CARD_UID_TEMPLATE, (uint)PC_CARD_UID_TEMPLATE.Length, dataReceived, ref recevedDataLen);

            byte[] retVal = null;
            if (ret == 0 && recevedDataLen == 10)
            {
                retVal = new byte[8];
                Buffer.BlockCopy(dataReceived, 0, retVal, 0, 8);
            }

            return retVal;
        }

        /// <summary>
        /// Read Card Config and Serial #.
        /// </summary>
        /// <returns>String with card configuration information.</returns>
        public String GetCardConfig(String reader)
        {
            byte[] PC_CARD_CONFIG_TEMPLATE = new byte[] { 0x80, 0xA6, 0x01, 0x04, 0x01, 0x00, 0x08 };
            byte[] dataReceived = new byte[10];
            uint ret;
            uint recevedDataLen = 10;

            StringBuilder sb = new StringBuilder();

            ret = Transmit(PC_CARD_CONFIG_TEMPLATE, (uint)PC_CARD_CONFIG_TEMPLATE.Length, dataReceived, ref recevedDataLen);
            sb.Append("S/N: " + PIVSmartCard.GetAsString(dataReceived) + "\r\n");
            PC_CARD_CONFIG_TEMPLATE[3] = 0x08;
            ret = Transmit(PC_CARD_CONFIG_TEMPLATE, (uint)PC_CARD_CONFIG_TEMPLATE.Length, dataReceived, ref recevedDataLen);
            sb.Append("Config: " + PIVSmartCard.GetAsString(dataReceived) + "\r\n");
            PC_CARD_CONFIG_TEMPLATE[3] = 0x0C;
            ret = Transmit(PC_CARD_CONFIG_TEMPLATE, (uint)PC_CARD_CONFIG_TEMPLATE.Length, dataReceived, ref recevedDataLen);
            sb.Append("Issuer: " + PIVSmartCard.GetAsString(dataReceived) + "\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// Determine whether iso containers are authenticated with application key on the card (Read permission).
        /// </summary>
        /// <returns>CardContainer enum value with avialbe containers.</returns>
        private CardContainer GetCardContainers()
        {
            CardContainer retVal = (CardContainer)0;

            Boolean success = false;
            if (ContainerItemAvailable(DataContainer.Container1))
            {
                success = true;
                retVal |= CardContainer.General;
            }

            if (ContainerItemAvailable(DataContainer.Container2))
            {
                success = true;
                retVal |= CardContainer.Medical;
            }

            if (ContainerItemAvailable(DataContainer.Container3))
            {
                success = true;
                retVal |= CardContainer.Company;
            }

            if (!success)
                retVal |= CardContainer.None;

            return retVal;
        }

        /// <summary>
        /// Determine whether iso containers are authenticated with application key on the card (Read permission).
        /// </summary>
        /// <returns>CardContainer enum value with avialbe containers.</returns>
        public CardContainer ContainerItems()
        {
            return GetCardContainers();
        }

        /// <summary>
        /// Determine whether iso containers are authenticated with application key on the card (Read permission).
        /// </summary>
        /// <param name="recordType">Byte container with containter byte id from Containter DataContainer class instance.</param>
        /// <returns>Boolean value true if authenticated or false if not.</returns>
        private Boolean ContainerItemAvailable(byte recordType)
        {
            Boolean retVal = false;

            DataContainer cont = null;
            if (recordType == DataContainer.Container1)
                cont = new Container1(_ApplicationKey);
            else if (recordType == DataContainer.Container2)
                cont = new Container2(_ApplicationKey);
            else if (recordType == DataContainer.Container3)
                cont = new Container3(_ApplicationKey);

            uint recevedDataLen = 2;

            Container currentContainer = cont.Blocks[0];
            int postOffset = 1;

            byte[] retValue = Select(currentContainer.Page);
            if (retValue[0] != 0x90)
                return retVal;
            retValue = LoadKey(currentContainer.Key);
            if (retValue[0] != 0x90)
                return retVal;
            retValue = Authenticate(currentContainer.KeyType, currentContainer.KeySlot);
            if (retValue[0] != 0x90)
                return retVal;

            byte[] tmp;
            recevedDataLen = 10;
            Boolean wasExpected = true;
            for (int index = 0; index < cont.Blocks.Length && index < postOffset; index++)
            {
                currentContainer = cont.Blocks[index];
                if ((index > ((cont.Blocks.Length  - 3))) || ((index < cont.Blocks.Length  - 3) && currentContainer.Page != cont.Blocks[index + 3].Page))
                {
                    recevedDataLen = 10;
                    tmp = Read(currentContainer.Block, ref recevedDataLen);
                    if (recevedDataLen != 10)
                        return false;
                    currentContainer.Copy(tmp, 0, 8);
                    if (index == 0)
                        wasExpected = ExpectedContainer(tmp, cont.ContainerID, cont.Length);
                }
                else
                {
                    recevedDataLen = 34;
                    tmp = Read(currentContainer.Block, ref recevedDataLen);
                    if (recevedDataLen != 34)
                        return false;
                    currentContainer.Copy(tmp, 0, 8);
                    cont.Blocks[index + 1].Copy(tmp, 8, 8);
                    cont.Blocks[index + 2].Copy(tmp, 16, 8);
                    cont.Blocks[index + 3].Copy(tmp, 24, 8);
                    if (index == 0)
                        wasExpected = ExpectedContainer(tmp, cont.ContainerID, cont.Length);
                    index += 3;
                }

                if ((index + 1) < cont.Blocks.Length)
                {
                    Container nextContainer = cont.Blocks[index + 1];
                    if (currentContainer.Page != nextContainer.Page)
                    {
                        //select
                        retValue = Select(nextContainer.Page);
                        if (retValue[0] != 0x90)
                            return retVal;

                        //load key if not same
                        if (!nextContainer.CompareKey(currentContainer.Key))
                        {
                            retValue = LoadKey(nextContainer.Key);
                            if (retValue[0] != 0x90)
                                return retVal;
                        }

                        //auth
                        retValue = Authenticate(nextContainer.KeyType, nextContainer.KeySlot);
                        if (retValue[0] != 0x90)
                            return retVal;
                    }
                }

                if (!wasExpected)
                    break;
            }

            retVal = wasExpected;
            return retVal;
        }

        /// <summary>
        /// Verify correct byte sequence for container.
        /// </summary>
        /// <param name="receivedData">Received bytes to evaluate if match sequence.</param>
        /// <param name="containerID">Container id sequence in bytes.</param>
        /// <param name="maxlen">Maximum expected bytes in container.</param>
        /// <returns>Boolean value with true if the received bytes matches the container expectations.</returns>
        private bool ExpectedContainer(byte[] receivedData, byte[] containerID, int maxlen)
        {
            bool retVal = true;
            int offset = containerID == null ? 0 : containerID.Length;
            if (offset > 0 && receivedData.Length >= offset)
                for (int index = 0; index < containerID.Length; index++)
                {
                    if (!receivedData[index].Equals(containerID[index]))
                        retVal = false;
                }

            short datalen = (short)((receivedData[offset] << 8) + receivedData[offset + 1]);
            if (datalen < 1 || datalen > maxlen) // verify the limit 
                retVal = false;

            return retVal;
        }

        /// <summary>
        /// Read all data from container of requested type.
        /// </summary>
        /// <param name="type">CardContainer value with container ID to read from.</param>
        /// <param name="data">Out reference to file's data read.</param>
        /// <returns>SmartcardResult enum value with resulting operation error code.</returns>
        public SmartcardResult ReadData(CardContainer type, out byte[] data)
        {
            CardContainer cardContainer = GetCardContainers();

            if ((type & CardContainer.General) == CardContainer.General && (cardContainer & CardContainer.General) == CardContainer.General)
                return ReadDataBlocks(CardContainer.General, out data);
            else if ((type & CardContainer.Medical) == CardContainer.Medical && (cardContainer & CardContainer.Medical) == CardContainer.Medical)
                return ReadDataBlocks(CardContainer.Medical, out data);
            else if ((type & CardContainer.Company) == CardContainer.Company && (cardContainer & CardContainer.Company) == CardContainer.Company)
                return ReadDataBlocks(CardContainer.Company, out data);

            data = null;
            return SmartcardResult.Error_FileNotFound;
        }

        /// <summary>
        /// Read all data from container of requested type.
        /// </summary>
        /// <param name="type">CardContainer value with container ID to read from.</param>
        /// <param name="data">Out reference to file's data read.</param>
        /// <returns>SmartcardResult enum value with resulting operation error code.</returns>
        private SmartcardResult ReadDataBlocks(CardContainer type, out byte[] data)
        {
            data = null;
            DataContainer cont = GetContainer(type);

            Container currentContainer = cont.Blocks[0];
            int postOffset = cont.Blocks.Length;

            byte[] retValue = Select(currentContainer.Page);
            if (retValue[0] != 0x90)
                return SmartcardResult.Error_SelectingPage;
            retValue = LoadKey(currentContainer.Key);
            if (retValue[0] != 0x90)
                return SmartcardResult.Error_LoadingKey;
            retValue = Authenticate(currentContainer.KeyType, currentContainer.KeySlot);
            if (retValue[0] != 0x90)
                return SmartcardResult.Error_AuthenticatePage;

            byte[] tmp;
            uint recevedDataLen = 10;
            Boolean shouldSearchContainer = true;
            for (int index = 0; index < cont.Blocks.Length && index < postOffset; index++)
            {
                currentContainer = cont.Blocks[index];
                if ((index >= ((cont.Blocks.Length) - 3)) || ((index < cont.Blocks.Length - 3) && currentContainer.Page != cont.Blocks[index + 3].Page))
                {
                    recevedDataLen = 10;
                    tmp = Read(currentContainer.Block, ref recevedDataLen);
                    if (recevedDataLen != 10)
                        return SmartcardResult.Error_ReadingBlock;
                    currentContainer.Copy(tmp, 0, 8);
                    if (index == 0)
                    {
                        shouldSearchContainer = ExpectedContainer(tmp, cont.ContainerID, cont.Length);
                        if (shouldSearchContainer)
                            postOffset = CalculateBlocks(cont.ContainerID.Length, tmp);
                    }
                }
                else
                {
                    recevedDataLen = 34;
                    tmp = Read(currentContainer.Block, ref recevedDataLen);
                    if (recevedDataLen != 34)
                        return SmartcardResult.Error_ReadingBlock;
                    currentContainer.Copy(tmp, 0, 8);
                    cont.Blocks[index + 1].Copy(tmp, 8, 8);
                    cont.Blocks[index + 2].Copy(tmp, 16, 8);
                    cont.Blocks[index + 3].Copy(tmp, 24, 8);
                    if (index == 0)
                    {
                        shouldSearchContainer = ExpectedContainer(tmp, cont.ContainerID, cont.Length);
                        if (shouldSearchContainer)
                            postOffset = CalculateBlocks(cont.ContainerID.Length, tmp);
                    }
                    index += 3;
                }

                if ((index + 1) < cont.Blocks.Length)
                {
                    Container nextContainer = cont.Blocks[index + 1];
                    if (currentContainer.Page != nextContainer.Page)
                    {
                        //select
                        retValue = Select(nextContainer.Page);
                        if (retValue[0] != 0x90)
                            return SmartcardResult.Error_SelectingPage;

                        //load key if not same
                        if (!nextContainer.CompareKey(currentContainer.Key))
                        {
                            retValue = LoadKey(nextContainer.Key);
                            if (retValue[0] != 0x90)
                                return SmartcardResult.Error_LoadingKey;
                        }

                        //auth
                        retValue = Authenticate(nextContainer.KeyType, nextContainer.KeySlot);
                        if (retValue[0] != 0x90)
                            return SmartcardResult.Error_AuthenticatePage;
                    }
                }

                if (!shouldSearchContainer)
                    break;
            }

            if (shouldSearchContainer)
            {
                //convert file to data stream
                byte[] file = cont.GetBytes();
                if (file != null && file.Length >= 4 && file[0] == 'S') //verify start of file
                {
                    byte[] length = new byte[2];
                    length[0] = file[3];
                    length[1] = file[2];

                    short datalen = BitConverter.ToInt16(length, 0);
                    if (datalen >= 0 && datalen <= file.Length - 4)
                    {
                        data = new byte[datalen];

                        Buffer.BlockCopy(file, 4, data, 0, datalen);
                    }
                }
            }

            return SmartcardResult.Success;
        }

        /// <summary>
        /// Calculated bytes for file length from total data blocks.
        /// </summary>
        /// <param name="byteOffset">Byte offset where the container file's length starts.</param>
        /// <param name="receivedData">Data not processed from the first or first block read.</param>
        /// <returns>Maximum number of blocks to read to meet the file's size.</returns>
        private int CalculateBlocks(int byteOffset, byte[] receivedData)
        {
            int retVal = 0;
            short datalen = (short)((receivedData[byteOffset] << 8) + receivedData[byteOffset + 1]);
            retVal = (datalen + 4) / 8;
            if (((datalen + 4) % 8) > 0)
                retVal++;

            return retVal;
        }

        /// <summary>
        /// Reads the data from the specified file and store the data into the card.
        /// </summary>
        /// <param name="data">Byte array with data to read from file.</param>
        /// <param name="type">CardContainer enum value that indicates the specific information file to store the data.</param>
        /// <returns>SmartcardResult value with success or error code from operation.</returns>
        public SmartcardResult WriteData(byte[] data, CardContainer type)
        {
            SmartcardResult retVal = SmartcardResult.Success;

            int size = -1;
            GetMaxSize(type, out size);
            if (data != null && data.Length > size)
                return SmartcardResult.Error_MemoryTooSmall;

            byte[] writeFile = null;
            if (data != null)
            {
                writeFile = new byte[data.Length + 4];
                Buffer.BlockCopy(GetFileID(type), 0, writeFile, 0, 2);
                short len = (short)data.Length;
                writeFile[2] = (byte)(len >> 8);
                writeFile[3] = (byte)len;
                Buffer.BlockCopy(data, 0, writeFile, 4, data.Length);
            }

            DataContainer cont = GetContainer(type);
            if (data != null)
                cont.SetBytes(writeFile);

            Container currentContainer = cont.Blocks[0];
            byte[] retValue = Select(currentContainer.Page);
            if (retValue[0] != 0x90)
                return SmartcardResult.Error_SelectingPage;
            retValue = LoadKey(currentContainer.Key);
            if (retValue[0] != 0x90)
                return SmartcardResult.Error_LoadingKey;
            retValue = Authenticate(currentContainer.KeyType, currentContainer.KeySlot);
            if (retValue[0] != 0x90)
            {
                retVal = SetApplicationKeys();
                if (retVal != SmartcardResult.Success)
                    return retVal;

                //re-authenticate
                retValue = Select(currentContainer.Page);
                if (retValue[0] != 0x90)
                    return SmartcardResult.Error_SelectingPage;
                retValue = LoadKey(currentContainer.Key);
                if (retValue[0] != 0x90)
                    return SmartcardResult.Error_LoadingKey;
                retValue = Authenticate(currentContainer.KeyType, currentContainer.KeySlot);
                if (retValue[0] != 0x90)
                    return SmartcardResult.Error_AuthenticatePage;
            }

            for (int index = 0; index < cont.Blocks.Length; index++)
            {
                //write block
                currentContainer = cont.Blocks[index];
                if (Write(currentContainer.Block, currentContainer.Data) != SmartcardResult.Success)
                    return SmartcardResult.Error_WritingBlock;

                if ((index + 1) < cont.Blocks.Length)
                {
                    Container nextContainer = cont.Blocks[index + 1];
                    if (currentContainer.Page != nextContainer.Page)
                    {
                        //select
                        retValue = Select(nextContainer.Page);
                        if (retValue[0] != 0x90)
                            return SmartcardResult.Error_SelectingPage;

                        //load key if not same
                        if (!nextContainer.CompareKey(currentContainer.Key))
                        {
                            retValue = LoadKey(nextContainer.Key);
                            if (retValue[0] != 0x90)
                                return SmartcardResult.Error_LoadingKey;
                        }

                        //auth
                        retValue = Authenticate(nextContainer.KeyType, nextContainer.KeySlot);
                        if (retValue[0] != 0x90)
                            return SmartcardResult.Error_AuthenticatePage;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Authenticate the iClass card contaienr with AppKey or custom dynamic key on page.
        /// </summary>
        /// <param name="page">Page number container with byte container id from Containter DataContainer class instance.</param>
        /// <param name="key">Key to use to authenticate page.</param>
        /// <param name="reader">String with name of the reader to be authenticate with.</param>
        /// <returns>SmartcardResult value with success or error code from operation.</returns>
        public SmartcardResult Authenticate(int page, string key, string reader)
        {
            byte[] retValue = Select(page);
            String pagePage = PIVSmartCard.GetAsString(retValue);

            byte[] dynamicKey = null;
            switch (page)
            {
                case 1:
                    dynamicKey = cardkey1d;
                    break;
                case 2:
                    dynamicKey = cardkey2d;
                    break;
                case 3:
                    dynamicKey = cardkey3d;
                    break;
                case 4:
                    dynamicKey = cardkey4d;
                    break;
                case 5:
                    dynamicKey = cardkey5d;
                    break;
                case 6:
                    dynamicKey = cardkey6d;
                    break;
                case 7:
                    dynamicKey = cardkey7d;
                    break;
                case 0:
                    dynamicKey = cardkey0d;
                    break;
                default:
                    break;
            }

            byte[] returnFromLoadKey = LoadKey(dynamicKey);
            if (returnFromLoadKey[0] != 0x90)
                return SmartcardResult.Error_LoadingKey;

            //simple authenticate 0 - read; 1 - write
            byte[] returnFromAuth = Authenticate((byte)0, (byte)0xF0);
            SmartcardResult result = SmartcardResult.Success;
            if (returnFromAuth[0] != 0x90)
                result = SmartcardResult.Error_AuthenticatePage;

            return result;
        }

        /// <summary>
        /// Authenticate the iClass card contaienr with AppKey or custom dynamic key on page.
        /// </summary>
        /// <param name="type">Byte container with container byte id from Containter DataContainer class instance.</param>
        /// <param name="key">Key in slot to use to authenticate page.</param>
        /// <returns>Byte array with return code.</returns>
        protected byte[] Authenticate(byte type, byte key)
        {
            byte[] PC_AUTH_TEMPLATE = new byte[] { 0x80, 0x88, 0x00, 0x00 };
            byte[] dataReceived = new byte[2];
            uint recevedDataLen = 2;

            Int32 copySlot = 0;
            if (_isSecureTransmit)
                PC_AUTH_TEMPLATE[copySlot++] = 132;
            else
                PC_AUTH_TEMPLATE[copySlot++] = 0x80;
            PC_AUTH_TEMPLATE[copySlot++] = 0x88;
            PC_AUTH_TEMPLATE[copySlot++] = type;
            PC_AUTH_TEMPLATE[copySlot++] = key;
            Transmit(PC_AUTH_TEMPLATE, (uint)PC_AUTH_TEMPLATE.Length, dataReceived, ref recevedDataLen);

            return dataReceived;
        }

        /// <summary>
        /// Select page (1 is first iCLASS ISO container type).
        /// </summary>
        /// <param name="page">Page number container with byte container id from Containter DataContainer class instance.</param>
        /// <returns>Byte array with return code.</returns>
        protected byte[] Select(int page)
        {
            if(_CardType == CardType.ICLASS2KS)
            {
                byte[] volume = new byte[2];
                volume[0] = 0x90;
                return volume;
            }
            byte[] PC_SELECT_TEMPLATE = new byte[] { 0x80, 0xA6, 0x01, 0x00, 0x01, 0x00 };

            byte[] dataReceived = new byte[2];
            uint recevedDataLen = 2;

            if (_isSecureTransmit)
                PC_SELECT_TEMPLATE[0] = 132;
            else
                PC_SELECT_TEMPLATE[0] = 0x80;

            PC_SELECT_TEMPLATE[5] = (byte)page;
            Transmit(PC_SELECT_TEMPLATE, (uint)PC_SELECT_TEMPLATE.Length, dataReceived, ref recevedDataLen);

            return dataReceived;
        }
        /// <summary>
        /// Read block from the current authenitcated page (Container).
        /// </summary>
        /// <param name="block">Block to read from 0x0a - 0x14.</param>
        /// <param name="recevedDataLen">Expected length to return; only 10 read event and 34 for eventHistory.</param>
        /// <returns>Byte array with return code.</returns>
        protected byte[] Read(byte block, ref uint recevedDataLen)
        {
            byte[] template;

            if (_isSecureTransmit)
                template = new byte[] { 0x84, 0xB0, 0x00, 0x00, 0x00, 0x00 };
            else
                template = new byte[] { 0x80, 0xB0, 0x00, 0x00, 0x00 };

            byte[] dataReceived = new byte[recevedDataLen];
            Int32 copySlot = 0;

            if (_isSecureTransmit)
                template[copySlot++] = 0x84;
            else
                template[copySlot++] = 0x80;
            
            template[copySlot++] = 0xB0;

            if (_isSecureTransmit)
            {
                if (!encrypt)
                    template[copySlot++] = 0x00;
                else
                {
                    template[copySlot++] = 0x80;
                }
            }
            else
                template[copySlot++] = 0x00;

            template[copySlot++] = block;

            if (_isSecureTransmit)
            {
                template[copySlot++] = 0x00;
            }

            if (recevedDataLen == 10)
                template[copySlot++] = 0x08;
            else
                template[copySlot++] = 0x20;

            Transmit(template, (uint)template.Length, dataReceived, ref recevedDataLen);

            return dataReceived;
        }

        /// <summary>
        /// Write 8 bytes to the specific block on current authenticated page.
        /// </summary>
        /// <param name="block">Block to write to 0x0a - 0x14.</param>
        /// <param name="dataSend">Send data to be written.</param>
        /// <returns></returns>
        public SmartcardResult Write(byte block, byte[] dataSend)
        {
            uint recevedDataLen = 2;
            byte[] dataReceived = new byte[2];

            //temporary buffer
            byte[] writeTemplate = new byte[13];
            
            if(_isSecureTransmit)
                writeTemplate[0] = 0x84;
            else
                writeTemplate[0] = 0x80;

            writeTemplate[1] = 0xD6;

            if (_isSecureTransmit)
            {
                if (!encrypt)
                    writeTemplate[2] = 0x00;
                else
                    writeTemplate[2] = 0x80;
            }
            else
                writeTemplate[2] = 0x00;

            writeTemplate[3] = block;
            writeTemplate[4] = 0x08;

            //write out the 8 bytes of data to send
            for (int index = 0; index < 8; index++)
                writeTemplate[5 + index] = dataSend[index];

            //transmit and verify
            uint retVal = Transmit(writeTemplate, (uint)writeTemplate.Length, dataReceived, ref recevedDataLen);
            if (retVal != 0 || dataReceived[recevedDataLen - 2] != 0x90)
                return SmartcardResult.Error_WritingBlock;
            else
                return SmartcardResult.Success;
        }

        /// <summary>
        /// Loads 8 bit key to SAM chip.
        /// </summary>
        /// <param name="key">Byte key to load to SAM chip.</param>
        /// <returns>Byte array with returned code.</returns>
        protected byte[] LoadKey(byte[] key)
        {
            //temporary buffer
            byte[] tempLoadKey = new byte[13];
            byte[] dataReceived = new byte[2];
            uint recevedDataLen = 2;

            if (_isSecureTransmit)
                tempLoadKey[0] = 0x84;
            else
                tempLoadKey[0] = 0x80;

            tempLoadKey[1] = 0x82;
            tempLoadKey[2] = 0x00;
            tempLoadKey[3] = 0xF0;
            tempLoadKey[4] = 0x08;

            for (int i = 0; i < 8; i++)
                tempLoadKey[i + 5] = key[i];

            Transmit(tempLoadKey, (uint)tempLoadKey.Length, dataReceived, ref recevedDataLen);

            return dataReceived;
        }


        /// <summary>
        /// Information on Key.
        /// </summary>
        /// <param name="keyType">App Key: 0x0 debit or 0x1 credit; Sys key - 0x81 debit or 0x80 credit .</param>
        /// <returns>Byte array with returned code.</returns>
        protected byte[] KeySlotInfo(byte keyType)
        {
            byte[] dataReceived = new byte[2];
            uint recevedDataLen = 2;

            //temporary buffer
            byte[] tempKeyInfo = new byte[5];
            tempKeyInfo[0] = 0x80;
            tempKeyInfo[1] = 0xC4;
            tempKeyInfo[2] = 0x00;
            tempKeyInfo[4] = 0x00;

            Transmit(tempKeyInfo, (uint)tempKeyInfo.Length, dataReceived, ref recevedDataLen);

            return dataReceived;
        }

        /// <summary>
        /// Returns the file ID for the specified information file.
        /// </summary>
        /// <param name="type">CardContainer enum value that indicates the specific information file.</param>
        /// <returns>Byte array container with the information file's ID.</returns>
        public byte[] GetFileID(CardContainer type)
        {
            switch (type)
            {
                case CardContainer.General:
                default:
                    return new byte[] { DataContainer.BasePrefix, DataContainer.Container1 };
                case CardContainer.Medical:
                    return new byte[] { DataContainer.BasePrefix, DataContainer.Container2 };
                case CardContainer.Company:
                    return new byte[] { DataContainer.BasePrefix, DataContainer.Container3 };
            }
        }

        /// <summary>
        /// Returns the file for the specified information type.
        /// </summary>
        /// <param name="type">CardContainer enum value that indicates the specific information file.</param>
        /// <returns></returns>
        public DataContainer GetContainer(CardContainer type)
        {
            DataContainer retVal = null;
            if (_CardType != CardType.ICLASS2KS)
            {
                switch (type)
                {
                    case CardContainer.General:
                    default:
                        retVal = new Container1(_ApplicationKey);
                        break;
                    case CardContainer.Medical:
                        retVal = new Container2(_ApplicationKey);
                        break;
                    case CardContainer.Company:
                        retVal = new Container3(_ApplicationKey);
                        break;
                }
            }
            else 
                retVal = new Container1s(_ApplicationKey);

            return retVal;
        }

        /// <summary>
        /// Get the maximum available size in the data container for container of requested type.  It subtracts four for the two byte ID and 2 byte size.
        /// </summary>
        /// <param name="type">CardContainer enum value that value to determine the information file of requested type.</param>
        /// <param name="size">Out reference to the size of the file.</param>
        /// <returns>SmartcardResult enum value indicating success or result code.</returns>
        public SmartcardResult GetMaxSize(CardContainer type, out int size)
        {
            size = -1;
            CardContainer cardContainer = GetCardContainers();
            if ((cardContainer & CardContainer.None) == CardContainer.None)
                return SmartcardResult.Error_ApplicationNotFound;

            DataContainer cont = GetContainer(type);
            size = cont.Length - 4; //subtract 4 bytes for File ID and data length header

            return SmartcardResult.Success;
        }

        /// <summary>
        /// Initialize secure session using defaults
        /// </summary>
        /// <returns>unsigned long with secure session command code.</returns>
        protected uint SecureModeInitSession()
        {
            return SecureModeInitSession(readerkey_write, (byte)readerkey_write.Length, SM_SESSION_WRITE);
        }

        /// <summary>
        /// Initialize secure session.
        /// </summary>
        /// <param name="pbKey">byte array with key value.</param>
        /// <param name="bKeyLen">length of the key byte array.</param>
        /// <param name="bSessionType">Secure session type.</param>
        /// <returns>unsigned long with secure session command code.</returns>
        private uint SecureModeInitSession(byte[] pbKey, byte bKeyLen, byte bSessionType)
        {
            Random rnd;

            bSendBufferLen = 0;
            bSendBuffer[bSendBufferLen++] = 0x84;
            bSendBuffer[bSendBufferLen++] = 0x72;
            bSendBuffer[bSendBufferLen++] = 0x00;

            if (bSessionType == SM_SESSION_WRITE)
                bSendBuffer[bSendBufferLen++] = 0x01;
            else

                bSendBuffer[bSendBufferLen++] = 0x00;

            rnd = new Random();
            rnd.NextBytes(bHDH);

            bRDH[0] = 0x00;
            bRDH[1] = 0x00;

            bTmp = 0;
            bTempBuffer[bTmp++] = bHDH[0];
            bTempBuffer[bTmp++] = bHDH[1];
            bTempBuffer[bTmp++] = bRDH[0];
            bTempBuffer[bTmp++] = bRDH[1];
            bTempBuffer[bTmp++] = 0x08;

            byte[] randomBytes = new byte[8];

            using (RandomNumberGenerator keyRng = new RNGCryptoServiceProvider())
                keyRng.GetBytes(randomBytes);

            for (int index = 0; index < 8; index++)
            {
                bSessionKey[index] = randomBytes[index];
                bTempBuffer[bTmp++] = bSessionKey[index];
            }

            bTempBuffer[bTmp++] = 0x80;

            while (bTmp % 8 != 0)
                bTempBuffer[bTmp++] = 0x00;


            CreateSignature(pbKey);

            for (int index = 0; index < 8; index++)
                bSessionKey[8 + index] = bTempBuffer[bTmp - 8 + index];

            EncryptOkdata(pbKey);

            bRecvBufferLen = (uint)bSendBuffer.Length;

            uint ret = Transmit(bSendBuffer, bSendBufferLen, bRecvBuffer, ref bRecvBufferLen);

            if (ret != 0)
                return ret;

            ret = CheckData();

            if (ret == 0)
                _isSecureTransmit = true;

            return ret;
        }

        /// <summary>
        /// Close secure session.
        /// </summary>
        /// <returns>unsigned long with secure session command code.</returns>
        private uint SecureModeCloseSession()
        {
            Random rnd;

            bSendBufferLen = 0;
            bSendBuffer[bSendBufferLen++] = 0x84;
            bSendBuffer[bSendBufferLen++] = 0x72;
            bSendBuffer[bSendBufferLen++] = 0x01;
            bSendBuffer[bSendBufferLen++] = 0x00;

            rnd = new Random();
            rnd.NextBytes(bHDH);

            bRDH[0] = (byte)~bRDH[0];
            bRDH[1] = (byte)~bRDH[1];

            bTmp = 0;
            bTempBuffer[bTmp++] = bHDH[0];
            bTempBuffer[bTmp++] = bHDH[1];
            bTempBuffer[bTmp++] = bRDH[0];
            bTempBuffer[bTmp++] = bRDH[1];
            bTempBuffer[bTmp++] = 0x00;
            bTempBuffer[bTmp++] = 0x80;

            while (bTmp % 8 != 0)
                bTempBuffer[bTmp++] = 0x00;

            CreateSignature(bSessionKey);
            EncryptOkdata(bSessionKey); 

            bRecvBufferLen = (uint)bRecvBuffer.Length;
            uint tempRecLen = bRecvBufferLen;

            PlatformTransmit(_hCard, bSendBuffer, bSendBufferLen, bRecvBuffer, ref tempRecLen);

            _isSecureTransmit = false;

            return 0;
        }

        /// <summary>
        /// Transmit secure command and receive answer securely.
        /// </summary>
        /// <param name="hCard">Card handle from connecting to the smartcard reader.</param>
        /// <param name="pbSend">byte array with data to send to reader.</param>
        /// <param name="bSendLen">length of the send byte array.</param>
        /// <param name="pbReceive">byte array to receive back data.</param>
        /// <param name="pbReceiveLen">out-reference to byte array length.</param>
        /// <returns>unsigned long result of send operation, zero if successful or other value for failed.</returns>
        public uint SecureModeTransmit(IntPtr hCard, byte[] pbSend, byte bSendLen, byte[] pbReceive, ref uint pbReceiveLen)
        {
            Random rnd;

            bSendBuffer = new byte[MAX_BUFFER_SIZE];
            bRecvBuffer = new byte[MAX_BUFFER_SIZE];
            bTempBuffer = new byte[MAX_BUFFER_SIZE];

            pbReceiveLen = 0;
            bSendBufferLen = 0;
            bSendBuffer[bSendBufferLen++] = pbSend[0];
            bSendBuffer[bSendBufferLen++] = pbSend[1];
            bSendBuffer[bSendBufferLen++] = pbSend[2];
            bSendBuffer[bSendBufferLen++] = pbSend[3];

            rnd = new Random();
            rnd.NextBytes(bHDH);

            bRDH[0] = (byte)~bRDH[0];
            bRDH[1] = (byte)~bRDH[1];

            bTmp = 0;
            bTempBuffer[bTmp++] = bHDH[0];
            bTempBuffer[bTmp++] = bHDH[1];
            bTempBuffer[bTmp++] = bRDH[0];
            bTempBuffer[bTmp++] = bRDH[1];

            if (bSendLen > 4)
            {
                bTempBuffer[bTmp++] = pbSend[4];
                for (int nIndex = 0; nIndex < pbSend[4] && nIndex + 5 < bSendLen; nIndex++)
                {
                    bTempBuffer[bTmp++] = pbSend[nIndex + 5];
                }
            }
            else
                bTempBuffer[bTmp++] = 0x00;

            bTempBuffer[bTmp++] = 0x80;


            while (bTmp % 8 != 0)
                bTempBuffer[bTmp++] = 0x00;

            CreateSignature(bSessionKey);
            EncryptOkdata(bSessionKey);

            if (bSendLen > 4 && pbSend[4] + 5 < bSendLen)
                bSendBuffer[bSendBufferLen++] = pbSend[bSendLen - 1];

            bRecvBufferLen = MAX_BUFFER_SIZE;
            uint nSendLen = bRecvBufferLen;
            uint ret = PlatformTransmit(_hCard, bSendBuffer, bSendBufferLen, bRecvBuffer, ref nSendLen);

            if (ret != 0)
                return ret;

            bRecvBufferLen = (byte)nSendLen;
            ret = CheckData();

            if (ret == 0)
            {
                if (bRecvBufferLen > 2)
                {
                    for (int i = 0; i < bTempBuffer[4]; i++)
                        pbReceive[i] = bTempBuffer[i + 5];

                    pbReceiveLen = bTempBuffer[4];
                    for (int i = 0; i < 2; i++)
                        pbReceive[i + pbReceiveLen] = bRecvBuffer[bRecvBufferLen - 2 + i];
                    pbReceiveLen += 2;
                }
                else if (bRecvBufferLen == 2)
                {
                    for (int i = 0; i < 2; i++)
                        pbReceive[i + pbReceiveLen] = bRecvBuffer[bRecvBufferLen - 2 + i];
                    pbReceiveLen = 2;
                }
            }
            return ret;
        }

        /// <summary>
        /// Creates signature based on the key for the matching check sum on temporary buffer.
        /// </summary>
        /// <param name="pbKey">byte array with key for signature.</param>
        private void CreateSignature(byte[] pbKey)
        {
            MemoryStream cipherStream = new MemoryStream();

            byte[] tripleKey = new byte[8];

            for (int index = 0; index < 8; index++)
                tripleKey[index] = pbKey[index];

            DESCryptoServiceProvider d = new DESCryptoServiceProvider();
            ICryptoTransform DESencrypt = d.CreateEncryptor(tripleKey, iv);

            //mimic CipherStream for encryp compression writing -> byte[]
            bOutTempBuffer = new byte[MAX_BUFFER_SIZE];

            int bytesWritten = DESencrypt.TransformBlock(bTempBuffer, 0, bTmp, bOutTempBuffer, 0);
            for (int i = 0; i < 8; i++)
                this.bTempBuffer[bTmp + i] = bOutTempBuffer[bytesWritten - 8 + i];
            bTmp += 8;
        }

        /// <summary>
        /// Encrypts or decrypts the temporary buffer to temporary buffer based on key and GetSessionKey function.
        /// </summary>
        /// <param name="pbKey">Byte array with key for signature.</param>
        private void EncryptOkdata(byte[] pbKey)
        {
            TripleDESCryptoServiceProvider tDesAlg = new TripleDESCryptoServiceProvider();
            ICryptoTransform encryptor = tDesAlg.CreateEncryptor(pbKey, this.iv);
            bOutTempBuffer = new byte[MAX_BUFFER_SIZE];
            int bytesWritten = encryptor.TransformBlock(bTempBuffer, 0, bTmp, bOutTempBuffer, 0);

            bSendBuffer[bSendBufferLen++] = (byte)bytesWritten;
            for (int i = 0; i < bytesWritten; i++)
                bSendBuffer[5 + i] = bOutTempBuffer[i];
            bSendBufferLen += (uint)bytesWritten;
        }

        /// <summary>
        /// Decrypts buffer to receive temporary buffer.
        /// </summary>
        private void DecryptOkdata()
        {
            TripleDESCryptoServiceProvider tDesAlg = new TripleDESCryptoServiceProvider();
            ICryptoTransform decryptor = tDesAlg.CreateDecryptor(this.bSessionKey, this.iv);
            bOutTempBuffer = new byte[MAX_BUFFER_SIZE];

            byte[] securebuff = new byte[MAX_BUFFER_SIZE];
            int j = 0;
            for (int i = 0; i < bRecvBufferLen - 2; i++)
                securebuff[j++] = this.bRecvBuffer[i];

            j += 8;
            this.iOutTmp = decryptor.TransformBlock(securebuff, 0, j, bOutTempBuffer, 0);

            this.bTempBuffer = new byte[MAX_BUFFER_SIZE];
            for (int i = 0; i < this.iOutTmp; i++) 
                this.bTempBuffer[i] = this.bOutTempBuffer[i];
            this.bTmp = iOutTmp;

            this.bRDH[0] = this.bTempBuffer[2];
            this.bRDH[1] = this.bTempBuffer[3];
        }

        /// <summary>
        /// Checks signature for expecation mismatch.
        /// </summary>
        /// <returns>Unsigned long with return command code for success or did not match expecation.</returns>
        private uint CheckSignature()
        {
            uint nRet = SM_SUCCESS; //success 
            byte[] tripleKey = new byte[8];

            for (int index = 0; index < 8; index++)
                tripleKey[index] = this.bSessionKey[index];

            DESCryptoServiceProvider d = new DESCryptoServiceProvider();
            ICryptoTransform DESencrypt = d.CreateEncryptor(tripleKey, iv);

            bOutTempBuffer = new byte[MAX_BUFFER_SIZE];

            int bytesWritten = DESencrypt.TransformBlock(bTempBuffer, 0, bTmp - 8, bOutTempBuffer, 0);
            for (int i = 0; i < 8; i++)
                if (bTempBuffer[bTmp - 8 + i] != bOutTempBuffer[bytesWritten - 8 + i])
                    nRet = SM_WRONG_SIG; //wrong signature
            return nRet;
        }

        /// <summary>
        /// Check HDH for expecation mismatch.
        /// </summary>
        /// <returns>Unsigned long with return command code for success or did not match expecation.</returns>
        private uint CheckHDH()
        {
            if (bTempBuffer[0] == (byte)~bHDH[0] && bTempBuffer[1] == (byte)~bHDH[1])
                return SM_SUCCESS;
            return SM_WRONG_HDH;
        }

        /// <summary>
        /// Check data processed expecation mismatch.
        /// </summary>
        /// <returns>Unsigned long with return command code for success or did not match expecation.</returns>
        private uint CheckData()
        {
            uint nRet = SM_SUCCESS;

            if (bRecvBufferLen < 2)
                return SM_ERROR; //error

            if (bRecvBufferLen > 2)
            {
                //decrypt data
                DecryptOkdata();

                //check signature
                nRet = CheckSignature();

                if (nRet == SM_SUCCESS)
                {
                    //check HDH
                    nRet = CheckHDH();
                    if (nRet != SM_SUCCESS)
                        return SM_WRONG_HDH; //wrong HDH
                    else
                        return SM_SUCCESS; //proccessed data
                }

                else
                    return SM_WRONG_SIG; //wrong signature
            }
            else

                return SM_SUCCESS; //no protocol returned data
        }


        /// <summary>
        /// Sets the application keys to the container file on the card.
        /// </summary>
        /// <returns>SmartcardResult with zero if successful and one if failed.</returns>
        public SmartcardResult SetApplicationKeys()
        {
            SmartcardResult nRet = SmartcardResult.Success;
            uint nRec = SecureModeInitSession();
            if (nRec != 0)
                return SmartcardResult.Error_EstablishSecureSession;

            //set keys default -> cardkeyd_elledor
            //set keys default -> cardkeyc_elledor
            if (_CardType != CardType.ICLASS2KS)
            {
                nRet = FirstError(nRet, UpdateAppKey(1, 0, cardkey1d, cardkey0d_elledor));
                nRet = FirstError(nRet, UpdateAppKey(2, 0, cardkey2d, cardkey0d_elledor));
                nRet = FirstError(nRet, UpdateAppKey(3, 0, cardkey3d, cardkey1d_elledor));
                nRet = FirstError(nRet, UpdateAppKey(4, 0, cardkey4d, cardkey1d_elledor));
                nRet = FirstError(nRet, UpdateAppKey(5, 0, cardkey5d, cardkey2d_elledor));
                nRet = FirstError(nRet, UpdateAppKey(6, 0, cardkey6d, cardkey2d_elledor));
                nRet = FirstError(nRet, UpdateAppKey(7, 0, cardkey7d, cardkey3d_elledor));
                nRet = FirstError(nRet, UpdateAppKey(1, 1, cardkey1c, cardkey0c_elledor));
                nRet = FirstError(nRet, UpdateAppKey(2, 1, cardkey2c, cardkey0c_elledor));
                nRet = FirstError(nRet, UpdateAppKey(3, 1, cardkey3c, cardkey1c_elledor));
                nRet = FirstError(nRet, UpdateAppKey(4, 1, cardkey4c, cardkey1c_elledor));
                nRet = FirstError(nRet, UpdateAppKey(5, 1, cardkey5c, cardkey2c_elledor));
                nRet = FirstError(nRet, UpdateAppKey(6, 1, cardkey6c, cardkey2c_elledor));
                nRet = FirstError(nRet, UpdateAppKey(7, 1, cardkey7c, cardkey3c_elledor));
            }
            else
            {
                nRet = UpdateAppKey(0, 1, cardkey0c, cardkey0c_elledor);
                if (nRet != SmartcardResult.Success)
                    return nRet;
            }

            nRec = SecureModeCloseSession();
            return nRet;

        }

        /// <summary>
        /// Resets the application keys to the container file on the card.
        /// </summary>
        /// <returns>SmartcardResult with zero if successful and one if failed.</returns>
        public SmartcardResult ResetApplicationKeys()
        {
            SmartcardResult nRet = SmartcardResult.Success;
            uint nRec = SecureModeInitSession(readerkey_write, (byte)readerkey_write.Length, SM_SESSION_WRITE);
            if (nRec != 0)
                return SmartcardResult.Error_EstablishSecureSession;


            //set keys default
            //non ICLASS2KS chips
            if (_CardType != CardType.ICLASS2KS)
            {
                nRet = FirstError(nRet, UpdateAppKey(1, 0, cardkey0d_elledor, cardkey1d));
                nRet = FirstError(nRet, UpdateAppKey(2, 0, cardkey0d_elledor, cardkey2d));
                nRet = FirstError(nRet, UpdateAppKey(3, 0, cardkey1d_elledor, cardkey3d));
                nRet = FirstError(nRet, UpdateAppKey(4, 0, cardkey1d_elledor, cardkey4d));
                nRet = FirstError(nRet, UpdateAppKey(5, 0, cardkey2d_elledor, cardkey5d));
                nRet = FirstError(nRet, UpdateAppKey(6, 0, cardkey2d_elledor, cardkey6d));
                nRet = FirstError(nRet, UpdateAppKey(7, 0, cardkey3d_elledor, cardkey7d));
                nRet = FirstError(nRet, UpdateAppKey(1, 1, cardkey0c_elledor, cardkey1c));
                nRet = FirstError(nRet, UpdateAppKey(2, 1, cardkey0c_elledor, cardkey2c));
                nRet = FirstError(nRet, UpdateAppKey(3, 1, cardkey1c_elledor, cardkey3c));
                nRet = FirstError(nRet, UpdateAppKey(4, 1, cardkey1c_elledor, cardkey4c));
                nRet = FirstError(nRet, UpdateAppKey(5, 1, cardkey2c_elledor, cardkey5c));
                nRet = FirstError(nRet, UpdateAppKey(6, 1, cardkey2c_elledor, cardkey6c));
                nRet = FirstError(nRet, UpdateAppKey(7, 1, cardkey3c_elledor, cardkey7c));
            }
            else
            {
                nRet = UpdateAppKey(0, 1, cardkey0c_elledor, cardkey0c);
                if (nRet != SmartcardResult.Success)
                    return nRet;
            }

            nRec = SecureModeCloseSession();

            return nRet;
        }

        /// <summary>
        /// Keeps the first non-success result of a sequence of key updates.
        /// </summary>
        private static SmartcardResult FirstError(SmartcardResult current, SmartcardResult next)
        {
            return current != SmartcardResult.Success ? current : next;
        }


        /// <summary>
        /// Update application keys on a page.
        /// </summary>
        /// <param name="page">Page to update with. 1st - 7th.</param>
        /// <param name="keyType">Key type to update with 0 Debit and 1 Credit.</param>
        /// <param name="key">Key to leverage for loading authentication.</param>
        /// <param name="newKey">New byte key for updating.</param>
        /// <returns>Returns success or error containing codes.</returns>
        private SmartcardResult UpdateAppKey(int page, byte keyType, byte[] key, byte[] newKey)
        {
            SmartcardResult nRet = SmartcardResult.Success;

            byte[] ret = LoadKey(key);
            if (ret[0] != 0x90)
                return SmartcardResult.Error_LoadingKey;

            ret = Select(page);
            if (ret[0] != 0x90)
                return SmartcardResult.Error_SelectingPage;

            ret = Authenticate(keyType, (byte)0xF0);

            if (ret[0] != 0x90)
                return SmartcardResult.Error_AuthenticatePage;

            ret = LoadKey(newKey);
            if (ret[0] != 0x90)
                return SmartcardResult.Error_LoadingKey;

            ret = UpdateKey(keyType, 0xF0);
            if (ret[0] != 0x90)
                return SmartcardResult.Error_UpdatingKey;

            return nRet;
        }

        /// <summary>
        /// Update key.
        /// </summary>
        /// <param name="keyType">0 Debit 1 Credit.</param>
        /// <param name="keyNumber">Key slot on the reader, as used by UpdateAppKey.</param>
        /// <returns>Recevied data.</returns>
        protected byte[] UpdateKey(byte keyType, byte keyNumber)
        {
            byte[] UPDATE_KEY_TEMPLATE = new byte[] { 0x84, 0x24, 0x00, 0x00, 0x00 };
            byte[] dataReceived = new byte[2];
            uint recevedDataLen = 2;

            UPDATE_KEY_TEMPLATE[2] = keyType;
            UPDATE_KEY_TEMPLATE[3] = keyNumber;
            Transmit(UPDATE_KEY_TEMPLATE, (uint)UPDATE_KEY_TEMPLATE.Length, dataReceived, ref recevedDataLen);

            return dataReceived;
        }

        #endregion //section for functions of the IDataCard

    }
}
