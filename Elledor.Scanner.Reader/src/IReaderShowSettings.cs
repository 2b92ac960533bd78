using System.Collections.Generic;

namespace Elledor.Scanner.Reader
{
	/// <summary>
	/// Lets a reader show its own settings and round-trip them as string pairs.
	/// </summary>
	public interface IReaderShowSettings
	{
		bool ReaderShowSettings();

    /// <summary>
    /// Provides a mechanism for readers to provide
    /// settings that can be persisted between sessions.
    /// </summary>
    IDictionary<string, string> ReaderSettingsGet();

    /// <summary>
    /// Provides a mechanism for readers to consume
    /// display settings that were persisted from previous 
    /// sessions.
    /// </summary>
    void ReaderSettingsSet(IDictionary<string, string> settings);

		/// <summary>
		/// Provides the reader with a way to identify who is calling it.
		/// This value will be set to the SIFConfig name and is then able
		/// to fetch the correct settings if more than one SIFConfig
		/// is entered.
		/// </summary>
		string ReaderSettingsLabel { get; }
	}
}
