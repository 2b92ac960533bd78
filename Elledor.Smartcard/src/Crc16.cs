/*
 * Computes a 16-bit CRC over a byte array, starting from 0x6363 and folding in each byte with
 * shifts and XORs rather than a lookup table.
 */
namespace Elledor.Smartcard
{
    public class Crc16
    {
        private const ushort InitialValue = 0x6363; 
        
        // for MIFARE cards initial value of crc = 0x6363
        public ushort ComputeChecksumA(byte[] bytes) 
        {
            // An empty array returns 0x6363 unchanged.
            ushort current = InitialValue;
            for (int i = 0; i < bytes.Length; ++i)
            {
                byte b = bytes[i];
                // Only the low byte of the running value mixes with the input.
                b = (byte)(b ^ ((byte)(current & 0xff)));
                b ^= (byte)(b << 4);
                current = (ushort)(((ushort)(current >> 8)) ^ ((ushort)((b << 8) ^ (b << 3) ^ (b >> 4))));
            }
            return current;
        }

    }

}
