using System;
using System.IO;
using System.Windows.Forms;
using Elledor.App.Command;
using Elledor.UIControls.Windows.Forms;
using Xunit;

namespace Command.Tests
{
    /// <summary>
    /// Issue 20: templates and the ICS forms view, run from FrmMain's own handlers on the shared main window (behind
    /// the licence check, started by Issue11Tests).
    /// </summary>
    [Collection("Main window")]
    public class Issue20Tests
    {
        [Fact]
        public void TemplateWithAssignmentWithoutLevelStartsIncidentWithItsAssignmentAndResponder()
        {
            FrmMain main = Issue11Tests.NewIncident("No Level A");
            Issue11Tests.AddResponder(main, Convert.ToInt32(Issue11Tests.AddAssignment(main, "NOLEVEL", "<Select Level>")), "Reyes");
            string path = Path.Combine(Database.Dir, "nolevel.xml");
            Issue11Tests.OnFileDialog(path);
            Issue11Tests.Call(main, "saveTemplateResourcesToolStripMenuItem_Click", main, EventArgs.Empty);

            string error = null;
            Timer shown = Issue11Tests.OnDialog<MessageForm>(f => { error = f.Text; f.Close(); });
            main = Issue11Tests.NewIncident("No Level B", path);
            shown.Stop();
            Assert.Null(error);
            long b = Issue11Tests.IncidentID(main);
            Assert.Equal(1L, Issue11Tests.Count("SELECT COUNT(*) FROM IncidentAssignment i JOIN TraxAssignment a ON a.TraxID = i.AssignmentTraxID WHERE a.IdentityCode = 'NOLEVEL' AND i.IncidentID = " + b));
            Assert.Equal(1L, Issue11Tests.Count("SELECT COUNT(*) FROM TraxPerson p JOIN IncidentTrax t ON t.TraxID = p.TraxID WHERE p.LastName = 'Reyes' AND t.IncidentID = " + b));
        }

        [Fact]
        public void IcsFormsMenuItemOpensFormsView()
        {
            FrmMain main = Issue11Tests.NewIncident("ICS Forms");
            var report = (ToolStripMenuItem)Issue11Tests.Get(main, "reportToolStripMenuItem");
            var forms = (ToolStripMenuItem)Issue11Tests.Get(main, "iCSFormsToolStripMenuItem");
            // The view reads its page beside the running exe (Application.StartupPath), here the test runner's folder:
            // the forms the build put beside Command.exe are copied there for the click.
            string built = Path.Combine(Path.GetDirectoryName(typeof(FrmMain).Assembly.Location), "ICSForms");
            string beside = Path.Combine(Application.StartupPath, "ICSForms");
            Directory.CreateDirectory(beside);
            try
            {
                foreach (string file in Directory.GetFiles(built)) File.Copy(file, Path.Combine(beside, Path.GetFileName(file)), true);
                bool opened = false;
                Issue11Tests.OnForm(f => f is FrmViewReport, f => { opened = true; f.Close(); });
                report.ShowDropDown();
                forms.PerformClick();
                report.HideDropDown();
                Assert.True(opened);
            }
            finally
            {
                Directory.Delete(beside, true);
            }
        }
    }
}
