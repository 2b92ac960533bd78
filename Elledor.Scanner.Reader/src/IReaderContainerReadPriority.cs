/*
 * Declares container selection, priority and read-request members, with container items named by
 * plain strings.
 */
namespace Elledor.Scanner.Reader
{
  public interface IReaderContainerReadPriority
  {
    bool ContainerItemsReadAll { get; set; }
    string[] ContainerItemSelections();
    string[] ContainerItemPriority { get; set; }
    void RequestRead(string containerItem);
    bool ContainerReturnAvailableItems { get; set; }
  }
}
