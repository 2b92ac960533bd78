namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// IReaderDeviceAdded provides an interface for the IReaderMgrBase device 
  /// added event that is raised when a device is attached to the system.
  /// </summary>
  public interface IReaderDeviceAdded : IReaderEventDestination
  {
    /// <summary>
    /// iReaderEventDestination_iReaderDeviceAdded is called when the 
    /// device added event is triggered.
    /// </summary>
    /// <param name="sender">IReaderMgrBase object</param>
    /// <param name="e">Details on the device added event.</param>
    void iReaderEventDestination_iReaderDeviceAdded(object sender, IReaderDeviceAddedEventArgs e);
  }
}
