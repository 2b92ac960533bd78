using System.Collections.Generic;

//*******************************************************************************
//********GLOBALS SECTION - OBJECT 254************
//*******************************************************************************
//H;3:05:03;04/26/2007;10:33:44PM;ADMIN;
//C;1;G1_DOB;NONE;D
//I;2;FGB3;Field2.ColumnWidth;3
//S;200
//P;1;FARGO;FARGO DTC400
//P;2;VERTIMARK;Vertimark VMSC-251
//P;3;RETRANSFER;Hitach - Retransfer
//P;4;NoPrinter40;No Printer 40
//P;5;OldRTSimulation;Old RT Simulation

namespace Elledor.Common.BadgePrinting.IDDesignReader
{
    /// <summary>
    /// This class has multiple uses.  It contains data that is common between multiple Designs 
    /// in a PrintFile, and it contains data that is unique per each Design in the PrintFile.
    /// </summary>
    internal class clsGlobals
    {
        #region Items
        //Standard Blob
        private clsFileInfo _clsFileInfo;
        /// <summary>
        /// Header from the "H" record; constants, INIs and printer groups are keyed by the number
        /// in the record's second field.
        /// </summary>
        internal clsFileInfo cFileInfo { get { return _clsFileInfo; } }

        //Global Blob
        private Dictionary<int, clsConstant> _Constants;//Global for the Project
        internal Dictionary<int, clsConstant> cConstants { get { return _Constants; } }

        private Dictionary<int, clsINI> _INIs;//Design Specific
        internal Dictionary<int, clsINI> cINIs { get { return _INIs; } }

        private Dictionary<int, clsPrinterGroup> _PrintGroups;//Design Specific
        internal Dictionary<int, clsPrinterGroup> cPrintGroups { get { return _PrintGroups; } }

        /// <summary>
        /// Special characters, keyed by their index
        /// </summary>
        private Dictionary<int, clsSpecialChar> _SpecialChars;//Global for the Project
        internal Dictionary<int, clsSpecialChar> cSpecialChars { get { return _SpecialChars; } }
        #endregion

        #region Constructor(s)
        /// <summary>
        /// The dictionaries are stored as passed, not copied; Init builds fresh ones for each call.
        /// </summary>
        internal clsGlobals(
            clsFileInfo inputclsFileInfo,
            Dictionary<int, clsConstant> inputDConstants,
            Dictionary<int, clsINI> inputDINIs,
            Dictionary<int, clsPrinterGroup> inputPrinterGroups,
            Dictionary<int, clsSpecialChar> inputclsSpecialChar)
        {
            _clsFileInfo = inputclsFileInfo;
            _Constants = inputDConstants;
            _INIs = inputDINIs;
            _PrintGroups = inputPrinterGroups;
            _SpecialChars = inputclsSpecialChar;
        }
        #endregion
    }
}
