/*
 * Printer contract for managed print: Init names the printer and the card reader, then card moves,
 * readiness and LCD queries follow. The extended form also moves a card to printing, waits on
 * printing and cancels it.
 */
using System;

namespace Elledor.Common.BadgePrinting {
    // Printer handling during managed print
    internal interface IManagedPrinterControl : IDisposable {
        void Init(String printerName, String SmartCardReaderName);
        Boolean PrinterCardInEncoder();
        void PrinterEjectCard();
        String PrinterLCDInfo();
        Boolean PrinterMoveCardToEncoder();
        Boolean PrinterMoveCardToReject();
        Boolean PrinterReady();
        String SelectedEncoder { get; set; }
    }
    internal interface IManagedPrinterControlExtended : IManagedPrinterControl, IDisposable {
        Boolean PrinterMoveCardToPrinting();
        Boolean PrinterWaitPrinting();
        void PrinterCancelPrinting();
    }
}
