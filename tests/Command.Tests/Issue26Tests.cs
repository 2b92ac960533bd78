using System.Windows.Forms;
using Elledor.App.Command;
using Xunit;

namespace Command.Tests
{
    /// <summary>Issue 26: the page the main window shows after an incident starts, on the shared main window.</summary>
    [Collection("Main window")]
    public class Issue26Tests
    {
        [Fact]
        public void NewIncidentShowsChartPage()
        {
            FrmMain main = Issue11Tests.NewIncident("Chart Shown");
            var tabs = (TabControl)Issue11Tests.Get(main, "tabControl1");
            Assert.Equal("Diagram Page", tabs.SelectedTab.Tag);
            Assert.True(tabs.SelectedTab.Visible);
            Assert.False(((TabPage)Issue11Tests.Get(main, "tabLog")).Visible);
        }
    }
}
