/*
 * Delegate for status events, passing the sender and the status args.
 */
namespace Elledor.Scanner.Reader
{
	public delegate void IReaderStatusEventHandler(
        object sender,
        IReaderStatusEventArgs e);
}
