/*
 * Turns parsed scanner reads into evacuee records and hands them to attached destinations through
 * the EvacueeScanned event. The base ScanHandler calls OnDestinationAttached and
 * OnDestinationDetached to wire destinations in and out, and calls OnDataParsed for each parse
 * result. Each result is sorted by result code and type into an EvacueeScannedEventArgs that
 * carries either an evacuee or an error caption and message. Reads that no parser recognised are
 * tried as a raw identity code of 1 to 15 characters. CurrentIncidentID and Settings are read
 * during the lookups, and failures inside the handlers are caught and reported in the args instead
 * of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using IDecode.PC;
using Elledor.App.evacTRAX;
using Elledor.App.evacTRAX.Data;
using Elledor.Common.Configuration;
using Elledor.Common.IDecode;
using Elledor.Common.ReadParsing;
using Elledor.Common.ScanHandling;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.Scanner.Reader;

namespace Elledor.App.evacTRAX.Scanning
{

    public sealed class EvacueeScanHandler : ScanHandler
    {
        
        /// <summary>
        /// Stays -1 until CurrentIncidentID is set, and is passed unchanged to every DataHelper
        /// lookup below.
        /// </summary>
        private int _incidentID = -1;

        /// <summary>
        /// Has no access modifier, so it is private; only destinations wired in through
        /// OnDestinationAttached subscribe to it.
        /// </summary>
        event EventHandler<EvacueeScannedEventArgs> EvacueeScanned;

        public EvacueeScanHandler()
        {
        }

        public EvacueeScanHandler(ReaderManager manager) : base(manager) { }

        public int CurrentIncidentID { get { return _incidentID; } set { _incidentID = value; } }

        
        public GenericSettings Settings { get; set; }

        /// <summary>
        /// Unregisters first, then shuts down, stops and disposes the reader manager. It finally
        /// clears the reference, so a second call skips the reader block.
        /// </summary>
        internal static void StopScanHandler(EvacueeScanHandler scanHandler)
        {
            if (scanHandler.IsRegistered)
                scanHandler.Unregister();
            if (scanHandler.ReaderManager != null)
            {
                scanHandler.ReaderManager.Shutdown = true;
                scanHandler.ReaderManager.ReaderStop();
                scanHandler.ReaderManager.Dispose();
                scanHandler.ReaderManager = null;
            }
        }
        
        /// <summary>
        /// Only IEvacueeScanDestination implementations get a handler; for any other destination
        /// this returns false to the base class and nothing is subscribed.
        /// </summary>
        protected override bool OnDestinationAttached(IScanDestination d)
        {
            var result = d is IEvacueeScanDestination;
            if (result)
                EvacueeScanned += ((IEvacueeScanDestination)d).EvacueeScanned;
            return result;
        }

        protected override bool OnDestinationDetached(IScanDestination d)
        {
            var result = d is IEvacueeScanDestination;
            if (result)
                EvacueeScanned -= ((IEvacueeScanDestination)d).EvacueeScanned;
            return result;
        }

        /// <summary>
        /// Raises the event at most once per result. It returns without raising for OK results of
        /// equipment, assignment, medical or FDIC2007 type, for NoParsersFound reads that
        /// HandleUnknownBarcode rejects, and for any result code not handled here.
        /// </summary>
        protected override void OnDataParsed(ReadParserResult result)
        {
            var args = new EvacueeScannedEventArgs();

            // This switch has no braces, so the else-if chain below belongs to this if.
            if (result.ResultCode == ReadParserResult.ParseCode.OK)
                switch (result.ResultType)
                {
                    case ReadParserResult.ParseType.EquipmentBarcode:
                    case ReadParserResult.ParseType.AssignmentBarcode:
                    case ReadParserResult.ParseType.MedicalBarcode:
                    case ReadParserResult.ParseType.FDIC2007:
                        // These barcode types are ignored here: no args are raised for them.
                        return;
                    case ReadParserResult.ParseType.CreditCard:
                        args.Evacuee = DataHelper.GetEvacueeInfo((IdTypeWrapper<stCCItems>)result.Result);
                        args.Evacuee.SaveSourceTriageValues();
                        break;
                    case ReadParserResult.ParseType.DriverLicense:
                        HandleDriversLicense(args, (IdTypeWrapper<stAllData>)result.Result);
                        break;
                    case ReadParserResult.ParseType.INSEmployeeAuthCard:
                        // No evacuee is set, so IsError is true for listeners.
                        args.ErrorCaption = "Unsupported ID Type";
                        args.ErrorMessage = "INS Employee Authorization cards are not currently supported.";
                        break;
                    case ReadParserResult.ParseType.MilitaryID:
                        args.Evacuee = DataHelper.GetEvacueeInfo((IdTypeWrapper<stDODItems>)result.Result);
                        args.Evacuee.SaveSourceTriageValues();
                        break;
                    case ReadParserResult.ParseType.PatientBarcode:
                        HandlePatientBarcode(args, new PatientWrapper((dynamic)result.Result));
                        break;
                    case ReadParserResult.ParseType.PersonnelBarcode:
                        HandlePersonnelBarcode(args, new PersonnelWrapper((dynamic)result.Result));
                        break;
                    // Leaves Evacuee null, so the event still fires and listeners see IsError as
                    // true.
                    default:
                        args.ErrorCaption = "Unrecognized Scan";
                        args.ErrorMessage = "The program does not recognize the item that was scanned.";
                        break;
                }
            else if (result.ResultCode == ReadParserResult.ParseCode.NoParsersFound)
            {
                // For NoParsersFound, Result holds the raw ReadParserInput, which is read back as
                // a string.
                if (HandleUnknownBarcode(args, ((ReadParserInput)result.Result).GetReadDataAsString()))
                {
                    // Returns right after firing so that control does not reach the shared
                    // FireEvacueeScanned call at the end and raise the event twice.
                    FireEvacueeScanned(args);
                    return;
                }
                return;
            }
            else if (result.ResultCode == ReadParserResult.ParseCode.InvalidBarcode)
            {
                // Types not listed below leave desc null, which string.Format renders as empty
                // text in the message.
                string desc = null;
                switch (result.ResultType)
                {
                    case ReadParserResult.ParseType.EquipmentBarcode:
                        desc = "equipment";
                        break;
                    case ReadParserResult.ParseType.AssignmentBarcode:
                        desc = "assignment";
                        break;
                    case ReadParserResult.ParseType.MedicalBarcode:
                        desc = "medical";
                        break;
                    case ReadParserResult.ParseType.FDIC2007:
                        desc = "FDIC2007";
                        break;
                    case ReadParserResult.ParseType.PatientBarcode:
                        desc = "patient";
                        break;
                    case ReadParserResult.ParseType.PersonnelBarcode:
                        desc = "personnel";
                        break;
                }
                args.ErrorCaption = "Invalid Barcode";
                args.ErrorMessage = string.Format("The {0} barcode that was scanned was invalid. Please see the log for details.", desc);
                // Builds the whole log entry in memory and emits it with one Trace.WriteLine:
                // timestamp, parse type, then each validation error indented four spaces on its
                // own line.
                using (var sw = new StringWriter())
                {
                    sw.Write(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                    sw.Write(": Invalid barcode scanned, type = '");
                    sw.Write(result.ResultType);
                    // An empty error array produces the one-line form of the entry.
                    if (result.ValidationErrors.Length < 1)
                    {
                        sw.WriteLine("', no more information available.");
                    }
                    else
                    {
                        sw.WriteLine("', errors follow...");
                        foreach (var e in result.ValidationErrors)
                        {
                            sw.Write("    ");
                            sw.WriteLine(e);
                        }
                    }
                    sw.Flush();
                    Trace.WriteLine(sw.ToString());
                }
            }
            else if (result.ResultCode == ReadParserResult.ParseCode.ParserException)
            {
                args.ErrorCaption = "Barcode Parsing Error";
                args.ErrorMessage = "There was an error while parsing the scanned item.";
                // Error stays null when the parser supplied none; IsError is still true because no
                // evacuee was built.
                if (result.Error != null)
                    args.Error = result.Error;
            }
            else return;
            FireEvacueeScanned(args);
        }

        /// <summary>
        /// Only args that carry an evacuee are marked as machine read; error-only args pass through
        /// unchanged.
        /// </summary>
        private void FireEvacueeScanned(EvacueeScannedEventArgs args)
        {
            if (args.Evacuee != null)
                args.Evacuee.IsMachineRead = true;
            OnScanEvent(EvacueeScanned, args);
        }

        /// <summary>
        /// If the lookup throws, the exception is traced and Evacuee stays null, so listeners get
        /// an error caption and the exception message.
        /// </summary>
        private void HandlePatientBarcode(EvacueeScannedEventArgs args, PatientWrapper barcode)
        {
            try
            {
                args.Evacuee = DataHelper.GetEvacueeInfo(_incidentID, barcode, Settings);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: Error handling patient barcode - {1}", DateTime.Now, ex));
                args.ErrorCaption = "Evacuee Scanning Error";
                args.ErrorMessage = ex.Message;
            }
        }

        private void HandlePersonnelBarcode(EvacueeScannedEventArgs args, PersonnelWrapper barcode)
        {
            try
            {
                // When no evacuee comes back for the identity code, one is built from the
                // barcode's own rank, names and birth date.
                args.Evacuee = DataHelper.CreateEvacueeInfo(_incidentID, barcode.IdentityCode, Settings);
                if (args.Evacuee == null)
                {
                    args.Evacuee = new EvacueeInfo();
                    args.Evacuee.InitializePii(null);
                    args.Evacuee.Rank = barcode.Rank;
                    args.Evacuee.Name.First = barcode.FirstName;
                    args.Evacuee.Name.Last = barcode.LastName;
                    // The wrapper returns null for a missing or out-of-range date, so the birth
                    // date is left unset in that case.
                    if (barcode.BirthDate.HasValue)
                        args.Evacuee.PersonPii.BirthDate = barcode.BirthDate.Value;
                }
                args.Evacuee.SaveSourceTriageValues();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: Error handling responder barcode - {1}", DateTime.Now, ex));
                args.ErrorCaption = "Evacuee Scanning Error";
                args.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Returns false only when the read is rejected by length. Once the lookup is attempted it
        /// returns true, even when it threw, so the error args still get raised.
        /// </summary>
        private bool HandleUnknownBarcode(EvacueeScannedEventArgs args, string barcode)
        {
            // For example, a 16-character read is dropped without any event, and so is an empty
            // one.
            if (barcode == null || barcode.Length < 1 || barcode.Length > 15)
                return false;
            try
            {
                args.Evacuee = DataHelper.CreateEvacueeInfo(_incidentID, barcode, Settings);
                if (args.Evacuee == null)
                {
                    // This fallback keeps the scanned string on a new evacuee when no existing
                    // record matched.
                    args.Evacuee = new EvacueeInfo(barcode);
                    args.Evacuee.InitializePii(null);
                }
                args.Evacuee.SaveSourceTriageValues();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: Error handling unknown barcode - {1}", DateTime.Now, ex));
                args.ErrorCaption = "Evacuee Scanning Error";
                args.ErrorMessage = ex.Message;
            }
            return true;
        }

        private void HandleDriversLicense(EvacueeScannedEventArgs args, IdTypeWrapper<stAllData> source)
        {
            // One connection and one transaction serve all three reference lookups. Opening them
            // happens outside the try, so a failure there propagates out of OnDataParsed instead
            // of being reported in args.
            var factory = new ConnectionFactory("Incident");
            var conn = factory.Open();
            var trans = conn.BeginTransaction();
            try
            {
                try
                {
                    var states = new ReferenceTable { Transaction = trans };
                    // Category 2 supplies states and category 1 supplies countries; both are passed
                    // positionally to GetEvacueeInfo.
                    states.FillByCategory((int)Enum_ReferenceCategory.State);
                    var countries = new ReferenceTable { Transaction = trans };
                    countries.FillByCategory((int)Enum_ReferenceCategory.Country);
                    // If Settings is null, this throws; the catch below turns that into an error
                    // message.
                    var genders = NamedID.GetGenders(Settings.ExternalGender, Settings.OrgID, trans);
                    args.Evacuee = DataHelper.GetEvacueeInfo(source, states, countries, genders);
                    args.Evacuee.SaveSourceTriageValues();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(string.Format("{0}: Error handling drivers license - {1}", DateTime.Now, ex));
                    args.ErrorCaption = "Evacuee Scanning Error";
                    args.ErrorMessage = ex.Message;
                }
            }
            finally
            {
                // The transaction is disposed without a commit and the connection is returned to
                // the factory, whether the lookups succeeded or failed.
                trans.Dispose();
                factory.ReturnConnection(conn);
            }
        }

    }

}
