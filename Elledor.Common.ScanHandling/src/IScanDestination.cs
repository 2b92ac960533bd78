/*
 * Declares the generic handler signature used by the typed scan events.
 */
namespace Elledor.Common.ScanHandling
{
    public delegate void ScanEventHandler<T>(object sender, ScanEventArgs<T> e);
}
