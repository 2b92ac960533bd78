using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elledor.Common.Startup;
using Xunit;

namespace Startup.Tests
{
    public class StartupTests
    {
        /// <summary>
        /// Go without a licence file: the activation dialog opens, then the not-licensed splash; closing both ends Go
        /// and the program's startup method is never called.
        /// </summary>
        [Fact]
        public void GoWithoutLicenceFileNeverCallsStartupMethod()
        {
            bool started = false, keyShown = false;
            string splashText = null;
            var s = new StartupSettings
            {
                ApplicationName = "Startup.Tests",
                ApplicationVersion = new Version(4, 0),
                LicensePath = Path.Combine(Path.GetTempPath(), "elledor-lic-" + Guid.NewGuid().ToString("N"), "Startup.Tests.dat"),
                SplashImage = new Bitmap(64, 48),
                MessageBox = new Rectangle(0, 0, 64, 48),
                StartupMethod = (l, a) => { started = true; return new Form[] { new Form() }; },
            };
            // A WinForms timer ticks on the UI thread inside Go's message loop, so it can close
            // the dialogs Go shows.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (o, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // One form is closed per tick. The activation dialog comes first, and the
                        // splash only counts once it is visible.
                        if (f is frmKey) { keyShown = true; f.Close(); return; }
                        if (f is SplashForm && f.Visible) { splashText = ((SplashForm)f).Message; f.Close(); return; }
                    }
                };
                timer.Start();
                ApplicationStartup.Go(s);
            }
            Assert.True(keyShown);
            Assert.Equal("A valid License was not found, you are not authorized to use this Application.", splashText);
            Assert.False(started);
        }
    }
}
