namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// IReaderReadDataEvent provides an interface for the reader's read data event.
  /// The reader manager uses it to attach events to readers.
  /// </summary>
  public interface IReaderReadDataEvent : IReaderEventDestination
  {
    /// <summary>
    /// iReaderEventDestination_iReaderReadDataEvent is called when the 
    /// device read data event is triggered.
    /// </summary>
    void iReaderEventDestination_iReaderReadDataEvent(object sender, IReaderReadDataEventArgs e);
  }
}
