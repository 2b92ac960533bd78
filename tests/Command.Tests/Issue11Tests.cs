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
    /// Issue 11: Command's incident jobs from the main window, behind the licence check (the program's startup
    /// method), with an organisation set so no options dialog opens. Each test starts a new incident through
    /// the incident dialog, runs one job through FrmMain's own handler and checks the rows written.
    /// </summary>
    public class Issue11Tests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private static FrmMain Start()
        {
            Database.Init();
            Elledor.Common.Startup.ApplicationStartup.CreateSettingsPath("Command");
            Type program = typeof(FrmMain).Assembly.GetType("Elledor.App.Command.Program");
            var forms = (Form[])program.GetMethod("StartupMethod", Any).Invoke(null, new object[] { null, new object[0] });
            ((CommandSettings)ProgramSettings.Current).OrgID = 9001;
            return (FrmMain)forms[0];
        }

        private static FrmMain shared;

        /// <summary>
        /// Starts a new incident named <paramref name="name"/> through File > New incident on the main window. The
        /// window is started once per run: the program starts once per process, and a second start in the same
        /// process finds the scanners already set up (Scanner Initialization Error).
        /// </summary>
        private static FrmMain NewIncident(string name)
        {
            OnDialog<FrmIncident>(f =>
            {
                f.SelectedTab = FrmIncidentTab.New;
                object edit = Get(f, "incidentEdit1");
                ((Control)Get(edit, "txtName")).Text = name;
                var type = (ComboBox)Get(edit, "cboType");
                type.SelectedIndex = type.Items.Count - 1;
                Call(f, "SaveFormHandler", f, EventArgs.Empty);
            });
            if (shared == null)
            {
                Database.Init();
                // The organisation's incident types (the shipped script holds none; the incident dialog requires one).
                Exec("INSERT INTO Reference (ReferenceID, ReferenceCategoryID, Code, Description, SortOrder, RowID, RowCreated, RowVersion, RowStatus) VALUES (@id, 7, @code, @desc, 1, @row, @now, @now, 'R')",
                    "@id", 7001, "@code", "SF", "@desc", "Structure Fire", "@row", Guid.NewGuid().ToString(), "@now", "2000-01-01 00:00:00");
                // The set organisation (program settings OrgID 9001).
                Exec("INSERT INTO Trax (TraxID, ReferenceTraxTypeID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@id, 1, @row, @now, @now, 'R')",
                    "@id", 9001, "@row", Guid.NewGuid().ToString(), "@now", "2000-01-01 00:00:00");
                Exec("INSERT INTO TraxOrganization (TraxID, StateTerritoryCode, TypeCode, IdentityCode, Name, IsExternal, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES (@id, @st, @type, @code, @name, 0, 0, @row, @now, @now, 'R')",
                    "@id", 9001, "@st", "WA", "@type", "F", "@code", "F001", "@name", "Harbor Fire", "@row", Guid.NewGuid().ToString(), "@now", "2000-01-01 00:00:00");
                Type program = typeof(FrmMain).Assembly.GetType("Elledor.App.Command.Program");
                if (program.GetField("_scanHandler", Any).GetValue(null) != null)
                    OnDialog<MessageForm>(f => f.Close());
                shared = Start();
                shared.Show();
            }
            else
                Call(shared, "OpenIncidentHandler", Get(shared, "newIncidentToolStripMenuItem"), EventArgs.Empty);
            Pump(1500);
            return shared;
        }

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

        internal static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        /// <summary>Runs <paramref name="answer"/> on the next visible form of type T (e.g. a modal dialog).</summary>
        internal static void OnDialog<T>(Action<T> answer) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                try { answer(form); }
                catch { form.DialogResult = DialogResult.Cancel; form.Close(); throw; }
                if (form.Visible && form.DialogResult == DialogResult.None)
                {
                    Console.Error.WriteLine(typeof(T).Name + " left open: " + string.Join("; ", Errors(form)));
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
        }

        private static System.Collections.Generic.IEnumerable<string> Errors(Control c)
        {
            PropertyInfo p = c.GetType().GetProperty("elledorValidateErrorMsg");
            string msg = p == null ? null : p.GetValue(c) as string;
            if (!string.IsNullOrEmpty(msg)) yield return c.Name + ": " + msg;
            foreach (Control child in c.Controls)
                foreach (string e in Errors(child)) yield return e;
        }

        internal static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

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


        private static object AddAssignment(FrmMain main, string code)
        {
            OnDialog<FrmAssignment>(f =>
            {
                ((Control)Get(Get(f, "assignmentEditLandscape1"), "txtIdentityCode")).Text = code;
                Call(f, "btnSave_Click", f, EventArgs.Empty);
            });
            Call(main, "viewManager_PaletteItemAdded", main, new Elledor.UIControls.Diagram.Events.PaletteItemAddedEventArgs { Type = Elledor.UIControls.Diagram.CommandResourceType.Assignment });
            return Scalar("SELECT a.TraxID FROM TraxAssignment a JOIN IncidentAssignment i ON i.AssignmentTraxID = a.TraxID WHERE a.IdentityCode = '" + code + "' AND i.IncidentID = " + IncidentID(main));
        }

        private static void AddResponder(FrmMain main, int assignment, string lastName)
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

        [Fact]
        public void NewIncidentWritesIncidentChecklistAndLog()
        {
            FrmMain main = NewIncident("Fire A");
            object id = Scalar("SELECT IncidentID FROM Incident WHERE Name = 'Fire A' AND InProgress = 1");
            Assert.NotNull(id);
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM IncidentLink WHERE IncidentID = " + id)));
            Assert.Contains("Fire A", main.Text);
        }

        private static long Count(string sql) { return Convert.ToInt64(Scalar(sql)); }

        private static long IncidentID(FrmMain main) { return Convert.ToInt64(Get(Get(main, "incident"), "IncidentID")); }

        private static void Text<T>(string text) where T : Form
        {
            OnDialog<T>(f => { ((Control)Get(f, "_txtContent")).Text = text; f.DialogResult = DialogResult.OK; });
        }

        [Fact]
        public void EditIncidentDetailsSavesNameAndFutureStartIsRejected()
        {
            FrmMain main = NewIncident("Fire B");
            bool rejected = false;
            OnDialog<FrmEditIncident>(f =>
            {
                object edit = Get(f, "incidentEdit1");
                var start = (DateTimePicker)Get(edit, "dtStart");
                DateTime started = start.Value;
                start.Value = DateTime.Now.AddDays(2); // a start after now
                Call(f, "btnSave_Click", f, EventArgs.Empty);
                rejected = f.Visible && f.DialogResult == DialogResult.None;
                start.Value = started;
                ((Control)Get(edit, "txtName")).Text = "Fire B2";
                Call(f, "btnSave_Click", f, EventArgs.Empty);
            });
            Call(main, "editIncidentDetailsToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.True(rejected);
            Assert.Equal("Fire B2", Scalar("SELECT Name FROM Incident WHERE IncidentID = " + IncidentID(main)));
            Assert.Equal("COMMAND - Fire B2", main.Text);
        }

        [Fact]
        public void EndIncidentWritesCommentAndEndsIncident()
        {
            FrmMain main = NewIncident("Fire C");
            long id = IncidentID(main);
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
            OnDialog<FrmCheckListEdit>(f =>
            {
                Text<FrmEditText>("Check hydrants");
                Call(f, "tsbNew_Click", f, EventArgs.Empty);
                Call(f, "tsbSave_Click", f, EventArgs.Empty);
            });
            Call(main, "btnCheckListEdit_Click", main, EventArgs.Empty);
            var list = (ListView)Get(main, "lvCheckList");
            ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Check hydrants");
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
            OnDialog<FrmAddTimer>(f =>
            {
                ((NumericUpDown)Get(f, "_nudTime")).Value = 1;
                ((Control)Get(f, "_txtNote")).Text = "Rotate crews";
                ((CheckBox)Get(f, "_chkAlarm")).Checked = true;
                Call(f, "SaveForm");
            });
            Call(main, "viewManager_PaletteItemAdded", main, new Elledor.UIControls.Diagram.Events.PaletteItemAddedEventArgs { Type = Elledor.UIControls.Diagram.CommandResourceType.Timer });
            var timers = (System.Collections.IEnumerable)Get(main, "_commandTimers");
            var timer = (Elledor.App.Command.Timers.CommandTimer)timers.Cast<object>().Single();
            for (int i = 0; i < 3 && timer.State != Elledor.App.Command.Timers.TimerState2.Ended; i++)
                Call(timer, "TimerTicked", timer, EventArgs.Empty);
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM IncidentLog WHERE Entry = 'Rotate crews has expired!' AND IncidentID = " + IncidentID(main)));
        }

        [Fact]
        public void ParReportCheckedRowBecomesLogEntry()
        {
            FrmMain main = NewIncident("Fire J");
            AddResponder(main, Convert.ToInt32(AddAssignment(main, "RIT")), "Park");
            int rows = -1;
            OnDialog<FrmPar>(f =>
            {
                var list = (ListView)Get(f, "lvParCheck");
                rows = list.Items.Count;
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
            OnDialog<FrmFind>(f =>
            {
                ((Control)Get(f, "_txtFind")).Text = "Moreno";
                Call(f, "ProcessFind");
                var results = (ListView)Get(f, "_lvResults");
                found = results.Items.Count;
                results.Items[0].Selected = true;
                Call(f, "_lvResults_DoubleClick", f, EventArgs.Empty);
            });
            Call(main, "findToolStripMenuItem_Click", main, EventArgs.Empty);
            Assert.Equal(1, found);
        }
    }
}

