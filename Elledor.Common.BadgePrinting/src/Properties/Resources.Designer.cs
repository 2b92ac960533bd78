//------------------------------------------------------------------------------
// The resources PrintSettingsControl and PrintConfigListViewItem use. Same shape as a Visual Studio
// strongly typed resource class; it reads Elledor.Common.BadgePrinting.Properties.Resources
// (Properties/Resources.resx).
//------------------------------------------------------------------------------

namespace Elledor.Common.BadgePrinting.Properties {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Elledor.Common.BadgePrinting.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;Choose a design&gt;.
        /// </summary>
        internal static string ItemChooseDesign {
            get {
                return ResourceManager.GetString("ItemChooseDesign", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;Choose a project&gt;.
        /// </summary>
        internal static string ItemChooseProject {
            get {
                return ResourceManager.GetString("ItemChooseProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;No designs&gt;.
        /// </summary>
        internal static string ItemNoDesigns {
            get {
                return ResourceManager.GetString("ItemNoDesigns", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;No printers&gt;.
        /// </summary>
        internal static string ItemNoPrinters {
            get {
                return ResourceManager.GetString("ItemNoPrinters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;No projects&gt;.
        /// </summary>
        internal static string ItemNoProjects {
            get {
                return ResourceManager.GetString("ItemNoProjects", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (none).
        /// </summary>
        internal static string StrNoDesign {
            get {
                return ResourceManager.GetString("StrNoDesign", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgDefaultConfig {
            get {
                object obj = ResourceManager.GetObject("ImgDefaultConfig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
