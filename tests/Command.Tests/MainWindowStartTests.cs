using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elledor.App.Command;
using Elledor.Common.Configuration;
using Elledor.License;
using Xunit;

namespace Command.Tests
{
    /// <summary>
    /// Command's main window as the program opens it behind the licence check: the tests call the program's
    /// startup method (what ApplicationStartup.Go calls once the licence passes). Modal dialogs opened from
    /// FrmMain are answered by <see cref="OnDialog{T}"/>.
    /// </summary>
    public class MainWindowStartTests
    {
        private static Form[] Startup()
        {
            Database.Init();
            // As Main does before ApplicationStartup.Go: the settings folder (scan config lives there).
            Elledor.Common.Startup.ApplicationStartup.CreateSettingsPath("Command");
            Type program = typeof(FrmMain).Assembly.GetType("Elledor.App.Command.Program");
            // A run started before in this process (by another test) ends as Main's finally ends it: scanners stopped.
            program.GetMethod("StopScanHandler", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            MethodInfo startup = program.GetMethod("StartupMethod", BindingFlags.Static | BindingFlags.NonPublic);
            return (Form[])startup.Invoke(null, new object[] { null, new object[0] });
        }

        /// <summary>Runs <paramref name="answer"/> on the next visible form of type T (e.g. a modal dialog).</summary>
        private static void OnDialog<T>(Action<T> answer) where T : Form
        {
            IncidentJobTests.OnForm(f => f is T, f => answer((T)f));
        }

        private static void Pump(int ms)
        {
            IncidentJobTests.Pump(ms);
        }

        [Fact]
        public void StartupMethodReturnsMainWindowThatOpensWithMenusAndTabs()
        {
            Form[] forms = Startup();
            var main = Assert.IsType<FrmMain>(Assert.Single(forms));
            var settings = Assert.IsType<CommandSettings>(ProgramSettings.Current);
            // No organisation (another class may have saved one in this run's database): the options dialog opens first; cancel it.
            settings.OrgID = int.MinValue;
            bool optionsShown = false;
            OnDialog<FrmOptions>(f => { optionsShown = true; f.DialogResult = DialogResult.Cancel; });
            main.Show();
            Pump(3000);
            var menu = main.MainMenuStrip;
            Assert.Equal(new[] { "&File", "&Incident", "&Report", "&View", "&Help" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            var tabs = (TabControl)main.Controls.Find("tabControl1", true)[0];
            Assert.Contains("Log", tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.True(optionsShown);
            main.Close();
            Pump(500);
            Assert.True(main.IsDisposed);
        }
    }
}
