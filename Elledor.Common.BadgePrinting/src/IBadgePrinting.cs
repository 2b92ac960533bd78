/*
 * Extends IPrintControl with a Boolean-returning form of the same session. The caller lists and
 * selects projects and badges, opens output, advances with NextRecord, then closes or cancels.
 * Accessors expose the selection, the record count, the field mapping and the data table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Elledor.App.Common.Validate;
using Elledor.Common.Mapping;
using System.Windows.Forms;
using Elledor.App.Common.Validate.Interfaces;
namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// An implementation must answer both the Int16-coded calls it inherits and the Boolean
    /// counterparts below.
    /// </summary>
    public interface IBadgePrinting : IPrintControl, Elledor.App.Common.Validate.Interfaces.ISupportedContent
    {
        // Supported Output
        Boolean SupportedOutput { get; }

        void Refresh();
        List<String> Projects();
        List<String> Printers();
        Boolean SelectProject(String sProject);
        List<String> Badges();
        Boolean SelectBadge(String sBadge);
        Boolean OpenOutput();
        Boolean NextRecord();
        // Spooling support
        Boolean OpenOutput(Boolean bOutputAsDesignerData, String sSpoolDescription, Int16 iStartingRecordNumber,
            Int16 iNumCopies, Boolean bForceDeleteRecordImages, String sDestinationPrinter);
        void CancelOutput();
        Boolean CloseOutput();
        Boolean SpoolerOpened();
        // Accessors
        String SelectedProject();
        String SelectedBadge();
        Int32 NumberOfRecords();
        CMappedFields MappedFields { get; }
        DataTable Table { get; }
    }
}
