/*
 * Delegate for settings-changed events, passing the sender and the settings dictionary.
 */
namespace Elledor.Scanner.Reader
{
	public delegate void IReaderSettingsChangedEventHandler(
      object sender,
      IReaderSettingsChangedEventArgs e);
}
