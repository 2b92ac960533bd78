namespace dxp01sdk {
    /// <summary>
    /// Printer error report. Fields not filled in stay at their defaults: null for strings, zero
    /// for numbers.
    /// </summary>
    public class PrinterStatusValues {
        // data **MUST** be public for proper serialization
        public string _clientID;
        public int _windowsJobID;
        public int _printerJobID;
        public int _errorCode;
        public int _errorSeverity;
        public string _errorString;
        public string _printerData;
    } // End Class PrinterStatusValues
} // End Namespace dxp01sdk
