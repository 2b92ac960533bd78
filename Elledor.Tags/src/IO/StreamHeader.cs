using System;
using Elledor.Tags;

namespace Elledor.Tags.IO
{
    /// <summary>
    /// Specifies structure of tag file header.
    /// </summary>
    /// <remarks>
    /// Tag file header is:
    /// 3 bytes - magic number
    /// 1 byte - version
    /// 1 byte - options
    /// </remarks>
    internal struct StreamHeader
    {
        /// <summary>
        /// Only the low 24 bits are used. Write stores them in three bytes, most significant first.
        /// </summary>
        const int MAGIC_NUM = 0x495453;

        /// <summary>
        /// Defines length of header structure in bytes.
        /// </summary>
        public const int HEADER_SIZE = 5; // bytes

        /// <summary>
        /// Written by the constructor. Read stores the version byte but never checks it.
        /// </summary>
        private const byte VERSION = 0;

        int magicNumber;
        byte version;
        byte flags;

        public StreamHeader(StreamFlags flags)
        {
            this.magicNumber = MAGIC_NUM;
            this.version = VERSION;
            this.flags = (byte)flags;
        }

        /// <summary>
        /// Gets the header magic number.
        /// </summary>
        public int MagicNumber
        {
            get { return this.magicNumber; }
        }

        /// <summary>
        /// Gets the stream version.
        /// </summary>
        public int Version
        {
            get { return this.version; }
        }

        public StreamFlags Flags
        {
            get
            {
                return (StreamFlags)this.flags;
            }
            set
            {
                flags = (byte)value;
            }
        }

        /// <summary>
        /// True if any bit of the mask is set. For a mask of several flags, one matching bit is
        /// enough.
        /// </summary>
        public bool IsFlagEnabled(StreamFlags flag)
        {
            return ((byte)flag & flags) != 0;
        }

        /// <summary>
        /// Writes header to specified byte array starting at specified offset. 
        /// </summary>
        /// <param name="array"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public void Write(byte[] array, int offset)
        {
            if (array == null)
                throw new ArgumentNullException("array");

            if (offset < 0 || offset >= array.Length)
                throw new ArgumentOutOfRangeException("offset");

            // Example: an 8-byte array with offset 4 needs bytes 4 to 8, and 4 + 5 = 9 > 8, so
            // this throws.
            if ((offset + HEADER_SIZE) > array.Length)
                throw new ArgumentException("The array is too small to hold a header at the specified offset.");

            array[offset] = (byte)((this.magicNumber & 0xFF0000) >> 16);
            array[offset + 1] = (byte)((this.magicNumber & 0x00FF00) >> 8);
            array[offset + 2] = (byte)((this.magicNumber & 0x0000FF));
            array[offset + 3] = this.version;
            array[offset + 4] = this.flags;
        }

        /// <summary>
        /// Reads header from a byte stream.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public bool Read(byte[] array, int offset)
        {
            if (array == null)
                throw new ArgumentNullException("array");

            if (offset < 0 || offset >= array.Length)
                throw new ArgumentOutOfRangeException("offset");

            // A buffer too short for a header returns false instead of throwing, unlike Write.
            if ((offset + HEADER_SIZE) > array.Length)
                return false;

            // All fields are overwritten before the magic number is checked. After a false return
            // the struct still holds the bytes that were read.
            this.magicNumber = (array[offset] << 16) | (array[offset + 1] << 8) | (array[offset + 2]);
            this.version = array[offset + 3];
            this.flags = array[offset + 4];

            return this.magicNumber == MAGIC_NUM;
        }
    }
}
