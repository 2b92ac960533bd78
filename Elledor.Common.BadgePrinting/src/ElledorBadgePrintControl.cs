/*
 * Declares two contracts for badge output. IPrintControl runs a step-by-step session: select a
 * project and a badge, open output, add field data, then close output. Each step reports an Int16
 * code, and ReturnCodeDescription turns that code into text. IQuickPrint takes the same settings
 * and a list of records in a single call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elledor.Common.Mapping;
using Elledor.App.Common.Validate;

namespace Elledor.Common.BadgePrinting
{
    public interface IPrintControl
    {
        List<FieldDefinition> FieldsOnBadge(String sBadge);
        String RecordDescription(CPrintData data);
        Int16 shortSelectProject(String sProject);
        Int16 shortSelectBadge(String sBadge);
        Int16 shortOpenOutput(Boolean bOutputAsDesignerData, String sSpoolDescription,
            Int16 iStartingRecordNumber, Int16 iNumCopies, Boolean bForceDeleteRecordImages, String sDestinationPrinter);
        Int16 shortOpenOutput();
        Int16 shortAddData(String sFieldName, String sValue);
        Int16 shortAddData(String sFieldName, String sValue, Boolean CopyOfImageFiles);
        Int16 shortAddData(String sFieldName, String dataType, String dataFormat, String data);
        Int16 shortAddData(String sFieldName, String dataType, String dataFormat, String data, Boolean CopyOfImageFiles);
        Int16 shortAddData(String sFieldName, String dataType, String dataFormat, Byte[] data);
        Int16 shortCloseOutput();
        Int16 shortCloseOutput(String platform);
        /// <summary>
        /// Accepts a code from any of the Int16 members above, so a caller can show a reason
        /// without knowing the code table.
        /// </summary>
        String ReturnCodeDescription(Int16 error);
    }

    public interface IQuickPrint
    {
        /// <summary>
        /// Takes Int32 for the starting record and the copy count, where shortOpenOutput takes
        /// Int16 for the same settings.
        /// </summary>
        Int16 QuickPrint(
            String project, String design, Boolean bOutputAsDesignerData, String sSpoolDescription, 
            Int32 iStartingRecordNumber, Int32 iNumCopies, Boolean bForceDeleteRecordImages, String sDestinationPrinter,
            List<CPrintData> Data, String temporaryFileFolder);
    }
}
