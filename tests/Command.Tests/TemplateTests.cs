using System;
using System.IO;
using System.Windows.Forms;
using Elledor.App.Command;
using Elledor.UIControls.Windows.Forms;
using Xunit;

namespace Command.Tests
{
    /// <summary>
    /// Templates and the ICS forms view, run from FrmMain's own handlers on the shared main window (behind
    /// the licence check, started by IncidentJobTests).
    /// </summary>
    [Collection("Main window")]
    public class TemplateTests
    {
        /// <summary>
        /// Saves incident A's assignment and responder as a template, then starts incident B from
        /// that file; any message box during the start counts as a failure.
        /// </summary>
        [Fact]
        public void TemplateWithAssignmentWithoutLevelStartsIncidentWithItsAssignmentAndResponder()
        {
            FrmMain main = IncidentJobTests.NewIncident("No Level A");
            // "<Select Level>" is the level picker's unchosen entry, so the assignment has no
            // level; its returned ID, converted to int, is the responder's parent.
            IncidentJobTests.AddResponder(main, Convert.ToInt32(IncidentJobTests.AddAssignment(main, "NOLEVEL", "<Select Level>")), "Reyes");
            string path = Path.Combine(Database.Dir, "nolevel.xml");
            // Set before the menu handler runs so the save dialog gets this path without user
            // input.
            IncidentJobTests.OnFileDialog(path);
            IncidentJobTests.Call(main, "saveTemplateResourcesToolStripMenuItem_Click", main, EventArgs.Empty);

            string error = null;
            // Armed before NewIncident so a MessageForm raised while the template loads is
            // recorded and closed instead of blocking; stopped right after so it cannot catch
            // later dialogs on the shared window.
            Timer shown = IncidentJobTests.OnDialog<MessageForm>(f => { error = f.Text; f.Close(); });
            main = IncidentJobTests.NewIncident("No Level B", path);
            shown.Stop();
            Assert.Null(error);
            long b = IncidentJobTests.IncidentID(main);
            Assert.Equal(1L, IncidentJobTests.Count("SELECT COUNT(*) FROM IncidentAssignment i JOIN TraxAssignment a ON a.TraxID = i.AssignmentTraxID WHERE a.IdentityCode = 'NOLEVEL' AND i.IncidentID = " + b));
            Assert.Equal(1L, IncidentJobTests.Count("SELECT COUNT(*) FROM TraxPerson p JOIN IncidentTrax t ON t.TraxID = p.TraxID WHERE p.LastName = 'Reyes' AND t.IncidentID = " + b));
        }

        [Fact]
        public void IcsFormsMenuItemOpensFormsView()
        {
            FrmMain main = IncidentJobTests.NewIncident("ICS Forms");
            var report = (ToolStripMenuItem)IncidentJobTests.Get(main, "reportToolStripMenuItem");
            var forms = (ToolStripMenuItem)IncidentJobTests.Get(main, "iCSFormsToolStripMenuItem");
            // The view reads its page beside the running exe (Application.StartupPath), here the test runner's folder:
            // the forms the build put beside Command.exe are copied there for the click.
            string built = Path.Combine(Path.GetDirectoryName(typeof(FrmMain).Assembly.Location), "ICSForms");
            string beside = Path.Combine(Application.StartupPath, "ICSForms");
            Directory.CreateDirectory(beside);
            try
            {
                // Overwrite is on so files left by an earlier run do not make the copy throw.
                foreach (string file in Directory.GetFiles(built)) File.Copy(file, Path.Combine(beside, Path.GetFileName(file)), true);
                bool opened = false;
                // Registered before the click because the view is shown from inside the click
                // handler.
                IncidentJobTests.OnForm(f => f is FrmViewReport, f => { opened = true; f.Close(); });
                // The drop-down is opened around the click as a user would open it, and hidden
                // after so the shared window is left with its menu closed.
                report.ShowDropDown();
                forms.PerformClick();
                report.HideDropDown();
                Assert.True(opened);
            }
            finally
            {
                // Runs even when the assertion fails, so the runner's folder does not keep the
                // copied forms.
                Directory.Delete(beside, true);
            }
        }
    }
}
