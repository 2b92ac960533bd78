using System.Collections.Generic;
using Elledor.App.Common.Validate;
using Elledor.Common.BadgePrinting;
using Xunit;

namespace Printing.Tests
{
    /// <summary>
    /// Smart-card encoding (CSmartCardEncoding) reaches PC/SC through 025's SmartcardManager (libpcsclite); no reader
    /// or card is here, so the automated encode of a person ends at the code's "present another card" result.
    /// </summary>
    public class EncodeTests
    {
        [Fact]
        public void AutomatedEncode_WithNoCardOnTheReader_AsksForAnotherCard()
        {
            CIBadgePrinting printing = new CIBadgePrinting { SupportIDDesigner = false };
            Assert.True(printing.SelectProject("Person Encoding"));
            Assert.True(printing.SelectBadge("Personnel"));
            CPrintData person = new CPrintData
            {
                TextData = new Dictionary<string, CTextData> { { "FirstName", new CTextData("Ann") } },
                ByteData = new Dictionary<string, CByteData> { { "Barcode", new CByteData("", "", new byte[] { 1, 2, 3 }) } }
            };

            short result = printing.ManagedPrintProcessData("", 1, 1, false, "Stand-in Reader 00 00", new List<CPrintData> { person }, null, true);

            Assert.Equal(-20110, result);
        }
    }
}
