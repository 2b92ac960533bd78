/*
 * Carries one scan value of type T to event handlers, along with the inherited Handled flag that
 * handlers can set.
 */
namespace Elledor.Common.ScanHandling
{
    public class ScanEventArgs<T> : HandledEventArgs
    {
        /* Constructors */
        public ScanEventArgs(T scanData)
        {
            this.scanData = scanData;
        }

        /* Fields */
        private readonly T scanData;

        /* Properties */
        public T ScanData
        {
            get { return scanData; }
        }
    }
}
