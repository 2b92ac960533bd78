/*
 * Bundles a read data event's sender and arguments into one object whose values can't change after
 * construction.
 */
namespace Elledor.Scanner.Reader
{
  public class ReadDataArgs
  {
    private object _sender;
    private IReaderReadDataEventArgs _e;

    /// <summary>
    /// Keeps both values as given, with no null check.
    /// </summary>
    public ReadDataArgs(object sndr, IReaderReadDataEventArgs args)
    {
      _sender = sndr;
      _e = args;
    }

    public object sender
    {
      get { return _sender; }
    }

    public IReaderReadDataEventArgs e
    {
      get { return _e; }
    }
  }
}
