namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// IReaderStatusEvent provides an interface for the IReaderMgrBase status event.
  /// </summary>
  public interface IReaderStatusEvent : IReaderEventDestination
  {
    /// <summary>
    /// iReaderEventDestination_iReaderStatusEvent is called when the 
    /// device status event is triggered.
    /// </summary>
    void iReaderEventDestination_iReaderStatusEvent(object sender, IReaderStatusEventArgs e);
  }
}
