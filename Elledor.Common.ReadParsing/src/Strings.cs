/*
 * Converts between strings and bytes one unit at a time, with null or empty input giving an empty
 * result.
 */
namespace Elledor.Common.ReadParsing
{
	public static class Strings
	{
		public static string FromBytes(byte[] source)
		{
			if (source == null || source.Length == 0)
				return string.Empty;
			var sBc = new char[source.Length];
			for (int i = 0; i < source.Length; i++)
			{
				sBc[i] = (char)source[i];
			}
			return new string(sBc);
		}

		public static byte[] ToBytes(string source)
		{
			if (string.IsNullOrEmpty(source))
				return new byte[0];
			var sB = new byte[source.Length];
			for (int i = 0; i < source.Length; i++)
			{
				// Keeps the low eight bits, so U+0141 becomes 0x41.
				sB[i] = (byte)(255 & source[i]);
			}
			return sB;
		}
	}
}
