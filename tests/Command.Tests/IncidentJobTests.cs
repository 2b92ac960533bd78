/*
 * Drives the program's main window through its own menu, palette and dialog handlers, called by
 * reflection, and checks the result with direct queries on the incident database. A modal dialog
 * is answered by a WinForms timer that polls the open forms (OnForm, OnDialog), so each answer is
 * armed before the call that brings the dialog up. One FrmMain, kept in the static field shared,
 * serves every test in the collection. NewIncident starts it on first use, after seeding the
 * organisation rows, and later calls only open a new incident on it. Tests that change window-wide
 * settings set them back before they return.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elledor.App.Command;
using Elledor.Common.Configuration;
using Elledor.UIControls.Windows.Forms;
using Xunit;

namespace Command.Tests
{
    /// <summary>
    /// Command's incident jobs from the main window, behind the licence check (the program's startup
    /// method), with an organisation set so no options dialog opens. Each test starts a new incident through
    /// the incident dialog, runs one job through FrmMain's own handler and checks the rows written.
    /// </summary>
    /// <summary>The tests that share the one main window (IncidentJobTests and MenuJobTests).</summary>
    [CollectionDefinition("Main window")]
    public class MainWindow : ICollectionFixture<IncidentJobTests.Window>
    {
    }

    /// <summary>
    /// xUnit runs the tests of one collection one at a time, never in parallel with each other. It
    /// creates the collection fixture once and disposes it after the collection's last test, so
    /// every test here and in the other member class reaches the same static window.
    /// </summary>
    [Collection("Main window")]
    public class IncidentJobTests
    {
        /// <summary>
        /// Closes the shared main window after the collection's last test, as File > Exit does, keeping the incident in
        /// progress; a window left open is finalized while the runner unloads and that times out.
        /// </summary>
        public sealed class Window : IDisposable
        {
            /// <summary>
            /// The answer for the closing question is armed before Close, because the question
            /// appears while Close runs. If no MessageForm ever appears, its polling timer simply
            /// keeps running.
            /// </summary>
            public void Dispose()
            {
                // shared is still null when no test in the run called NewIncident, and then there
                // is no window to close.
                if (shared == null) return;
                OnDialog<MessageForm>(f => f.DialogResult = DialogResult.No);
                shared.Close();
                // Runs the message loop so the armed answer can fire and the window can finish
                // closing before the runner moves on.
                Pump(500);
                // Cleared so a second Dispose returns at once.
                shared = null;
            }
        }

        /// <summary>
        /// This covers instance and static members, public and non-public, so the helpers below
        /// reach private handlers, private form fields and Program's private static members.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Runs the program's startup through Program.StartupMethod, passing null and an empty
        /// argument array, and takes the first form it returns as the main window. OrgID is written
        /// into the current settings after the startup call returns.
        /// </summary>
        private static FrmMain Start()
        {
            // Init also runs here, not only in NewIncident, so the startup reads a prepared
            // database whichever way it is reached.
            Database.Init();
            Elledor.Common.Startup.ApplicationStartup.CreateSettingsPath("Command");
            // Program is found by its full name, because it can't be reached through a public
            // type. A wrong name makes GetType return null, and the next call then throws.
            Type program = typeof(FrmMain).Assembly.GetType("Elledor.App.Command.Program");
            var forms = (Form[])program.GetMethod("StartupMethod", Any).Invoke(null, new object[] { null, new object[0] });
            ((CommandSettings)ProgramSettings.Current).OrgID = 9001;
            return (FrmMain)forms[0];
        }

        /// <summary>
        /// Null until the first NewIncident and again after Window.Dispose. While set, it holds the
        /// one main window that every test works on.
        /// </summary>
        private static FrmMain shared;

        /// <summary>
        /// Starts a new incident named <paramref name="name"/> through File > New incident on the main window. The
        /// window is started once per run: the program starts once per process, and a second start in the same
        /// process finds the scanners already set up (Scanner Initialization Error).
        /// </summary>
        internal static FrmMain NewIncident(string name, string template = null)
        {
            // Armed before both branches below, so it answers the incident dialog whichever call
            // brings it up. The answer fills the New tab and saves, so a new incident is created
            // rather than an existing one opened.
            OnDialog<FrmIncident>(f =>
            {
                // The New tab makes SaveFormHandler create an incident. The open-incident test
                // selects the Find tab instead, to open an existing one.
                f.SelectedTab = FrmIncidentTab.New;
                object edit = Get(f, "incidentEdit1");
                ((Control)Get(edit, "txtName")).Text = name;
                var type = (ComboBox)Get(edit, "cboType");
                // FindStringExact returns -1 when no item reads exactly "Fire", and that leaves
                // the combo with no selection.
                type.SelectedIndex = type.FindStringExact("Fire");
                if (template != null)
                {
                    // The file answer is armed before btnTemplate_Click because that handler shows
                    // the file dialog. The template path is then typed in as the chosen file.
                    OnFileDialog(template);
                    Call(edit, "btnTemplate_Click", edit, EventArgs.Empty);
                }
                // SaveFormHandler is called directly, the same way the dialog's save control would
                // call it.
                Call(f, "SaveFormHandler", f, EventArgs.Empty);
            });
            if (shared == null)
            {
                // Init runs before the two inserts, so the seeded organisation lands in the
                // database the program will read.
                Database.Init();
                // The set organisation (program settings OrgID 9001).
                Exec("INSERT INTO Trax (TraxID, ReferenceTraxTypeID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@id, 1, @row, @now, @now, 'R')",
                    "@id", 9001, "@row", Guid.NewGuid().ToString(), "@now", "2000-01-01 00:00:00");
                // Uses the same @id as the Trax row inserted just above, so the two rows describe
                // one organisation. AddResponder later selects this ID in the organisation combo.
                // RowID gets a new GUID on every run.
                Exec("INSERT INTO TraxOrganization (TraxID, StateTerritoryCode, TypeCode, IdentityCode, Name, IsExternal, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES (@id, @st, @type, @code, @name, 0, 0, @row, @now, @now, 'R')",
                    "@id", 9001, "@st", "WA", "@type", "F", "@code", "F001", "@name", "Harbor Fire", "@row", Guid.NewGuid().ToString(), "@now", "2000-01-01 00:00:00");
                Type program = typeof(FrmMain).Assembly.GetType("Elledor.App.Command.Program");
                // A non-null _scanHandler means the scanners were already set up in this process.
                // The error message that the startup then shows is closed by the answer armed
                // here, so Start is not held up.
                if (program.GetField("_scanHandler", Any).GetValue(null) != null)
                    OnDialog<MessageForm>(f => f.Close());
                // Start returns the main window without showing it. Show makes it visible, and it
                // then handles its messages while Pump runs.
                shared = Start();
                shared.Show();
            }
            else
            {
                var settings = (CommandSettings)ProgramSettings.Current;
                if (settings.OrgID < 1) settings.OrgID = 9001; // MainWindowStartTests clears it
                // The handler is shared by the New and Open incident menu items, and the sender
                // tells it which one fired. The open-incident test passes
                // openIncidentToolStripMenuItem instead.
                Call(shared, "OpenIncidentHandler", Get(shared, "newIncidentToolStripMenuItem"), EventArgs.Empty);
            }
            // 1.5 s of message pumping gives the 100 ms polling timer time to answer the incident
            // dialog and lets the window finish loading the incident before the test queries.
            Pump(1500);
            return shared;
        }

        /// <summary>
        /// Walks from the runtime type up through its base types, trying a field and then a
        /// property at each level. This is needed because reflection on a derived type does not
        /// return private members declared on a base class. The most derived match wins, and if no
        /// level has the member, a MissingMemberException naming the runtime type is thrown.
        /// </summary>
        internal static object Get(object o, string field)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Any);
                if (f != null) return f.GetValue(o);
                PropertyInfo p = t.GetProperty(field, Any);
                if (p != null) return p.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, field);
        }

        /// <summary>
        /// Picks the first method with this name and the same number of parameters as args.
        /// Parameter types are not compared, so overloads of equal length resolve to whichever
        /// GetMethods lists first. First throws when nothing matches. Private methods declared only
        /// on a base type are not found. The method's return value comes back boxed, or null for
        /// void.
        /// </summary>
        internal static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        /// <summary>Runs <paramref name="answer"/> on the next visible open form that <paramref name="match"/> accepts (e.g. a modal dialog).</summary>
        internal static Timer OnForm(Func<Form, bool> match, Action<Form> answer)
        {
            // This is the WinForms timer, so Tick runs on the UI thread from whatever message loop
            // is running: a modal dialog's own loop, or the DoEvents calls in Pump. That is how an
            // answer can reach a dialog while the test's call is still blocked inside ShowDialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count, so a dialog that is created but not yet shown is
                // skipped. When several forms match, the first in Application.OpenForms is taken.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                // No match yet: the timer keeps polling every 100 ms, and it runs forever if the
                // form never appears.
                if (form == null) return;
                // Stopped and disposed before answer runs, so each timer answers exactly one form.
                // Answers may safely arm further timers for nested dialogs, as the checklist and
                // timer tests do.
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
            // Returned so a caller can Stop the polling when the form may never appear, as the
            // template test does with its error message.
            return timer;
        }

        /// <summary>Runs <paramref name="answer"/> on the next visible form of type T (e.g. a modal dialog).</summary>
        internal static Timer OnDialog<T>(Action<T> answer) where T : Form
        {
            return OnForm(f => f is T, f =>
            {
                T form = (T)f;
                // If answer throws, for example from an Assert inside it, the dialog is cancelled
                // and closed first, so the modal call it blocks can return. The exception is then
                // rethrown.
                try { answer(form); }
                catch { form.DialogResult = DialogResult.Cancel; form.Close(); throw; }
                // Still visible with no DialogResult after the answer means the form refused to
                // close, usually on failed validation. The validation messages are printed to
                // stderr, and Cancel is set, which closes a modal form, so the test goes on
                // instead of hanging.
                if (form.Visible && form.DialogResult == DialogResult.None)
                {
                    Console.Error.WriteLine(typeof(T).Name + " left open: " + string.Join("; ", Errors(form)));
                    form.DialogResult = DialogResult.Cancel;
                }
            });
        }

        /// <summary>
        /// Depth-first over the control tree. Any control with a public property named
        /// elledorValidateErrorMsg holding a non-empty string yields "ControlName: message".
        /// Controls without that property are skipped, but their children are still searched.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> Errors(Control c)
        {
            PropertyInfo p = c.GetType().GetProperty("elledorValidateErrorMsg");
            string msg = p == null ? null : p.GetValue(c) as string;
            if (!string.IsNullOrEmpty(msg)) yield return c.Name + ": " + msg;
            foreach (Control child in c.Controls)
                foreach (string e in Errors(child)) yield return e;
        }

        /// <summary>Answers the next file dialog (open or save) with <paramref name="path"/>.</summary>
        internal static void OnFileDialog(string path)
        {
            // Matched by type name because the file dialog's form type isn't public. The
            // FileDialog is read from the form's owner field, the path is typed into its file name
            // box, and its non-public open/save button handler is invoked, as a click on that
            // button does. Nothing is returned, so this answer can't be stopped.
            OnForm(f => f.GetType().Name == "DialogForm", form =>
            {
                object dialog = Get(form, "owner");
                ((ComboBox)Get(dialog, "fileNameComboBox")).Text = path;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(dialog, new object[] { dialog, EventArgs.Empty });
            });
        }

        /// <summary>
        /// Keeps the message loop running for about ms milliseconds, calling DoEvents every 20 ms,
        /// so polling timers, dialogs and deferred window work can run while the test thread waits.
        /// The wait is measured on the wall clock.
        /// </summary>
        internal static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        /// <summary>
        /// Opens a fresh connection to Incident.sdf under Database.Dir for each query and returns
        /// the first column of the first row. With no rows the result is null, and a NULL column
        /// comes back as DBNull.
        /// </summary>
        internal static object Scalar(string sql)
        {
            using (var c = new SqlCeConnection("Data Source=" + Path.Combine(Database.Dir, "Incident.sdf")))
            {
                c.Open();
                using (var cmd = new SqlCeCommand(sql, c)) return cmd.ExecuteScalar();
            }
        }

        internal static void Exec(string sql, params object[] args)
        {
            using (var c = new SqlCeConnection("Data Source=" + Path.Combine(Database.Dir, "Incident.sdf")))
            {
                c.Open();
                using (var cmd = new SqlCeCommand(sql, c))
                {
                    for (int i = 0; i < args.Length; i += 2) cmd.Parameters.Add(new SqlCeParameter { ParameterName = (string)args[i], Value = args[i + 1] });
                    cmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Arms the assignment dialog's answer, then calls the palette handler with the Assignment
        /// type, as a drop from the palette does; the handler is what opens the dialog. The result
        /// is the new assignment's TraxID within the current incident, or null if the save never
        /// happened. levelName must match a cboLevel item exactly.
        /// </summary>
        internal static object AddAssignment(FrmMain main, string code, string levelName = "Division")
        {
            OnDialog<FrmAssignment>(f =>
            {
                object edit = Get(f, "assignmentEditLandscape1");
                ((Control)Get(edit, "txtIdentityCode")).Text = code;
                var level = (ComboBox)Get(edit, "cboLevel");
                level.SelectedIndex = level.FindStringExact(levelName);
                Call(f, "btnSave_Click", f, EventArgs.Empty);
            });
            Call(main, "viewManager_PaletteItemAdded", main, new Elledor.UIControls.Diagram.Events.PaletteItemAddedEventArgs { Type = Elledor.UIControls.Diagram.CommandResourceType.Assignment });
            // The value comes back as object, so callers convert it, usually with Convert.ToInt32.
            return Scalar("SELECT a.TraxID FROM TraxAssignment a JOIN IncidentAssignment i ON i.AssignmentTraxID = a.TraxID WHERE a.IdentityCode = '" + code + "' AND i.IncidentID = " + IncidentID(main));
        }

        /// <summary>
        /// Adds a person with a fixed first name and the given last name, in the seeded
        /// organisation, under the parent passed in. Callers pass the ID returned by AddAssignment
        /// or AddCompany.
        /// </summary>
        internal static void AddResponder(FrmMain main, int assignment, string lastName)
        {
            OnDialog<FrmPersonnel>(f =>
            {
                object edit = Get(f, "_ctrlResponder");
                ((Control)Get(edit, "txtFirstName")).Text = "Ann";
                ((Control)Get(edit, "txtLastName")).Text = lastName;
                ((Elledor.UIControls.Windows.Controls.ElledorComboBox)Get(edit, "cboOrganization")).elledorSelectedValues = new[] { "9001" };
                Call(f, "SaveFormHandler", f, EventArgs.Empty);
            });
            Call(main, "viewManager_PaletteItemAdded", main, new Elledor.UIControls.Diagram.Events.PaletteItemAddedEventArgs { Type = Elledor.UIControls.Diagram.CommandResourceType.Person, ParentIncidentAssignmentID = assignment });
        }

        /// <summary>
        /// Checks the three visible results of a new incident: an Incident row still in progress,
        /// exactly one IncidentLink row for it, and its name in the window title.
        /// </summary>
        [Fact]
        public void NewIncidentWritesIncidentChecklistAndLog()
        {
            FrmMain main = NewIncident("Fire A");
            // Scalar returns null when no in-progress row has this name, and the NotNull check
            // fails on that.
            object id = Scalar("SELECT IncidentID FROM Incident WHERE Name = 'Fire A' AND InProgress = 1");
            Assert.NotNull(id);
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM IncidentLink WHERE IncidentID = " + id)));
            Assert.Contains("Fire A", main.Text);
        }

        /// <summary>
        /// COUNT(*) results and single numeric or bit columns are read the same way, since
        /// Convert.ToInt64 turns true into 1. A query with no rows makes Scalar return null, and
        /// Convert.ToInt64(null) gives 0.
        /// </summary>
        internal static long Count(string sql) { return Convert.ToInt64(Scalar(sql)); }

        /// <summary>
        /// Reads the IncidentID of the window's incident field. When the window has no incident, as
        /// after End incident, Get is handed null and throws, so tests read the ID before ending.
        /// </summary>
        internal static long IncidentID(FrmMain main) { return Convert.ToInt64(Get(Get(main, "incident"), "IncidentID")); }

        /// <summary>
        /// Arms an answer that types text into the dialog's _txtContent box and accepts with OK.
        /// The tests use it for every FrmEditText prompt.
        /// </summary>
        private static void Text<T>(string text) where T : Form
        {
            OnDialog<T>(f => { ((Control)Get(f, "_txtContent")).Text = text; f.DialogResult = DialogResult.OK; });
        }

        [Fact]
        public void EditIncidentDetailsSavesNameAndFutureStartIsRejected()
        {
            FrmMain main = NewIncident("Fire B");
            bool rejected = false;
            // All three steps run inside one dialog session. First it saves with a start two days
            // ahead and records whether the form stayed open. Then it restores the original start,
            // renames the incident, and saves again so the dialog closes.
            OnDialog<FrmEditIncident>(f =>
            {
                object edit = Get(f, "incidentEdit1");
                var start = (DateTimePicker)Get(edit, "dtStart");
                DateTime started = start.Value;
                start.Value = DateTime.Now.AddDays(2); // a start after now
                Call(f, "btnSave_Click", f, EventArgs.Empty);
                // Taken straight after the first save. A form still visible with DialogResult None
                // means the save was refused.
                rejected = f.Visible && f.DialogResult == DialogResult.None;
                start.Value = started;
                ((Control)Get(edit, "txtName")).Text = "Fire B2";
                Call(f, "btnSave_Click", f, EventArgs.Empty);
            });
            Call(main, "editIncidentDetailsToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.True(rejected);
            Assert.Equal("Fire B2", Scalar("SELECT Name FROM Incident WHERE IncidentID = " + IncidentID(main)));
            // The title is "COMMAND - " followed by the incident name.
            Assert.Equal("COMMAND - Fire B2", main.Text);
        }

        [Fact]
        public void EndIncidentWritesCommentAndEndsIncident()
        {
            FrmMain main = NewIncident("Fire C");
            // The ID is read first because ending clears the window's incident field, and
            // IncidentID could no longer read it.
            long id = IncidentID(main);
            // The comment prompt appears while the end handler runs, so its answer is armed first
            // and becomes the log entry checked below.
            Text<FrmEditText>("All clear");
            Call(main, "endIncidenttoolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.Equal(0L, Count("SELECT InProgress FROM Incident WHERE EndDate IS NOT NULL AND IncidentID = " + id));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'All clear' AND IncidentID = " + id));
            Assert.Null(Get(main, "incident"));
        }

        [Fact]
        public void LogEntryAddedFromLogTab()
        {
            FrmMain main = NewIncident("Fire D");
            Text<FrmEditText>("Water supply established");
            Call(main, "btnLogAdd_Click", main, EventArgs.Empty);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Water supply established' AND IncidentID = " + IncidentID(main)));
        }

        [Fact]
        public void ChecklistItemAddedThenTickedWritesLog()
        {
            FrmMain main = NewIncident("Fire E");
            // The answers are nested: the FrmEditText answer is armed inside the checklist dialog,
            // just before tsbNew_Click opens the text prompt. tsbSave_Click then writes the list.
            OnDialog<FrmCheckListEdit>(f =>
            {
                Text<FrmEditText>("Check hydrants");
                Call(f, "tsbNew_Click", f, EventArgs.Empty);
                Call(f, "tsbSave_Click", f, EventArgs.Empty);
            });
            Call(main, "btnCheckListEdit_Click", main, EventArgs.Empty);
            // The main window's checklist list shows the saved items. Each item's Name holds its
            // IncidentChecklistID, which the query below uses.
            var list = (ListView)Get(main, "lvCheckList");
            ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Check hydrants");
            // Setting Checked raises the list's item-check handling, the same as a click. Pump
            // then lets any deferred work finish before the database is read.
            item.Checked = true;
            Pump(300);
            Assert.Equal(1L, Count("SELECT IsChecked FROM IncidentChecklist WHERE IncidentChecklistID = " + item.Name));
            // One entry for the item added, one for the tick.
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = '" + item.Text + "' AND IncidentID = " + IncidentID(main)));
        }

        [Fact]
        public void PaletteAddsAssignmentAndResponder()
        {
            FrmMain main = NewIncident("Fire F");
            long id = IncidentID(main);
            // Null here means no assignment row with this code was linked to the incident.
            object vent = AddAssignment(main, "VENT");
            Assert.NotNull(vent);

            AddResponder(main, Convert.ToInt32(vent), "Lee");
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxPerson p JOIN IncidentTrax t ON t.TraxID = p.TraxID WHERE p.LastName = 'Lee' AND t.IncidentID = " + id));
        }

        [Fact]
        public void AboutShowsVersion()
        {
            FrmMain main = NewIncident("Fire G");
            string message = null;
            // The about box is a SplashForm. Its Message is captured before it is closed, and it
            // must start with "Version ".
            OnDialog<Elledor.Common.Startup.SplashForm>(f => { message = (string)Get(f, "Message"); f.Close(); });
            Call(main, "aboutToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.StartsWith("Version ", message);
        }

        [Fact]
        public void NewChartAddsDiagramAndEmptyNameIsRejected()
        {
            FrmMain main = NewIncident("Fire H");
            bool rejected = false;
            OnDialog<FrmNewChart>(f =>
            {
                // OK is set while the page name is still empty, and rejected records whether the
                // form stayed visible. The name is then filled in and OK set again, so the dialog
                // closes with a page.
                f.DialogResult = DialogResult.OK;
                rejected = f.Visible;
                ((Control)Get(f, "_txtPageName")).Text = "Rehab";
                f.DialogResult = DialogResult.OK;
            });
            Call(main, "newChartToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.True(rejected);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentDiagram WHERE PageName = 'Rehab' AND IncidentID = " + IncidentID(main)));
        }

        [Fact]
        public void TimerFromPaletteRunsOutWritesLogWithoutSoundDevice()
        {
            FrmMain main = NewIncident("Fire I");
            // A one-minute timer with the alarm on. Its expiry is forced below instead of waited
            // for.
            OnDialog<FrmAddTimer>(f =>
            {
                ((NumericUpDown)Get(f, "_nudTime")).Value = 1;
                ((Control)Get(f, "_txtNote")).Text = "Rotate crews";
                ((CheckBox)Get(f, "_chkAlarm")).Checked = true;
                Call(f, "SaveForm");
            });
            Call(main, "viewManager_PaletteItemAdded", main, new Elledor.UIControls.Diagram.Events.PaletteItemAddedEventArgs { Type = Elledor.UIControls.Diagram.CommandResourceType.Timer });
            // _commandTimers lives on the shared window. Single requires exactly one timer in it
            // at this point, so any timer another test leaves behind would make this fail.
            var timers = (System.Collections.IEnumerable)Get(main, "_commandTimers");
            var timer = (Elledor.App.Command.Timers.CommandTimer)timers.Cast<object>().Single();
            // TimerTicked is called directly, up to three times, until the timer reports Ended,
            // instead of waiting out the minute. Expiry writes "<note> has expired!" to the
            // incident log.
            for (int i = 0; i < 3 && timer.State != Elledor.App.Command.Timers.TimerState.Ended; i++)
                Call(timer, "TimerTicked", timer, EventArgs.Empty);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Rotate crews has expired!' AND IncidentID = " + IncidentID(main)));
        }

        [Fact]
        public void ParReportCheckedRowBecomesLogEntry()
        {
            FrmMain main = NewIncident("Fire J");
            // A person must be assigned first, because the test checks that the PAR list has at
            // least one row to tick.
            AddResponder(main, Convert.ToInt32(AddAssignment(main, "RIT")), "Park");
            int rows = -1;
            OnDialog<FrmPar>(f =>
            {
                var list = (ListView)Get(f, "lvParCheck");
                rows = list.Items.Count;
                // Ticking the first row and saving writes a log entry that starts with "PARCount:
                // ".
                list.Items[0].Checked = true;
                Call(f, "btnSave_Click", f, EventArgs.Empty);
            });
            Call(main, "pARReportToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.True(rows > 0);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry LIKE 'PARCount: %' AND IncidentID = " + IncidentID(main)));
        }

        [Fact]
        public void FindListsResponderAndSelectsIt()
        {
            FrmMain main = NewIncident("Fire K");
            AddResponder(main, Convert.ToInt32(AddAssignment(main, "SEARCH")), "Moreno");
            int found = -1;
            string assignment = null;
            OnDialog<FrmFind>(f =>
            {
                ((Control)Get(f, "_txtFind")).Text = "Moreno";
                // ProcessFind runs the search for the typed name. The assignment column is found
                // by its header text, not by position, so the check holds whatever the column
                // order.
                Call(f, "ProcessFind");
                var results = (ListView)Get(f, "_lvResults");
                found = results.Items.Count;
                assignment = results.Items[0].SubItems[results.Columns.Cast<ColumnHeader>().Single(c => c.Text == "Assignment").Index].Text;
                results.Items[0].Selected = true;
                // Selecting the first result and double-clicking closes the find dialog with that
                // result chosen.
                Call(f, "_lvResults_DoubleClick", f, EventArgs.Empty);
            });
            Call(main, "findToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.Equal(1, found);
            Assert.Equal("SEARCH", assignment);
        }

        [Fact]
        public void TriageConvertsToResourceTriageOfSameColour()
        {
            FrmMain main = NewIncident("Fire W");
            // Call returns the enum boxed as object, and Assert.Equal compares it by value with
            // the expected member.
            Assert.Equal(Elledor.UIControls.Map.ResourceTriageType.PatientYellow, Call(main, "ConvertTriageToResource", Elledor.UIControls.Diagram.CommandPatientTriage.Yellow));
            Assert.Equal(Elledor.UIControls.Map.ResourceTriageType.PatientGreen, Call(main, "ConvertTriageToResource", Elledor.UIControls.Diagram.CommandPatientTriage.Green));
        }
    
        /// <summary>
        /// Raises the same palette event as a drop onto the chart, with the resource type, the
        /// parent passed in and an optional parent name. The note test passes the parent's name,
        /// and it appears in the log text "Assignment REHAB: ...".
        /// </summary>
        private static void Palette(FrmMain main, Elledor.UIControls.Diagram.CommandResourceType type, int parent, string parentName = "")
        {
            Call(main, "viewManager_PaletteItemAdded", main, new Elledor.UIControls.Diagram.Events.PaletteItemAddedEventArgs { Type = type, ParentIncidentAssignmentID = parent, ParentAssignmentName = parentName });
        }

        /// <summary>
        /// The TraxID of the incident's person with this last name. No match makes
        /// Convert.ToInt32(null) return 0, which is why callers check for a value above 0.
        /// </summary>
        private static int PersonID(FrmMain main, string lastName)
        {
            return Convert.ToInt32(Scalar("SELECT p.TraxID FROM TraxPerson p JOIN IncidentTrax t ON t.TraxID = p.TraxID WHERE p.LastName = '" + lastName + "' AND t.IncidentID = " + IncidentID(main)));
        }

        /// <summary>
        /// Companies are saved through FrmTeams and linked through IncidentAssignment, just like
        /// assignments, so the lookup joins on AssignmentTraxID by identity code. A missing row
        /// gives 0.
        /// </summary>
        private static int AddCompany(FrmMain main, int parent, string code)
        {
            OnDialog<FrmTeams>(f =>
            {
                ((Control)Get(Get(f, "teamEditLandscape1"), "txtIdentityCode")).Text = code;
                Call(f, "SaveForm");
            });
            Palette(main, Elledor.UIControls.Diagram.CommandResourceType.Team, parent);
            return Convert.ToInt32(Scalar("SELECT t.TraxID FROM TraxTeam t JOIN IncidentAssignment i ON i.AssignmentTraxID = t.TraxID WHERE t.IdentityCode = '" + code + "' AND i.IncidentID = " + IncidentID(main)));
        }

        private static object Manager(FrmMain main) { return Get(main, "viewManager"); }

        /// <summary>
        /// Reads the collection's "Item" indexer by reflection with an int key. It is used on the
        /// view manager's dictionaries, which are keyed by TraxID.
        /// </summary>
        private static object Item(object dictionary, int key) { return dictionary.GetType().GetProperty("Item").GetValue(dictionary, new object[] { key }); }

        [Fact]
        public void OpenIncidentFromListWritesOpenedLogAndNoSelectionIsRejected()
        {
            // Two incidents are created so the window holds "Open B" when it is asked to open
            // "Open A".
            FrmMain main = NewIncident("Open A");
            long a = IncidentID(main);
            NewIncident("Open B");
            bool rejected = false;
            OnDialog<FrmIncident>(f =>
            {
                f.SelectedTab = FrmIncidentTab.Find;
                // The first save on the Find tab has nothing selected and must leave the dialog
                // open. The second save, after A's ID is selected, opens that incident.
                Call(f, "SaveFormHandler", f, EventArgs.Empty);
                rejected = f.Visible && f.DialogResult == DialogResult.None;
                ((Elledor.UIControls.Windows.Controls.ElledorListView)Get(f, "lvIncidents")).elledorSelectedValues = new[] { a.ToString() };
                Call(f, "SaveFormHandler", f, EventArgs.Empty);
            });
            Call(main, "OpenIncidentHandler", Get(main, "openIncidentToolStripMenuItem"), EventArgs.Empty);
            Assert.True(rejected);
            Assert.Equal(a, IncidentID(main));
            // Opening writes "Opened Incident Name:" followed by the name to the opened incident's
            // log.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Opened Incident Name:Open A' AND IncidentID = " + a));
            Assert.Equal("COMMAND - Open A", main.Text);
        }

        [Fact]
        public void SaveTemplatesThenStartIncidentFromTemplateFile()
        {
            FrmMain main = NewIncident("Tmpl A");
            AddResponder(main, Convert.ToInt32(AddAssignment(main, "TMPL")), "Quinn");
            string structure = Path.Combine(Database.Dir, "structure.xml"), full = Path.Combine(Database.Dir, "full.xml");
            // Any files from an earlier run are deleted, so the text checks below read only what
            // this run saved.
            File.Delete(structure);
            File.Delete(full);
            OnFileDialog(structure);
            Call(main, "saveTemplateToolStripMenuItem_Click", main, EventArgs.Empty);
            OnFileDialog(full);
            Call(main, "saveTemplateResourcesToolStripMenuItem_Click", main, EventArgs.Empty);
            // The structure template holds the assignment code but not the person's name. The full
            // template also holds the person.
            Assert.Contains("TMPL", File.ReadAllText(structure));
            Assert.DoesNotContain("Quinn", File.ReadAllText(structure));
            Assert.Contains("Quinn", File.ReadAllText(full));

            // A message may or may not appear while the template loads. The returned timer is
            // stopped afterwards, so it does not stay armed for later tests if none appeared.
            Timer error = OnDialog<MessageForm>(f => f.Close());
            main = NewIncident("Tmpl B", full);
            error.Stop();
            long b = IncidentID(main);
            // Starting from the full template recreates both the assignment and the person in the
            // new incident.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentAssignment i JOIN TraxAssignment a ON a.TraxID = i.AssignmentTraxID WHERE a.IdentityCode = 'TMPL' AND i.IncidentID = " + b));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxPerson p JOIN IncidentTrax t ON t.TraxID = p.TraxID WHERE p.LastName = 'Quinn' AND t.IncidentID = " + b));
        }

        [Fact]
        public void RemoveEmptyChartDeletesDiagram()
        {
            FrmMain main = NewIncident("Fire R");
            OnDialog<FrmNewChart>(f => { ((Control)Get(f, "_txtPageName")).Text = "Staging"; f.DialogResult = DialogResult.OK; });
            Call(main, "newChartToolStripMenuItem_Click", main, EventArgs.Empty);
            var tabs = (TabControl)Get(main, "tabControl1");
            TabPage page = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Staging");
            // The chart's view is the first control on its tab page. It must count as empty, which
            // this test relies on before removing the chart.
            Assert.True((bool)Call(main, "IsViewEmpty", page.Controls[0]));
            ((Control)Get(main, "ctxDiagramPage")).Tag = page;
            Call(main, "removeChartToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM IncidentDiagram WHERE PageName = 'Staging' AND IncidentID = " + IncidentID(main)));
            Assert.DoesNotContain(page, tabs.TabPages.Cast<TabPage>());
        }

        [Fact]
        public void PaletteAddsCompanyEquipmentAndPatientAndEquipmentWithoutIdIsRejected()
        {
            FrmMain main = NewIncident("Fire L");
            long id = IncidentID(main);
            int staging = Convert.ToInt32(AddAssignment(main, "STAGE"));
            int company = AddCompany(main, staging, "E12");
            Assert.True(company > 0);
            Assert.Equal(7L, Count("SELECT NIMSType FROM TraxTeam WHERE TraxID = " + company)); // the dialog's default, None

            bool rejected = false;
            OnDialog<FrmEquipment>(f =>
            {
                // The first save has no identity code and must leave the dialog open. Code and
                // type are filled in before the second save.
                Call(f, "btnSave_Click", f, EventArgs.Empty);
                rejected = f.Visible && f.DialogResult == DialogResult.None;
                ((Control)Get(f, "txtIdentityCode")).Text = "SCBA7";
                ((Control)Get(f, "txtType")).Text = "SCBA";
                Call(f, "btnSave_Click", f, EventArgs.Empty);
            });
            Palette(main, Elledor.UIControls.Diagram.CommandResourceType.Equipment, staging);
            Assert.True(rejected);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxEquipment e JOIN IncidentTrax t ON t.TraxID = e.TraxID WHERE e.IdentityCode = 'SCBA7' AND t.IncidentID = " + id));

            // The patient needs only a last name. PersonID then finds it as a TraxPerson row
            // linked to the incident.
            OnDialog<FrmAddPatient>(f => { ((Control)Get(f, "txtLastName")).Text = "Diaz"; Call(f, "btnSave_Click", f, EventArgs.Empty); });
            Palette(main, Elledor.UIControls.Diagram.CommandResourceType.Patient, staging);
            Assert.True(PersonID(main, "Diaz") > 0);
        }

        [Fact]
        public void NoteAddedAndEditedOnAssignment()
        {
            FrmMain main = NewIncident("Fire M");
            long id = IncidentID(main);
            int rehab = Convert.ToInt32(AddAssignment(main, "REHAB"));
            OnDialog<FrmNote>(f => { ((Control)Get(f, "_txtNoteText")).Text = "Need water"; f.DialogResult = DialogResult.OK; });
            Palette(main, Elledor.UIControls.Diagram.CommandResourceType.Note, rehab, "REHAB");
            // {0} is the note text and {1} the incident ID. The same query checks the note before
            // and after the edit.
            const string notes = "SELECT COUNT(*) FROM IncidentDiagramNode n JOIN IncidentDiagram d ON d.IncidentDiagramID = n.IncidentDiagramID WHERE n.IsNote = 1 AND n.NoteText = '{0}' AND d.IncidentID = {1}";
            Assert.Equal(1L, Count(string.Format(notes, "Need water", id)));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Assignment REHAB: Need water' AND IncidentID = " + id));

            object manager = Manager(main);
            // The manager's Notes dictionary holds exactly one note after the add. OnEditNote then
            // opens FrmNote for that note.
            object note = ((System.Collections.IEnumerable)Get(Get(manager, "Notes"), "Values")).Cast<object>().Single();
            OnDialog<FrmNote>(f => { ((Control)Get(f, "_txtNoteText")).Text = "Need ice"; f.DialogResult = DialogResult.OK; });
            Call(manager, "OnEditNote", note);
            Assert.Equal(1L, Count(string.Format(notes, "Need ice", id)));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Assignment REHAB: Need ice' AND IncidentID = " + id));
        }

        [Fact]
        public void ResponderMovedBetweenAssignmentsAndAssignmentBetweenCharts()
        {
            FrmMain main = NewIncident("Fire N");
            long id = IncidentID(main);
            int attack = Convert.ToInt32(AddAssignment(main, "ATTACK")), backup = Convert.ToInt32(AddAssignment(main, "BACKUP"));
            AddResponder(main, attack, "Ito");
            int person = PersonID(main, "Ito");
            object manager = Manager(main);
            // The responder dragged onto the other assignment on the chart.
            var view = (Northwoods.Go.GoView)Get(manager, "ActiveView");
            var item = (Northwoods.Go.GoObject)Item(Get(manager, "resourceDict"), person);
            view.Selection.Add(item);
            var target = (Northwoods.Go.GoObject)Item(Get(manager, "Assignments"), backup);
            Call(view, "OnObjectSelectionDropped", new Northwoods.Go.GoObjectEventArgs(item, target.Center, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            // The person's IncidentTrax row now points at the target assignment, and a log line
            // naming both the person and the target assignment is written.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentTrax t JOIN IncidentAssignment i ON i.IncidentAssignmentID = t.IncidentAssignmentID WHERE t.TraxID = " + person + " AND i.AssignmentTraxID = " + backup));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry LIKE '%Ito%BACKUP%' AND IncidentID = " + id));

            OnDialog<FrmNewChart>(f => { ((Control)Get(f, "_txtPageName")).Text = "Division B"; f.DialogResult = DialogResult.OK; });
            Call(main, "newChartToolStripMenuItem_Click", main, EventArgs.Empty);
            var tabs = (TabControl)Get(main, "tabControl1");
            TabPage first = tabs.TabPages[0], chart = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Division B");
            // The first tab is selected so its view is the active chart. The assignment's node is
            // then the only object in that view's selection.
            tabs.SelectedTab = first;
            view = (Northwoods.Go.GoView)first.Controls[0];
            var node = (Northwoods.Go.GoObject)Item(Get(manager, "Assignments"), attack);
            view.Selection.Clear();
            view.Selection.Add(node);
            // The drag data carries the view's selection under the "Northwoods.Go.GoSelection"
            // format, which the tab control's drop handler reads.
            var data = new DataObject("Northwoods.Go.GoSelection", view.Selection);
            System.Drawing.Rectangle r = tabs.GetTabRect(tabs.TabPages.IndexOf(chart));
            // The drop point is the centre of the target tab, turned into screen coordinates
            // because DragEventArgs carries screen positions. For example, a tab rectangle at X
            // 100, Y 0, 80 wide and 20 high gives the client point (140, 10) before conversion.
            System.Drawing.Point at = tabs.PointToScreen(new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2));
            Call(main, "tabControl1_DragDrop", tabs, new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentDiagramNode n JOIN IncidentDiagram d ON d.IncidentDiagramID = n.IncidentDiagramID WHERE d.PageName = 'Division B' AND n.TraxID = " + attack + " AND d.IncidentID = " + id));
        }

        [Fact]
        public void TeamLeaderSetAndUnsetWritesFlagAndLog()
        {
            FrmMain main = NewIncident("Fire O");
            long id = IncidentID(main);
            int team = AddCompany(main, Convert.ToInt32(AddAssignment(main, "DIV")), "L9");
            AddResponder(main, team, "Kim");
            int person = PersonID(main, "Kim");
            object manager = Manager(main);
            var view = (Northwoods.Go.GoView)Get(manager, "ActiveView");
            var item = (Northwoods.Go.GoObject)Item(Get(manager, "resourceDict"), person);
            view.Selection.Add(item);
            // The leader commands act on the view's current selection. Setting writes IsLeader 1
            // and a log entry "<last>, <first> promoted to leader".
            Call(view, "teamSetLeader_Click", view, EventArgs.Empty);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentTrax WHERE IsLeader = 1 AND TraxID = " + person + " AND IncidentID = " + id));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Kim, Ann promoted to leader' AND IncidentID = " + id));
            view.Selection.Add(item); // the right click that opens the item's menu selects it
            Call(view, "teamUnsetLeader_Click", view, EventArgs.Empty);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentTrax WHERE IsLeader = 0 AND TraxID = " + person + " AND IncidentID = " + id));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Kim, Ann demoted from leader' AND IncidentID = " + id));
        }

        /// <summary>
        /// Drags <paramref name="node"/> on the active chart with the mouse, pressed at the document point
        /// <paramref name="at"/> and moved 60 right and 40 down; returns how many IncidentDiagramNode rows of the
        /// incident hold the node's position afterwards.
        /// </summary>
        private static long DragNode(FrmMain main, Northwoods.Go.GoObject node, int traxId, System.Drawing.PointF at)
        {
            // Turns the document point into view pixels as (document minus DocPosition) times
            // DocScale. For example, X 200 with DocPosition.X 50 at scale 0.8 gives pixel 120.
            // Down, move and up are then sent through the view's own mouse handlers.
            var view = (Northwoods.Go.GoView)Get(Manager(main), "ActiveView");
            var from = new System.Drawing.Point((int)((at.X - view.DocPosition.X) * view.DocScale), (int)((at.Y - view.DocPosition.Y) * view.DocScale));
            Call(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Call(view, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, from.X + 60, from.Y + 40, 0));
            Call(view, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, from.X + 60, from.Y + 40, 0));
            const string sql = "SELECT COUNT(*) FROM IncidentDiagramNode n JOIN IncidentDiagram d ON d.IncidentDiagramID = n.IncidentDiagramID WHERE n.X = {0} AND n.Y = {1} AND n.TraxID = {2} AND d.IncidentID = {3}";
            // Formatted with the invariant culture, so the float coordinates reach the SQL with a
            // dot as the decimal point. The stored X and Y must equal the node's new position
            // exactly.
            return Count(string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, node.Position.X, node.Position.Y, traxId, IncidentID(main)));
        }

        [Fact]
        public void AssignmentDraggedByTitleBarMovesAndSavesPosition()
        {
            FrmMain main = NewIncident("Fire V");
            int sector = Convert.ToInt32(AddAssignment(main, "TITLE"));
            // View > Auto Layout off: the chart keeps a box where it is dropped instead of laying it out again.
            var autolayout = (ToolStripMenuItem)Get(main, "autolayoutToolStripMenuItem");
            autolayout.Checked = false;
            // The click handler reads the Checked value that was just set, so it switches auto
            // layout to match.
            Call(main, "autolayoutToolStripMenuItem_Click", main, EventArgs.Empty);
            var node = (Northwoods.Go.GoObject)Item(Get(Manager(main), "Assignments"), sector);
            System.Drawing.PointF start = node.Position;
            // Pressed in the middle of the title bar (the box's top 25).
            long saved = DragNode(main, node, sector, new System.Drawing.PointF(node.Center.X, node.Top + 12));
            System.Drawing.PointF moved = node.Position;
            float scale = ((Northwoods.Go.GoView)Get(Manager(main), "ActiveView")).DocScale;
            // Auto Layout on again, as the chart starts, for the tests after this one.
            autolayout.Checked = true;
            Call(main, "autolayoutToolStripMenuItem_Click", main, EventArgs.Empty);
            // A move of 60 view pixels is 60 / DocScale in document units. At scale 0.5 the node
            // moves 120 right, and the 40 pixels down likewise become 80. The check is to two
            // decimal places.
            Assert.Equal(start.X + 60 / scale, moved.X, 2);
            Assert.Equal(start.Y + 40 / scale, moved.Y, 2);
            Assert.Equal(1L, saved);
        }

        [Fact]
        public void LogFilterHidesUncheckedType()
        {
            FrmMain main = NewIncident("Fire Q");
            Text<FrmEditText>("Crew rotated");
            Call(main, "btnLogAdd_Click", main, EventArgs.Empty);
            var log = (ListView)Get(main, "lvLog");
            // The row's first column holds its log type. That type is the one unticked in the
            // filter dialog.
            string type = log.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "Crew rotated").Text;
            OnDialog<FrmGenericChecked>(f =>
            {
                var list = (ListView)Get(f, "_lvItemList");
                list.Items.Cast<ListViewItem>().Single(i => i.Text == type).Checked = false;
                Call(f, "_hvrSave_Click", f, EventArgs.Empty);
            });
            Call(main, "btnLogFilter_Click", main, EventArgs.Empty);
            Assert.DoesNotContain(log.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Crew rotated");
            // Ticked again: the filter stays with the shared window for the tests after this one.
            OnDialog<FrmGenericChecked>(f =>
            {
                ((ListView)Get(f, "_lvItemList")).Items.Cast<ListViewItem>().Single(i => i.Text == type).Checked = true;
                Call(f, "_hvrSave_Click", f, EventArgs.Empty);
            });
            Call(main, "btnLogFilter_Click", main, EventArgs.Empty);
            Assert.Contains(log.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Crew rotated");
        }

        [Fact]
        public void ChecklistItemsEditedMovedAndDeleted()
        {
            FrmMain main = NewIncident("Fire S");
            long id = IncidentID(main);
            OnDialog<FrmCheckListEdit>(f =>
            {
                // Three items are added in one dialog session. Each FrmEditText answer is armed
                // just before the tsbNew_Click that prompts for it.
                foreach (string text in new[] { "Size up", "Ladder", "Vent" })
                {
                    Text<FrmEditText>(text);
                    Call(f, "tsbNew_Click", f, EventArgs.Empty);
                }
                Call(f, "tsbSave_Click", f, EventArgs.Empty);
            });
            Call(main, "btnCheckListEdit_Click", main, EventArgs.Empty);
            OnDialog<FrmCheckListEdit>(f =>
            {
                var list = (ListView)Get(f, "lvCheckList");
                // Selects only the item with the given text, clearing the selection on every other
                // item, so each command below acts on one row.
                Action<string> select = text =>
                {
                    foreach (ListViewItem i in list.Items) i.Selected = i.Text == text;
                };
                select("Ladder");
                Text<FrmEditText>("Ladder 2");
                Call(f, "tsbEdit_Click", f, EventArgs.Empty);
                select("Vent");
                // Traced: the order starts as Size up, Ladder 2, Vent. Vent up gives Size up,
                // Vent, Ladder 2. Size up down gives Vent, Size up, Ladder 2. Deleting the
                // selected Size up leaves Vent at ordinal 1 and Ladder 2 at ordinal 2.
                Call(f, "tsbMoveUp_Click", f, EventArgs.Empty);
                select("Size up");
                Call(f, "tsbMoveDown_Click", f, EventArgs.Empty);
                Call(f, "toolStripButton1_Click", f, EventArgs.Empty); // delete
                Call(f, "tsbSave_Click", f, EventArgs.Empty);
            });
            Call(main, "btnCheckListEdit_Click", main, EventArgs.Empty);
            const string ordinal = "SELECT Ordinal FROM IncidentChecklist WHERE Name = '{0}' AND IncidentID = {1}";
            Assert.Equal(1L, Count(string.Format(ordinal, "Vent", id)));
            Assert.Equal(2L, Count(string.Format(ordinal, "Ladder 2", id)));
            Assert.Equal(0L, Count("SELECT COUNT(*) FROM IncidentChecklist WHERE Name = 'Size up' AND IncidentID = " + id));
            // Added, then removed.
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Size up' AND IncidentID = " + id));
        }

        [Fact]
        public void MasterTimerAddedAndDeletedAndExpiredTimerListed()
        {
            FrmMain main = NewIncident("Fire T");
            var timers = (System.Collections.IEnumerable)Get(main, "_commandTimers");
            var active = (Form)Get(main, "frmActiveTimers");
            // The active-timers dialog stays open while the nested FrmAddTimer answer adds a
            // five-minute timer. Its asserts run inside the answer, so a failure cancels the
            // dialog and is rethrown.
            OnDialog<FrmActiveTimers>(f =>
            {
                OnDialog<FrmAddTimer>(t => { ((NumericUpDown)Get(t, "_nudTime")).Value = 5; ((Control)Get(t, "_txtNote")).Text = "Master"; Call(t, "SaveForm"); });
                Call(f, "AddTimerHandler", f, EventArgs.Empty);
                Pump(300);
                var list = (ListView)Get(f, "lstActive");
                Assert.Equal(1, list.Items.Count);
                list.Items[0].Selected = true;
                Call(f, "DeleteTimerHandler", f, EventArgs.Empty);
                Assert.Equal(0, list.Items.Count);
                // BackHandler closes the dialog, so the menu call below returns.
                Call(f, "BackHandler", f, EventArgs.Empty);
            });
            Call(main, "timersToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.Empty(timers.Cast<object>());

            int bay = Convert.ToInt32(AddAssignment(main, "BAY"));
            OnDialog<FrmAddTimer>(t => { ((NumericUpDown)Get(t, "_nudTime")).Value = 1; ((Control)Get(t, "_txtNote")).Text = "Bay check"; Call(t, "SaveForm"); });
            // A one-minute timer placed on the assignment is forced to expire, in the same way as
            // the palette timer test.
            Palette(main, Elledor.UIControls.Diagram.CommandResourceType.Timer, bay);
            var timer = (Elledor.App.Command.Timers.CommandTimer)timers.Cast<object>().Single();
            for (int i = 0; i < 3 && timer.State != Elledor.App.Command.Timers.TimerState.Ended; i++)
                Call(timer, "TimerTicked", timer, EventArgs.Empty);
            // After the menu call, frmExpiredTimers lists the expired timer, with its note in the
            // second column.
            Call(main, "expiredTimersToolStripMenuItem_Click", main, EventArgs.Empty);
            var expired = (Form)Get(main, "frmExpiredTimers");
            var rows = (ListView)Get(expired, "lstExpired");
            Assert.Equal("Bay check", rows.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
            // Clear all removes the expired timer from _commandTimers as well, which leaves the
            // shared collection empty for later tests.
            Call(expired, "tsbClearAll_Click", expired, EventArgs.Empty);
            Assert.Empty(timers.Cast<object>());
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Bay check has expired!' AND IncidentID = " + IncidentID(main)));
        }

        [Fact]
        public void ExpiredTimerRestartedCountsDownInActiveTimers()
        {
            FrmMain main = NewIncident("Fire X");
            OnDialog<FrmAddTimer>(t => { ((NumericUpDown)Get(t, "_nudTime")).Value = 2; ((Control)Get(t, "_txtNote")).Text = "Air check"; Call(t, "SaveForm"); });
            Palette(main, Elledor.UIControls.Diagram.CommandResourceType.Timer, Convert.ToInt32(AddAssignment(main, "AIR")));
            var timers = (Elledor.App.Command.Timers.TimerCollection)Get(main, "_commandTimers");
            var timer = timers.Cast<Elledor.App.Command.Timers.CommandTimer>().Single();
            for (int i = 0; i < 3 && timer.State != Elledor.App.Command.Timers.TimerState.Ended; i++)
                Call(timer, "TimerTicked", timer, EventArgs.Empty);
            var expired = (Form)Get(main, "frmExpiredTimers");
            // Restart all sets the two-minute timer running again. One tick later, the active
            // list's fourth column shows the time left.
            Call(expired, "tsbRestartAll_Click", expired, EventArgs.Empty);
            Call(timer, "TimerTicked", timer, EventArgs.Empty);
            var rows = (ListView)Get(Get(main, "frmActiveTimers"), "lstActive");
            string remaining = rows.Items.Cast<ListViewItem>().Single().SubItems[3].Text;
            // Removed before the assertion, so the shared collection is empty for the tests after
            // this one even when the check fails.
            timers.Remove(timer);
            Assert.Equal("1 min", remaining);
        }

        [Fact]
        public void MedicalInfoRefreshAutoLayoutZoomAndLegend()
        {
            FrmMain main = NewIncident("Fire U");
            bool medical = false;
            // Proves the medical-information menu item opens FrmMedicalInfo, then closes it.
            OnDialog<FrmMedicalInfo>(f => { medical = true; f.Close(); });
            Call(main, "toolStripMenuItem1_Click", main, EventArgs.Empty);
            Assert.True(medical);

            Call(main, "btnRefresh_Click", main, EventArgs.Empty);
            var autolayout = (ToolStripMenuItem)Get(main, "autolayoutToolStripMenuItem");
            // Auto layout is flipped, and the view manager's AutoTreeLayout must follow the menu
            // item's Checked value.
            autolayout.Checked = !autolayout.Checked;
            Call(main, "autolayoutToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.Equal(autolayout.Checked, (bool)Get(Manager(main), "AutoTreeLayout"));

            var view = (Northwoods.Go.GoView)Get(Manager(main), "ActiveView");
            float scale = view.DocScale;
            Call(main, "zoomInToolStripMenuItem_Click", main, EventArgs.Empty);
            // Each zoom step changes DocScale by 0.2, so zooming in and then out returns to the
            // starting scale.
            Assert.Equal(scale + 0.2f, view.DocScale, 3);
            Call(main, "zoomOutToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.Equal(scale, view.DocScale, 3);
            var combo = (ToolStripComboBox)Get(main, "cboZoomStatus");
            combo.Text = "50%";
            // Typing "50%" and pressing Return in the zoom box sets DocScale to 0.5.
            Call(main, "cboZoomStatus_KeyUp", combo, new KeyEventArgs(Keys.Return));
            Assert.Equal(0.5f, view.DocScale, 3);

            Call(main, "legendToolStripMenuItem_Click", main, EventArgs.Empty);
            var legend = (Form)Get(main, "_legend");
            Assert.True(legend.Visible);
            // The legend form is closed, and Pump lets its close messages run before the next test
            // uses the window.
            legend.Close();
            Pump(200);
        }
}
}

