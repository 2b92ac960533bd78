/*
 * Log categories; Logger writes only some of them, and PerfMon and Log accept different sets.
 */
namespace Elledor.DataAccess.Interface
{
    public enum LogType
    {
        ConnectionPool,
        TableEventHandler,
        TableSync,
        ExternalReferenceSync,
        MessageHandler ,
        Mobile,
        ResponderID

    }
}
