using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Elledor.Common.ScanHandling;
using Elledor.Tags;
using Elledor.App.Command;
using Elledor.Common.Configuration;
using Elledor.App.Common.Barcode;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.Report.ReportObjects;
using Elledor.Scanner.Reader;
using Elledor.UIControls.Windows.Forms;
using Xunit;

namespace Command.Tests
{
    /// <summary>
    /// Options, export/import, reports, printing and scans, each run from FrmMain's own handlers behind
    /// the licence check (the program's startup method), on a fresh Incident database. The window is made once.
    /// </summary>
    [Collection("Main window")]
    public class MenuJobTests : IDisposable
    {
        /// <summary>The dialogs and reports a test left to the finalizer are finalized now, not all at once when the run ends.</summary>
        public void Dispose()
        {
            // Finalizers run on their own thread, and waiting makes them finish before the next
            // test starts.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// GetType returns null when the name is not found, and Scan would then fail with a
        /// NullReferenceException.
        /// </summary>
        private static readonly Type ProgramType = typeof(FrmMain).Assembly.GetType("Elledor.App.Command.Program");

        /// <summary>
        /// The program's one main window (started once per process, behind the licence check, by IncidentJobTests) with a
        /// new incident named <paramref name="name"/> started through File > New incident. One window for all classes:
        /// the conduit registers the first window that loads an incident, and the scan handler keeps it attached.
        /// </summary>
        private static FrmMain NewIncident(string name)
        {
            Printing.Tests.Designs.Folder.ToString(); // the design folder's registry key, before anything reads the registry
            return IncidentJobTests.NewIncident(name);
        }

        private static CommandSettings Settings { get { return (CommandSettings)ProgramSettings.Current; } }

        private static object Get(object o, string name) { return IncidentJobTests.Get(o, name); }

        private static object Call(object o, string name, params object[] args) { return IncidentJobTests.Call(o, name, args); }

        private static void Click(FrmMain main, string handler) { Call(main, handler, null, EventArgs.Empty); } // a menu click (sender not the form)

        /// <summary>Runs answer on the next visible form whose type is named typeName (e.g. a modal dialog).</summary>
        private static Timer OnDialog(string typeName, Action<Form> answer)
        {
            return IncidentJobTests.OnForm(f => f.GetType().Name == typeName, answer);
        }

        /// <summary>Closes a progress dialog once its worker is done; the text it showed last goes to status[0].</summary>
        private static void CloseWhenDone(Form progress, string[] status)
        {
            // The progress dialog is modal on this thread, so DoEvents is what lets its messages
            // run while the private flag is polled. Sleep keeps the loop from spinning. There is
            // no upper bound on the wait.
            while ((bool)Get(progress, "_inProgress")) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            // One more pass handles messages queued before the flag cleared, so the label read
            // below holds the final text.
            Application.DoEvents();
            status[0] = ((Label)Get(progress, "_lblProgress")).Text;
            progress.Close();
        }

        private static int IncidentID(FrmMain main) { return ((Incident)Get(main, "incident")).IncidentID; }

        [Fact]
        public void ExportedIncidentInEachFormatImportsBack()
        {
            FrmMain main = NewIncident("Export Me");
            Incident inc = (Incident)Get(main, "incident");
            foreach (string format in new[] { "BZip2", "GZip", "Uncompressed" })
            {
                string path = Path.Combine(Database.Dir, "export." + format);
                string[] status = new string[1];
                OnDialog("FrmExport", f =>
                {
                    PropertyInfo fmt = f.GetType().GetProperty("ExportFormat");
                    // The format string is parsed with the property's own enum type, so it must
                    // match a member name exactly or Enum.Parse throws ArgumentException.
                    fmt.SetValue(f, Enum.Parse(fmt.PropertyType, format));
                    ((SaveFileDialog)Get(f, "_dlgSelectPath")).FileName = path;
                    ((TextBox)Get(f, "_txtExportPath")).Text = path;
                    ((ListView)Get(f, "_lvIncidents")).Items.Cast<ListViewItem>()
                        .First(i => (int)i.Tag == inc.IncidentID).Selected = true;
                    // The progress watcher is armed from inside the export dialog, before the save
                    // that shows the progress dialog.
                    OnDialog("FrmExportProgress", p => CloseWhenDone(p, status));
                    Call(f, "OnSaveClicked");
                    f.Close();
                });
                // The assertion after this relies on the menu handler returning only after the
                // export dialog has closed and status[0] has been filled.
                Click(main, "exportToolStripMenuItem_Click");
                Assert.Equal("Export to '" + Path.GetFileName(path) + "' completed successfully!", status[0]);
                byte first = File.ReadAllBytes(path)[0];
                Assert.Equal(format == "BZip2" ? 0x42 : format == "GZip" ? 0x1f : first, first);
                // An uncompressed export must not begin with either compressed signature.
                Assert.False(format == "Uncompressed" && (first == 0x42 || first == 0x1f));

                // The incident is renamed in the database; importing the file restores its name (rows match by RowID).
                var table = new IncidentTable();
                // table[0] throws if no row has this key.
                table.FillByPk(inc.IncidentID);
                table[0].Name = "Renamed";
                table.Update();
                OnDialog("FrmImport", f =>
                {
                    ((TextBox)Get(f, "_txtImportPath")).Text = path;
                    OnDialog("FrmImportProgress", p => CloseWhenDone(p, status));
                    Call(f, "OnSaveClicked");
                    f.Close();
                });
                Click(main, "importToolStripMenuItem_Click");
                Assert.Equal("Data was imported successfully from '" + Path.GetFileName(path) + "'!", status[0]);
                table = new IncidentTable();
                table.FillByPk(inc.IncidentID);
                Assert.Equal("Export Me", table[0].Name);
            }
        }

        [Fact]
        public void OptionsScannerBoxRestartsReaderAndPrintingAndTimeTabsSave()
        {
            FrmMain main = NewIncident("Options Scanners");
            // Each flag starts at the value its assertion rejects, so the test fails if the dialog
            // never ran.
            bool usbOn = false, usbOff = true;
            string[] outputs = null;
            Control time = null;
            OnDialog("FrmOptions", f =>
            {
                // Ticking the USB box loads and starts the reader (the setting follows only when that worked); unticking stops it.
                var usb = (CheckBox)Get(f, "cbUseUSBReader");
                usb.Checked = true;
                // The setting is read straight after each tick, so the check handler must act
                // before returning.
                usbOn = Settings.UseUSBReader;
                usb.Checked = false;
                usbOff = Settings.UseUSBReader;
                ((Form)f).GetType().GetProperty("SelectedTab").SetValue(f, Enum.Parse(typeof(FrmOptions).GetProperty("SelectedTab").PropertyType, "Time"));
                time = (Control)Get(f, "_ctrlTimeSettings");
                var output = (ComboBox)Get(f, "cboOutputType");
                outputs = output.Items.Cast<string>().ToArray();
                output.SelectedItem = "Print";
                f.DialogResult = DialogResult.OK;
            });
            Settings.OutputType = null;
            Click(main, "_mitemFileOptions_Click");
            Assert.True(usbOn);
            Assert.False(usbOff);
            Assert.True(time.Visible); // the time settings control (WinTime) is built and shown on its tab
            Assert.Equal(new[] { "Print" }, outputs); // Encode only with a smart-card licence
            Assert.Equal("Print", Settings.OutputType);
        }

        [Fact]
        public void AssignRemotesAttachesDeviceIncidentAndSignalFromAnotherProcessShowsItsLogEntry()
        {
            FrmMain main = NewIncident("Remotes");
            // An incident another device (a handheld) started in the database.
            int deviceId;
            Incident remote = new IncidentTable().StartIncident("Handheld Fire", "H1", Enum_ApplicationCode.FIRETRAX, DateTime.Now, false, int.MinValue,
                Settings.OrgID, "HANDHELD-1", "Handheld 1", false, out deviceId, int.MinValue);
            string[] listed = null;
            Timer answer = OnDialog("FrmDeviceIncidents", f =>
            {
                var list = (ListView)Get(f, "lvDeviceIncidents");
                listed = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "/" + i.SubItems[3].Text).ToArray();
                foreach (ListViewItem item in list.Items) item.Checked = item.SubItems[1].Text == "HANDHELD-1";
                f.DialogResult = DialogResult.OK;
            });
            Click(main, "assignRemotesToolStripMenuItem_Click");
            IncidentJobTests.Pump(2000);
            // Disposing the timer keeps it from answering a FrmDeviceIncidents that a later test
            // opens.
            Stop(answer);
            Assert.Contains("HANDHELD-1/Handheld Fire", listed);
            // Exactly one active link from the handheld's incident to the window's incident.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLink WHERE IncidentID = {0} AND ParentIncidentID = {1} AND IsActive = 1", remote.IncidentID, IncidentID(main)));

            // The handheld's data reaches the database (as CommandServer stores it); another process (a small remoting
            // client run by Mono's csharp) signals Command's CommandReceiver (Command.exe.config: tcp 127.0.0.1:9262).
            object type = IncidentJobTests.Scalar("SELECT TypeCode FROM IncidentLog WHERE IncidentID = " + IncidentID(main));
            IncidentJobTests.Exec("INSERT INTO IncidentLog (Entry, TypeCode, IncidentID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@e, @t, @i, @row, @now, @now, 'R')",
                "@e", "Handheld crew entered", "@t", type, "@i", remote.IncidentID, "@row", Guid.NewGuid().ToString(), "@now", DateTime.UtcNow.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss"));
            string script = Path.Combine(Database.Dir, "signal.cs");
            // The script prints "signalled" only if Signal() returned without throwing.
            File.WriteAllText(script, "((Elledor.App.Command.Remoting.ISignaler)Activator.GetObject(typeof(Elledor.App.Command.Remoting.ISignaler),"
                + " \"tcp://127.0.0.1:9262/CommandReceiver.rem\")).Signal(); Console.WriteLine(\"signalled\");");
            string dll = Path.Combine(Path.GetDirectoryName(typeof(FrmMain).Assembly.Location), "Elledor.App.Command.Remoting.dll");
            // Redirecting the output streams requires UseShellExecute to be false.
            var client = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("csharp", "-r:System.Runtime.Remoting -r:\"" + dll + "\" \"" + script + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Both streams are joined, so any error text from the client shows up in the failed
            // equality below.
            string output = client.StandardOutput.ReadToEnd() + client.StandardError.ReadToEnd();
            client.WaitForExit();
            Assert.Equal("signalled", output.Trim());
            var log = (ListView)Get(main, "lvLog");
            bool shown = false;
            // At most 100 rounds of 100 ms, about 10 s, before giving up.
            for (int i = 0; i < 100 && !shown; i++)
            {
                IncidentJobTests.Pump(100);
                // The entry may sit in any column of the log list.
                shown = log.Items.Cast<ListViewItem>().Any(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(sub => sub.Text == "Handheld crew entered"));
            }
            Assert.True(shown);
        }

        [Fact]
        public void IdentityVerificationAndPivReportsShowDatabaseTablesInReportViewer()
        {
            FrmMain main = NewIncident("Report Me");
            foreach (string handler in new[] { "identityVerifyToolStripMenuItem_Click", "pivToolStripMenuItem_Click" })
            {
                // Left null unless the report window opened, which Assert.NotNull checks.
                Microsoft.Reporting.WinForms.LocalReport report = null;
                OnDialog("CommandReport", f =>
                {
                    report = ((Microsoft.Reporting.WinForms.ReportViewer)Get(f, "reportViewer1")).LocalReport;
                    f.Close();
                });
                Click(main, handler);
                Assert.NotNull(report);
                Assert.NotEmpty(report.DataSources);
                Assert.All(report.DataSources, d => Assert.IsAssignableFrom<System.Data.DataTable>(d.Value));
            }
        }

        [Fact]
        public void OptionsOrganisationIsSavedAndEnablesIncidentMenus()
        {
            FrmMain main = NewIncident("Options");
            int orgId = Settings.OrgID;
            OnDialog("FrmOptions", f =>
            {
                var org = (OrgInfoControl)Get(f, "_ctrlOrgInfo");
                org.OrgName = "Test Fire Dept";
                org.OrgCode = "042";
                org.OrgCountry = "US";
                org.OrgState = "TX";
                org.OrgType = "F";
                f.DialogResult = DialogResult.OK;
            });
            Click(main, "_mitemFileOptions_Click");
            Assert.Equal("Test Fire Dept", Settings.OrgName);
            // Saving must leave a positive OrgID that differs from the one before.
            Assert.True(Settings.OrgID > 0 && Settings.OrgID != orgId);
            Settings.OrgID = orgId; // the organisation the other tests' incidents use
            Assert.True(((ToolStripMenuItem)Get(main, "newIncidentToolStripMenuItem")).Enabled);
        }

        [Fact]
        public void PrintBadgeDialogPrintsResponderBadgeToStandInSpooler()
        {
            string id = "P" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Incident inc = (Incident)Get(NewIncident("Print Me"), "incident");
            var person = new Elledor.App.Command.Conduit.PersonInfo
            {
                FirstName = "Ann", LastName = "Lee", IdentityCode = id, PersonType = Elledor.App.Command.Conduit.ItemType.Responder,
            };
            string error = null;
            using (var frm = new FrmPrint(new Elledor.Common.BadgePrinting.PrintConfig("Responders", "Front", "CardPrinter", "IncidentRTag", 1), person, inc))
            {
                // OK prints; a failed print shows a message and keeps the dialog open (then it is cancelled).
                OnDialog("FrmPrint", f => f.DialogResult = DialogResult.OK);
                // Whichever message type shows up records its texts, closes, and queues a Cancel
                // for FrmPrint so ShowDialog returns.
                Timer[] errors = new[] { "MessageForm", "ErrorForm" }
                    .Select(dialog => OnDialog(dialog, m => { error = string.Join("|", Texts(m)); m.Close(); OnDialog("FrmPrint", f => f.DialogResult = DialogResult.Cancel); }))
                    .ToArray();
                frm.ShowDialog();
                Stop(errors);
                Assert.Null(error);
                Assert.True(frm.Printed);
            }
            // QuickPrint spools the job (named for the responder) into the temp folder; the stand-in spooler moved it to printed/.
            string file = Printing.Tests.Designs.Printed(Path.GetTempPath())
                .Single(f => Printing.Tests.Designs.SpoolRecords(f).Any(r => r[0] == "S" && r[1] == "Command Badge, (Responder) " + id));
            Assert.Contains(Printing.Tests.Designs.SpoolRecords(file), r => r[0] == "T" && r[1] == "Front");
            Assert.Contains(Printing.Tests.Designs.SpoolRecords(file), r => r[0] == "O" && r[1] == "CardPrinter");
            // Removed so printed files do not pile up across runs.
            File.Delete(file);
        }

        /// <summary>
        /// A read as the (stand-in) DAP barcode reader hands it to the program's reader manager, from which the
        /// program's scan handler parses it and raises it on the attached main window.
        /// </summary>
        private static void Scan(string data)
        {
            ReaderManager mgr = ((CommonScanHandler)ProgramType.GetProperty("ScanHandler").GetValue(null)).ReaderManager;
            // The reader is loaded and started once per process, and later scans reuse it.
            if (mgr.GetReader<DapReader>() == null)
            {
                mgr.ReaderLoad(Enum_ReaderSourceObject.DAPDeviceBarcode);
                mgr.ReaderStart(Enum_ReaderSourceObject.DAPDeviceBarcode);
            }
            // A dialog or message the test does not answer is cancelled (after 3 s) and fails the scan, so it cannot hang the run.
            string unexpected = null;
            // A Windows Forms timer ticks on the UI thread, and only while messages are pumped
            // (the Pump below or a modal loop). Until stopped, it cancels every visible modal form
            // every 3 s.
            var guard = new Timer { Interval = 3000 };
            guard.Tick += (s, e) =>
            {
                // The forms are copied to a list first, so closing them cannot change the
                // collection being walked.
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    // Only the texts of the last form cancelled are kept for the failure message.
                    unexpected = string.Join("|", Texts(m).Where(t => !string.IsNullOrEmpty(t)));
                    m.DialogResult = DialogResult.Cancel;
                }
            };
            guard.Start();
            try
            {
                // Code page 28591 (ISO-8859-1) maps each char from U+0000 to U+00FF to one byte of
                // the same value, so a generated barcode string reaches the reader byte for byte.
                // Chars above U+00FF would become '?'.
                mgr.GetReader<DapReader>().Scan(Encoding.GetEncoding(28591).GetBytes(data));
                IncidentJobTests.Pump(300);
            }
            finally { guard.Stop(); guard.Dispose(); }
            Assert.True(unexpected == null, "Unexpected message: " + unexpected);
        }

        private static T Org<T>(T barcode) where T : OrganizationalBarcode
        {
            barcode.ORGCountry = "US"; barcode.ORGState = "WA"; barcode.ORGType = "F"; barcode.ORGID = "F001";
            return barcode;
        }

        /// <summary>A message box (Mono's MessageBoxForm) or MessageForm answered with result; its texts go to texts[0].</summary>
        private static Timer[] OnMessage(string[] texts, DialogResult result)
        {
            // Empty texts are dropped. Setting DialogResult ends the modal form.
            Action<Form> answer = m => { texts[0] = string.Join("|", Texts(m).Where(t => !string.IsNullOrEmpty(t))); m.DialogResult = result; };
            return new[] { OnDialog("MessageBoxForm", answer), OnDialog("MessageForm", answer) };
        }

        private static void Stop(params Timer[] timers) { foreach (Timer t in timers) t.Dispose(); } // answers not needed

        /// <summary>An unknown code scanned: the new-patient dialog is answered with a last name.</summary>
        private static void ScanPatient(string code, string lastName)
        {
            // Armed before the scan, because the scan opens the dialog.
            OnDialog("FrmAddPatient", f => { ((TextBox)Get(f, "txtLastName")).Text = lastName; Call(f, "btnSave_Click", f, EventArgs.Empty); });
            Scan(code);
        }

        private static long Count(string sql, params object[] args) { return Convert.ToInt64(IncidentJobTests.Scalar(string.Format(sql, args))); }

        /// <summary>An assignment barcode scanned: the assignment is added to the incident and selected.</summary>
        private static int ScanAssignment(FrmMain main, string name)
        {
            Scan(Org(new CBarcodeAssignmentV2 { Assignment = name }).GenerateBarcode());
            // Reads the view's selection, so this is the scanned assignment's ID only if the scan
            // selected it.
            return ((Elledor.UIControls.Diagram.WinGo.GoCommandViewManager)Get(main, "viewManager")).SelectedAssignmentID;
        }

        [Fact]
        public void AssignmentScanAddsAndSelectsAssignment()
        {
            FrmMain main = NewIncident("Scan Assignment");
            int id = ScanAssignment(main, "RIT");
            Assert.Equal("RIT", IncidentJobTests.Scalar("SELECT Description FROM TraxAssignment WHERE TraxID = " + id));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentAssignment WHERE AssignmentTraxID = {0} AND IncidentID = {1}", id, IncidentID(main)));
        }

        [Fact]
        public void ResponderEquipmentAndUnknownScansJoinSelectedAssignment()
        {
            FrmMain main = NewIncident("Scan Resources");
            string[] message = new string[1];
            Timer[] answers = OnMessage(message, DialogResult.OK);
            Scan("PATIENT0001"); // no assignment selected yet
            // Stopped before the assignment scan so these answers cannot take messages meant for
            // later scans.
            Stop(answers);
            Assert.Contains("No Active Assignment", message[0]);

            int assignment = ScanAssignment(main, "TRIAGE");
            Scan(Org(new CBarcodePersonV2 { ORGName = "HARBOR FIRE", PID = "R100", LastName = "KANE", FirstName = "AMY", BCExpiresUTC = DateTime.UtcNow.AddYears(1) }).GenerateBarcode());
            Scan(Org(new CBarcodeEquipmentV2 { ORGName = "HARBOR FIRE", EID = "E200", Description = "SCBA", MfgMake = "ACME", Model = "X1", EquipmentType = "SCBA" }).GenerateBarcode());
            ScanPatient("PATIENT0002", "ROE");
            // {0} is the table, and {1} is the quoted identity code.
            string inAssignment = "SELECT COUNT(*) FROM {0} x JOIN IncidentTrax t ON t.TraxID = x.TraxID JOIN IncidentAssignment a ON a.IncidentAssignmentID = t.IncidentAssignmentID"
                + " WHERE x.IdentityCode = '{1}' AND t.IncidentID = {2} AND a.AssignmentTraxID = {3}";
            Assert.Equal(1L, Count(inAssignment, "TraxPerson", "R100", IncidentID(main), assignment));
            Assert.Equal(1L, Count(inAssignment, "TraxEquipment", "E200", IncidentID(main), assignment));
            Assert.Equal(1L, Count(inAssignment, "TraxPerson", "PATIENT0002", IncidentID(main), assignment));
        }

        [Fact]
        public void MedicalScanAsksAuthorisationThenShowsMedicalInfo()
        {
            FrmMain main = NewIncident("Scan Medical");
            string[] message = new string[1];
            // Yes grants the authorisation the medical scan asks for.
            Timer[] answers = OnMessage(message, DialogResult.Yes);
            string shown = null;
            Timer info = OnDialog("FrmMedicalInfo", f => { shown = string.Join("|", Texts(f).Where(t => !string.IsNullOrEmpty(t))); f.Close(); });
            var medical = Org(new CBarcodeMedicalV2 { PID = "M400", BloodType = "O+", PhysicianName = "DR WHO" });
            Scan(medical.GenerateBarcode());
            Stop(answers);
            Stop(info);
            // Texts lists the form's own text first, then its controls in order, so the caption
            // and buttons lead.
            Assert.StartsWith("Authorization|Yes|No", message[0]);
            Assert.StartsWith("COMMAND|Allergies|Medications", shown); // the medical info dialog
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE IncidentID = {0} AND Entry = 'Medical barcode for USWAFF001-M400 was scanned.'", IncidentID(main)));
        }

        [Fact]
        public void MedicalInfoWindowRefreshClearsThePhysician()
        {
            FrmMain main = NewIncident("Scan Medical Refresh");
            Timer[] answers = OnMessage(new string[1], DialogResult.Yes);
            string before = null, after = null;
            Timer info = OnDialog("FrmMedicalInfo", f =>
            {
                before = ((TextBox)Get(f, "physicianName")).Text;
                Call(main, "IsMedicalFormDisplayed"); // what another scan does while the window is open
                after = ((TextBox)Get(f, "physicianName")).Text;
                f.Close();
            });
            Scan(Org(new CBarcodeMedicalV2 { PID = "M401", BloodType = "A+", PhysicianName = "DR WHO", PhysicianPhone = "2065551234" }).GenerateBarcode());
            Stop(answers);
            Stop(info);
            Assert.Equal("DR WHO", before);
            Assert.Equal("", after);
        }

        [Fact]
        public void CompanyScanReachesTheWpfCompanyParDialog()
        {
            FrmMain main = NewIncident("Scan Company");
            ScanAssignment(main, "STAGING");
            var company = new Company { IdentityCode = "C500", Name = "ENGINE 5", Organization = new Organization("US", "F001", "HARBOR FIRE", "WA", ResourceCategory.FireService) };
            company.AddResource(new Personnel { FirstName = "ANN", LastName = "BELL", IdentityCode = "R500", Organization = company.Organization });
            string[] message = new string[1];
            Timer[] answers = OnMessage(message, DialogResult.OK);
            string container = null;
            Timer par = OnDialog("Container", f => { container = f.Text; f.DialogResult = DialogResult.OK; });
            // Under Mono there is no WPF: the handler cannot be compiled (its PAR view is a WPF UserControl).
            var e = Assert.Throws<FileNotFoundException>(() => Scan(Encoding.GetEncoding(28591).GetString(Tag.Write(company))));
            Stop(answers);
            Stop(par);
            Assert.Contains("PresentationFramework", e.Message);
            // Still null, so the PAR dialog never appeared.
            Assert.Null(container);
        }

        [Fact]
        public void InvalidBarcodeScanShowsMessage()
        {
            NewIncident("Scan Invalid");
            string[] message = new string[1];
            Timer[] answers = OnMessage(message, DialogResult.OK);
            // A personnel barcode without its required names.
            Scan(Org(new CBarcodePersonV2 { ORGName = "HARBOR FIRE", PID = "R101", LastName = "ZZQQ", FirstName = "QQZZ", BCExpiresUTC = DateTime.UtcNow.AddYears(1) })
                .GenerateBarcode().Replace("ZZQQ", "").Replace("QQZZ", ""));
            Stop(answers);
            Assert.Contains("An invalid personnel barcode was scanned", message[0]);
        }

        [Fact]
        public void ReportMenuItemsRunTheirReportsWithDatabaseData()
        {
            FrmMain main = NewIncident("Report All");
            ScanAssignment(main, "MEDICAL");
            Scan(Org(new CBarcodePersonV2 { ORGName = "HARBOR FIRE", PID = "R300", LastName = "DOE", FirstName = "JO", BCExpiresUTC = DateTime.UtcNow.AddYears(1), Quals = new System.Collections.Generic.List<string> { "EMT" } }).GenerateBarcode());
            Scan(Org(new CBarcodeEquipmentV2 { ORGName = "HARBOR FIRE", EID = "E300", Description = "MONITOR", EquipmentType = "ALS", Quals = new System.Collections.Generic.List<string> { "ALS" } }).GenerateBarcode());
            ScanPatient("PATIENT0300", "POE");
            var trace = new StringWriter();
            // Trace output during each menu handler is captured to find any error line it wrote.
            var listener = new System.Diagnostics.TextWriterTraceListener(trace);
            System.Diagnostics.Trace.Listeners.Add(listener);
            var seen = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string handler in new[] { "personnelQualificationsToolStripMenuItem_Click", "equipmentQualificationsToolStripMenuItem_Click",
                "companyQualificationsToolStripMenuItem_Click", "patientReportToolStripMenuItem_Click", "patientReportByHospitalToolStripMenuItem_Click",
                "patientReportByAssignedLocationToolStripMenuItem_Click", "transportManifestToolStripMenuItem_Click", "graceStatusToolStripMenuItem_Click" })
            {
                // Stays this way if neither the pick list nor the report appears.
                string result = "nothing shown";
                Timer pick = OnDialog("FrmGenericChecked", f =>
                {
                    var list = (ListView)Get(f, "_lvItemList");
                    result = "pick list of " + list.Items.Count;
                    // Every item is both checked and selected before saving.
                    foreach (ListViewItem item in list.Items) item.Checked = item.Selected = true;
                    // Save only when there is something to pick. Otherwise the dialog is cancelled
                    // to close it.
                    if (list.Items.Count > 0) Call(f, "_hvrSave_Click", f, EventArgs.Empty);
                    if (f.DialogResult != DialogResult.OK) f.DialogResult = DialogResult.Cancel;
                });
                Timer shown = OnDialog("CommandReport", f =>
                {
                    var report = ((Microsoft.Reporting.WinForms.ReportViewer)Get(f, "reportViewer1")).LocalReport;
                    // Each data source is listed as "Name=rowCount", for example
                    // "CommandDataSet_PatientSummaryView=1".
                    result = (result == "nothing shown" ? "" : result + ", ") + "report " + string.Join(" ", report.DataSources.Select(d => d.Name + "=" + ((System.Data.DataTable)d.Value).Rows.Count));
                    f.Close();
                });
                // Cleared per handler, so a traced line belongs to the handler just run.
                trace.GetStringBuilder().Clear();
                Click(main, handler);
                IncidentJobTests.Pump(300);
                Stop(pick, shown);
                // The first trace line containing " - " is taken as the error.
                string error = trace.ToString().Split('\n').FirstOrDefault(l => l.Contains(" - "));
                seen[handler] = result + (error == null ? "" : "; traced: " + error.Trim());
                Console.WriteLine("REPORT " + handler + ": " + seen[handler]);
            }
            // Removed so later tests do not write into this writer.
            System.Diagnostics.Trace.Listeners.Remove(listener);
            Assert.StartsWith("pick list of 1, report ", seen["personnelQualificationsToolStripMenuItem_Click"]);
            Assert.StartsWith("pick list of 1, report ", seen["equipmentQualificationsToolStripMenuItem_Click"]);
            foreach (string patients in new[] { "patientReportToolStripMenuItem_Click", "patientReportByHospitalToolStripMenuItem_Click", "patientReportByAssignedLocationToolStripMenuItem_Click" })
                Assert.Equal("report CommandDataSet_PatientSummaryView=1", seen[patients]);
            Assert.Equal("report CommandDataSet_GraceLog=0", seen["graceStatusToolStripMenuItem_Click"]);
        }

        [Fact]
        public void OptionsServersTabAddsEditsAndTestsServerAgainstLoopbackListener()
        {
            FrmMain main = NewIncident("Options Servers");
            // A command server on this machine (a free port): it answers the test connection message as Services.svc does.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string request = null;
            using (var http = new System.Net.HttpListener())
            {
                // An HttpListener prefix must end with '/'.
                http.Prefixes.Add("http://127.0.0.1:" + port + "/CommandServer/");
                http.Start();
                // GetContext blocks until a request arrives, so it runs on a worker while the
                // options dialog runs on this thread.
                var served = System.Threading.Tasks.Task.Run(() =>
                {
                    var ctx = http.GetContext();
                    using (var r = new StreamReader(ctx.Request.InputStream)) request = r.ReadToEnd();
                    // A SOAP envelope whose output element carries the inner message XML escaped
                    // as text.
                    byte[] reply = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><output xmlns=\"urn:example-vendor:services\">"
                        + System.Security.SecurityElement.Escape("<ElledorMessage xmlns=\"urn:example-vendor:message\"><MessageType>SendTestConnection</MessageType><Message></Message>"
                        + "<MessageStatus>Test Connection Successful</MessageStatus></ElledorMessage>") + "</output></s:Body></s:Envelope>");
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                });
                string[] listed = null, shown = new string[1];
                OnDialog("FrmOptions", f =>
                {
                    var servers = (CtrlServers)Get(f, "_ctrlServers");
                    var list = (ListView)Get(servers, "_lvServers");
                    // New: the details dialog fills the server; Edit: renames the selected one; Test: runs against it.
                    OnDialog("FrmServerDetails", d =>
                    {
                        object info = Get(d, "_ctrlServerInfo");
                        ((TextBox)Get(info, "_txtName")).Text = "Local";
                        ((TextBox)Get(info, "_txtServer")).Text = "127.0.0.1";
                        ((TextBox)Get(info, "_txtPath")).Text = "CommandServer";
                        ((CheckBox)Get(info, "_chkPort")).Checked = true;
                        ((NumericUpDown)Get(info, "_nudPort")).Value = port;
                        d.DialogResult = DialogResult.OK;
                    });
                    Call(servers, "ServersModButtonHandler", Get(servers, "_btnNew"), EventArgs.Empty);
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "Local").Selected = true;
                    OnDialog("FrmServerDetails", d => { ((TextBox)Get(Get(d, "_ctrlServerInfo"), "_txtName")).Text = "Local Server"; d.DialogResult = DialogResult.OK; });
                    Call(servers, "ServersModButtonHandler", Get(servers, "_btnEdit"), EventArgs.Empty);
                    listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    OnDialog("FrmServerTest", t =>
                    {
                        // Polls until the tester allows closing, which happens once its run has
                        // finished.
                        while (!(bool)Get(t, "_allowClose")) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                        shown[0] = ((Label)Get(Get(t, "_ctrlTester"), "_lblMsg")).Text;
                        Call(t, "ClickHandler", null, EventArgs.Empty);
                    });
                    Call(servers, "_btnTest_Click", null, EventArgs.Empty);
                    f.DialogResult = DialogResult.OK;
                });
                Click(main, "_mitemFileOptions_Click");
                // False if no request came within 5 s.
                Assert.True(served.Wait(5000));
                Assert.Contains("Local Server", listed);
                // The old name is gone, so Edit renamed the server instead of adding one.
                Assert.DoesNotContain("Local", listed);
                Assert.Contains("SendTestConnection", request);
                Assert.Equal("Server 'Local Server' answered: the connection works.", shown[0]);
            }
            // The saved server list (the Incident database's TraxServer rows, which the list loads).
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxServer WHERE Name = 'Local Server' AND Address = '127.0.0.1' AND Port = {0} AND Path = 'CommandServer' AND Protocol = 'http'", port));
        }

        [Fact]
        public void TransportManifestListsPatientTransportAndReportsThePatient()
        {
            FrmMain main = NewIncident("Transport");
            int incident = IncidentID(main);
            ScanAssignment(main, "TREATMENT");
            Scan(Org(new CBarcodeEquipmentV2 { ORGName = "HARBOR FIRE", EID = "E700", Description = "AMBULANCE", EquipmentType = "ALS" }).GenerateBarcode());
            ScanPatient("PATIENT0700", "MOE");
            // Command has no handler that sets a destination or a transport (handhelds send them): the rows go in as they arrive.
            object patient = IncidentJobTests.Scalar("SELECT it.IncidentTraxID FROM IncidentTrax it JOIN TraxPerson p ON p.TraxID = it.TraxID WHERE p.IdentityCode = 'PATIENT0700' AND it.IncidentID = " + incident);
            object ambulance = IncidentJobTests.Scalar("SELECT TraxID FROM TraxEquipment WHERE IdentityCode = 'E700'");
            string now = DateTime.UtcNow.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss");
            IncidentJobTests.Exec("INSERT INTO Location (TypeCode, Name, RowID, RowCreated, RowVersion, RowStatus) VALUES ('HOSPITAL', @n, @row, @now, @now, 'R')",
                "@n", "Mercy Hospital", "@row", Guid.NewGuid().ToString(), "@now", now);
            object hospital = IncidentJobTests.Scalar("SELECT LocationID FROM Location WHERE Name = 'Mercy Hospital'");
            IncidentJobTests.Exec("INSERT INTO IncidentTraxHistory (TypeCode, ActivityDate, IncidentTraxID, AssignedLocationID, RowID, RowCreated, RowVersion, RowStatus) VALUES ('DEST', @now, @it, @loc, @row, @now, @now, 'R')",
                "@now", now, "@it", patient, "@loc", hospital, "@row", Guid.NewGuid().ToString());
            IncidentJobTests.Exec("INSERT INTO IncidentTraxMedicalHistory (TypeCode, ActivityDate, IncidentTraxID, TransportEquipmentTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES ('TRANSPORT', @now, @it, @eq, @row, @now, @now, 'R')",
                "@now", now, "@it", patient, "@eq", ambulance, "@row", Guid.NewGuid().ToString());

            string[] listed = null;
            System.Data.DataTable rows = null;
            OnDialog("FrmGenericChecked", f =>
            {
                var list = (ListView)Get(f, "_lvItemList");
                // Column 3 is dropped because it holds the last-activity time, which differs on
                // each run.
                listed = list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text).Where((x, n) => n != 3))).ToArray();
                // Only the first manifest entry is picked.
                list.Items[0].Checked = list.Items[0].Selected = true;
                Call(f, "_hvrSave_Click", f, EventArgs.Empty);
            });
            OnDialog("CommandReport", f =>
            {
                var report = ((Microsoft.Reporting.WinForms.ReportViewer)Get(f, "reportViewer1")).LocalReport;
                rows = (System.Data.DataTable)report.DataSources.Single(d => d.Name == "CommandDataSet_MedicalTransportView").Value;
                f.Close();
            });
            Click(main, "transportManifestToolStripMenuItem_Click");
            Assert.Equal(new[] { "Harbor Fire|E700|Mercy Hospital|1" }, listed); // agency, unit, destination, (last activity), count
            Assert.Equal("MOE", Assert.Single(rows.Rows.Cast<System.Data.DataRow>())["LastName"]);
        }

        private static System.Collections.Generic.IEnumerable<string> Texts(Control c)
        {
            // Depth-first: a control's own text, then its children's texts in Controls order.
            return new[] { c.Text }.Concat(c.Controls.Cast<Control>().SelectMany(Texts));
        }
    }
}
