using System;

namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// Interface for an object that needs to
  /// report to the world that an error occurred.
  /// </summary>
  public interface IReaderError
  {
    /// <summary>
    /// Announces an error that was thrown from the origin.
    /// </summary>
    /// <remarks>
    /// The Origin property of the event arguments will
    /// provide further details about the source of the 
    /// <see cref="Error"/>.
    /// </remarks>
    event EventHandler<ReaderErrorEventArgs> Error;
  }
}
