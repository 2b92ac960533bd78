namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// IReaderSettingsChangedEvent provides an interface for the IReaderMgrBase device settings
  /// changed event that is raised when a device's settings change.
  /// </summary>
  public interface IReaderSettingsChangedEvent : IReaderEventDestination
  {
    /// <summary>
    /// iReaderEventDestination_iReaderSettingsChangedEvent is called when the 
    /// device settings changed event is triggered.
    /// </summary>
    /// <param name="sender">The IReaderMgrBase object.</param>
    /// <param name="e">Details on the device settings changed event.</param>
    void iReaderEventDestination_iReaderSettingsChangedEvent(object sender, IReaderSettingsChangedEventArgs e);
  }
}
