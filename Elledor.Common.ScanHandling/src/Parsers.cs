/*
 * Exposes Int32.TryParse as a string extension; null or non-numeric input returns false and sets
 * result to 0.
 */
namespace Elledor.Common.ScanHandling
{
    static class Parsers
    {
        public static System.Boolean TryParse(this System.String self, out System.Int32 result)
        {
            return System.Int32.TryParse(self, out result);
        }
    }
}
