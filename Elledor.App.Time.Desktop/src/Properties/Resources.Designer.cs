using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Elledor.App.Time.Desktop.Properties {
	[DebuggerNonUserCode, CompilerGenerated, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resources {
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources() {
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager {
			get {
				if(object.ReferenceEquals(resourceMan, null)) {
					ResourceManager temp = new ResourceManager("Elledor.App.Time.Desktop.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static string ErrConfigRemoting {
			get {
				return ResourceManager.GetString("ErrConfigRemoting", resourceCulture);
			}
		}

		internal static string ErrRegKeyReadDeleted {
			get {
				return ResourceManager.GetString("ErrRegKeyReadDeleted", resourceCulture);
			}
		}

		internal static string ErrRegKeyReadNoRights {
			get {
				return ResourceManager.GetString("ErrRegKeyReadNoRights", resourceCulture);
			}
		}

		internal static string ErrRegKeyReadOnly {
			get {
				return ResourceManager.GetString("ErrRegKeyReadOnly", resourceCulture);
			}
		}

		internal static string ErrRegKeyReadPerms {
			get {
				return ResourceManager.GetString("ErrRegKeyReadPerms", resourceCulture);
			}
		}

		internal static string ErrRegKeyWritePerms {
			get {
				return ResourceManager.GetString("ErrRegKeyWritePerms", resourceCulture);
			}
		}

		internal static string ErrRegOpenKeyRead {
			get {
				return ResourceManager.GetString("ErrRegOpenKeyRead", resourceCulture);
			}
		}

		internal static string ErrRegOpenKeyWrite {
			get {
				return ResourceManager.GetString("ErrRegOpenKeyWrite", resourceCulture);
			}
		}

		internal static string ErrRegUnexpected {
			get {
				return ResourceManager.GetString("ErrRegUnexpected", resourceCulture);
			}
		}

		internal static string ErrTimeSvc {
			get {
				return ResourceManager.GetString("ErrTimeSvc", resourceCulture);
			}
		}

		internal static string ErrTimeSvcNotRunning {
			get {
				return ResourceManager.GetString("ErrTimeSvcNotRunning", resourceCulture);
			}
		}

		internal static string ErrTimeSvcNotStopped {
			get {
				return ResourceManager.GetString("ErrTimeSvcNotStopped", resourceCulture);
			}
		}

		internal static string ErrTimeSvcTO {
			get {
				return ResourceManager.GetString("ErrTimeSvcTO", resourceCulture);
			}
		}

		internal static string ErrTimeSvcWin32 {
			get {
				return ResourceManager.GetString("ErrTimeSvcWin32", resourceCulture);
			}
		}

		internal static System.Drawing.Icon MileRiaIcon {
			get {
				object obj = ResourceManager.GetObject("MileRiaIcon", resourceCulture);
				return (System.Drawing.Icon)obj;
			}
		}

		internal static string WrnRegUnexpectedType {
			get {
				return ResourceManager.GetString("WrnRegUnexpectedType", resourceCulture);
			}
		}
	}
}
