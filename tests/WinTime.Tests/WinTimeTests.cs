/*
 * Drives the time-settings window, its server edit form and the helper process through xUnit
 * facts. Most facts call Init, open a MileRiaForm and hand Run a chain of Wait conditions and Do
 * actions that click controls found by field name, answer dialogs and copy values into locals. The
 * asserts run on those locals after Run returns. Some facts also open their own session on the
 * service instance, to stop the time service or to commit settings behind the window. The last two
 * start helper processes directly to check the idle exit and the exit code of a second instance.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Elledor.App.Time.Desktop;
using Elledor.Common.Time.Desktop.Contracts;
using Elledor.Common.Time.Desktop.Ui;
using Elledor.Common.Time.Desktop.Utility;
using Xunit;
using static WinTime.Tests.Helper;

namespace WinTime.Tests
{
    public class WinTimeTests
    {
        static string[] Servers(Control window)
        {
            // Only each item's Text, its first column, is read, in display order.
            return Find<ListView>(window, "_lvServers").Items.Cast<ListViewItem>().Select(x => x.Text).ToArray();
        }

        static string Status(Control window)
        {
            // The status label is the window's progress signal: "Refreshed:" after a load,
            // "Settings saved." after Apply.
            return Find<Label>(window, "_lblProcStatus").Text;
        }

        static void Click(Control window, string button)
        {
            Find<Button>(window, button).PerformClick();
        }

        /// <summary>Answers the edit form with an address and OK.</summary>
        static Step Answer(Form window, string address)
        {
            // The open dialog is cast without a check, so this step throws if any other dialog is
            // showing.
            return Do(() => { var dlg = (TimeServerEditForm)Dialog(window); dlg.Address = address; ((Button)dlg.AcceptButton).PerformClick(); });
        }

        /// <summary>Shows the edit form with an address, closes it with OK and tells whether it closed.</summary>
        static bool Accepts(string address)
        {
            // The form is shown modeless, so Close returns at once instead of blocking as
            // ShowDialog would.
            using (var dlg = new TimeServerEditForm { Address = address })
            {
                dlg.Show();
                // Setting DialogResult before Close makes the close go through with OK, the same
                // result the OK button gives.
                dlg.DialogResult = DialogResult.OK;
                dlg.Close();
                // A refusal cancels the close and leaves the form visible. Visible is read here,
                // before the using block disposes the form.
                return !dlg.Visible;
            }
        }

        static bool Refreshed(Control window)
        {
            return Status(window).StartsWith("Refreshed:");
        }

        [Fact]
        public void WindowStartsHelperAndReadsCurrentSettings()
        {
            Init();
            using (var window = new MileRiaForm())
            {
                var ctrl = Find<TimeSettingsControl>(window, "_timeSettings");
                string[] servers = null;
                // The servers are read only after the first refresh finishes, so the list already
                // holds the helper's settings and not an empty start state.
                Run(window, Wait(() => Refreshed(window)), Do(() => servers = Servers(window)));
                Assert.Equal(new[] { "time.windows.com" }, servers);
                Assert.Equal(604800, ctrl.PollInterval);
                Assert.Equal(SyncType.NTP, ctrl.SyncMethod);
                Assert.True(ctrl.IsClientEnabled);
                Assert.False(ctrl.IsServerEnabled);
            }
        }

        [Fact]
        public void ServerListIsEditedAndTheEditFormRefusesABadHostName()
        {
            Init();
            using (var window = new MileRiaForm())
            {
                var lv = Find<ListView>(window, "_lvServers");
                bool refused = false;
                string[] servers = null;
                // Trace: [time.windows.com] gains ntp1 after the bad name is refused, item 1 is
                // edited to ntp2, Move Up makes it [ntp2, time.windows.com], and removing item 1
                // leaves [ntp2].
                Run(window,
                    Wait(() => Refreshed(window)),
                    Do(() => Click(window, "_btnAddTimeServer")),
                    Wait(() => Dialog(window) != null), Answer(window, "bad host!"),
                    Do(() => refused = Dialog(window) is TimeServerEditForm), Answer(window, "ntp1.example.org"),
                    Wait(() => Dialog(window) == null),
                    Do(() => { lv.Items[1].Selected = true; Click(window, "_btnEditTimeServer"); }),
                    Wait(() => Dialog(window) != null), Answer(window, "ntp2.example.org"),
                    Wait(() => Dialog(window) == null),
                    Do(() => Click(window, "_btnMoveServerUp")),
                    Do(() => { lv.Items[1].Selected = true; Click(window, "_btnRmTimeServer"); }),
                    Do(() => servers = Servers(window)));
                Assert.True(refused);
                Assert.Equal(new[] { "ntp2.example.org" }, servers);
            }
        }

        [Fact]
        public void EditFormKeepsItsHostNameRulesAndRefusesALongBadNameQuickly()
        {
            // tight is 63 characters, alternating a and '-', and it starts and ends with a letter.
            string tight = "a" + string.Concat(Enumerable.Repeat("-a", 31));
            // A name with spaces around it, a trailing dot and an IPv4 address must all pass.
            foreach (var good in new[] { "time.windows.com", "ntp1.example.org.", "10.0.0.1", " pool.ntp.org ", "a" + new string('-', 61) + "b", tight, new string('a', 200), "x" + tight })
                Assert.True(Accepts(good), good);
            foreach (var bad in new[] { "", "bad host!", "time_server.org", "-a.org", "a-.org", "a..org", ".org", "a" + new string('-', 62) + "b", tight + "-a", new string('a', 256) })
                Assert.False(Accepts(bad), bad);
            // A 28-character name that fails only at its last character must be refused within two
            // seconds. This bounds the time a failing name can take.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            Assert.False(Accepts(new string('a', 27) + "!"));
            Assert.True(sw.Elapsed < TimeSpan.FromSeconds(2), sw.Elapsed.ToString());
        }

        [Fact]
        public void ApplyConfirmsCommitsAndRestartsTheTimeService()
        {
            Init();
            using (var window = new MileRiaForm())
            {
                var ctrl = Find<TimeSettingsControl>(window, "_timeSettings");
                var svc = ServiceHelper.GetServiceInstance();
                Guid id = Guid.Empty;
                MileRiaSettings saved = default(MileRiaSettings);
                TimeServiceStatus before = TimeServiceStatus.Unknown, after = TimeServiceStatus.Unknown;
                Run(window,
                    Wait(() => Refreshed(window)),
                    Do(() => { id = svc.BeginSession("WinTime.Tests"); svc.StopTimeService(id); svc.GetTimeServiceStatus(id, out before); }),
                    Do(() => { ctrl.IsClientEnabled = false; ctrl.IsServerEnabled = true; ctrl.SyncMethod = SyncType.AllSync; Click(window, "_btnApply"); }),
                    Wait(() => Dialog(window) != null),
                    Do(() => Find<Button>(Dialog(window), "_btn1").PerformClick()),
                    Wait(() => Status(window) == "Settings saved."),
                    Do(() =>
                    {
                        svc.RefreshConfiguration(id);
                        svc.GetConfiguration(id, out saved);
                        svc.GetTimeServiceStatus(id, out after);
                        svc.EndSession(id);
                    }));
                Assert.Equal(TimeServiceStatus.Stopped, before);
                Assert.Equal(TimeServiceStatus.Running, after);
                Assert.False(saved.IsClient);
                Assert.True(saved.IsServer);
                Assert.Equal(SyncType.AllSync, saved.Synchronization);
                // The one server comes back with the ",0x9" flag appended in the saved list.
                Assert.Equal("time.windows.com,0x9", TimeServer.TimeServersToString(saved.TimeServers));
            }
        }

        [Fact]
        public void RefreshShowsSettingsCommittedMeanwhile()
        {
            Init();
            using (var window = new MileRiaForm())
            {
                var ctrl = Find<TimeSettingsControl>(window, "_timeSettings");
                var svc = ServiceHelper.GetServiceInstance();
                string[] servers = null;
                Run(window,
                    Wait(() => Refreshed(window)),
                    Do(() =>
                    {
                        var id = svc.BeginSession("WinTime.Tests");
                        MileRiaSettings s;
                        svc.RefreshConfiguration(id);
                        svc.GetConfiguration(id, out s);
                        // These changes are committed through a separate session, so the window
                        // only learns of them by refreshing.
                        s.SpecialPollInterval = 1800;
                        s.TimeServers = TimeServer.Parse("a.example.org,0x9 b.example.org,0x9");
                        svc.SetConfiguration(id, s);
                        svc.CommitConfiguration(id);
                        svc.EndSession(id);
                        // The label is cleared so the next wait for "Refreshed:" cannot pass on
                        // the text left by the first load.
                        Find<Label>(window, "_lblProcStatus").Text = "";
                        Click(window, "_btnRefresh");
                    }),
                    Wait(() => Refreshed(window)),
                    Do(() => servers = Servers(window)));
                Assert.Equal(1800, ctrl.PollInterval);
                Assert.Equal(new[] { "a.example.org", "b.example.org" }, servers);
            }
        }

        [Fact]
        public void HelperEndsItselfAfterItsIdleTimeout()
        {
            Init();
            var started = DateTime.UtcNow;
            using (var helper = StartHelper())
            {
                // The wait gives up after 30000 ms. The exit must be clean, with code 0, and no
                // earlier than AutoShutdown seconds after the test began.
                Assert.True(helper.WaitForExit(30000));
                Assert.Equal(0, helper.ExitCode);
                Assert.True((DateTime.UtcNow - started).TotalSeconds >= AutoShutdown);
            }
        }

        [Fact]
        public void SecondHelperExitsWithCodeTwo()
        {
            Init();
            using (var first = StartHelper())
            using (var second = StartHelper())
            {
                // The second helper must exit by itself with code 2 while the first keeps running.
                Assert.True(second.WaitForExit(10000));
                Assert.Equal(2, second.ExitCode);
                Assert.False(first.HasExited);
                // The first helper is stopped through the service call. Disposing the Process
                // objects would not end it.
                Assert.Equal(OpResult.Success, ServiceHelper.GetServiceInstance().ShutdownService());
                Assert.True(first.WaitForExit(10000));
            }
        }
    }
}
