/*
 * Describes one reader from a "type name, assembly name" string and derives both the type part and
 * a .dll file name from it. MakePath looks for that file under a root folder and caches the full
 * path once the file is found. From then on AssemblyFile returns that path instead of the bare
 * file name. The reader categories come from the static source tests in DefinedReaders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Elledor.Scanner.Reader
{
  public class ReaderAssembly : IReaderAssembly
  {
    private readonly string typeName;
    private readonly ICollection<string> platforms;
    private readonly string description;
    private readonly Enum_ReaderSourceObject source;
    private readonly bool required;
    private string assemblyPath;

    public ReaderAssembly(
      string typeName,
      IEnumerable<string> platforms,
      string description,
      Enum_ReaderSourceObject source,
      bool required)
    {
      this.description = description;
      this.required = required;
      this.source = source;
      this.typeName = typeName;
      // An array, like those in DefinedReaders, is already an ICollection<string> and is kept as
      // is, so Add on SpecificPlatform throws. Other sequences are copied into a List, and null
      // throws ArgumentNullException.
      this.platforms = platforms is ICollection<string> ? (ICollection<string>)platforms : new List<string>(platforms);
    }

    public string MakePath(string rootPath)
    {
      // After one successful call AssemblyFile is already rooted, and Path.Combine returns it
      // unchanged, so later calls ignore rootPath.
      string path = Path.Combine(rootPath, AssemblyFile);

      Uri uri;
      if (Uri.TryCreate(path, UriKind.Absolute, out uri) && uri.IsFile)
        path = uri.LocalPath;

      // A missing file returns null and leaves any cached path unchanged.
      if (File.Exists(path))
        return assemblyPath = path;

      return null;
    }

    public string AssemblyFile
    {
      get
      {
        if (String.IsNullOrEmpty(assemblyPath))
        {
          // For "Elledor.Scanner.Reader.PCUSB, PCUSB" the asm group is "PCUSB", giving
          // "PCUSB.dll"; a type name without a comma gives an empty string.
          var m = Regex.Match(
            typeName,
            @"^[^,]+,\s*(?<asm>[^,]+)\s*(,|$)",
            RegexOptions.Compiled);

          if (!m.Success)
            return String.Empty;

          return m.Groups["asm"].Value + ".dll";
        }

        return assemblyPath;
      }
    }

    public string AssemblyObject
    {
      get
      {
        // Takes the text before the first comma, e.g. "Elledor.Scanner.Reader.PCUSB".
        var m = Regex.Match(
          typeName,
          @"^\s*(?<type>[^,]+)\s*(,|$)",
          RegexOptions.Compiled);

        if (!m.Success)
          return String.Empty;

        return m.Groups["type"].Value;
      }
    }

    public ICollection<string> SpecificPlatform
    {
      get { return platforms; }
    }

    public string Description
    {
      get { return description; }
    }

    public Enum_ReaderSourceObject ReaderSource
    {
      get { return source; }
    }

    public bool Required
    {
      get { return required; }
    }

    public string TypeName
    {
      get { return typeName; }
    }

    public bool IsSmartCardReader
    {
      get { return DefinedReaders.IsSmartCardSource(source); }
    }

    public bool IsBarcodeReader
    {
      get { return DefinedReaders.IsBarcodeSource(source); }
    }
  }
}
