// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go), which can't be had here.
// 028 (Command, FrmMain.Conduit.cs) imports the namespaces Northwoods.Go.Tools and Northwoods.Go.Xml but uses
// nothing from them; these empty internal markers only make the namespaces exist so the imports compile.
namespace Northwoods.Go.Tools
{
    internal static class NamespaceMarker
    {
    }
}

namespace Northwoods.Go.Xml
{
    internal static class NamespaceMarker
    {
    }
}
