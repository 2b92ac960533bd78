/*
 * Computes a 16-bit checksum over a byte array. The register starts at 0x6363 and each byte is
 * folded into it with shifts and XORs. An empty array returns 0x6363 unchanged.
 */
namespace Elledor.Smartcard.Nfc
{
    /// <summary>
    /// CRC-16 checksum as used by ISO 14443 type A.
    /// </summary>
    internal class Crc16
    {
        internal ushort ComputeChecksumA(byte[] bytes)
        {
            ushort crc = 0x6363;
            for (int i = 0; i < bytes.Length; i++)
            {
                byte ch = bytes[i];
                ch = (byte)(ch ^ (crc & 0x00FF));
                ch = (byte)(ch ^ (byte)(ch << 4));
                crc = (ushort)((crc >> 8) ^ (ch << 8) ^ (ch << 3) ^ (ch >> 4));
            }
            return crc;
        }
    }
}
