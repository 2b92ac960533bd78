/*
 * Declares four reader events, and pairs each with a boolean Ignore property that implementers can
 * read and set separately.
 */
namespace Elledor.Scanner.Reader
{
	public interface IReaderEvents
	{
    event IReaderReadDataEventHandler ReaderReadDataEvent;
		bool ReaderReadDataEventIgnore{get;set;}

    event IReaderSettingsChangedEventHandler ReaderSettingsChangedEvent;
		bool ReaderSettingsChangedEventIgnore{get;set;}

		event IReaderStatusEventHandler ReaderStatusEvent;
		bool ReaderStatusEventIgnore{get;set;}

    event IReaderDeviceAddedEventHandler ReaderDeviceAdded;
		bool ReaderDeviceAddedIgnore{get;set;}
	}
}
