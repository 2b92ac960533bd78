/*
 * Delegate for command events, passing the sender and the shared IReaderCommandEventArgs.
 */
namespace Elledor.Scanner.Reader
{
	public delegate void IReaderCommandEventHandler(
        object sender,
        IReaderCommandEventArgs e);
}
