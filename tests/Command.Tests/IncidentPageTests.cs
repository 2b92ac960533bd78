using System.Windows.Forms;
using Elledor.App.Command;
using Xunit;

namespace Command.Tests
{
    /// <summary>The page the main window shows after an incident starts, on the shared main window.</summary>
    [Collection("Main window")]
    public class IncidentPageTests
    {
        [Fact]
        public void NewIncidentShowsChartPage()
        {
            FrmMain main = IncidentJobTests.NewIncident("Chart Shown");
            var tabs = (TabControl)IncidentJobTests.Get(main, "tabControl1");
            Assert.Equal("Diagram Page", tabs.SelectedTab.Tag);
            Assert.True(tabs.SelectedTab.Visible);
            Assert.False(((TabPage)IncidentJobTests.Get(main, "tabLog")).Visible);
        }
    }
}
