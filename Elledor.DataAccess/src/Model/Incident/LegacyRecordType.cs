/*
 * Lists kinds of legacy incident record, numbered implicitly from zero.
 */
namespace Elledor.DataAccess.Model.Incident
{
    public enum LegacyRecordType
    {
        /// <summary>
        /// Default value of an unset field.
        /// </summary>
        None,
        Incident,
        IncidentAssignment,
        IncidentLog,
        IncidentTrax,
        IncidentTraxHistory,
        IncidentTraxMedicalHistory,
        SubscribeTrax,
    }
}
