using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: ComVisible(false)]
[assembly: CLSCompliant(true), Guid("79228018-E888-4dd3-BD2A-DA471138372E")]
[assembly: TypeLibVersion(4, 2)]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("4.2.0.5")]

[assembly: ReflectionPermission(SecurityAction.RequestMinimum)]

[assembly: InternalsVisibleTo("TagsTool")]
[assembly: InternalsVisibleTo("Elledor.Tags.Test")]
