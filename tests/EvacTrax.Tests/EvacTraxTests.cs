/*
 * Drives the application's main window end to end through WinForms, then checks the outcome with
 * SQL against the local database (Scalar, Count) and the command server's database (ServerScalar,
 * ServerCount). Most tests get the window from Start, which prepares the local database, launches
 * the shared command server process once, runs the program's startup method and ends any incident
 * still open. Modal dialogs block the call that opens them, so each answer is armed first as a
 * WinForms timer (OnDialog, Steps) that polls for the form on the UI thread and acts inside the
 * dialog's own message loop. Private fields and handlers are reached by reflection (Field, Read).
 * The server process, its database, the saved server entry and the local database are shared by
 * every test in the process, so tests look up rows by names they alone use.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Elledor.App.evacTRAX;
using Elledor.App.evacTRAX.Controls;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Forms;
using Elledor.Common.Time.Desktop.Contracts;
using Elledor.Common.Time.Desktop.Ui;
using Elledor.Common.Time.Desktop.Utility;
using Elledor.UIControls.Windows.Forms;
using Xunit;

namespace EvacTrax.Tests
{
    /// <summary>
    /// evacTRAX's jobs as a user runs them from the main window, which the tests get from the program's startup
    /// method (the licence check of ApplicationStartup.Go stays in front of it). Modal dialogs are answered by
    /// <see cref="OnDialog{T}"/>.
    /// </summary>
    public partial class EvacTraxTests
    {
        /// <summary>
        /// Null until the first StartServer call. The guard there relies on it, so the host is
        /// started once per AppDomain and later tests reuse it.
        /// </summary>
        private static System.Diagnostics.Process _server;
        /// <summary>
        /// Kept in a "server" folder under Database.Dir, apart from the local Incident.sdf that
        /// Scalar opens, so the two sides of a send can be compared.
        /// </summary>
        private static readonly string ServerDb = Path.Combine(Database.Dir, "server", "Incident.sdf");

        /// <summary>
        /// The CommandServer all tests talk to (as on a site: 127.0.0.1:9280, its own fresh database with its site data
        /// script), and this machine's active server pointing at it, as 007's server list stores it.
        /// </summary>
        private static void StartServer()
        {
            // Returning here also skips the server list entry below, so that entry is created and
            // saved only once.
            if (_server != null) return;
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.GetDirectoryName(ServerDb));
            // The server database is built from the two scripts copied beside the tests,
            // Incident.sql and then CommandServer.sql, on one scripter connection.
            using (var scripter = new Elledor.Data.Scripting.DbScripter { ConnectionString = "Data Source=" + ServerDb })
            {
                scripter.OpenNew(true);
                using (var script = File.OpenText(Path.Combine(bin, "Incident.sql"))) scripter.ExecuteScript(script);
                using (var script = File.OpenText(Path.Combine(bin, "CommandServer.sql"))) scripter.ExecuteScript(script);
            }
            // The host runs under mono with the server database folder as its working directory.
            // Its standard output is redirected so its first line can be read below.
            var info = new System.Diagnostics.ProcessStartInfo("mono", Path.Combine(bin, "CommandServerHost.exe"))
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Path.GetDirectoryName(ServerDb) };
            _server = System.Diagnostics.Process.Start(info);
            // ReadLine blocks until the host prints a line. The assertion fails the run unless
            // that line is the listening banner, so no test talks to a host that did not come up.
            Assert.StartsWith("CommandServer listening on", _server.StandardOutput.ReadLine());
            // Killed when the AppDomain unloads. InvalidOperationException is swallowed, which
            // Process.Kill throws when the process has already exited.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { _server.Kill(); _server.WaitForExit(); } catch (InvalidOperationException) { } };

            // The server list control is used without a form. The ServerEdited handler fills in
            // whatever entry the event hands over, before Save writes the list.
            using (var list = new ServerListView())
            {
                list.ServerEdited += (s, e) =>
                {
                    e.Result.Name = "CommandServer";
                    e.Result.Protocol = ServerProtocol.http;
                    e.Result.Address = "127.0.0.1";
                    e.Result.Port = 9280;
                    e.Result.Path = "CommandServer";
                };
                list.Init();
                list.CreateServer();
                // Picks the last item, assuming CreateServer appended the new entry at the end.
                // ActivateServer acts on the current selection.
                list.Items[list.Items.Count - 1].Selected = true;
                list.ActivateServer();
                list.Save();
            }
        }

        /// <summary>
        /// Order matters. Database.Init comes before anything reads the local database, and the
        /// server entry is saved before the startup method runs.
        /// </summary>
        private static MainForm Start()
        {
            Database.Init();
            StartServer();
            Form[] forms = Program.StartupMethod(null, new object[0]);
            // An OrgID below 1 is taken as no organisation configured. Code, name, type and state
            // are then set and saved. When a later call finds OrgID at 1 or more, this block is
            // skipped.
            if (Program.Config.OrgID < 1)
            {
                Program.Config.OrgCode = "EV1"; Program.Config.OrgName = "Evac Org"; Program.Config.OrgType = "F"; Program.Config.OrgState = "NY";
                Program.Config.Save();
            }
            // StartupMethodReturnsMainForm asserts the returned array holds exactly one MainForm.
            var main = (MainForm)forms[0];
            main.Show();
            // Lets the shown window handle its pending messages before its fields are read.
            Application.DoEvents();
            // One database serves all tests: an incident left open by an earlier test is ended first.
            var info = Field<IncidentInfoControl>(main, "_ctrlIncidentInfo");
            // The Yes answer must be armed before ClickButton, because the confirmation opens
            // modally and ClickButton does not return until the timer has answered it.
            if (Field<bool>(info, "_isStarted"))
            {
                OnDialog<Elledor.UIControls.Windows.Forms.MessageForm>(f => f.DialogResult = DialogResult.Yes);
                info.ClickButton();
            }
            return main;
        }

        /// <summary>
        /// Walks up the base types, because GetField with NonPublic does not return private fields
        /// declared on a base class. Throws MissingFieldException naming the runtime type when no
        /// class declares the field. The cast throws if the field holds another type.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Runs <paramref name="answer"/> on the next form of type T that opens (e.g. a modal dialog).</summary>
        private static void OnDialog<T>(Action<T> answer, string title = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread, including inside a modal dialog's message
            // loop. It therefore fires while the test's own call is blocked in ShowDialog, polling
            // every 100 ms.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count. Without a title, any visible form of type T matches,
                // so callers pass a caption when T is plain Form, as the main window is a Form
                // too.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
                if (form == null) return;
                // Stopped and disposed before the answer runs. This way it acts once, and the
                // answer can arm further watchers, as the duplicate-code test does.
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Opens a new connection for each query. ExecuteScalar returns the first column of the
        /// first row, null when no row comes back and DBNull for an SQL NULL.
        /// </summary>
        private static object Scalar(string sql)
        {
            using (var c = new SqlCeConnection("Data Source=" + Path.Combine(Database.Dir, "Incident.sdf")))
            using (var cmd = new SqlCeCommand(sql, c))
            {
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Searches all nested controls. Indexing [0] throws when no control has the name, and
        /// PerformClick runs the Click handlers before returning.
        /// </summary>
        private static void Click(Control root, string name)
        {
            ((Button)root.Controls.Find(name, true)[0]).PerformClick();
        }

        /// <summary>
        /// The edit dialog watcher is armed first. ClickButton on the incident info control then
        /// opens the dialog, as no incident is running after Start.
        /// </summary>
        private static void StartIncident(MainForm main, string name)
        {
            OnDialog<EditIncidentForm>(f => { f.Controls.Find("_txtName", true)[0].Text = name; Click(f, "_btnOk"); });
            Field<IncidentInfoControl>(main, "_ctrlIncidentInfo").ClickButton();
        }

        /// <summary>
        /// Calls the startup method without StartServer and without showing the form, and checks
        /// that exactly one MainForm comes back. The form is disposed unshown.
        /// </summary>
        [Fact]
        public void StartupMethodReturnsMainForm()
        {
            Database.Init();
            Form[] forms = Program.StartupMethod(null, new object[0]);
            Assert.IsType<MainForm>(Assert.Single(forms));
            forms[0].Dispose();
        }

        [Fact]
        public void IncidentStartedEditedAndEnded()
        {
            using (MainForm main = Start())
            {
                StartIncident(main, "Flood North");
                // The incident just started is found by its name; the other checks read its row by
                // that ID.
                int id = Convert.ToInt32(Scalar("SELECT IncidentID FROM Incident WHERE Name = 'Flood North'"));
                Assert.True(Convert.ToBoolean(Scalar("SELECT InProgress FROM Incident WHERE IncidentID = " + id)));
                Assert.Equal("E", Scalar("SELECT ApplicationCode FROM Incident WHERE IncidentID = " + id));
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM IncidentAssignment WHERE IncidentID = " + id)));

                // Edit: a click on the incident name opens the edit dialog.
                var info = Field<IncidentInfoControl>(main, "_ctrlIncidentInfo");
                OnDialog<EditIncidentForm>(f => { f.Controls.Find("_txtName", true)[0].Text = "Flood South"; Click(f, "_btnOk"); });
                // Invokes the private click handler with the name text box as sender, which is
                // what a click on the shown incident name raises.
                info.GetType().GetMethod("IncidentInfo_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(info, new object[] { Field<TextBox>(info, "_txtName"), EventArgs.Empty });
                Assert.Equal("Flood South", Scalar("SELECT Name FROM Incident WHERE IncidentID = " + id));

                // End: confirmed with Yes.
                OnDialog<Elledor.UIControls.Windows.Forms.MessageForm>(f => f.DialogResult = DialogResult.Yes);
                info.ClickButton();
                Assert.False(Convert.ToBoolean(Scalar("SELECT InProgress FROM Incident WHERE IncidentID = " + id)));
                // Ending the incident clears InProgress and fills EndDate, which must then be
                // non-NULL.
                Assert.NotEqual(DBNull.Value, Scalar("SELECT EndDate FROM Incident WHERE IncidentID = " + id));
            }
        }
    
        /// <summary>
        /// Setting Text raises TextChanged as typing would, without key events.
        /// </summary>
        private static void Type(Control root, string name, string text)
        {
            root.Controls.Find(name, true)[0].Text = text;
        }

        /// <summary>
        /// COUNT(*) comes back as a boxed integer. Converting it to long lets tests compare against
        /// long literals such as 1L.
        /// </summary>
        private static long Count(string sql)
        {
            return Convert.ToInt64(Scalar(sql));
        }

        /// <summary>Registers an evacuee from the Register button: names typed, then <paramref name="more"/>, then Finish.</summary>
        private static void Register(MainForm main, string first, string last, Action<EvacueeForm> more = null)
        {
            // The watcher is armed before Register is clicked. Inside it, the names go in first,
            // then the caller's extra steps, then Finish.
            OnDialog<EvacueeForm>(f =>
            {
                Type(f, "_txtFName", first);
                Type(f, "_txtLName", last);
                if (more != null) more(f);
                // With automatic printing (see the options test), the badge dialog follows; it is closed unprinted.
                if (((CheckBox)f.Controls.Find("_chkPrint", true)[0]).Checked) OnDialog<PrintBadgeForm>(b => b.Close());
                Click(f, "_btnFinish");
            });
            Click(main, "_btnRegister");
        }

        /// <summary>
        /// Registers Anna with a birth date and, on the same form, a family member Ben. It then
        /// checks the parent link, the incident membership and the personal data rows, edits Anna,
        /// and checks that the birth date survived the edit.
        /// </summary>
        [Fact]
        public void EvacueeRegisteredWithFamilyMemberThenEdited()
        {
            using (MainForm main = Start())
            {
                StartIncident(main, "Fire West");
                Register(main, "Anna", "Berg", f =>
                {
                    // Checked must be set for the picker to carry a value at all; the value is set
                    // after it.
                    var dob = Find<DateTimePicker>(f, "_dtpDob");
                    dob.Checked = true;
                    dob.Value = new DateTime(1980, 5, 1);
                    // Family tab: Add New switches the form to a blank member.
                    ((FamilyMembershipControl)f.Controls.Find("_ctrlFamily", true)[0]).AddFamilyMember(false);
                    Type(f, "_txtFName", "Ben");
                    Type(f, "_txtLName", "Berg");
                });
                int anna = Convert.ToInt32(Scalar("SELECT TraxID FROM TraxPerson WHERE FirstName = 'Anna'"));
                int ben = Convert.ToInt32(Scalar("SELECT TraxID FROM TraxPerson WHERE FirstName = 'Ben'"));
                // Exactly one TraxLink row has Ben's TraxID with Anna's as ParentTraxID.
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxLink WHERE TraxID = " + ben + " AND ParentTraxID = " + anna));
                Assert.Equal(2L, Count("SELECT COUNT(*) FROM IncidentTrax WHERE TraxID IN (" + anna + "," + ben + ")"));
                Assert.Equal(2L, Count("SELECT COUNT(*) FROM TraxPII WHERE TraxID IN (" + anna + "," + ben + ")"));

                // Edit: select Anna in the list and press Edit.
                var list = Field<ListView>(main, "_lvwEvac");
                // Each list item's Tag holds the evacuee's TraxID as an int; First throws if Anna
                // is not listed.
                list.Items.Cast<ListViewItem>().First(i => (int)i.Tag == anna).Selected = true;
                OnDialog<EvacueeForm>(f => { Type(f, "_txtFName", "Annika"); Click(f, "_btnFinish"); });
                Click(main, "_btnUpdate");
                Assert.Equal("Annika", Scalar("SELECT FirstName FROM TraxPerson WHERE TraxID = " + anna));
                // The birth date loaded into the edit form is saved again.
                var pii = new Elledor.DataAccess.Model.Incident.TraxPIITable();
                pii.FillByPk(anna);
                Assert.Equal(new DateTime(1980, 5, 1), ((Elledor.Common.Pii.PersonPii)pii[0].ReadPiiObject()).BirthDate);
            }
        }

        /// <summary>
        /// First, an evacuee with only a last name: Finish stays disabled and Cancel leaves the
        /// person count unchanged. Then a reused identity code: the duplicates list shows and the
        /// second evacuee is not saved.
        /// </summary>
        [Fact]
        public void EvacueeWithoutNameOrWithUsedIdentityCodeIsNotSaved()
        {
            using (MainForm main = Start())
            {
                StartIncident(main, "Storm East");
                long before = Count("SELECT COUNT(*) FROM TraxPerson");
                // Starts true, so the assertion fails if the dialog never opened and the flag was
                // never read.
                bool finishEnabled = true;
                OnDialog<EvacueeForm>(f =>
                {
                    Type(f, "_txtLName", "Nameless");
                    finishEnabled = f.Controls.Find("_btnFinish", true)[0].Enabled;
                    Click(f, "_btnCancel");
                });
                Click(main, "_btnRegister");
                Assert.False(finishEnabled);
                Assert.Equal(before, Count("SELECT COUNT(*) FROM TraxPerson"));

                // A second evacuee given the first one's identity code: the duplicates are listed and nothing is saved.
                Register(main, "Carl", "Dahl", f => Type(f, "_txtID", "DUP-1"));
                // Starts false, so the test fails if the duplicates list never appears.
                bool listed = false;
                Register(main, "Dora", "Dahl", f =>
                {
                    Type(f, "_txtID", "DUP-1");
                    // Armed inside Dora's extra steps, before Finish raises the list. After the
                    // list closes, the evacuee form stays open, so a further watcher cancels it.
                    // The count of one then shows that only Carl was saved.
                    OnDialog<Form>(d =>
                    {
                        listed = true;
                        d.Close();
                        OnDialog<EvacueeForm>(e => Click(e, "_btnCancel"));
                    }, "Duplicate Identity Codes");
                });
                Assert.True(listed);
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxPerson WHERE IdentityCode = 'DUP-1'"));
            }
        }

        /// <summary>
        /// The first window is disposed at the end of its using block while the incident is still
        /// running. The second comes straight from the startup method, skipping Start, so that
        /// incident is not ended.
        /// </summary>
        [Fact]
        public void EvacueesOfTheOpenIncidentListedAfterANewStart()
        {
            using (MainForm main = Start())
            {
                StartIncident(main, "Flood Harbour");
                Register(main, "Gina", "Holm");
                Register(main, "Ivan", "Juhl");
            }
            // A new start: the main window made anew reads the open incident's evacuees back from the database.
            using (var main = (MainForm)Program.StartupMethod(null, new object[0])[0])
            {
                // The names are sorted before comparing, so the order in which the list shows them
                // does not matter.
                Assert.Equal(new[] { "Holm", "Juhl" }, Field<ListView>(main, "_lvwEvac").Items.Cast<EvacueeSummaryItem>().Select(i => i.LastName).OrderBy(n => n));
                Assert.Equal(2, Field<IncidentInfoControl>(main, "_ctrlIncidentInfo").Par);
            }
        }

        /// <summary>Runs the steps from a timer, one per tick once its condition holds (a step returns false to wait).</summary>
        private static void Steps(params Func<bool>[] steps)
        {
            // Each tick runs at most one step, and a step returning false is retried on the next
            // tick. For example, with three steps where the first returns false twice: ticks 1 and
            // 2 wait, tick 3 moves to step 2, tick 4 to step 3, and tick 5 runs the last step and
            // stops the timer on that same tick.
            int i = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (i < steps.Length && steps[i]()) i++;
                if (i < steps.Length) return;
                timer.Stop();
                timer.Dispose();
            };
            timer.Start();
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Throws when no nested control has the name, or when it is not a T.
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Pumps messages between polls, so timers and UI updates keep running while the test
        /// waits. The condition is checked once more at the end: true if it held, false after ms
        /// milliseconds (15 s by default).
        /// </summary>
        private static bool Until(Func<bool> condition, int ms = 15000)
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
            return condition();
        }

        /// <summary>
        /// The WinTime helper that the Time tab talks to (MileRia.exe -background beside the tests, on its own registry),
        /// and the remoting client evacTRAX.exe.config names.
        /// </summary>
        private static System.Diagnostics.Process StartTimeHelper()
        {
            // Remoting is configured from remclient.config only while no service instance can be
            // had yet, so later tests reuse the configuration already applied.
            if (ServiceHelper.GetServiceInstance() == null)
                RemotingConfiguration.Configure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "remclient.config"), false);
            // Waits up to 15 s for an earlier helper, such as one a previous test closed, to stop
            // running; the result is not checked.
            Until(() => !ServiceHelper.IsWinTimeRunning);
            var start = new System.Diagnostics.ProcessStartInfo("mono", "MileRia.exe -background") { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false };
            // Points mono's registry at a folder under Database.Dir, so the helper reads and
            // writes its settings there and not in the user's registry.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Database.Dir, "registry");
            var p = System.Diagnostics.Process.Start(start);
            // Returns as soon as the helper reports running or its process has exited, so a failed
            // start costs no more than the 15 s wait.
            Until(() => ServiceHelper.IsWinTimeRunning || p.HasExited);
            return p;
        }

        [Fact]
        public void OptionsSavedFromEveryTab()
        {
            // The whole options session runs in the OptionsForm watcher. Clicking the menu item
            // below opens the form modally and returns only after Back closes it, so the
            // assertions see the saved state.
            using (var helper = StartTimeHelper())
            using (MainForm main = Start())
            {
                // Filled by the last step with the helper's configuration, read while the helper
                // still runs.
                MileRiaSettings saved = default(MileRiaSettings);
                OnDialog<OptionsForm>(f =>
                {
                    // Servers: New opens the server details dialog; the new server is then made the active one.
                    OnDialog<Form>(d =>
                    {
                        Type(d, "_txtName", "Local");
                        Type(d, "_txtServer", "127.0.0.1");
                        Type(d, "_txtPath", "CommandServer");
                        Find<CheckBox>(d, "_chkPort").Checked = true;
                        Find<NumericUpDown>(d, "_nudPort").Value = 9280;
                        Click(d, "_btnSave");
                    }, "New Server Details");
                    // The server details watcher is armed first, so New returns only after Save
                    // has closed that dialog.
                    Click(f, "_btnNew");
                    var servers = Find<ServerListView>(f, "_lvServers");
                    servers.Items[servers.Items.Count - 1].Selected = true;
                    servers.ActivateServer();
                    // Organisation, scanners (USB), printing (output type), then the Time tab once the helper's settings show.
                    Type(f, "_txtName", "County Evac");
                    Type(f, "_txtCode", "CEV");
                    Find<ComboBox>(f, "_cboType").SelectedValue = "F";
                    Find<ComboBox>(f, "_cboCountry").SelectedValue = "US";
                    Find<ComboBox>(f, "_cboState").SelectedValue = "NY";
                    Find<CheckBox>(f, "_cbUSB").Checked = true;
                    Find<ComboBox>(f, "_cboOutputType").SelectedItem = TagOutputConfig.AutoPrint;
                    f.SelectedTab = OptionsTab.Time;
                    // The Time tab talks to the helper asynchronously. The work therefore goes to
                    // Steps, and this watcher returns, leaving the options form's loop to tick the
                    // steps. The first step waits until the status label shows a refresh.
                    Steps(() => Find<Label>(f, "_lblProcStatus").Text.StartsWith("Refreshed:"),
                        () =>
                        {
                            Find<TimeSettingsControl>(f, "_ctrlTimeSettings").PollInterval = 1800;
                            // Apply is posted, not clicked. Clicked inside the tick, its modal
                            // confirmation would block this step from returning, so the next tick
                            // would rerun this step instead of moving on to answer the
                            // confirmation.
                            f.BeginInvoke(new Action(() => f.Header.ApplyButton.PerformClick()));
                            return true;
                        },
                        // Apply keeps the form open until the helper has the settings; then Back closes it.
                        () =>
                        {
                            // Found by caption; the step repeats until the confirmation is open,
                            // then answers Yes.
                            Form confirm = Application.OpenForms.OfType<MessageForm>().FirstOrDefault(m => m.Text == "Confirm Service Restart");
                            if (confirm != null) confirm.DialogResult = DialogResult.Yes;
                            return confirm != null;
                        },
                        () => Find<Label>(f, "_lblProcStatus").Text == "Settings saved.",
                        () =>
                        {
                            // What the helper now holds, read before Back closes the form (which ends the helper).
                            IMileRiaService svc = ServiceHelper.GetServiceInstance();
                            Guid id = svc.BeginSession("EvacTrax.Tests");
                            svc.RefreshConfiguration(id);
                            svc.GetConfiguration(id, out saved);
                            svc.EndSession(id);
                            f.Header.BackButton.PerformClick();
                            return true;
                        });
                });
                Field<ToolStripMenuItem>(main, "_mitemEditOpts").PerformClick();

                Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxServer WHERE IsSelected = 1 AND Name = 'Local' AND Address = '127.0.0.1' AND Port = 9280 AND Path = 'CommandServer'"));
                // The active server's protocol, address, port and path make up the service
                // address, with Services.svc appended.
                Assert.Equal("http://127.0.0.1:9280/CommandServer/Services.svc", Field<EnvironmentConfig>(main, "_envConfig").ServerAddress);
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxOrganization WHERE Name = 'County Evac' AND IdentityCode = 'CEV' AND TypeCode = 'F' AND StateTerritoryCode = 'NY'"));
                // The configured OrgID must be the TraxID of the organisation row written with
                // code CEV.
                Assert.Equal(Program.Config.OrgID, Convert.ToInt32(Scalar("SELECT TraxID FROM TraxOrganization WHERE IdentityCode = 'CEV'")));
                Assert.Equal("True", Scalar("SELECT Value FROM AppSetting WHERE Setting = 'UseUSBReader'"));
                // The output type is stored as text of the enum's ushort value.
                Assert.Equal(((ushort)TagOutputConfig.AutoPrint).ToString(), Scalar("SELECT Value FROM AppSetting WHERE Setting = 'TagOutputType'"));
                Assert.Equal(1800u, saved.SpecialPollInterval);
                // Gives the helper up to 10 s to exit after Back before the using block disposes
                // its Process object.
                helper.WaitForExit(10000);
            }
        }
    
        /// <summary>
        /// Puts the scan handler in the state the inline comment describes, then presses both
        /// scanner configuration buttons and expects neither to throw.
        /// </summary>
        [Fact]
        public void ScannerSettingsButtonsDoNothingWithScanningDisabled()
        {
            using (MainForm main = Start())
            {
                // Scanning disabled, as when the scanners could not be set up at start: the scan handler has no ReaderManager.
                var handler = Field<EnvironmentConfig>(main, "_envConfig").ScanHandler;
                // Unregistered before the ReaderManager is cleared.
                handler.Unregister();
                handler.ReaderManager = null;
                // Exceptions thrown in the timer callback do not reach the test method, so they
                // are caught inside it and asserted on afterwards.
                Exception error = null;
                OnDialog<OptionsForm>(f =>
                {
                    f.SelectedTab = OptionsTab.Scanner;
                    Application.DoEvents();
                    try { Click(f, "_btnSerialCfg"); Click(f, "_btnUsbCfg"); }
                    catch (Exception e) { error = e; }
                    f.Header.BackButton.PerformClick();
                });
                // Waits up to 15 s for the menu item to be enabled, as PerformClick on a disabled
                // item does nothing.
                Until(() => Field<ToolStripMenuItem>(main, "_mitemEditOpts").Enabled);
                Field<ToolStripMenuItem>(main, "_mitemEditOpts").PerformClick();
                Assert.Null(error);
            }
        }

        /// <summary>
        /// Same as Scalar but on the server's database file, opened while the host process is
        /// running.
        /// </summary>
        private static object ServerScalar(string sql)
        {
            using (var c = new SqlCeConnection("Data Source=" + ServerDb))
            using (var cmd = new SqlCeCommand(sql, c))
            {
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Checks that the status bar reports the server online, sends a new evacuee and its
        /// incident to the server, then puts external data for the organisation into the server
        /// database and fetches it with Get External Data.
        /// </summary>
        [Fact]
        public void ServerTestedEvacueesSentAndExternalDataFetched()
        {
            using (MainForm main = Start())
            {
                // Shown: the server is tested and the status bar names it online.
                var status = Field<ETStatusBar>(main, "_statBar");
                // The current status text is passed as the failure message, so a failure shows
                // what the bar said.
                Assert.True(Until(() => status.ServerMessage.Contains("Online")), status.ServerMessage);

                StartIncident(main, "Quake Central");
                Register(main, "Erik", "Falk");
                Click(main, "_btnSend");
                // Polled because the send completes after the click returns. Both the local row
                // and the matching server row must exist.
                Assert.True(Until(() => Count("SELECT COUNT(*) FROM TraxPerson WHERE FirstName = 'Erik'") == 1 && ServerCount("SELECT COUNT(*) FROM TraxPerson WHERE FirstName = 'Erik' AND LastName = 'Falk'") == 1));
                Assert.Equal(1L, ServerCount("SELECT COUNT(*) FROM Incident WHERE Name = 'Quake Central'"));

                // Get External Data: the organisation's external data put on the server (its load date, a shelter and
                // an external incident, a triage priority) arrives in this machine's database.
                int org = Convert.ToInt32(ServerScalar("SELECT TraxID FROM TraxOrganization WHERE IdentityCode = '" + Program.Config.OrgCode
                    + "' AND StateTerritoryCode = '" + Program.Config.OrgState + "' AND TypeCode = '" + Program.Config.OrgType + "'"));
                Assert.True(org > 0, "organisation not on the server");
                // The shared tail of every VALUES list below: RowCreated, RowVersion and a
                // RowStatus of 'R', plus the closing parenthesis.
                const string row = "'2026-01-01 00:00:00', '2026-01-01 00:00:00', 'R')";
                // Each inserted row gets a fresh Guid as RowID, and each is tied to the
                // organisation through OrgTraxID.
                ServerScalar("INSERT INTO AppSetting (AppName, Setting, Value, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES "
                    + "('Elledor.App.MobileCE', 'ExternalDataDate', '2026-01-01 00:00:00', " + org + ", '" + Guid.NewGuid() + "', " + row);
                ServerScalar("INSERT INTO Location (TypeCode, Name, OrgTraxID, IsExternal, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES "
                    + "('S', 'Shelter North', " + org + ", 1, 0, '" + Guid.NewGuid() + "', " + row);
                ServerScalar("INSERT INTO ExternalReference (ReferenceCategoryID, Code, Description, OrgTraxID, SortOrder, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES "
                    + "(13, '2', 'Red', " + org + ", 1, 0, '" + Guid.NewGuid() + "', " + row);
                ServerScalar("INSERT INTO Incident (Name, InProgress, IsExternal, IsObsolete, StartDate, OrgTraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES "
                    + "('County Flood', 1, 1, 0, '2026-01-01 00:00:00', " + org + ", '" + Guid.NewGuid() + "', " + row);
                bool error = false;
                // Any ErrorForm that opens during the fetch is recorded and closed, so an error
                // fails the test without blocking it.
                OnDialog<ErrorForm>(e => { error = true; e.Close(); });
                // The menu item is enabled again once the send has finished.
                Assert.True(Until(() => Field<ToolStripMenuItem>(main, "_mitemActionsGetConfig").Enabled));
                Field<ToolStripMenuItem>(main, "_mitemActionsGetConfig").PerformClick();
                // Polled because the fetched rows arrive after the click returns. Each row must be
                // tagged with the local OrgID.
                Assert.True(Until(() => Count("SELECT COUNT(*) FROM Location WHERE Name = 'Shelter North' AND IsExternal = 1 AND OrgTraxID = " + Program.Config.OrgID) == 1), "no external location");
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM Incident WHERE Name = 'County Flood' AND IsExternal = 1 AND OrgTraxID = " + Program.Config.OrgID));
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM ExternalReference WHERE ReferenceCategoryID = 13 AND Description = 'Red' AND OrgTraxID = " + Program.Config.OrgID));
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM AppSetting WHERE AppName = 'Elledor.App.MobileCE' AND Setting = 'ExternalDataDate' AND OrgTraxID = " + Program.Config.OrgID));
                Assert.True(Until(() => status.ServerMessage.Contains("Online")), status.ServerMessage);
                Assert.False(error);
            }
        }

        /// <summary>
        /// Converts the server's COUNT(*) to long, as Count does locally.
        /// </summary>
        private static long ServerCount(string sql)
        {
            return Convert.ToInt64(ServerScalar(sql));
        }
    
        /// <summary>A read handed to the reader manager as a reader raises it (its ReaderReadDataEvent handler).</summary>
        private static void Read(MainForm main, string data)
        {
            // Throws NullReferenceException if scanning was set up without a ReaderManager.
            Elledor.Scanner.Reader.ReaderManager mgr = Field<EnvironmentConfig>(main, "_envConfig").ScanHandler.ReaderManager;
            var e = new Elledor.Scanner.Reader.IReaderReadDataEventArgs(data.Length, data, "PCUSB") { ReaderDataReturnType = Elledor.Scanner.Reader.Enum_ReaderDataReturnType.String };
            typeof(Elledor.Scanner.Reader.ReaderManager).GetMethod("iReader_ReaderReadDataEvent", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(mgr, new object[] { null, e });
        }

        [Fact]
        public void WristbandScanFillsTheEvacueeForm()
        {
            // A plain wristband code as a USB barcode reader sends it (driver licences need the ID decoder's own licence,
            // which the IDecode stand-in never grants: see the report).
            const string barcode = "EV-0042";
            // Scans into a new evacuee form, answers the overwrite question, waits for the scanned
            // code to show in the ID box, then completes and saves the evacuee.
            using (MainForm main = Start())
            {
                StartIncident(main, "Flood Delta");
                string id = null, asked = null;
                // Shared by the first two steps, so together they give up after about 30 ticks of
                // 100 ms. For example, if the first step times out at tick 31, the second step's
                // check passes at once and the asserts report what was missed.
                int ticks = 0;
                OnDialog<EvacueeForm>(f =>
                {
                    // Posted so the read is handled after this callback returns, inside the
                    // evacuee form's message loop, where the Steps timer can answer the
                    // confirmation it raises.
                    f.BeginInvoke(new Action(() => Read(main, barcode)));
                    Steps(() =>
                        {
                            // The form asks before a scan overwrites the new evacuee.
                            MessageForm confirm = Application.OpenForms.OfType<MessageForm>().FirstOrDefault();
                            if (confirm != null) { asked = confirm.Text; confirm.DialogResult = DialogResult.Yes; }
                            // Records the first message form's caption, then answers Yes.
                            return confirm != null || ++ticks > 30;
                        },
                        () => f.Controls.Find("_txtID", true)[0].Text != string.Empty || ++ticks > 30,
                        () =>
                        {
                            id = f.Controls.Find("_txtID", true)[0].Text;
                            Type(f, "_txtFName", "John");
                            Type(f, "_txtLName", "Doe");
                            Click(f, "_btnFinish");
                            return true;
                        });
                });
                // Opens the evacuee form modally, so the click returns only after Finish, by which
                // time every step has run.
                Click(main, "_btnRegister");
                Assert.Equal("Confirm Overwrite", asked);
                Assert.Equal("EV-0042", id);
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxPerson WHERE IdentityCode = 'EV-0042' AND FirstName = 'John'"));
            }
        }
    }
}
