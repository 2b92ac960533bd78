using System;
using System.Windows.Forms;
using Elledor.UIControls.Windows.Forms;
using Xunit;

namespace Forms.Tests
{
    /// <summary>
    /// 007's dialogs read their button texts from the part's resources (028 and 030 report every error through them).
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void ErrorFormShowsDetailsButtonFromResourcesAndTogglesIt()
        {
            using (var form = new ErrorForm(new InvalidOperationException("Disk is full")))
            {
                form.Show();
                var details = (Button)form.Controls.Find("_btnDetails", true)[0];
                Assert.Equal("More >>", details.Text);
                details.PerformClick();
                Assert.Equal("<< Less", details.Text);
                form.Close();
            }
        }
    }
}
