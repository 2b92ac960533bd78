/*
 * Groups printer option values into one plain object of public fields with no logic, so a
 * serializer can write and read every member; fields left unset keep the language defaults of
 * zero, null or false.
 */
namespace dxp01sdk {
    public class PrinterOptionsValues {
        // data **MUST** be public for proper serialization
        public int _printerStatus;
        public int _portType;
        public string _printerAddress;
        public int _messageNumber;
        /// <summary>
        /// Unsigned, unlike the other integer fields.
        /// </summary>
        public uint _ribbonCode;
        public int _ribbonSequenceNumber;
        public int _ribbonRemaining;
        public string _printerModel;
        public string _printerSerialNumber;
        public int _duplex;
        public string _magstripe;
        public string _smartcard;
        /// <summary>
        /// Each resolution flag is a separate field, so several can be true at once.
        /// </summary>
        public bool _color300x300;
        public bool _color300x600;
        public bool _monochrome300x300;
        public bool _monochrome300x600;
        public bool _monochrome300x1200;
        public bool _topcoat300x300;
        public string _barcode;
        public string _laminator1;
        public string _laminator2;
        public string _firmwareNumber;
    } // End Class PrinterOptionsValues
} // End Naamespace dxp01sdk
