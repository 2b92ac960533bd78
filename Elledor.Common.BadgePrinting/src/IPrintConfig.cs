/*
 * One named print configuration holding printer, project, design, copies, starting record and
 * managed options; CopyPrintConfig takes these values from another instance.
 */
using System;

namespace Elledor.Common.BadgePrinting
{
    // Shared types between Config implementations
    public interface IPrintConfig
    {
        String PrintConfigName { get; set; }
        String BadgePrinter { get; set; }
        String BadgeProject { get; set; }
        String BadgeDesign { get; set; }
        Int32 Copies { get; set; }
        Int32 StartingRecordNumber { get; set; }
        String ManagedOptions { get; set; }
        void CopyPrintConfig(IPrintConfig config);
    }
}
