/*
 * Represents a 128-bit identifier as two 64-bit halves and converts it to and from byte arrays and
 * Guid. Bytes are read and written most significant first, the first eight forming l1, so
 * comparison, equality and the hex string all follow byte order. Conversions from Guid go through
 * Guid.ToByteArray, which stores the first three Guid fields little-endian, so ToString need not
 * match Guid.ToString digit order.
 */
using System;

namespace Elledor.Tags
{
    /// <summary>
    /// 128-bit platform independent unique identifier.
    /// </summary>
    public struct UniqueID
        : IEquatable<UniqueID>,
        IComparable<UniqueID>
    {
        /// <summary>
        /// Defines an empty UniqueID.
        /// </summary>
        private static readonly UniqueID EMPTY = new UniqueID();

        /// <summary>
        /// l1 holds bytes 0 to 7 and l2 bytes 8 to 15, each big-endian.
        /// </summary>
        ulong l1, l2;

        public static UniqueID Empty
        {
            get { return UniqueID.EMPTY; }
        }

        /// <summary>
        /// Initializes a unique identifier from a byte array.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="offset"></param>
        /// <exception cref="System.ArgumentNullException">id is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public UniqueID(byte[] id, int offset)
        {
            const int n = 128 / 8; // 128 bits = 16 bytes

            if (id == null)
                throw new ArgumentNullException("id");

            if (offset < 0 || offset >= id.Length)
                throw new ArgumentOutOfRangeException("offset");

            // At least 16 bytes must remain after offset: a 20-byte array with offset 5 leaves 15
            // and throws.
            if ((id.Length - offset) < n)
                throw new ArgumentException("Array is too small.");

            // The byte at offset goes to the top eight bits, so bytes 01 00 00 00 00 00 00 00 give
            // l1 = 2^56.
            this.l1 = (((ulong)id[offset]) << 56) | (((ulong)id[offset + 1]) << 48) | (((ulong)id[offset + 2]) << 40) | (((ulong)id[offset + 3]) << 32) |
                (((ulong)id[offset + 4]) << 24) | (((ulong)id[offset + 5]) << 16) | (((ulong)id[offset + 6]) << 8) | (((ulong)id[offset + 7]));
            this.l2 = (((ulong)id[offset + 8]) << 56) | (((ulong)id[offset + 9]) << 48) | (((ulong)id[offset + 10]) << 40) | (((ulong)id[offset + 11]) << 32) |
                (((ulong)id[offset + 12]) << 24) | (((ulong)id[offset + 13]) << 16) | (((ulong)id[offset + 14]) << 8) | (((ulong)id[offset + 15]));
        }

        #region IComparable<UniqueID> Members

        public int CompareTo(UniqueID id)
        {
            // Compares l1 first and l2 only on a tie, both as unsigned values, which orders
            // identifiers like their big-endian byte sequences.
            if (this.l1 == id.l1)
            {
                if (this.l2 == id.l2)
                    return 0;

                if (this.l2 < id.l2)
                    return -1;

                return 1;
            }

            if (this.l1 < id.l1)
                return -1;

            return 1;
        }

        #endregion

        #region IEquatable<UniqueID> Members

        public override bool Equals(object obj)
        {
            return obj is UniqueID && this.Equals((UniqueID)obj);
        }

        public bool Equals(UniqueID id)
        {
            return ((this.l1 == id.l1) && (this.l2 == id.l2));
        }

        #endregion

        #region Object Members

        public override int GetHashCode()
        {
            // Addition binds tighter than XOR, so this computes 7 ^ (hash(l1) ^ (hash(l2) + 13)).
            return 7 ^ (this.l1.GetHashCode() ^ this.l2.GetHashCode() + 13);
        }

        public override string ToString()
        {
            // Each half prints as 16 lowercase hex digits with leading zeros, 32 characters in
            // all.
            return new System.Text.StringBuilder(32).Append(l1.ToString("x16")).Append(l2.ToString("x16")).ToString();
        }

        #endregion

        #region Explicit Operators

        /// <summary>
        /// Creates a new instance of a UniqueID with a byte array.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">id is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public static explicit operator UniqueID(byte[] id)
        {
            return new UniqueID(id, 0);
        }
        #endregion

        #region Implicit Operators

        public static implicit operator UniqueID(Guid id)
        {
            // Guid.ToByteArray returns 16 bytes, so the constructor's length checks pass.
            return new UniqueID(id.ToByteArray(), 0);
        }

        public static implicit operator byte[](UniqueID id)
        {
            // Inverse of the array constructor: each half is emitted most significant byte first.
            return new byte[] 
			{
				(byte) ((id.l1 >> 56) & 0xFF),
				(byte) ((id.l1 >> 48) & 0xFF),
				(byte) ((id.l1 >> 40) & 0xFF),
				(byte) ((id.l1 >> 32) & 0xFF),
				(byte) ((id.l1 >> 24) & 0xFF),
				(byte) ((id.l1 >> 16) & 0xFF),
				(byte) ((id.l1 >>  8) & 0xFF),
				(byte) ((id.l1 >>  0) & 0xFF),
				(byte) ((id.l2 >> 56) & 0xFF),
				(byte) ((id.l2 >> 48) & 0xFF),
				(byte) ((id.l2 >> 40) & 0xFF),
				(byte) ((id.l2 >> 32) & 0xFF),
				(byte) ((id.l2 >> 24) & 0xFF),
				(byte) ((id.l2 >> 16) & 0xFF),
				(byte) ((id.l2 >>  8) & 0xFF),
				(byte) ((id.l2 >>  0) & 0xFF)
			};
        }

        public static implicit operator Guid(UniqueID id)
        {
            // Round-trips with the Guid conversion above, since new Guid(byte[]) reads the same
            // layout ToByteArray writes.
            return new Guid((byte[])id);
        }

        #endregion

        #region Operators

        public static bool operator ==(UniqueID l, UniqueID r)
        {
            return (l.l1 == r.l1 && l.l2 == r.l2);
        }

        public static bool operator !=(UniqueID l, UniqueID r)
        {
            return (l.l1 != r.l1 || l.l2 != r.l2);
        }
        #endregion      
    }
}
