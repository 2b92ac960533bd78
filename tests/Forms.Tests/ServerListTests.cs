/*
 * Saves servers through ServerListView, then reads them back from the Incident database in a new
 * view, so checks after a reload see what was stored rather than what the first view held in
 * memory. The first test adds a server, activates it and saves it. The second test stores two
 * servers directly through TraxServerTable and marks one of them protected. It then moves the
 * active server from the protected one to the other, saving after each move.
 */
using System.Windows.Forms;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Forms;
using Xunit;

namespace Forms.Tests
{
    /// <summary>
    /// 007's server list (ServerListView) over the Incident database: Trax and TraxServer rows.
    /// </summary>
    public class ServerListTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the database is initialised before every
        /// test.
        /// </summary>
        public ServerListTests()
        {
            Database.Init();
        }

        [Fact]
        public void ServerListSavedAndReadBack()
        {
            using (var list = new ServerListView())
            {
                // The edit dialog's part: CtrlServers fills the new server from FrmServerDetails.
                list.ServerEdited += (s, e) =>
                {
                    // The handler fills the new server, taking the edit dialog's place; the Url
                    // asserted after the reload is built from these five values.
                    e.Result.Name = "Local";
                    e.Result.Protocol = ServerProtocol.http;
                    e.Result.Address = "127.0.0.1";
                    e.Result.Port = 9280;
                    e.Result.Path = "CommandServer";
                };
                Assert.True(list.Init());
                list.CreateServer();
                // The new server is taken to be the last item; the second test picks names that
                // sort before "Local" so that this still holds.
                list.Items[list.Items.Count - 1].Selected = true;
                Assert.True(list.ActivateServer());
                Assert.True(list.IsDirty);
                list.Save();
                Assert.False(list.IsDirty);
            }

            // A new view starts from the database, so the server must come back active, with a
            // TraxID, and not dirty.
            using (var list = new ServerListView())
            {
                Assert.True(list.Init());
                Server server = list.ActiveServer;
                Assert.NotNull(server);
                Assert.True(server.TraxID > 0);
                Assert.Equal("Local", server.Name);
                Assert.Equal("http://127.0.0.1:9280/CommandServer/Services.svc", server.Url);
                Assert.False(server.IsDirty);
            }
        }

        [Fact]
        public void ProtectedServerSelectionIsSavedBothWays()
        {
            // Both names sort before the other test's "Local", which that test finds last in the list.
            var table = new TraxServerTable();
            table.AddTraxServer("Backup", "10.0.0.6", "CommandServer", "http", 9280, false, false);
            TraxServer row = table.AddTraxServer("Base", "10.0.0.5", "CommandServer", "http", 9280, false, false);
            row.IsProtected = true;
            table.Update();

            using (var list = new ServerListView())
            {
                Assert.True(list.Init());
                // The protected server is activated and saved, then the other one is.
                foreach (var name in new[] { "Base", "Backup" })
                {
                    foreach (ListViewItem item in list.Items)
                        item.Selected = item.Text == name;
                    Assert.True(list.ActivateServer());
                    list.Save();
                    Assert.False(list.ActiveServer.IsDirty);
                }
            }
            // A fresh table is read after the loop: once Backup was activated and saved, the
            // protected Base row no longer holds the selection.
            Assert.False(new TraxServerTable().GetByPK(row.TraxID).IsSelected);
        }
    }
}
