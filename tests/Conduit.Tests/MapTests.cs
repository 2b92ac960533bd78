using System;
using System.Windows.Forms;
using Elledor.App.Command.Conduit;
using Elledor.UIControls.Map;
using Xunit;

namespace Conduit.Tests
{
    /// <summary>
    /// The incident map (039) in a host form as 028's map tab has it. Its page (VEMap.htm) and the online map
    /// service can't be had and Mono has no working WebBrowser, so every page call is a traced no-op; the
    /// control's own code must still run.
    /// </summary>
    public class MapTests
    {
        [Fact]
        public void MapRunsInHostFormAndReportsIncidentRegionChanges()
        {
            using (var form = new Form())
            {
                var map = new ElledorCommandMap { Dock = DockStyle.Fill };
                form.Controls.Add(map);
                form.Show();
                map.LoadMap();
                Application.DoEvents();

                // Conduit feeds (028 registers the map as a destination) and a placement.
                var responder = new PersonInfo { PersonType = ItemType.Responder, TraxID = 7, LastName = "Doe", FirstName = "Jan" };
                ((IUIDestination) map).AddPeople(this, new ListedEventArgs<IResourceInfo>(responder));
                map.SetIncidentRegion(new VELatLong(40.5, -75.25), 1d);

                // Changing the radius reports the region, which 028 stores in the incident's Location row.
                VELatLong reported = null;
                double radius = 0;
                map.MapIncidentRegionChanged += (latLong, r) => { reported = latLong; radius = r; };
                map.IncidentRadius = 3;
                Application.DoEvents();

                Assert.Equal(40.5, reported.Latitude, 3);
                Assert.Equal(3d, radius);
                Assert.False(map.IsMapLoaded);
            }
        }

        [Fact]
        public void MapAddsPatientWithoutTriage()
        {
            using (var map = new ElledorCommandMap())
            {
                var patient = new PersonInfo { PersonType = ItemType.Victim, TraxID = 8, IdentityCode = "T8" };
                Assert.Null(Record.Exception(() => ((IUIDestination) map).AddPeople(this, new ListedEventArgs<IResourceInfo>(patient))));
            }
        }
    }
}
