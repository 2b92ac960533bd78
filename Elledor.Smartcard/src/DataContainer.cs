using System;

namespace Elledor.Smartcard
{
    /// <summary>
    /// Layout of one data container on an iClass card: the blocks it spans (book, page, block), the
    /// key that opens each page, and the container's two-byte ID. The file held in a container is
    /// the ID, a two-byte length (high byte first) and the data, spread over the blocks in order.
    /// Used by iClassConnection and iClassSerial; the IDs are the ones DESFire uses for its files.
    /// </summary>
    public abstract class DataContainer
    {
        public const byte BasePrefix = 0x53;  // 'S'
        public const byte Container1 = 0x10;  // General
        public const byte Container2 = 0x12;  // Medical
        public const byte Container3 = 0x14;  // Company

        /// <summary>
        /// The reader's volatile key slot, where LoadKey puts the key and Authenticate takes it from.
        /// </summary>
        protected const byte keyslot_volatile = 0xF0;

        /// <summary>
        /// Blocks in the order the file is laid out.
        /// </summary>
        public Container[] Blocks;

        /// <summary>
        /// BasePrefix and the container constant: the first two bytes of the stored file.
        /// </summary>
        public byte[] ContainerID;

        /// <summary>
        /// Runs Init, so Blocks and ContainerID are set once the derived constructor starts.
        /// </summary>
        protected DataContainer(ApplicationKey_enum appKey)
        {
            Init(appKey);
        }

        public abstract void Init(ApplicationKey_enum appKey);

        /// <summary>
        /// Bytes the container holds, header included.
        /// </summary>
        public int Length
        {
            get { return Blocks.Length * Container.BlockSize; }
        }

        /// <summary>
        /// The blocks' data joined in order.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] retVal = new byte[Length];
            for (int index = 0; index < Blocks.Length; index++)
                Buffer.BlockCopy(Blocks[index].Data, 0, retVal, index * Container.BlockSize, Container.BlockSize);
            return retVal;
        }

        /// <summary>
        /// Spreads the file over the blocks in order. Blocks past its end keep their data (eight 0xFF
        /// bytes when new), so null leaves every block as it is. Bytes past Length are not stored.
        /// </summary>
        public void SetBytes(byte[] data)
        {
            if (data == null)
                return;

            for (int index = 0; index < Blocks.Length && index * Container.BlockSize < data.Length; index++)
                Blocks[index].Copy(data, index * Container.BlockSize, Math.Min(Container.BlockSize, data.Length - index * Container.BlockSize));
        }

        /// <summary>
        /// One eight-byte card block with the page it sits on and the key that opens that page.
        /// </summary>
        public class Container
        {
            public const int BlockSize = 8;

            public byte Book;
            public byte Page;
            public byte Block;
            public byte[] Data;
            /// <summary>
            /// 0x00 debit key, 0x01 credit key.
            /// </summary>
            public byte KeyType;
            public byte KeySlot;
            public byte[] Key;

            public Container(byte book, byte page, byte block, byte[] data, byte keyType, byte keySlot, byte[] key)
            {
                Book = book;
                Page = page;
                Block = block;
                Data = data;
                KeyType = keyType;
                KeySlot = keySlot;
                Key = key;
            }

            /// <summary>
            /// Copies count bytes from source, starting at offset, to the start of this block.
            /// </summary>
            public void Copy(byte[] source, int offset, int count)
            {
                Buffer.BlockCopy(source, offset, Data, 0, count);
            }

            /// <summary>
            /// True when key holds the same bytes as this block's key.
            /// </summary>
            public bool CompareKey(byte[] key)
            {
                if (key == null || Key == null)
                    return key == Key;
                if (key.Length != Key.Length)
                    return false;
                for (int index = 0; index < key.Length; index++)
                {
                    if (key[index] != Key[index])
                        return false;
                }
                return true;
            }
        }
    }
}
