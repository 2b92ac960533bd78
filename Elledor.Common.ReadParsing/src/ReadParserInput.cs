/*
 * Raw read handed to the manager's Parse, with a helper that turns string, string array or byte
 * array data into one string.
 */
namespace Elledor.Common.ReadParsing
{
	using System.Text;

	public sealed class ReadParserInput
	{
		public ReadParserInput()
		{
		}

		public ReadParserInput(int bytesRead, string readType, object readData)
		{
			ReadType = readType;
			BytesRead = bytesRead;
			ReadData = readData;
		}

		public string ReadType { get; set; }

		public object ReadData { get; set; }

		public int BytesRead { get; set; }

		/// <summary>
		/// Returns null for any other data type or null data; array pieces are joined with no
		/// separator, so {"AB","C"} gives "ABC" with capacity 3 precomputed.
		/// </summary>
		public string GetReadDataAsString()
		{
			string valString = null;
			if (ReadData is string)
				valString = (string)ReadData;
			else if (ReadData is string[])
			{
				int totalLen = 0;
				var split = (string[])ReadData;
				foreach (string s in split)
				{
					totalLen += s.Length;
				}
				var sb = new StringBuilder(totalLen);
				foreach (string s in split)
				{
					sb.Append(s);
				}
				valString = sb.ToString();
			}
			else if (ReadData is byte[])
			{
				valString = Strings.FromBytes((byte[])ReadData);
			}
			return valString;
		}
	}
}
