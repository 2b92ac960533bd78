/*
 * Declares the identity and state a reader reports; every member is read-only except ReaderName.
 * ReaderResponse implements it as a snapshot.
 */
namespace Elledor.Scanner.Reader
{
	public interface IReaderInfo
	{
		Enum_ReaderSourceObject ReaderSourceObject{get;}
		string ReaderName { get; set; }
		string ReaderID{get;}
		Enum_ReaderStatus ReaderStatus{get;}
		Enum_ReaderType ReaderType { get; }
		string[] ReaderPortIDs { get; }
    string[] ConfigurationNames { get; }
    string[] AttachedReaderIDs { get; }
	}
}
