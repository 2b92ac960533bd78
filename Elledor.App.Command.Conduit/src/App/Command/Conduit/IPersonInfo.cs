using Elledor.Common.Pii;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// A person resource, either a responder or a victim as told by PersonType, with name, rank,
    /// triage, trust and personal identifying data.
    /// </summary>
    public interface IPersonInfo : IResourceInfo
    {
        /// <returns>True if the person is team leader, false otherwise.</returns>
        ///<summary>Gets or sets an indication of whether the person is a team leader.</summary>
        bool IsLeader { get; set; }
        /// <returns>The person's assignment role.</returns>
        ///<summary>Gets or sets the person's role in the assigned team</summary>
        string AssignmentRole { get; set; }
        /// <returns>The person's assigned seat position.</returns>
        ///<summary>Gets or sets the person's assigned seat position.</summary>
        string SeatPosition { get; set; }
        /// <returns>The person's rank</returns>
        ///<summary>Gets or sets the person's rank.</summary>
        string Rank { get; set; }
        /// <returns>The person's last name (or family name.)</returns>
        ///<summary>Gets or sets the person's last name (or family name).</summary>
        string LastName { get; set; }
        /// <returns>The person's first name.</returns>
        ///<summary>Gets or sets the person's first name.</summary>
        string FirstName { get; set; }
        /// <returns>The person's middle name.</returns>
        ///<summary>Gets or sets the person's middle name.</summary>
        string MiddleName { get; set; }
        /// <returns>The person's name title.</returns>
        ///<summary>Gets or sets the person's name title. e.g. Dr., Prof., Fr.)</summary>
        string NameTitle { get; set; }
        /// <returns>The person's name suffix.</returns>
        ///<summary>Gets or sets the person's name suffix. e.g. Jr., Sr., etc.</summary>
        string NameSuffix { get; set; }
        /// <returns>The person's class code.</returns>
        ///<summary>Gets or sets the person's class code. e.g. Z, Y, H, G.</summary>
        char Class { get; set; }
        /// <returns>The person's class code as a string.</returns>
        ///<summary>Gets the person's class code as a string.</summary>
        string ClassString { get; }
        /// <returns>The person's triage classification.</returns>
        ///<summary>Gets or sets the person's triage classification..</summary>
        ITriageInfo Triage { get; set; }
        /// <returns>The person's trust level.</returns>
        ///<summary>Gets the person's trust level.</summary>
        TrustLevel Trust { get; }
        /// <returns>True if additional information for more trust is needed.</returns>
        ///<summary>Gets indication of whether additional information for more trust is needed.</summary>
        bool TrustChanged { get; }
        /// <returns>The person's personally identifiable information.</returns>
        ///<summary>The person's personally identifiable information. Personal information is combined with e.g. driver's license, passport, or government ID numbers to form a unique identity.</summary>
        PersonPii Pii { get; }
        /// <returns>The resource type of this person.</returns>
        ///<summary>Gets the resource type of this person.</summary>
        ItemType PersonType { get; }
        /// <summary>
        /// The InitTriage method will make sure the Triage parameter is non-null (not missing.)
        /// </summary>
        void InitTriage();
        ///<summary>The CalculateAgeFromDOB method computes the subject's age relative to the current date using their DOB personally identifiable information</summary>
        void CalculateAgeFromDOB(string units);
    }
}
