/*
 * Explicitly numbered kinds of tracked item.
 */
namespace Elledor.DataAccess.Model.Incident
{
    public enum TraxType
    {
        /// <summary>
        /// Zero is unnamed, so default(TraxType) matches no member.
        /// </summary>
        Unknown = -1,
        Organization = 1,
        Server = 2,
        Resource = 3,
        Responder = 4,
        Victim = 5,
        Equipment = 6,
        Facility = 7,
        Qualification = 8,
        /// <summary>
        /// Nine has no member.
        /// </summary>
        Team = 10,
        Vehicle = 11,
        Assignment = 12,
        Evacuee = 13,
        Card = 14,
    }
}
