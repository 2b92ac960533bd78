using System;
using System.Collections.Generic;

namespace Elledor.Scanner.Reader
{
  /// <summary>
  /// This interface exposes the configuration settings functions of the 
  /// IReaderMgr to the host application.  It is implemented by the IReaderMgr
  /// but not the IReaderMgrBase.
  /// </summary>
  public interface IReaderMgrConfiguration
  {
    /// <summary>
    /// Stays a plain string, like every member here, to keep within the WCF type restriction in the
    /// warning below.
    /// </summary>
    string ReadersSpecificPlatform { get; set; }
    bool ReadersSupportSmartCard { get; set; }
    /// <summary>
    /// Returns an array rather than a list so the result stays a simple serializable type.
    /// </summary>
    ReaderAssembly[] AvailableReaders();

    ///<summary>
    ///This function reads the reader settings XML file and configures
    ///the manager using its contents.
    ///</summary>
    ///<param name="fullfilename">the name of the file to read the readers configuration data from.</param>
    void ReadersConfigLoad(string fullfilename);
    ///<summary>
    ///This function saves the reader settings of the manager to an XML file.
    ///</summary>
    ///<param name="fullfilename">the name of the file to save the readers configuration data to.</param>
    void ReadersConfigSave(string fullfilename);
    /// <summary>
    /// Lists the readers currently enabled, each identified by its Enum_ReaderSourceObject value.
    /// </summary>
    List<Enum_ReaderSourceObject> ReadersEnabled { get; }
    /// <summary>
    /// Holds reader settings as string keys mapped to string values, the simple types the warning
    /// below allows across the interface.
    /// </summary>
    Dictionary<String, String> ReadersSettings { get; }

    //***************************WARNING*****************************************
    // The IReaderMgrBase object cannot be exposed to the outside world. We need
    // an interface object to expose only the desired properties.  This is due to
    // the strong form requirements of the Reader COM Interfaces and is due to 
    // our lack of total understanding of WCF interfaces.
    //
    // You can only return simple C# types such as int, string, bool and external
    // interfaces that already exist. For example, Size is a ref class that
    // cannot be exposed. If you expose the IList interface, you still must
    // adhere to the WCF type restriction.  
    //
    // Don't return any types that won't work in Scanner.  You will just cause
    // the entire Scanner assembly to throw a Serialization exception.
    //******************************************************************************

    ///<summary>
    ///This function shows the configuration settings dialog for the 
    ///reader indexed by 'reader'.
    ///</summary>
    ///<param name="reader">the designated reader.</param>
    void ReaderShowSettings(Enum_ReaderSourceObject reader);
    ///<summary> The ReaderEnable function Enables or disables
    /// the specifed reader</summary>
    /// <param name="reader">the reader</param>
    /// <param name="enabled">the value to set enabled to</param>
    void ReaderEnable(Enum_ReaderSourceObject reader, bool enabled);
    ///<summary> The ReaderReload function reloads the reader specified.
    /// NOTE: The reader must already be loaded.</summary>
    ///<param name="reader">the reader</param>
    void ReaderReload(Enum_ReaderSourceObject reader);

    ///<summary>This function starts manager event processing.</summary>
    void ReadersStart();
    ///<summary>This function stops manager event processing.</summary>
    void ReadersStop();
    ///<summary>Gets or sets the ShutDown variable.</summary>
    bool ShutDown { get; set; }

    ///<summary> Attaches a destination to the ReadersManager so that it can get events.</summary>
    void ReaderDestinationAttach(IReaderEventDestination destination);
    ///<summary> Detaches a destination from the ReadersManager so that it won't
    /// continue to receive events.</summary>
    void ReaderDestinationDetach(IReaderEventDestination destination);
    /// <summary>
    /// Returns the destination IDs of attached listeners, not the listener objects themselves, so
    /// only plain strings cross the interface. Detach relies on each destination ID being unique.
    /// </summary>
    string[] ReaderDestinationsAttached();

    /// <summary>
    /// Returns a value indicating whether or not this readers supports container read priority.
    /// </summary>
    bool ReaderSupportsContainerReadPriority(Enum_ReaderSourceObject reader);
    /// <summary>
    /// Returns a list of all possible selections.
    /// </summary>
    /// <returns>A list of the possible selections.</returns>
    string[] ReaderContainerItemSelections(Enum_ReaderSourceObject reader);
    /// <summary>
    /// This call persists the container item priorities between Scanner sessions.
    /// </summary>
    void ReaderContainerItemPrioritySet(Enum_ReaderSourceObject reader, string[] items);
    /// <summary>
    /// This call gets the saved values for the list of container item priorities.
    /// </summary>
    string[] ReaderContainerItemPriorityGet(Enum_ReaderSourceObject reader);

    /// <summary>
    /// Gets the value indicating whether or not to read all the items in the container.
    /// </summary>
    bool ReaderContainerItemsReadAllGet(Enum_ReaderSourceObject reader);
    /// <summary>
    /// Sets the value indicating whether or not to read all the items in the container.
    /// </summary>
    void ReaderContainerItemsReadAllSet(Enum_ReaderSourceObject reader, bool value);
  }
}
