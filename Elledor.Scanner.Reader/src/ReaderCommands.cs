using System;

namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// Commands
  /// </summary>
  public enum Enum_ReaderCommand
  {
    /// <summary>
    /// Ping is the default command of IReaderCommandEventArgs.
    /// </summary>
    Initialize,
    Terminate,
    Start,
    Stop,
    Reset,
    Ping,
    ShowSettings,
		AttachedReaderIDs,
    SupportedCommands,
    StartFailed,
    StopFailed
  } // Enum_ReaderCommand

  /// <summary>
  /// Read Data Return types
  /// </summary>
  public enum Enum_ReaderDataReturnType
  {
    String,
    Binary,
    Track,
    StringBinary,
    StringTrack,
    StringBinaryTrack,
    BinaryTrack,
    FileName_Data,
    ReaderManagerQueue
  } // Enum_ReaderDataReturnType

  /// <summary>
  /// Reader Source Object, what type is the reader
  /// </summary>
  public enum Enum_ReaderSourceObject
  {
    /// <summary>
    /// Unknown is the default value, so an unset source is Unknown.
    /// </summary>
    Unknown,
    PCSerial,
    PCUSB,
    DAPDeviceBarcode,
    DatalogicMetaDevice,
    SymbolDeviceBarcode,
    SmartCard,
    BeU,
    PsionWAP,
    SymbolBSCR,
    SmartCardAntenna,
    SmartCardSerial,
    SmartCardAmesys,
    LabcalBarcode
  } // Enum_ReaderSourceObject

  /// <summary>
  /// Responses to requests
  /// </summary>
  public enum Enum_ReaderResponses
  {
    /// <summary>
    /// Success is the default value of this type.
    /// </summary>
    Success,
    Fail,
    Unsupported,
    Abort,
    Cancel,
    Ignore,
    No,
    None,
    OK,
    Retry,
    Yes
  } // Enum_ReaderResponses

  /// <summary>
  /// Reader Status
  /// </summary>
  public enum Enum_ReaderStatus
  {
    /// <summary>
    /// UnInitialized is the default value of this type.
    /// </summary>
    UnInitialized,
    Initialized,
    Started,
    Enabled,
    Reading,
    Unloading,
    Failed
  } // Enum_ReaderStatus

  /// <summary>
  /// Reader Type
  /// </summary>
  public enum Enum_ReaderType
  {
		Unknown,
    Scanner,
    MagStripe,
    SmartCard,
    ContactReader,
    ContactlessReader,
    FingerPrint,
    Iris,
    Reader,
    Listener
  } // Enum_ReaderType
}
