namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// The IReaderEventDestination provides a unique ID for each implementing object
  /// so that it can be tracked by the IReaderMgr implementing it.  This is required
  /// because we sometimes need to remove events from the IReaderMgrBase.
  /// </summary>
  public interface IReaderEventDestination
  {
    /// <summary>
    /// iReaderEventDestination_DestinationID provides a unique Identifier for each
    /// IReaderEventDestination object.
    /// </summary>
    string iReaderEventDestination_DestinationID { get; }
  }
}
