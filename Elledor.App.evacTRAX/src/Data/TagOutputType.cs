/*
 * Byte-backed output targets for tags: printer (0) or smart card (1).
 */
namespace Elledor.App.evacTRAX.Data
{
    internal enum TagOutputType : byte
    {
        Printer = 0,
        SmartCard = 1
    }
}
