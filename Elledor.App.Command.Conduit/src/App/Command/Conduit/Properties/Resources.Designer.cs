namespace Elledor.App.Command.Conduit.Properties
{
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [CompilerGenerated]
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Elledor.App.Command.Conduit.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ErrAssignmentNotExist
        {
            get
            {
                return ResourceManager.GetString("ErrAssignmentNotExist", resourceCulture);
            }
        }

        internal static string ErrAssignmentNotMoved
        {
            get
            {
                return ResourceManager.GetString("ErrAssignmentNotMoved", resourceCulture);
            }
        }

        internal static string ErrAssignmentNotSaved
        {
            get
            {
                return ResourceManager.GetString("ErrAssignmentNotSaved", resourceCulture);
            }
        }

        internal static string ErrAttachIncidents
        {
            get
            {
                return ResourceManager.GetString("ErrAttachIncidents", resourceCulture);
            }
        }

        internal static string ErrConduitInitted
        {
            get
            {
                return ResourceManager.GetString("ErrConduitInitted", resourceCulture);
            }
        }

        internal static string ErrConduitManagerNotInited
        {
            get
            {
                return ResourceManager.GetString("ErrConduitManagerNotInited", resourceCulture);
            }
        }

        internal static string ErrDeviceNotFound
        {
            get
            {
                return ResourceManager.GetString("ErrDeviceNotFound", resourceCulture);
            }
        }

        internal static string ErrEquipmentMfgDate
        {
            get
            {
                return ResourceManager.GetString("ErrEquipmentMfgDate", resourceCulture);
            }
        }

        internal static string ErrEquipmentNotSaved
        {
            get
            {
                return ResourceManager.GetString("ErrEquipmentNotSaved", resourceCulture);
            }
        }

        internal static string ErrIncidentAssignmentNotFound
        {
            get
            {
                return ResourceManager.GetString("ErrIncidentAssignmentNotFound", resourceCulture);
            }
        }

        internal static string ErrIncidentDeviceNotFound
        {
            get
            {
                return ResourceManager.GetString("ErrIncidentDeviceNotFound", resourceCulture);
            }
        }

        internal static string ErrItemNotSaved
        {
            get
            {
                return ResourceManager.GetString("ErrItemNotSaved", resourceCulture);
            }
        }

        internal static string ErrMultipleIncidentDevices
        {
            get
            {
                return ResourceManager.GetString("ErrMultipleIncidentDevices", resourceCulture);
            }
        }

        internal static string ErrNoSubscribeSupport
        {
            get
            {
                return ResourceManager.GetString("ErrNoSubscribeSupport", resourceCulture);
            }
        }

        internal static string ErrPersonInfoInvalidType
        {
            get
            {
                return ResourceManager.GetString("ErrPersonInfoInvalidType", resourceCulture);
            }
        }

        internal static string ErrPersonNotSaved
        {
            get
            {
                return ResourceManager.GetString("ErrPersonNotSaved", resourceCulture);
            }
        }

        internal static string ErrResourcesEmptyMove
        {
            get
            {
                return ResourceManager.GetString("ErrResourcesEmptyMove", resourceCulture);
            }
        }

        internal static string ErrResourcesMoveCommit
        {
            get
            {
                return ResourceManager.GetString("ErrResourcesMoveCommit", resourceCulture);
            }
        }

        internal static string ErrSignalResponderNotInitted
        {
            get
            {
                return ResourceManager.GetString("ErrSignalResponderNotInitted", resourceCulture);
            }
        }

        internal static string ErrTeamMoveToCrew
        {
            get
            {
                return ResourceManager.GetString("ErrTeamMoveToCrew", resourceCulture);
            }
        }

        internal static string ErrTeamNewToCrew
        {
            get
            {
                return ResourceManager.GetString("ErrTeamNewToCrew", resourceCulture);
            }
        }

        internal static string ErrTeamNotSaved
        {
            get
            {
                return ResourceManager.GetString("ErrTeamNotSaved", resourceCulture);
            }
        }
    }
}
