/*
 * Holds one reader's reply to a command as a fixed snapshot of its identity, status, response code
 * and message. It implements IReaderInfo, so it reads like the reader itself. Instances reach
 * IReaderCommandEventArgs through AddRespondingReader.
 */
namespace Elledor.Scanner.Reader
{
  public class ReaderResponse : IReaderInfo
  {
		private Enum_ReaderType _ReaderType;
    /// <summary>
    /// Both constructors overwrite these defaults, except that the shorter one leaves
    /// _SupportedCommands and _AttachedReaderIDs as empty arrays.
    /// </summary>
    string _Message = "";
    Enum_ReaderResponses _Response = Enum_ReaderResponses.Unsupported;
    Enum_ReaderCommand[] _SupportedCommands = { };
    string[] _ConfigurationsNames = { };
    Enum_ReaderSourceObject _ReaderSourceObject = Enum_ReaderSourceObject.PCSerial;
    string _ReaderName = "";
    string _ReaderID = "";
    Enum_ReaderStatus _ReaderStatus = Enum_ReaderStatus.Failed;
    string[] _ReaderPortIDs = new string[] { };
    string[] _ConfigurationNames = new string[] { };
		string[] _AttachedReaderIDs = new string[] { };

		/// <summary>
		/// Stores every argument as given, so a null array or string passed here comes back
		/// unchanged from its getter.
		/// </summary>
		public ReaderResponse(Enum_ReaderSourceObject readerSourceObject, string readerName, string readerID, Enum_ReaderStatus readerStatus, Enum_ReaderType readerType, string[] readerPortIDs, Enum_ReaderResponses response, string message, string[] configurationsNames)
    {
      _ReaderSourceObject = readerSourceObject;
			_ReaderName = readerName;
      _ReaderID = readerID;
			_ReaderStatus = readerStatus;
			_ReaderType = readerType;
			_ReaderPortIDs = readerPortIDs;
			_Response = response;
			_Message = message;
			_ConfigurationsNames = configurationsNames;
    }

		/// <summary>
		/// Same as the first constructor, plus the supported commands and attached reader IDs.
		/// </summary>
		public ReaderResponse(Enum_ReaderSourceObject readerSourceObject, string readerName, string readerID, Enum_ReaderStatus readerStatus, Enum_ReaderType readerType, string[] readerPortIDs, Enum_ReaderResponses response, string message, string[] configurationsNames, Enum_ReaderCommand[] supportedCommands, string[] attachedReaderIDs)
    {
      _ReaderSourceObject = readerSourceObject;
      _ReaderName = readerName;
      _ReaderID = readerID;
      _ReaderStatus = readerStatus;
      _ReaderType = readerType;
      _ReaderPortIDs = readerPortIDs;
      _Response = response;
      _Message = message;
      _ConfigurationsNames = configurationsNames;
      _SupportedCommands = supportedCommands;
			_AttachedReaderIDs = attachedReaderIDs;
    }

    public string Message
    {
      get { return _Message; }
    }
    public Enum_ReaderResponses Response
    {
      get { return _Response; }
    }
    /// <summary>
    /// Empty unless the eleven-argument constructor supplied commands.
    /// </summary>
    public Enum_ReaderCommand[] SupportedCommands
    {
      get { return _SupportedCommands; }
    }
    /// <summary>
    /// Returns the configurationsNames argument of the constructor.
    /// </summary>
    public string[] ConfigurationsNames
    {
      get { return _ConfigurationsNames; }
    }

    public Enum_ReaderSourceObject ReaderSourceObject
    {
      get { return _ReaderSourceObject; }
    }

    public string ReaderName
    {
			get { return _ReaderName; }
			set { }
    }

    public string ReaderID
    {
      get { return _ReaderID; }
    }

    public Enum_ReaderStatus ReaderStatus
    {
      get { return _ReaderStatus; }
    }

		public Enum_ReaderType ReaderType
		{
			get { return _ReaderType; }
		}

    /// <summary>
    /// Arrays are returned by reference, so changes made by callers show in this response.
    /// </summary>
    public string[] ReaderPortIDs
    {
      get { return _ReaderPortIDs; }
    }

    public string[] ConfigurationNames
    {
      get { return _ConfigurationNames; }
    }

		public string[] AttachedReaderIDs
		{
			get { return _AttachedReaderIDs; }
		}
  }
}
