namespace Elledor.Scanner.Reader.ReaderPCExt
{
  // Use a single set of standard POS-for-.NET error codes for all POS for .NET service objects
  public enum ErrorCode
  {
      /// <summary>
      /// Success is the only zero value. The failure codes are consecutive, from 101 through 114.
      /// </summary>
      Success = 0,
      Closed = 101,
      Claimed = 102,
      NotClaimed = 103,
      NoService = 104,
      Disabled = 105,
      Illegal = 106,
      NoHardware = 107,
      Offline = 108,
      NoExist = 109,
      Exists = 110,
      Failure = 111,
      Timeout = 112,
      Busy = 113,
      Extended = 114
  }
}
