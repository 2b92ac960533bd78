using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Elledor.Common.BadgePrinting;
using Xunit;

namespace Printing.Tests
{
    /// <summary>
    /// The print settings control in a form under Xvfb over the design folder of <see cref="Designs"/>: it lists the
    /// printers (CUPS queues, else its "no printers" item), the project and its design; a saved print config is
    /// added, selected, written as XML and read back.
    /// </summary>
    public class SettingsControlTests
    {
        [Fact]
        public void Control_ListsProjectsAndDesigns_AndASavedPrintConfigRoundTrips()
        {
            string folder = Designs.Folder;
            using (Form form = new Form())
            {
                PrintSettingsControl control = new PrintSettingsControl { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                control.InitializeData();
                control.AddPrintConfig(new PrintConfig("Responders", "Front", "CardPrinter", "IncidentRTag", 2));
                control.SelectPrintConfig("Responders");
                Application.DoEvents();

                Assert.Equal("IncidentRTag", control.SelectedProject);
                Assert.Equal("Front", control.SelectedDesign);
                ComboBox printers = control.Controls.Find("_cboPrinter", true).OfType<ComboBox>().Single();
                Assert.Equal(PrinterSettings.InstalledPrinters.Count == 0 ? 1 : PrinterSettings.InstalledPrinters.Count, printers.Items.Count);

                PrintConfig saved = new PrintConfig();
                saved.CopyFrom(control.SelectedConfig);
                PrintConfig readBack = new PrintConfig();
                readBack.ReadXml(saved.WriteXml());
                Assert.Equal("Responders", readBack.PrintConfigName);
                Assert.Equal("IncidentRTag", readBack.BadgeProject);
                Assert.Equal("Front", readBack.BadgeDesign);
                Assert.Equal(2, readBack.Copies);
            }
        }
    }
}
