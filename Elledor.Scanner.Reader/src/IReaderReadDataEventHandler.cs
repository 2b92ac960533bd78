/*
 * Delegate for read-data events, passing the sender and the IReaderReadDataEventArgs payload.
 */
namespace Elledor.Scanner.Reader
{
	public delegate void IReaderReadDataEventHandler(
        object sender,
        IReaderReadDataEventArgs e);
}
