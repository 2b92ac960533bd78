/*
 * Turns parser results into typed notifications for attached destinations. Each successful parse
 * type is wrapped in its matching wrapper and raised through a private event. Unknown, invalid and
 * failed reads go to their own events. Only ICommonScanDestination implementations can attach, and
 * attaching subscribes their callbacks to every event, while detaching removes them. FDIC2007
 * person records are first converted into CBarcodePersonV2 and then reported as responder scans.
 */
using System;
using System.Text;

using Elledor.App.Common.Barcode;
using Elledor.Common.ReadParsing;
using Elledor.Tags;

namespace Elledor.Common.ScanHandling
{
	public class CommonScanHandler : ScanHandler
	{
		/// <summary>
		/// These events are private, so their only subscribers are the destinations wired up in
		/// OnDestinationAttached.
		/// </summary>
		private event ScanEventHandler<Company> CompanyScanned;
		private event ScanEventHandler<AssignmentWrapper> AssignmentScanned;
		private event ScanEventHandler<EquipmentWrapper> EquipmentScanned;
		private event ScanEventHandler<MedicalWrapper> MedicalScanned;
		private event ScanEventHandler<PatientWrapper> PatientScanned;
		private event ScanEventHandler<ResponderWrapper> ResponderScanned;
		private event ScanEventHandler<Exception> ScanError;
		private event ScanEventHandler<String> UnknownScanned;
		private event EventHandler<InvalidBarcodeScannedEventArgs> InvalidBarcodeScanned;

		protected override void OnDataParsed(ReadParserResult result)
		{
			// With no subscribers an event is null, and OnScanEvent then raises nothing.
			if (result.ResultCode == ReadParserResult.ParseCode.OK) {
				switch (result.ResultType) {
				case ReadParserResult.ParseType.Company:
					this.OnScanEvent(this.CompanyScanned, (Company)result.Result);
					break;
				case ReadParserResult.ParseType.PersonnelBarcode:
					this.OnScanEvent(this.ResponderScanned, new ResponderWrapper(result.Result));
					break;
				case ReadParserResult.ParseType.PatientBarcode:
					this.OnScanEvent(this.PatientScanned, new PatientWrapper(result.Result));
					break;
				case ReadParserResult.ParseType.EquipmentBarcode:
					this.OnScanEvent(this.EquipmentScanned, new EquipmentWrapper(result.Result));
					break;
				case ReadParserResult.ParseType.AssignmentBarcode:
					this.OnScanEvent(this.AssignmentScanned, new AssignmentWrapper(result.Result));
					break;
				case ReadParserResult.ParseType.MedicalBarcode:
					this.OnScanEvent(this.MedicalScanned, new MedicalWrapper(result.Result));
					break;
				// If the Result is not a CBarcodeFDIC2007, nothing is raised for this read.
				case ReadParserResult.ParseType.FDIC2007:
					{
						// Code to use CBarcodeFDIC2007 object to update the result
						// to a CBarcodePersonV2 object
						CBarcodeFDIC2007 dod = result.Result as CBarcodeFDIC2007;
						if (dod != null) {
							// ORGID is at most 10 characters of the zip followed by at most 5
							// characters of the trimmed company name. For example, zip
							// "123456789012" and name " Engine Co " give "1234567890" + "Engin" =
							// "1234567890Engin". If both are empty, it becomes "Empty".
							StringBuilder sbAssignID = new StringBuilder();

							if (!String.IsNullOrEmpty(dod.CompanyZip)) {
								// If the Zip is greater than 10, get the firs 10 digits.
								if (dod.CompanyZip.Length > 10) {
									sbAssignID.Append(dod.CompanyZip.Substring(0, 10));
								} else {
									sbAssignID.Append(dod.CompanyZip);
								}
							}

							if (!String.IsNullOrEmpty(dod.CompanyName) && dod.CompanyName.Trim().Length > 0) {
								// If the Name is greater than 5
								if (dod.CompanyName.Trim().Length > 5) {
									sbAssignID.Append(dod.CompanyName.Trim().Substring(0, 5));
								} else {
									sbAssignID.Append(dod.CompanyName.Trim());
								}
							}

							if (sbAssignID.Length == 0) {
								sbAssignID.Append("Empty");
							}

							// The converted record expires one year after the current UTC time,
							// and a blank company name becomes "Empty".
							CBarcodePersonV2 v2 = new CBarcodePersonV2() {
								BCExpiresUTC = DateTime.UtcNow.AddYears(1),
								FirstName = dod.FirstName,
								LastName = dod.LastName,
								ORGName = ((dod.CompanyName != null) && (dod.CompanyName.Trim().Length > 0)) ? dod.CompanyName.Trim() : "Empty",
								ORGID = sbAssignID.ToString(),
								ORGState = dod.CompanyState,
								ORGType = "F",
								PID = dod.PersonnelID,
								Rank = dod.Title,
							};

							// The result's Result is replaced with the converted record, so the
							// caller's result object now holds the CBarcodePersonV2.
							result.Result = v2;
							this.OnScanEvent(this.ResponderScanned, new ResponderWrapper(result.Result));
						}
					}
					break;
				default:
					// Parse types without a case here go to an overridable hook, which does
					// nothing in this class.
					this.OnUnhandledData(result);
					break;
				}
			} else if (result.ResultCode == ReadParserResult.ParseCode.NoParsersFound) {
				// For NoParsersFound, Result holds the original ReadParserInput, and its raw data
				// is reported as text.
				this.OnScanEvent(this.UnknownScanned, ((ReadParserInput)result.Result).GetReadDataAsString());
			} else if (result.ResultCode == ReadParserResult.ParseCode.InvalidBarcode) {
				this.OnScanEvent(this.InvalidBarcodeScanned, new InvalidBarcodeScannedEventArgs(result));
			} else if (result.ResultCode == ReadParserResult.ParseCode.ParserException && result.Error != null) {
				this.OnScanEvent(this.ScanError, result.Error);
			}
		}
		protected virtual void OnUnhandledData(ReadParserResult result) { }

		protected override Boolean OnDestinationAttached(IScanDestination d)
		{
			if (d is ICommonScanDestination) {
				// The base returns true and its result is ignored. Returning false from this
				// method makes Attach leave the destination unattached.
				base.OnDestinationAttached(d);
				ICommonScanDestination dest = (ICommonScanDestination)d;
				this.CompanyScanned += new ScanEventHandler<Company>(dest.CompanyScanned);
				this.ResponderScanned += new ScanEventHandler<ResponderWrapper>(dest.ResponderScanned);
				this.EquipmentScanned += new ScanEventHandler<EquipmentWrapper>(dest.EquipmentScanned);
				this.AssignmentScanned += new ScanEventHandler<AssignmentWrapper>(dest.AssignmentScanned);
				this.MedicalScanned += new ScanEventHandler<MedicalWrapper>(dest.MedicalScanned);
				this.PatientScanned += new ScanEventHandler<PatientWrapper>(dest.PatientScanned);
				this.UnknownScanned += new ScanEventHandler<String>(dest.UnknownScanned);
				this.ScanError += new ScanEventHandler<Exception>(dest.ScanError);
				this.InvalidBarcodeScanned += new EventHandler<InvalidBarcodeScannedEventArgs>(dest.InvalidBarcodeScanned);
				return true;
			}
			return false;
		}
		protected override Boolean OnDestinationDetached(IScanDestination d)
		{
			if (!(d is ICommonScanDestination)) {
				return false;
			}
			base.OnDestinationDetached(d);
			ICommonScanDestination dest = (ICommonScanDestination)d;
			// A freshly built delegate for the same target method compares equal to the one that
			// was added, so it removes that subscription.
			this.CompanyScanned -= new ScanEventHandler<Company>(dest.CompanyScanned);
			this.ResponderScanned -= new ScanEventHandler<ResponderWrapper>(dest.ResponderScanned);
			this.EquipmentScanned -= new ScanEventHandler<EquipmentWrapper>(dest.EquipmentScanned);
			this.AssignmentScanned -= new ScanEventHandler<AssignmentWrapper>(dest.AssignmentScanned);
			this.MedicalScanned -= new ScanEventHandler<MedicalWrapper>(dest.MedicalScanned);
			this.PatientScanned -= new ScanEventHandler<PatientWrapper>(dest.PatientScanned);
			this.UnknownScanned -= new ScanEventHandler<String>(dest.UnknownScanned);
			this.ScanError -= new ScanEventHandler<Exception>(dest.ScanError);
			this.InvalidBarcodeScanned -= new EventHandler<InvalidBarcodeScannedEventArgs>(dest.InvalidBarcodeScanned);
			return true;
		}
	}
}
