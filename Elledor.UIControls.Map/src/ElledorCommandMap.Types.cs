/*
 * Declares the four kinds of entity the map tracks and the callback signatures for incident-region
 * changes and item moves.
 */
using System.Windows.Forms;
using System.Security;
using System.Diagnostics.CodeAnalysis;

namespace Elledor.UIControls.Map
{
    public enum MapEntityType
    {
        Company,
        Equipment,
        Patient,
        Responder
    }

    public delegate void MapIncidentRegionChangedHandler(VELatLong latLong, double radius);
    public delegate void MapItemMovedHandler(int id, VELatLong latLong);
}
