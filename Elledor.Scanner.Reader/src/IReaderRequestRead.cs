/*
 * Declares a call to request a read and a call to cancel the request.
 */
namespace Elledor.Scanner.Reader
{
	public interface IReaderRequestRead
  {
    void RequestRead();
    void RequestReadCancel();
	}
}
