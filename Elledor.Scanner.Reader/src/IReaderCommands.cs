/*
 * Declares the start, stop and reset calls of a reader, each returning a bool result.
 */
namespace Elledor.Scanner.Reader
{
	public interface IReaderCommands
	{
		bool ReaderStart();
		bool ReaderStop();
		bool ReaderReset();
	}
}
