/*
 * Holds two constant setting-key strings shared by name across readers.
 */
namespace Elledor.Scanner.Reader
{
  public static class SettingKeys
  {
    public const string CANCEL_READ_KEY = "KeyDownBarcodeScanCancel";
    public const string REQUEST_READ_KEY = "KeyDownBarcodeScan";
  }
}
