namespace Elledor.Web.Common
{
    /// <summary>
    /// Handler of MessageHandler.QueueEvent (QueueEventHandler.QueueEvent is one).
    /// </summary>
    public delegate void QueueEventDelegate(object sender, QueueEventArgs args);
}
