/*
 * Defines the contracts for objects that receive scan results. IScanDestination gives every
 * destination an ID and an attach flag. ICommonScanDestination adds one handler per kind of
 * scanned content, each taking a ScanEventArgs of the matching payload. It also has handlers for
 * invalid barcodes, for errors carried as exceptions, and for unrecognized content passed as a raw
 * string.
 */
using Elledor.Tags;

namespace Elledor.Common.ScanHandling
{
    public interface ICommonScanDestination : IScanDestination
    {
        void CompanyScanned(object sender, ScanEventArgs<Company> e);
        void AssignmentScanned(object sender, ScanEventArgs<AssignmentWrapper> e);
        void EquipmentScanned(object sender, ScanEventArgs<EquipmentWrapper> e);
        void InvalidBarcodeScanned(object sender, InvalidBarcodeScannedEventArgs e);
        void MedicalScanned(object sender, ScanEventArgs<MedicalWrapper> e);
        void PatientScanned(object sender, ScanEventArgs<PatientWrapper> e);
        void ResponderScanned(object sender, ScanEventArgs<ResponderWrapper> e);
        void ScanError(object sender, ScanEventArgs<System.Exception> e);
        void UnknownScanned(object sender, ScanEventArgs<string> e);
    }

    public interface IScanDestination
    {
        string ScanDestinationID { get; }
        bool IsAttached { get; set; }
    }
}
