using System;
using System.Linq;
using System.Text;
using Elledor.App.Common.Barcode;
using Elledor.Common.IDecode;
using Elledor.Common.ReadParsing;
using Elledor.Common.ScanHandling;
using Elledor.Scanner.Reader;
using Elledor.Tags;
using Elledor.Tags.Parsing;
using Xunit;

namespace Scanning.Tests
{
    public class ScanningTests
    {
        /// <summary>
        /// The first and last names are given in lowercase, and the last name with spaces around
        /// it, so the read-back test can check trimming and upper-casing.
        /// </summary>
        static Personnel NewPersonnel()
        {
            return new Personnel
            {
                FirstName = "john",
                LastName = " doe ",
                IdentityCode = "P123",
                Organization = new Organization("US", "042", "FIRE DEPT", "TX", ResourceCategory.FireService),
            };
        }

        /// <summary>
        /// A new manager for each parse, holding only this parser. When the parser declines the
        /// input, the result is NoParsersFound.
        /// </summary>
        static ReadParserResult Parse(IReadParser parser, object data)
        {
            var mgr = new ReadParserManager();
            mgr.AddParser(parser, 1);
            return mgr.Parse(new ReadParserInput(0, string.Empty, data));
        }

        [Fact]
        public void Tag_written_is_read_back_by_TagParser()
        {
            byte[] bytes = Tag.Write(NewPersonnel());

            var result = Parse(new TagParser(), bytes);

            Assert.Equal(ReadParserResult.ParseCode.OK, result.ResultCode);
            Assert.Equal(ReadParserResult.ParseType.PersonnelBarcode, result.ResultType);
            var p = Assert.IsType<Personnel>(result.Result);
            Assert.Equal("DOE", p.LastName);   // identifiers are trimmed and upper-cased
            Assert.Equal("P123", p.IdentityCode);
        }

        [Fact]
        public void Qualification_metrics_keep_their_values_through_a_tag()
        {
            var p = NewPersonnel();
            p.Qualifications.Add(new Qualification("EMT", new[] { QMetric.Create(1, 0), QMetric.Create(2, 5), QMetric.Create(3, "B") }));

            var read = (Personnel)Parse(new TagParser(), Tag.Write(p)).Result;

            // Ordered by key because the order of the metrics read back is not asserted. The
            // values keep their types: the int 0 and 5 and the string "B", so a zero is not
            // dropped.
            Assert.Equal(new object[] { 0, 5, "B" }, read.Qualifications.Single().Metrics.OrderBy(m => m.Key).Select(m => m.Value));
        }

        [Fact]
        public void TagParser_leaves_data_without_tag_header_to_other_parsers()
        {
            var result = Parse(new TagParser(), Encoding.ASCII.GetBytes("NOT A TAG"));
            Assert.Equal(ReadParserResult.ParseCode.NoParsersFound, result.ResultCode);
        }

        [Fact]
        public void Each_barcode_kind_is_parsed_and_an_invalid_one_refused()
        {
            const char S = (char)0xF0;
            string v1 = (char)0xF1 + "P123" + S + "ORG1" + S + "EMS9" + S + "DOE" + S + "JOHN" + S + "CPT" + S + "FIRE DEPT";
            var r1 = Parse(new ElledorBarcodeReadParser(), v1);
            Assert.Equal(ReadParserResult.ParseType.PersonnelBarcode, r1.ResultType);
            Assert.Equal("DOE", ((IPersonnelBarcode)r1.Result).LastName);

            string v2 = new CBarcodePersonV2
            {
                ORGCountry = "US", ORGState = "TX", ORGType = "F", ORGID = "042", ORGName = "FIRE DEPT",
                PID = "P123", LastName = "DOE", FirstName = "JOHN", BCExpiresUTC = DateTime.UtcNow.AddYears(1),
            }.GenerateBarcode();
            Assert.StartsWith("ELLEDOR", v2);
            var r2 = Parse(new ElledorBarcodeReadParser(), v2);
            Assert.Equal(ReadParserResult.ParseCode.OK, r2.ResultCode);
            Assert.Equal(ReadParserResult.ParseType.PersonnelBarcode, r2.ResultType);
            Assert.Equal("P123", ((CBarcodePersonV2)r2.Result).PID);

            var cols = new[] { "P77", "JANE", "Q", "ROE", "CHIEF", "ACME", "1 MAIN", "", "AUSTIN", ",", "TX", " ", "78701", "US", "555", "556", "j@x" };
            // Every column gets its own terminator, including the empty one, so the field count
            // stays at 17.
            string fdic = "\x02\x02\x02" + string.Join("", Array.ConvertAll(cols, c => c + "\x03")) + "\x1A";
            var r3 = Parse(new ElledorBarcodeReadParser(), fdic);
            Assert.Equal(ReadParserResult.ParseType.FDIC2007, r3.ResultType);
            Assert.Equal("ROE", ((CBarcodeFDIC2007)r3.Result).LastName);

            // A v2 personnel barcode missing its required names is recognised but refused.
            string bad = v2.Replace("DOE", "").Replace("JOHN", "");
            var r4 = Parse(new ElledorBarcodeReadParser(), bad);
            Assert.Equal(ReadParserResult.ParseCode.InvalidBarcode, r4.ResultCode);
            Assert.NotEmpty(r4.ValidationErrors);
        }

        [Fact]
        public void An_empty_scan_is_left_to_other_parsers()
        {
            var result = Parse(new ElledorBarcodeReadParser(), "");
            Assert.Equal(ReadParserResult.ParseCode.NoParsersFound, result.ResultCode);
        }

        [Fact]
        public void A_scanned_equipment_barcode_longer_than_its_limit_fails_validation()
        {
            const char S = (char)0xF0;
            string v1 = (char)0xF2 + "E1" + S + "ORG1" + S + "ACME" + S + "X1" + S + "PUMP" + S + "1999" + S + "FIRE DEPT" + S + "EMT";
            var barcode = (ICBarcodeBase)Parse(new ElledorBarcodeReadParser(), v1).Result;
            // The limit is set on the parsed object, below the scanned length, and the validation
            // message quotes it.
            barcode.BarcodeLength = 40;

            System.Collections.Generic.IList<string> messages;
            Assert.False(barcode.ValidateData(out messages));
            Assert.Contains("Barcode Length Exceeds 40 Chars", messages);
        }

        /// <summary>
        /// Records the responder and unknown scans. ScanError rethrows so that an exception during
        /// scanning fails the test instead of being lost.
        /// </summary>
        class Destination : ICommonScanDestination
        {
            public ResponderWrapper Responder;
            public string Unknown;
            public string ScanDestinationID { get { return "test"; } }
            public bool IsAttached { get; set; }
            public void CompanyScanned(object sender, ScanEventArgs<Company> e) { }
            public void AssignmentScanned(object sender, ScanEventArgs<AssignmentWrapper> e) { }
            public void EquipmentScanned(object sender, ScanEventArgs<EquipmentWrapper> e) { }
            public void InvalidBarcodeScanned(object sender, InvalidBarcodeScannedEventArgs e) { }
            public void MedicalScanned(object sender, ScanEventArgs<MedicalWrapper> e) { }
            public void PatientScanned(object sender, ScanEventArgs<PatientWrapper> e) { }
            public void ResponderScanned(object sender, ScanEventArgs<ResponderWrapper> e) { Responder = e.ScanData; }
            public void ScanError(object sender, ScanEventArgs<Exception> e) { throw e.ScanData; }
            public void UnknownScanned(object sender, ScanEventArgs<string> e) { Unknown = e.ScanData; }
        }

        [Fact]
        public void ReaderManager_loads_reader_by_source_and_its_read_reaches_the_scan_destination()
        {
            var mgr = new ReaderManager();
            mgr.ReaderLoad(Enum_ReaderSourceObject.DAPDeviceBarcode);
            var handler = new CommonScanHandler { ReaderManager = mgr };
            handler.ParserManager.AddParser(new TagParser(), 1);
            handler.ParserManager.AddParser(new ElledorBarcodeReadParser(), 2);
            handler.Register();
            var dest = new Destination();
            Assert.True(handler.Attach(dest));

            var start = mgr.ReaderStart(Enum_ReaderSourceObject.DAPDeviceBarcode);
            Assert.Equal(Enum_ReaderResponses.Success, Assert.Single(start.RespondingReaders()).Response);

            var reader = mgr.GetReader<DapReader>();
            // Asserted right after Scan returns, so the test relies on the scan reaching the
            // destination before Scan returns.
            reader.Scan(Tag.Write(NewPersonnel()));
            Assert.NotNull(dest.Responder);
            Assert.Equal("DOE", dest.Responder.LastName);

            // Matches neither registered parser, so it arrives as the raw string through
            // UnknownScanned.
            reader.Scan(Encoding.ASCII.GetBytes("HELLO"));
            Assert.Equal("HELLO", dest.Unknown);
        }

        [Fact]
        public void Available_readers_are_found_beside_the_reader_core()
        {
            using (var cfg = new ReaderMgrConfiguration())
                Assert.Contains(cfg.AvailableReaders(), a => a.ReaderSource == Enum_ReaderSourceObject.DAPDeviceBarcode);
        }

        [Fact]
        public void ReaderStart_for_a_source_with_no_loaded_reader_fails()
        {
            // This manager has had no ReaderLoad, so no reader answers the start.
            var start = new ReaderManager().ReaderStart(Enum_ReaderSourceObject.PCSerial);
            Assert.Equal(Enum_ReaderCommand.StartFailed, start.ReaderCommand);
        }

        // AAMVA tracks: 1 state/city/name/address, 2 IIN/number/expiry YYMM/birth date,
        // 3 versions/postal code/class/restrictions/endorsements then sex/height/weight/hair/eyes.
        static readonly string DlTracks =
            "%TXAUSTIN^DOE$JOHN$Q^1 MAIN ST$APT 2^?" +
            ";6360151234567=271219900115?" +
            "%01" + "78701".PadRight(11) + "C " + new string(' ', 14) + "1511180BROBLU?";

        [Fact]
        public void Driver_licence_tracks_are_parsed_into_name_and_fields()
        {
            var checker = new IDecode.PC.Checker();
            // Setup returns 0 on success.
            Assert.Equal(0, checker.Setup(IDecodeManager.DEFAULT_FORMAT, IDecodeManager.DEFAULT_CARDTYPES));

            var result = Parse(new BasicIDReadParser(checker), DlTracks);

            Assert.Equal(ReadParserResult.ParseType.DriverLicense, result.ResultType);
            var dl = ((IdTypeWrapper<IDecode.PC.stAllData>)result.Result).WrappedValue;
            var name = new IDecodeName(dl.Name);
            Assert.Equal("DOE, JOHN Q", name.ToString("L, F M", null));
            Assert.Equal("TX", dl.Issuer);
            Assert.Equal("1234567", IDecodeManager.GetTextFromStInfo(dl.Id));
            Assert.Equal(new DateTime(1990, 1, 15), IDecodeManager.GetDateFromStInfo(dl.BirthDate));
            Assert.Equal(new DateTime(2027, 12, 31), IDecodeManager.GetDateFromStInfo(dl.ExpiryDate));
            Assert.Equal("M", IDecodeManager.GetTextFromStInfo(dl.Sex));
            Assert.Equal("1 MAIN ST", dl.MailAddress.Line1);
        }

        [Fact]
        public void Unlicensed_IDecode_sets_nothing_up_and_parses_no_card()
        {
            // Without a licence, Init leaves the status Unregistered, and a parser built without a
            // checker then recognises nothing.
            IDecodeManager.Init();
            Assert.Equal(IDecodeLicenseStatus.Unregistered, IDecodeManager.Instance.LicenseStatus);
            var result = Parse(new BasicIDReadParser(), DlTracks);
            Assert.Equal(ReadParserResult.ParseCode.NoParsersFound, result.ResultCode);
        }
    }
}
