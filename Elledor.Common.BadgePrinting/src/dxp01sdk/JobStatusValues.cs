namespace dxp01sdk {
    /// <summary>
    /// Job progress record. Its three ID fields match those in PrinterStatusValues.
    /// </summary>
    public class JobStatusValues {
        // data **MUST** be public for proper serialization
        public string _clientID;
        public int _windowsJobID;
        public int _printerJobID;
        public string _jobState;
        public int _jobRestartCount;
    } // End JobStatusValues
} // End Namespace dxp01sdk
