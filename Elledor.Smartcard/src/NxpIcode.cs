using System;
using System.Linq;

namespace Elledor.Smartcard
{
    public class NxpIcode : IConnection, IContainerItems
    {
        #region Smartcard IConnection
        protected IntPtr _hContext;
        protected IntPtr _hCard;
        protected UInt32 _hActiveProtocol;
        
        private CardType _CardType;

        private int blocksize = 16;

        /// <summary>
        /// Default constructor
        /// </summary>
        public NxpIcode()
        { }

        /// <summary>
        /// Parameterized constructor for NxpIcode.
        /// </summary>
        /// <param name="hContext">Applicaiton context</param>
        /// <param name="hCard">Smartcard handle</param>
        /// <param name="hActiveProtocol">Active protocol</param>
        public NxpIcode(IntPtr hContext, IntPtr hCard, UInt32 hActiveProtocol)
        {
            _hContext = hContext;
            _hCard = hCard;
            _hActiveProtocol = hActiveProtocol;
        }

        /// <summary>
        /// Does not apply
        /// </summary>
        /// <param name="key"></param>
        public void SetApplicationKey(ApplicationKey_enum key)
        { }

        /// <summary>
        /// Does not apply
        /// </summary>
        /// <returns></returns>
        public ApplicationKey_enum GetApplicationKey()
        { return ApplicationKey_enum.Factory; }

        /// <summary>
        /// Read the data from the card
        /// </summary>
        /// <param name="type">Smartcard Application to read from</param>
        /// <param name="data">out byte[] to read on to</param>
        /// <returns>Error status</returns>
        public SmartcardResult ReadData(CardContainer type, out byte[] data)
        {
            // Reads the whole tag memory in blocksize chunks. On a bad status word it stops and
            // returns the bytes read so far, with the rest of the buffer left as zeros.
            SmartcardResult result = SmartcardResult.Success;
            
            int totalSize = GetMemSize();
            if (totalSize == 0)
            {
                data = new byte[0];
                return SmartcardResult.Error_ReadingBlock;
            }
            byte[] dataArray = new byte[totalSize];

            for (int i = 0; i < (totalSize/blocksize); i++)
            {
                byte[] cmd = new byte[5];
                cmd[0] = 0xff;
                cmd[1] = 0xB0;
                cmd[2] = 0x00;
                // The block address grows by 4 per 16-byte read, which means one address unit per
                // 4 bytes. The (byte) cast limits addressing to 1 KB.
                cmd[3] = (byte)(i*4);
                cmd[4] = (byte)blocksize;

                byte[] toSmartcardBuffer = new byte[blocksize + 2];
                int toSmartcardBufferSize = blocksize + 2;
                UInt32 rc = SmartcardNative.SCardTransmitDLL(_hCard, _hActiveProtocol, cmd, toSmartcardBuffer, ref toSmartcardBufferSize);

                // The check relies on the reader returning exactly blocksize + 2 bytes. A shorter
                // reply shifts where the status word is read from.
                if (rc == 0 && toSmartcardBufferSize >= 2 && (toSmartcardBuffer[toSmartcardBufferSize - 2]) == 0x90 && (toSmartcardBuffer[toSmartcardBufferSize - 1] == 0x00))
                {
                    Buffer.BlockCopy(toSmartcardBuffer, 0, dataArray, i * blocksize, blocksize);
                    
                }
                else
                {
                    result = SmartcardResult.Error_ReadingBlock;
                    break;
                }
            }
            data = dataArray;
            return result;
        }

        /// <summary>
        /// Writes data to the smartcard
        /// </summary>
        /// <param name="data">Data to be written</param>
        /// <param name="type">Applicaiton to write to</param>
        /// <returns>Error result</returns>
        public SmartcardResult WriteData(byte[] data, CardContainer type)
        {
            // Writes the whole memory and not only data.Length bytes. Every block past the end of
            // data is overwritten with zeros.
            SmartcardResult result = SmartcardResult.Success;
            int totalSize = GetMemSize();

            if (totalSize < data.Length)
            {
                return SmartcardResult.Error_MemoryTooSmall;
            }

            for (int i = 0; i < (totalSize/blocksize); i++)
            {
                byte[] Tdata = new byte[blocksize];
                for (int j = 0; j < blocksize; j++)
                {
                    Tdata[j] = ((byte)0);
                }
                
                for (int q = 0; q < blocksize; q++)
                {
                    if ((q + (i*blocksize)) < data.Length)
                    {
                        Tdata[q] = data[q + (i*blocksize)];
                    }
                }

                byte[] cmd = new byte[blocksize + 5];
                cmd[0] = 0xff;
                cmd[1] = 0xD6;
                cmd[2] = 0x00;
                cmd[3] = (byte)(i*4);
                cmd[4] = (byte)blocksize;
                for (int j = 0; j < blocksize; j++)
                {
                    cmd[j + 5] = Tdata[j];
                }

                byte[] smartcardResponseBuffer = new byte[2];
                int smartcardResponseBufferSize = 2;
                UInt32 rc = SmartcardNative.SCardTransmitDLL(_hCard, _hActiveProtocol, cmd, smartcardResponseBuffer, ref smartcardResponseBufferSize);

                // A failed transmit, a reply shorter than 2 bytes, or a first byte other than 0x90
                // counts as a failure.
                if (rc != 0 || smartcardResponseBufferSize < 2 || smartcardResponseBuffer[0] != 0x90)
                {
                    result = SmartcardResult.Error_WritingBlock;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Does not apply
        /// </summary>
        /// <returns>Success result</returns>
        public SmartcardResult SetApplicationKeys()
        {
            return SmartcardResult.Success;
        }

        /// <summary>
        /// Does not apply
        /// </summary>
        /// <returns>Success result</returns>
        public SmartcardResult ResetApplicationKeys()
        {
            return SmartcardResult.Success;
        }

        /// <summary>
        /// Return the smartcard type of the library
        /// </summary>
        /// <returns>Smartcard type</returns>
        public CardType GetCardType()
        {
            return _CardType;
        }

        /// <summary>
        /// Set the card type of the library, should be handled internally
        /// </summary>
        /// <param name="type">Type to be set to: "NxpIcode"</param>
        public void SetCardType(CardType type)
        {
            _CardType = type;
        }
        /// <summary>
        /// Issues GET DATA for the UID and expects 8 UID bytes plus a 2-byte status. On any other
        /// reply it returns 8 zero bytes.
        /// </summary>
        public byte[] GetCardUID()
        {
            byte[] cmd = new byte[5];
            byte[] receive = new byte[10];
            int receiveLen = 10;
            cmd[0] = 0xff;
            cmd[1] = 0xCA;
            cmd[2] = 0x00;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            UInt32 rc = SmartcardNative.SCardTransmitDLL(_hCard, _hActiveProtocol, cmd, receive, ref receiveLen);

            byte[] cardUID = new byte[8];
            if (rc == 0 && receiveLen == 10)
            {
                // receive has response data and also ISO response code on the end, response is ByteArray
                Buffer.BlockCopy(receive, 0, cardUID, 0, 8); //trim off ISO response code
            }
            return cardUID;
        }
        /// <summary>
        /// The first two reply bytes are treated as the block count minus one and the block size
        /// minus one. For example, 0x3F and 0x03 give 64 × 4 = 256 bytes. The local blocksize hides
        /// the field of the same name.
        /// </summary>
        private int GetMemSize()
        {

            //number of blocks
            byte[] cmd = new byte[5];
            cmd[0] = 0xff;
            cmd[1] = 0x30;
            cmd[2] = 0x04;
            cmd[3] = 0x00;
            cmd[4] = 0x00;
            byte[] toSmartcardBuffer = new byte[32];
            int toSmartcardBufferSize = 32;
            UInt32 rc = SmartcardNative.SCardTransmitDLL(_hCard, _hActiveProtocol, cmd, toSmartcardBuffer, ref toSmartcardBufferSize);
            if (rc != 0 || toSmartcardBufferSize < 4 || toSmartcardBuffer[toSmartcardBufferSize - 2] != 0x90 || toSmartcardBuffer[toSmartcardBufferSize - 1] != 0x00)
            {
                return 0;
            }

            byte numblocks = toSmartcardBuffer[00];
            byte blocksize = toSmartcardBuffer[0x01];
            int totalavail = (numblocks + 1) * (blocksize + 1);
            return totalavail;
        }

        /// <summary>
        /// Gets the maximum storage size of application.
        /// </summary>
        /// <param name="type">Application to check</param>
        /// <param name="size">int memory size is written to</param>
        /// <returns>Error status</returns>
        public SmartcardResult GetMaxSize(CardContainer type, out int size)
        {
            size = GetMemSize();
            if (size == 0)
            {
                return SmartcardResult.Error_ReadingBlock;
            }
            return SmartcardResult.Success;
        }

        /// <summary>
        /// Get the items which can store in the container
        /// </summary>
        /// <returns></returns>
        public CardContainer ContainerItems()
        {
            CardContainer item = 0;

            item |= CardContainer.General;

            return item;
        }
        #endregion
    }
}
