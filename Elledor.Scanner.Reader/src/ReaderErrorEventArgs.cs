using System;

namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// Reader error event based aguments.
  /// </summary>
  public class ReaderErrorEventArgs : EventArgs
  {
    /// <summary>
    /// An error was thrown from device or driver while trying to initialize the device.
    /// </summary>
    public const string ORIGIN_INIT = "Init";

    /// <summary>
    /// An error was thrown from device or driver while trying to read the device.
    /// </summary>
    public const string ORIGIN_READ = "Read";

    /// <summary>
    /// An error was thrown from the device or driver while trying to load settings.
    /// </summary>
    public const string ORIGIN_SETTINGS = "Settings";

    /// <summary>
    /// An error was thrown from the device or driver while trying to start a device.
    /// </summary>
    public const string ORIGIN_START = "Start";

    /// <summary>
    /// An error was thrown from the device or driver while trying to stop a device.
    /// </summary>
    public const string ORIGIN_STOP = "Stop";

    /// <summary>
    /// An error raised by a reader, with the reader and the step it happened in.
    /// </summary>
    private readonly IReader reader;
    private readonly Exception error;
    private readonly string origin;

    public ReaderErrorEventArgs(
      IReader reader,
      Exception error)
      : this(reader, error, null)
    { }

    public ReaderErrorEventArgs(
      IReader reader,
      Exception error,
      string origin)
    {
      // Reader and error must be present; origin may be null.
      if (reader == null)
        throw new ArgumentNullException("reader");

      if (error == null)
        throw new ArgumentNullException("error");

      this.reader = reader;
      this.error = error;
      this.origin = origin ?? String.Empty;
    }

    /// <summary>
    /// Gets the error being reported from the origin.
    /// </summary>
    public Exception Error
    {
      get { return error; }
    }

    /// <summary>
    /// Gets the origin from which the error is being reported from.
    /// </summary>
    public string Origin
    {
      get { return origin; }
    }

    /// <summary>
    /// Gets the reader from which the error is being reported from.
    /// </summary>
    public IReader Reader
    {
      get { return reader; }
    }
  }
}
