using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using Elledor.Common.Time.Desktop.Utility;
using Timer = System.Windows.Forms.Timer;

namespace WinTime.Tests
{
    /// <summary>
    /// What the tests share: a fresh registry for the Windows Time stand-in per test, the helper's settings with a short idle
    /// timeout (MileRia.exe.config beside the test's MileRia.exe), the window's remoting client, and a runner that
    /// drives a window step by step from its message loop.
    /// </summary>
    static class Helper
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public const int AutoShutdown = 5;
        static bool ready;

        public static void Init()
        {
            WaitFor(() => !ServiceHelper.IsWinTimeRunning, 15000);
            // Each test's helper starts on a fresh registry, so the stand-in installs itself with the defaults.
            var last = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            if (ready && Directory.Exists(last)) Directory.Delete(last, true);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "wintime-reg-" + Guid.NewGuid().ToString("N")));
            if (!ready)
            {
                File.WriteAllText(Path.Combine(Dir, "MileRia.exe.config"),
                    "<configuration><configSections><sectionGroup name=\"applicationSettings\" type=\"System.Configuration.ApplicationSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">" +
                    "<section name=\"Elledor.App.Time.Desktop.Properties.Settings\" type=\"System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\" requirePermission=\"false\" />" +
                    "</sectionGroup></configSections><applicationSettings><Elledor.App.Time.Desktop.Properties.Settings>" +
                    "<setting name=\"AutoShutdown\" serializeAs=\"String\"><value>" + AutoShutdown + "</value></setting>" +
                    "</Elledor.App.Time.Desktop.Properties.Settings></applicationSettings></configuration>");
                RemotingConfiguration.Configure(Path.Combine(Dir, "remclient.config"), true);
                ready = true;
            }
        }

        public static Process StartHelper()
        {
            var p = Process.Start(new ProcessStartInfo("mono", "MileRia.exe -background") { WorkingDirectory = Dir, UseShellExecute = false });
            WaitFor(() => ServiceHelper.IsWinTimeRunning || p.HasExited, 10000);
            return p;
        }

        public static bool WaitFor(Func<bool> condition, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>A step waits until its condition holds, then runs its action (which may open a modal dialog).</summary>
        public sealed class Step
        {
            public Func<bool> Until;
            public Action Do;
        }

        public static Step Wait(Func<bool> until) { return new Step { Until = until }; }
        public static Step Do(Action act) { return new Step { Do = act }; }

        /// <summary>The dialog the window shows at the moment, if any.</summary>
        public static Form Dialog(Form main)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != main && f.Visible);
        }

        /// <summary>Runs the window until all steps are done (or 40 s pass), closes it and returns the steps done.</summary>
        public static int Run(Form form, params Step[] steps)
        {
            int i = 0;
            var sw = Stopwatch.StartNew();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    if (i >= steps.Length || sw.ElapsedMilliseconds > 40000)
                    {
                        timer.Stop();
                        var dlg = Dialog(form);
                        if (dlg != null) dlg.Close();
                        else form.Close();
                        return;
                    }
                    var step = steps[i];
                    if (step.Until != null && !step.Until()) return;
                    i++;
                    // Posted, not called: Mono fires no tick while a tick handler waits in a modal dialog.
                    if (step.Do != null) form.BeginInvoke(step.Do);
                };
                timer.Start();
                Application.Run(form);
            }
            return i;
        }
    }
}
