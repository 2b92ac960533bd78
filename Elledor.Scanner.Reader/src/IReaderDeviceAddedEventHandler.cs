/*
 * Delegate for device-added events, passing the sender and the attached port IDs.
 */
namespace Elledor.Scanner.Reader
{
	public delegate void IReaderDeviceAddedEventHandler(
        object sender,
        IReaderDeviceAddedEventArgs e);
}
