namespace Elledor.Scanner.Reader
{
    using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

    /// <summary>
    /// Readers Class
    /// </summary>
    public class ReaderManager : IReadManager, IDisposable, IReaderEvents
{
	#region Reader Error Event

	/// <summary>
	/// An exception occurred during a reader operation.
	/// </summary>
	public event EventHandler<ReaderErrorEventArgs> ReaderError;

	#endregion

	/// <summary>
	/// Keyed by ReaderID, so there is one entry per ID, and a second reader with the same ID is
	/// rejected on Add.
	/// </summary>
	private Dictionary<string, IReader> _Readers = new Dictionary<string, IReader>();

	private readonly object _listLock = new object();

	public ReaderManager()
	{
	}

	private T GetReader<T>(string readerID)
	{
        // An unknown ID, or a reader that does not implement T, gives default(T), which is null
        // for the capability interfaces. A null readerID throws ArgumentNullException.
        return _Readers.TryGetValue(readerID, out IReader rd) && rd is T ? (T)rd : default(T);
	}

	private T GetReader<T>(Enum_ReaderSourceObject source)
	{
        // Dictionary order is not fixed, so when several readers share a source, which one is
        // returned is not fixed either.
        return _Readers.Values.Where(r => r.ReaderSourceObject == source).OfType<T>().FirstOrDefault();
    }

	public T GetReader<T>()
	{
        // Returns the first reader of any source that implements T, or default(T) when none does.
        return _Readers.Values.OfType<T>().FirstOrDefault();
    }

	private string _ReadersSpecificPlatform = string.Empty;

	/// <summary>
	/// Gets or sets the shutdown flag.
	/// </summary>
	public bool Shutdown
	{
		get {  return _Shutdown;  }
		set {  this._Shutdown = value;  }
	}

	private bool _Shutdown;

	/// <summary>
	/// Specifies whether to load readers specific to a platform.
	/// </summary>
	public string ReadersSpecificPlatform
	{
        get { return _ReadersSpecificPlatform; }
	    set { _ReadersSpecificPlatform = value; }
	}

	/// <summary>
	/// Sources whose settings are being shown at the moment.
	/// </summary>
	private List<Enum_ReaderSourceObject> SettingsVisible = new List<Enum_ReaderSourceObject>();

	/// <summary>
	/// Returns a list of the reader IDs that the Reader Manager knows about
	/// </summary>
	/// <returns></returns>
	public List<string> Readers()
	{
        // Returns a copy of the keys, so callers can terminate readers while iterating it.
        return new List<string>(_Readers.Keys);
    }

	/// <summary>
	/// Returns a list of the reader IDs that the Reader Manager knows about
	/// </summary>
	/// <returns></returns>
	public List<string> Readers(Enum_ReaderSourceObject readerSource)
	{
		// The capacity is the total reader count, an upper bound for one source.
		var readerIDs = new List<string>(_Readers.Count);
		foreach (var pair in _Readers)
		{
			if (pair.Value.ReaderSourceObject == readerSource)
			{
				readerIDs.Add(pair.Key);
			}
		}
		return readerIDs;
	}

	private bool _ReaderDataQueue;
	public bool ReaderDataQueue
	{
        get
        {
            bool locked_arg = false;
            bool rtn = false;
            try
            {
                // The lockTaken overload sets locked_arg only once the monitor is held, so Exit
                // runs only for a lock that was really acquired.
                System.Threading.Monitor.Enter(dataQueue, ref locked_arg);
                rtn = _ReaderDataQueue;
            }
            finally
            {
                if (locked_arg)
                    System.Threading.Monitor.Exit(dataQueue);
            }
            return rtn;


		}
        set
        {
            bool locked_arg = false;
            try
            {
                System.Threading.Monitor.Enter(dataQueue, ref locked_arg);
                _ReaderDataQueue = value;
            }
            finally
            {
                if (locked_arg)
                    System.Threading.Monitor.Exit(dataQueue);
            }
        }
    }

	/// <summary>
	/// dataQueue stores the reads and is also the monitor for the queue and the ReaderDataQueue
	/// flag. It must not be reassigned, or callers would lock different objects.
	/// </summary>
	private Queue<ReadDataArgs> dataQueue = new Queue<ReadDataArgs>();
	/// <summary>
	/// An exception from Enqueue is swallowed, and the read is not queued and no error is raised.
	/// </summary>
	private void ReaderDataQueueAdd(ReadDataArgs args)
	{
        bool locked_arg = false;
        try
        {
            System.Threading.Monitor.Enter(dataQueue, ref locked_arg);
            try
            {
                dataQueue.Enqueue(args);
            }
            catch
            {
            }
            
        }
        finally
        {
            if (locked_arg)
                System.Threading.Monitor.Exit(dataQueue);
        }
	}

	/// <summary>
	/// Returns 0 if reading the count fails.
	/// </summary>
	public int ReaderDataQueueCount()
	{
		int rtn = 0;
        bool locked_arg = false;
        try
        {
            System.Threading.Monitor.Enter(dataQueue, ref locked_arg);
            try
            {
                rtn = dataQueue.Count;
            }
            catch
            {
            }
            
        }
        finally
        {
            if (locked_arg)
                System.Threading.Monitor.Exit(dataQueue);
        }
        return rtn;
	}

	/// <summary>
	/// This never blocks. It returns null when the queue is empty, so callers poll until they get
	/// null.
	/// </summary>
	public ReadDataArgs ReaderDataQueueRead()
	{
		ReadDataArgs rtn = null;
        bool locked_arg = false;
        try
        {
            System.Threading.Monitor.Enter(dataQueue, ref locked_arg);
            try
            {
                if (dataQueue.Count > 0)
                    rtn = dataQueue.Dequeue();
            }
            catch
            {
            }
            
        }
        finally
        {
            if (locked_arg)
                System.Threading.Monitor.Exit(dataQueue);
        }
        return rtn;
	}

	public void ReaderDataQueueClear()
	{
		try
        {
            bool locked_arg = false;
            try
            {
                System.Threading.Monitor.Enter(dataQueue, ref locked_arg);
                dataQueue.Clear();
            }
            finally
            {
                if (locked_arg)
                    System.Threading.Monitor.Exit(dataQueue);
            }
        }
        catch { }
	}

	~ReaderManager()
	{
		Dispose();
	}

	private void OnReaderError(ReaderErrorEventArgs e)
	{
        ReaderError?.Invoke(this, e);
	}

	void iReader_Error(object sender, ReaderErrorEventArgs e)
	{
		OnReaderError(e);
	}

	private void iReader_ReaderDeviceAdded(object sender, IReaderDeviceAddedEventArgs e)
	{
		OnReaderDeviceAdded(sender, e);
	}

	private void iReader_ReaderSettingsChangedEvent(object sender, IReaderSettingsChangedEventArgs e)
	{
		OnReaderSettingsChangedEvent(sender, e);
	}

	private void iReader_ReaderStatusEvent(object sender, IReaderStatusEventArgs e)
	{
		OnReaderStatusEvent(sender, e);
	}

	/// <summary>
	/// With queuing on, the original args are stored and subscribers get a new args that carries
	/// only BytesRead and an empty string, marked ReaderDataQueue, so they must fetch the read with
	/// ReaderDataQueueRead. The read is queued even when ReaderReadDataEventIgnore is set, because
	/// only the notification is dropped.
	/// </summary>
	private void iReader_ReaderReadDataEvent(object sender, IReaderReadDataEventArgs e)
	{
		if (ReaderDataQueue)
		{
			ReaderDataQueueAdd(new ReadDataArgs(sender, e));

			IReaderReadDataEventArgs returnEvent = new IReaderReadDataEventArgs(e.BytesRead, string.Empty);
                returnEvent.ReaderDataReturnType = Enum_ReaderDataReturnType.ReaderManagerQueue;
                OnReaderReadDataEvent(sender, returnEvent);
			return;
		}

		OnReaderReadDataEvent(sender, e);
	}

	public void ReaderLoad(Enum_ReaderSourceObject sourceObject)
	{
        // The first DefinedReaders entry for the source wins, after filtering by
        // ReadersSpecificPlatform. ArgumentException is thrown when nothing matches.
        ReaderAssembly readerEntry = GetAvailableReaders().Where(a => a.ReaderSource == sourceObject).FirstOrDefault();

        if(readerEntry == null)
        {
            throw new ArgumentException("Unkown reader source object.");
        }

        ReaderLoad(readerEntry.TypeName);
	}

	public IReader ReaderLoad(string sFile, string assemblyObject)
	{
		IReader rtn = pvtReaderLoad(sFile, assemblyObject);
		ReaderLoad(rtn);
		return rtn;
	}

	/// <summary>
	/// The reader is added before it is wired. A duplicate ReaderID makes Dictionary.Add throw
	/// before any event is wired, so the rejected instance never forwards events.
	/// </summary>
	private void ReaderLoad(IReader iReader)
	{
		if (iReader == null) throw new ArgumentException("ReaderLoad iReader argument is null.");
		_Readers.Add(iReader.ReaderID, iReader);
		ReaderWireUp(iReader);
	}

	/// <summary>
	/// Loads a reader from an assembly type name.
	/// (eg: Namespace.ReaderType,AssemblyName)
	/// </summary>
	/// <param name="typeName">Fully qualified type name.</param>
	/// <returns>Newly loaded reader.</returns>
	/// <exception cref="ReaderLoadException">The reader could not be loaded.</exception>
	public IReader ReaderLoad(string typeName)
	{
		// Make sure the type name is valid somewhat.
		#region cleanup
		if (typeName == null) throw new ArgumentNullException("typeName");
		if (typeName.Length < 1) throw new ArgumentException("The type name is invalid.", "typeName");
		#endregion

		// Load the assembly type.
		#region cleanup
		Type type;
		// With throwOnError true, a bad name throws and is wrapped as ReaderLoadException. A name
		// without an assembly part is only looked up in the calling assembly and mscorlib.
		try { type = Type.GetType(typeName, true); }
		catch (Exception ex)
		{
			string message = string.Format("The type '{0}' could not be loaded.", typeName);
			throw new ReaderLoadException(message, ex);
		}
		#endregion

		// Make sure it is an IReader.
		#region cleanup
		Type[] interfaces;
		try { interfaces = type.GetInterfaces(); }
		catch (Exception ex)
		{
			var message = string.Format("Unable to determine if type '{0}' implements the IReader interface.", type.FullName);
			throw new ReaderLoadException(message, ex);
		}
		// Only an exact match with typeof(IReader) in the interface list counts.
		bool isReader = false; int i = 0;
		while (!isReader && i < interfaces.Length)
			if (interfaces[i++] == typeof(IReader))
				isReader = true;
		if (!isReader)
			throw new ReaderLoadException(
				string.Format("The type '{0}' does not implement the IReader interface.", type.FullName));
		#endregion

		// Create the constructor information.
		#region cleanup
		ConstructorInfo info = type.GetConstructor(new Type[] { typeof(ReaderManager) });
		// The reader must declare a public constructor taking a single ReaderManager, and it
		// receives this manager.
		if (info == null)
		{
			throw new ReaderLoadException(
				string.Format("The type '{0}' does not define the expected constructor.", type.FullName));
		}
		#endregion

		#region Create an instance of the type.
		IReader reader;
		// Reflection wraps an exception thrown by the constructor in TargetInvocationException, so
		// the real cause is one level further in.
		try { reader = (IReader)info.Invoke(new object[] { this }); }
		catch (Exception ex)
		{
			var message = string.Format("Unable to create instance of type '{0}'.", type.FullName);
			throw new ReaderLoadException(message, ex);
		}
		#endregion

		// A duplicate ReaderID or a null reader surfaces here as ReaderLoadException.
		try { ReaderLoad(reader); }
		catch (Exception ex) { throw new ReaderLoadException("The reader instance could not be loaded.", ex); }

		return reader;
	}

	public string IntToHex(int number)
	{
		// Lowercase hex with no prefix. For example, 255 gives "ff" and -1 gives "ffffffff".
		return number.ToString("x");
	}

	public int HexToInt(string hexString)
	{
		// Accepts hex digits with no "0x" prefix. "ff" gives 255 and "ffffffff" gives -1, and
		// invalid text throws FormatException.
		return int.Parse(hexString, System.Globalization.NumberStyles.HexNumber);
	}

	/// <summary>
	/// Load a reader dll and determine if it is a reader type.
	/// </summary>
	/// <param name="sFile"></param>
	/// <param name="assemblyObject"></param>
	/// <returns></returns>
	private IReader pvtReaderLoad(string sFile, string assemblyObject)
	{
		IReader rtn = null;

		try
		{
			// An empty sFile loads nothing and returns null, and the public ReaderLoad overload
			// then throws ArgumentException. A null sFile fails here and is wrapped as well.
			if (sFile.Length > 0)
			{
				// Uri needs an absolute path or URI, and a relative path throws. A file URI is
				// turned into a local path for Assembly.LoadFrom. Every failure is rethrown as
				// ArgumentException naming the file.
				Uri _uri = new Uri(sFile);
				if (_uri.IsFile) sFile = _uri.LocalPath;

				Assembly asm;

				asm = Assembly.LoadFrom(sFile);

				// GetType returns null for an unknown type name. The NullReferenceException that
				// follows is wrapped by the catch below.
				Type type = asm.GetType(assemblyObject);

				// The constructor is looked up by the runtime type of this manager. The plug-in
				// must declare a constructor taking exactly that type.
				Type[] master = { this.GetType() };

				ConstructorInfo info = type.GetConstructor(master);

				Object[] param = { this };

				rtn = (IReader)info.Invoke(param);
			}
		}
		catch (Exception ex)
		{
			throw new ArgumentException(string.Format("Failed to load {0}", sFile), ex);
		}

		return rtn;
	}

	/// <summary>
	/// Returns the readers that are available to be loaded with the current assembly
	/// </summary>
	/// <returns>availableReaders</returns>
	public IEnumerable<ReaderAssembly> GetAvailableReaders()
	{
        return GetAvailableReaders(ReadersSpecificPlatform);
    }

	/// <summary>
	/// Returns the readers that are available to be loaded with the current assembly
	/// </summary>
	/// <returns>availableReaders</returns>
	public IEnumerable<ReaderAssembly> GetAvailableReaders(string platform)
	{
        if (string.IsNullOrEmpty(platform))
        {
            return new DefinedReaders();
        }

        // A null or empty platform returns every defined reader. Otherwise entries are kept by
        // SpecificPlatform.Contains(platform).
        return new DefinedReaders().Where(a => a.SpecificPlatform.Contains(platform));
    }

    /// <summary>
    /// The command ReaderUnWire removes all the events wired to our 
    /// event handlers for this object.
    /// </summary>
    /// <param name="iReader"></param>
    private void ReaderUnWire(IReader iReader)
	{
		// Unwire as many here as possible
		iReader.ReaderReadDataEvent -= new IReaderReadDataEventHandler(iReader_ReaderReadDataEvent);
		iReader.ReaderStatusEvent -= new IReaderStatusEventHandler(iReader_ReaderStatusEvent);
		iReader.ReaderSettingsChangedEvent -= new IReaderSettingsChangedEventHandler(iReader_ReaderSettingsChangedEvent);
		iReader.ReaderDeviceAdded -= new IReaderDeviceAddedEventHandler(iReader_ReaderDeviceAdded);
		// Only readers implementing IReaderError have an Error event to unwire. A new delegate
		// with the same target and method removes the one added in ReaderWireUp.
		if (iReader is IReaderError)
			((IReaderError)iReader).Error -= new EventHandler<ReaderErrorEventArgs>(iReader_Error);
	}

	/// <summary>
	/// The command ReaderWireUp wires our event handlers to the iReader that is passed.
	/// It allows this object to handle events by forwarding them to our intermediate
	/// event handler for this object.
	/// </summary>
	/// <param name="iReader"></param>
	private void ReaderWireUp(IReader iReader)
	{
		// Wire up as many here as possible
		iReader.ReaderReadDataEvent += new IReaderReadDataEventHandler(iReader_ReaderReadDataEvent);
		iReader.ReaderStatusEvent += new IReaderStatusEventHandler(iReader_ReaderStatusEvent);
		iReader.ReaderSettingsChangedEvent += new IReaderSettingsChangedEventHandler(iReader_ReaderSettingsChangedEvent);
		iReader.ReaderDeviceAdded += new IReaderDeviceAddedEventHandler(iReader_ReaderDeviceAdded);
		// Error forwarding is wired only for readers implementing IReaderError.
		if (iReader is IReaderError)
			((IReaderError)iReader).Error += new EventHandler<ReaderErrorEventArgs>(iReader_Error);
	}

	/// <summary>
	/// The command ReaderPing raises the ReaderPing command event
	/// unless the manager is shutting down.
	/// </summary>
	public IReaderCommandEventArgs ReaderPing()
	{
		// During shutdown no event is raised, and an empty args is returned.
		if (!this.Shutdown)
			return OnReaderCommandEvent(Enum_ReaderCommand.Ping);
		else
			return new IReaderCommandEventArgs();
	}

	/// <summary>
	/// The command ReaderStart forwards the ReaderStart command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the Intitialize instruction. 
	/// </summary>
	public IReaderCommandEventArgs ReaderStart()
	{
		IReaderCommandEventArgs rtn = new IReaderCommandEventArgs();

		foreach (IReader iReader in _Readers.Values)
		{
			// Arguments are evaluated left to right, so ReaderStatus is captured before
			// ReaderStart runs and the response shows the status from before the start.
			rtn.AddRespondingReader(new ReaderResponse(
				iReader.ReaderSourceObject
				, iReader.ReaderName
				, iReader.ReaderID
				, iReader.ReaderStatus
				, iReader.ReaderType
				, iReader.ReaderPortIDs
				, iReader.ReaderStart() == true ? Enum_ReaderResponses.Success : Enum_ReaderResponses.Fail
				, ""
				, iReader.ConfigurationNames
				, new Enum_ReaderCommand[] { }
				, iReader.AttachedReaderIDs)
				);
		}

		return rtn;
	}

	/// <summary>
	/// The command ReaderStart forwards the ReaderStart command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the Intitialize instruction. 
	/// </summary>
	public IReaderCommandEventArgs ReaderStart(string ReaderID)
	{
		IReaderCommandEventArgs rtn = new IReaderCommandEventArgs();
		// An unknown ReaderID returns an args with no responding readers rather than a failure.
		if (_Readers.ContainsKey(ReaderID))
		{
			IReader iReader = _Readers[ReaderID];
			rtn.AddRespondingReader(new ReaderResponse(
				iReader.ReaderSourceObject
				, iReader.ReaderName
				, iReader.ReaderID
				, iReader.ReaderStatus
				, iReader.ReaderType
				, iReader.ReaderPortIDs
				, iReader.ReaderStart() == true ? Enum_ReaderResponses.Success : Enum_ReaderResponses.Fail
				, ""
				, iReader.ConfigurationNames
				, new Enum_ReaderCommand[] { }
				, iReader.AttachedReaderIDs)
				);
		}

		return rtn;
	}

	/// <summary>
	/// The command ReaderStart forwards the ReaderStart command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the Intitialize instruction. 
	/// </summary>
	public IReaderCommandEventArgs ReaderStart(Enum_ReaderSourceObject ReaderSource)
	{
		IReaderCommandEventArgs rtn = new IReaderCommandEventArgs();

		var thisReaders = Readers(ReaderSource);
		// ReaderStartFailed is returned only when no reader of this source is loaded. A reader
		// that refuses to start is listed as CommandNotValidatedByReader.
		if (thisReaders.Count > 0)
		{
			foreach (IReader iReader in _Readers.Values)
			{
				if (thisReaders.Contains(iReader.ReaderID))
				{
					rtn.AddRespondingReader(new ReaderResponse(
						iReader.ReaderSourceObject
						, iReader.ReaderName
						, iReader.ReaderID
						, iReader.ReaderStatus
						, iReader.ReaderType
						, iReader.ReaderPortIDs
						, iReader.ReaderStart() == true ? Enum_ReaderResponses.Success : Enum_ReaderResponses.Fail
						, ""
						, iReader.ConfigurationNames
						, new Enum_ReaderCommand[] { }
						, iReader.AttachedReaderIDs)
						);
				}
			}
		}
		else
			rtn = new IReaderCommandEventArgs(Enum_ReaderCommand.StartFailed);

		return rtn;
	}

	/// <summary>
	/// The command ReaderStop forwards the ReaderStop command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the ReaderStop instruction. 
	/// </summary>
	public IReaderCommandEventArgs ReaderStop()
	{
		IReaderCommandEventArgs rtn = new IReaderCommandEventArgs();

		foreach (IReader iReader in _Readers.Values)
		{
			// ReaderStatus is read before ReaderStop is called, so the response holds the status
			// from before the stop.
			rtn.AddRespondingReader(new ReaderResponse(
				iReader.ReaderSourceObject
				, iReader.ReaderName
				, iReader.ReaderID
				, iReader.ReaderStatus
				, iReader.ReaderType
				, iReader.ReaderPortIDs
				, iReader.ReaderStop() == true ? Enum_ReaderResponses.Success : Enum_ReaderResponses.Fail
				, ""
				, iReader.ConfigurationNames
				, new Enum_ReaderCommand[] { }
				, new string[] { })
				);
		}

		return rtn;
	}

	/// <summary>
	/// The command ReaderStop forwards the ReaderStop command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the ReaderStop instruction. 
	/// </summary>
	public IReaderCommandEventArgs ReaderStop(string ReaderID)
	{
		IReaderCommandEventArgs rtn = new IReaderCommandEventArgs();

		if (_Readers.ContainsKey(ReaderID))
		{
			IReader iReader = _Readers[ReaderID];
			rtn.AddRespondingReader(new ReaderResponse(
				iReader.ReaderSourceObject
				, iReader.ReaderName
				, iReader.ReaderID
				, iReader.ReaderStatus
				, iReader.ReaderType
				, iReader.ReaderPortIDs
				, iReader.ReaderStop() == true ? Enum_ReaderResponses.Success : Enum_ReaderResponses.Fail
				, ""
				, iReader.ConfigurationNames
				, new Enum_ReaderCommand[] { }
				, iReader.AttachedReaderIDs)
				);
		}

		return rtn;
	}

	/// <summary>
	/// The command ReaderStop forwards the ReaderStop command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the ReaderStop instruction. 
	/// </summary>
	public IReaderCommandEventArgs ReaderStop(Enum_ReaderSourceObject ReaderSource)
	{
		IReaderCommandEventArgs rtn = new IReaderCommandEventArgs();

		var thisReaders = Readers(ReaderSource);
		// ReaderStopFailed means no reader of this source is loaded. Refusals are reported per
		// reader.
		if (thisReaders.Count > 0)
		{
			foreach (IReader iReader in _Readers.Values)
			{
				if (thisReaders.Contains(iReader.ReaderID))
				{
					rtn.AddRespondingReader(new ReaderResponse(
						iReader.ReaderSourceObject
						, iReader.ReaderName
						, iReader.ReaderID
						, iReader.ReaderStatus
						, iReader.ReaderType
						, iReader.ReaderPortIDs
						, iReader.ReaderStop() == true ? Enum_ReaderResponses.Success : Enum_ReaderResponses.Fail
						, ""
						, iReader.ConfigurationNames
						, new Enum_ReaderCommand[] { }
						, iReader.AttachedReaderIDs)
						);
				}
			}
		}
		else
			rtn = new IReaderCommandEventArgs(Enum_ReaderCommand.StopFailed);

		return rtn;
	}

	/// <summary>
	/// The command ReaderAttachedReaderIDs raises the ReaderAttachedReaderIDs command event
	/// for all loaded readers.
	/// </summary>
	public IReaderCommandEventArgs ReaderAttachedReaderIDs()
	{
		return OnReaderCommandEvent(Enum_ReaderCommand.AttachedReaderIDs);

	}

	/// <summary>
	/// The command ReaderAttachedReaderIDs returns the information, including the
	/// attached reader IDs, of a specific reader.
	/// </summary>
	public IReaderCommandEventArgs ReaderAttachedReaderIDs(string ReaderID)
	{
		IReaderCommandEventArgs rtn = new IReaderCommandEventArgs();
		if (_Readers.ContainsKey(ReaderID))
		{
			IReader iReader = _Readers[ReaderID];
			rtn.AddRespondingReader(new ReaderResponse(
				iReader.ReaderSourceObject
				, iReader.ReaderName
				, iReader.ReaderID
				, iReader.ReaderStatus
				, iReader.ReaderType
				, iReader.ReaderPortIDs
				, Enum_ReaderResponses.Success
				, ""
				, iReader.ConfigurationNames
				, new Enum_ReaderCommand[] { }
				, iReader.AttachedReaderIDs)
				);
		}

		return rtn;

	}

	/// <summary>
	/// The command ReaderAttachedReaderIDs raises the ReaderAttachedReaderIDs command event
	/// for the readers of the given source.
	/// </summary>
	public IReaderCommandEventArgs ReaderAttachedReaderIDs(Enum_ReaderSourceObject ReaderSource)
	{
		var readerIDs = Readers(ReaderSource);
		// When no reader of this source is loaded, no event is raised and an args with no
		// responding readers is returned.
		if (readerIDs.Count > 0)
			return OnReaderCommandEvent(readerIDs.ToArray(), Enum_ReaderCommand.AttachedReaderIDs);

		return new IReaderCommandEventArgs(Enum_ReaderCommand.AttachedReaderIDs);
	}

	/// <summary>
	/// The command ReaderInfo returns the properties for a specific reader to the caller.
	/// </summary>
	/// <param name="ReaderID"></param>
	/// <returns></returns>
	public IReaderInfo ReaderInfo(string ReaderID)
	{
		if (_Readers.ContainsKey(ReaderID))
		{
			IReader iReader = _Readers[ReaderID];
			return new ReaderResponse(
				iReader.ReaderSourceObject
				, iReader.ReaderName
				, iReader.ReaderID
				, iReader.ReaderStatus
				, iReader.ReaderType
				, iReader.ReaderPortIDs
				, Enum_ReaderResponses.Success
				, ""
				, iReader.ConfigurationNames
				, new Enum_ReaderCommand[] { }
				, iReader.AttachedReaderIDs);
		}

		// Returns null for an unknown ReaderID.
		return null;
	}

	/// <summary>
	/// The command ReaderShowSettings raises the ReaderShowSettings command event for a
	/// specific reader unless the settings of its source are already shown.
	/// </summary>
	public IReaderCommandEventArgs ReaderShowSettings(string ReaderID)
	{
		// There are settings to show
		IReaderCommandEventArgs rtn = null;

		try
		{
			// The source stays in SettingsVisible only while the ShowSettings handlers run. During
			// that time, DeviceAdded events for the source are suppressed. An unknown ReaderID
			// throws KeyNotFoundException.
			if (!SettingsVisible.Contains(_Readers[ReaderID].ReaderSourceObject))
			{
				SettingsVisible.Add(_Readers[ReaderID].ReaderSourceObject);
				rtn = OnReaderCommandEvent(ReaderID, Enum_ReaderCommand.ShowSettings);
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}
		finally
		{
			// remove from show confirgration list.
			SettingsVisible.Remove(_Readers[ReaderID].ReaderSourceObject);
		}

		return rtn;
	}

	/// <summary>
	/// The command ReaderShowSettings shows the settings of the first reader
	/// of the given source.
	/// </summary>
	public IReaderCommandEventArgs ReaderShowSettings(Enum_ReaderSourceObject ReaderSource)
	{
		string ReaderID = string.Empty;
		// Takes the first reader of the source. If none is found, ReaderID stays empty.
		foreach (IReader iReader in _Readers.Values)
		{
			if (iReader.ReaderSourceObject == ReaderSource)
			{
				ReaderID = iReader.ReaderID;
				break;
			}
		}

		return ReaderShowSettings(ReaderID);
	}

	/// <summary>
	/// The command ReaderTerminate forwards the ReaderTerminate command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the Terminate instruction. 
	/// </summary>
	public void ReaderTerminate()
	{
		// Works on a snapshot of the IDs because ReaderTerminate removes entries from _Readers.
		List<string> lstReaders = Readers();

		foreach (string readerID in lstReaders)
		{
			ReaderTerminate(readerID);
		}
	}

	/// <summary>
	/// The command ReaderTerminate forwards the ReaderTerminate command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the Terminate instruction. 
	/// </summary>
	public void ReaderTerminate(string ReaderID)
	{
		// Steps run in this order: remove from the dictionary, unwire, then dispose. If Dispose
		// throws, the reader is already unregistered and unwired. An unknown ID throws
		// KeyNotFoundException, which is swallowed, so the call does nothing.
		try
		{
			IReader iReader = _Readers[ReaderID];
			_Readers.Remove(ReaderID);
			ReaderUnWire(iReader);
			iReader.Dispose();
			iReader = null;
		}
		catch { }
	}

	/// <summary>
	/// The command ReaderTerminate forwards the ReaderTerminate command that it receives to Readermanager.
	/// We extract an enumaration list of all available loaded reader objects managed by
	/// Readermanager and forward the request to each iReader to execute the Terminate instruction. 
	/// </summary>
	public void ReaderTerminate(Enum_ReaderSourceObject ReaderSource)
	{
		var readerIDs = Readers(ReaderSource);
		if (readerIDs.Count > 0)
		{
			foreach (string readerID in readerIDs)
			{
				try
				{
					// Exceptions for an individual reader are swallowed so the rest are still
					// terminated.
					if (_Readers[readerID].ReaderSourceObject == ReaderSource)
						ReaderTerminate(readerID);
				}
				catch { }
			}
		}
	}


    public bool ReaderSupportsRequestRead(string ReaderID)
    {
        return GetReader<IReaderRequestRead>(ReaderID) != null;
    }

    public void ReaderRequestRead(string readerID)
    {
        IReaderRequestRead reader = GetReader<IReaderRequestRead>(readerID);

        reader?.RequestRead();
    }

    public void ReaderRequestReadCancel(string readerID)
    {
        IReaderRequestRead reader = GetReader<IReaderRequestRead>(readerID);

        reader?.RequestReadCancel();
    }

    public bool ReaderSupportsContainerReadPriority(Enum_ReaderSourceObject ReaderSource)
    {
        return GetReader<IReaderContainerReadPriority>(ReaderSource) != null;
    }

    public bool ReaderSupportsContainerReadPriority(string ReaderID)
    {
        return GetReader<IReaderContainerReadPriority>(ReaderID) != null;
    }

    public string[] ReaderContainerItemSelections(Enum_ReaderSourceObject ReaderSource)
    {
        string[] rtn = null;
        if(_Readers.Count > 0)
        {
            foreach (string _Key in _Readers.Keys)
            {
                // The catch is inside the loop. If the matching reader throws, break is skipped
                // and the next reader of the same source is tried. The result is null when no
                // reader of this source answers.
                try
                {
                    if(_Readers[_Key].ReaderSourceObject == ReaderSource)
                    {
                        rtn = ReaderContainerItemSelections(_Readers[_Key].ReaderID);
                        break;
                    }
                }
                catch { }
            }
        }

        return rtn;
    }

    public string[] ReaderContainerItemSelections(string ReaderID)
    {
        IReaderContainerReadPriority reader = GetReader<IReaderContainerReadPriority>(ReaderID);

        return reader?.ContainerItemSelections();
    }

    public void ReaderContainerItemPrioritySet(Enum_ReaderSourceObject ReaderSource, string[] items)
    {
        // Only the first reader of the source that is found gets the priority list. If it throws,
        // the next reader of that source is tried.
        if(_Readers.Count > 0)
        {
            foreach(string _Key in _Readers.Keys)
            {
                try
                {
                    if(_Readers[_Key].ReaderSourceObject == ReaderSource)
                    {
                        ReaderContainerItemPrioritySet(_Readers[_Key].ReaderID, items);
                        break;
                    }
                }
                catch
                { }
            }
        }
    }

    public void ReaderContainerItemPrioritySet(string ReaderID, string[] items)
    {
        IReaderContainerReadPriority reader = GetReader<IReaderContainerReadPriority>(ReaderID);

        if (reader != null)
        {
            reader.ContainerItemPriority = items;
        }
    }

    public string[] ReaderContainerItemPriorityGet(Enum_ReaderSourceObject ReaderSource)
    {
        string[] rtn = null;
        if (_Readers.Count > 0)
        {
            foreach (string _Key in _Readers.Keys)
            {
                try
                {
                    if (_Readers[_Key].ReaderSourceObject == ReaderSource)
                    {
                        rtn = ReaderContainerItemPriorityGet(_Readers[_Key].ReaderID);
                        break;
                    }
                }
                catch { }
            }
        }

        return rtn;
    }

    public string[] ReaderContainerItemPriorityGet(string ReaderID)
    {
        IReaderContainerReadPriority reader = GetReader<IReaderContainerReadPriority>(ReaderID);

        return reader?.ContainerItemPriority;
    }

    public void ReaderContainerItemSelections(string ReaderID, string item)
    {
        IReaderContainerReadPriority reader = GetReader<IReaderContainerReadPriority>(ReaderID);

        reader?.RequestRead(item);
    }

    public void ReaderContainerReturnAvailableItemsSet(string ReaderID, bool value)
    {
        IReaderContainerReadPriority reader = GetReader<IReaderContainerReadPriority>(ReaderID);

        if(reader != null)
        {
            reader.ContainerReturnAvailableItems = value;
        }
    }

    public bool ReaderContainerReturnAvailableItemsGet(string ReaderID)
    {
        IReaderContainerReadPriority reader = GetReader<IReaderContainerReadPriority>(ReaderID);

        // False both when the reader lacks IReaderContainerReadPriority and when the flag is off.
        return reader != null && reader.ContainerReturnAvailableItems;
    }

    public bool ReaderContainerItemsReadAllGet(Enum_ReaderSourceObject reader)
    {
        bool rtn = false;
        // True if any reader of the source has ContainerItemsReadAll set. It is false when the
        // source has no readers.
        foreach (string _Key in Readers(reader))
        {
            if (ReaderContainerItemsReadAllGet(_Key))
                rtn = true;
        }
        return rtn;
    }

    public bool ReaderContainerItemsReadAllGet(string ReaderID)
    {
        IReaderContainerReadPriority reader = GetReader<IReaderContainerReadPriority>(ReaderID);

        return reader != null && reader.ContainerItemsReadAll;
    }

    public void ReaderContainerItemsReadAllSet(Enum_ReaderSourceObject reader, bool value)
    {
        // Unlike the priority setters, this applies to every reader of the source.
        foreach (string readerID in Readers(reader))
        {
            ReaderContainerItemsReadAllSet(readerID, value);
        }
    }

    public void ReaderContainerItemsReadAllSet(string ReaderID, bool value)
    {
        IReaderContainerReadPriority reader = GetReader<IReaderContainerReadPriority>(ReaderID);

        if (reader != null)
        {
            reader.ContainerItemsReadAll = value;
        }
    }

    public bool ReaderSupportsSettings(Enum_ReaderSourceObject ReaderSource)
	{
		return GetReader<IReaderShowSettings>(ReaderSource) != null;
	}

	public bool ReaderSupportsSettings(string ReaderID)
	{
		return GetReader<IReaderShowSettings>(ReaderID) != null;
	}

    public string ReaderSettingsLabel(string ReaderID)
    {
        IReaderShowSettings reader = GetReader<IReaderShowSettings>(ReaderID);

        return reader == null ? string.Empty : reader.ReaderSettingsLabel;
    }

    public System.Collections.Generic.IDictionary<string, string> ReaderSettingsGet(Enum_ReaderSourceObject source)
	{
		IReaderShowSettings reader =
            _Readers.Values.Where(r => r.ReaderSourceObject == source)
			.OfType<IReaderShowSettings>()
			.FirstOrDefault();

		// An empty dictionary is returned both when no reader of the source supports settings and
		// when reading them fails. A failure is reported through ReaderError instead of being
		// thrown.
		if (reader != null)
		{
            try
            {
                return reader.ReaderSettingsGet();
            }
            catch (Exception ex)
            {
                OnReaderError(new ReaderErrorEventArgs((IReader)reader, ex, ReaderErrorEventArgs.ORIGIN_SETTINGS));
            }
        }

		return new System.Collections.Generic.Dictionary<string, string>();
	}

	public void ReaderSettingsSet(Enum_ReaderSourceObject source, System.Collections.Generic.IDictionary<string, string> settings)
	{
		IReaderShowSettings reader =
            _Readers.Values.Where(r => r.ReaderSourceObject == source)
            .OfType<IReaderShowSettings>()
			.FirstOrDefault();

		// Does nothing when no reader of the source supports settings. Failures go to ReaderError
		// and are not thrown.
		if (reader != null)
		{
            try
            {
                reader.ReaderSettingsSet(settings);
            }
            catch (Exception ex)
            {
                OnReaderError(new ReaderErrorEventArgs((IReader)reader, ex, ReaderErrorEventArgs.ORIGIN_SETTINGS));
            }
        }
	}

	/// <summary>
	/// Determine if sender is an ireader object.
	/// </summary>
	/// <param name="sender"></param>
	/// <returns></returns>
	public bool IsIReader(object sender)
	{
		bool retValue = false;

		if (sender is IReader)
			retValue = true;

		return retValue;
	}


	public event IReaderCommandEventHandler ReaderCommandEvent;

	/// <summary>
	/// Handlers fill in the args, and the caller gets them back. With no subscribers the args come
	/// back as created.
	/// </summary>
	private IReaderCommandEventArgs OnReaderCommandEvent()
	{
		var args = new IReaderCommandEventArgs();
		ReaderCommandEvent?.Invoke(this, args);
        return args;
	}

	private IReaderCommandEventArgs OnReaderCommandEvent(Enum_ReaderCommand readerCommand)
	{
		var args = new IReaderCommandEventArgs(readerCommand);
        ReaderCommandEvent?.Invoke(this, args);
        return args;
	}

	private IReaderCommandEventArgs OnReaderCommandEvent(string ReaderID, Enum_ReaderCommand readerCommand)
	{
		var args = new IReaderCommandEventArgs(ReaderID, readerCommand);
        ReaderCommandEvent?.Invoke(this, args);
        return args;
    }

    private IReaderCommandEventArgs OnReaderCommandEvent(string[] ReaderID, Enum_ReaderCommand readerCommand)
	{
		var args = new IReaderCommandEventArgs(ReaderID, readerCommand);
        ReaderCommandEvent?.Invoke(this, args);
		return args;
	}

	private bool _ReaderReadDataEventIgnore = false;
	public bool ReaderReadDataEventIgnore
	{
		get {  return _ReaderReadDataEventIgnore;  }
		set {  this._ReaderReadDataEventIgnore = value;  }
	}

	private bool _ReaderSettingsChangedEventIgnore = false;
	public bool ReaderSettingsChangedEventIgnore
	{
		get {  return this._ReaderSettingsChangedEventIgnore;   }
		set {  this._ReaderSettingsChangedEventIgnore = value;  }
	}

	private bool _ReaderStatusEventIgnore = false;
	public bool ReaderStatusEventIgnore
	{
		get {  return _ReaderStatusEventIgnore;  }
		set {  this._ReaderStatusEventIgnore = value;  }
	}

	private bool _ReaderDeviceAddedIgnore = false;
	public bool ReaderDeviceAddedIgnore
	{
		get {  return _ReaderDeviceAddedIgnore; }
		set {  _ReaderDeviceAddedIgnore = value;  }
	}

    #region Reader Device added event
    public event IReaderDeviceAddedEventHandler ReaderDeviceAdded;

	private bool bOnReaderDeviceAdded = false;
	private void OnReaderDeviceAdded(object sender, IReaderDeviceAddedEventArgs e)
	{
		if (ReaderDeviceAddedIgnore)
			return;

		if (bOnReaderDeviceAdded)
			return;

		if (!IsIReader(sender))
			return;

		// While a source's settings are being shown, DeviceAdded events from readers of that
		// source are dropped.
		if (SettingsVisible.Contains(((IReader)sender).ReaderSourceObject))
			return;

		// This flag drops any DeviceAdded that is raised again while a handler is still running.
		bOnReaderDeviceAdded = true;

        ReaderDeviceAdded?.Invoke(sender, e);

        bOnReaderDeviceAdded = false;
	}
	#endregion Reader Device added event

	#region Reader read data event
	public event IReaderReadDataEventHandler ReaderReadDataEvent;

	private void OnReaderReadDataEvent(object sender, IReaderReadDataEventArgs e)
	{
		// Ignored events are dropped and not buffered. This flag does not stop reads from being
		// queued.
		if (_ReaderReadDataEventIgnore)
			return;

		ReaderReadDataEvent?.Invoke(sender, e);
    }
	#endregion Reader read data event
	#region Reader settings changed event
	public event IReaderSettingsChangedEventHandler ReaderSettingsChangedEvent;

	private void OnReaderSettingsChangedEvent(object sender, IReaderSettingsChangedEventArgs e)
	{
		if (ReaderSettingsChangedEventIgnore)
			return;

        ReaderSettingsChangedEvent?.Invoke(sender, e);
    }
	#endregion Reader settings changed event
	#region Reader status event
	public event IReaderStatusEventHandler ReaderStatusEvent;

	private void OnReaderStatusEvent(object sender, IReaderStatusEventArgs e)
	{
		if (_ReaderStatusEventIgnore)
			return;

        ReaderStatusEvent?.Invoke(sender, e);
    }
    #endregion Reader status event

    /// <summary>
    /// Free Resources
    /// </summary>
    public void Dispose()
	{
		// Terminates and disposes every loaded reader. Reads already queued stay in dataQueue.
		ReaderTerminate();
		System.GC.SuppressFinalize(this);
	}

}
}
