using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elledor.App.Common.Barcode;
using Elledor.App.evacTRAX;
using Elledor.App.evacTRAX.Forms;
using Elledor.Common.BadgePrinting;
using Elledor.Common.IDecode;
using Elledor.Tags;
using Elledor.UIControls.Windows.Forms;
using Printing.Tests;
using Xunit;

namespace EvacTrax.Tests
{
    /// <summary>Badge printing and scans from the main window.</summary>
    public partial class EvacTraxTests
    {
        /// <summary>
        /// The evacuee project IncidentPTag.BDB (fields 1 "First Name", 2 "Last Name", 3 "ID", the names IncidentPTag
        /// maps to) and its design Evacuee.BDX, in the test design folder (tests/Printing.Tests/Designs.cs), set up
        /// before anything reads the registry.
        /// </summary>
        static EvacTraxTests()
        {
            Designs.Write("IncidentPTag.BDB", 300, Designs.Header, new[] { "D", "IncidentPTag" },
                new[] { "F", "1", "First Name", "Text" }, new[] { "F", "2", "Last Name", "Text" }, new[] { "F", "3", "ID", "Text" }, new[] { "h" });
            Designs.Write("Evacuee.BDX", 1221, Designs.Header, new[] { "N", "1", "0", "IncidentPTag", "1", "F", "F", "P", "300" },
                new[] { "B", "1", "", "", "0", "0", "0", "line" }, new[] { "B", "1", "F", "1", "0", "1", "0" },
                new[] { "B", "1", "F", "2", "0", "2", "0" }, new[] { "B", "1", "F", "3", "0", "3", "0" }, new[] { "h" });
        }

        /// <summary>
        /// The data records ("record|field|value") of the spool file holding <paramref name="value"/>, among those the
        /// stand-in spooler took into the temp folder's printed/.
        /// </summary>
        private static string[] PrintedData(string value)
        {
            return Designs.Printed(Path.GetTempPath()).Select(f => Designs.SpoolRecords(f)
                    .Where(r => r[0] == "D").Select(r => string.Join("|", r.Skip(1))).OrderBy(d => d).ToArray())
                .FirstOrDefault(records => records.Any(r => r.EndsWith("|" + value))) ?? new string[0];
        }

        [Fact]
        public void BadgePrintedToTheCardPrinter()
        {
            string id = "PB" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            using (MainForm main = Start())
            {
                StartIncident(main, "Flood Print");
                // The organisation's triage priorities are external reference data (Get External Data brings them).
                if (Count("SELECT COUNT(*) FROM ExternalReference WHERE ReferenceCategoryID = 13 AND IsObsolete = 0 AND OrgTraxID = " + Program.Config.OrgID) == 0)
                    Scalar("INSERT INTO ExternalReference (ReferenceCategoryID, Code, Description, OrgTraxID, SortOrder, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES "
                        + "(13, '1', 'Immediate', " + Program.Config.OrgID + ", 1, 0, '" + Guid.NewGuid() + "', '2026-01-01 00:00:00', '2026-01-01 00:00:00', 'R')");
                Register(main, "Greta", "Holm", f =>
                {
                    Type(f, "_txtID", id);
                    // The tag on the badge needs a triage priority (Track tab).
                    f.SelectedTab = Elledor.App.evacTRAX.Controls.EvacueeInfoTab.Track;
                    Application.DoEvents();
                    ComboBox priority = Find<ComboBox>(f, "_cboPriority");
                    priority.SelectedIndex = priority.Items.Count - 1;
                });
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentTraxMedicalHistory h JOIN IncidentTrax t ON t.IncidentTraxID = h.IncidentTraxID "
                    + "JOIN TraxPerson p ON p.TraxID = t.TraxID WHERE p.IdentityCode = '" + id + "' AND h.TriagePriorityCode IS NOT NULL"));
                // The printer settings as the Options' Printers tab stores them: project, design and the CUPS queue.
                var config = (PrintConfig)Program.Config.PrintConfig;
                config.BadgeProject = "IncidentPTag";
                config.BadgeDesign = "Evacuee";
                config.BadgePrinter = "CardPrinter";
                Program.Config.Save();

                var list = Field<ListView>(main, "_lvwEvac");
                list.Items.Cast<ListViewItem>().First(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == id)).Selected = true;
                string state = null;
                var shown = new System.Collections.Generic.List<string>();
                OnDialog<PrintBadgeForm>(f =>
                {
                    // The dialog shows the saved design and printer.
                    state = Find<ComboBox>(f, "_cboDesign").Text + "|" + Find<ComboBox>(f, "_cboPrinter").Text;
                    int ticks = 0;
                    // Print; a failure shows a message and keeps the dialog open, which is then answered and cancelled.
                    Steps(() => { if (Find<Button>(f, "_btnPrint").Enabled) f.BeginInvoke(new Action(() => Click(f, "_btnPrint"))); return true; },
                        () =>
                        {
                            foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Visible && (d is MessageForm || d is ErrorForm)).ToList())
                            {
                                shown.Add(d.Text + (d is ErrorForm ? ": " + ((ErrorForm)d).DefaultDetail : ""));
                                d.Close();
                            }
                            if (f.Visible && ++ticks > 30) { f.Close(); f.Close(); }
                            return !f.Visible;
                        });
                });
                Click(main, "_btnPrint");

                Assert.Equal("Evacuee|CardPrinter", state);
                Assert.Empty(shown);
                Assert.Equal(new[] { "1|1|Greta", "1|2|Holm", "1|3|" + id }, PrintedData(id));
            }
        }

        private static void ReadBytes(MainForm main, byte[] data)
        {
            Elledor.Scanner.Reader.ReaderManager mgr = Field<EnvironmentConfig>(main, "_envConfig").ScanHandler.ReaderManager;
            var e = new Elledor.Scanner.Reader.IReaderReadDataEventArgs(data.Length, data, "PCUSB") { ReaderDataReturnType = Elledor.Scanner.Reader.Enum_ReaderDataReturnType.Binary };
            typeof(Elledor.Scanner.Reader.ReaderManager).GetMethod("iReader_ReaderReadDataEvent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(mgr, new object[] { null, e });
        }

        [Fact]
        public void TagAndBarcodeScansFillTheEvacueeForm_ADriverLicenceIsRefused()
        {
            const char S = (char)0xF0;
            // A patient tag as evacTRAX's badge dialog writes it (gender, triage and its time always set).
            byte[] tag = Tag.Write(new Patient
            {
                IdentityCode = "T100", FirstName = "IDA", LastName = "LUND", TriageTime = DateTime.UtcNow,
                Gender = new CodedGenderValue(Gender.Female, "Female"), Triage = new CodedTriageValue("R", "Red"),
            });
            string v1 = (char)0xF1 + "P123" + S + "ORG1" + S + "EMS9" + S + "DOE" + S + "JOHN" + S + "CPT" + S + "FIRE DEPT";
            string v2 = new CBarcodePersonV2
            {
                ORGCountry = "US", ORGState = "TX", ORGType = "F", ORGID = "042", ORGName = "FIRE DEPT",
                PID = "P456", LastName = "ROE", FirstName = "JANE", BCExpiresUTC = DateTime.UtcNow.AddYears(1),
            }.GenerateBarcode();
            // AAMVA tracks 1 and 2 as a magnetic-stripe reader sends them.
            string licence = "%TXAUSTIN^DAHL$KARL$Q^1 MAIN ST$APT 2^?;6360151234567=271219900115?";
            var seen = new System.Collections.Generic.List<string>();
            using (MainForm main = Start())
            {
                StartIncident(main, "Scan Drill");
                // The organisation's genders are the shipped Reference rows (ExternalGender off) until the form has closed.
                Program.Config.ExternalGender = false;
                Program.Config.Save();
                OnDialog<EvacueeForm>(f =>
                {
                    Func<string> fields = () => string.Join("|", new[] { "_txtID", "_txtFName", "_txtLName", "_cboGender" }.Select(n => f.Controls.Find(n, true)[0].Text));
                    var steps = new System.Collections.Generic.List<Func<bool>>();
                    foreach (Action read in new Action[] { () => ReadBytes(main, tag), () => Read(main, v1), () => Read(main, v2), () => Read(main, licence) })
                    {
                        string before = null;
                        int ticks = 0;
                        steps.Add(() => { before = fields(); ticks = 0; f.BeginInvoke(read); return true; });
                        // Each scan asks before it overwrites the new evacuee; the refused licence asks nothing.
                        steps.Add(() =>
                        {
                            MessageForm confirm = Application.OpenForms.OfType<MessageForm>().FirstOrDefault();
                            if (confirm != null) { seen.Add(confirm.Text); confirm.DialogResult = DialogResult.Yes; }
                            return confirm != null || ++ticks > 20;
                        });
                        steps.Add(() => { if (fields() == before && ++ticks < 30) return false; seen.Add(fields()); return true; });
                    }
                    steps.Add(() => { Type(f, "_txtID", "SCAN-1"); f.BeginInvoke(new Action(() => Click(f, "_btnFinish"))); return true; });
                    int wait = 0;
                    steps.Add(() => { if (f.Visible && ++wait > 30) Click(f, "_btnCancel"); return !f.Visible; });
                    Steps(steps.ToArray());
                });
                Click(main, "_btnRegister");
                Program.Config.ExternalGender = true;
                Program.Config.Save();

                // The tag fills the identity code, names and gender; the personnel barcodes (v1, v2) the names (they carry no
                // gender, so Female stays); the licence, which the unregistered decoder does not read, changes nothing and asks nothing.
                Assert.Equal("Confirm Overwrite;T100|IDA|LUND|Female;Confirm Overwrite;JOHN|DOE|Female;Confirm Overwrite;JANE|ROE|Female;JANE|ROE|Female",
                    string.Join(";", seen.Select(x => x.StartsWith("T100|") ? x : x.Substring(x.IndexOf('|') + 1))));
                Assert.Equal(IDecodeLicenseStatus.Unregistered, IDecodeManager.Instance.LicenseStatus);
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxPerson WHERE IdentityCode = 'SCAN-1' AND FirstName = 'JANE' AND LastName = 'ROE'"));
            }
        }
    }
}
