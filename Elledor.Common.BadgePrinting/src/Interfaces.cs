/*
 * Contracts for managed print, where the print flow directs status updates and card actions.
 * IBadgePrintingManager answers, per project, whether encoding selection, managed print and card
 * identity apply. IManagedPrint runs a batch, returning a code or raising events.
 * IManagedPrintStatus receives progress for display. ICardIdentity and IEncodingSelection cover
 * identity checks and encoder choice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.Common.Mapping;

namespace Elledor.Common.BadgePrinting {
    /// <summary>
    /// None is the first member, so a default ProjectTypes value reads as None.
    /// </summary>
    public enum ProjectTypes { None, IDsPlus, IDCentre, SmartCard, FargoEncoder, DatacardEncoder }
    public interface IBadgePrintingManager : ICardIdentity, ISupportedOutput, ISupportedContent {

        ProjectTypes SelectedProjectType { get; }
        // Managed print can have specific encoding setups
        Boolean SupportsEncodingSelection(String sProject);
        List<String> EncodingSelections(String sProject);
        Boolean SelectEncoding(String sProject, String sEncoding);
        String SelectedEncoding(String sProject);
        List<String> EncoderSelections(String sProject);
        Boolean SelectEncoder(String sProject, String sEncoder);
        String SelectedEncoder(String sProject);
        List<FieldDefinition> FieldsOnEncoding(String sProject, String sEncoding);

        // Managed print is a type of process where directs the outcome of printing
        // regarding status updated and actions to perform
        Boolean SupportsManagedPrint(String sProject);
        /// <summary>
        /// The three overloads add, in turn, a parent Form and then an automated flag; each returns
        /// an Int16 result code.
        /// </summary>
        Int16 ManagedPrintProcessData(String sSpoolDescription, Int16 iStartingRecordNumber, Int16 iNumCopies,
            Boolean bForceDeleteRecordImages, String sDestinationPrinter, List<CPrintData> data);
        Int16 ManagedPrintProcessData(String sSpoolDescription, Int16 iStartingRecordNumber, Int16 iNumCopies,
            Boolean bForceDeleteRecordImages, String sDestinationPrinter, List<CPrintData> data, Form parentForm);
        Int16 ManagedPrintProcessData(String sSpoolDescription, Int16 iStartingRecordNumber, Int16 iNumCopies,
            Boolean bForceDeleteRecordImages, String sDestinationPrinter, List<CPrintData> data, Form parentForm,
            Boolean automated);

        Boolean SupportsCardIdentity(String sProject);
    }

    /// <summary>
    /// UpdateResultHandler and UpdateUxHandler give the handler shapes for the UpdateResult and
    /// UpdateUx events on IManagedPrint.
    /// </summary>
    public delegate void UpdateResultHandler(Object sender, UpdateResultEventArgs e);
    public delegate void UpdateUxHandler(Object sender, UpdateUxEventArgs e);
    public delegate void ValidityChangedEventHandler(Object sender, ValidityChangedEventArgs e);
    // Supports automating Managed Print
    public interface IManagedPrint {
        /// <summary>
        /// Reports through both the Int16 result and the errormsg text; because errormsg is an out
        /// parameter, the method must assign it on every normal return.
        /// </summary>
        Int16 ProcessData(Form parentForm, String sSpoolDescription,
            Int16 iStartingRecordNumber, Int16 iNumCopies,
            Boolean bForceDeleteRecordImages, String sDestinationPrinter,
            List<CPrintData> data, out String errormsg);
        Int16 ProcessData(Form parentForm, String sSpoolDescription, 
            Int16 iStartingRecordNumber, Int16 iNumCopies,
            Boolean bForceDeleteRecordImages, String sDestinationPrinter,
            List<CPrintData> data, out String errormsg, Boolean automated);
        String ManagedOptions { get; set; }

        // Event based interface
        void ProcessDataAsync(String sSpoolDescription, Int16 iStartingRecordNumber, Int16 iNumCopies,
            Boolean bForceDeleteRecordImages, String sDestinationPrinter, List<CPrintData> data,
            out String errormsg, Boolean automated);
        /// <summary>
        /// ProcessDataAsync returns void and gives back no Int16 result, unlike ProcessData.
        /// </summary>
        event UpdateResultHandler UpdateResult;
        event UpdateUxHandler UpdateUx;
    }
    // Provide an interface for status display & update during managed print
    public interface IManagedPrintStatus {
        /// <summary>
        /// These three properties are set-only: the print flow pushes values to the display, and
        /// the display is never read back through them.
        /// </summary>
        Int32 ManagedPrintRecordNumber { set; }
        String ManagedPrintCardIdentity { set; }
        String ManagedPrintCardStatus { set; }
        DialogResult ManagedPrintMessage(String message, MessageBoxButtons buttons);
        /// <summary>
        /// Receives the Int16 result code, so the display can act on the run's final outcome.
        /// </summary>
        void ManagedPrintDispose(Int16 result);
    }
    // Card Identity
    public interface ICardIdentity {
        String CardIdentity(CPrintData data);
        IIdentityEqualityComparer<Byte[]> CardIdentityPersonnelBarcodeComparer { get; set; }
        Boolean CardIdentityValidate { get; set; }
        String CardIdentityCurrent { get; }
        String CardIdentityNew { get; }
    }
    // Encoding selection
    public interface IEncodingSelection {
        /// <summary>
        /// The same queries as on IBadgePrintingManager, but with no project argument.
        /// </summary>
        List<String> EncodingSelections();
        Boolean SelectEncoding(String sEncoding);
        String SelectedEncoding();
        List<String> EncoderSelections();
        Boolean SelectEncoder(String sEncoder);
        String SelectedEncoder();
        List<FieldDefinition> FieldsOnEncoding(String sEncoding);
    }
}
