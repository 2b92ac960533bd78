/*
 * Holds one attached device's id together with the class, description, manufacturer and service
 * strings read from the registry. PCUSB keys its device maps by DevDevice.
 */
namespace Elledor.Scanner.Reader
{
    public class USBAttachedDevices
    {
        private string _DevDevice = string.Empty;
        private string _DevClass = string.Empty;
        private string _DevDescription = string.Empty;
        private string _DevMfg = string.Empty;
        private string _DevService = string.Empty;

        public USBAttachedDevices(string devDevice, string devClass, string devDescription, string devMfg, string devService)
        {
            _DevDevice = devDevice;
            _DevClass = devClass;
            _DevDescription = devDescription;
            _DevMfg = devMfg;
            _DevService = devService;
        }

        public string DevDevice { get { return _DevDevice; } }
        public string DevClass { get { return _DevClass; } }
        public string DevDescription { get { return _DevDescription; } }
        public string DevMfg { get { return _DevMfg; } }
        public string DevService { get { return _DevService; } }

        /// <summary>
        /// Builds a new instance from the same five strings. PCUSB stores these copies in its
        /// change-detection snapshot.
        /// </summary>
        public USBAttachedDevices Copy()
        {
            return new USBAttachedDevices(_DevDevice, _DevClass, _DevDescription, _DevMfg, _DevService);
        }
    }
}
