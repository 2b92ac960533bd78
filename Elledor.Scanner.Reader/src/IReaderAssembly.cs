/*
 * Describes one loadable reader definition, from its file and type names to its categories and
 * platforms; ReaderAssembly implements it.
 */
using System.Collections.Generic;

namespace Elledor.Scanner.Reader
{
	public interface IReaderAssembly
	{
    string AssemblyFile { get; }
    string AssemblyObject { get; }
    string Description { get; }
    Enum_ReaderSourceObject ReaderSource { get; }
    bool Required { get; }
    bool IsSmartCardReader { get; }
    bool IsBarcodeReader { get; }
    ICollection<string> SpecificPlatform { get; }
	}
}
