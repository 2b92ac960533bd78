/*
 * Read-only contract exposing four NamedID values: device, external incident, incident and
 * incident assignment.
 */
using Elledor.Tags;

namespace Elledor.App.evacTRAX.Data
{
    interface IIncidentData
    {
        #region Properties (4)

        NamedID Device { get; }

        NamedID ExternalIncident { get; }
        
        NamedID Incident { get; }

        NamedID IncidentAssignment { get; }

        #endregion Properties (4)
    }
}
