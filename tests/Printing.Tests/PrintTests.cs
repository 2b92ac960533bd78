using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.Common.BadgePrinting;
using Xunit;

namespace Printing.Tests
{
    /// <summary>
    /// Badge printing through CIBadgePrinting over the design folder of <see cref="Designs"/>: the IDs Plus control
    /// path (stand-in control) and the ID Designer path (IDDesignReader's spool file, taken by the stand-in spooler).
    /// </summary>
    public class PrintTests
    {
        // The design folder (and Mono's registry pointing at it) is set up before the code first reads the registry.
        public PrintTests() { Assert.True(Directory.Exists(Designs.Folder)); }

        /// <summary>
        /// One print record with only the First_Name and Last_Name text fields; the tests pick out
        /// records by these two values.
        /// </summary>
        private static CPrintData Record(string first, string last)
        {
            return new CPrintData
            {
                TextData = new Dictionary<string, CTextData> { { "First_Name", new CTextData(first) }, { "Last_Name", new CTextData(last) } }
            };
        }

        /// <summary>The 'D' records (record number, field index, value) of a spool file.</summary>
        private static List<string> DataRecords(string file)
        {
            // The first field of a spool record is its type. The rest are joined with '|', giving
            // strings such as "1|2|Lee" (record 1, field 2) that compare without regard to write
            // order.
            return Designs.SpoolRecords(file).Where(r => r[0] == "D").Select(r => string.Join("|", r.Skip(1))).ToList();
        }

        [Fact]
        public void PrintData_SpoolsEveryRecordsFieldsToTheIDsPlusControl()
        {
            // Single() below needs exactly one file in this folder, so a spool file left by an
            // earlier run fails the test.
            string spool = Path.Combine(Designs.Folder, "spool");
            CIBadgePrinting printing = new CIBadgePrinting();

            short result = printing.PrintData("IncidentRTag", "Front", "CardPrinter", 1, 1,
                new List<CPrintData> { Record("Ann", "Lee"), Record("Bob", "Ray") }, false);

            Assert.Equal(0, result);
            string text = File.ReadAllText(Directory.GetFiles(spool).Single());
            Assert.Contains("printer=CardPrinter;design=Front;data=IncidentRTag", text);
            // Carriage returns are stripped so the check holds for CRLF and LF line ends alike;
            // "--" separates the two records.
            Assert.Contains("First_Name=Ann\nLast_Name=Lee\n--\nFirst_Name=Bob\nLast_Name=Ray", text.Replace("\r", ""));
        }

        [Fact]
        public void PrintData_OnTheIDDesignerPath_SpoolsBothRecordsToTheSpooler()
        {
            // A fresh 8-character tag picks out this run's spool file among others in the shared
            // temp printed/ folder.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            CIBadgePrinting printing = new CIBadgePrinting(true);

            short result = printing.PrintData("IncidentRTag", "Front", "CardPrinter", 2, 1,
                new List<CPrintData> { Record("Ann", tag), Record("Bob", tag) }, false);

            Assert.Equal(0, result);
            // PrintData spools into the temp folder; the stand-in spooler moved the file to its printed/ folder.
            string file = Designs.Printed(Path.GetTempPath()).Single(f => DataRecords(f).Contains("1|2|" + tag));
            // Two records of two fields each give four D rows, numbered by record and then by
            // field. Sorting removes any dependence on write order.
            Assert.Equal(new[] { "1|1|Ann", "1|2|" + tag, "2|1|Bob", "2|2|" + tag }, DataRecords(file).OrderBy(d => d));
            Assert.Contains(Designs.SpoolRecords(file), r => r[0] == "O" && r[1] == "CardPrinter");
            Assert.Contains(Designs.SpoolRecords(file), r => r[0] == "N" && r[1] == "2");
            File.Delete(file);
        }

        [Fact]
        public void PrintData_AfterAProjectWithoutAFieldMap_StillPrintsAMappedProject()
        {
            // This project's design has no field map, so the first PrintData throws. The second
            // call shows that the failure leaves nothing behind that breaks a mapped project.
            Designs.Write("Visitors.BDB", 300, Designs.Header, new[] { "D", "Visitors" }, new[] { "F", "1", "First_Name", "Text" }, new[] { "h" });
            Designs.Write("Pass.BDX", 1221, Designs.Header, new[] { "N", "1", "0", "Visitors", "1", "F", "F", "P", "300" },
                new[] { "B", "1", "", "", "0", "0", "0", "line" }, new[] { "B", "1", "F", "1", "0", "1", "0" }, new[] { "h" });
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            CIBadgePrinting printing = new CIBadgePrinting(true);

            Assert.ThrowsAny<Exception>(() => printing.PrintData("Visitors", "Pass", "CardPrinter", 1, 1, new List<CPrintData> { Record("Ann", "Lee") }, false));

            Assert.Equal(0, printing.PrintData("IncidentRTag", "Front", "CardPrinter", 1, 1, new List<CPrintData> { Record("Bob", tag) }, false));
            File.Delete(Designs.Printed(Path.GetTempPath()).Single(f => DataRecords(f).Contains("1|2|" + tag)));
        }

        [Fact]
        public void PrintOutputFields_ReadBackUnderADayFirstCulture_KeepTheirDates()
        {
            // The culture is saved here and restored in finally, so a failure cannot leave en-GB
            // on this thread for other tests.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                CIBadgePrinting printing = new CIBadgePrinting(true);
                // If written in one date order and read in the other, 5 March would come back as 3
                // May. 13 March cannot be read month-first at all.
                string xml = printing.XmlWriteIPrintOutputFields(new CPrintOutputFields
                    { Fields = new[] { "First_Name" }, Issued = new DateTime(2024, 3, 5), Expires = new DateTime(2026, 3, 13) });
                CPrintOutputFields read = new CPrintOutputFields();
                printing.XmlRead(xml, (IPrintOutputFields)read);

                Assert.Equal(new DateTime(2024, 3, 5), read.Issued);
                Assert.Equal(new DateTime(2026, 3, 13), read.Expires);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void QuickPrint_WritesTheSpoolFileIntoTheGivenFolder_AndLeavesNoBuildFile()
        {
            string folder = Path.Combine(Designs.Base, "quick");
            Directory.CreateDirectory(folder);
            CIBadgePrinting printing = new CIBadgePrinting(true);

            short result = printing.QuickPrint("IncidentRTag", "Front", false, "Responders", 5, 1, false, "CardPrinter",
                new List<CPrintData> { Record("Ann", "Lee") }, folder);

            Assert.Equal(0, result);
            // GetFiles does not list subfolders, so an empty result means the spool file went to
            // printed/ and no build file was left.
            Assert.Empty(Directory.GetFiles(folder));
            List<string[]> records = Designs.SpoolRecords(Designs.Printed(folder).Single());
            // records[3] is the 'S' record, which carries the group name passed to QuickPrint.
            Assert.Equal(new[] { "H", "T", "P", "S", "N", "O", "C", "D", "D", "h" }, records.Select(r => r[0]));
            Assert.Equal("Responders", records[3][1]);
            // 5 is the record number passed to QuickPrint, so both fields of the one record are
            // numbered 5.
            Assert.Equal(new[] { "5|1|Ann", "5|2|Lee" }, DataRecords(Designs.Printed(folder).Single()).OrderBy(d => d));
        }

        [Fact]
        public void QuickPrint_OfAnUnknownDesign_WritesNothing()
        {
            string folder = Path.Combine(Designs.Base, "unknown");
            Directory.CreateDirectory(folder);

            short result = new CIBadgePrinting(true).QuickPrint("IncidentRTag", "Back", false, "", 1, 1, false, "CardPrinter",
                new List<CPrintData> { Record("Ann", "Lee") }, folder);

            // GetFileSystemEntries also counts folders, so an unknown design must fail with this
            // code before even printed/ is created.
            Assert.Equal(-20104, result);
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }
    }
}
