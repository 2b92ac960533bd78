namespace Elledor.Smartcard.Nfc
{
    public static class ByteHelper
    {
        /// <summary>
        /// Compare for bytes equal?
        /// </summary>
        /// <param name="x">The array to compare.</param>
        /// <param name="y">The array to compare.</param>
        /// <returns></returns>
        public static bool AreEqual(this byte[] x, byte[] y)
        {
            if ((x == null) || (y == null)) return false;

            if (x.Length != y.Length) return false;

            for (int i = 0; i < x.Length; i++)
            {
                if (y[i] != x[i]) return false;
            }
            return true;
        }
    }
}
